/*
 * Runs the SCL check code against the editing station: the expert cleanup through two entry
 * points, the data set, control block and clock master checks, the multicast address check with
 * its repair, and schema validation of SCD files. Each test first reloads the station through
 * EditingStation.Load, so edits from one test do not reach the next. The checks read that loaded
 * station rather than an argument, which is why the tests edit the SCL object and then call them
 * with no parameters.
 */
using System;
using System.IO;
using IEC61850.Tests.Logic;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SclCheck;
using Siemens.Garlalin.SclNET;
using Xunit;

namespace IEC61850.Tests.Editing
{
	public class CheckTests
	{
		/// <summary>Adds an empty subnetwork and an empty IP-GATEWAY P, runs the expert, checks both are gone.</summary>
		static void CleansUp(Func<SclExpert, bool> run)
		{
			SclSCL scl = EditingStation.Load();
			// The address of the first connected AP on the first subnetwork; the station starts
			// with one subnetwork and one P here, so the counts asserted after the run are the
			// original ones.
			SclAddress address = scl.Communication.SubNetworks[0].ConnectedAPs[0].Address;
			(scl.Communication.CreateSclContainer(SclClassIdNet.SubNetwork) as SclSubNetwork).name = "W9";
			(address.CreateSclContainer(SclClassIdNet.P) as SclP).type = "IP-GATEWAY";
			Assert.True(run(new SclExpert()));
			Assert.Equal(1, scl.Communication.SubNetworkCount);
			Assert.Single(address.Ps);
		}

		[Fact]
		public void SclExpertCheckStationWithoutProgressBar()
		{
			CleansUp(delegate(SclExpert e) { return e.CheckStation(false); });
		}

		[Fact]
		public void SclExpertExecuteInProgressDialog()
		{
			CleansUp(delegate(SclExpert e) { return e.Execute(null); });
		}

		[Fact]
		public void SuperCheckerFindsUnusedDataSetSharedAppIdClockmasterWithoutClock()
		{
			SclSCL scl = EditingStation.Load();
			Assert.True(SuperChecker.CheckDataSets());
			// A new data set "DS2" is referenced by no control block, which makes the data set
			// check fail.
			scl.IEDs[0].AccessPoints[0].Server.get_LDevice("CTRL").LN0.CreateDataSet(-1).name = "DS2";
			Assert.False(SuperChecker.CheckDataSets());

			Assert.True(SuperChecker.CheckControlBlocks());
			// Giving the second IED's GSE control block this appID makes it collide with another
			// control block, so the control block check fails.
			scl.IEDs[1].AccessPoints[0].Server.get_LDevice("CTRL").LN0.GSEControls[0].appID = "E1/GC1";
			Assert.False(SuperChecker.CheckControlBlocks());

			SclConnectedAP cap = scl.Communication.SubNetworks[0].ConnectedAPs[0];
			SclPrivate sntp = cap.CreatePrivate(-1);
			sntp.type = "Siemens-SNTP";
			sntp.Content = "0";
			// A connected AP now carries a clock private while its access point is not marked as a
			// clock, so the check fails until clock is set to "true".
			Assert.False(SuperChecker.CheckClockmasterFlags());
			cap.RefAccessPoint.clock = "true";
			Assert.True(SuperChecker.CheckClockmasterFlags());
		}

		[Fact]
		public void MulticastCheckFindsAndRepairsDuplicateAddress()
		{
			SclSCL scl = EditingStation.Load();
			SclConnectedAP[] caps = scl.Communication.SubNetworks[0].ConnectedAPs;
			ICheckScl check = new MulticastCheck();
			// Initialize, Check, Repair and FinishUp are called in that order. Check returns false
			// because two connected APs share a GSE multicast address.
			Assert.True(check.Initialize());
			Assert.False(check.Check());
			Assert.True(check.CanRepair && check.Repair());
			check.FinishUp();
			Assert.NotEqual(caps[0].GSEs[0].Address.Ps[0].Content, caps[1].GSEs[0].Address.Ps[0].Content);
			// The repaired address of the second connected AP keeps the multicast prefix.
			Assert.StartsWith("01-0C-CD-01-", caps[1].GSEs[0].Address.Ps[0].Content);
			// A new check is initialized on the repaired station and now passes.
			check = new MulticastCheck();
			Assert.True(check.Initialize() && check.Check());
		}

		[Fact]
		public void SclValidatorTellsValidFromInvalid()
		{
			EditingStation.Load();
			string dir = TestStation.CopyToTemp("Editing/Station.scd");
			// the errors file goes next to the station (a Windows path as in the project file; needs MONO_IOMAP=all on Mono)
			ProjectFileManager.Instance.IEC61850StationInfo.Path = dir + "\\Station.scd";
			string valid = Path.Combine(dir, "Station.scd");
			string invalid = Path.Combine(dir, "Invalid.scd");
			// Removing the id from Header makes a copy that fails schema validation in exactly one
			// place.
			File.WriteAllText(invalid, File.ReadAllText(valid).Replace("<Header id=\"Station\"", "<Header"));

			Assert.True(SclValidator.IsValidScd(valid));
			Assert.False(SclValidator.IsValidScd(invalid));
			// The error count from the first failing run is the figure the second run must match.
			int lines = SclValidator.ValidationErrs.Count;
			Assert.Contains("The required attribute 'id' is missing.", SclValidator.ValidationErrs[0]);
			// a second run reports its own lines only
			Assert.False(SclValidator.IsValidScd(invalid));
			Assert.Equal(lines, SclValidator.ValidationErrs.Count);
		}
	}
}
