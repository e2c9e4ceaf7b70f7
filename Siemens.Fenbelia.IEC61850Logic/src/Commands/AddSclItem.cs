using System;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Befehl zum Erzeugen eines neuen Knotens vom class-Typ VALUE_SCL. 
    /// </summary>
    [Serializable]
    public class AddSclItem : Command
    {
        // Folgende Initialisierungen erfolgen im Konstruktor
        private TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_AddSclItem", "Alle Traces im Zusammenhang mit dem Befehl AddSclItem");
        /// <summary>
        /// The parent is stored as an id path instead of a reference so the command can be
        /// serialized and resolved again in Execute and Undo.
        /// </summary>
        private SclIdStructNet[] m_parentPath = null;
        private SclClassIdNet m_type = SclClassIdNet.NONE;
        private SclIdStructNet[] m_newChildPath = null;
        /// <summary>
        /// Not serialized; after deserialization the element is reached only through
        /// m_newChildPath.
        /// </summary>
        [NonSerialized]
        private Scl m_newElement = null;

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public AddSclItem()
        {
            // Marks the command as undoable; Undo relies on both recorded paths.
            this.m_IsUndoable = true;
        }
        /// <summary>
        /// Neu erzeugter Knoten
        /// </summary>
        public Scl NewSclElement
        {
            get
            {
                return m_newElement;
            }
        }
        /// <summary>
        /// Initialisierungsmethode
        /// </summary>
        /// <param name="parent">Vaterknoten von dem das Kind abgeleitet wird</param>
        /// <param name="type">Zu erzeugender Typ des Knotens</param>
        /// <returns>true: Initialisierung war erfolgreich, false: Initialisierung fehlgeschlagen</returns>
        public bool Initialize(SclContainer parent, SclClassIdNet type)
        {
            // Parent nicht vorhanden
            if (parent == null)
            {
                return false;
            }

            m_type = type;

            // Pfad zum Vaterknoten bestimmen
            m_parentPath = parent.IdStructArray;

            // A parent without an id path cannot be resolved later, so the command is rejected at
            // initialization instead of failing in Execute.
            if (m_parentPath == null)
            {
                return false;
            }

            this.NameStringId = "Commands.AddSclItem";

            return true;
        }
        /// <summary>
        /// Führt Hinzufügung des neuen Kindes durch. 
        /// </summary>
        /// <returns>true: Knoten konnte erstellt werden, false: Etwas ist beim Hinzufügen schiefgegangen</returns>
        public override bool Execute()
        {
            // Vaterknoten über den vorher aufgezeichneten Pfad auflösen
            SclContainer parent = SclObjectFinder.ResolveIdStructArray(m_parentPath);
            // The path may no longer resolve if the tree changed after Initialize; nothing is
            // created in that case.
            if (parent == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Erzeugung eines Kinds fehlgeschlagen.", "AddSclItem");
                return false;
            }

            // neuen Knoten erstellen
            SclContainer container = parent.CreateSclContainer(m_type, -1);
            if (container == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Erzeugung eines Kinds fehlgeschlagen. Typ:" + m_type.ToString() + " unterhalb von " + parent.NameId, "AddSclItem");
                return false;
            }


            string name = string.Empty;

            // The root SCL element takes the station name from the project file; other
            // unique-named types get a generated child name.
            if (container.IsClass(SclClassIdNet.SCL))
            {
                name = ProjectFileManager.Instance.IEC61850StationInfo.Name;
            }
            else if (SclNaming.IsTypeUniqueNamed(container.ClassId))
            {
                // name generieren
                name = SclNaming.CreateUniqueChildName(parent, m_type);
            }

            // An empty name means the type is not unique-named, so the name attribute is left
            // unset.
            if (name != string.Empty)
            {
                // name des 1. Kindes setzen
                container.set_Value(SclNameIdNet.name, name);
            }

            // If sub-elements cannot be added, the new container stays under the parent and no
            // undo path is recorded.
            if (!BasicTools.AddSubElementsAtCreationTime(container))
            {
                return false;
            }

            // Pfad zum neuen Kind ermitteln
            m_newChildPath = container.IdStructArray;

            // Without the child path Undo cannot find the node, so the command is not marked as
            // executed.
            if (m_newChildPath == null)
            {
                return false;
            }

            // Referenz auf neuen Knoten merken
            m_newElement = container;

            // Events auslösen
            BasicTools.RaiseChildCountChangedEvent( new ChildCountChangedEventArgs( parent, container.ClassId, container));

            m_IsExecuted = true;
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Erzeugung eines Kindelements erfolgreich: Typ:" + m_type.ToString() + " unterhalb von " + parent.NameId, "AddSclItem");

            return true;
        }
        /// <summary>
        /// Macht Knotenhinzufügung undo. 
        /// </summary>
        /// <returns>true: das neue Kind konnte entfernt werden, false: das neue Kind konnte nicht entfernt werden</returns>
        public override bool Undo()
        {
            // Neuen Knoten', Vaterknoten über den vorher aufgezeichneten Pfad auflösen
            SclContainer newElement = SclObjectFinder.ResolveIdStructArray(m_newChildPath);
            // Both nodes are resolved again from their paths because the live references may be
            // stale after a redo or deserialization.
            SclContainer parent = SclObjectFinder.ResolveIdStructArray(m_parentPath);

            if (newElement == null || parent == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Rückgängig fehlgeschlagen von: Erzeugung eines Kinds. Referenz auf Vater nicht wiedergefunden", "AddSclItem");
                return false;
            }

            // The class id is read before deletion because the event below still needs it after
            // the node is gone.
            SclClassIdNet refChildType = newElement.ClassId;

            // neuen Knoten entfernen
            SclErrorNet errorCode = parent.DeleteChild(newElement);
            // On a delete error the command keeps its executed state and the reference remains
            // set.
            if (errorCode != SclErrorNet.Ok)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Rückgängig erfolgreich von -> Elements: Typ:" + m_type.ToString() + " unterhalb von " + parent.NameId +"Konte nicht wieder entfernt werden: " + errorCode.ToString(), "AddSclItem");
                return false;
            }
            m_newElement = null;

            // Events auslösen
            BasicTools.RaiseChildCountChangedEvent( new ChildCountChangedEventArgs( parent, refChildType, null));

            m_IsExecuted = false;
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Rückgängig erfolgreich von -> Erzeugung eines Kindelements: Typ:" + m_type.ToString() + " unterhalb von " + parent.NameId, "AddSclItem");
            return true;
        }
    }
}
