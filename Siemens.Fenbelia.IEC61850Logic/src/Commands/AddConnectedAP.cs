/*
 * Adds a ConnectedAP for an access point to a subnetwork as an undoable composite command.
 * Initialize stores only id paths, and Execute resolves them, creates the ConnectedAP, links it to
 * the access point and then runs a chain of helper steps: importing the IED's communication
 * private, applying IP info, connecting GSE controls, setting subnet mask and gateway, and
 * assigning clock roles. Each helper that changes data through a sub-command pushes that command
 * onto m_commandStack. Undo first restores the access-point update flags saved in
 * m_previousUpdateFlags, then calls base.Undo, and only then deletes the ConnectedAP. Redo runs
 * Execute again against the current tree.
 */
using System;
using System.Collections;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	[Serializable]
	public class AddConnectedAP : CompositeCommand
	{
		#region Constructors

		public AddConnectedAP()
		{
			// Set in the constructor, so the command counts as undoable even before Initialize
			// runs.
			m_IsUndoable = true;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Initialize() used by command AddConnectedAP
		/// </summary>
		public bool Initialize(SclSubNetwork parent, SclAccessPoint accPointToConnect)
		{            
            // Fails when either object is null or has no id path, and the name id is then never
            // set. Paths rather than the objects are kept, so Execute, Undo and Redo each look the
            // elements up again.
            if (parent == null || accPointToConnect == null)
            {
                return false;
            }

			m_parentPath = parent.IdStructArray;
            if (m_parentPath == null)
            {
                return false;
            }

			m_accPointToConnectPath = accPointToConnect.IdStructArray;
            if (m_accPointToConnectPath == null)
            {
                return false;
            }

            NameStringId = "Commands.AddConnectedAP";

            return true;
        }

		public override bool Execute()
		{
            #region preconditions
            // Resolving the stored paths on every run lets Redo work against whatever tree exists
            // after an Undo.
            SclSubNetwork subNetwork = SclObjectFinder.ResolveIdStructArray(m_parentPath) as SclSubNetwork;
			SclAccessPoint accPointToConnect = SclObjectFinder.ResolveIdStructArray(m_accPointToConnectPath) as SclAccessPoint;
			
            if (subNetwork == null || accPointToConnect == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Erzeugung eines Kinds fehlgeschlagen.", "AddConnectedAP");
                
                return false;
            }
            #endregion

			// remember previous update states to recover them at undo
			m_previousUpdateFlags = new Hashtable();

			// Retrieves  the ConnectedAPs of the Clockmaster
			SclConnectedAP previousPrimaryClockmaster = ClockmasterTools.GetPrimaryGARLALINClockmasterConnAP();
			// Like the primary one, this is read before the new ConnectedAP exists.
			// SetClockmasterFlags therefore compares against the state before this command and can
			// fill only a slot that was already empty.
			SclConnectedAP previousSecondaryClockmaster = ClockmasterTools.GetSecondaryGARLALINClockmasterConnAP();


			//Create ConnectedAP in SubNetwork
			SclConnectedAP newConnectedAP = subNetwork.CreateConnectedAP(-1);
			// At this point no sub-command has been pushed yet, so there is nothing to roll back.
			if (newConnectedAP == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Erzeugung eines ConnectedAP unterhalb von " + subNetwork.NameId + " fehlgeschlagen.", "AddConnectedAP");
				return false;
			}

			//Fill the ConnectedAP with reference to the required AccessPoint
			newConnectedAP.RefAccessPoint = accPointToConnect;

			// var for sub commands
			Command cmd = null;
						
			// Runs before the helpers below. SetSubnetmask and SetStandardGateway return without
			// changing anything when the ConnectedAP has no Address.
			if (!BasicTools.AddSubElementsAtCreationTime(newConnectedAP))
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Initialisierung des ConnectedAp fehlgeschlagen", "AddConnectedAP");
				return false;
			}

			// The helper returns an already executed command or null, and only a non-null result
			// is pushed so that it is undone later.
			if ((cmd = TryUsePrivateCommunicationSection (newConnectedAP, accPointToConnect)) != null)
			{
				m_commandStack.Push(cmd);
			}

			// Runs every IP-info command built for the ConnectedAP and keeps only those that
			// succeeded.
			TryUseIPInfoFromProjectFile (newConnectedAP);

			// Its result is ignored. It gives each GSEControl of the access point that no GSE
			// references a newly created GSE.
			TryConnectGSEControls(accPointToConnect);
						
			// Keine Prueung auf IP-Konflikt, da IP-Subnet Maske vorbelegt ist.
			// Set IP-Subnet Maske
			SetSubnetmask(newConnectedAP);
			// These run after the private-section import. The mask and gateway chosen here are
			// written through ChangeNetworkPs and replace any IP-SUBNET or IP-GATEWAY value copied
			// from the private.
			SetStandardGateway(newConnectedAP);

            #region become clock slave  
            // Only has an effect when the access point's clock attribute reads "true".
            SetSProfileIfClock(newConnectedAP, accPointToConnect);
            #endregion

            #region become Clockmaster if wanted

			// In case it is a Clock a Primary or Secondary slot still needs to be filled
			// Setting clockmaster
			SetClockmasterFlags (newConnectedAP, previousPrimaryClockmaster, previousSecondaryClockmaster);

            #endregion

            #region update AP icons in network editor

			// Undo resolves this path to find and delete the ConnectedAP, so it is taken only
			// after all helpers have finished.
			m_newConnectedAPPath = newConnectedAP.IdStructArray;
			if (m_newConnectedAPPath == null)
			{
				return false;
			}
			
			// The old flags of every access point marked here go into m_previousUpdateFlags, which
			// Undo restores.
			AccessPointTools.SetUpdate (newConnectedAP, ref m_previousUpdateFlags);
			// fire event for Undo/Redo means
			BasicTools.RaiseChildCountChangedEvent(
				new ChildCountChangedEventArgs(
					subNetwork, 
					SclClassIdNet.ConnectedAP, 
					newConnectedAP));

            #endregion

            m_IsExecuted = true;

			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Erzeugung eines ConnectedAP unterhalb von " + subNetwork.NameId + " erfolgreich", "AddConnectedAP");
			return true;
		}
						
		/// <summary>
		/// The order matters: update flags are restored first, then the sub-commands on the stack
		/// are undone while their ConnectedAP still exists, and only then is the ConnectedAP
		/// removed.
		/// </summary>
		public override bool Undo()
		{
			// recover previous update states (before the sub-commands restore theirs)
			AccessPointTools.RestorePreviousUpdateState (m_previousUpdateFlags);

			base.Undo();

			#region preconditions
			// The resolved parent serves only as an existence check, and the element's actual
			// Parent is used for the deletion.
			SclContainer newSclElement = SclObjectFinder.ResolveIdStructArray(m_newConnectedAPPath);
			SclContainer parent = SclObjectFinder.ResolveIdStructArray(m_parentPath);
			
			if (newSclElement == null || parent == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Rückgängig fehlgeschlagen von: Erzeugung eines Kinds. Referenz auf Vater nicht wiedergefunden", "AddConnectedAP");
				
				return false;
			}
			#endregion

			parent = newSclElement.Parent;

			// Any result other than SclErrorNet.Ok stops the undo, and m_IsExecuted stays true.
			SclErrorNet error = parent.DeleteChild(newSclElement);
			if (error != SclErrorNet.Ok)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Rückgängig fehlgeschlagen von: Erzeugung eines Kinds. Ein ConnectedAP unterhalb von " + parent.NameId + " Konnte nicht wieder entfernt werden: " + error.ToString(), "AddConnectedAP");
				return false;
			}

			// fire event for Undo/Redo means
			BasicTools.RaiseChildCountChangedEvent(
				new ChildCountChangedEventArgs(
					parent, 
					SclClassIdNet.ConnectedAP, 
					null));

			m_IsExecuted = false;

			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Rückgängig erfolgreich von -> Erzeugung eines ConnectedAP unterhalb von " + parent.NameId, "AddConnectedAP");
			return true;
		}

		/// <summary>
		/// Builds a new ConnectedAP with new sub-commands, and m_previousUpdateFlags is replaced by
		/// a fresh table.
		/// </summary>
		public override bool Redo()
		{
			return Execute();
		}
		#endregion
        
		#region private methods

        /// <summary>
        /// tries to set Slave (SProfile=1) when accPointToConnect is a clock
        /// </summary>
        private bool SetSProfileIfClock(SclConnectedAP newConnectedAP, SclAccessPoint accPointToConnect)
        {
            // The attribute is compared case-insensitively with bool.TrueString, so "true" and
            // "TRUE" both match. A null value or any other value means there is nothing to do, and
            // the method succeeds.
            if (accPointToConnect.clock == null || accPointToConnect.clock.ToUpper() != bool.TrueString.ToUpper())
            {
                return true; // ok- nothing to do here
            }

            SetSProfile setSProfileCmd = new SetSProfile();
            // A clock ConnectedAP gets SProfile "1".
            if (!setSProfileCmd.Initialize(newConnectedAP, "1"))
            {
                return false;
            }

            if (!setSProfileCmd.Execute())
            {
                return false;
            }

            m_commandStack.Push(setSProfileCmd);

			// Marks every access point in the subnet for update and records their previous flags
			// for Undo.
			AccessPointTools.SetUpdateAllInSubnet(newConnectedAP, newConnectedAP.Parent as SclSubNetwork, ref m_previousUpdateFlags);

            return true;
        }

		private bool SetClockmasterFlags (SclConnectedAP connAP, SclConnectedAP previousPrimaryClockmaster, SclConnectedAP previousSecondaryClockmaster)
		{
            #region preconditions
            if (connAP == null)
            {
                return false;
            }
            #endregion

            // Only the slots that were empty before this command are filled. With no primary, this
            // ConnectedAP becomes primary. With a primary but no secondary, it becomes secondary.
            // With both present, nothing changes.
            if (AccessPointTools.IsClock (connAP.RefAccessPoint))
			{
				if (previousPrimaryClockmaster == null || previousSecondaryClockmaster == null)
				{
					ChangeClockmaster.ServiceId whichClockmaster = ChangeClockmaster.ServiceId.SetSecondary;
                    
					if (previousPrimaryClockmaster == null)
					{
						whichClockmaster = ChangeClockmaster.ServiceId.SetPrimary;
					}

					ChangeClockmaster changeClockmaster = new ChangeClockmaster();
					if (!changeClockmaster.Initialize(connAP, whichClockmaster))
					{
						return false;
					}

					if (!changeClockmaster.Execute())
					{
						return false;
					}

					m_commandStack.Push(changeClockmaster);
				}
			}

			return true;
		}

		/// <summary>
		/// it is called onbly once as subnetwork is selected by the user in the wizard
		/// all other SubnetworkMasks are changed via the commands undo/redo
		/// </summary>
		private bool SetSubnetmask(SclConnectedAP newConnectedAP)
		{
			#region preconditions
			if (newConnectedAP == null || newConnectedAP.Address == null)
			{
				return false;
			}
			#endregion
			
			string subnetMaskContent = ConfPresets.ConfPresetManager.Instance.Preset.CommunicationPresets.SubnetworkPreset.SubnetworkMask;
			SclSubNetwork subnet = newConnectedAP.Parent as SclSubNetwork;
			if (subnet == null)
			{
				return false;
			}

			if (SubnetworkTools.IsSubnetmaskEqualInAllAccessPoints (subnet, newConnectedAP))
			{
				string validSubnetmask = SubnetworkTools.GetFirstValidSubnetmask (subnet);
				if (validSubnetmask != string.Empty && validSubnetmask != null)
				{
					subnetMaskContent = validSubnetmask;
				}
			}
            
			ChangeNetworkPs changeNetworkPsCmd = new ChangeNetworkPs();
            
			if (!changeNetworkPsCmd.Initialize(newConnectedAP.Address, subnetMaskContent, "IP-SUBNET"))
			{
				return false;
			}
			
			if (!changeNetworkPsCmd.Execute())
			{
				return false;
			}
			
			m_commandStack.Push(changeNetworkPsCmd); // Undo/Redo
			return true;
		}

		private bool SetStandardGateway(SclConnectedAP newConnectedAP)
		{
			#region preconditions
			if (newConnectedAP == null || newConnectedAP.Address == null)
			{
				return false;
			}
			#endregion

			// Used unless the gateway check below passes and the subnet yields a non-empty
			// gateway.
			string gatewayContent = "0.0.0.0"; //Standard
			SclSubNetwork subnet = (SclSubNetwork) newConnectedAP.Parent;
			if (subnet == null)
			{
				return false;
			}
			if (SubnetworkTools.IsStandardGatewayEqualInAllAccessPoints (subnet, newConnectedAP))
			{
				string validGateway = SubnetworkTools.GetFirstValidStandardGatway (subnet);
				if (validGateway != string.Empty && validGateway != null)
				{
                    //Take the standard gatway from the other Access Points
					gatewayContent = validGateway;
				}
			}

			ChangeNetworkPs changeNetworkPsCmd = new ChangeNetworkPs();

			if (!changeNetworkPsCmd.Initialize(newConnectedAP.Address, gatewayContent, "IP-GATEWAY"))
			{
				return false;
			}

			if (!changeNetworkPsCmd.Execute())
			{
				return false;
			}
            
			m_commandStack.Push(changeNetworkPsCmd);
			return true;
		}

		/// <summary>
		/// Scans every LN of the access point and, for each LN0, creates a GSE for any GSEControl
		/// that no GSE references yet. A failed creation is only traced. The method returns true
		/// for any non-null access point.
		/// </summary>
		private bool TryConnectGSEControls (SclAccessPoint ap2Connect)
		{
            if (ap2Connect == null)
            {
                return false;
            }
            
            ArrayList lns = SclObjectFinder.GetAllLNs(ap2Connect);
            foreach (SclLNBase ln in lns)
            {
                SclLN0 ln0 = ln as SclLN0;
                if (ln0 != null)
                {
                    foreach (SclGSEControl gseControl in ln0.GSEControls)
                    {
                        ArrayList containersByType = SclObjectFinder.GetReferencingContainersByType
                            (gseControl, SclClassIdNet.GSE);

						if (containersByType.Count == 0) //exists not GOOSE referencing this GSE-Control
						{
							bool creationOfNewUniqueMulticastAddressFailed = false;
                            
							if (SubnetworkTools.CreateGSE (ln0, string.Empty, gseControl,
								true, out creationOfNewUniqueMulticastAddressFailed) == null)
							{
								Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not connect existing GSEControl to Communication Section, creation of GSE failed", "ImportIcd.ConnectGSEControls");
								Trace.WriteLineIf(s_traceSwitch.TraceError && creationOfNewUniqueMulticastAddressFailed, "Failed to create a new unique multicast Address", "ImportIcd.ConnectGSEControls");
							}
						}
                    }
                }
            }

            return true;
		}

		/// <summary>
		/// Commands whose Execute fails are dropped and are not undone later.
		/// </summary>
		public void TryUseIPInfoFromProjectFile (SclConnectedAP connAP)
		{
			ArrayList cmds = SubnetworkTools.CreateChangeIPInfoCmds (connAP);
			
			foreach (Command cmd in cmds)
			{
				if (cmd.Execute())
				{
					m_commandStack.Push(cmd);
				}
			}
		}

		/// <summary>
		/// Finds the IED's communication private, parses its content into a detached SCL tree, and
		/// removes the private through RecursiveRemoveSclItem. It then copies GSEs, SMVs and
		/// address Ps from the first ConnectedAP of the first subnetwork into connAP. On success it
		/// returns the removal command so the caller can undo it. It returns null if the inputs do
		/// not fit, if no such private exists, or if creating a P fails.
		/// </summary>
		public static Command TryUsePrivateCommunicationSection (SclConnectedAP connAP, SclAccessPoint acp)
		{
			if (acp == null || connAP == null || !(acp.Parent is SclIED))
			{
				return null;
			}

			SclPrivate priv = PrivateTools.GetPrivateByType (((SclIED) acp.Parent).Privates, "Siemens-IED-Communication");
			if (priv == null)
			{
				return null;
			}

			SclFile theSclFile = new SclFile();
			SclSCL tmp = theSclFile.CreateSclContainer(SclClassIdNet.SCL, -1) as SclSCL;
			// Parsed as UTF-8 into a root created in a new SclFile, so the parsed content never
			// becomes part of the project tree.
			tmp.ReadFromString(priv.Content, Siemens.Garlalin.XmlParserNET.FileFormatNet.Utf8);

			// The private is removed before its content is checked, so it is gone even if the
			// content turns out to hold nothing usable.
			RecursiveRemoveSclItem recRemSclItemCmd = new RecursiveRemoveSclItem();
			if (!recRemSclItemCmd.Initialize (priv))
			{
				return null;
			}
			if (!recRemSclItemCmd.Execute ())
			{
				return null;
			}

			// Check for use of old style communication information and TCT-Format
			if (tmp.Communication == null || tmp.Communication.SubNetworkCount < 1 || tmp.Communication.SubNetworks[0].ConnectedAPCount < 1)
			{
				// Nothing more to import: only the first ConnectedAP of the first subnetwork is
				// ever read.
				return recRemSclItemCmd;
			}
			
			// Copy GSEs in tmp scl tree to new ConnectedAPs
			foreach (SclGSE gse in tmp.Communication.SubNetworks[0].ConnectedAPs[0].GSEs)
			{
				// Entries are matched by cbName, so a GSE the ConnectedAP already has for that
				// control block is kept, and the private's copy is skipped.
				bool contained = false;
				foreach (SclGSE connapGse in connAP.GSEs)
				{
					if (gse.cbName == connapGse.cbName)
					{
						contained = true;
					}
				}

                if (!contained)
                {
                    SclGSE newGse = connAP.CreateGSE(-1);

                    if (newGse != null)
                    {
                        newGse.Copy(gse);
                    }
                }
			}

			// Sampled Values may also exist
			foreach (SclSMV smv in tmp.Communication.SubNetworks[0].ConnectedAPs[0].SMVs)
			{
				bool exists = false;
				foreach (SclSMV connApSmv in connAP.SMVs)
				{
					if (smv.cbName == connApSmv.cbName)
					{
						exists = true;
					}
				}
                if (!exists)
                {
					SclSMV newSmv = connAP.CreateSMV(-1);
					if (newSmv != null)
					{
						newSmv.Copy(smv);
					}
                }
			}
            
            // Must come before the RefGSEControl and RefSampledValueControl checks below, which
            // rely on the resolved references.
            connAP.Complete();  // Reference is resolved TCT-Projects contain no tParent references

			// remove Gses that are not connected to a GOOSEControlBlock
			foreach (SclGSE gse in connAP.GSEs)
			{
				// This applies to every GSE on connAP, including ones that existed before the
				// import.
				if (gse.RefGSEControl == null)
				{
					gse.Parent.DeleteChild (gse);
				}
			}

			// remove Smvs that are not connected to a SampledValuesControlBlock
			foreach (SclSMV smv in connAP.SMVs)
			{
				if (smv.RefSampledValueControl == null)
				{
					smv.Parent.DeleteChild (smv);
				}
			}
			// gses / smvs copied...


			// "Import" ip/mac address - info  -  of course not in case of Tct/DMT where it was not included in the private
			if (tmp.Communication.SubNetworks[0].ConnectedAPs[0].Address == null)
			{
				// A private without an Address contributes only its GSEs and SMVs.
				return recRemSclItemCmd;
			}

			if (connAP.Address == null)
			{
				return null;
			}
			
			// For each P type in the private, the last matching P of connAP is the target. A
			// missing type is created as a copy of the private's P. An existing P takes over the
			// private's content only if its type is not one of IP, IP-SUBNET, IP-GATEWAY,
			// MAC-Address, APPID, VLAN-ID or VLAN-PRIORITY. For example, an IP value already
			// present stays unchanged.
			foreach (SclP sclPTct in tmp.Communication.SubNetworks[0].ConnectedAPs[0].Address.Ps)
			{
				SclP sclPTarget = null;
				foreach (SclP sclP in connAP.Address.Ps)
				{
					if (sclP.type == sclPTct.type)
					{
						sclPTarget = sclP;
					}
				}

				if (sclPTarget == null) // create it in the case of special ConnectedAPs which have not a communication section for example TCT topology editor
				{
					sclPTarget = connAP.Address.CreateP (-1);
					if (sclPTarget == null)
					{
						return null;
					}
					sclPTarget.Copy (sclPTct);
				}
                else if (sclPTarget.type != "IP-SUBNET" && sclPTarget.type != "IP" && sclPTarget.type != "IP-GATEWAY" && 
                         sclPTarget.type != "MAC-Address" && sclPTarget.type != "APPID" && sclPTarget.type != "VLAN-ID" && sclPTarget.type != "VLAN-PRIORITY")
				{
					sclPTarget.Content = sclPTct.Content;
				}
			}
			
			return recRemSclItemCmd;
		}
		#endregion
		#region data
		
		private TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_AddConnectedAP", "Alle Traces im Zusammenhang mit dem Befehl AddConnectedAP");

		/// <summary>
		/// Id paths of the subnetwork, the created ConnectedAP and the access point, resolved anew
		/// on each use.
		/// </summary>
		private SclIdStructNet[] m_parentPath = null;
		private SclIdStructNet[] m_newConnectedAPPath = null;
		private SclIdStructNet[] m_accPointToConnectPath = null;

		/// <summary>
		/// Holds the update flags that were replaced during Execute, so Undo can put them back.
		/// </summary>
		private Hashtable m_previousUpdateFlags = null;

		#endregion
	}
}
