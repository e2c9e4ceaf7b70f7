/*
 * Parses the command line of a batch run that exports or imports an SCD file against a project
 * file, runs the chosen startup strategy, and maps the outcome to a process exit code. Main builds
 * a Batch, whose constructor parses the arguments into CommandLine, then calls Run. Run checks the
 * arguments, sets the culture, loads the project file and hands an export or import strategy to
 * SclFileManager. Every status line goes through WriteLine, which echoes it to the console and
 * trace and groups the relevant lines into one reporter section per Batch instance.
 */
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850SharedReporterPage;
using Siemens.EVDAVIO;
using System;
using System.Collections;
using System.Globalization;
using System.Threading;

namespace Siemens.Fenbelia.IEC61850Bat
{
	public class Batch
	{
		#region constants
		static readonly TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Bat", "Alle Ausgaben des Batchprozessors");
		/// <summary>
		/// Any line containing "------", including this one, is only echoed by WriteLine and never
		/// reaches the reporter page.
		/// </summary>
		private const string Line = "----------------------------------------------------------------------------";
		#endregion constants
		#region static
		/// <summary>
		/// Waits for Enter unless -silent was given. On failure it tests the error flags from
		/// highest code down, so when several flags are set the first match wins:
		/// StationNotUpToDate together with Unknown3rdPartyDevices gives 4.
		/// </summary>
		public static int Main()
		{
			TraceFileManager.InitTraceFile();
			Batch batch = new Batch();
			MessageBox.Dialog = true;
			MessageBox.Report = false;

			bool b_success = batch.Run();

			// Both of these lines contain "------", so they appear on the console and in the trace
			// but not in the reporter section.
			batch.WriteLine(Line, FenbeliaMessageType.Normal);
			batch.WriteLine("------>Bitte drücken sie return/enter", FenbeliaMessageType.Normal);
			if (!batch.CmdLine.Silent)
				Console.ReadLine();

			// An invalid command line, or a valid one with only -teststrategy, makes Run return
			// false while StartupErr is still Success, so no flag matches and the code falls
			// through to return 1.
			if (b_success)
			{
				batch.ConsoleTrace("Return code: 0 = SCD-File can be imported/exported. All Devices known in FENBELIA", "Return code");
				return 0;
			}

			  // station not up to date
			if ((batch.StartupErr & StartupError.StationNotUpToDate) == StartupError.StationNotUpToDate)
			{
				batch.ConsoleTrace("Return code: 4 = Station is not up to date, Syskon must be started before Ex/Import", "Return code");
				return 4;
			}

			  // unknown GARLALIN devices in scd file
			if ((batch.StartupErr & StartupError.UnknownGARLALINDevices) == StartupError.UnknownGARLALINDevices)
			{
				batch.ConsoleTrace("Return code: 3 = Devices unknown in the FENBELIA Project found in the SCD-File, including GARLALIN devices.", "Return code");
				return 3;
			}

			 // unknown 3rd party devices in scd file
			if ((batch.StartupErr & StartupError.Unknown3rdPartyDevices) == StartupError.Unknown3rdPartyDevices)
			{
				batch.ConsoleTrace("Return code: 2 = Devices unknown in the FENBELIA Project found in the SCD-File. No GARLALIN devices affected.", "Return code");
				return 2;
			}

			// other errors
			batch.ConsoleTrace("Return code: 1 = SCD File may not be imported. Devices from the FENBELIA Project missing", "Return code");
			return 1;
		}
		#endregion static
		#region instance
		#region constructor
		/// <summary>
		/// _cmdLine is already built by its field initializer before this body runs. The bool
		/// result is discarded; callers read CmdLine.Valid instead.
		/// </summary>
		public Batch()
		{
			_cmdLine.AnalyzeCommandLine();
		}
		#endregion constructor
		#region properties

		public CommandLine CmdLine
		{
			get { return _cmdLine; }
		}

