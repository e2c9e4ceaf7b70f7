/*
 * Tests the commands that create and delete data sets and control blocks, on the station that
 * GooseApplicationTests.Load reads into its static Root. Each test calls Load first, because Ln0
 * and the shared helpers read Root and every Load replaces it. Changes go through
 * CommandManager.Instance, and undo is checked by comparing the text snapshot taken before the
 * command with the text afterwards.
 */
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Garlalin.SclNET;
using Xunit;

namespace IEC61850.Tests.Applications
{
	/// <summary>Data sets and control blocks (data/Applications/Apps.scd).</summary>
	public class ControlBlockTests
	{
		/// <summary>
		/// Returns LN0 of the first logical device on the first access point of IED number ied.
		/// Root must already be loaded.
		/// </summary>
		static SclLN0 Ln0(int ied)
		{
			return GooseApplicationTests.Root.IEDs[ied].AccessPoints[0].Server.LDevices[0].LN0;
		}

		[Fact]
		public void CreateDataSetReportControlHandsOutThePredefinedReportControl()
		{
			GooseApplicationTests.Load();
			SclLN0 ln0 = Ln0(0);
			// E1 is a SIEMENS device: its report control without data set goes into the storage
			SclPrivate storage = ControlBlockWard.BrandAndArrest(ln0.ReportControls[0]);
			// BrandAndArrest moves the report control off LN0 into a private element, which is why
			// the count on LN0 drops to 0.
			Assert.Equal("Siemens-ControlBlockStorage", storage.type);
			Assert.Equal(0, ln0.ReportControlCount);
			// The snapshot is taken after the block went into storage, so undo is compared with
			// the stored state and not with the file as loaded.
			string before = GooseApplicationTests.Text();

			ApplicationBase app = ApplicationBase.GetApplicationByName(null, "Report1");
			CreateDataSetControlBlock cmd = app.GetCreateControlBlockAndDataSetCommand();
			Assert.True(cmd.Initialize(app, ln0));
			// Rather than making a new block, the command takes the stored PreRC back onto LN0
			// with DataSet2. The RP segment of rptID marks an unbuffered report; the buffered test
			// in ReportApplicationTests expects BR.
			Assert.True(CommandManager.Instance.Execute(cmd), cmd.ErrorMessage);
			SclReportControl rc = ln0.ReportControls[0];
			Assert.Equal("PreRC", rc.name);
			Assert.Equal("DataSet2", rc.RefDataSet.name);
			Assert.Equal("0", rc.confRev);
			Assert.Equal("E1CTRL/LN0$RP$PreRC", rc.rptID);
			Assert.Empty(ln0.Privates);
			Assert.Contains(GooseApplicationTests.ConnAP(0).Privates, p => p.Content == "Report1|CTRL|LLN0|PreRC");

			// undo puts the block back into the storage (it keeps the reference to the removed data set)
			Assert.True(CommandManager.Instance.Undo());
			// After undo, the stored block carries datSet="DataSet2", which the earlier snapshot
			// lacked. Removing that attribute must leave the two texts equal.
			Assert.Equal(before, GooseApplicationTests.Text().Replace(" datSet=\"DataSet2\"", ""));
		}

		[Fact]
		public void DeleteControlBlockRemovesGseControlGseAndPrivate()
		{
			string before = GooseApplicationTests.Load();
			DeleteControlBlock cmd = new DeleteControlBlock();
			Assert.True(cmd.Initialize(Ln0(0).GSEControls[0]));
			GooseApplicationTests.ExecuteThenUndo(cmd, before, delegate
			{
				Assert.Equal(0, Ln0(0).GSEControlCount);
				Assert.Equal(0, GooseApplicationTests.ConnAP(0).GSECount);
				Assert.Empty(GooseApplicationTests.ConnAP(0).Privates);
			});
		}

		[Fact]
		public void DeleteDataSetRemovesTheEmptyDataSetAndItsControlBlocks()
		{
			string before = GooseApplicationTests.Load();
			DeleteDataSet cmd = new DeleteDataSet();
			Assert.False(cmd.Initialize(Ln0(0).DataSets[0]));	// has an entry
			// The second IED's data set has no entries, so Initialize accepts it. Executing also
			// removes the report and GSE controls of that LN0, the GSE on its connected access
			// point and the link private.
			Assert.True(cmd.Initialize(Ln0(1).DataSets[0]));
			GooseApplicationTests.ExecuteThenUndo(cmd, before, delegate
			{
				Assert.Equal(0, Ln0(1).DataSetCount);
				Assert.Equal(0, Ln0(1).ReportControlCount);
				Assert.Equal(0, Ln0(1).GSEControlCount);
				Assert.Equal(0, GooseApplicationTests.ConnAP(1).GSECount);
				Assert.Empty(GooseApplicationTests.ConnAP(1).Privates);
			});
		}

		[Fact]
		public void IncreaseConfigRevisionRaisesConfRevOfTheControlBlocks()
		{
			GooseApplicationTests.Load();
			// This test is not undone; the next test's Load re-reads the station.
			Assert.True(DataSetTools.IncreaseConfigRevision(Ln0(0).DataSets[0]));
			Assert.Equal("2", Ln0(0).GSEControls[0].confRev);
		}
	}
}
