using System;
using System.IO;
using System.Windows.Forms;

using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
	/// <summary>
	///   Class that helps to manage the Tracefile
	/// </summary>
	public class TraceFileManager
	{
        /// <summary>
        /// Don't create an instance of TraceFileManager!
        /// </summary>
        protected TraceFileManager()
        {
        }

		/// <summary>
		///   Gets the path of the currently running executable
		/// </summary>
        /// <returns>the normalized path of the executable, independent of
        /// the current user</returns>
		public static string ExecutablePath
		{
			get
			{
				string ExecFilePath = string.Empty;
				string appPath = Application.ExecutablePath;
				string baseDir = Application.StartupPath;
				char separator = '\\';
				// Keeps only the file name part of the executable path and puts it under
				// StartupPath, e.g. "...\\App.exe" becomes StartupPath + "\\App.exe".
				int index = appPath.LastIndexOf(separator); // portal etc.
				if ( index != -1 )
				{
					ExecFilePath = baseDir + appPath.Substring(index);
				}
				else
				{
					ExecFilePath = appPath;
				}
				return ExecFilePath;
			}
		}


        /// <summary>
        /// initializes the tracefile
        /// </summary>
		public static void InitTraceFile()
		{

			// The log sits next to the executable, e.g. "App.exe.log", with one backup
			// "App.exe.log.bak".
			string fileName = ExecutablePath + ".log";
			string backupFileName = fileName + ".bak";
			FileStream fs = null;

			// limit the file size to 4 MB
			FileInfo fi = new FileInfo(fileName);
			FileInfo bkp = new FileInfo(backupFileName);

			if (fi != null && fi.Exists)
			{
				// A file over 4 MB (4194304 bytes) replaces the backup. fs stays null, so a fresh,
				// empty log is created below.
				if (fi.Length > 4 * 1024 * 1024)	//if file > 4 MB try to make a backup
				{
					try
					{
						// remove old backup
						if (bkp.Exists)
                        {
                            bkp.Delete();
                        }
						// rename old trace
						fi.MoveTo(backupFileName);
					}
					catch
					{
						// If rotation fails, fs is still null, and File.Create below truncates the
						// oversized log instead.
						Console.WriteLine("Trace-Backup-Datei konnte nicht gelöscht oder umbenannt werden!");
					}
				}
				else
				{
					try
					{
						// open old tracefile
						fs = System.IO.File.OpenWrite(fileName);
						// jump to end if file is opened
						fs.Seek(0, SeekOrigin.End);
					}
					catch
					{
						Console.WriteLine("Trace-Datei konnte nicht geöffnet werden!");
					}
				}
			}
			// This branch is reached when the log is missing, was rotated, or could not be opened.
			if (fs == null)
			{
				try
				{
					// Tracefile does not exist
					fs = System.IO.File.Create(fileName);
				}
				catch
				{
					Console.WriteLine("Trace-Datei konnte nicht erzeugt werden!");
				}
			}

			if (fs != null)
			{
				System.Diagnostics.TextWriterTraceListener myListener = new System.Diagnostics.TextWriterTraceListener(fs);
				Trace.Listeners.Add(myListener);

				/* Once writing to the logfile was activated 
					* should be printed out the settings for the loglevel */
				Trace.AutoFlush = true;
				Trace.IndentSize = 4;

                Trace.WriteLine("================ Trace-Start FENBELIA-Systemkonfigurator ================");

				if (FenbeliaRegReader.Instance != null && FenbeliaRegReader.Instance.IsValid)
				{
                    Trace.WriteLine("FENBELIA-Version: " + FenbeliaRegReader.Instance.Version);
                    Trace.WriteLine("FENBELIA-User:    " + FenbeliaRegReader.Instance.Name + "Company: " + FenbeliaRegReader.Instance.Company);
				}
			}
		}

	}
}
