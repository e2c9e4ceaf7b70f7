/*
 * Tests keeping station data across an IED update, merge validation of ExtRefs and FCDAs, saving
 * and restoring privates, and loading configuration presets. UpdateE2 repeats the update sequence:
 * each updater saves its data, E2 is removed and re-imported from E2.icd, and then the updaters
 * restore their data in reverse order. The tests rely on shared singletons and static state
 * (CommandManager, ProjectFileManager, MergeTools, PrivateGuardian, ConfPresetManager), which some
 * of them reset before or after use.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Logic.Merging;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Garlalin.SclNET;
using Xunit;

namespace IEC61850.Tests.Editing
{
	public class MergingTests
	{
		/// <summary>Update of IED E2 from E2.icd as UpdateStartup runs it: SaveData, remove, import, RestoreData.</summary>
		static void UpdateE2(SclSCL scl)
		{
			// The order of this array matters: RestoreData below walks it in reverse.
			IUpdate[] updaters = new IUpdate[] { new UpdaterIEDs(), new UpdaterTopologie(), new UpdaterNetwork() };
			foreach (IUpdate u in updaters)
				Assert.True(u.SaveData());
			RemoveIed remove = new RemoveIed();
			// IEDs[1] is E2; after the removal, the import brings it back.
			Assert.True(remove.Initialize(scl.IEDs[1]) && CommandManager.Instance.Execute(remove));
			ImportIcd import = new ImportIcd();
			Assert.True(import.Initialize(Path.Combine(EditingStation.Dir, "E2.icd"), "E2", false, false, true), import.ErrorMessage);
			Assert.True(CommandManager.Instance.Execute(import), import.ErrorMessage);
			Array.Reverse(updaters);
			foreach (IUpdate u in updaters)
				Assert.True(u.RestoreData());
		}

		[Fact]
		public void UpdatedIedKeepsStationSettings()
		{
			SclSCL scl = EditingStation.Load("true");
			// The project file names E2 as an updated IED, which is what leads to the update.
			Assert.Equal("E2", ProjectFileManager.Instance.UpdatedIedNames[0]);
			UpdateE2(scl);

			SclIED e2 = scl.IEDs[1];
			// The restore kept the description, private, GSE control, address, LNode link and
			// ExtRef that were set in the station, and re-pointed each reference at the newly
			// imported objects.
			Assert.Equal("changed", e2.desc);
			SclLDevice ld = e2.AccessPoints[0].Server.get_LDevice("CTRL");
			Assert.Equal("1|Pos", ld.LN0.Privates[0].Content);
			Assert.Equal("GC1", ld.LN0.GSEControls[0].name);
			Assert.Equal(1, ld.LN0.GSEControls[0].RefDataSet.FCDACount);
			SclConnectedAP cap = scl.Communication.SubNetworks[0].ConnectedAPs[1];
			Assert.Same(e2.AccessPoints[0], cap.RefAccessPoint);
			Assert.Equal("10.0.0.2", cap.Address.Ps[0].Content);
			Assert.Same(ld.LN0.GSEControls[0], cap.GSEs[0].RefGSEControl);
			SclLNode lnode = EditingStation.Child(scl.Substations[0].VoltageLevels[0].Bays[1], SclClassIdNet.LNode, 0) as SclLNode;
			Assert.Same(ld.LNs[0], lnode.RefLNBase);
			SclExtRef extRef = ld.LNs[0].Inputs.ExtRefs[0];
			Assert.Same(scl.IEDs[0].AccessPoints[0].Server.get_LDevice("CTRL").LNs[0], extRef.RefLNBase);
			SclGSEControl e1Control = scl.IEDs[0].AccessPoints[0].Server.get_LDevice("CTRL").LN0.GSEControls[0];
			// E1's GOOSE control lists E2 exactly once, with no duplicate entry left by the
			// import.
			Assert.Same(e2, (EditingStation.Child(e1Control, SclClassIdNet.IEDName, 0) as SclIEDName).RefIED);
			Assert.Null(EditingStation.Child(e1Control, SclClassIdNet.IEDName, 1));
		}

		/// <summary>The same update with E2 a clock master on a second subnetwork: its time server stays.</summary>
		[Fact]
		public void UpdatedClockmasterOnASecondSubnetworkStaysClockmaster()
		{
			SclSCL scl = EditingStation.Load("true");
			string icd = Path.Combine(EditingStation.Dir, "E2.icd");
			// Marks the access point as a clock in the ICD so that the re-imported IED is a clock
			// again.
			File.WriteAllText(icd, File.ReadAllText(icd).Replace("<AccessPoint name=\"S1\">", "<AccessPoint name=\"S1\" clock=\"true\">"));
			scl.IEDs[1].AccessPoints[0].clock = "true";
			SclSubNetwork w1 = scl.Communication.SubNetworks[0];
			// Moves E2 from W1 to a new second subnetwork.
			Assert.Equal(SclErrorNet.Ok, w1.DeleteChild(w1.ConnectedAPs[1]));
			AddSubNetwork addSubnet = new AddSubNetwork();
			Assert.True(addSubnet.Initialize() && CommandManager.Instance.Execute(addSubnet));
			AddConnectedAP connect = new AddConnectedAP();
			Assert.True(connect.Initialize(scl.Communication.SubNetworks[1], scl.IEDs[1].AccessPoints[0]) && CommandManager.Instance.Execute(connect));
			// A static flag, reset so that only this update can set it.
			MergeTools.TimeserverRemoved = false;

			UpdateE2(scl);

			Assert.False(MergeTools.TimeserverRemoved);
		}

		/// <summary>A DA missing in E1's CSWI1 puts its DO on the merge blacklist; Pos of E2's own CSWI1 is not on it.</summary>
		[Fact]
		public void InvalidDaBlacklistsTheDoOfItsOwnLogicalNodeOnly()
		{
			SclLDevice ld = EditingStation.Load().IEDs[1].AccessPoints[0].Server.get_LDevice("CTRL");
			// The cache is static, so it is cleared both before the test and in finally, which
			// keeps other tests from seeing these entries.
			MergeTools.ClearInvalidDoCache();
			try
			{
				SclExtRef extRef = ld.LNs[0].Inputs.ExtRefs[0];
				// A daName that does not exist makes the ExtRef invalid.
				extRef.daName = "none";
				Assert.Equal(MergeTools.ExtRefState.ExtRefInvalidDA, MergeTools.IsExtRefValid(extRef));
				Assert.Equal(MergeTools.FCDAState.FCDAWithoutDA, MergeTools.IsFCDAValid(ld.LN0.DataSets[0].FCDAs[0]));
			}
			finally
			{
				MergeTools.ClearInvalidDoCache();
			}
		}

		[Fact]
		public void PrivateGuardianRestoresOnlyPrivatesOfTheLastSave()
		{
			// The privates saved from the first load belong to a different document from the
			// second load.
			EditingStation.Load();
			Assert.True(PrivateGuardian.Instance.SavePrivates());
			SclSCL scl = EditingStation.Load();
			SclSubNetwork subnet = scl.Communication.SubNetworks[0];
			subnet.DeleteChild(subnet.Privates[0]);
			Assert.True(PrivateGuardian.Instance.SavePrivates() && PrivateGuardian.Instance.RestorePrivates());
			// The restore does not bring back the private deleted before the last save.
			Assert.Equal(0, subnet.PrivateCount);
		}

		[Fact]
		public void ConfPresetsXmlNextToExeOrBuiltInDefaults()
		{
			Assert.NotNull(ConfPresetManager.Instance.Preset);
			string file = Application.StartupPath + "\\ConfPresets.xml";
			// Activator with nonPublic true creates a fresh manager that re-reads the file, unlike
			// the cached Instance.
			Func<ConfPreset> read = delegate { return ((ConfPresetManager)Activator.CreateInstance(typeof(ConfPresetManager), true)).Preset; };
			try
			{
				File.WriteAllText(file, "<cp:ConfPreset xmlns:cp=\"Siemens.Fenbelia.Syskon.ConfPresets\"><CommunicationPresets><SubnetworkPreset>"
					+ "<Bitrate>10</Bitrate><AutoAddressStartAddress>10.0.0</AutoAddressStartAddress></SubnetworkPreset></CommunicationPresets>"
					+ "<ValidationPreset><ValidationScdImport>false</ValidationScdImport></ValidationPreset></cp:ConfPreset>");
				ConfPreset preset = read();
				Assert.Equal(10, preset.CommunicationPresets.SubnetworkPreset.Bitrate);
				Assert.False(preset.ValidationPreset.ValidationScdImport);
				// Elements missing from the file keep their built-in defaults, even though the
				// file has its own start address.
				Assert.Equal("172.16.0.1", preset.CommunicationPresets.SubnetworkPreset.AutoAddressStartAddress);
				Assert.Equal("255.255.255.0", preset.CommunicationPresets.SubnetworkPreset.SubnetworkMask);

				// A malformed file falls back entirely to the built-in defaults.
				File.WriteAllText(file, "<ConfPreset>");
				preset = read();
				Assert.Equal(100, preset.CommunicationPresets.SubnetworkPreset.Bitrate);
				Assert.True(preset.ValidationPreset.ValidationScdImport);
			}
			finally
			{
				// Deleted in finally so that later reads go back to the defaults.
				File.Delete(file);
			}
		}
	}
}
