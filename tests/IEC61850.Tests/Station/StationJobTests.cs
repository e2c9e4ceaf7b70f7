/*
 * Drives station jobs end to end against a temporary copy of a sample station. Files copies the
 * SCD and ICD and rewrites the project file with regex replacements, and Open analyses it and
 * loads the SCD through the shared singletons ProjectFileManager, SclFileManager and
 * CommandManager. Commands run through the command manager, so undo and the command log are
 * exercised. Update and Answering run startup jobs while a WinForms timer presses the default
 * button of every message box that opens. Because the singletons outlive each test, Dispose
 * deletes the command log and closes the SCD after each test.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Garlalin.SclNET;
using IEC61850.Tests.Logic;
using Xunit;
using MessageBox = Siemens.Fenbelia.IEC61850Msg.MessageBox;

namespace IEC61850.Tests.Station
{
	/// <summary>Station jobs: create, open/update, save, import an ICD, remove, project file, crash-log replay.</summary>
	public class StationJobTests : IDisposable
	{
		/// <summary>Stops the command log and closes the project, so later tests start as before.</summary>
		public void Dispose()
		{
			CommandManager.Instance.DeleteSerializationFile();
			SclFileManager.Instance.Close();
		}

		/// <summary>
		/// Both properties read the singleton anew on each use, so after a Close or a load they
		/// return whatever is current.
		/// </summary>
		static ProjectFileManager Project { get { return ProjectFileManager.Instance; } }
		static SclSCL Scd { get { return SclFileManager.Instance.ScdRoot; } }
		/// <summary>
		/// Titles of the message boxes answered in the last Answering call, each followed by ';'.
		/// Tests pass it as the message of their asserts, so a failure shows which boxes appeared.
		/// </summary>
		static string Dialogs = string.Empty;

		/// <summary>Station.scd, Device.icd and Station.kpf (edited by the replacements) in a fresh folder; returns the .kpf.</summary>
		static string Files(params string[] replace)
		{
			// a project opened anew starts with a fresh project file manager, as after closing the last one
			SclFileManager.Instance.Close();
			string dir = TestStation.CopyToTemp("Station/Station.scd", "Station/Device.icd");
			string kpf = Path.Combine(dir, "Station.kpf");
			// Every <Path> element gets the temp folder prefixed with a trailing '/', so the paths
			// in the project file point into the copy and not into the test data folder.
			string text = File.ReadAllText(Path.Combine(TestStation.DataDir, "Station/Station.kpf")).Replace("<Path>", "<Path>" + dir + "/");
			// replace holds pattern/replacement pairs: index i is the pattern and i + 1 its
			// replacement. Singleline lets '.' cross line ends, so a pattern can span a whole
			// element. An odd count makes replace[i + 1] throw.
			for (int i = 0; i < replace.Length; i += 2)
				text = Regex.Replace(text, replace[i], replace[i + 1], RegexOptions.Singleline);
			File.WriteAllText(kpf, text);
			return kpf;
		}

		/// <summary>
		/// Matches the whole project entry of IED E2, lazily up to its first closing tag. Replacing
		/// it with "" deletes E2 from the project file.
		/// </summary>
		const string E2 = "<IED xmlns=\"\">\\s*<Name>E2</Name>.*?</IED>";

		/// <summary>The project analysed and its station SCD loaded.</summary>
		static string Open()
		{
			string kpf = Files();
			// Analysis comes first because the SCD path loaded next is taken from the analysed
			// IEC61850StationInfo.
			Assert.True(Project.AnalyzeProjectFile(kpf));
			Assert.True(SclFileManager.Instance.LoadScd(Project.IEC61850StationInfo.Path, false));
			// Emptied so that each test's Undo reaches only commands the test executed itself.
			CommandManager.Instance.ClearCurrentStacks();
			return kpf;
		}

		/// <summary>
		/// Linear search by name that returns null when no IED matches, which the removal tests
		/// assert on.
		/// </summary>
		static SclIED Ied(string name)
		{
			foreach (SclIED ied in Scd.IEDs)
				if (ied.name == name) return ied;
			return null;
		}

		/// <summary>
		/// Returns the Content of the first Private of the IED-id type, or null if there is none.
		/// </summary>
		static string IedIdPrivate(SclIED ied)
		{
			foreach (SclPrivate p in ied.Privates)
				if (p.type == "Siemens-IED-Id") return p.Content;
			return null;
		}

		static int Count(string text, string part)
		{
			// Splitting yields one piece more than the number of non-overlapping occurrences. For
			// example, "a<X b<X" split on "<X" gives "a", " b" and "", so the count is 2.
			return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
		}

		static bool Update(string kpf, bool progressBar)
		{
			UpdateStartup startup = new UpdateStartup();
			startup.ProjectFilePath = kpf;
			startup.WProgressBar = progressBar;
			startup.ExitApplicationOnInitialError = false;
			// Execute runs under Answering, so boxes raised during startup are answered and their
			// titles land in Dialogs.
			return Answering(startup.Execute);
		}

		/// <summary>Runs the job; each message box that opens is answered with its default button (titles in Dialogs).</summary>
		static bool Answering(Func<bool> job)
		{
			Dialogs = string.Empty;
			// The previous setting is saved and put back in finally, so a caller that had dialogs
			// off keeps that afterwards.
			bool dialog = MessageBox.Dialog;
			// Dialogs are switched on so boxes appear as MessageBoxForm windows that the timer can
			// find in OpenForms.
			MessageBox.Dialog = true;
			// A WinForms timer ticks on the UI thread and only while messages are pumped, as
			// inside a modal box the job shows. Every 200 ms it answers at most one box.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f is MessageBoxForm)
					{
						Dialogs += f.Text + ";";
						((Button)f.AcceptButton).PerformClick();
						// Stops after one box. Any box that opens next is handled on a later tick.
						return;
					}
			};
			timer.Start();
			try
			{
				return job();
			}
			finally
			{
				// Stopped in finally so that a job that throws leaves no timer clicking boxes in
				// later tests.
				timer.Stop();
				MessageBox.Dialog = dialog;
			}
		}

		[Fact]
		public void NewStartupCreatesProjectFileAndStation()
		{
			SclFileManager.Instance.Close();
			// CopyToTemp with no files gives an empty folder. The new SCD is expected beside the
			// project file with the same base name, New.kpf giving New.scd.
			string kpf = Path.Combine(TestStation.CopyToTemp(), "New.kpf");
			NewStartup startup = new NewStartup();
			startup.ProjectFilePath = kpf;
			Assert.True(startup.Execute());
			Assert.True(File.Exists(kpf));
			Assert.Contains("<SCL", File.ReadAllText(Path.ChangeExtension(kpf, ".scd")));
			Assert.NotNull(Scd.Header);
			Assert.NotNull(Scd.Communication);
			Assert.Single(Scd.Substations[0].VoltageLevels);
		}

		[Fact]
		public void ProjectFileAnalysisAndIedsAddedByTheUser()
		{
			// against the backup: E1 renamed, E2 deleted, E3 new
			string kpf = Files();
			// The copy with .kpb appended is the backup that analysis compares against to build
			// the new, deleted and renamed lists.
			File.Copy(kpf, kpf + ".kpb");
			// The second pattern takes E2's entry up to its import flag, renames it E3 with id 3,
			// and drops the matched ExplicitUserImport element, so E3 is not a user import.
			File.WriteAllText(kpf, Regex.Replace(File.ReadAllText(kpf).Replace("<Name>E1</Name>", "<Name>E1x</Name>"),
				"<Name>E2</Name>(.*?)<IedId>2</IedId>(.*?)<ExplicitUserImport>true</ExplicitUserImport>",
				"<Name>E3</Name>$1<IedId>3</IedId>$2", RegexOptions.Singleline));
			Assert.True(Project.AnalyzeProjectFile(kpf));
			Assert.Equal("E3", Project.NewIedNames[0]);
			Assert.Equal("E2", Project.DeletedIedNames[0]);
			Assert.Equal("E1", Project.GetOldNameOfRenamedIed("E1x"));

			// added by the user: flags and date set, ids of their own
			string icd = Path.Combine(Path.GetDirectoryName(kpf), "Device.icd");
			Assert.True(Project.AddIedToCurrentProject("E4", "E4", icd));
			Assert.True(Project.AddIedToCurrentProject("E5", "E5", icd));
			IedInfo e4 = Project.AllIedInfos["E4"];
			Assert.True(e4.ExplicitUserImport);
			Assert.Equal(File.GetLastWriteTime(icd), e4.Date);
			Assert.NotEqual(string.Empty, e4.IedId);
			Assert.NotEqual(e4.IedId, Project.AllIedInfos["E5"].IedId);
			Assert.True(Project.RemoveIedFromCurrentProject("E3"));
			Assert.True(Project.SaveProjectfile());
			// After saving and backing up, the backup equals the project file, so analysing again
			// finds nothing new or renamed, and the removed E3 has no entry left.
			Assert.True(Project.BackupProjectfile());
			Assert.True(Project.AnalyzeProjectFile(kpf));
			Assert.Empty(Project.NewIedNames);
			Assert.Empty(Project.RenamedIedNames);
			Assert.Null(Project.AllIedInfos["E3"]);
		}

		[Fact]
		public void RemoveIedDropsTypesNoLongerReferenced()
		{
			Open();
			RemoveIed cmd = new RemoveIed();
			Assert.True(cmd.Initialize(Ied("E1")));
			Assert.True(CommandManager.Instance.Execute(cmd));
			Assert.Null(Ied("E1"));
			// Only the types still referenced by the remaining IED are expected: one LNodeType and
			// one DOType, each read by its id attribute.
			Assert.Equal(new[] { "LLN0_T" }, Array.ConvertAll(Scd.DataTypeTemplates.LNodeTypes, t => t.get_Value(SclNameIdNet.id)));
			Assert.Equal(new[] { "INC_T" }, Array.ConvertAll(Scd.DataTypeTemplates.DOTypes, t => t.get_Value(SclNameIdNet.id)));
		}

		[Fact]
		public void RemoveIedStaysOffTheUndoStack()
		{
			Open();
			RemoveSclItem remove = new RemoveSclItem();
			Assert.True(remove.Initialize(Scd.Substations[0].VoltageLevels[0]));
			Assert.True(CommandManager.Instance.Execute(remove));
			RemoveIed cmd = new RemoveIed();
			Assert.True(cmd.Initialize(Ied("E1")));
			Assert.True(CommandManager.Instance.Execute(cmd));
			// the removal before it can still be undone
			Assert.True(CommandManager.Instance.Undo());
			// One voltage level again shows that the undo restored the earlier removal, not E1.
			Assert.Single(Scd.Substations[0].VoltageLevels);
		}

		[Fact]
		public void RemoveSclItemUndoRestoresAndRecursiveAndQuickRemove()
		{
			Open();
			RemoveSclItem remove = new RemoveSclItem();
			Assert.True(remove.Initialize(Scd.Communication.SubNetworks[0].ConnectedAPs[0]));
			Assert.True(CommandManager.Instance.Execute(remove));
			Assert.Equal(0, Scd.Communication.SubNetworks[0].ConnectedAPCount);
			Assert.True(CommandManager.Instance.Undo());
			// Undo must restore the link to E1's first access point, not only the ConnectedAP
			// element.
			Assert.Equal(Ied("E1").AccessPoints[0], Scd.Communication.SubNetworks[0].ConnectedAPs[0].RefAccessPoint);

			RecursiveRemoveSclItem recursive = new RecursiveRemoveSclItem();
			Assert.True(recursive.Initialize(Scd.Substations[0]));
			Assert.True(CommandManager.Instance.Execute(recursive));
			Assert.Empty(Scd.Substations);
			Assert.True(CommandManager.Instance.Undo());
			Assert.Single(Scd.Substations[0].VoltageLevels);

			QuickRemoveSclItem quick = new QuickRemoveSclItem();
			// Only the removal itself is checked here; no undo follows.
			Assert.True(quick.Initialize(Ied("E2")));
			Assert.True(CommandManager.Instance.Execute(quick));
			Assert.Null(Ied("E2"));
		}

		[Fact]
		public void ThreadedIcdImportAddsIedWithUniqueTypesAndOneProjectEntry()
		{
			string kpf = Open();
			string icd = Path.Combine(Path.GetDirectoryName(kpf), "Device.icd");
			// The job's second argument is null. Dialogs goes in as the assert message.
			Assert.True(Answering(() => new ThreadedIcdImport().Execute(icd, null)), Dialogs);

			// Index 2 expects the imported IED to follow the station's two IEDs.
			SclIED ied = Scd.IEDs[2];
			SclLN0 ln0 = ied.AccessPoints[0].Server.LDevices[0].LN0;
			// LLN0_T of the ICD differs from the station's: copied under a new id
			Assert.Equal("LLN0_T_1", ln0.get_Value(SclNameIdNet.lnType));
			Assert.Equal(2, ln0.RefLNodeType.DOs.Length);
			// The project list is converted to an array to count entries by name. Exactly one is
			// expected, so the import adds no duplicate entry.
			Assert.Single(Array.FindAll((IedInfo[])Project.AllIedInfos.ToArray(typeof(IedInfo)), i => i.Name == ied.name));
			Assert.True(Project.AllIedInfos[ied.name].ExplicitUserImport);
			// The id in the project entry must equal the id Private written into the IED.
			Assert.Equal(Project.AllIedInfos[ied.name].IedId, IedIdPrivate(ied));
			// connected to the single subnetwork
			Assert.Equal(2, Scd.Communication.SubNetworks[0].ConnectedAPCount);
			// the ICD's namespace prefix, as written
			Assert.Contains(" xmlns:ABC=\"http://abc\"", Scd.WriteToString(0, Siemens.Garlalin.XmlParserNET.FileFormatNet.Utf8, false));
		}

		[Fact]
		public void ThreadedSclSaverWritesHistorySortedScdAndProjectFile()
		{
			string kpf = Open();
			string scd = Project.IEC61850StationInfo.Path;
			AddSclItem add = new AddSclItem();
			// The added Substation ends up as the last child of the SCD until saving puts it in
			// schema order.
			Assert.True(add.Initialize(Scd, SclClassIdNet.Substation));
			Assert.True(CommandManager.Instance.Execute(add));

			Assert.True(Answering(() => new ThreadedSclSaver().Execute(scd, null, false)), Dialogs);
			string text = File.ReadAllText(scd);
			Assert.Contains("SCD-file saved to disk.", text);
			// the new Substation, last in the tree, is written in schema order
			Assert.Equal(2, Count(text, "<Substation"));
			Assert.True(text.LastIndexOf("<Substation") < text.IndexOf("<Communication"));
			Assert.Contains(">true</GracefullyShutdown>", File.ReadAllText(kpf));
			// .kpc is the same name the replay tests give the command log through
			// StartSerializing.
			Assert.True(File.Exists(scd + ".kpc"));
		}

		[Fact]
		public void UpdateStartupWithoutProgressBarBuildsNewStationFromProjectIeds()
		{
			// no backup: E3 (not imported by the user) is new, a new SCD is made and E3 imported into it
			string kpf = Files(E2, "", "<Name>E1</Name><HierName>E1</HierName>", "<Name>E3</Name><HierName>E3</HierName>",
				"<ExplicitUserImport>true</ExplicitUserImport>", "", "<GracefullyShutdown>true</GracefullyShutdown>", "");
			Assert.True(Update(kpf, false), Dialogs);

			Assert.Equal(1, Scd.IEDCount);
			Assert.Equal("1", IedIdPrivate(Ied("E3")));
			SclConnectedAP cap = Scd.Communication.SubNetworks[0].ConnectedAPs[0];
			Assert.Equal("E3", cap.iedName);
			// auto-addressing from the preset start address
			Assert.Equal("172.16.0.1", cap.Address.Ps[0].Content);
			string scd = Project.IEC61850StationInfo.Path;
			// Expected side files: a .bak of the SCD, the project backup .kpb, and a .kpd beside
			// the command log.
			Assert.True(File.Exists(Path.ChangeExtension(scd, ".bak")));
			Assert.True(File.Exists(kpf + ".kpb"));
			Assert.True(File.Exists(scd + ".kpc.kpd"));
			// False while the session stays open; the saver test expects true after a save.
			Assert.Contains(">false</GracefullyShutdown>", File.ReadAllText(kpf));
		}

		[Fact]
		public void UpdateStartupWithProgressBarUpdatesRenamesAndRemovesIeds()
		{
			// against the backup: E1 renamed to E1x with its ICD to import again, E2 deleted
			string kpf = Files();
			File.Copy(kpf, kpf + ".kpb");
			File.WriteAllText(kpf, Regex.Replace(File.ReadAllText(kpf), E2, "", RegexOptions.Singleline)
				.Replace("<Name>E1</Name>", "<Name>E1x</Name>").Replace("<NeedReimport>false", "<NeedReimport>true"));
			Assert.True(Update(kpf, true), Dialogs);
			Assert.Equal(1, Scd.IEDCount);
			Assert.Equal("MEAS", Ied("E1x").AccessPoints[0].Server.LDevices[0].inst);
			Assert.Equal("E1x", Scd.Communication.SubNetworks[0].ConnectedAPs[0].iedName);
			Assert.Equal("Station", Scd.Substations[0].name);
		}

		[Fact]
		public void UpdateStartupReplaysTheCommandLogAfterAnUncleanEnd()
		{
			string kpf = Open();
			string scd = Project.IEC61850StationInfo.Path;
			// From here every executed command and undo is written to the SCD path plus ".kpc",
			// the log that Update later replays.
			CommandManager.Instance.StartSerializing(SclFileManager.Instance, scd + ".kpc");
			AddSclItem add = new AddSclItem();
			Assert.True(add.Initialize(Scd.Substations[0], SclClassIdNet.VoltageLevel));
			Assert.True(CommandManager.Instance.Execute(add));
			RemoveSclItem remove = new RemoveSclItem();
			Assert.True(remove.Initialize(Scd.Communication.SubNetworks[0].ConnectedAPs[0]));
			Assert.True(CommandManager.Instance.Execute(remove));
			// The removal is undone, so the replay must end with E1's ConnectedAP still present
			// and two voltage levels.
			Assert.True(CommandManager.Instance.Undo());
			// Marking the end as unclean and copying the project as its own backup leaves no IED
			// changes, so the logged commands are all that Update restores.
			File.WriteAllText(kpf, File.ReadAllText(kpf).Replace(">true</Graceful", ">false</Graceful"));
			File.Copy(kpf, kpf + ".kpb");
			// Closing without saving leaves the SCD on disk without the logged changes. The counts
			// read from the file afterwards show that the replay wrote them.
			SclFileManager.Instance.Close();

			// "restore the changes?" - Yes (the default button)
			Assert.True(Update(kpf, false), Dialogs);
			Assert.Contains("Restore", Dialogs);
			string text = File.ReadAllText(scd);
			Assert.Equal(2, Count(text, "<VoltageLevel"));
			Assert.Contains("iedName=\"E1\"", text);
			Assert.Equal(2, Scd.Substations[0].VoltageLevels.Length);
		}

		[Fact]
		public void ReplayedIcdImportBuildsItsSubnetworkAsTheLoggedRunDid()
		{
			// a user import into a station without subnetwork adds one with a GOOSE application
			string kpf = Open();
			string scd = Project.IEC61850StationInfo.Path;
			QuickRemoveSclItem quick = new QuickRemoveSclItem();
			// Executed directly, not through the command manager, and before logging starts, so
			// this removal is not in the log and the import below finds no subnetwork.
			Assert.True(quick.Initialize(Scd.Communication.SubNetworks[0]) && quick.Execute());
			CommandManager.Instance.StartSerializing(SclFileManager.Instance, scd + ".kpc");
			ImportIcd import = new ImportIcd();
			Assert.True(import.Initialize(Path.Combine(Path.GetDirectoryName(kpf), "Device.icd"), "E3", true, true, false));
			Assert.True(CommandManager.Instance.Execute(import));
			File.WriteAllText(kpf, File.ReadAllText(kpf).Replace(">true</Graceful", ">false</Graceful"));
			File.Copy(kpf, kpf + ".kpb");
			SclFileManager.Instance.Close();

			Assert.True(Update(kpf, false), Dialogs);
			string text = File.ReadAllText(scd);
			// Exactly one subnetwork after the replay means the replayed import built it again, as
			// the logged run did.
			Assert.Equal(1, Count(text, "<SubNetwork"));
			Assert.Contains("Siemens-Application", text);
		}
	}
}
