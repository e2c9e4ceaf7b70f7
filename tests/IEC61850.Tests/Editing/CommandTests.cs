/*
 * Runs editing commands through the shared CommandManager on the station from EditingStation.Load
 * and checks what each one changes in the SCL. Most tests take an XML snapshot first, then
 * Initialize and Run the command, assert the result, and finish with EditingStation.UndoRedo to
 * show that undo restores the snapshot and redo restores the edit. Where a test runs two commands,
 * it undoes the second directly and leaves the first to UndoRedo, so the snapshot taken before
 * both still matches. The header values compared come from the project file that Load analyses,
 * and the tool and history texts come from the configuration preset.
 */
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;
using Xunit;

namespace IEC61850.Tests.Editing
{
	public class CommandTests
	{
		static bool Run(Command cmd)
		{
			// The command goes onto the shared undo stack, so later Undo and Redo calls in the
			// test act on it.
			return CommandManager.Instance.Execute(cmd);
		}

		[Fact]
		public void CreateHeaderFillsHeaderFromProject()
		{
			SclSCL scl = EditingStation.Load();
			// Deleting the header first makes CreateHeader build a new one, and the snapshot is
			// taken without it.
			scl.DeleteChild(scl.Header);
			string before = EditingStation.Xml(scl);
			Assert.True(Run(new CreateHeader()));
			Assert.Equal("Plant/Station1", scl.Header.id);
			Assert.Equal("Station One", scl.Header.Text.Content);
			// toolID starts with the preset tool name, so only that prefix is compared.
			Assert.StartsWith(ConfPresetManager.Instance.Preset.HeaderPreset.HItem_ToolName, scl.Header.toolID);
			EditingStation.UndoRedo(scl, before);
		}

		[Fact]
		public void UpdateHeaderFillsOnlyEmptyValues()
		{
			SclSCL scl = EditingStation.Load();
			// Blanking id and toolID and setting the text to "Old" shows which values UpdateHeader
			// fills: the blank id and toolID are filled, while the existing text stays.
			scl.Header.id = "";
			scl.Header.toolID = "";
			scl.Header.CreateText(-1).Content = "Old";
			string before = EditingStation.Xml(scl);
			UpdateHeader cmd = new UpdateHeader();
			Assert.True(cmd.Initialize() && Run(cmd));
			Assert.Equal("Plant/Station1", scl.Header.id);
			Assert.Equal("Old", scl.Header.Text.Content);
			Assert.Equal("4", scl.Header.revision);
			Assert.NotEqual("", scl.Header.toolID);
			EditingStation.UndoRedo(scl, before);
		}

		[Fact]
		public void AddHitemCountsRevision()
		{
			SclSCL scl = EditingStation.Load();
			AddHitem cmd = new AddHitem();
			// The two arguments are the "what" text and a flag. The history item gets the revision
			// "5" that is also written to the header.
			Assert.True(cmd.Initialize("saved", false) && Run(cmd));
			SclHitem hitem = scl.Header.History.Children[0] as SclHitem;
			Assert.Equal("5", scl.Header.revision);
			Assert.Equal("5", hitem.revision);
			Assert.Equal("saved", hitem.what);
			HeaderPresets preset = ConfPresetManager.Instance.Preset.HeaderPreset;
			Assert.Equal(preset.HItemWhy_FenbeliaUserAction, hitem.why);
			Assert.StartsWith(preset.HItemWho_FenbeliaUserRegistryEntry_Prefix, hitem.who);
			Assert.True(CommandManager.Instance.Undo());
			// The new item was Children[0], and History is empty after Undo, so the station starts
			// with no history items.
			Assert.Equal(0, scl.Header.History.ChildCount);
		}

		[Fact]
		public void AddFilledPrivateAddsTypedPrivate()
		{
			SclSCL scl = EditingStation.Load();
			SclIED ied = scl.IEDs[0];
			string before = EditingStation.Xml(scl);
			AddFilledPrivate cmd = new AddFilledPrivate();
			Assert.True(cmd.Initialize(ied, "Siemens-IED-Id", "7", true) && Run(cmd));
			Assert.Equal("7", ied.Privates[0].Content);
			EditingStation.UndoRedo(scl, before);
		}

