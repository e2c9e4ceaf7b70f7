using System;
using System.Collections;

using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;

using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;

using Siemens.Garlalin.SclNET;


namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
    /// Undo/Redo Befehl zur Scländerung: 
    /// -DataSet, 
    /// -GSEControl (in LN0), 
    /// -GSE (in ConnAP), 
    /// -Siemens Erweiterung: private GSEControl
    /// Diese Scl Änderungen sind Folge des Drucks auf die Wizardschaltfläche 
    /// für eine GOOSE Anwendung
	/// </summary>
    [Serializable]
    public class CreateDataSetGseControl : CreateDataSetControlBlock
    {
        #region NoUniqueMulticastAddrForAppId

        /// <summary>
        /// Beim Erzeugen des GSE durch SubnetworkTools.CreateGSE() wird gemeldet,
        /// ob für die APPID keine eindeutige Multicast-Adresse vergeben werden konnte.
        /// Für diesen Fall liefert NoUniqueMulticastAddrForAppId den Wert true ab.
        /// So kann der Aufrufer einen entsprechenden Dialog anzeigen.
        /// </summary>
        public bool NoUniqueMulticastAddrForAppId
        {
            get
            {
                return m_noUniqueMulticastAddrForAppId;
            }
        }
        #endregion

        #region Class Members

        private SclIdStructNet[] m_Ln0Path = null;
        private string m_ApplicationName = string.Empty;
        private SclIdStructNet[] m_DataSetPath = null;
        private SclIdStructNet[] m_GsePath = null;
        private SclIdStructNet[] m_GseControlPath = null;
        private SclIdStructNet[] m_PrivGSEPath = null;
        private bool m_noUniqueMulticastAddrForAppId = false;
        #endregion

        #region Constructors
        public CreateDataSetGseControl()
		{
            m_IsUndoable = true;
		}
        #endregion

        #region Methods

        #region public override bool Initialize(ApplicationBase application, SclLNBase lnBase)

        /// <summary>
        /// Initialisert über die relevanten Pfade zu den zu erzeugenden Scl.Objekten
        /// </summary>
        /// <param name="application"></param>
        public override bool Initialize(ApplicationBase application, SclLNBase lnBase)
		{
            if (application == null || lnBase == null)
            {
                return false;
            }
            // Only paths and the name are stored, so the command can still be serialized and
            // rebuilt against the current model at Execute time.
            m_ApplicationName = application.Name;

            SclLN0 ln0 = GetLn0InLDevice(lnBase) as SclLN0;
            if (ln0 == null)
            {
                return false;
            }
            m_Ln0Path = ln0.IdStructArray;
            
            NameStringId = "Commands.CreateDataSet";

            return true;
        }
        #endregion

        #region public override bool Execute()
        public override bool Execute()
        {
            // The LN0 is looked up again from its stored path, because objects held from an
            // earlier run may no longer exist after undo or redo.
            SclLN0 ln0 = SclObjectFinder.ResolveIdStructArray(m_Ln0Path) as SclLN0;
            if (ln0 == null)
            {
                return false;
            }

            SclDataSet dataSet = CreateDataSet(ln0);
            if (dataSet == null)
            {
                return false;
            }

            SclGSEControl gseControl = CreateGSEControl(ln0, m_ApplicationName, dataSet);
            if (gseControl == null)
            {
                return false;
            }

            // The out flag is overwritten on every Execute, including a redo, so the property
            // reports the result of the latest run.
            SclGSE gse = SubnetworkTools.CreateGSE(
                ln0, 
                m_ApplicationName, 
                gseControl,
                false,
                out m_noUniqueMulticastAddrForAppId);
            
            if (gse == null)
            {
                gseControl.Parent.DeleteChild(gseControl);
                dataSet.Parent.DeleteChild(dataSet);
                return false;
            }

            // The private entry is keyed by the control block name taken from the GSE, so it must
            // be created after the GSE.
            SclPrivate privGSE = CreatePrivateGSE(ln0, m_ApplicationName, gse.cbName);
            if (privGSE == null)
            {
                gse.Parent.DeleteChild(gse);
                gseControl.Parent.DeleteChild(gseControl);
                dataSet.Parent.DeleteChild(dataSet);
                return false;
            }

            // Paths are recorded only when every step succeeded. An earlier failure keeps the
            // old paths.
            m_DataSetPath    = dataSet.IdStructArray;
            m_GsePath        = gse.IdStructArray;
            m_GseControlPath = gseControl.IdStructArray;
            m_PrivGSEPath    = privGSE.IdStructArray;

            m_IsExecuted = true;
            return true;
        }
        #endregion

        #region public override bool Undo()
        public override bool Undo()
        {
            SclDataSet dataSet = SclObjectFinder.ResolveIdStructArray(m_DataSetPath) as SclDataSet;
            SclGSE gse = SclObjectFinder.ResolveIdStructArray(m_GsePath) as SclGSE;
            SclGSEControl gseControl = SclObjectFinder.ResolveIdStructArray(m_GseControlPath) as SclGSEControl;
            SclPrivate privGSE = SclObjectFinder.ResolveIdStructArray(m_PrivGSEPath) as SclPrivate;

            // Undo removes nothing unless all four objects resolve, so it cannot leave a partial
            // state because one of them was missing.
            if (dataSet == null || gse == null || gseControl == null || privGSE == null)
            {
                return false;
            }

            // The deletions stop at the first failure, and the objects already deleted are not
            // restored.
            if (dataSet.Parent.DeleteChild(dataSet) != SclErrorNet.Ok ||
                gse.Parent.DeleteChild(gse) != SclErrorNet.Ok ||
                gseControl.Parent.DeleteChild(gseControl) != SclErrorNet.Ok ||
                privGSE.Parent.DeleteChild(privGSE) != SclErrorNet.Ok)
            {
                return false;
            }

            m_IsExecuted = false;
            return true;
        }

        #endregion

        #region public SclDataSet CreateDataSet()

        public SclDataSet CreateDataSet(SclLNBase lnBase)
        {
            if (lnBase == null)
            {
                return null;
            }

            SclDataSet dataSet = lnBase.CreateDataSet(-1);
			if (dataSet == null)
			{
				return null;
			}

			// AccessPoint-Referenz
            SclAccessPoint accessPoint = lnBase.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
			// The access point is only checked. A node without one returns null, but the data set
			// has already been added to it.
			if (accessPoint == null)
			{
                return null;
			}

            dataSet.name = CreateUniqueDataSetName(lnBase);

			return dataSet;
		}
        #endregion
        #region public SclGSEControl CreateGSEControl(SclLN0 ln0, string ApplicationName, SclDataSet dataSet)
        /// <summary>
        /// Erzeugt einen GSEControl-Block im angegebenen Ln0 und verknüpft ihn
        /// mit dem angegebenen DataSet.
        /// Die AppID ist der kleinste noch nicht verwendete Wert.
        /// </summary>
        /// <param name="ln0"></param>
        /// <param name="dataSet"></param>
        /// <param name="ApplicationName"></param>
        /// <returns></returns>
        public SclGSEControl CreateGSEControl(
            SclLN0 ln0, 
            string ApplicationName,
            SclDataSet dataSet)
        {
            if (ln0 == null)
            {
                return null;
            }

            // The ID is computed before the new block exists, so that block is not counted among
            // the IDs already in use.
            string uniqueGoId = CreateUniqueGoID();

            // create GSE Control blocks
            SclGSEControl gseControl = ln0.CreateGSEControl(-1);
            if (gseControl == null)
            {
                return null;
            }

            // The name follows the data set name, e.g. "Control_" plus "DataSet2" gives
            // "Control_DataSet2". The data set must already be named and must not be null.
            gseControl.name   = ControlBlockNamePrefix + dataSet.name;
			gseControl.confRev = "0"; // vom Typ string
            gseControl.RefDataSet = dataSet;
            gseControl.appID = uniqueGoId;

            return gseControl;
        }
        #endregion

        #region public SclPrivate CreatePrivateGSE(SclLN0 ln0, string applicationName, string CBName)
        /// <summary>
        /// Erzeugt eine private-Struktur an dem Connected-Accesspoint bei dem Ln0 rangefoert
        /// ist. die private-Struktur wird mit den Inhalten AppName, CBName intialisiert 
        /// </summary>
        /// <param name="ln0"></param>
        /// <param name="applicationName"></param>
        /// <param name="CBName"></param>
        /// <returns></returns>
        public SclPrivate CreatePrivateGSE(SclLN0 ln0, string applicationName, string CBName)
        {
            // verbundener Accesspoint
            SclConnectedAP connAP = SclObjectFinder.GetConnectedApForLn(ln0);
            if (connAP == null)
            {
                return null;
            }

            // create private
            SclPrivate priv = connAP.CreatePrivate(connAP.Privates.Length);
            if (priv == null)
            {
                return null;
            }

            string content = PrivateTools.ComposeContent(applicationName, CBName);

            priv.type = "Siemens-Application-GSEControl";

            priv.set_Value(SclNameIdNet.Private, content);

            Trace.WriteLineIf(s_traceSwitch.TraceInfo,
                "Private des GSE im ConnAP erfolgreich erzeugt und initialisisert");

            return priv;
        }
        #endregion
        #region private string CreateUniqueGoID()
        /// <summary>
        /// Findet einen Integerwert bei den vorhandenen GSEControl-Blöcken,
        /// der bislang nicht als AppID verwendet wird.
        /// Gibt diesen Wert als String zurück.
        /// </summary>
        /// <returns></returns>
        private string CreateUniqueGoID()
        {
            // Sammeln aller appIDs, 
            // die schon als GOOSE in der Station vorkommen.
            ArrayList appIdList = new ArrayList();
            // Only GOOSE blocks reachable through a subnetwork are counted, and the search covers
            // the whole station, not a single IED.
            foreach (SclSubNetwork subnet in SubnetworkTools.GetAllSubnetworks())
            {
                foreach (SclLNBase lnBase in SclObjectFinder.GetAllLNs(subnet))
                {
                    SclLN0 ln0 = lnBase as SclLN0;
                    if (ln0 == null)
                    {
                        continue;
                    }
                    foreach (SclGSEControl gseControl in ln0.GSEControls)
                    {
                        // An appID that does not parse as an integer is ignored. The value -1 is
                        // also the marker for "unparsed", so a literal "-1" is ignored as well.
                        int x = -1;
                        try
                        {
                            x = int.Parse(gseControl.appID);
                        }
                        catch
                        {
						}
                        if (x != -1)
                        {
                            appIdList.Add(x);
						}
                    }
                }
            }

            // Suchen den kleinsten freien Wert zum Verwenden als ApplID
            int id = 0;
            while (appIdList.Contains(id) && id < int.MaxValue)
            {
                ++id;
			}
            return id.ToString();
        }
        #endregion

        #endregion

        #region Trace-Switch
        private static TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850TraceSwitch", "CreateDataSetGSEControl");
		#endregion
	}
}
