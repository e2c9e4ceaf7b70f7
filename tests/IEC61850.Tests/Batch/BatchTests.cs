/*
 * Runs the batch executable as a child process on a temp copy of examples/batch, then checks its
 * exit code and the files it leaves. The exit codes checked are 0 for success; 1 for a bad command
 * line, a failed validation or a project IED missing from the SCD; 3 or 2 for an unknown IED,
 * depending on its manufacturer; and 4 for a project that is not up to date. The constructor makes
 * the copy and Dispose deletes it, and Run gathers the program's stdout and stderr into m_output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Xunit;

namespace IEC61850.Tests.Batch
{
	// Runs the batch program as its own process (it reads its arguments from the command line and
	// keeps its state in singletons) on a copy of examples/batch, so these tests also prove the README example.
	// The import needs the registry values of the XMLValidator stand-in (stubs/XMLValidator/register.sh).
	public class BatchTests : IDisposable
	{
		/// <summary>
		/// A new random folder per instance. xUnit creates one instance per test, so each test
		/// starts from a fresh copy.
		/// </summary>
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "batch" + Guid.NewGuid().ToString("N"));

		public BatchTests()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test binaries to the folder holding IEC61850.sln. If no such
			// folder exists, GetDirectoryName eventually returns null and Path.Combine throws.
			while (!File.Exists(Path.Combine(dir, "IEC61850.sln")))
				dir = Path.GetDirectoryName(dir);
			Directory.CreateDirectory(m_dir);
			// Only the files at the top of examples/batch are copied; subfolders are not.
			foreach (string file in Directory.GetFiles(Path.Combine(dir, "examples", "batch")))
				File.Copy(file, Path.Combine(m_dir, Path.GetFileName(file)));
		}

		public void Dispose()
		{
			// the validator's errors file may leave names that Mono can't remove
			try { Directory.Delete(m_dir, true); } catch (IOException) { }
		}

		private string PathOf(string name) { return Path.Combine(m_dir, name); }
		private string Read(string name) { return File.ReadAllText(PathOf(name)); }
		private void Write(string name, string text) { File.WriteAllText(PathOf(name), text); }

		/// <summary>Starts the program in the copied folder; stdin stays open unless closeInput is set.</summary>
		private int Run(string args, bool closeInput = false)
		{
			// The batch program is expected next to the test assembly.
			ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Siemens.Fenbelia.IEC61850Bat.exe"), args);
			start.UseShellExecute = false;
			start.WorkingDirectory = m_dir;
			// stdin is redirected so a test controls whether the program's final wait for Enter
			// can end. closeInput closes it at once, so the program sees end of input.
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process process = Process.Start(start))
			{
				// stdout and stderr both append to m_output from asynchronous callbacks. A null
				// Data marks the end of a stream and is skipped.
				process.OutputDataReceived += delegate (object sender, DataReceivedEventArgs e) { if (e.Data != null) m_output += e.Data + "\n"; };
				process.BeginOutputReadLine();
				process.ErrorDataReceived += delegate (object sender, DataReceivedEventArgs e) { if (e.Data != null) m_output += e.Data + "\n"; };
				process.BeginErrorReadLine();
				if (closeInput)
					process.StandardInput.Close();
				// After 120 seconds the process is killed and the test fails with its arguments.
				if (!process.WaitForExit(120000))
				{
					process.Kill();
					Assert.Fail("the program did not end: " + args);
				}
				// The second WaitForExit, without a timeout, also waits until the asynchronous
				// output handlers have finished, so m_output is complete before the exit code is
				// read.
				process.WaitForExit();
				return process.ExitCode;
			}
		}
		/// <summary>
		/// Accumulates across every Run within one test instance.
		/// </summary>
		private string m_output = string.Empty;

		private string ScdWithThirdIed(string manufacturer)
		{
			// Adds a third IED element, with only name, manufacturer and type, just before
			// DataTypeTemplates.
			return Read("import.scd").Replace("<DataTypeTemplates>", "<IED name=\"IED3\" manufacturer=\"" + manufacturer + "\" type=\"Type3\"/>\n\t<DataTypeTemplates>");
		}

		private void AssertRegistryFilled()
		{
			// The registry path is joined to the file name by plain concatenation, so this check
			// only passes when the path ends with a separator.
			Assert.True(File.Exists(FenbeliaRegReader.Instance.XMLValidatorPath + "XMLValidator.exe"), "registry not filled: run stubs/XMLValidator/register.sh");
		}

		[Fact]
		public void Export_CopiesTheStationScd()
		{
			// -silent: the program must end without the final Enter (stdin stays open)
			Assert.Equal(0, Run("-scdexport station.kpf out.scd -silent"));
			Assert.Equal(File.ReadAllBytes(PathOf("station.scd")), File.ReadAllBytes(PathOf("out.scd")));
		}

		[Fact]
		public void Export_ProjectNotUpToDate_Exit4()
		{
			// without a .kpb an IED not marked ExplicitUserImport counts as new
			Write("station.kpf", Read("station.kpf").Replace("<ExplicitUserImport>true", "<ExplicitUserImport>false"));
			// Exit 4 is returned before anything is exported.
			Assert.Equal(4, Run("-scdexport station.kpf out.scd -silent"));
			Assert.False(File.Exists(PathOf("out.scd")));
		}

		[Fact]
		public void ImportWithCheck_CopiesScdBacksUpAndWritesIpAddresses()
		{
			AssertRegistryFilled();
			string kpf = Read("station.kpf");
			string station = Read("station.scd");
			Assert.Equal(0, Run("-scdimport station.kpf import.scd -silent"));
			// The import replaces station.scd with the imported file. It saves the old project as
			// station.kpf.kpb and the old SCD as station.bak, writes IED1's IP address into the
			// project and marks IED2 as needing an update.
			Assert.Equal(Read("import.scd"), Read("station.scd"));
			Assert.Equal(kpf, Read("station.kpf.kpb"));
			Assert.Equal(station, Read("station.bak"));
			XmlDocument project = new XmlDocument();
			project.Load(PathOf("station.kpf"));
			Assert.Equal("192.168.1.21", project.SelectSingleNode("/*/IED[Name='IED1']/IPInfo/IPAddress").InnerText);
			Assert.Equal("true", project.SelectSingleNode("/*/IED[Name='IED2']/NeedUpdate").InnerText);
		}

		/// <summary>
		/// The manufacturer of the added IED decides between exit 3 and exit 2. In both cases
		/// station.scd stays unchanged.
		/// </summary>
		[Theory]
		[InlineData("SIEMENS", 3)]
		[InlineData("OtherVendor", 2)]
		public void ImportWithCheck_UnknownDeviceInScd_LeavesStation(string manufacturer, int exitCode)
		{
			AssertRegistryFilled();
			string station = Read("station.scd");
			Write("import.scd", ScdWithThirdIed(manufacturer));
			Assert.Equal(exitCode, Run("-scdimport station.kpf import.scd -silent"));
			Assert.Equal(station, Read("station.scd"));
		}

		[Fact]
		public void ImportWithCheck_ProjectDeviceMissingInScd_Exit1()
		{
			AssertRegistryFilled();
			// Renames IED2 both in its IED element and in every iedName reference, so the SCD
			// keeps consistent references but no longer contains the project's IED2.
			Write("import.scd", Read("import.scd").Replace("name=\"IED2\"", "name=\"IED9\"").Replace("iedName=\"IED2\"", "iedName=\"IED9\""));
			Assert.Equal(1, Run("-scdimport station.kpf import.scd -silent"));
		}

		[Fact]
		public void ImportWithCheck_ProjectNotUpToDate_Exit4()
		{
			Write("station.kpf", Read("station.kpf").Replace("<ExplicitUserImport>true", "<ExplicitUserImport>false"));
			Assert.Equal(4, Run("-scdimport station.kpf import.scd -silent"));
			// The up-to-date check fails before any backup is written.
			Assert.False(File.Exists(PathOf("station.kpf.kpb")));
		}

		[Fact]
		public void Import_ScdFailsValidation_Exit1()
		{
			AssertRegistryFilled();
			string station = Read("station.scd");
			// Dropping the Header id makes the file fail schema validation. Even with the nocheck
			// option the validation still runs, and the station is left unchanged.
			Write("import.scd", Read("import.scd").Replace("<Header id=\"Station1\"", "<Header"));
			Assert.Equal(1, Run("-scdimportnocheck station.kpf import.scd -silent"));
			Assert.Equal(station, Read("station.scd"));
		}

		[Fact]
		public void ImportNoCheck_TakesUnknownDevicesWithoutBackups()
		{
			AssertRegistryFilled();
			Write("import.scd", ScdWithThirdIed("SIEMENS"));
			// Without the check, the unknown IED is accepted and neither backup is made.
			Assert.Equal(0, Run("-scdimportnocheck station.kpf import.scd -silent"));
			Assert.Equal(Read("import.scd"), Read("station.scd"));
			Assert.False(File.Exists(PathOf("station.kpf.kpb")));
			Assert.False(File.Exists(PathOf("station.bak")));
		}

		[Fact]
		public void InvalidCommandLine_PrintsUsage_Exit1()
		{
			// "/L:de" has no region, so it stays an argument and the count is wrong
			Assert.Equal(1, Run("-scdexport station.kpf out.scd /L:de", true));
			// The usage text is looked up through its message key, so the assert holds in the
			// current UI language.
			Assert.Contains(Siemens.Fenbelia.IEC61850Msg.MessageBox.GetText("Batch.Verwendung1"), m_output);
			Assert.False(File.Exists(PathOf("out.scd")));
		}

		[Fact]
		public void Language_IsTakenFromTheCommandLine()
		{
			// Without -silent the program waits for Enter, so stdin is closed to let it end.
			Assert.Equal(0, Run("/L:de-DE -scdexport station.kpf out.scd", true));
			Assert.True(File.Exists(PathOf("out.scd")));
		}
	}
}
