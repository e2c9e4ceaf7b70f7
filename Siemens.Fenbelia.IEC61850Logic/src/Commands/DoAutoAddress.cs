using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Helpers;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Command for auto addressing nodes
	/// </summary>
	[Serializable]
	public class DoAutoAddress : CompositeCommand
	{
		#region Misc private members
        private Siemens.EVDAVIO.TraceSwitch s_traceSwitch = new Siemens.EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_DoAutoAddress", "Alle Traces im Zusammenhang mit dem Kommando DoAutoAddress");
		#endregion
		/// <summary>
		/// The default ctor
		/// </summary>
		public DoAutoAddress():base()
		{
			m_IsUndoable = true;
			m_ErrorCode = MessageBoxIcon.None;
		}
		#region Execute/Initialize
		private SclIdStructNet[] m_subnetPath = null;
		private NameValueCollection m_AP2IPtable = null;
        private MessageBoxIcon m_ErrorCode;

		/// <summary>
		/// The error code was not null and not successful
		/// </summary>
		public MessageBoxIcon ErrorCode
		{
			get
			{
				return m_ErrorCode;
			}
		}
        /// <summary>
        /// Initialize the command
        /// Returns true if initialization was successful
        /// </summary>
        /// <param name="subnet">The current subnetwork</param>
        /// <returns>success of initialization</returns>
        public bool Initialize(SclSubNetwork subnet)
		{
			if (subnet == null || subnet.ConnectedAPCount <= 0)
				return false;

			NameValueCollection ap2iptable = new NameValueCollection();
			ArrayList sortHelper = new ArrayList();

			// Keys have the form "iedName/apName" and start with empty IPs; they are sorted so
			// that addresses are handed out in name order.
			foreach (SclConnectedAP ap in subnet.ConnectedAPs)
			{
				if (ap == null)
					continue;

				ap2iptable.Add(ap.iedName + "/" + ap.apName, string.Empty);
				sortHelper.Add(ap.iedName + "/" + ap.apName);
			}

			NameValueCollection sortedap2iptable = new NameValueCollection();
			sortHelper.Sort();
			foreach (string key in sortHelper)
			{
				sortedap2iptable.Add(key, ap2iptable[key]);
			}

			return Initialize(subnet, sortedap2iptable);
		}

        /// <summary>
        /// Initialize the command
        /// Returns true if initialization was successful
        /// </summary>
        /// <param name="subnet">The current subnetwork</param>
        /// <param name="ap2iptable">Table which holds pairs of IED/AP-names and ip-Addresses</param>
        /// <returns>success of initialization</returns>
        public bool Initialize(SclSubNetwork subnet, NameValueCollection ap2iptable)
		{
			string errorMessage = string.Empty;

			if (subnet == null)
				errorMessage = "Es konnte kein Subnetz gefunden werden.";
			else if (ap2iptable == null)
				errorMessage = "Ungültige Geräteliste.";
			else if (subnet.IdStructArray == null)
				errorMessage = "Ungültiger/kein Subnetzpfad.";
			else
			{
				m_subnetPath = subnet.IdStructArray;

				NameStringId = "Commands.DoAutoAddress";

				StringCollection ipList;
				// Builds a list of as many consecutive addresses from the subnet's start address
				// as there are access points.
				IPErrorCode ipErr = IPControlling.IncrementIPs(
					SubnetworkTools.GetStartAddressForAutoAddressing(subnet),
					SubnetworkTools.GetDefaultSubnetMask(subnet),
					ap2iptable.Count,
					out ipList);

				if (ipErr != IPErrorCode.None)
				{
					ErrorMessage = "IPErrorCode."+ipErr.ToString();
					m_ErrorCode = MessageBoxIcon.Error;
					return false;
				}

				ErrorMessage = string.Empty;
				// filter out valid and unused IP-Addresses
				// so, the same node doesn't get another IP

				string resultIP36_48 = string.Empty;

				// A copy of the keys is iterated because entries are removed from the table inside
				// the loop.
				ArrayList aplist = new ArrayList(ap2iptable.Keys);
				foreach (string ap in aplist)
				{
					if (IPControlling.ValidateIP(
						ap2iptable[ap],
						SubnetworkTools.GetDefaultSubnetMask(subnet),
						out resultIP36_48) != IPErrorCode.None)
					{
						// whether it's not approbe or not within
						// auto adress handling, remove that
						ap2iptable[ap] = string.Empty;
						continue;
					}

					// remove ip from to-do list
					if (ipList.Contains(resultIP36_48))
						ipList.Remove(resultIP36_48);

					// but remove whole line from ap2iptable -> to-not-handle-list
					ap2iptable.Remove(ap);
				}

				// assign new addresses to address-less conntected APs
				aplist = new ArrayList(ap2iptable.Keys);
				// If the pool is used up, the remaining APs keep an empty value and are skipped in
				// Execute.
				foreach (string ap in aplist)
				{
					if (ipList.Count <= 0)
						break;

					ap2iptable[ap] = ipList[0].ToString();
					ipList.RemoveAt(0);
				}

				m_AP2IPtable = ap2iptable;

				// An empty table means every AP already has a valid address; this is reported as a
				// warning.
				if (m_AP2IPtable.Count <= 0)
				{
					ErrorMessage = "AutoAdress.NothingToDo";
					m_ErrorCode = MessageBoxIcon.Warning;
					return false;
				}

				return true;
			}

			ErrorMessage = "AutoAddress.AutomaticAddressingError";
			m_ErrorCode = MessageBoxIcon.Error;

			Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Initialize fehlgeschlagen. " + errorMessage, "DoAutoAddress");

			return false;
		}

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <returns>true if the command is successfully executed</returns>
        public override bool Execute()
		{
			m_commandStack.Clear();

			SclSubNetwork subnet = SclObjectFinder.ResolveIdStructArray(m_subnetPath) as SclSubNetwork;
			if (subnet == null)
			{
				ErrorMessage = "AutoAddress.AutomaticAddressingError";
				m_ErrorCode = MessageBoxIcon.Error;
				return false;
			}

			ArrayList sortedKeys = new ArrayList(m_AP2IPtable.Keys);
			foreach (SclConnectedAP conAp in subnet.ConnectedAPs)
			{
				string conApToConsider = conAp.iedName+"/"+conAp.apName;
				// APs that are in the subnet but not in the table, or have an empty IP, are left
				// unchanged.
				if (!sortedKeys.Contains(conApToConsider))
					continue;

				string ip = m_AP2IPtable[conApToConsider];
				if (ip == null || ip == string.Empty)
					continue;

				// The P element of type IP is created first, because the address command can only
				// change a P that already exists. This creation is not pushed onto the undo stack.
				if (AccessPointTools.FindP(conAp, "IP") == null)
				{
					ChangeNetworkPs networkPs = new ChangeNetworkPs();
					if (!networkPs.Initialize(
						conAp.Address,
						string.Empty,
						"IP"))
						return false;

					if (!networkPs.Execute())
						return false;
				}

				// There is a target to set - it cannot be realizied before the address-p does not exist
				// so we are calling an intermediate newAddress command - again

				if (AccessPointTools.FindP(conAp, "IP") == null)
					return false;

				//initialize command to set Address/P[type="IP"]
				ChangeConnectedAPAddress newAddress = new ChangeConnectedAPAddress();
				newAddress.IsLeaf = true;
				if (!newAddress.Initialize(
					conAp.Address,
					ip,
					"IP"))
					return false;

				if (!newAddress.Execute())
					return false;

				m_commands.Add(newAddress);
				m_commandStack.Push(newAddress);
			}

			m_IsExecuted = true;
			return true;
		}
		#endregion
	}
}
