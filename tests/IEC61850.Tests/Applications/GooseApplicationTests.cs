/*
 * Holds the shared fixture for the application tests and tests the GOOSE application commands.
 * Load copies the project to a temp folder, analyzes it with ProjectFileManager, reads the SCD
 * into the static Root and returns a sorted text snapshot. ConnAP, P and ExecuteThenUndo work on
 * that Root, and ControlBlockTests and ReportApplicationTests use them too. Each GOOSE application
 * is a subnet private with '|' separated fields: name in field 0, APPID in field 2 and profile
 * name in field 4, as in "GOOSE1||000A||Fast".
 */
using System;
using System.IO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Garlalin.SclNET;
using IEC61850.Tests.Logic;
using Xunit;

namespace IEC61850.Tests.Applications
{
	/// <summary>GOOSE applications on a station with two IEDs on one subnet (data/Applications/Apps.scd).</summary>
	public class GooseApplicationTests
	{
		/// <summary>
		/// Replaced by every Load. All helpers here read it, so any test must call Load before
		/// using them.
		/// </summary>
		internal static SclSCL Root;

		internal static string Load()
		{
			string dir = TestStation.CopyToTemp("Applications/Apps.kpf");
			Assert.True(ProjectFileManager.Instance.AnalyzeProjectFile(Path.Combine(dir, "Apps.kpf")));
			Root = TestStation.Load("Applications/Apps.scd");
			return Text();
		}

		internal static string Text()
		{
			// The snapshot is a string, so an Assert.Equal on two snapshots catches any difference
			// that an undo leaves behind.
			return TestStation.SortedXml(Root);
		}

		internal static SclSubNetwork Subnet
		{
			get { return Root.Communication.SubNetworks[0]; }
		}

		internal static SclConnectedAP ConnAP(int i)
		{
			return Subnet.ConnectedAPs[i];
		}

		internal static string P(SclGSE gse, string type)
		{
			// Reads one named P element of the GSE address, such as "APPID", "MAC-Address",
			// "VLAN-ID" or "VLAN-PRIORITY".
			return SubnetworkTools.GetP(gse.Address, type);
		}

		/// <summary>Runs the command, checks the result, undoes it and checks the SCD is as before.</summary>
		internal static void ExecuteThenUndo(Command cmd, string before, Action check)
		{
			// check runs between execute and undo, so its asserts see the executed state. A failed
			// execute reports the command's ErrorMessage.
			Assert.True(CommandManager.Instance.Execute(cmd), cmd.ErrorMessage);
			check();
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal(before, Text());
		}

		[Fact]
		public void CreateGooseApplicationTakesNextFreeAppIdOfTheRange()
		{
			string before = Load();
			CreateGooseApplication cmd = new CreateGooseApplication();
			Assert.True(cmd.Initialize(Subnet));
			ExecuteThenUndo(cmd, before, delegate
			{
				// GOOSE1 sits at index 0, so the new application is appended at index 1.
				SclPrivate priv = Subnet.Privates[1];
				Assert.Equal("Siemens-Application", priv.type);
				// range 10..12 from Siemens-AppId-Range, 000A used by GOOSE1, 000B by the GSE of E2
				Assert.Equal("GOOSE2||000C||", priv.Content);
			});
			// the range is used up: no third application (the message box is kept off screen)
			bool dialog = Siemens.Fenbelia.IEC61850Msg.MessageBox.Dialog;
			Siemens.Fenbelia.IEC61850Msg.MessageBox.Dialog = false;
			try
			{
				// The same command runs again after its undo and takes 000C again, which leaves no
				// free APPID in 10..12.
				Assert.True(CommandManager.Instance.Execute(cmd));
				CreateGooseApplication third = new CreateGooseApplication();
				Assert.True(third.Initialize(Subnet));
				// 000A, 000B and 000C are all in use, so executing fails.
				Assert.False(CommandManager.Instance.Execute(third));
				// without Siemens-AppId-Range the preset range (0..63 by default) applies
				Root.Communication.DeleteChild(Root.Communication.Privates[0]);
				Assert.True(CommandManager.Instance.Execute(third));
				// With the range private gone, the default range starts at 0, and 0000 is free.
				Assert.Equal("GOOSE3||0000||", Subnet.Privates[2].Content);
			}
			finally
			{
				// Restored in finally so that later tests see the old setting even when an
				// assertion throws.
				Siemens.Fenbelia.IEC61850Msg.MessageBox.Dialog = dialog;
			}
		}

