using System;
using System.Collections;

using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Helpers;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Command for deleting clontrol blocks
	/// </summary>
	[Serializable]
	public class DeleteControlBlock : CompositeCommand
	{
		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <remarks>
		/// Initializes members
		/// </remarks>
		public DeleteControlBlock() : base()
		{
			m_ControlBlockPath = null;
			m_LnBasePathForReportControl = null;
			m_ConnectedDataSetPath = null;

			m_AppName = string.Empty;
			m_isBufferedApp = false;

			m_IsUndoable = true;
			NameStringId = "Commands.DeleteControlBlock";
		}
		#endregion

		#region Private members
		/// <summary>
		/// Paths rather than object references are kept so Execute, Undo and Redo can re-resolve
		/// the elements after the model has been rebuilt by other commands.
		/// </summary>
		private SclIdStructNet[] m_ControlBlockPath;
		private SclIdStructNet[] m_LnBasePathForReportControl;
		private SclIdStructNet[] m_ConnectedDataSetPath;

		private string m_AppName;
		private bool m_isBufferedApp;
		#endregion

		#region Execute/Initialize
		/// <summary>
		/// Initialize the command
		/// Returns true if initialization was successful
		/// </summary>
		/// <param name="controlBlock">Container to be deleted</param>
		/// <returns>success of initialization</returns>
		public bool Initialize(SclContainer controlBlock)
		{
			if (controlBlock == null)
				return false;

			m_ControlBlockPath = controlBlock.IdStructArray;

			return true;
		}

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <returns>true if the command is successfully executed</returns>
		public override bool Execute()
		{
			// The path is resolved on every call, so Redo works against the current model. Any
			// class other than GSEControl or ReportControl falls through the switch and still
			// counts as executed.
			SclContainer controlBlock = SclObjectFinder.ResolveIdStructArray(m_ControlBlockPath);
			if (controlBlock == null)
				return false;

			switch (controlBlock.ClassId)
			{
				case SclClassIdNet.GSEControl:
					if (!DeleteGseControl(controlBlock as SclGSEControl))
						return false;
					break;

				case SclClassIdNet.ReportControl:
					if (!DeleteReportControl(controlBlock as SclReportControl))
						return false;
					break;
			}

			m_IsExecuted = true;
			return true;
		}

		private bool DeleteReportControl(SclReportControl repControl)
		{
			if (repControl == null)
				return false;

			// The indexer walks up to the nearest LN ancestor; that node is the one that receives
			// the report control again on undo.
			SclLNBase lnBase = repControl.Parent[SclClassIdNet.LNBase] as SclLNBase;
			if (lnBase == null)
				return false;

			// A non-null LN path is what tells Undo that a report control, not a GSE control, was
			// deleted.
			m_LnBasePathForReportControl = lnBase.IdStructArray;

			// get the data set connected to the report control
			if (repControl.RefDataSet != null)
				m_ConnectedDataSetPath = repControl.RefDataSet.IdStructArray;

			// for ConnectedAps:
			// save the configured app and bufferd ControlBlock
			// check if app is configured at all
			// remove connected AP private element
			if (repControl.buffered != null)
				m_isBufferedApp = (repControl.buffered.ToUpper() == bool.TrueString.ToUpper());

			// The private element must be looked up before the report control is recycled, because
			// the lookup matches on the control's parent chain and name.
			SclPrivate connApPrivate = GetConnApPrivate(repControl);
			if (connApPrivate != null)
			{
				// Element 0 of the parsed ReportControl private is the application name; Undo
				// recreates the private from it.
				m_AppName = PrivateTools.Parse(connApPrivate, ConnectedAPConstruct.RepCtrl)[0];

				// it wouldn't be a failure, if connApPrivate == null (f.ex. in sas project),
				// but only if the RepCtrl wouldn't be configured at all.
				if (m_AppName == string.Empty)
					return false;

				// The private is removed before the control is recycled, so a failure here leaves
				// the control itself untouched.
				if (connApPrivate.Parent.DeleteChild(connApPrivate) != SclErrorNet.Ok)
					return false;
			}

			// Finally recycle reportcontrol
            ControlBlockWard.Recycle(repControl);

			return true;
		}

		private bool DeleteGseControl(SclGSEControl gseControl)
		{
            // Referencing GSE elements and their privates are removed before the control itself,
            // and each removal is pushed so the base undo restores them in reverse order.
            foreach (SclContainer referencingContainer in GetReferencingElements(gseControl))
            {
                RecursiveRemoveSclItem rem = new RecursiveRemoveSclItem();
                rem.IsLeaf = true;
                if (!rem.Initialize(referencingContainer))
                    return false;
								
                if (!rem.Execute())
                    return false;

                m_commandStack.Push(rem);
                m_commands.Add(rem);
            }
            RecursiveRemoveSclItem rem1 = new RecursiveRemoveSclItem();
            rem1.IsLeaf = true;
            if (!rem1.Initialize(gseControl))
                return false;

            if (!rem1.Execute())
                return false;

            m_commandStack.Push(rem1);
            m_commands.Add(rem1);

			return true;
		}
		#endregion

		#region Undo/Redo
		/// <summary>
		/// Undo the command
		/// </summary>
		/// <returns>true if the command is successfully undone</returns>
		public override bool Undo()
		{
			// GSE deletions are undone through the stacked sub-commands; only report controls use
			// the custom restore below.
			if (m_LnBasePathForReportControl == null)
				// do not undo GseControl...

				// there are two reasons to get here: 1) this command has not been executed
				// even...2) has been removed before to find a ReportControl
				return base.Undo();

			SclLNBase lnBase = SclObjectFinder.ResolveIdStructArray(m_LnBasePathForReportControl) as SclLNBase;
			if(lnBase == null)
				return false;


			SclDataSet connectedDataSet = null;
			// A data set path is stored only if the control had one; if it was stored but no
			// longer resolves, undo fails rather than handing out an unbound control.
			if (m_ConnectedDataSetPath != null)
			{
				connectedDataSet = SclObjectFinder.ResolveIdStructArray(m_ConnectedDataSetPath) as SclDataSet;
				if (connectedDataSet == null)
					return false;
			}

			// get report control
			SclReportControl repControl = ControlBlockWard.HandOut(lnBase, connectedDataSet, m_isBufferedApp);
			if (repControl == null)
				return false;

            // bei den Comprofiles wird die ConnectedAp in den private section gesetzt
			// now redirect the control block to the AP
            // Only AP's so far, there is no other report private in the SCL, 
            // because initialisation in the device is not done by ConnectedAP's
			if (m_AppName != string.Empty)
				// add configured report control...
				if (DataSetTools.CreateConnApPrivate(lnBase, m_AppName, repControl) == null)
					return false;

			m_IsExecuted = false;
			return true;
		}

		/// <summary>
		/// Redo the command
		/// </summary>
		/// <returns>true if the command is successfully redone</returns>
		public override bool Redo()
		{
			return Execute();
		}
		#endregion

        #region Helper Methods
        /// <summary>
        /// Returns GSE elements referencing the control plus matching GSEControl privates of their
        /// ConnectedAP; the list is empty for null input.
        /// </summary>
        private ArrayList GetReferencingElements(SclGSEControl gseControl)
        {
            ArrayList referenceList = new ArrayList();

            if (gseControl == null)
                return referenceList;

            // Access point references gseControl over a GseElement
            // Example: <Address> <P type=MAC-Address> 01... </P> 
            //                    <P type=APPID>1234 </P> 
            //                    <P type=VLAN-PRIORITY> 4 </P> 
            //                    <P type=VLAN-ID> 3 </P> </Address>
            foreach (SclGSE refer in SclObjectFinder.GetReferencingContainersByType(gseControl, SclClassIdNet.GSE))
            {
                referenceList.Add(refer);
                // The private element may also reference the gsecontrol
                // so delete it, if available

                // bug 250384 - store the private elements as well (wards)
                SclConnectedAP cAp = refer.Parent as SclConnectedAP;
                if (cAp != null)
                {
                    foreach (SclPrivate priv in cAp.Privates)
                    {
                        if (priv.type == "Siemens-Application-GSEControl")
                        {
                            string[] strings = PrivateTools.Parse(priv, ConnectedAPConstruct.GseCtrl);
                            // Element 1 of the parsed GSEControl private holds the control block
                            // name; it is compared with the GSE element's cbName.
                            string gseCtrlName = strings[1];
                            if (gseCtrlName == refer.cbName)
                            {
                                referenceList.Add(priv);
                            }
                        }
                    }
                }
            }

            return referenceList;
        }

	    /// <summary>
        /// Get a valid privates Element if anywhere found
        /// </summary>
        /// <param name="repControl">The report control for which privates should be found</param>
        /// <returns>null or the private element</returns>
        public static SclPrivate GetConnApPrivate(SclReportControl repControl)
        {
            if (repControl == null)
                return null;

            SclAccessPoint ap = repControl.Parent[SclClassIdNet.AccessPoint] as SclAccessPoint;
            if (ap == null)
                return null;

            SclLDevice inst = repControl.Parent[SclClassIdNet.LDevice] as SclLDevice;
            if (inst == null)
                return null;

            SclLNBase lnBase = repControl.Parent[SclClassIdNet.LNBase] as SclLNBase;
            if (lnBase == null)
                return null;

            // Only ConnectedAPs that reference the control's own access point are searched.
            foreach (SclConnectedAP currConApRef in SclObjectFinder.GetReferencingContainersByType(ap, SclClassIdNet.ConnectedAP))
            {
                foreach (SclPrivate currConApPri in currConApRef.Privates)
                {
                    // check for type="Siemens-Application-ReportControl"
                    if (currConApPri.type != "Siemens-Application-ReportControl")
                        continue;

                    // check for inst="xy" Inst="XY"
                    string[] myStrings = PrivateTools.Parse(currConApPri, ConnectedAPConstruct.RepCtrl);
                    string currLDevInst = myStrings[1];
                    string currLnBase = myStrings[2];
                    string currRepCtrlName = myStrings[3];

                    if (currLDevInst == inst.inst && currLnBase == lnBase.Id && currRepCtrlName == repControl.name)
                        return currConApPri;
                }
            }

            return null;
        }

        #endregion
    }
}
