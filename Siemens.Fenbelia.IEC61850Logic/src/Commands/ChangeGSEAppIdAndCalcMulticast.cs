using System;
using System.Collections;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SclCheck;
using Siemens.Fenbelia.IEC61850Logic.Control;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Ändert die GSEAppId im GooseApplication und berechnet im GOOSE-Block in den Datasets die Multicast-Adressen neu
    /// </summary>
    [Serializable]
    public class ChangeGSEAppIdAndCalcMulticast : CompositeCommand
    {
        /// <summary>
        /// An app ID of -1 means not yet initialized; Execute relies on the stored subnet path and
        /// application name, not on object references.
        /// </summary>
        public ChangeGSEAppIdAndCalcMulticast()
        {
            m_oldGSEAppId = new GSEAppId(-1);
            m_newGSEAppId = new GSEAppId(-1);
            m_SubnetPath = null;
            m_ApplicationName = String.Empty;
            m_previousUpdateFlags = new Hashtable();

            NameStringId = "Commands.ChangeAppIdAndCalcMulticast";

            m_IsUndoable = true;
        }

        GSEAppId m_oldGSEAppId;
        GSEAppId m_newGSEAppId;
        SclIdStructNet[] m_SubnetPath;
        string m_ApplicationName;
        Hashtable m_previousUpdateFlags;
        bool m_recalcMulticast;


        /// <summary>
        /// Befehl zum Ändern der GSE-Applikationsattribute(hinten angefügten Commands)
        /// </summary>
        /// <param name="app">Anwendung, die verändert werden soll</param>
        /// <param name="gseAppId">Neue GSE-Applikation-ID</param>
        /// <param name="recalcMulticast">Ob die Multicast-Adressen neu berechnet werden sollen</param>
        /// <returns>true bei Erfolg</returns>
        public bool Initialize(/*[IN]*/ GooseApplicationBase app, GSEAppId gseAppId, bool recalcMulticast)
        {
            if (app == null || app.Subnetwork == null)
            {
                return false;
            }

            // Only the subnet path and application name are kept, so Execute and Undo can find the
            // application again after the model objects have been rebuilt.
            m_SubnetPath = app.Subnetwork.IdStructArray;
            m_ApplicationName = app.Name;
            m_oldGSEAppId = app.GSEAppId;
            m_newGSEAppId = gseAppId;
            m_recalcMulticast = recalcMulticast;

            // Nothing is queued here; the subcommands are created and run in Execute against the
            // current model and pushed onto the command stack.
            return true;

            //Der Befehl wird in Execute tatsächlich ausgeführt, da hier die Applikation direkt mit Hilfe der Initialize- Methode geändert
            // wird und ein Revert somit zu falschen Adressen führen würde
        }

        /// <summary>
        /// Führt den Befehl aus
        /// </summary>
        public override bool Execute()
        {
            SclSubNetwork subnet = null;
            if (m_SubnetPath != null)
            {
                subnet = SclObjectFinder.ResolveIdStructArray(m_SubnetPath) as SclSubNetwork;
            }
            // A null subnet, when the path no longer resolves, is handled by the null check on the
            // application below.
            GooseApplicationBase app = ApplicationBase.GetApplicationByName(subnet, m_ApplicationName) as GooseApplicationBase;

            if (app == null)
            {
                return false;
            }

            ChangeNetworkPs.RaiseEventAllowed = false;
            ChangeSclItemProperty.RaiseEventAllowed = false;

            // Update-Flags speichern für Undo
            m_previousUpdateFlags = ProjectFileManager.Instance.GetAllIEDNeedUpdateFlags();

            app.GSEAppId = m_newGSEAppId;
            // The application ID is set before the multicast addresses are computed, because the
            // address depends on the new ID. If the computation fails, the ID stays changed and
            // the subcommands already pushed remain on the stack.
            bool result = ChangeAppIdsAndRecalcMulticast(app);

            ChangeNetworkPs.RaiseEventAllowed = true;
            ChangeSclItemProperty.RaiseEventAllowed = true;

            if (!result)
            {
                return false;
            }

            BasicTools.RaiseItemChangedEvent(null);

            m_IsExecuted = true;
            return true;
        }

        /// <summary>
        /// Macht den Befehl rückgängig
        /// </summary>
        public override bool Undo()
        {
            SclSubNetwork subnet = null;
            if (m_SubnetPath != null)
            {
                subnet = SclObjectFinder.ResolveIdStructArray(m_SubnetPath) as SclSubNetwork;
            }
            GooseApplicationBase app = ApplicationBase.GetApplicationByName(subnet, m_ApplicationName) as GooseApplicationBase;
            if (app == null)
            {
                return false;
            }
            //Da hier die Applikaiton direkt mit Hilfe von Undo geändert wird, muß er vorher rueckgaengig gemacht werden
            //da im Fall  - ausfuehren, andere Aendern  , rueckgaengig - sonst die Adressen ungültig waeren
            app.GSEAppId = m_oldGSEAppId;
            ChangeNetworkPs.RaiseEventAllowed = false;
            ChangeSclItemProperty.RaiseEventAllowed = false;

            bool result = base.Undo();

            ChangeNetworkPs.RaiseEventAllowed = true;
            ChangeSclItemProperty.RaiseEventAllowed = true;

            if (!result)
            {
                return false;
            }
            // Update-Flags ermitteln und zurueck setzen
            ProjectFileManager.Instance.SetAllIEDNeedUpdateFlags(m_previousUpdateFlags);
            BasicTools.RaiseItemChangedEvent(null);

            m_IsExecuted = false;
            return true;
        }

        /// <summary>
        /// Macht den Befehl wieder rückgängig
        /// </summary>
        public override bool Redo()
        {
            return Execute();
        }

          /// <summary>
          /// Two passes per data set: first every GSE gets the new APPID and a placeholder MAC
          /// address, then the real addresses are computed. This way the uniqueness check never
          /// counts a GSE's own old address.
          /// </summary>
          private bool ChangeAppIdsAndRecalcMulticast(GooseApplicationBase app)
        {
            String currentValidAppId = m_newGSEAppId.GSEAppIdAsHexadecimalString;
  
            ArrayList gseList;
            ChangeNetworkPs changeAppIdCmd;
            ChangeNetworkPs changeMulticastCmd;
            string calculatedMulticastAdress;

            foreach (SclDataSet dataSet in app.DataSets)
            {
                // (SclDataSets -> SclGSE anhand DataSet-Namen):  
                gseList = DataSetTools.FindMatchingGSEs(dataSet);

                //            Schritt 1: 
                //              In allen zugehörigen GSEs die neue AppId setzen und die Multicastadresse vorübergehend ungültig machen
                foreach (SclGSE gse in gseList)
                {
                	// Sicherstellen, dass Netzwerkparameter existieren
                    if (gse.Address == null && gse.CreateAddress(-1) == null)
                        break;

                    changeAppIdCmd = new ChangeNetworkPs();
                    if (!changeAppIdCmd.Initialize(gse.Address, currentValidAppId, "APPID"))
                    {
                        return false;
                    }
                    if (!changeAppIdCmd.Execute())
                    {
                        return false;
                    }
                    // Speichern für Rückgängig
                    m_commandStack.Push(changeAppIdCmd);
                    if (!m_recalcMulticast)
                        continue;
                    	
                    // MAC-ADR vorübergehend ungültig setzen
                    changeMulticastCmd = new ChangeNetworkPs();
                    // "tmp.del." takes the old MAC out of the address pool, so
                    // CreateUniqueMultiCastAdr can hand it out again.
                    if (!changeMulticastCmd.Initialize(gse.Address, "tmp.del.", "MAC-Address"))
                    {
                        return false;
                    }
                    if (!changeMulticastCmd.Execute())
                    {
                        return false;
                    }
                    // Speichern für Rückgängig
                    m_commandStack.Push(changeMulticastCmd);
                }



                //              Schritt 2: Mulitcastadresse nach neuer AppId berechnen
                // (SclDataSets -> SclGSE anhand DataSet-Namen):  
                foreach (SclGSE gse in gseList)
                {
                    if (!m_recalcMulticast)
                        break;
                    changeMulticastCmd = new ChangeNetworkPs();

                    // The address is computed per GSE after all of the data set's GSEs hold the
                    // placeholder, so the GSEs get distinct addresses from one another.
                    calculatedMulticastAdress = MulticastAddrTools.CreateUniqueMultiCastAdr(gse, m_newGSEAppId);
                    if (!changeMulticastCmd.Initialize(gse.Address, calculatedMulticastAdress, "MAC-Address"))
                    {
                        return false;
                    }
                    if (!changeMulticastCmd.Execute())
                    {
                        return false;
                    }
                    // Speichern für Rückgängig
                    m_commandStack.Push(changeMulticastCmd);
                }

                // Alle IEDs updaten, die diesen DataSet haben(ProjektFile, NachrichtenWindow, Statusbar)
                SclExpert.SetDestinationIEDModifiedFlags(dataSet, app);
            }

            return true;
        }
    }
}
