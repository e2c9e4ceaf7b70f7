/*
 * Runs subnetwork, connected access point, IP address and clock master commands through the shared
 * CommandManager and checks both their effect and their undo. Nearly every test calls Load first,
 * which analyses Net.kpf as the project and then loads Net.scd into the static s_scl;
 * ChangeSubnetName loads the allocation station instead. The lookup helpers find a subnetwork,
 * connected AP or first access point by name. RunAndUndo compares attribute-sorted XML, because
 * undo may recreate attributes in another order. NeedUpdate reads the project's per-IED flag,
 * which several tests expect to be set by a command and cleared again by its undo.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Garlalin.SclNET;
using Siemens.Garlalin.XmlParserNET;
using IEC61850.Tests.Logic;
using Xunit;

namespace IEC61850.Tests.Network
{
	/// <summary>Subnetworks, connected access points, IP addresses and clock masters, run through CommandManager on Network/Net.scd.</summary>
	public class NetworkTests
	{
		/// <summary>
		/// Shared by the helpers and reassigned by every test before use, so no state carries over
		/// between tests.
		/// </summary>
		static SclSCL s_scl;

		/// <summary>Loads Net.scd with Net.kpf as its project (E1, C3 without NeedUpdate).</summary>
		static void Load()
		{
			string dir = TestStation.CopyToTemp("Network/Net.kpf");
			// The project is analysed before the SCD is loaded, so the NeedUpdate flags start
			// false.
			Assert.True(SclFileManager.Instance.ProjectFile.AnalyzeProjectFile(Path.Combine(dir, "Net.kpf")));
			s_scl = TestStation.Load("Network/Net.scd");
		}

		static string Xml()
		{
			return TestStation.SortedXml(s_scl);
		}

		static SclSubNetwork Subnet(string name)
		{
			return s_scl.Communication.SubNetworks.First(s => s.name == name);
		}

		static SclConnectedAP ConnAP(string ied)
		{
			// Searches the connected APs of all subnetworks; First throws if the IED is not
			// connected anywhere.
			return s_scl.Communication.SubNetworks.SelectMany(s => s.ConnectedAPs).First(c => c.iedName == ied);
		}

		static SclAccessPoint AP(string ied)
		{
			return s_scl.IEDs.First(i => i.name == ied).AccessPoints[0];
		}

		static bool NeedUpdate(string ied)
		{
			return SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(ied);
		}

		/// <summary>Runs the command, checks its effect, then undoes it and checks the SCD is as before.</summary>
		static void RunAndUndo(Command cmd, Action check)
		{
			string before = Xml();
			// The command's ErrorMessage becomes the assertion message if Execute fails.
			Assert.True(CommandManager.Instance.Execute(cmd), cmd.ErrorMessage);
			check();
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal(before, Xml());
		}

		[Fact]
		public void AddSubNetwork()
		{
			Load();
			AddSubNetwork cmd = new AddSubNetwork();
			Assert.True(cmd.Initialize());
			RunAndUndo(cmd, () =>
			{
				SclSubNetwork s = cmd.NewSubnet;
				Assert.Equal(3, s_scl.Communication.SubNetworkCount);
				// The net has W1 and W2, so the new subnetwork is the third and gets a name that
				// is neither of those and not empty.
				Assert.DoesNotContain(s.name, new[] { "W1", "W2", "", null });
				Assert.Equal("8-MMS", s.type);
				Assert.Contains("multiplier=\"M\">100</BitRate>", s.WriteToString(0, FileFormatNet.Utf8, false));
				Assert.Equal("255.255.255.0", SubnetworkTools.GetDefaultSubnetMask(s));
				// "W1" is already used, so it is not a unique name for the new subnetwork.
				Assert.False(SubnetworkTools.CheckUniqueSubnetName(s, "W1"));
			});
		}

		[Fact]
		public void AddSclItemSubNetwork()
		{
			Load();
			AddSclItem cmd = new AddSclItem();
			Assert.True(cmd.Initialize(s_scl.Communication, SclClassIdNet.SubNetwork));
			RunAndUndo(cmd, () => Assert.Equal("Siemens-Start-Address", ((SclSubNetwork)cmd.NewSclElement).Privates[0].type));
		}

		/// <summary>On the allocations' station: the subnet name in the ExtRef privates of an allocation follows the rename.</summary>
		[Fact]
		public void ChangeSubnetName()
		{
			// Loads the allocation station without a project file; the next two commands set up an
			// allocation whose ExtRef privates name the subnetwork.
			s_scl = TestStation.Load("Allocations/Alloc.scd");
			ApplicationBase app = (ApplicationBase)ApplicationBase.GetApplications(Subnet("W1"))[0];
			SclLN src = s_scl.IEDs[0].AccessPoints[0].Server.LDevices[0].LNs[0];
			SclLN dst = s_scl.IEDs[1].AccessPoints[0].Server.LDevices[0].LNs[0];
			CreateAllocationSource cs = new CreateAllocationSource();
			Assert.True(cs.Initialize(app, null, src, src.RefLNodeType.get_DO("Ind1"), "", false) && CommandManager.Instance.Execute(cs));
			CreateAllocationDestination cd = new CreateAllocationDestination();
			Assert.True(cd.Initialize(app, cs.NewAllocation, dst, dst.RefLNodeType.get_DO("SPCSO1")) && CommandManager.Instance.Execute(cd));
			ChangeSubnetName cmd = new ChangeSubnetName();
			Assert.True(cmd.Initialize(Subnet("W1"), "Bus"));
			RunAndUndo(cmd, () =>
			{
				Assert.Equal("Bus", s_scl.Communication.SubNetworks[0].name);
				// Field 2 of each of the destination's three input privates holds the subnetwork
				// name; all three follow the rename to "Bus".
				Assert.Equal(new[] { "Bus", "Bus", "Bus" }, dst.Inputs.Privates.Select(p => PrivateTools.Split(p.Content)[2]));
			});
		}

		[Fact]
		public void DeleteSubnets()
		{
			Load();
			DeleteSubnets cmd = new DeleteSubnets();
			Assert.True(cmd.Initialize(new[] { Subnet("W1"), Subnet("W2") }));
			// Both subnetworks are deleted and undo brings both back.
			RunAndUndo(cmd, () => Assert.Equal(0, s_scl.Communication.SubNetworkCount));
		}

		[Fact]
		public void AddConnectedAP()
		{
			Load();
			AddConnectedAP cmd = new AddConnectedAP();
			Assert.True(cmd.Initialize(Subnet("W2"), AP("E2")));
			RunAndUndo(cmd, () =>
			{
				// E2 is not connected before the command, so ConnAP finds the new connected AP.
				SclConnectedAP c = ConnAP("E2");
				Assert.Equal("S1", c.apName);
				Assert.Equal("255.255.255.0", AccessPointTools.GetSubnetmask(c));
				Assert.Equal("0.0.0.0", AccessPointTools.GetStandardGateway(c));
				Assert.Equal("GC", c.GSEs[0].cbName);
				Assert.NotNull(AccessPointTools.FindP(c.GSEs[0], "MAC-Address"));
			});
		}

		[Fact]
		public void AddConnectedAPMergesCommunicationPrivate()
		{
			Load();
			AddConnectedAP cmd = new AddConnectedAP();
			Assert.True(cmd.Initialize(Subnet("W2"), AP("E3")));
			RunAndUndo(cmd, () =>
			{
				Assert.Equal("00000001", AccessPointTools.FindP(ConnAP("E3"), "OSI-PSEL").Content);
				// The communication private on E3 is moved onto the new connected AP (its OSI-PSEL
				// P), and the IED no longer carries it.
				Assert.Null(PrivateTools.GetPrivateByType(s_scl.IEDs.First(i => i.name == "E3").Privates, "Siemens-IED-Communication"));
			});
		}

		[Fact]
		public void AddConnectedAPClockGetsSProfileAndFlagsSubnet()
		{
			Load();
			AddConnectedAP cmd = new AddConnectedAP();
			Assert.True(cmd.Initialize(Subnet("W1"), AP("C3")));
			RunAndUndo(cmd, () =>
			{
				Assert.Equal("1", AccessPointTools.FindP(ConnAP("C3"), "S-Profile").Content);
				Assert.True(NeedUpdate("E1"));
				// Adding the clock C3 to W1 flags both C3 and E1 for update, and undo clears both
				// flags.
				Assert.True(NeedUpdate("C3"));
			});
			Assert.False(NeedUpdate("E1"));
			Assert.False(NeedUpdate("C3"));
		}

		[Fact]
		public void AddConnectedAPTakesTheSubnetsCommonMask()
		{
			Load();
			ChangePForAllAccessPointsInSubnet mask = new ChangePForAllAccessPointsInSubnet();
			Assert.True(mask.Initialize(Subnet("W1"), "255.255.0.0", "IP-SUBNET"));
			Assert.True(CommandManager.Instance.Execute(mask));
			AddConnectedAP cmd = new AddConnectedAP();
			Assert.True(cmd.Initialize(Subnet("W1"), AP("E2")));
			RunAndUndo(cmd, () => Assert.Equal("255.255.0.0", AccessPointTools.GetSubnetmask(ConnAP("E2"))));
		}

		[Fact]
		public void MoveConnectedAP()
		{
			Load();
			MoveConnectedAP cmd = new MoveConnectedAP();
			// C1, the primary clock master, is still found after the move, its undo and redo
			Assert.True(cmd.Initialize(ConnAP("C1"), Subnet("W2")));
			RunAndUndo(cmd, () =>
			{
				Assert.Equal("W2", ((SclSubNetwork)ConnAP("C1").Parent).name);
				Assert.Equal("10.0.0.7", AccessPointTools.GetIPAddress(ConnAP("C1")));
				Assert.Equal("C1", ClockmasterTools.GetPrimaryGARLALINClockmasterConnAP().iedName);
			});
			// After undo C1 is back on W1 and still the primary clock master.
			Assert.Equal("C1", ClockmasterTools.GetPrimaryGARLALINClockmasterConnAP().iedName);
			Assert.True(CommandManager.Instance.Redo());
			Assert.Equal("W2", ((SclSubNetwork)ConnAP("C1").Parent).name);
			// After redo, C1 can still be initialized for deletion as a clock master on W2.
			Assert.True(new ChangeClockmaster().Initialize(ConnAP("C1"), ChangeClockmaster.ServiceId.Delete));
		}

		[Fact]
		public void MoveAccessPoints()
		{
			Load();
			MoveAccessPoints cmd = new MoveAccessPoints();
			Assert.True(cmd.Initialize(new[] { ConnAP("E1"), ConnAP("C2") }, Subnet("W2")));
			Assert.True(CommandManager.Instance.Execute(cmd));
			// W2 ends up with exactly the moved APs, in the order they were passed, and W1 keeps
			// only C1.
			Assert.Equal(new[] { "E1", "C2" }, Subnet("W2").ConnectedAPs.Select(c => c.iedName));
			Assert.Equal(new[] { "C1" }, Subnet("W1").ConnectedAPs.Select(c => c.iedName));
		}

		[Fact]
		public void MoveAccessPointsConnects()
		{
			Load();
			MoveAccessPoints cmd = new MoveAccessPoints();
			// Here an unconnected access point is passed instead of connected APs, and the command
			// connects it to W2.
			Assert.True(cmd.Initialize(new[] { AP("E2") }, Subnet("W2")));
			RunAndUndo(cmd, () => Assert.Equal("E2", Subnet("W2").ConnectedAPs[0].iedName));
		}

		[Fact]
		public void ChangeConnectedAPAddress()
		{
			Load();
			ChangeConnectedAPAddress cmd = new ChangeConnectedAPAddress();
			Assert.True(cmd.Initialize(ConnAP("E1").Address, "10.0.0.9", "IP"));
			RunAndUndo(cmd, () =>
			{
				Assert.Equal("10.0.0.9", AccessPointTools.GetIPAddress(ConnAP("E1")));
				// Changing E1's IP flags E1 for update, and undo clears the flag.
				Assert.True(NeedUpdate("E1"));
			});
			Assert.False(NeedUpdate("E1"));
		}

		[Fact]
		public void ChangeNetworkPs()
		{
			Load();
			ChangeNetworkPs cmd = new ChangeNetworkPs();
			Assert.True(cmd.Initialize(ConnAP("C1").Address, "10.0.0.1", "IP-GATEWAY"));
			RunAndUndo(cmd, () => Assert.Equal("10.0.0.1", AccessPointTools.GetStandardGateway(ConnAP("C1"))));
		}

		[Fact]
		public void ChangePForAllAccessPointsInSubnet()
		{
			Load();
			ChangePForAllAccessPointsInSubnet cmd = new ChangePForAllAccessPointsInSubnet();
			Assert.True(cmd.Initialize(Subnet("W1"), "255.255.0.0", "IP-SUBNET"));
			// Every connected AP on W1 gets the mask, not only the first.
			RunAndUndo(cmd, () => Assert.All(Subnet("W1").ConnectedAPs, c => Assert.Equal("255.255.0.0", AccessPointTools.GetSubnetmask(c))));
		}

		[Fact]
		public void DoAutoAddressReaddressesEveryAccessPointInNameOrder()
		{
			Load();
			DoAutoAddress cmd = new DoAutoAddress();
			Assert.True(cmd.Initialize(Subnet("W1")), cmd.ErrorMessage);
			RunAndUndo(cmd, () =>
			{
				Assert.Equal("10.0.0.1", AccessPointTools.GetIPAddress(ConnAP("C1")));
				Assert.Equal("10.0.0.2", AccessPointTools.GetIPAddress(ConnAP("C2")));
				Assert.Equal("10.0.0.3", AccessPointTools.GetIPAddress(ConnAP("E1")));
			});
		}

		[Fact]
		public void SetSProfile()
		{
			Load();
			// SetSProfile is internal
			Command cmd = (Command)Activator.CreateInstance(typeof(AddConnectedAP).Assembly.GetType("Siemens.Fenbelia.IEC61850Logic.Commands.SetSProfile"));
			// The overload is chosen by its exact parameter types; Invoke returns the bool boxed.
			Func<string, bool> init = ied => (bool)cmd.GetType().GetMethod("Initialize", new[] { typeof(SclConnectedAP), typeof(string) }).Invoke(cmd, new object[] { ConnAP(ied), "1" });
			Assert.False(init("E1"));
			// The command is refused for E1 and accepted for the clock master C1.
			Assert.True(init("C1"));
			RunAndUndo(cmd, () => Assert.Equal("1", AccessPointTools.FindP(ConnAP("C1"), "S-Profile").Content));
		}

		[Fact]
		public void ChangeClockmasterSwapsPrimary()
		{
			Load();
			ChangeClockmaster cmd = new ChangeClockmaster();
			Assert.True(cmd.Initialize(ConnAP("C2"), ChangeClockmaster.ServiceId.SetPrimary));
			RunAndUndo(cmd, () =>
			{
				Assert.Equal("C2", ClockmasterTools.GetPrimaryGARLALINClockmasterConnAP().iedName);
				// In these tests HasSiemensSNTPPrivate gives 0 for the primary, 1 for a clock
				// master that is not primary and -1 for none: C1 drops from 0 to 1 here.
				Assert.Equal(1, ClockmasterTools.HasSiemensSNTPPrivate(ConnAP("C1")));
				Assert.True(NeedUpdate("E1"));
			});
			Assert.False(NeedUpdate("E1"));
		}

		[Fact]
		public void ChangeClockmasterDeleteReplacesPrimary()
		{
			Load();
			ChangeClockmaster cmd = new ChangeClockmaster();
			Assert.True(cmd.Initialize(ConnAP("C1"), ChangeClockmaster.ServiceId.Delete));
			RunAndUndo(cmd, () =>
			{
				Assert.Equal(-1, ClockmasterTools.HasSiemensSNTPPrivate(ConnAP("C1")));
				Assert.Equal(0, ClockmasterTools.HasSiemensSNTPPrivate(ConnAP("C2")));
				// Deleting C1 leaves it with no clock private, and C2, the only other clock,
				// becomes primary and is reported as the replacement.
				Assert.Equal("C2", cmd.ReplacementClockIED);
			});

			// with C3 and E2 as further clocks beside C2, one of the three takes the role, not all
			AP("E2").clock = "true";
			foreach (string ied in new[] { "C3", "E2" })
			{
				AddConnectedAP add = new AddConnectedAP();
				Assert.True(add.Initialize(Subnet("W1"), AP(ied)));
				Assert.True(CommandManager.Instance.Execute(add));
			}
			cmd = new ChangeClockmaster();
			Assert.True(cmd.Initialize(ConnAP("C1"), ChangeClockmaster.ServiceId.Delete));
			RunAndUndo(cmd, () =>
			{
				// Exactly one of the three candidate clocks becomes primary.
				Assert.Equal(1, new[] { "C2", "C3", "E2" }.Count(ied => ClockmasterTools.HasSiemensSNTPPrivate(ConnAP(ied)) == 0));
				// The replacement the command reports is that primary.
				Assert.Equal(0, ClockmasterTools.HasSiemensSNTPPrivate(ConnAP(cmd.ReplacementClockIED)));
			});
		}

		[Fact]
		public void EmptyIPOfLoneAccessPointIsFound()
		{
			Load();
			DeleteSubnets del = new DeleteSubnets();
			Assert.True(del.Initialize(new[] { Subnet("W1") }));
			Assert.True(CommandManager.Instance.Execute(del));
			AddConnectedAP add = new AddConnectedAP();
			Assert.True(add.Initialize(Subnet("W2"), AP("E2")));
			Assert.True(CommandManager.Instance.Execute(add));
			System.Collections.ArrayList ambiguous;
			bool empty;
			Assert.True(SubnetworkTools.FindAmbiguousAndEmptyIPAddresses(out ambiguous, out empty));
			// With W1 deleted, E2 is connected to W2 and has an empty IP address, which the search
			// reports.
			Assert.True(empty);
		}

		[Fact]
		public void IPControllingRules()
		{
			string ip;
			Assert.Equal(IPErrorCode.None, IPControlling.ValidateIP("010.1.2.3", "", out ip));
			// Leading zeros are removed from each octet: "010" becomes "10".
			Assert.Equal("10.1.2.3", ip);
			Assert.Equal(IPErrorCode.IPInvalidChars, IPControlling.ValidateIP("10.1.2.x", "", out ip));
			Assert.Equal(IPErrorCode.IPInvalidParts, IPControlling.ValidateIP("10.1.2.255", "", out ip));
			// A last octet of 255 and a first octet of 224 are both rejected as invalid parts.
			Assert.Equal(IPErrorCode.IPInvalidParts, IPControlling.ValidateIP("224.1.2.3", "", out ip));
			Assert.Equal(IPErrorCode.SubnetmaskOutOfRange, IPControlling.ValidateSubnetmask("255.255.255.255", out ip));
			StringCollection ips;
			Assert.Equal(IPErrorCode.IPNoMoreIPsInSubnet, IPControlling.IncrementIPs("10.0.0.253", "255.255.255.0", 3, out ips));
			Assert.Equal(new[] { "10.0.0.253", "10.0.0.254" }, ips.Cast<string>());
		}
	}
}
