using System;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Ändert ein Private-Element eines Netzwerkcontainers
    /// </summary>
    [Serializable]
    public class ChangeNetworkPrivates : Command
    {
        /// <summary>
        /// The switch is created per instance, not as a static, although its name is fixed.
        /// </summary>
        private TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_ChangeNetworkPrivates", "Alle Traces im Zusammenhang mit dem Befehl ChangeNetworkPrivates");

        private SclIdStructNet[] m_parentPath = null;
        private String m_newValue = String.Empty;
        /// <summary>
        /// Stays empty when Execute creates the private, so an undo has no old value to write back.
        /// </summary>
        private String m_oldValue = String.Empty;	// wird zum Undo benötigt 
        private String m_privateType = String.Empty;
        private SclIdStructNet[] m_newPrivElementPath = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ChangeNetworkPrivates()
        {
            m_IsUndoable = true;
        }

        /// <summary>
        /// Befehl zum Ändern der Netzwerk-Private-Elemente (hinten angefügten Commands)
        /// </summary>
        /// <param name="parent">Liefert den Zielcontainer, von dem die Private geändert werden</param>
        /// <param name="newValue">Der neue Wert des Elements</param>
        /// <param name="privateType">Der Name des Privates</param>
        /// <returns>true bei Erfolg</returns>
        public bool Initialize(SclContainer parent, String newValue, String privateType)
        {
            if (parent == null)
            {
                return false;
            }
            m_parentPath = parent.IdStructArray;
            if (m_parentPath == null)
            {
                return false;
            }
            m_newValue = newValue;
            m_privateType = privateType;

            // Namensstringid setzen 
            NameStringId = "Commands.ChangeNetworkPrivates";

            return true;
        }

        /// <summary>
        /// Führt Execute aus
        /// </summary>
        /// <returns>true bei Erfolg</returns>
        public override bool Execute()
        {
            // Finde Parent 
            SclContainer parentCastedStrongly = SclObjectFinder.ResolveIdStructArray(m_parentPath);
            if (parentCastedStrongly == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Ausführen fehlgeschlagen von: Erzeugung eines Kinds. Referenz auf Vater nicht wiedergefunden", "ChangeNetworkPrivates");
                return false;
            }

            // gehe in den Parent und durchsuche diesen, ob das Child (gleicher Typs) schon existiert
            // wenn ja: ändere dieses
            // ansonsten füge Typ hinzu
            bool result = false;
            bool privateFound = false;
            SclPrivate privateObject = null;
            // Every private with a matching type is changed, not just the first; m_oldValue ends
            // up holding the last match's content.
            foreach (Scl child in parentCastedStrongly.Children)
            {
                if (child.IsClass(SclClassIdNet.Private))
                {
                    privateObject = (SclPrivate)child;
                    // A direct cast throws on a wrong type and never gives null, so this branch
                    // does not run for real children.
                    if (privateObject == null)
                    {
                        return false;
                    }
                    if (privateObject.type == m_privateType)
                    {
                        m_oldValue = privateObject.Content;
                        privateObject.Content = m_newValue;
                        privateFound = true;
                        result = true;
                    }
                }
            }

            if (!privateFound)
            {
                // Created only when no private of this type exists; its path is kept so Undo
                // deletes it rather than blanking it.
                privateObject = (SclPrivate)parentCastedStrongly.CreateSclContainer(SclClassIdNet.Private, -1);
                if (privateObject == null)
                {
                    return false;
                }
                privateObject.type = m_privateType;
                privateObject.Content = m_newValue;

                result = true;

                // m_NewPrivElementPath setzen für Undo (nach evtl. Löschen)
                m_newPrivElementPath = privateObject.IdStructArray;
                // Returning here leaves the new private in the model with the command not marked
                // as executed.
                if (m_newPrivElementPath == null)
                {
                    return false;
                }
            }

            BasicTools.RaiseItemChangedEvent(parentCastedStrongly);
            m_IsExecuted = true;
            return result;
        }

        /// <summary>
        /// Macht den Befehl rückgänig
        /// </summary>
        /// <returns>true bei Erfolg</returns>
        public override bool Undo()
        {
            // Finde Parent 
            SclContainer parentCastedStrongly = SclObjectFinder.ResolveIdStructArray(m_parentPath);
            if (parentCastedStrongly == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Rückgängig fehlgeschlagen von: Erzeugung eines Kinds. Referenz auf Vater nicht wiedergefunden", "ChangeNetworkPrivates");
                return false;
            }

            // gehe in den Parent und durchsuche diesen, ob das Child (gleicher Typs) schon existiert
            // falls ja: setze den Wert zurück
            SclPrivate privateObject;
            // Matching privates get m_oldValue back; for a newly created one that sets empty
            // content just before it is deleted below.
            foreach (Scl child in parentCastedStrongly.Children)
            {
                if (child.IsClass(SclClassIdNet.Private))
                {
                    privateObject = (SclPrivate)child;
                    if (privateObject == null)
                    {
                        return false;
                    }

                    if (privateObject.type == m_privateType)
                    {
                        privateObject.Content = m_oldValue;
                    }
                }
            }

            // The path is set only when Execute created the element, so an existing private is
            // never deleted.
            if (m_newPrivElementPath != null)
            {
                // lösche das Objekt
                SclContainer childCastedStrongly =
                    SclObjectFinder.ResolveIdStructArray(m_newPrivElementPath);
                if (childCastedStrongly == null)
                {
                    return false;
                }
                SclErrorNet delErr = parentCastedStrongly.DeleteChild(childCastedStrongly);
                if (delErr != SclErrorNet.Ok)
                {
                    Trace.WriteLineIf(s_traceSwitch.TraceError, "Rückgängig fehlgeschlagen. Das Kind konnte nicht gelöscht werden", "ChangeNetworkPrivates");
                    return false;
                }
            }

            BasicTools.RaiseItemChangedEvent(parentCastedStrongly);
            m_IsExecuted = false;
            return true;
        }
    }
}
