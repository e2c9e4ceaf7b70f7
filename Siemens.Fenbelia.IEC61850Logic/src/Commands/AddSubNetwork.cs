using System;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Fügt ein Subnetz im Bereich Kommunikation hinzu. 
    /// </summary>
    [Serializable]
    public class AddSubNetwork : Command
    {
        private TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_AddSubNetwork", "Alle Traces im Zusammenhang mit dem Befehl AddSubNetwork");
        /// <summary>
        /// Only the path is serialized; the subnet reference below is not.
        /// </summary>
        private SclIdStructNet[] m_newSubnetPath = null;
        [NonSerialized]
        private SclSubNetwork m_newSubnet = null;

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public AddSubNetwork()
        {
            this.m_IsUndoable = true;
        }

        /// <summary>
        /// Neu erzeugtes Subnetz
        /// </summary>
        public SclSubNetwork NewSubnet
        {
            get
            {
                return m_newSubnet;
            }
        }

        /// <summary>
        /// Initialisierungsmethode
        /// </summary>
        /// <returns>true: Initialisierung war erfolgreich, false: Initialisierung fehlgeschlagen</returns>
        public override bool Initialize()
        {
            // Reuses the display name id of AddSclItem.
            this.NameStringId = "Commands.AddSclItem";

            return true;
        }

        /// <summary>
        /// Führt das Hinzufügen des Subnetzes aus. 
        /// </summary>
        /// <returns>true: Subnetz konnte erstellt werden, false: Etwas ist beim Hinzufügen schiefgegangen</returns>
        public override bool Execute()
        {
            if (SclObjectFinder.ScdScl == null)
            {
                return false;
            }
            
            // Die Communication Section holen
            SclCommunication comm = SclObjectFinder.ScdScl.Communication;

            // The Communication section is optional in the SCD and is created on first use.
            if (comm == null)
            {
                // Diese muss erst erzeugt werden
                comm = SclObjectFinder.ScdScl.CreateCommunication(-1);
            }

            // Covers a failed CreateCommunication as well.
            if (comm == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Erzeugung der Communication Section fehlgeschlagen", "AddSubNetwork");
                return false;
            }

            // neuen Knoten erstellen
            SclSubNetwork subNetwork = comm.CreateSubNetwork(-1);
            if (subNetwork == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Erzeugung eines Kinds fehlgeschlagen. Typ: Subnetz unterhalb von Communication", "AddSubnetwork");
                return false;
            }

            string name = string.Empty;

            if (SclNaming.IsTypeUniqueNamed(SclClassIdNet.SubNetwork))
            {
                // name generieren
                name = SclNaming.CreateUniqueChildName(comm, SclClassIdNet.SubNetwork);
            }

            if (name != string.Empty)
            {
                // name des 1. Kindes setzen
                subNetwork.set_Value(SclNameIdNet.name, name);
            }

            // A failure here leaves the created subnet, and possibly a new Communication section,
            // in place without an undo path.
            if(!BasicTools.AddSubElementsAtCreationTime(subNetwork))
            {
                return false;
            }

            // Pfad zum neuen Subnetz ermitteln
            m_newSubnetPath = subNetwork.IdStructArray;

            // Without the path Undo cannot locate the subnet, so the command is not marked as
            // executed.
            if (m_newSubnetPath == null)
            {
                return false;
            }

            // Referenz auf neuen Knoten merken
            m_newSubnet = subNetwork;

            // Events auslösen
            BasicTools.RaiseChildCountChangedEvent( new ChildCountChangedEventArgs( comm, subNetwork.ClassId, subNetwork));

            m_IsExecuted = true;
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Erzeugung eines Subnetzes erfolgreich", "AddSubnetwork");

            return true;
        }

        /// <summary>
        /// Macht die Subnetzhinzufügung undo. 
        /// </summary>
        /// <returns>true: das neue Subnetz konnte entfernt werden, false: das neue Subnetz konnte nicht entfernt werden</returns>
        public override bool Undo()
        {
            // Neues Subnetz und die Communication section über den vorher aufgezeichneten Pfad auflösen
            SclContainer newSubnet = SclObjectFinder.ResolveIdStructArray(m_newSubnetPath);
            // Communication is read directly instead of from a stored path; it is only created
            // here and never deleted by Undo.
            SclContainer comm = SclObjectFinder.ScdScl.Communication;

            if (newSubnet == null || comm == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Rückgängig fehlgeschlagen von: Erzeugung eines Kinds. Referenz auf Vater nicht wiedergefunden", "AddSubnetwork");
                return false;
            }

            // Referenz auf den Typ des  zu entfernenden Kindes sichern
            SclClassIdNet refChildType = newSubnet.ClassId;

            // Neues Subnetz entfernen
            SclErrorNet errorCode = comm.DeleteChild(newSubnet);
            // On failure the command stays executed and NewSubnet keeps its reference.
            if (errorCode != SclErrorNet.Ok)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Subnetz konnte beim Undo nicht entfernt werden", "AddSubnetwork");
                return false;
            }

            m_newSubnet = null;

            // Events auslösen
            BasicTools.RaiseChildCountChangedEvent( new ChildCountChangedEventArgs( comm, refChildType, null));

            m_IsExecuted = false;
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Subnetz wurde beim Undo korrekt entfernt", "AddSubnetwork");
            return true;

        }
    }
}
