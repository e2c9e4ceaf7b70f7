using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Threading;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Progress;
using Siemens.Fenbelia.IEC61850SharedReporterPage;
using Siemens.Garlalin.SclNET;
using Scl = Siemens.Garlalin.SclNET.Scl;

namespace Siemens.Fenbelia.IEC61850Logic.SclCheck
{
	/// <summary>
	/// Summary of SclExpert. Updates do the Scl after it was imported in Fenbelia3.
	/// </summary>
	public class SclExpert : IRunThread
	{
		/// <summary>
		/// Each entry is itself an ArrayList of MessageIconCombo lines that forms one reporter
		/// section.
		/// </summary>
		private ArrayList m_repairedProblems    = new ArrayList();
		private ArrayList m_notRepairedProblems = new ArrayList();
		private System.Exception m_exceptionInThread = null;
		private string m_errormessage = string.Empty;
		private Form m_parentForm = null;
		private Progress_Bar m_progressBar = null;
		private bool m_success = true;

		#region Constructors / Destructors / IDisposable

		/// <summary>
		/// Default constructor
		/// </summary>
		public SclExpert()
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// This Methode will do all updates. Should be called as the first
		/// </summary>
		/// <param name="reporterOutput"></param>
		public  bool CheckStation(bool reporterOutput)
		{
			// Problem lists are cleared first so repeated checks on the same instance do not
			// report earlier findings twice.
			m_repairedProblems.Clear();
			m_notRepairedProblems.Clear();
			bool returnValue = true;
			string progressText = MessageTable.GetText("SclExpert.CheckFile");

			// Four NextStep calls match the 4 returned by GetSteps; adding or removing a step
			// needs both changed together.
			InvokeIfWProgessBar(new object[]{progressText, true});
			// The &= keeps running every check even after one fails, so all findings are collected
			// before returning.
			returnValue &= AreIpAddressesCorrect();

			InvokeIfWProgessBar(new object[]{progressText, true});
			returnValue &= AreAllAllocationsComplete();

			InvokeIfWProgessBar(new object[]{progressText, true});
			// The cleanup results are ignored and never affect the return value, which reflects
			// only the two checks above.
			CleanupEmptySubnetworks();
			// Runs after empty subnetworks are deleted, so a Communication section emptied by that
			// step is removed too.
			CleanupCommunicationSection();
			CleanupDataTypeTemplates();
			RemoveEmptyGatewayPs();
			UpdateStation();

			InvokeIfWProgessBar(new object[]{progressText, true});
			// Runs last so revisions are raised only for data sets still flagged after all
			// cleanup.
			IncrementConfigRevs();

			// write the reporter messages
			if(reporterOutput)
			{
				PurgeReporterMessages();
			}

			return returnValue;
		}
		/// <summary>
		/// Calls UpdaterForm
		/// </summary>
		/// <param name="parentForm"></param>
		/// <returns></returns>
		public bool Execute(Form parentForm)
		{
			//
			// If Exception endod without correct results then it will throw an exception
			//
			m_parentForm = parentForm;

			string title = MessageTable.GetTitle("SclExpert.ProgressBar");
			Progress_Bar pb = new Progress_Bar(title, this);
			pb.OnExceptionInThread += new ExceptionEventHandler(OnExceptionInThread);
			// Blocks until the worker thread finishes; Run sets m_success on that thread before
			// the dialog closes.
			DialogResult dr = pb.ShowDialog(m_parentForm);

			// if something goes wrong on the exceptions thread, then the exception will thrown here
			if (dr == System.Windows.Forms.DialogResult.Abort)
			{
				// if progress was closed by clicking x, then m_success == false;
				if (null != m_exceptionInThread)
				{
					throw new Exception("Exception In Worker Thread while updating", m_exceptionInThread);
				}
				else
				{
					throw new Exception("Exception in Worker Thread wihlie updating, reason unknown");
				}
			}
			return m_success;
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Progress calls are marshalled to the UI thread; with no bar, as when CheckStation is
		/// called outside Run, they are skipped.
		/// </summary>
		private void InvokeIfWProgessBar(Object[] args)
		{
			if (null == m_progressBar)
			{
				return;
			}
			else
			{
				m_progressBar.Invoke(new Delegate_NextStep(m_progressBar.NextStep), args);
			}
		}
		/// <summary>
		/// Writes all Messages from the allocation wizard to the reporter output window.
		/// </summary>
		private void PurgeReporterMessages()
		{
			// if no messages, then nothing to purge
			if (m_repairedProblems.Count < 1 && m_notRepairedProblems.Count < 1)
			{
				return;
			}

			// the programm thought, that sth. had to be repaired
			if (m_repairedProblems.Count > 0)
			{
				SharedReporterPage.BeginSection(MessageTable.GetTitle("SclExpert.Reporter"));

				SharedReporterPage.AddMessage("-----------------------", 0, FenbeliaMessageType.ConfigMessageReporter);

				SharedReporterPage.AddMessage(MessageTable.GetText("SclExpert.ReporterInitAuto"), 0, FenbeliaMessageType.Normal);

				foreach (ArrayList problemSection in m_repairedProblems)
				{
					SharedReporterPage.AddMessage("-----------------------", 0, FenbeliaMessageType.ConfigMessageReporter);

					foreach (MessageIconCombo problemLine in problemSection)
					{
						if(problemLine.WordWrap == false)
						{
							SharedReporterPage.AddMessageNoWordWrap(problemLine.Message, 0, problemLine.MessageType);
						}
						else
						{
							SharedReporterPage.AddMessage(problemLine.Message, 0, problemLine.MessageType);
						}
					}
				}

				SharedReporterPage.AddMessage("-----------------------", 0, FenbeliaMessageType.ConfigMessageReporter);
				SharedReporterPage.EndSection(string.Empty, FenbeliaMessageType.ConfigMessageReporter);
			}

			// the programm thougt as well, that it was not able to repair a problem on its own
			if (m_notRepairedProblems.Count > 0)
			{
				SharedReporterPage.BeginSection(MessageTable.GetTitle("SclExpert.Reporter"));

				SharedReporterPage.AddMessage("-----------------------", 0, FenbeliaMessageType.ConfigMessageReporter);
				SharedReporterPage.AddMessage(MessageTable.GetText("SclExpert.ReporterInitNonAuto"), 0, FenbeliaMessageType.Normal);

				foreach (ArrayList problemSection in m_notRepairedProblems)
				{
					SharedReporterPage.AddMessage("-----------------------", 0, FenbeliaMessageType.ConfigMessageReporter);

					foreach (MessageIconCombo problemLine in problemSection)
					{
						if(problemLine.WordWrap == false)
						{
							SharedReporterPage.AddMessageNoWordWrap(problemLine.Message, 0, problemLine.MessageType);
						}
						else
						{
							SharedReporterPage.AddMessage(problemLine.Message, 0, problemLine.MessageType);
						}
					}
				}

				SharedReporterPage.AddMessage("-----------------------", 0, FenbeliaMessageType.ConfigMessageReporter);
				SharedReporterPage.EndSection(string.Empty, FenbeliaMessageType.ConfigMessageReporter);
			}
		}
		/// <summary>
		/// Prerequisition for GOOSE => Every IED needs unique IP address, we do have to check whether user forgot.
		/// </summary>
		/// <returns></returns>
		private bool AreIpAddressesCorrect()
		{
			ArrayList ambiguousIPs;
			bool emptyIPs;

			// A false result means nothing was found, so the check passes without adding messages.
			if (!SubnetworkTools.FindAmbiguousAndEmptyIPAddresses(out ambiguousIPs, out emptyIPs))
			{
				return true;
			}

			// we did find empty IPs
			if (emptyIPs)
			{
				ArrayList nonRepairableProblem = new ArrayList();

				nonRepairableProblem.Add(new MessageIconCombo(
					MessageTable.GetText("SclExpert.EmptyIPs"), FenbeliaMessageType.Warning,
					true));
				nonRepairableProblem.Add(new MessageIconCombo(
					MessageTable.GetText("SclExpert.EmptyIPsHelp"), FenbeliaMessageType.ConfigMessageReporter,
					true));

				m_notRepairedProblems.Add(nonRepairableProblem);

				// remove all empty IP addresses and subnetworks that became empty
				SubnetworkTools.RemoveEmptyIPAddresses();
			}

			// ambiguousIPs may come back null, which is treated the same as an empty list.
			bool nonUniqueIps = (null != ambiguousIPs) && ambiguousIPs.Count > 0;

			// we did find nonunique ips
			if (nonUniqueIps)
			{
				ArrayList nonRepairableProblem = new ArrayList();

				nonRepairableProblem.Add(new MessageIconCombo(
					MessageTable.GetText("SclExpert.AmbiguousIPs"), FenbeliaMessageType.Warning,
					true));
				foreach(string problemText in ambiguousIPs)
				{
					// Each ambiguous entry is listed without word wrap so the address text stays
					// on one line.
					nonRepairableProblem.Add(new MessageIconCombo(
						@" - " + problemText, FenbeliaMessageType.ConfigMessageReporter,
						false));
				}
				nonRepairableProblem.Add(new MessageIconCombo(
					MessageTable.GetText("SclExpert.EmptyIPsHelp"), FenbeliaMessageType.ConfigMessageReporter,
					true));

				m_notRepairedProblems.Add(nonRepairableProblem);
			}

			// Returns true only when there are neither empty nor duplicate addresses.
			return (!emptyIPs && !nonUniqueIps);
		}
		/// <summary>
		/// There might be horrors in configured control blocks. This Methode will search them and notify
		/// unused destinations and allocations, that are only half done.
		/// </summary>
		/// <returns></returns>
		private bool AreAllAllocationsComplete()
		{
			ArrayList incompleteMessage = new ArrayList();

			// The heading and help lines are always built but are only reported if at least one
			// allocation was listed.
			incompleteMessage.Add(new MessageIconCombo(
				MessageTable.GetText("SclExpert.IncompleteGarlalinDestinations"), FenbeliaMessageType.Warning, true));

			bool reporterMessagesNeedToBePrinted = false;

			foreach(ApplicationBase iedApp in ApplicationBase.GetApplications())
			{
				if(iedApp.AppType == ApplicationType.Goose ||
					ApplicationType.GooseSiemensApplication == iedApp.AppType)
				{
					// we only need to check GARLALIN destinations
					//
					string  lastIEDTest      = string.Empty;
					string  lastApplType     = string.Empty;
					SclContainer lastIED     = null;
					StringCollection mgmtM   = new StringCollection();

					// The allocations are copied first because the check below can clear
					// allocations while the loop runs.
					ArrayList myAllocations = new ArrayList(iedApp.Allocations);
					foreach (Allocation alloc in myAllocations)
					{
						// Allocations that pass the check are skipped; only those found invalid
						// are listed.
						if(!alloc.CheckGarlalinIntAddrAndClearIfInvalid()) continue;

						bool messageNeedsToBePrinted = false;
						// A new group header is written whenever application type, name or
						// subnetwork differs from the previous listed allocation.
						if (lastApplType != iedApp.AppType.ToString())
						{
							messageNeedsToBePrinted = true;
							lastApplType = iedApp.AppType.ToString();
						}
						if (lastIEDTest != iedApp.Name)
						{
							messageNeedsToBePrinted = true;
							lastIEDTest = iedApp.Name;
						}
						if(lastIED != iedApp.Subnetwork)
						{
							messageNeedsToBePrinted = true;
							lastIED = iedApp.Subnetwork;
						}

						if(messageNeedsToBePrinted)
						{
							SharedReporterPage.AddLine();
							string appTypeName = MessageTable.GetText(iedApp.AppType.ToString());
							bool isInternalGOOSE = iedApp.AppType == ApplicationType.Goose || ApplicationType.GooseSiemensApplication == iedApp.AppType;
							string incompleteInterlockMessage = string.Empty;
							// Inside this loop the type is always a GOOSE type, so the subnetwork
							// variant of the text is the one used.
							if (!isInternalGOOSE)
							{
								incompleteInterlockMessage = MessageTable.GetText("UpdateReporterController.AppText", appTypeName, iedApp.Name);
							}
							else
							{
								incompleteInterlockMessage = MessageTable.GetText("UpdateReporterController.AppTextWSubnet", appTypeName, iedApp.Name, iedApp.Subnetwork.name);
							}

							incompleteMessage.Add(new MessageIconCombo(incompleteInterlockMessage,
								FenbeliaMessageType.ConfigMessageReporter, true));
						}
						// add the line synthetically as the dialogue found errors
						incompleteMessage.Add(new MessageIconCombo(
							" - " + BuildAllocText(alloc),  FenbeliaMessageType.ConfigMessageReporter, false));

						reporterMessagesNeedToBePrinted = true;
					}
				}
			}
			// end of incomplete control blocks rediculisation

			incompleteMessage.Add(new MessageIconCombo(
				MessageTable.GetText("SclExpert.IncompleteGarlalinDestinationsHelp"), FenbeliaMessageType.ConfigMessageReporter, true));
			if(reporterMessagesNeedToBePrinted)
			{
				m_notRepairedProblems.Add(incompleteMessage);
			}
			return !reporterMessagesNeedToBePrinted;
		}
		/// <summary>
		/// Builds the reporter message on base of an Allocation.
		/// </summary>
		/// <param name="alloc"></param>
		/// <returns></returns>
		private string BuildAllocText(Allocation alloc)
		{
			// The text is built as source, source text, an arrow only when both ends exist, then
			// destination and its text; a null allocation gives an empty string.
			string res = string.Empty;
			if(null == alloc)
			{
				return res;
			}

			if(alloc.HasSource)
			{
				res += alloc.SourceName;
			}
			if(alloc.SourceText != string.Empty)
			{
				res += " ( " + alloc.SourceText + " ) ";
			}
			if(alloc.HasDestination && alloc.HasSource)
			{
				res += " => ";
			}
			if(alloc.HasDestination)
			{
				res += alloc.DestinationName;
			}
			if(alloc.DestinationText != string.Empty)
			{
				res += " ( " + alloc.DestinationText + " ) ";
			}
			return res;
		}
		/// <summary>
		/// Empty Subnetworks ruin the ScdScl and thus must be removed.
		/// </summary>
		/// <returns></returns>
		private bool CleanupEmptySubnetworks()
		{
			if(null == SclObjectFinder.ScdScl) return true;
			if(null == SclObjectFinder.ScdScl.Communication)  return true;

			ArrayList messageItems = new ArrayList();
			ArrayList emptySubnets = new ArrayList();

			foreach(SclSubNetwork subNet in SclObjectFinder.ScdScl.Communication.SubNetworks)
			{
				// A subnetwork with no connected access point is collected for deletion and
				// reported as repaired.
				if (subNet.ConnectedAPCount == 0)
				{
					messageItems.Add(new MessageIconCombo(
						MessageTable.GetText("SclCleanup.RemoveSubnetwork", subNet.name),
						FenbeliaMessageType.Normal, true));
					emptySubnets.Add(subNet);
				}
			}

			// The command is run even when the list is empty; the message is only added if the
			// command succeeds.
			DeleteSubnets command = new DeleteSubnets();
			if (!command.Initialize((SclSubNetwork[])emptySubnets.ToArray(typeof(SclSubNetwork))))
			{
				return false;
			}

			if (!command.Execute())
			{
				return false;
			}

			if (messageItems.Count > 0)
				m_repairedProblems.Add(messageItems);

			return true;
		}
		/// <summary>
		/// The ScdScl might contain an Empty Communication section, that must be removed, too.
		/// </summary>
		/// <returns></returns>
		private bool CleanupCommunicationSection()
		{
			if(null == SclObjectFinder.ScdScl) return true;
			if(null == SclObjectFinder.ScdScl.Communication) return true;

			// this checks a condition that this method is not responisble for
			// but the danger of crashes and unhanldes exceptions is higher
			// if a comm section without subnets in the file is removed (defect)
			if (SclObjectFinder.ScdScl.Communication.SubNetworkCount == 0)
			{
				RecursiveRemoveSclItem command = new RecursiveRemoveSclItem();
				if (!command.Initialize(SclObjectFinder.ScdScl.Communication))
				{
					return false;
				}

				if (!command.Execute())
				{
					return false;
				}
			}

			// done
			return true;
		}
		/// <summary>
		/// Remove empty data type sections, e.g. enum or lnodes, because this would lead to problems right now.
		/// </summary>
		/// <returns></returns>
		private bool CleanupDataTypeTemplates()
		{
			if(null == SclObjectFinder.ScdScl) return true;

			if (null == SclObjectFinder.ScdScl.DataTypeTemplates)
			{
				return true;
			}

            // The section is removed only when the sum of all four type counts is zero, for
            // example 0 + 0 + 0 + 0.
            int dataTypeElementsCount = 0;

            dataTypeElementsCount += SclObjectFinder.ScdScl.DataTypeTemplates.LNodeTypeCount;
            dataTypeElementsCount += SclObjectFinder.ScdScl.DataTypeTemplates.DOTypeCount;
            dataTypeElementsCount += SclObjectFinder.ScdScl.DataTypeTemplates.DATypeCount;
            dataTypeElementsCount += SclObjectFinder.ScdScl.DataTypeTemplates.EnumTypeCount;

			// no elements in datatype templates
            if (dataTypeElementsCount < 1)
			{
				RecursiveRemoveSclItem command = new RecursiveRemoveSclItem();
				if (!command.Initialize(SclObjectFinder.ScdScl.DataTypeTemplates))
				{
					return false;
				}

				if (!command.Execute())
				{
					return false;
				}
			}
            return true;
		}
		/// <summary>
		/// Every ConfigRevison attribute is incermented by Fenbelia if a dataset has been updated
		/// </summary>
		/// <returns></returns>
		private bool IncrementConfigRevs()
		{
			foreach(ApplicationBase iedApp in ApplicationBase.GetApplications())
			{
				foreach(SclDataSet dataSet in iedApp.DataSets)
				{
					// Only flagged data sets are processed; clearing the flag after raising the
					// revision keeps a later run from raising it again.
					if(DataSetTools.HasModifiedFlag(dataSet))
					{
						// manipulate Application needUpdate Flags
						DataSetTools.IncreaseConfigRevision(dataSet);

						// remove changed flag
						DataSetTools.UnsetModifiedFlag(dataSet);

						// if dataset has any FCDAs then its destination devices need an update
						SetDestinationIEDModifiedFlags(dataSet, iedApp);
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Unfort. there is no better place provided right now
		/// </summary>
		/// <returns></returns>
		private bool UpdateStation()
		{
			return AddConfigRevAtCtrlBlocks();
		}
		/// <summary>
		/// Device Dlls depend on the existence of the ConfigRev attribute of their report.
		/// Since this attribute is (of course) validatend to an int in FenbeliaScl-NET it should not be null but
		/// string.Empty. This is the result if we query. So in this edge case we manually insert this attributes.
		/// </summary>
		/// <returns></returns>
		private bool AddConfigRevAtCtrlBlocks()
		{
			
			// Unlike the other cleanups this does not check ScdScl for null before using it.
			foreach(SclIED _Ied in SclObjectFinder.ScdScl.IEDs)
			{
				foreach(SclAccessPoint _Ap in _Ied.AccessPoints)
				{
					ArrayList _LNs = SclObjectFinder.GetAllLNs(_Ap);
					foreach(SclLNBase _LNBase in _LNs)
					{
						// GOOSE CB might have emty configRev(undefined for PT devices)
						SclLN0 _LN0 = _LNBase as SclLN0;
						if(null != _LN0)
						{
							foreach(SclGSEControl _Ctrl in _LN0.GSEControls)
							{
								// An empty confRev becomes "0" so later readers find a value that
								// parses as an int.
								if(_Ctrl.confRev == string.Empty)
								{
									_Ctrl.confRev = "0";
								}
							}
						}
						
						// send report control blocks always have to have had an configRev
						foreach(SclReportControl _Ctrl in _LNBase.ReportControls)
						{
							if(_Ctrl.confRev == string.Empty)
							{
								_Ctrl.confRev = "0";
							}
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Adds empty elements to the dom model will causing all sorts of problems.
		/// We therfore remove them at this point.
		/// </summary>
		/// <returns></returns>
		private bool RemoveEmptyGatewayPs()
		{
			if(null == SclObjectFinder.ScdScl ||
				null == SclObjectFinder.ScdScl.Communication)
			{
				return true;
			}

			ArrayList emptyGatewayPs = new ArrayList();
			foreach (SclSubNetwork subNetwork in SclObjectFinder.ScdScl.Communication.SubNetworks)
			{
				foreach (SclConnectedAP ap in subNetwork.ConnectedAPs)
				{
					if(null != ap.Address)
					{
						// the nodes we want to look for are IP-GATEWAY
						foreach(SclP p in ap.Address.Ps)
						{
							// Only IP-GATEWAY entries with empty content are removed; the others
							// are kept.
							if(p.type == "IP-GATEWAY" &&
								p.Content == string.Empty)
							{
								emptyGatewayPs.Add(p);
							}
						}
					}
				}
			}

			return SclDump.EliminateSclElements(emptyGatewayPs);
		}
		#endregion

		#region Static support methods
		/// <summary>
		/// Sets the ModifiedFlag of Devices that got an FCDA.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="application"></param>
		public static void SetDestinationIEDModifiedFlags(SclDataSet dataSet, ApplicationBase application)
		{
			if(null == dataSet) return;

			StringCollection iedNames = new StringCollection();
			// Owner and subscriber device names are collected into one set so each device is
			// flagged only once.
			foreach (SclFCDA _Fcda in dataSet.FCDAs)
			{
				// SourceIED
				SclIED _OwnDevice = _Fcda.get_Parent(SclClassIdNet.IED) as SclIED;
				if (null != _OwnDevice && !iedNames.Contains(_OwnDevice.name))
				{
					iedNames.Add(_OwnDevice.name);
				}

				// SinkIEDs
				ArrayList destinations = SclObjectFinder.GetSubscribedExtRefs(_Fcda, application.Name, application.SubnetworkName, false, string.Empty);
				foreach (SclExtRef extRef in destinations)
				{
					SclIED destDev = extRef.get_Parent(SclClassIdNet.IED) as SclIED;
					if (null != destDev && !iedNames.Contains(destDev.name))
					{
						iedNames.Add(destDev.name);
					}
				}
			}

			foreach(string iedName in iedNames)
			{
				ProjectFileManager.Instance.SetIedNeedUpdateFlag(iedName, true);
			}
		}
		/// <summary>
		/// Only Siemens devices care for the ModifiedFlags, since they will
		/// update exactly the changed bits. This methods asks whether a Siemens device
		/// needs an update.
		/// </summary>
		/// <returns>true if ANY Siemens device needs an update, else false</returns>
		public static bool DoesAnySiemensDeviceNeedUpdate()
		{
			bool res = false;
			if (null == SclObjectFinder.ScdScl) return res;

			foreach(SclIED _CurIED in SclObjectFinder.ScdScl.IEDs)
			{
				bool needsUpgrade =
					SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(_CurIED.name);
				// Every device is visited, but only Siemens devices with the flag set make the
				// result true.
				res |= needsUpgrade && IEDTools.IsSiemensDevice(_CurIED);
			}
			return res;
		}
		#endregion

		#region IRunThread member
		/// <summary>
		/// Gets or sets whether the check succeeded.
		/// </summary>
		public bool Success
		{
			get	{	return m_success;	}
			set {	m_success = value;	}
		}
		/// <summary>
		/// Will be deledated by the progressbar
		/// </summary>
		/// <param name="pb"></param>
		/// <param name="stop"></param>
		public void Run(Progress_Bar pb, ManualResetEvent stop)
		{
			m_progressBar = pb;
			// Cancel is disabled because the checks change the model and should not be stopped
			// halfway.
			m_progressBar.Invoke(new Delegate_DisableCancel(pb.DisableCancel), new object[]{true});

			m_success = CheckStation(true);
			
			// Cleared so later direct calls to CheckStation skip progress updates instead of
			// invoking on a closed dialog.
			m_progressBar = null;
		}

		public int GetSteps()
		{
			return 4;
		}
		#endregion

		#region Event handling
		/// <summary>
		/// Whenever progress is shut down due to answer by clicking the x sign
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnExceptionInThread(Object sender, System.Exception e)
		{
			// Kept so Execute can attach it as the inner exception after the dialog returns Abort.
			m_exceptionInThread = e;
		}
		#endregion
	}
}
