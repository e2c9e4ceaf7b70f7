/*
 * Tests the allocation commands: creating sources and destinations, deleting, moving, changing and
 * splitting them. Each test runs against a station whose project file is copied to a temporary
 * folder and analyzed, and whose SCD is then loaded. Every change goes through the singleton
 * CommandManager, so each test can undo it and compare the sorted XML text with a snapshot taken
 * before the change. Allocations are read back through the first application of the first
 * subnetwork. The small helpers always take the first LDevice and the first LN of an IED, so each
 * IED in the station is reached through exactly that path.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Garlalin.SclNET;
using IEC61850.Tests.Logic;
using Xunit;

namespace IEC61850.Tests.Allocations
{
	/// <summary>GOOSE1 on W1: source E1 (SPS Ind1, Ind2, ACT Op), destinations E2, E3 (SPC, MV), E4 on W2.</summary>
	public class AllocationTests
	{
		/// <summary>
		/// Document loaded in the constructor; xUnit builds a new instance for each test, so each
		/// test starts from its own fresh load.
		/// </summary>
		SclSCL m_scl;

		/// <summary>
		/// The project file is analyzed before the SCD is loaded; the IED need-update flags
		/// asserted later are read from ProjectFileManager.
		/// </summary>
		public AllocationTests()
		{
			string dir = TestStation.CopyToTemp("Allocations/Alloc.kpf");
			Assert.True(ProjectFileManager.Instance.AnalyzeProjectFile(Path.Combine(dir, "Alloc.kpf")));
			m_scl = TestStation.Load("Allocations/Alloc.scd");
		}

		/// <summary>
		/// Snapshot of the whole document; equal strings before a change and after its undo show
		/// that the undo restored every element.
		/// </summary>
		string Text() => TestStation.SortedXml(m_scl);

		/// <summary>
		/// First access point, server and LDevice of the IED with that name; First throws if no IED
		/// has that name.
		/// </summary>
		SclLDevice Ld(string ied) => m_scl.IEDs.First(i => i.name == ied).AccessPoints[0].Server.LDevices[0];
		/// <summary>
		/// The first LN, as opposed to LN0; sources are taken from it on E1 and destinations are
		/// placed on it.
		/// </summary>
		SclLN Ln(string ied) => Ld(ied).LNs[0];
		SclLN0 Ln0(string ied) => Ld(ied).LN0;
		SclDO Do(string ied, string name) => Ln(ied).RefLNodeType.get_DO(name);
		/// <summary>
		/// Looked up anew on each call rather than cached.
		/// </summary>
		ApplicationBase App() => (ApplicationBase)ApplicationBase.GetApplications(m_scl.Communication.SubNetworks[0])[0];
		/// <summary>
		/// Throws unless exactly one allocation matches, so a call also asserts the count.
		/// </summary>
		Allocation Single(System.Func<Allocation, bool> which) => App().Allocations.Single(which);

		/// <summary>
		/// Executing through CommandManager puts the command on the undo stack; on failure the
		/// command's ErrorMessage becomes the assertion message.
		/// </summary>
		static void Run(Command c) => Assert.True(CommandManager.Instance.Execute(c), c.ErrorMessage);
		static void Undo() => Assert.True(CommandManager.Instance.Undo());

		/// <summary>
		/// A null allocation creates a new source; passing a destination-only allocation gives that
		/// destination its source. The final false makes one FCDA per DA, and the command is
		/// returned so callers can take NewAllocation.
		/// </summary>
		CreateAllocationSource Source(Allocation alloc = null, string dO = "Ind1")
		{
			CreateAllocationSource cs = new CreateAllocationSource();
			Assert.True(cs.Initialize(App(), alloc, Ln("E1"), Do("E1", dO), "", false), cs.ErrorMessage);
			Run(cs);
			return cs;
		}

		/// <summary>
		/// With a null source this creates a destination that has only placeholders, stored as
		/// Siemens-Application-IntAdr privates on the LN.
		/// </summary>
		void Destination(Allocation source, string ied, string dO = "SPCSO1")
		{
			CreateAllocationDestination cd = new CreateAllocationDestination();
			Assert.True(cd.Initialize(App(), source, Ln(ied), Do(ied, dO)));
			Run(cd);
		}

		[Fact]
		public void CreateSourceAndDestination()
		{
			string before = Text();
			CreateAllocationSource cs = Source();
			SclDataSet ds = Ln0("E1").DataSets.Single();
			// The SPS Ind1 becomes three FCDAs, one each for q, stVal and t, all with FC ST.
			Assert.Equal(new[] { "Ind1.q.ST", "Ind1.stVal.ST", "Ind1.t.ST" }, ds.FCDAs.Select(f => f.doName + "." + f.daName + "." + f.fc).OrderBy(x => x));
			Assert.Equal("Siemens-DataSetModified", ds.Privates.Single().type);
			Assert.Equal(ds, Ln0("E1").GSEControls.Single().RefDataSet);

			// without an application the existing source can't be received
			Assert.False(new CreateAllocationDestination().Initialize(null, cs.NewAllocation, Ln("E2"), Do("E2", "SPCSO1")));
			Destination(cs.NewAllocation, "E2");
			SclInputs inputs = Ln("E2").Inputs;
			Assert.Equal(new[] { "Ind1.q", "Ind1.stVal", "Ind1.t" }, inputs.ExtRefs.Select(e => e.doName + "." + e.daName).OrderBy(x => x));
			// One application private for each of the three ExtRefs.
			Assert.Equal(3, inputs.Privates.Count(p => p.type == "Siemens-ExtRef-Application"));
			Assert.Equal("E2", Single(a => a.SourceIEDName == "E1").DestinationIEDName);
			// Creating the allocation flags both the sending IED and the receiving IED for update.
			Assert.True(ProjectFileManager.Instance.GetIedNeedUpdateFlag("E1"));
			Assert.True(ProjectFileManager.Instance.GetIedNeedUpdateFlag("E2"));

			// Undone in reverse order: first the destination, then the source.
			Undo();
			Undo();
			Assert.Equal(before, Text());
			Assert.False(ProjectFileManager.Instance.GetIedNeedUpdateFlag("E1"));
			Assert.False(ProjectFileManager.Instance.GetIedNeedUpdateFlag("E2"));

			// redone, the control block made in Initialize runs again as a part of the command
			Assert.True(CommandManager.Instance.Redo());
			Assert.True(CommandManager.Instance.Redo());
			// After both redos, the allocation again has E2 as its destination.
			Assert.Equal("E2", Single(a => a.HasSource).DestinationIEDName);

			// without ConfDataSet the IED takes the default count of FCDAs, and Ind2 joins the data set
			SclServices services = m_scl.IEDs.First(i => i.name == "E1").Services;
			// Ind1 already holds 3 FCDAs and Ind2 adds 3 more, giving 6 in the one data set rather
			// than a second data set.
			Assert.Equal(SclErrorNet.Ok, services.DeleteChild(services.ConfDataSet));
			Source(null, "Ind2");
			Assert.Equal(6, Ln0("E1").DataSets.Single().FCDAs.Length);
		}

		[Fact]
		public void DeleteRemovesBothSidesAndTheEmptyDataSet()
		{
			Destination(Source().NewAllocation, "E2");
			string created = Text();
			DeleteAllocation del = new DeleteAllocation();
			// Deleting the only allocation removes the FCDAs, and the now-empty data set and GSE
			// control go with them.
			Assert.True(del.Initialize(App().Allocations.Single(), App(), true, true, false));
			Run(del);
			Assert.Empty(Ln0("E1").DataSets);
			Assert.Empty(Ln0("E1").GSEControls);
			// The Inputs element is removed entirely rather than left empty.
			Assert.Null(Ln("E2").Inputs);
			Assert.Empty(App().Allocations);
			Undo();
			Assert.Equal(created, Text());
			// a second run of the same command (redo) deletes again
			Assert.True(CommandManager.Instance.Redo());
			Assert.Empty(Ln0("E1").DataSets);
		}

		[Fact]
		public void DeleteAllocationsRemovesTheDestinationOnly()
		{
			Destination(Source().NewAllocation, "E2");
			string created = Text();
			DeleteAllocations del = new DeleteAllocations();
			// Here the source side is kept: the data set still holds Ind1's 3 FCDAs and the
			// allocation becomes source-only.
			Assert.True(del.Initialize(App().Allocations, App(), false, true));
			Run(del);
			Assert.Equal(3, Ln0("E1").DataSets.Single().FCDAs.Length);
			Assert.Null(Ln("E2").Inputs);
			Assert.True(App().Allocations.Single().HasSourceOnly);
			Undo();
			Assert.Equal(created, Text());
		}

		[Fact]
		public void SourceTurnsThePlaceholdersOfADestinationIntoExtRefs()
		{
			string before = Text();
			Destination(null, "E3");
			// One placeholder for each of the three expected DAs of SPCSO1.
			Assert.Equal(3, Ln("E3").Privates.Count(p => p.type == "Siemens-Application-IntAdr"));
			Source(Single(a => a.HasDestinationOnly));
			// Every placeholder has been replaced by an ExtRef: no privates remain and there are 3
			// ExtRefs.
			Assert.Empty(Ln("E3").Privates);
			Assert.Equal(3, Ln("E3").Inputs.ExtRefs.Length);
			Assert.Equal("E3", App().Allocations.Single().DestinationIEDName);
			Undo();
			Undo();
			Assert.Equal(before, Text());
		}

		[Fact]
		public void SourceThatFitsNoPlaceholderLeavesNoDataSet()
		{
			Destination(null, "E3", "AnIn1");
			string before = Text();
			CreateAllocationSource cs = new CreateAllocationSource();
			// the stVal of an SPS goes into a ctlVal, which an MV destination does not have
			Assert.False(cs.Initialize(App(), App().Allocations.Single(), Ln("E1"), Do("E1", "Ind1"), "", false));
			// A failed Initialize changes nothing, so there is nothing to undo.
			Assert.Equal(before, Text());
		}

		[Fact]
		public void MoveToSourceConnectsTheSourceToTheNewDestination()
		{
			Destination(Source().NewAllocation, "E2");
			Destination(null, "E3");
			string created = Text();
			MoveAllocations move = new MoveAllocations();
			// The source of the E2 allocation is moved onto the destination-only allocation of E3.
			Assert.True(move.Initialize(new[] { Single(a => a.HasSource) }, App(), new[] { Single(a => a.HasDestinationOnly) }, App(), MoveAllocations.AllocMoveType.MoveToSource, false));
			Run(move);
			Assert.Equal("E3", Single(a => a.HasSource).DestinationIEDName);
			Assert.Equal(3, Ln("E3").Inputs.ExtRefs.Length);
			Assert.Null(Ln("E2").Inputs);
			// E2 falls back to its three placeholders, so it can later receive another source.
			Assert.Equal(3, Ln("E2").Privates.Count(p => p.type == "Siemens-Application-IntAdr"));
			Undo();
			Assert.Equal(created, Text());
		}

		[Fact]
		public void ChangeAllocationsMovesTheDestination()
		{
			Destination(Source().NewAllocation, "E2");
			string created = Text();
			ChangeAllocations change = new ChangeAllocations();
			// Points the existing allocation at E3's SPCSO1 instead of E2's.
			Assert.True(change.Initialize(new ArrayList { new ChangeAllocations.InitializerSet(App(), App().Allocations.Single(), Ln("E3"), Do("E3", "SPCSO1")) }));
			Run(change);
			Assert.Equal("E3", App().Allocations.Single().DestinationIEDName);
			Assert.Null(Ln("E2").Inputs);
			Undo();
			Assert.Equal(created, Text());
		}

		[Fact]
		public void ChangeAllocationsSourceGivesTheDestinationAnotherSource()
		{
			Destination(Source().NewAllocation, "E2");
			string created = Text();
			ChangeAllocationsSource change = new ChangeAllocationsSource();
			Assert.True(change.Initialize(new ArrayList { new CreateAllocationSources.InitializerSet(App(), App().Allocations.Single(), Ln("E1"), Do("E1", "Ind2"), "") }));
			Run(change);
			// The ExtRefs and the FCDAs now both refer only to Ind2; Ind1 is gone from both sides.
			Assert.Equal(new[] { "Ind2" }, Ln("E2").Inputs.ExtRefs.Select(e => e.doName).Distinct());
			Assert.Equal(new[] { "Ind2" }, Ln0("E1").DataSets.Single().FCDAs.Select(f => f.doName).Distinct());
			Undo();
			Assert.Equal(created, Text());
		}

		[Fact]
		public void ChangeAllocationsDestinationPastesTheSourceOnAnotherDestination()
		{
			Destination(Source().NewAllocation, "E2");
			Destination(null, "E3");
			string created = Text();
			ChangeAllocationsDestination change = new ChangeAllocationsDestination();
			// The first list holds the E3 placeholder allocation and the second pastes the E1
			// source onto E3, so E2 and E3 then both receive.
			Assert.True(change.Initialize(new ArrayList { Single(a => a.HasDestinationOnly) },
				new ArrayList { new CreateAllocationDestinations.InitializerSet(App(), Single(a => a.HasSource), Ln("E3"), Do("E3", "SPCSO1")) }));
			Run(change);
			Assert.Equal(new[] { "E2", "E3" }, App().Allocations.Select(a => a.DestinationIEDName).OrderBy(n => n));
			Assert.Empty(Ln("E3").Privates);
			Undo();
			Assert.Equal(created, Text());
		}

		[Fact]
		public void SplitTurnsOnlyTheExtRefsOnAnotherSubnetIntoPlaceholders()
		{
			Allocation source = Source().NewAllocation;
			Destination(source, "E2");
			// E4 sits on subnetwork W2 while the source E1 is on W1, so only E4's connection
			// crosses subnetworks.
			Destination(source, "E4");
			string created = Text();
			SplitInvalidLConnections split = new SplitInvalidLConnections();
			Assert.True(split.Initialize());
			Run(split);
			// E2 shares the source's subnetwork and keeps all 3 ExtRefs.
			Assert.Equal(3, Ln("E2").Inputs.ExtRefs.Length);
			// a destination of another maker keeps one placeholder for the DO
			Assert.Empty(Ln("E4").Inputs.ExtRefs);
			Assert.Single(Ln("E4").Privates, p => p.type == "Siemens-Application-IntAdr");
			Undo();
			Assert.Equal(created, Text());

			// the application privates of the removed ExtRefs are left until AllocTools clears them
			Assert.True(CommandManager.Instance.Redo());
			// Two of E4's Inputs privates remain after the redo; RemoveInvalidExtRefPrivates
			// clears them and leaves E2's 3 alone.
			Assert.Equal(2, Ln("E4").Inputs.Privates.Length);
			Assert.True(AllocTools.RemoveInvalidExtRefPrivates());
			Assert.Empty(Ln("E4").Inputs.Privates);
			Assert.Equal(3, Ln("E2").Inputs.Privates.Length);
		}

		[Fact]
		public void CreateSeveralSourcesAndDestinationsInOneCommand()
		{
			string before = Text();
			CreateAllocationSources cs = new CreateAllocationSources();
			Assert.True(cs.Initialize(new ArrayList {
				new CreateAllocationSources.InitializerSet(App(), null, Ln("E1"), Do("E1", "Ind1"), ""),
				new CreateAllocationSources.InitializerSet(App(), null, Ln("E1"), Do("E1", "Ind2"), "") }));
			Run(cs);
			// Both source DOs share one data set: 3 + 3 = 6 FCDAs.
			Assert.Equal(6, Ln0("E1").DataSets.Single().FCDAs.Length);

			CreateAllocationDestinations cd = new CreateAllocationDestinations();
			Assert.True(cd.Initialize(new ArrayList {
				new CreateAllocationDestinations.InitializerSet(App(), Single(a => a.SourceDOName == "Ind1"), Ln("E2"), Do("E2", "SPCSO1")),
				new CreateAllocationDestinations.InitializerSet(App(), Single(a => a.SourceDOName == "Ind2"), Ln("E3"), Do("E3", "SPCSO1")) }));
			Run(cd);
			// Each source is paired with its own destination: Ind1 with E2 and Ind2 with E3.
			Assert.Equal(new[] { "Ind1:E2", "Ind2:E3" }, App().Allocations.Select(a => a.SourceDOName + ":" + a.DestinationIEDName).OrderBy(x => x));

			Undo();
			Undo();
			Assert.Equal(before, Text());
		}

		[Fact]
		public void CatalogueRatesByCdcAndUse()
		{
			Destination(Source().NewAllocation, "E2");
			Allocation alloc = App().Allocations.Single();
			// an SPS source goes into an SPC; a DO that already receives is taken
			Assert.Equal(CatalogueProvider.AllocState.FitToSelection, CatalogueProvider.GetAllocState(Do("E3", "SPCSO1"), Ln("E3"), false, alloc, true));
			Assert.Equal(CatalogueProvider.AllocState.Unavailable, CatalogueProvider.GetAllocState(Do("E2", "SPCSO1"), Ln("E2"), false, alloc, true));
			// as a source for the SPC destination: another SPS fits, the INC of LLN0 does not
			Assert.Equal(CatalogueProvider.AllocState.FitToSelection, CatalogueProvider.GetAllocState(Do("E1", "Ind2"), Ln("E1"), true, alloc, true));
			// The third argument asks for a rating as a source; Mod of LLN0 is only Available, not
			// FitToSelection.
			Assert.Equal(CatalogueProvider.AllocState.Available, CatalogueProvider.GetAllocState(Ln0("E1").RefLNodeType.get_DO("Mod"), Ln0("E1"), true, alloc, true));
		}

		[Fact]
		public void WholeDoSourceGoesIntoOneFcdaWithoutDaName()
		{
			string before = Text();
			CreateAllocationSource cs = new CreateAllocationSource();
			// The final true takes the whole DO as the source, in contrast to the per-DA false
			// used elsewhere.
			Assert.True(cs.Initialize(App(), null, Ln("E1"), Do("E1", "Ind1"), "", true), cs.ErrorMessage);
			Run(cs);
			SclFCDA fcda = Ln0("E1").DataSets.Single().FCDAs.Single();
			Assert.Equal("Ind1", fcda.doName);
			// A whole-DO FCDA has an empty daName rather than a null one.
			Assert.Equal(string.Empty, fcda.daName);
			// the destination gets one ExtRef per DA, all of them read back as one allocation
			Destination(cs.NewAllocation, "E2");
			Assert.Equal(new[] { "Ind1.q", "Ind1.stVal", "Ind1.t" }, Ln("E2").Inputs.ExtRefs.Select(e => e.doName + "." + e.daName).OrderBy(x => x));
			Allocation alloc = App().Allocations.Single();
			Assert.Equal("E2", alloc.DestinationIEDName);
			// The three ExtRefs give three LConnections within the one allocation.
			Assert.Equal(3, alloc.LConnections.Length);
			Assert.True(alloc.SourceWithoutDAName);
			Undo();
			Undo();
			Assert.Equal(before, Text());
		}

		[Fact]
		public void DaGroupOfAnActGoesIntoAnSpc()
		{
			string before = Text();
			CreateAllocationSource cs = new CreateAllocationSource();
			// SPC_PhsA chooses the phsA, q and t attributes of the ACT Op.
			Assert.True(cs.Initialize(App(), null, Ln("E1"), Do("E1", "Op"), "SPC_PhsA", false), cs.ErrorMessage);
			Run(cs);
			Assert.Equal(new[] { "phsA", "q", "t" }, Ln0("E1").DataSets.Single().FCDAs.Select(f => f.daName).OrderBy(x => x));
			Destination(cs.NewAllocation, "E2");
			Allocation alloc = App().Allocations.Single();
			Assert.Equal("SPC_PhsA", alloc.DAGroupName);
			Assert.Equal(new[] { "phsA", "q", "t" }, Ln("E2").Inputs.ExtRefs.Select(e => e.daName).OrderBy(x => x));
			Undo();
			Undo();
			Assert.Equal(before, Text());

			// without t the DA group is incomplete: phsA and q are still read back, as one DO allocation
			Assert.True(CommandManager.Instance.Redo());
			Assert.True(CommandManager.Instance.Redo());
			SclDataSet ds = Ln0("E1").DataSets.Single();
			// Removes t directly in the document, outside any command, so the allocation is read
			// back from the changed data.
			Assert.Equal(SclErrorNet.Ok, ds.DeleteChild(ds.FCDAs.Single(f => f.daName == "t")));
			alloc = App().Allocations.Single();
			Assert.Equal(new[] { "phsA", "q" }, alloc.LConnections.Select(l => l.FCDA.daName).OrderBy(x => x));
			Assert.Equal("E2", alloc.DestinationIEDName);
			// Once the group is incomplete, no DA group name is reported.
			Assert.Equal(string.Empty, alloc.DAGroupName);
		}

		[Fact]
		public void MoveToSourcePutsAWholeDoSourceOnThePlaceholdersOfEachDa()
		{
			CreateAllocationSource cs = new CreateAllocationSource();
			Assert.True(cs.Initialize(App(), null, Ln("E1"), Do("E1", "Ind1"), "", true), cs.ErrorMessage);
			Run(cs);
			Destination(cs.NewAllocation, "E2");
			Destination(null, "E3");
			string created = Text();
			MoveAllocations move = new MoveAllocations();
			// Same move as in the earlier test, but the source here is a whole DO.
			Assert.True(move.Initialize(new[] { Single(a => a.HasSource) }, App(), new[] { Single(a => a.HasDestinationOnly) }, App(), MoveAllocations.AllocMoveType.MoveToSource, false));
			Run(move);
			// one ExtRef per DA placeholder, all of them on the one FCDA without daName
			Assert.Equal(new[] { "Ind1.q", "Ind1.stVal", "Ind1.t" }, Ln("E3").Inputs.ExtRefs.Select(e => e.doName + "." + e.daName).OrderBy(x => x));
			Assert.Empty(Ln("E3").Privates);
			// Three LConnections, all resting on the single FCDA.
			Assert.Equal(3, Single(a => a.HasSource).LConnections.Length);
			Assert.Equal("E3", Single(a => a.HasSource).DestinationIEDName);
			Undo();
			Assert.Equal(created, Text());
		}

		[Fact]
		public void LnOnlyDestinationOnAnLnOtherThanLln0()
		{
			Allocation source = Source().NewAllocation;
			string before = Text();
			CreateAllocationDestination cd = new CreateAllocationDestination();
			// no DO: the whole LN of a device of another maker receives
			Assert.True(cd.Initialize(App(), source, Ln("E2"), null));
			Run(cd);
			Assert.Equal(3, Ln("E2").Inputs.ExtRefs.Length);
			// The destination name of an LN-only destination ends at the LN, with no DO.
			Assert.Equal("E2/C1/GGIO1", Single(a => a.HasSource).DestinationName);
			Undo();
			Assert.Equal(before, Text());

			// the DA group of an ACT onto the placeholder of a whole LN: one ExtRef per DA, the placeholder deleted once
			Destination(null, "E2", null);
			before = Text();
			CreateAllocationSource cs = new CreateAllocationSource();
			// The final true here asks for the DA group on the LN placeholder.
			Assert.True(cs.Initialize(App(), Single(a => a.HasDestinationOnly), Ln("E1"), Do("E1", "Op"), "SPC_PhsA", true), cs.ErrorMessage);
			Run(cs);
			Assert.Equal(new[] { "phsA", "q", "t" }, Ln("E2").Inputs.ExtRefs.Select(e => e.daName).OrderBy(x => x));
			Undo();
			Assert.Equal(before, Text());
		}

		[Fact]
		public void DeleteAndChangeOfAnLnOnlyDestination()
		{
			CreateAllocationDestination cd = new CreateAllocationDestination();
			Assert.True(cd.Initialize(App(), Source().NewAllocation, Ln("E2"), null));
			Run(cd);
			string created = Text();
			DeleteAllocations del = new DeleteAllocations();
			// Deleting the destination side of an LN-only destination removes its Inputs, just as
			// it does for a DO destination.
			Assert.True(del.Initialize(App().Allocations, App(), false, true));
			Run(del);
			Assert.Null(Ln("E2").Inputs);
			Undo();
			Assert.Equal(created, Text());
			ChangeAllocations change = new ChangeAllocations();
			// The LN-only destination can be changed to a DO destination on another IED.
			Assert.True(change.Initialize(new ArrayList { new ChangeAllocations.InitializerSet(App(), App().Allocations.Single(), Ln("E3"), Do("E3", "SPCSO1")) }));
			Run(change);
			Assert.Equal("E3", App().Allocations.Single().DestinationIEDName);
			Undo();
			Assert.Equal(created, Text());
		}

		[Fact]
		public void MoveToSourceThatFailsLeavesTheStationAsItWas()
		{
			Destination(Source().NewAllocation, "E2");
			Destination(null, "E3", "AnIn1");
			string created = Text();
			MoveAllocations move = new MoveAllocations();
			Assert.True(move.Initialize(new[] { Single(a => a.HasSource) }, App(), new[] { Single(a => a.HasDestinationOnly) }, App(), MoveAllocations.AllocMoveType.MoveToSource, false));
			// the stVal of the SPS fits no placeholder of the MV: the source deleted first comes back
			Assert.False(CommandManager.Instance.Execute(move));
			Assert.Equal(created, Text());
		}
	}
}
