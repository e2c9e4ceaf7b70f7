/*
 * Tests the report application commands on the Apps station, using the fixture in
 * GooseApplicationTests. Report applications are Communication privates rather than subnet
 * privates, so they are looked up with a null subnet. Their contents have five '|' separated
 * fields, and the buffered flag sits in the last one, as in "Report1||||False". Each command is
 * checked in its executed state and then undone against the snapshot.
 */
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Garlalin.SclNET;
using Xunit;

namespace IEC61850.Tests.Applications
{
	/// <summary>Report applications: Report1 owns the report control of E2 (data/Applications/Apps.scd).</summary>
	public class ReportApplicationTests
	{
		static SclReportControl E2Report
		{
			// The first report control on LN0 of the second IED, which Report1 owns.
			get { return GooseApplicationTests.Root.IEDs[1].AccessPoints[0].Server.LDevices[0].LN0.ReportControls[0]; }
		}

		[Fact]
		public void CreateReportApplicationAddsTheNextNumberedApplication()
		{
			string before = GooseApplicationTests.Load();
			CreateReportApplication cmd = new CreateReportApplication();
			Assert.True(cmd.Initialize());
			GooseApplicationTests.ExecuteThenUndo(cmd, before, delegate
			{
				SclPrivate[] privates = GooseApplicationTests.Root.Communication.Privates;
				// Index 0 holds the APPID range and index 1 holds Report1, so the new application
				// lands at index 2 with the next free number.
				Assert.Equal("Siemens-Application", privates[2].type);
				Assert.Equal("Report2||||False", privates[2].Content);
			});
		}

		[Fact]
		public void ChangeBufferedFlagRebuildsTheReportControls()
		{
			string before = GooseApplicationTests.Load();
			ReportApplicationBase app = (ReportApplicationBase)ApplicationBase.GetApplicationByName(null, "Report1");
			ChangeBufferedFlag cmd = new ChangeBufferedFlag();
			Assert.True(cmd.Initialize(app, true));
			GooseApplicationTests.ExecuteThenUndo(cmd, before, delegate
			{
				Assert.Equal("true", E2Report.buffered);
				// With buffered set, rptID uses BR instead of RP, and the report control keeps
				// DataSet1.
				Assert.Equal("E2CTRL/LN0$BR$Control_DataSet1", E2Report.rptID);
				Assert.Equal("DataSet1", E2Report.RefDataSet.name);
				Assert.Equal("Report1||||True", GooseApplicationTests.Root.Communication.Privates[1].Content);
				Assert.Equal(ReportApplicationBase.BufferedState.True, app.GetBufferedState());
				Assert.True(ProjectFileManager.Instance.GetIedNeedUpdateFlag("E2"));
			});
			Assert.False(ProjectFileManager.Instance.GetIedNeedUpdateFlag("E2"));
		}

		[Fact]
		public void DeleteApplicationRemovesTheReportApplication()
		{
			string before = GooseApplicationTests.Load();
			DeleteApplication cmd = new DeleteApplication();
			Assert.True(cmd.Initialize(null, "Report1"));
			GooseApplicationTests.ExecuteThenUndo(cmd, before, delegate
			{
				// Only the APPID range private remains after Report1 is removed.
				Assert.Equal(1, GooseApplicationTests.Root.Communication.PrivateCount);
				Assert.Null(ApplicationBase.GetApplicationByName(null, "Report1"));
			});
		}
	}
}
