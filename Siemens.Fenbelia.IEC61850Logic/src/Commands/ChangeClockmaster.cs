using System;
using System.Diagnostics;
using System.Collections;
using Siemens.Garlalin.SclNET;

using Siemens.EVDAVIO.CommandHandling;

using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Changes the clock settings
	/// In this command all clockmaster related commands will grouped and compacted to the highest degree
	/// </summary>
	[Serializable]
	public class ChangeClockmaster : CompositeCommand
	{
		/// <summary>
		/// Target role per connected access point. Delete and Invalid share no value with the two
		/// service roles, so a table value reads unambiguously as either "no role" or a role.
		/// </summary>
		public enum ServiceId
		{
			/// <summary>
			/// Make Clock-Sntp private disappear
			/// </summary>
			Delete = 0,
			/// <summary>
			/// (Refresh and) Set Clock-Sntp (service id to 'primary')
			/// </summary>
			SetPrimary = 1,
			/// <summary>
			/// (Refresh and) Set Clock-Sntp (service id to 'secondary')
			/// </summary>
			SetSecondary = 2,
			/// <summary>
			/// Invalid value: used in 'ChangeClockmasterViewData' to do nothing with this IED
			/// </summary>
			Invalid = 4
		}

		/// <summary>
		/// Written as the content of the Siemens-SNTP private, so these strings are what ends up in
		/// the configuration for the primary and secondary roles.
		/// </summary>
		public const string SNTPPrimaryPrivateValue = "0";
		public const string SNTPSecondaryPrivateValue = "1";

		static private EVDAVIO.TraceSwitch s_traceSwitch = new EVDAVIO.TraceSwitch("ChangeClockMaster", "All traces for class ChangeClockMaster") ;
		private string m_replacementClockIED;
		private string m_replacedClockIED;
		private SclIdStructNet[] m_connAPPath;

		/// <summary>
		/// The dictionary stores all SiemensDevices of the project and a boolean variable which shows if
		/// a new IED file need to be generated for that device or not.This variable can change when the
		/// change Clockmaster is executed
		/// </summary>
		private System.Collections.Hashtable m_needUpdateFlags;

		/// <summary>
		/// Access to new clockmaster in case other clockmaster was deleted
		/// </summary>
		public string ReplacementClockIED { get { return m_replacementClockIED; } }

		/// <summary>
		/// Access to changed clockmaster
		/// </summary>
		public string ReplacedClockIED { get { return m_replacedClockIED; } }

		public ChangeClockmaster()
		{
			m_replacementClockIED = string.Empty;
			m_replacedClockIED = string.Empty;
			this.NameStringId = "Commands.ChangeClockmasterSettings";
			base.m_IsUndoable = true;
		}

		/// <summary>
		/// Initializes the Command ChangeClockmaster
		/// </summary>
		/// <param name="connAP">The new Clockmaster</param>
		/// <param name="service">Displaying the kind of service for the new Clockmaster</param>
		/// <returns>True if it was possible to construct the command</returns>
		public bool Initialize(SclConnectedAP connAP, ServiceId service)
		{
			// if this call is made to 'restore' the default clockmaster following a IEC config produced by the GSE manager
			// the clockmaster might not be passed
			if (connAP != null)
			{
				// The connAP == null half is always false inside the enclosing check, so only a
				// missing access point reference leads to failure here.
				if (connAP == null || connAP.RefAccessPoint == null)
				{
					EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "ChangeClockmaster: Null-Reference received as clockmaster");
					return false;
				}

				// What? This is not a Clockmaster?
				if (connAP.RefAccessPoint.clock != "true")
				{
					EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "ChangeClockmaster: Given AccessPoint is not a clockmaster (clock flag not set)");
					return false;
				}
				// The path is stored rather than the object so Execute and Undo can find the
				// access point again after the model has been rebuilt.
				this.m_connAPPath = connAP.IdStructArray;
			}

			// A named target needs an existing primary. Without a target (the restore case) a
			// missing primary is allowed.
			SclConnectedAP oldPrimary = ClockmasterTools.GetPrimaryGARLALINClockmasterConnAP();
			if (oldPrimary == null && connAP != null)
			{
				EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "ChangeClockmaster: No Clockmaster available");
				return false;
			}

			// A secondary can only be assigned when one already exists. Other requests continue
			// without a secondary.
			SclConnectedAP oldSecondary = ClockmasterTools.GetSecondaryGARLALINClockmasterConnAP();
			if (oldSecondary == null && service == ServiceId.SetSecondary)
			{
				EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "ChangeClockmaster: No 2nd Clockmaster available");
				return false;
			}

			// retrieve how the clockmaster is currently served
			Hashtable currentSntpServiceIds = this.GetCurrentClockmasterFlags();

			// Determine who is clockmaster in the end - in the end there is usually (but not always!) a clockmaster and sometimes also a '2nd' (backup) clock master
			Hashtable connectedAPs2nominalSntpServiceIds;
			// Holds the clock access points that may still be used as a replacement. Each entry is
			// removed as soon as it receives a role.
			ArrayList availableClockmasterConnectedAPs;
			
			// initialize the nominal sntp ids - which connAPs to consider, which service ids to be default
			InitializeNominalClockmasterSntpServiceIdTable(currentSntpServiceIds, out connectedAPs2nominalSntpServiceIds, out availableClockmasterConnectedAPs);

			// set the requested change the table
			if (connAP != null)
			{
				// The explicit request overrides the Delete default. Removing the target keeps it
				// from being chosen as its own replacement.
				connectedAPs2nominalSntpServiceIds[connAP] = service;
				availableClockmasterConnectedAPs.Remove(connAP);

				// Check whether the 'clock' setting for this IED was disallowed - then find a replacement
				if (connAP == oldPrimary && service != ServiceId.SetPrimary)
				{
					// The primary role is being taken away from the old primary, so another
					// candidate is given SetPrimary. Example: old primary A set to Delete leaves
					// [B, C]; the first eligible entry becomes primary.
					FindAndSetSuitableReplacement(connAP, oldPrimary, oldSecondary, ServiceId.SetPrimary, ref availableClockmasterConnectedAPs, ref connectedAPs2nominalSntpServiceIds);
				}
				else if (connAP == oldSecondary && service != ServiceId.SetSecondary)
				{
					FindAndSetSuitableReplacement(connAP, oldPrimary, oldSecondary, ServiceId.SetSecondary, ref availableClockmasterConnectedAPs, ref connectedAPs2nominalSntpServiceIds);
				}
			}

			// are there any outstanding requests?
			SetMissingServiceIds(ref connectedAPs2nominalSntpServiceIds, oldPrimary, oldSecondary);

			// now build commands - well not really commands but a comment here to point out that above you will find that there actually are commands - we just 
			// don't use (that many) 'commands' any more for this task
			if (!BuildCommands(currentSntpServiceIds, connectedAPs2nominalSntpServiceIds))
			{
				EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "ChangeClockmaster: Could not build subcommands");
				return false;
			}

			// Returns true even when no command was enqueued.
			return true;
		} // Initialize

		/// <summary>
		/// Executes the command ChangeClockmaster
		/// </summary>
		/// <returns>True if the Command could be executed</returns>
		public override bool Execute()
		{
			// The flag snapshot and the regeneration marking happen only after the sub-commands
			// succeed, so a failed run leaves the flags unchanged.
			bool savedSettings = base.Execute();

			if(!savedSettings){
				// On failure the project's clockmaster flags are checked again, because the model
				// may now be only partly changed.
				SclCheck.SuperChecker.CheckClockmasterFlags();
			}

			if (savedSettings){
				// Order matters. The snapshot has to come before SetIEDNeedUpdateFlags, otherwise
				// Undo would restore flags that are already set.
				SaveIEDNeedUpdateFlags();
				SetIEDNeedUpdateFlags();
			}
			// Retrieve the connected AP
			SclConnectedAP connAP = SclObjectFinder.ResolveIdStructArray(m_connAPPath) as SclConnectedAP;
			// Raise event
			SclToolkit.BasicTools.RaiseItemChangedEvent(connAP);
			// The change event is raised whether or not the run succeeded, so views refresh in
			// both cases.
			return savedSettings;
		} // Execute

		/// <summary>
		/// Undo the command ChangeClockmaster
		/// </summary>
		/// <returns>True if the Command could be undone</returns>
		public override bool Undo()
		{
			bool ok = base.Undo();

			// Retrieve the connected AP
			SclConnectedAP connAP = SclObjectFinder.ResolveIdStructArray(m_connAPPath) as SclConnectedAP;

			// Raise event
			SclToolkit.BasicTools.RaiseItemChangedEvent(connAP);

			//Reset needUpdate flags to previous value
			if (ok){
				RestoreIEDNeedUpdateFlags();
			}
			return ok;
		} // Undo

		/// <summary>
		/// Redoes the command by executing it again.
		/// </summary>
		public override bool Redo()
		{
			// Redo runs the full Execute, which replays the sub-commands and takes a fresh flag
			// snapshot.
			return this.Execute();
		} // Redo

		/// <summary>
		/// Initializes a ChangeClockMaster Object that removes the Clock-Sntp Related Siemens
		/// private from the given connected access point
		/// </summary>
		/// <param name="connAP">Connected Access Point that holds the Siemens Clock Sntp Private</param>
		/// <returns>Removal Command</returns>
		private RemoveSclItem CreateDeletePrivateCommand(SclConnectedAP connAP)
		{
			// retrieve the private with the seimens type Clock-Sntp
			SclPrivate clockSntpPrivate = PrivateTools.GetPrivateByType(connAP.Privates, "Siemens-SNTP");

			// hmm - what? CLOCK-SNTP private wasn't there ?! - then we were lying about the access point being a clock master (flag)
			if (clockSntpPrivate == null)
			{
				// If there is no private there is nothing to remove. BuildCommands treats this
				// null as a failure.
				return null;
			}

			// Delete the single private container
			RemoveSclItem removeClockPrivate = new RemoveSclItem();
			bool ok = removeClockPrivate.Initialize(clockSntpPrivate);
			if (!ok)
			{
				EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "ChangeClockMaster: Could not delete Private Element");
				return null;
			}

			return removeClockPrivate;
		} // CreateDeletePrivateCommand


		/// <summary>
		/// Used to construct the IED name of a replacement clockmaster
		/// If just the clock source is changed but it is still the same IED acting as the clockmaster but with a different service id then this method is not called
		/// </summary>
		/// <param name="change_old_AP">New Primary ConnectedAP</param>
		private void ConstructReplacementIEDName(SclConnectedAP change_old_AP)
		{
			if (change_old_AP != null)
			{
				SclAccessPoint accessPoint = change_old_AP.RefAccessPoint;

				if (accessPoint != null)
				{
					m_replacementClockIED = AccessPointTools.GetNormText(accessPoint);
				}
			}
		} // ConstructReplacementIEDName

		/// <summary>
		/// Used to construct the IED name of a replaced clockmaster
		/// If just the clock source is changed but it is still the same IED acting as the clockmaster but with a different service id then this method is not called
		/// </summary>
		/// <param name="change_old_AP">Old Primary Connected AP</param>
		private void ConstructReplacedIEDName(SclConnectedAP change_old_AP)
		{
			if (change_old_AP != null)
			{
				SclAccessPoint accessPoint = change_old_AP.RefAccessPoint;

				if (accessPoint != null)
				{
					m_replacedClockIED = AccessPointTools.GetNormText(accessPoint);
				}
			}
		} //ConstructReplacedIEDName

		/// <summary>
		/// Creates the clock master service command depending on the service enum
		/// </summary>
		/// <returns>Add Clock Command</returns>
		private AddFilledPrivate CreateAddFilledPrivateCommand(ServiceId service, SclConnectedAP connAP)
		{
			string serviceIdString = ServiceIdToString(service);

			// Add siemens private container for service 'set primary clockmaster'
			AddFilledPrivate addPrivateContainer = new AddFilledPrivate();
			bool ok = addPrivateContainer.Initialize(connAP, "Siemens-SNTP", serviceIdString, true);
			if (!ok)
			{
				EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "ChangeClockmaster: Could not initialize subcommand Add Filled Private at primary clockmaster");
				return null;
			}

			return addPrivateContainer;
		} // CreateAddFilledPrivateCommand

		/// <summary>
		/// Saves IEDs which NeedUpdateFlag were already set before executing ChangeClockMaster command
		/// </summary>
		private void SaveIEDNeedUpdateFlags(){
			// Overwrites any earlier snapshot, so after Redo, Undo restores the state captured
			// just before that Redo.
			m_needUpdateFlags = ProjectFile.ProjectFileManager.Instance.GetAllIEDNeedUpdateFlags();
		}

		/// <summary>
		/// Restores the needUpdateFlags of devices before executing change clockmaster command
		/// </summary>
		private void RestoreIEDNeedUpdateFlags(){
			if(m_needUpdateFlags != null){
				ProjectFile.ProjectFileManager.Instance.SetAllIEDNeedUpdateFlags(m_needUpdateFlags);
			}
		}

		/// <summary>
		/// Sets needUpdate flags of all IEDs which are Siemens Relays
		/// </summary>
		private void SetIEDNeedUpdateFlags(){
			// Without a communication section or subnetworks there are no devices to mark, and the
			// method returns early.
			if(SclObjectFinder.ScdScl==null || SclObjectFinder.ScdScl.Communication == null ||
				SclObjectFinder.ScdScl.Communication.SubNetworks == null){
				return;
			}
			foreach(SclSubNetwork subNetwork in SclObjectFinder.ScdScl.Communication.SubNetworks){
				foreach(SclConnectedAP connectedAP in subNetwork.ConnectedAPs){
					if(connectedAP.RefAccessPoint != null){
						SclIED ied = IEDTools.GetParentIed(connectedAP.RefAccessPoint);
						if (ied != null && IEDTools.IsSiemensDevice(ied)){
							// Every Siemens device on any subnetwork is marked, not only those
							// whose role changed. The same IED name may be set more than once,
							// which is harmless.
							ProjectFile.ProjectFileManager.Instance.SetIedNeedUpdateFlag(connectedAP.iedName,true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Initialize the hash table for the new clockmaster (note that the old clockmaster is saved on the IEC config)
		/// </summary>
		/// <param name="connectedAPs2currentSntpServiceIds">currently set clockmaster settings</param>
		/// <param name="connectedAPs2nominalSntpServiceIds">new clockmaster settings</param>
		/// <param name="availableClockmasterConnectedAPs">Clockmaster list -but with a different meaning as the two hashtables above: items in this list cannot host a new clockmaster</param>
		private void InitializeNominalClockmasterSntpServiceIdTable(Hashtable connectedAPs2currentSntpServiceIds, out Hashtable connectedAPs2nominalSntpServiceIds, out ArrayList availableClockmasterConnectedAPs)
		{
			// Create list (this array will store all connected APs that are available, we will gather them whilst iterating through the list below)
			connectedAPs2nominalSntpServiceIds = new Hashtable();
			availableClockmasterConnectedAPs = new ArrayList();

			// iterate through all 'normal' (=connected 'clock') access points in the SCD
			foreach (SclConnectedAP connAP in connectedAPs2currentSntpServiceIds.Keys)
			{
				// Remember this as an available clockmaster access point
				availableClockmasterConnectedAPs.Add(connAP);

				// Keys come from a Hashtable, so they are unique and this branch always takes Add.
				// Every clock access point starts as Delete until a role is requested.
				if (!connectedAPs2nominalSntpServiceIds.ContainsKey(connAP))
				{
					connectedAPs2nominalSntpServiceIds.Add(connAP, ServiceId.Delete);
				}
				else
				{
					connectedAPs2nominalSntpServiceIds[connAP] = ServiceId.Delete;
				}

			} // for each ConnectedAP in SCD
		}

		/// <summary>
		/// Retrieve the current clockmaster settings (also retrieves only 'next level clockmasters')
		/// </summary>
		/// <returns>Hashtable that keys the current SclConnectedAPs to the current service Ids</returns>
		private Hashtable GetCurrentClockmasterFlags()
		{
			// accumulates key - value pairs: for the actual indices in the clock master array the current setting is saved
			Hashtable currentSntpServiceIds = new Hashtable();
			ArrayList connAPs = ClockmasterTools.GetAllClockConnectedAccessPoints();
			int idValue;
			ServiceId sId;

			// iterate through all current clock masters 
			foreach (SclConnectedAP connAP in connAPs)
			{
				// Calculate the clockmaster flags like they where actually set in the SCD
				// ( 1 = System service 2nd clockmaster, 0 = System service primary clockmaster, -1, delete clock sntp setting)
				idValue = ClockmasterTools.HasSiemensSNTPPrivate(connAP);
				// Any value outside -1, 0 and 1 is read as Delete, so an unrecognised private is
				// treated as having no role.
				sId = IntegerToServiceId(idValue);

				// add this clock mater to the hash table (storing the clock master setting)
				currentSntpServiceIds.Add(connAP, sId);
			}

			return currentSntpServiceIds;
		} // GetCurrentClockmasterFlags

		/// <summary>
		/// Convert the service id constants to their internal integer representation (from default values, not read values)
		/// </summary>
		/// <param name="intVal">Given integer value</param>
		/// <returns>Corresponding ServiceId Enum Value</returns>
		private ServiceId IntegerToServiceId(int intVal)
		{
			switch (intVal)
			{
				case -1:
					return ServiceId.Delete;
				case 0:
					return ServiceId.SetPrimary;
				case 1:
					return ServiceId.SetSecondary;
				default:
					return ServiceId.Delete;
			}

		} // IntegerToServiceId

		/// <summary>
		/// Convert the service id constants to their default string representation
		/// </summary>
		/// <param name="sId">Given serviceId</param>
		/// <returns>Corresponding string value</returns>
		private string ServiceIdToString(ServiceId sId)
		{
			switch (sId)
			{
				case ServiceId.Delete:
					// Delete has no private content. It is never used to build an add command,
					// because Delete targets go through CreateDeletePrivateCommand.
					return string.Empty;
				case ServiceId.SetPrimary:
					return ChangeClockmaster.SNTPPrimaryPrivateValue;
				case ServiceId.SetSecondary:
					return ChangeClockmaster.SNTPSecondaryPrivateValue;
				default:
					// Never called
					throw new ArgumentOutOfRangeException("sId", sId, "Enumeration value unknown");
			}
		} // ServiceIdToString

		/// <summary>
		/// Search a connected AP that is suitable for to be the new clockmaster
		/// </summary>
		private bool FindAndSetSuitableReplacement(SclConnectedAP replacedConAP, SclConnectedAP primaryConAP, SclConnectedAP secondaryConAP, ServiceId replacementFor, ref ArrayList listOfAvailableReplacements, ref Hashtable connAPs2nominalClockmasterServiceIdsValues)
		{
			// search clockmaster replacement for primary clockmaster (if there are any clockmasters left...)
			SclConnectedAP newClockmasterCandidate = null;
			// With exactly one entry left it is taken without the exclusion checks below, so it
			// may be the old primary or old secondary taking over the other role.
			if (listOfAvailableReplacements.Count == 1)
			{
				newClockmasterCandidate = listOfAvailableReplacements[0] as SclConnectedAP;
				connAPs2nominalClockmasterServiceIdsValues[newClockmasterCandidate] = replacementFor;
			}
			else
			{
				// With several entries, the first eligible one is given the role and becomes
				// the candidate. Example: [B, C, D] with B as the old secondary assigns C,
				// and C is recorded as the replacement.
				foreach (SclConnectedAP connAP in listOfAvailableReplacements)
				{
					// Even if a IED is not clocksource, we need to ensure that
					// it is not one of the two or an already deleted clocksource.
					if (connAP != replacedConAP && connAP != primaryConAP && connAP != secondaryConAP)
					{
						connAPs2nominalClockmasterServiceIdsValues[connAP] = replacementFor;
						newClockmasterCandidate = connAP;
						break;
					}

				} // for each IED in Project
			} // search clockmaster replacement for primary clockmaster

			// With no candidate, the role remains unassigned here, and SetMissingServiceIds may
			// hand it back.
			if (newClockmasterCandidate != null)
			{
				listOfAvailableReplacements.Remove(newClockmasterCandidate);

				this.ConstructReplacementIEDName(newClockmasterCandidate);
				this.ConstructReplacedIEDName(replacedConAP);

				return true;
			}

			return false;
		} // FindAndSetSuitableReplacement

		/// <summary>
		/// Checks if there is still a primary or secondary clockmaster missing - if so just choose a new clockmaster
		/// from the remaining items in the clockmaster list
		/// </summary>
		/// <returns>True if there is a primary and a secondary clockmaster after this change</returns>
		private bool SetMissingServiceIds(ref Hashtable connectedAPs2nominalSntpServiceIds, SclConnectedAP primaryConnAP, SclConnectedAP secondaryConnAP)
		{
			// Check whether we have a clock master - else create new
			int numPrimLns = 0, numSecLns = 0;

			// Counts the roles the table already assigns before anything is restored.
			foreach (ServiceId sId in connectedAPs2nominalSntpServiceIds.Values)
			{
				if (sId == ServiceId.SetPrimary)
				{
					numPrimLns++;
				}
				if (sId == ServiceId.SetSecondary)
				{
					numSecLns++;
				}
			}

			// If the primary clockmaster wasn't specified and we are deleting it set it anew
			if (numPrimLns == 0 && primaryConnAP != null && connectedAPs2nominalSntpServiceIds.ContainsKey(primaryConnAP)
				&& (ServiceId)connectedAPs2nominalSntpServiceIds[primaryConnAP] == ServiceId.Delete)
			{
				// Restores the old primary only when no access point was given the primary role
				// and the old primary has not been reassigned.
				connectedAPs2nominalSntpServiceIds[primaryConnAP] = ServiceId.SetPrimary;
			}
			if (numSecLns == 0 && secondaryConnAP != null && connectedAPs2nominalSntpServiceIds.ContainsKey(secondaryConnAP)
				&& (ServiceId)connectedAPs2nominalSntpServiceIds[secondaryConnAP] == ServiceId.Delete)
			{
				connectedAPs2nominalSntpServiceIds[secondaryConnAP] = ServiceId.SetSecondary;
			}

			// Reset counters
			numPrimLns = 0;
			numSecLns = 0;

			// Counts again after the restore, because the return value reports on the final state.
			foreach (ServiceId sId in connectedAPs2nominalSntpServiceIds.Values)
			{
				if (sId == ServiceId.SetPrimary)
				{
					numPrimLns++;
				}
				if (sId == ServiceId.SetSecondary)
				{
					numSecLns++;
				}
			}

			// Check if we have only one clockmaster
			if (numPrimLns == 1 && numSecLns == 1)
			{
				// this is a normal prepare clockmaster exchange/replace change command, validate input
				// check for 'allowed to set clockmaster' flags?
				return true;
			}

			// False means the table does not hold exactly one primary and one secondary.
			// Initialize ignores this result.
			return false;
		} // SetMissingServiceIds

		/// <summary>
		/// This method finally builds the commands that change the clock settings
		///  - all commands (providing the service id of the returned clockmaster) have the networkmanagement role  
		///  - the command that builds a new clockmaster circumvent this network requirement
		///  - all other commands loose this network role property (= remove the service id from the old clockmaster, remove the service id from the connectedAP, ...)
		/// if just the clock source is changed but it is still the same IED acting as the clockmaster then the network role is not checked (the same IED stays clockmaster)
		/// </summary>
		/// <returns>True in case commands were build</returns>
		private bool BuildCommands(Hashtable connectedAPs2currentSntpServiceIds, Hashtable connectedAPs2nominalSntpServiceIds)
		{

			foreach (SclConnectedAP connAP in connectedAPs2nominalSntpServiceIds.Keys)
			{
				// if the current service Id was delete - then add a new private, else
				// if the new service id was delete - then remove the existing private - else
				// if both ids are different then add new private
				ServiceId serviceIdIs = (ServiceId)connectedAPs2currentSntpServiceIds[connAP];
				ServiceId serviceIdWillBe = (ServiceId)connectedAPs2nominalSntpServiceIds[connAP];

				// Only access points whose role actually changes get a sub-command, which keeps
				// the composite minimal.
				if (serviceIdWillBe != serviceIdIs)
				{
					// Is this connected IED providing the Primary Clockmaster?
					Command clockMasterServiceCommand = null;
					if (serviceIdIs == ServiceId.Delete)
					{
						clockMasterServiceCommand = CreateAddFilledPrivateCommand(serviceIdWillBe, connAP);
						if (clockMasterServiceCommand == null)
						{
							// Returning early leaves the sub-commands already enqueued in the
							// composite, and the remaining access points are skipped.
							return false;
						}
						if (clockMasterServiceCommand != null)
						{
							base.EnqueueCommand(clockMasterServiceCommand);
						}
					}
					else if (serviceIdWillBe == ServiceId.Delete)
					{
						clockMasterServiceCommand = CreateDeletePrivateCommand(connAP);
						if (clockMasterServiceCommand == null)
						{
							return false;
						}
						if (clockMasterServiceCommand != null)
						{
							base.EnqueueCommand(clockMasterServiceCommand);
						}
					}
					else
					{
						// Changing from primary to secondary, or back, re-adds the private. The
						// add command is initialised with true, and the existing private is not
						// deleted first here.
						clockMasterServiceCommand = CreateAddFilledPrivateCommand(serviceIdWillBe, connAP);
						if (clockMasterServiceCommand == null)
						{
							return false;
						}
						if (clockMasterServiceCommand != null)
						{
							base.EnqueueCommand(clockMasterServiceCommand);
						}
					}
				}
			}
			return true;
		} // BuildCommands

	}
}
