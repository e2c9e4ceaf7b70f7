using System;
using System.Collections;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Ändert Netzwerkparameter eines Schnittstellenreferenztyps ConnectedApBase
    /// </summary>
    [Serializable]
    public class ChangeNetworkPs : CompositeCommand
    {
        #region RaiseEventsAllowed
        /// <summary>
        /// This static switch is shared by every instance. Composite commands turn it off around
        /// batches and must turn it back on, or single edits stop raising change events.
        /// </summary>
        private static bool m_raiseEventAllowed = true;
        public static Boolean RaiseEventAllowed
        {
            get
            {
                return m_raiseEventAllowed;
            }
            set
            {
                m_raiseEventAllowed = value;
            }
        }
        #endregion

        #region Parent
        /// <summary>
        /// FIND THE PARENT CONTAINER TO BE MODIFIED (FROM THE STRING ARRAY)
        /// </summary>
        public SclContainer Parent
        {
            get
            {
                // The parent is resolved each time from the stored path, so it can be null once
                // the element is gone.
                return SclObjectFinder.ResolveIdStructArray(m_parentPath);
            }
        }
        #endregion

        /// <summary>
        /// This switch reuses the ChangeNetworkPrivates name, so both commands share one trace
        /// setting.
        /// </summary>
        private TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_ChangeNetworkPrivates", "Alle Traces im Zusammenhang mit dem Befehl ChangeNetworkPs");

        // path of the scl element which is parent of the P element (normally the address element)
        // Note: It is not possible to reference a SclP element directly, because there exists no path for this element
        private SclIdStructNet[] m_parentPath = null;

        // value the P element has to be set
        private String m_newValue = String.Empty;

        // saved value for undo
        private String m_oldValue = String.Empty;

        // type of the P element to be changed
        private String m_PType = String.Empty;
        
        // saved IED need update flags for undo if IP setting were changed
        private Hashtable m_previousUpdateFlags = null;

        // saved path of new P in case it had to be created
        private SclIdStructNet[] m_newPElementPath = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ChangeNetworkPs()
        {
            m_IsUndoable = true;
        }

        /// <summary>
        /// Befehl zum Ändern der Netzwerk-Private-Elemente (hinten angefügten Commands)
        /// </summary>
        /// <param name="parent">Liefert den Zielcontainer, von dem die Private geändert werden</param>
        /// <param name="newValue">Der neue Wert des Elements</param>
        /// <param name="PType">Der Name des Privates</param>
        /// <returns>true bei Erfolg</returns>
        public bool Initialize(SclContainer parent, //[IN]
                                              String newValue,              // [IN]
                                              String PType )                // [IN]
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
            // The value and type are stored as given; PType is matched against existing P elements
            // by exact, case-sensitive string comparison.
            m_newValue = newValue;
            m_PType = PType;

            // Namensstringid setzen 
            NameStringId = "Commands.ChangeNetworkPrivates";

            return true;
        }

        /// <summary>
        /// search for P element to be changed or created and carry out change, raise events if necessary
        /// Führt Execute aus
        /// </summary>
        /// <returns>true bei Erfolg</returns>
        public override bool Execute()
        {
            // Finde Parent (the address element)
            SclContainer parentCastedStrongly = SclObjectFinder.ResolveIdStructArray(m_parentPath);
            if (parentCastedStrongly == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Ausführen fehlgeschlagen von: Erzeugung eines Kinds. Referenz auf Vater nicht wiedergefunden", "ChangeNetworkPrivates");
                return false;
            }

            // gehe in den Parent und durchsuche diesen (den address Block), 
            // ob die Kind Elemente mit dem gleichen Typ schon existiert
            // wenn ja: ändere dieses
            // ansonsten füge neues Element hinzu
            bool result = false;
            bool typeFound = false;
            SclP pObject = null;
            // Every P of the given type is overwritten, and the xsi:type is set too when
            // XmlConstants knows the type. If there are duplicates, m_oldValue keeps the last
            // one's content.
            foreach (Scl child in parentCastedStrongly.Children)
            {
                if (child.IsClass(SclClassIdNet.P))
                {
                    pObject = (SclP)child;
                    if (pObject == null)
                    {
                        return false;
                    }
                    if (pObject.type == m_PType)                            // entspricht dem Typ zu ändern
                    {
                        m_oldValue = pObject.Content;                       // storing old value to restore
                        pObject.Content = m_newValue;                       // change to new value
                        // ebenso MSI3 compliance update of XSD type for private(type,XSD type) mechanism
                        if (XmlConstants.XsiTypes.ContainsKey(m_PType))
                        {
                            pObject.set_Value(SclNameIdNet.Xsi_type,
                                    XmlConstants.XsiTypes[m_PType] as string);
                        }
                        typeFound = true;
                        result = true;
                    }
                }
            }

            if (!typeFound) // if not found, create new p element
            {
                // If the type is not present, a new P is created and its path recorded; Undo
                // deletes it by that path, because a P has no path of its own until it exists.
                pObject = (SclP)parentCastedStrongly.CreateSclContainer(SclClassIdNet.P, -1);
                if (pObject == null)
                {
                    return false;
                }
                pObject.type = m_PType;

                // MSI3 compliance if there is a XSD type(type, xsd:type) mechanism then set XSD type
                if (XmlConstants.XsiTypes.ContainsKey(m_PType))
                {
                    pObject.set_Value(SclNameIdNet.Xsi_type,
                            XmlConstants.XsiTypes[m_PType] as string);
                }
                
                pObject.Content = m_newValue;                       // set new value

                result = true;

                // m_NewPrivElementPath setzen für Undo (nach evtl. Löschen)
                m_newPElementPath = pObject.IdStructArray;
                if (m_newPElementPath == null)
                {
                    return false;
                }
            }

            // raise events of necessary
            if (RaiseEventAllowed)
                BasicTools.RaiseItemChangedEvent(parentCastedStrongly);

            // only in case the IP subnet or IP gateway are changed
            // save update flags to restore state on undo action
            if (m_PType == "IP-SUBNET"
                || m_PType == "IP-GATEWAY")
            {
                // This assumes the address element sits directly under a ConnectedAP; otherwise ap
                // is null and is passed on as null.
                SclConnectedAP ap = parentCastedStrongly.Parent as SclConnectedAP;
                m_previousUpdateFlags =
                    ClockmasterTools.SetUpdateFlagsInclClockmasterParaChanged(ap);
            }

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
            SclP pObject = null;
            foreach (Scl child in parentCastedStrongly.Children)
            {
                if (child.IsClass(SclClassIdNet.P))
                {
                    pObject = (SclP)child;
                    if (pObject == null)
                    {
                        return false;
                    }

                    // Only the content is restored. The xsi:type set during Execute stays on an
                    // existing P.
                    if (pObject.type == m_PType)
                    {
                        pObject.Content = m_oldValue;                       // restore old value
                    }
                }
            }

            // in case of p was created: delete it
            if (m_newPElementPath != null)
            {
                // lösche das Objekt
                SclContainer pObjectCastedStrongly =
                    SclObjectFinder.ResolveIdStructArray(m_newPElementPath);
                if (pObjectCastedStrongly == null)
                {
                    return false;
                }
                SclErrorNet delErr = parentCastedStrongly.DeleteChild(pObjectCastedStrongly);
                if (delErr != SclErrorNet.Ok)
                {
                    Trace.WriteLineIf(s_traceSwitch.TraceError, "Rückgängig fehlgeschlagen. Das Kind konnte nicht gelöscht werden", "ChangeNetworkPrivates");
                    return false;
                }
            }

            // raise events if necessary
            if (RaiseEventAllowed)
                BasicTools.RaiseItemChangedEvent(parentCastedStrongly);

            // only in case the IP subnet or IP gateway are changed
            // restore previous update states
            if(m_PType == "IP-SUBNET"
                || m_PType == "IP-GATEWAY")
            {
                AccessPointTools.RestorePreviousUpdateState(m_previousUpdateFlags);
            }

   
            // Undoes any child commands of this composite. Its result is ignored, and true is
            // returned once the own changes have been reverted.
            base.Undo();
            
            m_IsExecuted = false;

            return true;
        }

        /// <summary>
        /// Execute
        /// </summary>
        public override bool Redo()
        {
            return Execute();
        }
    }
}