		[Fact]
		public void CreateDataSetGseControlTakesAnUnusedMulticastAddressOfTheAppIdGroup()
		{
			string before = Load();
			ApplicationBase app = ApplicationBase.GetApplicationByName(Subnet, "GOOSE1");
			SclLN0 ln0 = Root.IEDs[0].AccessPoints[0].Server.LDevices[0].LN0;
			CreateDataSetControlBlock cmd = app.GetCreateControlBlockAndDataSetCommand();
			Assert.True(cmd.Initialize(app, ln0));
			ExecuteThenUndo(cmd, before, delegate
			{
				Assert.Equal("DataSet2", ln0.DataSets[1].name);
				SclGSEControl gc = ln0.GSEControls[1];
				Assert.Equal("Control_DataSet2", gc.name);
				Assert.Same(ln0.DataSets[1], gc.RefDataSet);
				SclGSE gse = ConnAP(0).GSEs[1];
				Assert.Same(gc, gse.RefGSEControl);
				Assert.Equal("000A", P(gse, "APPID"));
				// MACs whose CRC-32 gives group 10 (APPID mod 64): -3C (used by Control_DataSet1), -7D, ...
				Assert.Equal("01-0C-CD-01-00-7D", P(gse, "MAC-Address"));
				Assert.Contains(ConnAP(0).Privates, p => p.Content == "GOOSE1|Control_DataSet2");
			});
			// Redo reapplies the command that ExecuteThenUndo undid.
			Assert.True(CommandManager.Instance.Redo());
			Assert.Equal("Control_DataSet2", ln0.GSEControls[1].name);
			// the MAC of Control_DataSet1 written in lowercase hex digits still counts as used
			Assert.True(CommandManager.Instance.Undo());
			// Ps[2] is taken to be the MAC-Address of Control_DataSet1's GSE. Only the letter case
			// of -3C changes.
			ConnAP(0).GSEs[0].Address.Ps[2].Content = "01-0c-cd-01-00-3c";
			cmd = app.GetCreateControlBlockAndDataSetCommand();
			Assert.True(cmd.Initialize(app, ln0));
			Assert.True(CommandManager.Instance.Execute(cmd), cmd.ErrorMessage);
			// Getting -7D again shows the lowercase -3c still counted as used, so addresses are
			// compared without regard to case.
			Assert.Equal("01-0C-CD-01-00-7D", P(ConnAP(0).GSEs[1], "MAC-Address"));
		}

		[Fact]
		public void ChangeGSEAppIdAndCalcMulticastRewritesAppIdAndMac()
		{
			string before = Load();
			GooseApplicationBase app = (GooseApplicationBase)ApplicationBase.GetApplicationByName(Subnet, "GOOSE1");
			ChangeGSEAppIdAndCalcMulticast cmd = new ChangeGSEAppIdAndCalcMulticast();
			// GSEAppId(12) is written as four hex digits, "000C" (12 = 0x0C). The true flag also
			// recalculates the MAC.
			Assert.True(cmd.Initialize(app, new GSEAppId(12), true));
			ExecuteThenUndo(cmd, before, delegate
			{
				SclGSE gse = ConnAP(0).GSEs[0];
				Assert.Equal("000C", P(gse, "APPID"));
				// first MAC of group 12
				Assert.Equal("01-0C-CD-01-00-28", P(gse, "MAC-Address"));
				Assert.Equal("GOOSE1||000C||", Subnet.Privates[0].Content);
			});
			// without recalculation the MAC stays
			cmd = new ChangeGSEAppIdAndCalcMulticast();
			Assert.True(cmd.Initialize(app, new GSEAppId(12), false));
			// This execute is never undone; the next test reloads the station.
			Assert.True(CommandManager.Instance.Execute(cmd));
			Assert.Equal("000C", P(ConnAP(0).GSEs[0], "APPID"));
			Assert.Equal("01-0C-CD-01-00-3C", P(ConnAP(0).GSEs[0], "MAC-Address"));
		}