		[Fact]
		public void ChangePrivateContentChangesOneField()
		{
			SclSCL scl = EditingStation.Load();
			SclPrivate app = scl.Communication.SubNetworks[0].Privates[0];
			string before = EditingStation.Xml(scl);
			ChangePrivateContent cmd = new ChangePrivateContent();
			// The three-argument Initialize refuses this private, while the one that passes true
			// accepts it.
			Assert.False(cmd.Initialize(app, "N", 6));
			Assert.True(cmd.Initialize(app, "N", 6, true) && Run(cmd));
			// Field 6 of the pipe-separated content is replaced: splitting on '|' gives G1, c, t,
			// 1, x, an empty field 5 and N at index 6.
			Assert.Equal("G1|c|t|1|x||N", app.Content);
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal(before, EditingStation.Xml(scl));
		}

		[Fact]
		public void DeleteSpecificPrivateRetardedComesBackInPlace()
		{
			SclSCL scl = EditingStation.Load();
			SclSubNetwork subnet = scl.Communication.SubNetworks[0];
			string before = EditingStation.Xml(scl);
			DeleteSpecificPrivateRetarded cmd = new DeleteSpecificPrivateRetarded();
			// Deletes the subnetwork's only private. UndoRedo then compares the whole XML, so the
			// private must come back at its former position.
			Assert.True(cmd.Initialize(subnet.Privates[0]) && Run(cmd));
			Assert.Equal(0, subnet.PrivateCount);
			EditingStation.UndoRedo(scl, before);
		}

		[Fact]
		public void ChangeNetworkPrivatesCreatesThenChanges()
		{
			SclSCL scl = EditingStation.Load();
			SclSubNetwork subnet = scl.Communication.SubNetworks[0];
			string before = EditingStation.Xml(scl);
			ChangeNetworkPrivates create = new ChangeNetworkPrivates();
			ChangeNetworkPrivates change = new ChangeNetworkPrivates();
			Assert.True(create.Initialize(subnet, "10.0.0.1", "Siemens-Start-Address") && Run(create));
			Assert.True(change.Initialize(subnet, "10.0.0.9", "Siemens-Start-Address") && Run(change));
			// The subnetwork already has one private, so the one created for the start address is
			// at index 1, and the second command changes it instead of adding another.
			Assert.Equal(2, subnet.PrivateCount);
			Assert.Equal("10.0.0.9", subnet.Privates[1].Content);
			// Undo reverts only the change and leaves the created private, and UndoRedo then
			// undoes the creation.
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal("10.0.0.1", subnet.Privates[1].Content);
			EditingStation.UndoRedo(scl, before);
		}

		[Fact]
		public void PasteTopologyItemCopiesAndReportsTheCopy()
		{
			SclSCL scl = EditingStation.Load();
			SclVoltageLevel vl = scl.Substations[0].VoltageLevels[0];
			string before = EditingStation.Xml(scl);
			ChildCountChangedEventArgs raised = null;
			SclChildCountChangedHandler handler = delegate(ChildCountChangedEventArgs e) { raised = e; };
			PasteTopologyItem cmd = new PasteTopologyItem();
			Assert.True(cmd.Initialize(vl.Bays[0], vl));
			// The handler is attached only around Run, so events from Initialize and from UndoRedo
			// are not recorded; finally detaches the static handler even if Run throws.
			BasicTools.SclChildCountChanged += handler;
			try
			{
				Assert.True(Run(cmd));
			}
			finally
			{
				BasicTools.SclChildCountChanged -= handler;
			}
			// The voltage level has two bays to begin with, so the pasted copy is third.
			SclBay copy = vl.Bays[2];
			Assert.Equal("Copy_B1", copy.name);
			Assert.NotNull(copy.get_ChildById(SclClassIdNet.ConductingEquipment, "Q0"));
			Assert.Same(vl, raised.Parent);
			Assert.Same(copy, raised.SclChild);
			EditingStation.UndoRedo(scl, before);

			// beside the original only a copy of a copy is left: the next copy takes the free name
			vl.Bays[1].name = "Copy_Copy_B1";
			cmd = new PasteTopologyItem();
			Assert.True(cmd.Initialize(vl.Bays[0], vl));
			Assert.True(Run(cmd));
			// After UndoRedo the copy is gone again, and "Copy_B1" is free, so the new copy takes
			// that name.
			Assert.Equal("Copy_B1", vl.Bays[2].name);
		}

