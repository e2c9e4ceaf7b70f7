using System;
using System.Collections;
using Siemens.Fenbelia.IEC61850SharedReporterPage;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
	public class ImportStartup : StartupStrategy
	{
		#region "Properties"

		/// <summary>
		/// Gibt die Übergabeparameter an, damit geprüft werden kann.
		/// </summary>
		/// <returns></returns>
		public string ImportSCD
		{
			get
			{
				return m_importSCD;
			}
			set
			{
				m_importSCD = value;
			}
		}

		/// <summary>
		/// Gibt die noCheck-Flag an, damit geprüft wird, ob der Import mit oder ohne Check stattfinden muss.
		/// </summary>
		/// <returns></returns>
		public bool NoCheck
		{
			get
			{
				return m_noCheck;
			}
			set
			{
				m_noCheck = value;
			}
		}


		#endregion "Properties"

		#region "Members"


		/// <summary>
		/// Diese Liste enthält alle Bezeichnungen, die im Projekt vorgefunden wurden
		/// </summary>
		private ArrayList m_projektIED = new ArrayList();
		/// <summary>
		/// Dieses Liste enthält alle Bezeichnungen, die in der SCD gefunden wurden
		/// </summary>
		private ArrayList m_scdIED = new ArrayList();
		/// <summary>
		/// Dieses Liste enthält alle GARLALIN Geräte, die in der SCD gefunden wurden
		/// </summary>
		private ArrayList m_siemensScdIed = new ArrayList();
		/// <summary>
		/// Der Name der Systemschnittstellenbeschreibungsdatei, die importiert werden soll
		/// </summary>
		private string m_importSCD = null;
		/// <summary>
		/// Gibt mit welchem Modus der Import statfinden soll
		/// </summary>
		private bool m_noCheck = false;

		#endregion "Members"

		#region "Public Methods"


		/// <summary>
		/// Startet die Prozedur.
		/// </summary>
		/// <returns>true = auszuführen</returns>
		public override bool Execute()
		{
			if (NoCheck)
			{
				// With NoCheck set, the file is loaded and copied without comparing its devices
				// against the project and without backing up the project file first.
				return ExecForNoCheck();
			}
			else
			{
				return ExecForCheck();
			}
		}

		#endregion "Public Methods"

		#region "Non Public Methods"

		/// <summary>
		/// Startet die Prozedur. Hierbei wird die SCD ohne Check übernommmen.
		/// </summary>
		/// <returns>true = auszuführen</returns>
		private bool ExecForNoCheck()
		{
			if (SclFileManager.Instance.ProjectFile == null)
			{
				return this.EndWithError();
			}

			// Aktuelle primäre SCD einlesen
			if (!SclFileManager.Instance.LoadScd(ImportSCD, true))
			{
				return this.EndWithError();
			}


			if (this.PerformScdImport())
			{
				SharedReporterPage.EndSection(MessageTable.GetText("ImportErfolgreich"), FenbeliaMessageType.Information);
				return true;
			}

			return this.EndWithError();
		}

		/// <summary>
		/// Startet die Prozedur. Hierbei wird die SCD mit Check übernommmen.
		/// </summary>
		/// <returns>true = auszuführen</returns>
		private bool ExecForCheck()
		{
			// The comparison also loads the file and fills the three name lists that the checks
			// below read, so it has to run first.
			if (!this.CompareScdWithProjectFile())
			{
				m_errorFlags |= StartupError.UnknownError;
				return EndWithError();
			}

			ReportMissingIEDs();

			// Project devices that the file does not contain stop the import as an error, whether
			// or not the file also has unknown devices.
			if (m_projektIED.Count > 0)
			{
				SharedReporterPage.EndSection(MessageTable.GetText("ImportNotAllDevicesInFile"), FenbeliaMessageType.Error);
				m_errorFlags |= StartupError.UnknownError;
				return false;
			}

			// Meldung besorgen um den Anwender zu fragen, wie nun weitergemacht werden soll.
			if (m_siemensScdIed.Count > 0)
			{
				m_errorFlags |= StartupError.UnknownGARLALINDevices;
			}
			if (m_scdIED.Count > 0)
			{
				m_errorFlags |= StartupError.Unknown3rdPartyDevices;
			}

			// Unknown devices in the file stop the import with a question to the user instead of
			// an error. Both flags set together gets its own message, so this test must come
			// before the two single-flag tests.
			if ((m_errorFlags & StartupError.UnknownGARLALINDevices) == StartupError.UnknownGARLALINDevices &&
				(m_errorFlags & StartupError.Unknown3rdPartyDevices) == StartupError.Unknown3rdPartyDevices)
			{
				SharedReporterPage.EndSection(MessageTable.GetText("ImportAskUserGarlalinsNotFound"), FenbeliaMessageType.Information);
				return false;
			}
			else if ((m_errorFlags & StartupError.UnknownGARLALINDevices) == StartupError.UnknownGARLALINDevices)
			{
				SharedReporterPage.EndSection(MessageTable.GetText("ImportGarlalinsNotFound"), FenbeliaMessageType.Information);
				return false;
			}
			else if ((m_errorFlags & StartupError.Unknown3rdPartyDevices) == StartupError.Unknown3rdPartyDevices)
			{
				SharedReporterPage.EndSection(MessageTable.GetText("ImportAskUser"), FenbeliaMessageType.Information);
				return false;
			}


			if (this.PerformScdImport())
			{
				SharedReporterPage.EndSection(MessageTable.GetText("ImportErfolgreich"), FenbeliaMessageType.Information);
				return true;
			}

			return this.EndWithError();
		}

		/// <summary>
		/// Alle IEDs, die in der Projektdatei vorhanden sind, durchlaufen und überprüfen,
		/// ob diese in der SCD-Datei vorhanden sind.
		/// Alle in der *.scd nicht vorhandene Elemente ignorieren.
		/// !!!!! Nummern der Elemente von hinten her löschen!
		/// </summary>
		private bool CompareScdWithProjectFile()
		{
			if (SclFileManager.Instance.ProjectFile == null)
			{
				return false;
			}

			// Prüfen ob irgendwelche Schutzgeräte zwischenzeitlich geändert/gelöscht oder zugefügt wurden
			if (SclFileManager.Instance.ProjectFile.NewIedNames.Count > 0 ||
				SclFileManager.Instance.ProjectFile.RenamedIedNames.Count > 0 ||
				SclFileManager.Instance.ProjectFile.DeletedIedNames.Count > 0)
			{
				// Pending new, renamed or deleted devices in the project must be brought up to
				// date before an import can be compared.
				this.m_errorFlags |= StartupError.StationNotUpToDate;
				SharedReporterPage.AddMessage(MessageTable.GetText("ImportUpdateNecessary"), 0, FenbeliaMessageType.Error);
				return false;
			}

			// Projektdateien Backup erstellen
			SclFileManager.Instance.ProjectFile.BackupProjectfile();

			// Aktuelle primäre SCD einlesen
			if (!SclFileManager.Instance.LoadScd(ImportSCD, true))
			{
				if (SclFileManager.Instance.ValidationErrorOccured)
				{
					string validationMessage = MessageTable.GetText("XerxesScdValidation");
					SharedReporterPage.AddMessage(validationMessage, 0, FenbeliaMessageType.Error);

					// An empty line in the validation output starts a new error block. The first
					// line after it is reported as an error and the lines that follow are reported
					// as continuation text.
					bool firstTime = true;
					foreach (string errorMessage in SclFileManager.Instance.ValidationErrors)
					{
						if (errorMessage.Trim() == string.Empty)
						{
							firstTime = true;
						}
						else if (firstTime)
						{
							SharedReporterPage.AddMessage(errorMessage, 0, FenbeliaMessageType.Error);
							firstTime = false;
						}
						else
						{
							SharedReporterPage.AddMessage(errorMessage, 0, FenbeliaMessageType.Blank);
						}
					}
				}

				return false;
			}

			//Importierte Datei in das Projektverzeichnis kopieren
			if (!SclFileManager.Instance.BackupScd())
			{
				// A failed backup copy is only written to the console and does not stop the
				// import.
				Console.WriteLine("Fehler bein Anlegen der Bakupdatei.");
			}


			foreach (IedInfo iedInfo in SclFileManager.Instance.ProjectFile.AllIedInfos)
			{
				Console.WriteLine(iedInfo.Name + " gefunden in Projektdatei.");
				m_projektIED.Add(iedInfo.Name);
			}

			SclSCL scd = SclFileManager.Instance.ScdRoot;
			if (scd == null)
			{
				return false;
			}
			CompareIeds(scd);

			return true;
		}

		/// <summary>
		/// Überprüft, ob Geräte(IEDs) zwischen SCD-Datei und Projektdatei übereinstimmen.
		/// </summary>
		/// <param name="fremdSCD"></param>
		private void CompareIeds(SclSCL fremdSCD)
		{
			// Every IED name in the file goes into m_scdIED, and SIEMENS ones are also put into
			// m_siemensScdIed, so GARLALIN names are held in both lists.
			for (int index = 0; index < fremdSCD.IEDCount; index++)
			{
				Console.WriteLine(fremdSCD.IEDs[index].name + " " + fremdSCD.IEDs[index].manufacturer + " " + fremdSCD.IEDs[index].type + " gefunden in SCD-Datei.");
				m_scdIED.Add(fremdSCD.IEDs[index].name);

				if (fremdSCD.IEDs[index].manufacturer == "SIEMENS")
				{
					m_siemensScdIed.Add(fremdSCD.IEDs[index].name);
				}
			}

			for (int i_projIed = 0; i_projIed < m_projektIED.Count; i_projIed++)
			{
				// zuerst Garlalin-IEDs untersuchen
				for (int i_scdIed = m_siemensScdIed.Count; i_scdIed != 0; i_scdIed--)
				{
					if (m_projektIED[i_projIed].ToString() == m_siemensScdIed[i_scdIed - 1].ToString())
					{
						m_siemensScdIed.RemoveAt(i_scdIed - 1);
						break;
					}
				}

				// und dann die Rest-IED`s
				for (int i_scdIed = m_scdIED.Count; i_scdIed != 0; i_scdIed--)
				{
					if (m_projektIED[i_projIed].ToString() == m_scdIED[i_scdIed - 1].ToString())
					{
						m_scdIED.RemoveAt(i_scdIed - 1);
						// A matched project entry is marked instead of removed so that i_projIed
						// stays valid while this loop is still running.
						m_projektIED[i_projIed] = "gelöscht";
						break;
					}
				}
			}

			// noch übriggebliebene Geräte aus der Projektdatenliste entfernen.
			for (int i_projIed = m_projektIED.Count; i_projIed > 0; i_projIed--)
			{
				if (m_projektIED[i_projIed - 1].ToString() == "gelöscht")
				{
					m_projektIED.RemoveAt(i_projIed - 1);
				}
			}
		}

		/// <summary>
		/// Fehlende Devices ausgeben
		/// </summary> 
		private void ReportMissingIEDs()
		{
			// The console headings are keyed to the other list's count, but the reporter messages
			// below come out correctly whatever the headings say.
			if (m_scdIED.Count > 0)
			{
				Console.WriteLine(".");
				Console.WriteLine("+++++++++++++++++++++++++++++++");
				Console.WriteLine("Diese Geräte sind nicht in der SCD-Datei vorhanden.");
			}
			foreach (object oneIedName in m_projektIED)
			{
				Console.WriteLine("-->" + oneIedName.ToString());
				string message = MessageTable.GetText("NichtInSCDDatei");
				message = string.Format(message, oneIedName.ToString());
                SharedReporterPage.AddMessage(message, 1, FenbeliaMessageType.Warning);
            }

			if (m_projektIED.Count > 0)
			{
				Console.WriteLine("-------------------------------");
				Console.WriteLine("Diese Geräte sind nicht im Konfigurator Projekt vorhanden.");
			}
			foreach (object oneIedName in m_scdIED)
			{
				Console.WriteLine("-->" + oneIedName.ToString());

				string message = MessageTable.GetText("NichtInProjektDatei");
				string currentIED = oneIedName.ToString();
				// Names that are still in m_siemensScdIed after the comparison are unknown
				// GARLALIN devices, so they get the extra marker.
				if (m_siemensScdIed.Contains(oneIedName))
				{
					currentIED += " (GARLALIN)";
				}
				message = string.Format(message, currentIED);
				SharedReporterPage.AddMessage(message, 1, FenbeliaMessageType.Warning);
			}

			if ((m_scdIED.Count > 0) || (m_projektIED.Count > 0))
			{
				Console.WriteLine("+++++++++++++++++++++++++++++++");
				Console.WriteLine(".");
			}
		}

		/// <summary>
		/// Die aktuelle SCD-Datei ins Projektverzeichnis kopieren
		/// </summary>
		/// <returns></returns>
		private bool PerformScdImport()
		{
			Console.WriteLine("SCD-Datei wird Importiert.");
			try
			{
				// This overwrites the station file already in the project, and any failure to copy
				// aborts the import.
				System.IO.File.Copy(this.ImportSCD, SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path, true);
			}
			catch (Exception e)
			{
				Console.WriteLine("Fehler bein Kopieren der SCD-Datei.");
				Console.WriteLine(e.Message);
				SharedReporterPage.AddMessage(MessageTable.GetText("ImportKopierFehler"), 1, FenbeliaMessageType.Error);
				SharedReporterPage.AddMessage(e.Message, 1, FenbeliaMessageType.Error);

				m_errorFlags |= StartupError.UnknownError;
				return false;
			}


			// Neue IP-Adress-Informationen in das ProjektFile reinschreiben (Assoiciation-Node)
			SclToolkit.AccessPointTools.PushAllIPDataToProjectFile();


			// The project file is saved first so that the IP data just pushed is kept, before the
			// per-device flags below are changed.
			if (!SclFileManager.Instance.ProjectFile.SaveProjectfile())
			{
				Console.WriteLine("Fehler bei Schreiben der *.kpf-Datei.");
				return false;
			}

			Console.WriteLine("-------------------------------");
			// Every device in the project is marked for update and has its import date cleared,
			// not only the devices that were matched.
			foreach (IedInfo iedInfo in SclFileManager.Instance.ProjectFile.AllIedInfos)
			{
				//Updateflag setzten, damit diese auch geupdatet werden.
				SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(iedInfo.Name, true);
				//Importdatum der in der Projektdatei gefundenen Devices zurücksetzen
				SclFileManager.Instance.ProjectFile.ClearIedImportDate(iedInfo.Name);
				Console.WriteLine(iedInfo.Name + " vorhanden.");
			}

			Console.WriteLine("-------------------------------");

			// KPF abspeichern
			SclFileManager.Instance.ProjectFile.SaveProjectfile();
			return true;
		}

		/// <summary>
		/// Import mit Fehlermeldung beenden
		/// </summary>
		/// <returns></returns>
		private bool EndWithError()
		{
			SharedReporterPage.EndSection(MessageTable.GetText("ImportFehler"), FenbeliaMessageType.Error);
			return false;
		}



		#endregion "NonPublic Methods"
	}
}