		private StartupError StartupErr
		{
			get { return _startupErr; }
			set { _startupErr = value; }
		}
		#endregion properties

		#region methods
		/// <summary>
		/// Returns false without calling SclFileManager.Startup when the arguments are invalid, the
		/// project file cannot be analyzed, or no import or export mode is set.
		/// </summary>
		public bool Run()
		{
			if (!CmdLine.Valid)
			{
				this.VerboseInit();
				return false;
			}

			// The culture is set before VerboseInit and the first message lookup, so that all
			// later texts from MessageBox.GetText can follow the chosen language.
			if (CmdLine.Language != string.Empty)
			{
				// Set the current UI culture based on the command line parameters
				Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(CmdLine.Language, false);
				Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(CmdLine.Language, false);
				MessageBox.CultureInfo = CmdLine.Language;
			}

			VerboseInit();
			WriteLine(MessageBox.GetText("Batch.Init"), FenbeliaMessageType.Normal);

			if (! SclFileManager.Instance.ProjectFile.AnalyzeProjectFile(CmdLine.ProjectFilePath))
			{
				WriteLine(MessageBox.GetText("Batch.FehlerProjektdatei"), FenbeliaMessageType.Error);
				// In silent mode the section opened by the first WriteLine is not closed here.
				if (!CmdLine.Silent)
					SharedReporterPage.EndSection(string.Empty, FenbeliaMessageType.Error);
				return false;
			}
			StartupStrategy startupMode = null;
			// Export is tested first, then import, then import without check, so -scdexport wins
			// when several mode flags are given.
			if (CmdLine.ScdExport)
			{
				startupMode = new ExportStartup();
				((ExportStartup)startupMode).ExportSCD = CmdLine.ScdPath;
			}
			else if (CmdLine.ScdImport)
			{
				startupMode = new ImportStartup();
				((ImportStartup)startupMode).ImportSCD = CmdLine.ScdPath;
			}
			else if (CmdLine.ScdImportNoCheck)
			{
				startupMode = new ImportStartup();
				((ImportStartup)startupMode).NoCheck = true;
				((ImportStartup)startupMode).ImportSCD = CmdLine.ScdPath;
			}
			else 
			{
				WriteLine(MessageBox.GetText("Batch.ModusNichtImp"), FenbeliaMessageType.Warning);
				if (!CmdLine.Silent)
					SharedReporterPage.EndSection(string.Empty, FenbeliaMessageType.Warning);
				return false;
			}

			// With -teststrategy and no mode flag, the command line is valid but the else branch
			// above returns before this call.
			bool success = SclFileManager.Instance.Startup(startupMode);

			// ErrorFlags are copied only on failure, so StartupErr stays Success after success and Main
			// reads it only when Run returned false.
			if (!success)
				StartupErr = startupMode.ErrorFlags;

			return success;
		}

		public void WriteLine(string line, FenbeliaMessageType type)
		{
			WriteLine(line, type, false);
		}

		/// <summary>
		/// Only the first relevant line per instance opens a section. If isLast is true on that
		/// first line, the section is opened, not closed.
		/// </summary>
		public void WriteLine(string line, FenbeliaMessageType type, Boolean isLast)
		{
			ConsoleTrace(line, "Batchprocessor says: ");

			// Filters out separator lines, such as the Line constant, so they only go to the
			// console and trace.
			if (line.IndexOf("------") < 0) // nur relevante Zeilen schreiben
			{
				if (m_IsFirstLine == true)  // in dieser Instanz noch keine Zeile geschrieben ?
				{
					SharedReporterPage.BeginSection(line); // neue Sektion anlegen
					m_IsFirstLine = false;         // ab jetzt immer nur eine Zeile anhängen
				}
				else
				{
					if (isLast)
					{
						SharedReporterPage.EndSection(line, type); // Sektion abschließen
					}
					else
					{
						SharedReporterPage.AddMessage(line, 0, type); // Zeile anhängen
					}
				}
			}
		}