		[Fact]
		public void MoveSclItemMovesAndComesBack()
		{
			SclSCL scl = EditingStation.Load();
			SclBay[] bays = scl.Substations[0].VoltageLevels[0].Bays;
			string before = EditingStation.Xml(scl);
			MoveSclItem cmd = new MoveSclItem();
			// Moves the first conducting equipment of the first bay, "Q0", into the second bay;
			// the first bay then has none at index 0.
			Assert.True(cmd.Initialize(EditingStation.Child(bays[0], SclClassIdNet.ConductingEquipment, 0), bays[1]) && Run(cmd));
			Assert.Null(EditingStation.Child(bays[0], SclClassIdNet.ConductingEquipment, 0));
			Assert.NotNull(bays[1].get_ChildById(SclClassIdNet.ConductingEquipment, "Q0"));
			EditingStation.UndoRedo(scl, before);
		}

		[Fact]
		public void ChangeSclReferenceRepointsLNodeAndTerminal()
		{
			SclSCL scl = EditingStation.Load();
			SclBay bay = scl.Substations[0].VoltageLevels[0].Bays[0];
			SclLNode lnode = EditingStation.Child(bay, SclClassIdNet.LNode, 0) as SclLNode;
			SclContainer terminal = EditingStation.Child(EditingStation.Child(bay, SclClassIdNet.ConductingEquipment, 0), SclClassIdNet.Terminal, 0);
			string before = EditingStation.Xml(scl);
			ChangeSclReference toLN = new ChangeSclReference();
			ChangeSclReference toNode = new ChangeSclReference();
			// The LNode is pointed at the first LN of the second IED's CTRL device, so its iedName
			// becomes "E2".
			Assert.True(toLN.Initialize(lnode, scl.IEDs[1].AccessPoints[0].Server.get_LDevice("CTRL").LNs[0], SclNameIdNet.LNRef) && Run(toLN));
			// The terminal is pointed at the bay's second connectivity node, whose path is
			// "S1/V1/B1/N2".
			Assert.True(toNode.Initialize(terminal, EditingStation.Child(bay, SclClassIdNet.ConnectivityNode, 1), SclNameIdNet.ConNodeRef) && Run(toNode));
			Assert.Equal("E2", lnode.get_Value(SclNameIdNet.iedName));
			Assert.Equal("S1/V1/B1/N2", terminal.get_Value(SclNameIdNet.connectivityNode));
			// This Undo reverts the terminal change, and UndoRedo then works on the LNode change
			// against the snapshot taken before both.
			Assert.True(CommandManager.Instance.Undo());
			EditingStation.UndoRedo(scl, before);
		}

		[Fact]
		public void ChangeSclReferenceKeepsTheLNOfAnLNodeGivenABay()
		{
			SclSCL scl = EditingStation.Load();
			SclBay bay = scl.Substations[0].VoltageLevels[0].Bays[0];
			SclLNode lnode = EditingStation.Child(bay, SclClassIdNet.LNode, 0) as SclLNode;
			ChangeSclReference cmd = new ChangeSclReference();
			// Given a bay instead of an LN, the LNode still refers to its CSWI LN. Nothing is
			// undone here because the next test reloads the station.
			Assert.True(cmd.Initialize(lnode, bay, SclNameIdNet.LNRef) && Run(cmd));
			Assert.Equal("CSWI", lnode.RefLNBase.lnClass);
		}

		[Fact]
		public void ChangeSclItemPropertySetsValueAndUnit()
		{
			SclSCL scl = EditingStation.Load();
			SclSubNetwork subnet = scl.Communication.SubNetworks[0];
			string before = EditingStation.Xml(scl);
			ChangeSclItemProperty rate = new ChangeSclItemProperty();
			ChangeSclItemProperty name = new ChangeSclItemProperty();
			// Sets BitRate to "10" and then renames the subnetwork; the Undo that follows reverts
			// the rename, and UndoRedo then works on the bit rate.
			Assert.True(rate.Initialize(subnet, "10", SclNameIdNet.BitRate) && Run(rate));
			Assert.True(name.Initialize(subnet, "W2", SclNameIdNet.name) && Run(name));
			Assert.Equal("10", subnet.get_Value(SclNameIdNet.BitRate));
			Assert.Equal("W2", subnet.name);
			Assert.True(CommandManager.Instance.Undo());
			EditingStation.UndoRedo(scl, before);
		}
	}
}
