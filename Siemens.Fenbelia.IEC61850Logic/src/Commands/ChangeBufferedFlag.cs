/*
 * Switches every report control of a report application between buffered and unbuffered.
 * Initialize queues child commands, and Execute runs them through the base composite. In the first
 * branch each report control is deleted and recreated with the new flag, and the application's
 * private element receives the flag as text. In the other branch the buffered attribute and rptID
 * of each control are edited in place. Initialize also collects the parent IED names without
 * duplicates. Execute marks those IEDs as needing an update after saving every IED's flag, and
 * Undo restores the saved flags.
 */
namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	using Siemens.Fenbelia.IEC61850Logic.Control;
	using Siemens.Fenbelia.IEC61850Logic.Helpers;
	using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
	using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
	using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

	using Siemens.EVDAVIO.CommandHandling;
    using Siemens.Garlalin.SclNET;

	using System;
	using System.Collections;


	[Serializable]
	public class ChangeBufferedFlag : CompositeCommand
	{
		#region members
		/// <summary>
		/// Snapshot of all IED update flags taken in Execute and restored by Undo.
		/// </summary>
		private Hashtable m_PreviousUpdateFlags;
		private ArrayList m_IEDs2Update;
		/// <summary>
		/// Set only when recreating a report control fails because no report controls are
		/// available.
		/// </summary>
		[NonSerialized]
		private SclLNBase m_LnBaseInTrouble;
        #endregion members

		public ChangeBufferedFlag()
		{
			m_PreviousUpdateFlags = new Hashtable();
			m_IEDs2Update = new ArrayList();
			m_LnBaseInTrouble = null;

			m_IsUndoable = true;
			NameStringId = "Commands.ChangeBufferedFlag";
		}

		/// <summary>
		/// If any child fails to initialize, the method returns false, and the children queued
		/// before it stay queued.
		/// </summary>
		public bool Initialize(ReportApplicationBase app, bool buffered)
		{
			string iedToUpdate;
            // Siemens... //
			if (app.IsSiemensApplication)
			{
				foreach (SclReportControl reportCtrl in app.ReportControls)
				{
					DeleteControlBlock deleteRCB = new DeleteControlBlock();
					if (!deleteRCB.Initialize(reportCtrl))
					{
						return false;
					}
					EnqueueCommand(deleteRCB);

					SclLNBase lnBase = reportCtrl.Parent as SclLNBase;
					CreateDataSetReportControl createRCB = new CreateDataSetReportControl();
					// The control is recreated on the same LN base and data set, so only the
					// buffered flag changes.
					if (!createRCB.Initialize(app, lnBase, reportCtrl.RefDataSet, buffered))
					{
						return false;
					}
					EnqueueCommand(createRCB);

					// Each IED is added once, so three report controls under one IED give one
					// entry.
					iedToUpdate = IEDTools.GetParentIedName(lnBase);
					if (!m_IEDs2Update.Contains(iedToUpdate))
					{
						m_IEDs2Update.Add(iedToUpdate);
					}
				}

				ChangePrivateContent changePrivateContent = new ChangePrivateContent();
				// bool.ToString gives "True" or "False" here, while the other branch writes
				// lowercase "true" or "false".
				if (!changePrivateContent.Initialize(app.GetRepresentationElement() as SclPrivate, buffered.ToString(),
					4, true))
				{
					return false;
				}
				EnqueueCommand(changePrivateContent);
			}
			// ..., Ed4 and Ed4.1-Files //
			else
			{
				foreach (SclReportControl reportCtrl in app.ReportControls)
				{
					ChangeSclItemProperty changeBool = new ChangeSclItemProperty();
					if (!changeBool.Initialize(reportCtrl, buffered ? "true" : "false", SclNameIdNet.buffered))
					{
						return false;
					}
					EnqueueCommand(changeBool);

					ChangeSclItemProperty changeReference = new ChangeSclItemProperty();
					// The new rptID is built from the control and the new flag value.
					string newReference = TextHelper.CreateReportControlReference(reportCtrl, buffered);
					if (!changeReference.Initialize(reportCtrl, newReference, SclNameIdNet.rptID))
					{
						return false;
					}
					EnqueueCommand(changeReference);

					iedToUpdate = IEDTools.GetParentIedName(reportCtrl);
					if (!m_IEDs2Update.Contains(iedToUpdate))
					{
						m_IEDs2Update.Add(iedToUpdate);
					}
				}
			}

			m_IsExecuted = false;
			return true;
		}

		public override bool Execute()
		{
			// The snapshot is taken before any flag is set, so Undo can return to the exact
			// earlier state.
			m_PreviousUpdateFlags = ProjectFileManager.Instance.GetAllIEDNeedUpdateFlags();
			foreach (string ied2Update in m_IEDs2Update)
			{
				SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(ied2Update, true);
			}

            if (!base.Execute())
            {
                // Children are checked in queue order, and the first one with an error message
                // decides the result.
                foreach (Command cmd in m_commands)
				{
					if (cmd.ErrorMessage != string.Empty)
					{
						// Shortage errors are turned into the buffered message only when they come
						// from a recreate command; from any other command, ErrorMessage stays
						// unchanged.
						if (cmd.ErrorMessage == "NoReportControlsAvailable" || cmd.ErrorMessage == "NoBufferedReportControlsAvailable")
						{
							if (cmd is Siemens.Fenbelia.IEC61850Logic.Commands.CreateDataSetReportControl)
							{
								m_LnBaseInTrouble = ((Siemens.Fenbelia.IEC61850Logic.Commands.CreateDataSetReportControl)cmd).LnBaseInTrouble;
								ErrorMessage = "NoBufferedReportControlsAvailable";
							}
						}
						else
						{
							ErrorMessage = cmd.ErrorMessage;
						}
						return false;
					}
				}
                // No child reported a message, so the method returns false with no error text.
                return false;
            }

            BasicTools.RaiseItemChangedEvent(null);
			return true;
		}

		public override bool Undo()
		{
            bool bSuccess = base.Undo();
            // The flags are restored only if the child undo succeeded.
            if (bSuccess && m_PreviousUpdateFlags != null)
			{
				ProjectFileManager.Instance.SetAllIEDNeedUpdateFlags(m_PreviousUpdateFlags);
			}
			return bSuccess;
		}

		public override bool Redo()
		{
			return Execute();
		}

		public SclLNBase LnBaseInTrouble
		{
			get
			{ 
				return m_LnBaseInTrouble;
			}
		}
	}
}