		[Fact]
		public void ChangeGOOSEProfileWritesTimesAndVlanToTheGse()
		{
			string before = Load();
			GooseApplicationBase app = (GooseApplicationBase)ApplicationBase.GetApplicationByName(Subnet, "GOOSE1");
			GOOSEProfile profile = new GOOSEProfile { Name = "Fast", MinTime = 4, MaxTime = 1000, VLANId = "002", VLANPriority = "6" };
			ChangeGOOSEProfile cmd = new ChangeGOOSEProfile();
			Assert.True(cmd.Initialize(app, profile));
			ExecuteThenUndo(cmd, before, delegate
			{
				SclGSE gse = ConnAP(0).GSEs[0];
				Assert.Equal("4", gse.MinTime.Content);
				Assert.Equal("1000", gse.MaxTime.Content);
				Assert.Equal("002", P(gse, "VLAN-ID"));
				Assert.Equal("6", P(gse, "VLAN-PRIORITY"));
				Assert.Equal("GOOSE1||000A||Fast", Subnet.Privates[0].Content);
				Assert.True(ProjectFileManager.Instance.GetIedNeedUpdateFlag("E1"));
			});
			Assert.False(ProjectFileManager.Instance.GetIedNeedUpdateFlag("E1"));
		}

		[Fact]
		public void ChangeGooseApplicationPropertyRenamesTheApplicationAndItsLinks()
		{
			string before = Load();
			ChangeGooseApplicationProperty cmd = new ChangeGooseApplicationProperty();
			// Position 0 is the application name. Renaming also rewrites the link private on the
			// connected access point, whose field 0 is the application name.
			Assert.True(cmd.Initialize(Subnet, "GOOSE1", "Trip", 0));
			ExecuteThenUndo(cmd, before, delegate
			{
				Assert.Equal("Trip||000A||", Subnet.Privates[0].Content);
				Assert.Equal("Trip|Control_DataSet1", ConnAP(0).Privates[0].Content);
			});
			// position 2 is the APPID
			cmd = new ChangeGooseApplicationProperty();
			Assert.True(cmd.Initialize(Subnet, "GOOSE1", "000B", 2));
			ExecuteThenUndo(cmd, before, delegate { Assert.Equal("GOOSE1||000B||", Subnet.Privates[0].Content); });
		}

		[Fact]
		public void DeleteApplicationRemovesTheGooseApplication()
		{
			string before = Load();
			DeleteApplication cmd = new DeleteApplication();
			Assert.True(cmd.Initialize(Subnet, "GOOSE1"));
			ExecuteThenUndo(cmd, before, delegate
			{
				// GOOSE1 was the only subnet private, so none remain.
				Assert.Empty(Subnet.Privates);
				Assert.Null(ApplicationBase.GetApplicationByName(Subnet, "GOOSE1"));
			});
		}

		[Fact]
		public void AdaptAppIdsRepairsAppIdsAndMarksTheStation()
		{
			string before = Load();
			AdaptAppIds cmd = new AdaptAppIds();
			Assert.True(cmd.Initialize());
			ExecuteThenUndo(cmd, before, delegate
			{
				// "000A" read as IEC2MAP does: leading digits "000" as decimal → "0000"
				Assert.Equal("0000", P(ConnAP(0).GSEs[0], "APPID"));
				// The correction marker is a Communication private holding the text "true".
				Assert.Equal("true", PrivateTools.GetPrivateContentByType(Root.Communication.Privates, "Siemens-AppId-Correction"));
			});
		}
	}
}
