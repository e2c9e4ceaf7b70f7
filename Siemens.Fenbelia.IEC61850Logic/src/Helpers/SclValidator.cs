/*
 * Checks SCL, SCD and ICD files against XML schemas by running an external validator executable
 * and reading its error file. The three public entry points each pick a schema path and all go
 * through ValidateFile. Each schema path is built once at type initialization from the registry
 * schema folder plus a preset-relative path. Results live in static state shared by every caller:
 * an error flag, LastErrorMessages and ValidationErrs, each cleared when the next validation
 * starts.
 */
using System;
using System.Xml.Schema;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.EVDAVIO;
using System.Collections.Specialized;
using TraceSwitch = Siemens.EVDAVIO.TraceSwitch;
using Trace = Siemens.EVDAVIO.Trace;

namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
  public sealed class SclValidator
  {
    private static TraceSwitch s_TraceSwitch_ValidationTimes = new TraceSwitch("FENBELIA_IEC61850TraceSwitch_SclValidation", "Shows SclSchema validation Times when active");
    private static TraceSwitch s_TraceSwitch_Validation = new TraceSwitch("FENBELIA_IEC61850TraceSwitch_SclValidationTimes", "Shows SclSchema validation Infos when active");

    /// <summary>
    /// Public and writable, so a caller can swap a schema path; otherwise the value stays as
    /// computed when the class is first used.
    /// </summary>
    public static string SclSchemaPath = FenbeliaRegReader.Instance.XMLSchemaPath + ConfPresetManager.Instance.Preset.ValidationPreset.RelativeSCLSchemaPath;

    public static string ScdSchemaPath = FenbeliaRegReader.Instance.XMLSchemaPath + ConfPresetManager.Instance.Preset.ValidationPreset.RelativeSCDSchemaPath;

    public static string IcdSchemaPath = FenbeliaRegReader.Instance.XMLSchemaPath + ConfPresetManager.Instance.Preset.ValidationPreset.RelativeICDSchemaPath;

    public const string ValidatorExeName = "XMLValidator.exe";

    public const string ValidatorOutPutFileName = "ValidationErrors.txt";

    private static bool s_ValidationErrorOccured = false;

    public static bool ValidationErrorOcuured {
      get {
        return s_ValidationErrorOccured;
      }
    }

    private static StringCollection s_lastErrorMessages = new System.Collections.Specialized.StringCollection();

    public static StringCollection LastErrorMessages {
      get {
        return s_lastErrorMessages;
      }
    }

    private static bool s_stopAfterFirstError = true;
    public static bool StopAfterFirstError {
      get { return s_stopAfterFirstError; }
      set { s_stopAfterFirstError = value; }
    }

    private SclValidator() {}

    /// <summary>
    /// Validates the file against scdSchema.
    /// </summary>
    public static bool IsValidScd(string path) {
      return ValidateFile(path, ScdSchemaPath);
    }

    /// <summary>
    /// Validates the file against ICD Schema.
    /// </summary>
    public static bool IsValidIcd(string path) {
      return ValidateFile(path, IcdSchemaPath);
    }

    /// <summary>
    /// Validates the file against SCL Schema.
    /// </summary>
    public static bool IsValidScl(string path) {
      return ValidateFile(path, SclSchemaPath);
    }
    
    private static bool ValidateFile(string path, string schema) {
      s_lastErrorMessages.Clear();
      s_validationErrs.Clear();
      // This header line is added before the run, so it is present whatever the outcome; the
      // general catch below replaces it with the exception text.
      s_lastErrorMessages.Add("\r\nDie Datei: " + path + " ist ungültig." + "\r\n" + "\r\nDetails siehe ValidationErrors.txt" + "\r\n");

      s_ValidationErrorOccured = false;
      Trace.WriteLineIf(s_TraceSwitch_Validation.TraceInfo, "Validating file: " + path + " against schema: " + schema, "SclValidator.Validate");

      DateTime start = DateTime.Now;
      // init output path
      string validatorOutPath = "C:\\Temp";
      string stationInfoPath = String.Empty;
      if (ProjectFileManager.Instance.IEC61850StationInfo != null) {
        stationInfoPath = ProjectFileManager.Instance.IEC61850StationInfo.Path;
      }

      // remove the filename from path
      stationInfoPath = stationInfoPath.Substring(0, stationInfoPath.LastIndexOf("\\") + 1);
      if (stationInfoPath.Length != 0) {
        validatorOutPath = stationInfoPath;
      }

      if (!Directory.Exists(validatorOutPath)) {
        Directory.CreateDirectory(validatorOutPath);
      }

      validatorOutPath = validatorOutPath + "\\" + ValidatorOutPutFileName;

      // get tread culture
      CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentUICulture;

      Process validatorProcess = new Process();

      // start the child process directly, without the shell.
      validatorProcess.StartInfo.UseShellExecute = false;

      // set the path and executable name
      validatorProcess.StartInfo.FileName = FenbeliaRegReader.Instance.XMLValidatorPath + ValidatorExeName;

      // dont show the console window of validator
      validatorProcess.StartInfo.CreateNoWindow = true;

      // set the arguments
      validatorProcess.StartInfo.Arguments = "-v=always -n -s -f -x=\"" + schema + "\" -e=\"" + validatorOutPath + 
        "\" -l=" + culture.Name + " \"" + path + "\"";

      // The arguments pass the schema, the error file path, the UI culture name after -l and the
      // file to check; the exit code alone decides the result.
      int exitCode;
      try {
        validatorProcess.Start();
        // Blocks until the validator ends; an exit code of 1 or more counts as invalid, 0 as
        // valid.
        validatorProcess.WaitForExit();
        exitCode = validatorProcess.ExitCode;
        s_ValidationErrorOccured = (exitCode >= 1);
      }
      catch (ObjectDisposedException) {
        // Returns the error flag's current value, reading the error file first when the flag is
        // set.
        if (s_ValidationErrorOccured) {
          // AI1A42521: Errorhandling der frueheren Validierung auslesen,
          // zB bei Fremdgeraetedateien
          ParseValidationErrFile(validatorOutPath);
        }

        return !s_ValidationErrorOccured;
      }
      catch (Exception e) {
        // Covers a failed start such as a missing executable: the messages become the exception
        // text plus the executable path, and the result is false.
        s_lastErrorMessages.Clear();
        s_lastErrorMessages.Add(e.Message + ":\r\n" + validatorProcess.StartInfo.FileName + "\r\n");
        return false;
      }

      if (s_ValidationErrorOccured) {
        // Reads the error file only when the validator reported errors, filling ValidationErrs.
        ParseValidationErrFile(validatorOutPath);
      }

      return !s_ValidationErrorOccured;
    }

    /// <summary>
    /// Matches the XmlSchema ValidationEventHandler signature; each call traces severity and
    /// message, appends the message to LastErrorMessages and sets the error flag, so messages from
    /// several events pile up until the next ValidateFile clears them.
    /// </summary>
    public static void ValidationHandler(object sender, System.Xml.Schema.ValidationEventArgs args) {
      Trace.WriteLineIf(s_TraceSwitch_Validation.TraceInfo, "***Validation error");

      Trace.WriteLineIf(s_TraceSwitch_Validation.TraceError, "\tSeverity: " + args.Severity);

      Trace.WriteLineIf(s_TraceSwitch_Validation.TraceError, "\tMessage : " + args.Message);

      s_lastErrorMessages.Add(args.Message);

      s_ValidationErrorOccured = true;
    }

    /// <summary>
    /// Lines read from the error file of the last validation.
    /// </summary>
    private static StringCollection s_validationErrs = new System.Collections.Specialized.StringCollection();
    /// <summary>
    /// Cleared at the start of each ValidateFile and filled only by ParseValidationErrFile, one
    /// entry per line.
    /// </summary>
    public static StringCollection ValidationErrs {
      get {
        return s_validationErrs;
      }
    }

    private static void ParseValidationErrFile(string path) {
      try {
        // Read failures are only reported to the console and trace; ValidationErrs keeps any lines
        // read before the failure, and the caller still gets the file as invalid.
        using (StreamReader reader = new StreamReader(path)) {
          string newLine;
          while ((newLine = reader.ReadLine()) != null) {
            s_validationErrs.Add(newLine);
          }
        }
      }
      catch (Exception e) {
        Console.WriteLine("The file could not be read:");
        Console.WriteLine(e.Message);
        Trace.WriteLineIf(true, e.Message);
      }
    }
  }
}