		/// <summary>
		/// For an invalid command line it prints the usage and closes the reporter section through
		/// the final isLast call. Otherwise it prints the mode, project path and SCD path.
		/// </summary>
		private void VerboseInit()
		{
			if (!CmdLine.Valid)
			{
				WriteLine(MessageBox.GetText("Batch.Modus"), FenbeliaMessageType.Normal);
				WriteLine(Line, FenbeliaMessageType.Normal);
				WriteLine(MessageBox.GetText("Batch.ArgumenteFalsch"), FenbeliaMessageType.Error);
				WriteLine(MessageBox.GetText("Batch.Verwendung1"), FenbeliaMessageType.Normal);
				WriteLine(MessageBox.GetText("Batch.Verwendung2"), FenbeliaMessageType.Normal);
				WriteLine(Line, FenbeliaMessageType.Normal);
				WriteLine(MessageBox.GetText("Batch.KeineAktion"), FenbeliaMessageType.Error, true);
			}
			else
			{
				string temp = MessageBox.GetText("Batch.Modus");

				// The no-check import adds no mode text, so its header shows only the base text.
				if (CmdLine.ScdExport)
					temp += MessageBox.GetText("Batch.AktiverModus1");

				if (CmdLine.ScdImport)
					temp += MessageBox.GetText("Batch.AktiverModus2");

				WriteLine(temp, FenbeliaMessageType.Normal);
				WriteLine(Line, FenbeliaMessageType.Normal);

				temp = MessageBox.GetText("Batch.ProjDatei");
				WriteLine(temp + CmdLine.ProjectFilePath, FenbeliaMessageType.Normal);

				temp = MessageBox.GetText("Batch.SCDDatei");
				WriteLine(temp + CmdLine.ScdPath, FenbeliaMessageType.Normal);
				WriteLine(Line, FenbeliaMessageType.Normal);
			}
		}
		#endregion methods
		#region variables

		/// <summary>
		/// Created at field initialization so the constructor can parse into it straight away.
		/// </summary>
		private CommandLine _cmdLine = new CommandLine();
		private StartupError _startupErr = StartupError.Success;

		// merker fur wegschreiben einer neuen section
		private bool m_IsFirstLine = true;
		#endregion variables

		/// <summary>
		/// Trace output depends only on the switch's Info level, not on -silent, so a silent run
		/// can still be traced.
		/// </summary>
		private void ConsoleTrace(string message, string category)
		{
			// If we're not in silent mode, writing things to the console is not harmful:
			if (!CmdLine.Silent)
				Console.WriteLine(message);

			Trace.WriteLineIf(s_traceSwitch.TraceInfo, message, category);
		}

		#endregion instance
	}

	/// <summary>
	/// Holds the flags and paths taken from the process arguments. Its getters are only meaningful
	/// after AnalyzeCommandLine has run.
	/// </summary>
	public class CommandLine
	{
		#region constants
		static readonly TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Bat", "Alle Ausgaben des Batchprozessors");
		#endregion constants

		#region variables
		private bool m_silent = false;
		private bool m_testStrategy = false;
		private string m_projectFilePath = null;
		private string m_ScdPath = null;
		private bool m_ScdImport = false;
		private bool m_ScdExport = false;
		private bool m_valid = false;
		private bool m_ScdImportNoCheck = false;
		private string m_language = string.Empty;
		#endregion variables

		#region constructor
		public CommandLine()
		{
		}
		#endregion constructor
		#region properties
		public bool Silent
		{
			get { return m_silent; }
		}

		public bool TestStrategy
		{
			get { return m_testStrategy; }
		}

		public string ProjectFilePath
		{
			get { return m_projectFilePath; }
		}

		public string ScdPath
		{
			get { return m_ScdPath; }
		}

		public bool ScdImport
		{
			get { return m_ScdImport; }
		}

		public bool ScdExport
		{
			get { return m_ScdExport; }
		}

		public bool Valid
		{
			get { return m_valid; }
		}

