/*
 * Prepares the station that the editing tests share: Load copies the project file and an ICD into
 * a new temp folder, fills in the folder path, lets the project manager analyse the project, and
 * then loads Editing/Station.scd as the station with empty command stacks. Xml gives a snapshot
 * for comparison, Child finds a child by class and instance index, and UndoRedo checks a full
 * undo, redo and undo cycle against such snapshots.
 */
using System.IO;
using IEC61850.Tests.Logic;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Garlalin.SclNET;
using Siemens.Garlalin.XmlParserNET;
using Xunit;

namespace IEC61850.Tests.Editing
{
	/// <summary>Editing/Station.scd loaded as the station; Editing/Update.kpf (in the given state) analysed as its project.</summary>
	static class EditingStation
	{
		/// <summary>
		/// Folder of the most recent Load; each call replaces it with a new temp folder.
		/// </summary>
		public static string Dir;

		public static SclSCL Load(string needReimport = "false")
		{
			Dir = TestStation.CopyToTemp("Editing/Update.kpf", "Editing/E2.icd");
			string kpf = Path.Combine(Dir, "Update.kpf");
			// "DIR" in the copied project file becomes the temp folder. The .kpb copy always gets
			// "false" for NEED, while the .kpf gets needReimport.
			string text = File.ReadAllText(kpf).Replace("DIR", Dir);
			File.WriteAllText(kpf + ".kpb", text.Replace("NEED", "false"));
			File.WriteAllText(kpf, text.Replace("NEED", needReimport));
			// The project is analysed before the SCD is loaded, so commands such as CreateHeader
			// can read their values from it.
			Assert.True(ProjectFileManager.Instance.AnalyzeProjectFile(kpf));
			return TestStation.Load("Editing/Station.scd");
		}

		public static string Xml(SclContainer scl)
		{
			// With false the XML is written on one line, so two snapshots compare as plain
			// strings.
			return scl.WriteToString(0, FileFormatNet.Utf8, false);
		}

		public static SclContainer Child(SclContainer parent, SclClassIdNet classId, int index)
		{
			// The as-cast gives null where there is no such child, which tests use to show that an
			// item was moved away.
			return parent.get_ChildByInstanceIndex(classId, index) as SclContainer;
		}

		/// <summary>Undo gives the SCL as before, Redo as after the command, Undo again as before.</summary>
		public static void UndoRedo(SclSCL scl, string before)
		{
			// The command to check must be the last one executed. The final Undo leaves the SCL as
			// it was before, with the command on the redo stack.
			string after = Xml(scl);
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal(before, Xml(scl));
			Assert.True(CommandManager.Instance.Redo());
			Assert.Equal(after, Xml(scl));
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal(before, Xml(scl));
		}
	}
}
