using System;
using System.IO;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850SharedReporterPage;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
	/// <summary>
	/// Führt die Aktionen beim Programmstart aus.
	/// </summary>
	public class ExportStartup : StartupStrategy
	{
 		public ExportStartup()
		{
		}

		private string m_exportSCD = null;
		public string ExportSCD { get { return m_exportSCD;} set { m_exportSCD = value;} }

		/// <summary>
		/// Führt die Startup Operations aus.
		/// </summary>
		public override bool Execute()
		{
			// Without a loaded project file there is nothing to export, so this reports failure
			// without setting an error flag.
			if(SclFileManager.Instance.ProjectFile == null)
				return false;

			// Prüfen ob eine aktuelle Version von IED.CID vorhanden ist:
			if (SclFileManager.Instance.ProjectFile.NewIedNames.Count != 0 ||
				SclFileManager.Instance.ProjectFile.DeletedIedNames.Count != 0 ||
				SclFileManager.Instance.ProjectFile.RenamedIedNames.Count != 0 ||
				SclFileManager.Instance.ProjectFile.UpdatedIedNames.Count != 0)
			{
				// wenn von dem IED eine neuere Version vorhanden ist
				SharedReporterPage.EndSection(MessageTable.GetText("Batch.ExportIEDsChanged"),FenbeliaMessageType.Error);
				// The flags are OR-combined, so an earlier startup error is kept next to this one.
				m_errorFlags = m_errorFlags|StartupError.StationNotUpToDate;
				return false;
			}

			Console.WriteLine("SCD-Datei wird Exportiert.");

			// Da sich derzeit noch die Geräte in der *.prj-Datei befinden, wird hier einfach nur die SCD-Datei exportiert
			try
			{
				// The third argument overwrites an existing file at the export path. The station
				// file is copied as it is, and nothing is regenerated.
				File.Copy(SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path, ExportSCD, true);
				SharedReporterPage.EndSection(MessageTable.GetText("ExportErfolgreich"), FenbeliaMessageType.Information);
				return true;
			}
			catch(Exception ex)
			{
				Console.WriteLine("Fehler bein Kopieren der SCD-Datei.");
				Console.WriteLine(ex.Message);
				// Any exception from the copy (missing source, bad path, access denied) ends up
				// here. It is reported as a message line and as the section end, and is flagged as
				// UnknownError.
				SharedReporterPage.AddMessage(MessageTable.GetText("ExportKopierFehler") , 1, IEC61850SharedReporterPage.FenbeliaMessageType.Error);
				SharedReporterPage.EndSection(ex.Message, FenbeliaMessageType.Error);
				m_errorFlags = m_errorFlags|StartupError.UnknownError;
				return false;
			}
		}
	}
}