		public bool ScdImportNoCheck
		{
			get { return m_ScdImportNoCheck; }
		}
		 

		public string Language
		{
			get { return m_language; }
			set { m_language = value; }
		}
		#endregion properties
		#region methods
		/// <summary>
		/// Sets Valid only when the argument count after flag removal fits the mode. For example,
		/// "prog -scdimport a.prj b.scd -silent" leaves 3 entries, so a.prj becomes the project
		/// path and b.scd the SCD path.
		/// </summary>
		public bool AnalyzeCommandLine()
		{
			// Element 0 is the program itself, which is why the counts below include it.
			ArrayList args = new ArrayList(Environment.GetCommandLineArgs());
			ArrayList argsToBeRemoved = new ArrayList();

			foreach (string arg in args)
			{
				// The flags are compared case-insensitively through ToLower, and each flag is
				// tested on its own, so one run can set several of them.
				if (arg.ToLower() == "-scdimportnocheck")
				{
					m_ScdImportNoCheck = true;
					argsToBeRemoved.Add(arg);
				}
				if (arg.ToLower() == "-scdimport")
				{
					m_ScdImport = true;
					argsToBeRemoved.Add(arg);
				}
				if (arg.ToLower() == "-scdexport")
				{
					m_ScdExport = true;
					argsToBeRemoved.Add(arg);
				}
				if (arg.ToLower() == "-silent")
				{
					m_silent = true;
					argsToBeRemoved.Add(arg);
				}
				if (arg.ToLower() == "-teststrategy")
				{
					m_testStrategy = true;
					argsToBeRemoved.Add(arg);
				}
				// The "/L:" prefix must match in upper case. Group 1 keeps only the first two
				// dash-separated parts: "/L:zh-Hans-CN" gives "zh-Hans".
				System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(arg, @"^/L:([a-zA-Z]*-[a-zA-Z]*)(-[a-zA-Z]*)*$",
					System.Text.RegularExpressions.RegexOptions.Multiline); 
				// Regex.Match never returns null; a failed match is Match.Empty, whose Groups.Count
				// is 1, so this test passes only for an argument that matches, and Groups[1] then
				// holds a language such as "de-DE".
				if (match != null && match.Groups.Count > 1)
				{
					// Argument hat richtiges Format im Stil /L:de-DE
					m_language = match.Groups[1].Value;
					argsToBeRemoved.Add(arg);
				}
			}

			// Removal happens after the loop because an ArrayList may not be changed while foreach
			// enumerates it; every occurrence was queued, so a flag given twice is removed twice.
			foreach (string arg in argsToBeRemoved)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, arg, "CommandLine"); 
				args.Remove(arg);
			}
			argsToBeRemoved.Clear();


			if (ScdImport || ScdExport || ScdImportNoCheck)
			{
				
				// number of arguments required (program, projectfile, scdfilename)
				if (args.Count != 3)
				{
					Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültige Anzahl von Kommandozeilenparametern", "CommandLine.AnalyzeCommandLine");
					return false;
				}
				
				// After removal, the positional arguments keep their original relative order
				// whatever the position of the flags.
				m_projectFilePath = (string)args[1];
				m_ScdPath = (string)args[2];
			}
			else if (TestStrategy)
			{
				// number of arguments required (program, projectfile)
				if (args.Count != 2)
				{
					Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültige Anzahl von Kommandozeilenparametern", "CommandLine.AnalyzeCommandLine");
					return false;
				}
				// In test-strategy mode only the project path is read, and ScdPath stays null.
				m_projectFilePath = (string)args[1];	
			}
			else
			{
				// This branch is taken when no mode flag and no -teststrategy flag is present,
				// whatever the argument count.
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültige Anzahl von Kommandozeilenparametern", "CommandLine.AnalyzeCommandLine");
				return false;
			}

			// Reached only when a mode was found and the argument count fitted it, so a true Valid
			// means ProjectFilePath is set.
			m_valid = true;

			return true;
		}
		#endregion methods
	}

}
