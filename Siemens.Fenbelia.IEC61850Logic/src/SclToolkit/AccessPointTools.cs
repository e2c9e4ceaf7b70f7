/*
 * Static helpers read and derive values from SCL access points, connected access points and their
 * Address P elements: display names built from the parent IED, IP address, subnet mask and gateway
 * lookups, clock and router flags, and creation of new P elements. The two FindP overloads do the
 * lookup of a P by its type, and the IP getters and PushAllIPDataToProjectFile build on them. A
 * second group sets IEDs' need-update flags in the project file while recording each IED's earlier
 * flag in a caller-owned Hashtable, so that RestorePreviousUpdateState can later write those
 * earlier values back. Most getters return an empty string, null or false when an input or element
 * is missing.
 */
using System;
using System.Collections;

using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	public class AccessPointTools
	{
		private static TraceSwitch s_traceSwitch
			= new TraceSwitch("FENBELIA_IEC61850Logic_AccessPointDec",
			                  "Alle Traces im Zusammenhang mit dem Decorator AccessPointDec");
		private const string AddressTypeIP = "IP";

		/// <summary>
		/// The protected constructor keeps callers from creating instances directly; every other
		/// member is static.
		/// </summary>
		protected AccessPointTools()
		{
		}

		/// <summary>
		/// Same as GetFENBELIAName, but yields an empty string for devices that are not Siemens
		/// devices.
		/// </summary>
		public static string GetGarlalinText(SclAccessPoint accessPoint)
		{
			if (accessPoint == null)
			{
				return string.Empty;
			}

			SclIED ied = accessPoint.Parent as SclIED;
			if (ied == null || !IEDTools.IsSiemensDevice(ied))
			{
				return string.Empty;
			} 

			return GetFENBELIAName(accessPoint);
		}

		/// <summary>
		/// The name comes from the IED's private of type "Siemens-s7ManagerName", not from the SCL
		/// IED name. Returns empty when the access point has no IED parent or that private is
		/// missing.
		/// </summary>
		public static string GetFENBELIAName(SclAccessPoint accessPoint)
		{
			if (accessPoint == null)
			{
				return string.Empty;
			}

			SclIED ied = accessPoint.Parent as SclIED;

			if (ied == null)
			{
				return string.Empty;
			}
				
			SclPrivate devdetName = PrivateTools.GetPrivateByType(ied.Privates, "Siemens-s7ManagerName");
			if (devdetName == null)
			{
				return string.Empty;
			} 

			string siprotText = devdetName.Content;
			// With several access points the access point name is appended after a slash, e.g.
			// private content "Feeder1" and access point "S1" give "Feeder1/S1"; with one access
			// point it stays "Feeder1".
			if (ied.AccessPointCount > 1)
			{
				siprotText += @"/" + accessPoint.name;
			}

			return siprotText;
		}

		public static string GetNormText(SclAccessPoint accessPoint)
		{
			if (accessPoint == null)
			{
				return string.Empty;
			}

			string normText = string.Empty;

			SclIED ied = accessPoint.Parent as SclIED;
			if (ied == null)
			{
				return string.Empty;
			} 

			// Same naming rule as GetFENBELIAName but based on the IED name from the SCL file.
			normText = ied.name;
			if (ied.AccessPointCount > 1)
			{
				normText += @"/" + accessPoint.name;
			}

			return normText;
		}

		/// <summary>
		/// Returns true only when no access point of the IED already has this name; the comparison
		/// is exact and case-sensitive. A null IED counts as not unique.
		/// </summary>
		public static bool CheckUniqueAPName(SclIED ied, string newValue)
		{
			if (ied == null)
			{
				return false;
			}

			foreach (SclAccessPoint accessPoint in ied.AccessPoints)
			{
				if (accessPoint.name == newValue)
				{
					Trace.WriteLine("Der Name des Access Point ist nicht eindeuteig innerhalb des IEDs.\nEs wurde ein default-Name angelegt.");
					return false;
				}
			}
			
			return true;
		}

		public static string GetIPAddress(SclConnectedAP connectedAP)
		{
			if (connectedAP == null)
			{
				return string.Empty;
			}

			SclP ip = FindP(connectedAP,AddressTypeIP);
			
			if (ip == null)
			{
				return string.Empty;
			}

			return ip.Content;
		}

		public static string GetSubnetmask(SclConnectedAP connectedAP)
		{
			if (connectedAP == null)
			{
				return string.Empty;
			}

			SclP subnetmask = FindP(connectedAP, "IP-SUBNET");
			
			if (subnetmask == null)
			{
				return string.Empty;
			}

			return subnetmask.Content;
		}

		public static string GetStandardGateway(SclConnectedAP acp)
		{
			if ((acp == null)
				|| (acp.Address == null)
				|| (acp.Address.PCount < 1))
			{
				return string.Empty;
			}

			SclP stdGateway = FindP(acp, "IP-GATEWAY");

			if (stdGateway == null)
			{
				return string.Empty;
			}

			return stdGateway.Content;
		}

		/// <summary>
		/// A null access point counts as single. Otherwise the result is true only when the parent
		/// is an SclIED with at most one access point, so an access point without an IED parent
		/// gives false.
		/// </summary>
		public static bool IsSingle(SclAccessPoint acpoint)
		{
			if (acpoint == null)
				return true;
			
			SclIED ied = acpoint.Parent as SclIED;
			return ((ied != null) && (acpoint != null) && !(ied.AccessPointCount > 1));
		}

		/// <summary>
		/// Marks the IED of this connected AP as needing an update. Nothing changes when the access
		/// point reference or the table is null, or when the connected AP's parent is not a
		/// subnetwork.
		/// </summary>
		public static void SetUpdate(SclConnectedAP connAP, ref Hashtable previousUpdateFlags)
		{
			SclAccessPoint accessPoint = connAP.RefAccessPoint;

			if ((accessPoint == null) ||  (previousUpdateFlags == null))
			{
				return;
			}
			
			SclSubNetwork communication = connAP.Parent as SclSubNetwork;

			if(communication == null)
			{
				return;
			}
			
			// The earlier flag is recorded only the first time an IED name appears, so repeated
			// calls keep the oldest value for a later restore.
			if (!previousUpdateFlags.ContainsKey(connAP.iedName))
			{
				previousUpdateFlags.Add(connAP.iedName, Control.SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(connAP.iedName));
			}

			Control.SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(connAP.iedName, true);
		}

		/// <summary>
		/// Acts only when the changed access point has a clock attribute whose value is not "false"
		/// (compared case-insensitively). Every other connected AP in the subnet then has its IED
		/// flagged, and earlier flags are recorded as in SetUpdate.
		/// </summary>
		public static void SetUpdateAllInSubnet(SclConnectedAP connAP, SclSubNetwork subnet, ref Hashtable previousUpdateFlags)
		{
			SclAccessPoint accessPoint = connAP.RefAccessPoint;
			
			//safety checks:
			if ((accessPoint == null) || (accessPoint.clock == null)
				|| (accessPoint.clock.ToUpper() == bool.FalseString.ToUpper())
				|| (previousUpdateFlags == null) || (subnet == null))
			{
				return;
			}
		
			foreach (SclConnectedAP connAPi in subnet.ConnectedAPs)
			{
				//setting update for AP in the same subnet (and not for changed connectedAP)
				if (connAPi != connAP)
				{
					if (!previousUpdateFlags.ContainsKey(connAPi.iedName))
					{
						previousUpdateFlags.Add(connAPi.iedName, Control.SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(connAPi.iedName));
					}
					Control.SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(connAPi.iedName, true);
				}
			}
		}

		/// <summary>
		/// Each stored value is unboxed as bool, so the table must hold boxed bools, as the
		/// SetUpdate methods store them.
		/// </summary>
		public static void RestorePreviousUpdateState(Hashtable previousUpdateFlags)
		{
			if (previousUpdateFlags == null)
			{
				return;
			}
			
			foreach (string iedName in previousUpdateFlags.Keys)
			{
				Control.SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(iedName, (bool)previousUpdateFlags[iedName]);
			}
		}

		/// <summary>
		/// For every connected AP with a resolved access point, pushes the IED name with its IP
		/// address, subnet mask and gateway to the project file. A value that is missing is passed
		/// as an empty string.
		/// </summary>
		public static void PushAllIPDataToProjectFile()
		{
			if ((SclObjectFinder.ScdScl == null) || (SclObjectFinder.ScdScl.Communication == null))
			{
				return;
			}

			foreach (SclSubNetwork subNetwork in SclObjectFinder.ScdScl.Communication.SubNetworks)
			{
				//set update for connected APs:
				foreach (SclConnectedAP connAPi in subNetwork.ConnectedAPs)
				{
					if (connAPi.RefAccessPoint != null)
					{
						//get ip-data:
						
						string iedName = IEDTools.GetParentIedName(connAPi.RefAccessPoint);

						string ipAddress = GetIPAddress(connAPi);
						string subnetmask = GetSubnetmask(connAPi);
						string stdGateway = GetStandardGateway(connAPi);
		
						//push ip-data for iedName into projectfile :
						Siemens.Fenbelia.IEC61850Logic.ProjectFile.ProjectFileManager.Instance.PushIPData(iedName, ipAddress, subnetmask, stdGateway);
					}
				}
			}
		}

		public static SclAccessPoint GetParentAccessPoint(SclContainer cont)
		{
			if (cont != null)
				return cont.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
			return null;
		}

		/// <summary>
		/// Returns the first P whose type matches exactly; any later P of the same type is ignored.
		/// </summary>
		public static SclP FindP(SclConnectedAP connAP, string ptype)
		{
			if ((connAP == null)
			 || (connAP.Address == null))
			{
				return null;
			}

			foreach (SclP scltemp in connAP.Address.Ps)
			{
				if (scltemp.type == ptype)
					return scltemp;
			}

			return null;
		}

		public static SclP FindP(SclGSE gse, string ptype)
		{
			if ((gse == null)
			 || (gse.Address == null))
			{
				return null;
			}

			foreach (SclP scltemp in gse.Address.Ps)
			{
				if (scltemp.type == ptype)
					return scltemp;
			}

			return null;
		}

		/// <summary>
		/// Creates the Address section first when it is missing, then always creates a new P of the
		/// given type, even when one with that type exists already. Returns null on failure after
		/// an error trace.
		/// </summary>
		public static SclP CreatePAndAddress(SclConnectedAP connAP, string ptype)
		{
			SclAddress address = connAP.Address;
			if (connAP.Address == null)
			{
				address = connAP.CreateAddress(-1);
				if (address == null)
				{
					Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create Address-Section in ConnectedAP", "CreatePAndAddress");
					return null;
				}
			}
			
			SclP p = address.CreateP(-1);
			if (p == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create P", "CreatePAndAddress");
				return null;
			}
			p.type = ptype;
			return p;
		}

		/// <summary>
		/// The attribute is compared case-insensitively with "True", so "true" and "TRUE" both
		/// match; a missing attribute gives false. IsRouter below follows the same rule.
		/// </summary>
		public static bool IsClock(SclAccessPoint acp)
		{
			return ((acp != null)
					&& (acp.clock != null)
					&& (acp.clock.ToUpper() == bool.TrueString.ToUpper()));
		}

		public static bool IsRouter(SclAccessPoint acp)
		{
			return ((acp != null)
					&& (acp.router != null)
					&& (acp.router.ToUpper() == bool.TrueString.ToUpper()));
		}

		/// <summary>
		/// Goes up from the GSE to its enclosing ConnectedAP and returns the access point it
		/// references, or null when any link on the way is missing.
		/// </summary>
		public static SclAccessPoint GetAccessPointForGSE(SclGSE gse)
		{
			if (gse == null)
			{
				return null;
			}
			
			SclConnectedAP cap = gse.get_Parent(SclClassIdNet.ConnectedAP) as SclConnectedAP;

			if (cap == null)
			{
				return null;
			}

			return cap.RefAccessPoint;
		}
	}
}
