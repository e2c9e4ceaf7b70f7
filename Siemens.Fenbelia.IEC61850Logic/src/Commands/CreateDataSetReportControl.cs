/*
 * Undoable command that attaches a report control block to the LN0 of a logical device, backed by
 * a new or an existing data set, and adds a private entry at the connected access point.
 * Initialize keeps only id paths, which Execute and Undo resolve again, so the serializable
 * command holds no live SCL objects. Execute creates the data set if needed, takes a control block
 * from ControlBlockWard, then writes the private. Undo reverses these steps in the opposite order
 * and hands the block back with Recycle.
 */
using System;

using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;

using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.Helpers;

using Siemens.Garlalin.SclNET;


namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Undo/Redo Befehl zum Erzeugen von DataSet, ReportControl-Block und Private am ConnectedAP.
	/// Der Pfad zum LN0 des LDevice wird im Befehl gehalten; die Auflösung
	/// erfolgt im Execute-Programmteil.
	/// </summary>
	[Serializable]
    class CreateDataSetReportControl : CreateDataSetControlBlock
    {
        #region Constructors
        public CreateDataSetReportControl()
        {
            m_ApplicationName = string.Empty;
            m_isBufferedApp = false;
            m_LnBasePath = null;
			m_ReportControlPath = null;
			m_DataSetPath = null;
            m_PrivateConnApPath = null;
            m_LnBaseInTrouble = null;
            m_existingDataSetUsed = false;
            m_IsUndoable = true;
            NameStringId = "Commands.CreateReportControl";
        }
        #endregion
        #region Methods

        #region public override bool Initialize(ApplicationBase application, SclLNBase lnBase)
        // Initialisiert über die relevanten Pfade zu den zu erzeugenden Scl Objekten
        public override bool Initialize(ApplicationBase application, SclLNBase lnBase)
        {
            if (lnBase == null || application == null)
            {
                return false;
            }
            m_ApplicationName = application.Name;

            // Only report applications carry a buffered default; any other application keeps
            // false.
            ReportApplicationBase reportApp = application as ReportApplicationBase;
            if (reportApp != null)
                m_isBufferedApp = reportApp.DefaultBufferedSetting;

            // Stores the path rather than the object; an LDevice without an LN0 makes Initialize
            // fail.
            SclLNBase ln0 = GetLn0InLDevice(lnBase) as SclLN0;
            if (ln0 == null)
            {
                return false;
            }
			m_LnBasePath = ln0.IdStructArray;

			return true;
		}
        // Initialisiert über die relevanten Pfade zu den zu erzeugenden Scl Objekten
        public bool Initialize(ApplicationBase application, SclLNBase lnBase, SclDataSet useExistingDataSet, bool buffered)
        {
            // Runs the two-argument overload first, so a failure there leaves the
            // existing-data-set state untouched. The explicit buffered argument then overrides the
            // default taken from the application.
            if (!Initialize(application, lnBase))
            {
                return false;
            }
            if (useExistingDataSet != null)
            {
                // Marking the data set as existing keeps Undo from deleting it.
                m_DataSetPath = useExistingDataSet.IdStructArray;
                m_existingDataSetUsed = true;
            }
            m_isBufferedApp = buffered;

            return true;
        }
        #endregion

        #region public override bool Execute()
        // Erzeugt den ReportControl-Block
        public override bool Execute()
        {
			SclLNBase ln0 = SclObjectFinder.ResolveIdStructArray(m_LnBasePath) as SclLNBase;
			if (ln0 == null)
			{
				return false;
			}

            // When resolving the stored path gives no data set, a new one is created, and
            // CreateDataSet stores its path for Undo.
            SclDataSet dataSet = SclObjectFinder.ResolveIdStructArray(m_DataSetPath) as SclDataSet;
            if (dataSet == null)
            {
                dataSet = CreateDataSet(ln0);
            }
			if (dataSet == null)
			{
				return false;
			}

            // A null result means there is no free control block of the requested kind. The error
            // key follows the buffered flag, and the LN0 is kept for the caller in
            // LnBaseInTrouble.
            SclReportControl reportControl = ControlBlockWard.HandOut(ln0, dataSet, m_isBufferedApp);
            if (reportControl == null)
            {
                if (m_isBufferedApp)
                    base.ErrorMessage = "NoBufferedReportControlsAvailable";
                else
                    base.ErrorMessage = "NoReportControlsAvailable";
                m_LnBaseInTrouble = ln0;
                return false;
            }

            SclPrivate priv = DataSetTools.CreateConnApPrivate(ln0, m_ApplicationName, reportControl);

			if (priv == null)
			{
				return false;
			}
			// Paths are saved only after every step has succeeded.
			m_PrivateConnApPath = priv.IdStructArray;
			m_ReportControlPath = reportControl.IdStructArray;
			m_IsExecuted = true;
			return true;
		}
        #endregion

        #region public override bool Undo()
        // Macht die Updates des Execute-Programmlaufes rückgängig
        public override bool Undo()
        {
            SclDataSet dataSet = SclObjectFinder.ResolveIdStructArray(m_DataSetPath) as SclDataSet;
            // The report control is found again through the stored path of the block that
            // Execute connected.
            SclReportControl reportControl = SclObjectFinder.ResolveIdStructArray(m_ReportControlPath) as SclReportControl;
			SclPrivate priv = DeleteControlBlock.GetConnApPrivate(reportControl);

			// All three objects must still resolve; otherwise Undo changes nothing.
			if (reportControl == null || priv == null || dataSet == null)
			{
				return false;
			}

			// The private is removed before the control block is recycled. The private that
			// Recycle hands out is not used here.
			if (priv.Parent.DeleteChild(priv) != SclErrorNet.Ok)
			{
				return false;
			}

            SclReportControl ctrlBlock = reportControl;
            SclPrivate unusedPriv = null;
            if (!ControlBlockWard.Recycle(ctrlBlock, out unusedPriv))
			{
				return false;
			}
            // A data set supplied through Initialize belongs to the caller and stays.
            if (!m_existingDataSetUsed &&
                dataSet.Parent.DeleteChild(dataSet) != SclErrorNet.Ok)
            {
                return false;
            }

			m_IsExecuted = false;
			return true;

		}
        #endregion

        #region private SclDataSet CreateDataSet(SclLNBase lnBase)
        /// <summary>
        /// Names the new data set uniquely within the IED and records its path, so Undo deletes it
        /// and Redo reuses it while it still exists.
        /// </summary>
        private SclDataSet CreateDataSet(SclLNBase lnBase)
        {
            SclDataSet dataSet = lnBase.CreateDataSet(-1);
            if(dataSet == null)
            {
                return null;
			}

            dataSet.name = CreateUniqueDataSetName(lnBase);
            m_DataSetPath = dataSet.IdStructArray;
            return dataSet;
        }
        #endregion

        /// <summary>
        /// Set only when Execute finds no free control block; because it is non-serialized, it is
        /// null in a deserialized copy.
        /// </summary>
        public SclLNBase LnBaseInTrouble
        {
            get { return m_LnBaseInTrouble; }
        }
        #endregion

        #region Class Members
        string m_ApplicationName;
        bool m_isBufferedApp;
        // Ln-Pfade
        SclIdStructNet[] m_LnBasePath;
        // Control-Block Pfad
        SclIdStructNet[] m_ReportControlPath;
        // DataSet Pfad
        SclIdStructNet[] m_DataSetPath;
        // Private Pfad
        SclIdStructNet[] m_PrivateConnApPath;
        [NonSerialized]
        SclLNBase m_LnBaseInTrouble;
        bool m_existingDataSetUsed;
		#endregion
	}
}
