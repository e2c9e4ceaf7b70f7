using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using Siemens.Garlalin.XmlParserNET;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.EVDAVIO.CommandHandling;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
	/// <summary>
	/// Schnittstelle der SclManagement-Schicht für die CommandManagement-Schicht
	/// </summary>
	public sealed class SclFileManager:IProvideDataState
	{
		#region Member

		private static readonly TraceSwitch s_traceSwitch = 
			new TraceSwitch("FENBELIA_IEC61850Logic_SclFileManager", "Alle Traces im Zusammenhang mit dem SCL-Parser");

		public const int MaxChar = 1024;											// NumberChar to get from a InputStream per Read

		public const string BackupExtension = ".bak";

		private Hashtable m_IcdFiles				= new Hashtable();				// IED Key <-> SclFileContainer
		private Hashtable m_IcdFilePaths			= new Hashtable();
		private SclFile m_ScdFile						= null;							// enthält Systemkonfiguration, Datentypen Templates, Kommunikationsbeziehung
		private string m_ScdPath						= string.Empty;
		
		private ProjectFileManager m_projectFileManager = ProjectFileManager.Instance;	// ProjectFile
		private SclSCLCollection m_icdCollection				= null;

		// Error-Handling
		private StringBuilder m_errorMessageBuilder = new StringBuilder();			// Über Text-Ereignisse gesammelte Fehlertexte
		private String m_userRelevantErrorMessage		= string.Empty;					// Public Zugriff auf Fehlermeldungen
		private int m_lastDiskScdCRC32							= 0;						// CRC32-Wert der SCL Datei, die zuletzt von der Platte eingelesen oder auf die Platte geschrieben wurde

		// Errors produced by Schema-Validation
		private StringCollection m_validationErrors = null;
		private bool m_validationErrorOccured				= false;

		private bool m_supressScdRootChanged = false;	// for test

		// Event
		private EventHandler scdRootChanged = null;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		private SclFileManager()
		{
			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Singleton SclManager wurde erstellt.", "SclManager.SclManager");
		}


		#endregion

		#region Interface

		/// <summary>
		/// property read-only
		/// </summary>
		public ProjectFileManager ProjectFile
		{
			get {return m_projectFileManager;}
		}

		/// <summary>
		/// property read-only
		/// </summary>
		public SclSCL ScdRoot
		{
			get
			{
				if (m_ScdFile == null || m_ScdFile.Children == null)
				{
					Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Kein ScdFile geladen.", "SclManager.get_ScdRoot");
					return null;
				}
				SclSCL scdRoot = m_ScdFile.get_ChildByInstanceIndex(SclClassIdNet.SCL, 0) as SclSCL;
				return scdRoot;
			}
		}


		/// <summary>
		/// property read-only
		/// </summary>
		public SclSCLCollection IcdRoots
		{
			// Each read builds a new collection from the current ICD table and also stores it in
			// m_icdCollection.
			get {return m_icdCollection = new SclSCLCollection(this.m_IcdFiles);}
		}

		private void SclTexts(string text)
		{
			// An empty text marks the end of one parser message. The collected text goes to the
			// trace, the user sees one general XML error text, and the builder starts over for the
			// next message.
			if (text == string.Empty)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, m_errorMessageBuilder.ToString(), "SclFileManager.get_SclTexts");
				m_userRelevantErrorMessage = MessageTable.GetText("SCLFileManager.XmlError");
				m_errorMessageBuilder = new StringBuilder();
			} //: ErreorMessage complete. Next time, error messages are possible.
			else m_errorMessageBuilder.Append(text);
		}

		/// <summary>
		/// property
		/// </summary>
		public string ErrorMessage
		{
			get {return m_userRelevantErrorMessage;}
			set {m_userRelevantErrorMessage = value;}
		}

		/// <summary>
		/// property read-only
		/// </summary>
		public int LastDiskScdCRC32
		{
			get {return m_lastDiskScdCRC32;}
		}

		private void UpdateLastDiskCRC32()
		{
			// No checksum is recorded while no SCD with an SCL root element is loaded; the old
			// value stays.
			if (ScdRoot == null) return;
			Scl scd = (ScdRoot.get_Parent(SclClassIdNet.FILE) as SclFile);
			if (scd == null) return;

			// GetCRC32 is called with -1 for the whole file.
			m_lastDiskScdCRC32 = scd.GetCRC32(-1);
		}


		/// <summary>
		/// Indicates if validation errors occured in the last load-operation
		/// </summary>
		public bool ValidationErrorOccured
		{
			get {return m_validationErrorOccured;}
		}

		/// <summary>
		/// Contains the validation errors in the last load-operation
		/// </summary>
		public StringCollection ValidationErrors
		{
			get {return m_validationErrors;}
		}

		public bool RemoveWriteProtection(string path)
		{	// raises exception
			FileInfo fi = null;

			try{fi	= new FileInfo(path);}
			catch(Exception exc){
				HandleIOException(exc, path);
				return false;}

			// A file that does not exist has no write protection, so this counts as success.
			if (!fi.Exists) return true;	// Annahme: Datei existiert ein Vorraussetzung, so ist Aufgabe erledigt.

			FileAttributes attr = fi.Attributes & FileAttributes.ReadOnly;
			if (attr != FileAttributes.ReadOnly) return true;
			//Ab dieser Zeile: Datei ist schreibgeschützt

			try
			{fi.Attributes = fi.Attributes & ~FileAttributes.ReadOnly;}
			catch(Exception exc)
			{HandleIOException(exc, path); return false;}

			return true;
		}

		/// <summary>
		/// Fragt nach Erlaubnis und Entzieht anschliessend im Erfolgsfall die Schreibschutz-Eigenschaft.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public bool RemoveWriteProtectionWithMessageBox(string path)
		{
			FileInfo fi = null;
			try{fi = new FileInfo(path);}
			catch(Exception exc){HandleIOException(exc, path); return false;}

			if (!fi.Exists) return true;
			
			//ab dieser Zeile: Datei existiert

			FileAttributes attr = fi.Attributes & FileAttributes.ReadOnly;
			// The message text is cleared only in this method, when the file is writable or its
			// protection was removed.
			if (attr != FileAttributes.ReadOnly){m_userRelevantErrorMessage = string.Empty;return true;}
			
			// ab dieser Zeile: Datei ist schreibgeschützt
			DialogResult ret = Siemens.Fenbelia.IEC61850Msg.MessageBox.Show(
				"FileReadOnly.QuestionOverwrite",				// Key in Messagetable
				MessageBoxButtons.YesNo,								// Button
				MessageBoxIcon.Warning,									// Icon
				DefaultButton.Button2,									// DefaultButton
				path);																	// Parameter	

			// Any answer other than Yes leaves the file read-only and stores a message for the
			// caller to show.
			if (ret != DialogResult.Yes)
			{
				m_userRelevantErrorMessage = MessageTable.GetText("SclFileManager.DontRemoveWriteProtection", path);
				return false;
			}

			try{fi.Attributes = fi.Attributes & ~FileAttributes.ReadOnly;}
			catch(Exception exc){HandleIOException(exc, path); return false;}

			m_userRelevantErrorMessage = string.Empty;
			return true;
		}


		/// <summary>
		/// Saves the scd to another file.
		/// </summary>
		/// <param name="path">Path of the scd to save.</param>
		/// <returns>True on success or if there is no scd to save, false if saving failed.</returns>
		public bool SaveScdAs(string path)
		{	// raises IO-exceptions possibly
			if (m_ScdFile != null)
				if (SavelScl(path, m_ScdFile, true)) return true;
				else return false;
			
			return true;
		}


		/// <summary>
		/// Backup the current scd file
		/// </summary>
		/// <returns>true if successful</returns>
		public bool BackupScd()
		{	//raises no exception
			if (!ProjectFile.IsValid)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "BackupScd wurde aufgerufen, ehe eine Projekt eingelesen bzw. erstellt wurde.", "SCLFileManager.BackupScd");
				return false;
			}
			string backupPath = ProjectFile.IEC61850StationInfo.Path;
			// Only the last extension is replaced, for example "Station.scd" becomes
			// "Station.bak". A path with no dot gives -1 here and Substring throws.
			int pos = backupPath.LastIndexOf(".");
			backupPath = backupPath.Substring(0, pos);
			backupPath += BackupExtension;

			// remove read-only
			RemoveWriteProtection(backupPath);

			try
			{

				// An older backup is overwritten; the read-only flag was removed above so that
				// this copy can replace it.
				File.Copy(ProjectFile.IEC61850StationInfo.Path, backupPath, true);
			}
			catch (Exception exc)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Exception aufgetreten: " + exc.ToString() + exc.Message + exc.StackTrace, "SclFileManager.BackupScd");
				HandleIOException(exc, backupPath);
				return false;
			}

			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Von der Datei: " + ProjectFile.IEC61850StationInfo.Path + " wurde ein Backup angelegt: " + backupPath, "SCLFileManager.BackupScd");
			return true;
		}


		/// <summary>
		/// Deletes the read-only protected scd and creates a new one
		/// </summary>
		/// <returns>true if successful</returns>
		public bool OverwriteScd()
		{	// no exceptions may be rised
			// Without a backup the station file is not deleted.
			if(!this.BackupScd()) return false;	// create saftey backup

			// remove read-only, before deleting
			this.RemoveWriteProtection(this.ProjectFile.IEC61850StationInfo.Path);

			// delete
			try
			{
				// Errors from the delete are only traced; ErrorMessage is not set.
				File.Delete(this.ProjectFile.IEC61850StationInfo.Path);
			}
			catch (Exception exc)
			{Trace.WriteLineIf(s_traceSwitch.TraceError, "Exception aufgetreten: " + exc.ToString() + exc.Message + exc.StackTrace, "SclFileManager.BackupScd");return false;}
			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Die SCD-Datei: " + this.ProjectFile.IEC61850StationInfo.Path + "wurde gelöscht.", "SclFileManager.OverwriteScd");

			// create new
			if (!CreateScdFile()) return false;

			return true;
		}

		/// <param name="isImport">Parameter isImport - false means loading during create or update process</param>
		public bool LoadScd(string path, bool isImport)
		{
			SclFile scdFile;
			if ((scdFile = LoadScl(path, true, isImport)) == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Laden der SCD-Datei: " + path + " fehlgeschlagen.", "SclManager.LoadScd");
				return false;
			}
			// successfully loaded
			m_ScdFile = scdFile;
			m_ScdPath = path;
			Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Laden der SCD-Datei: " + path + " erfolgreich.", "SclManager.LoadScd");


			UpdateLastDiskCRC32();	// notieren des CRC32-Werts der von der Festplatte geladenen Datei
			return true;
		}

		public bool LoadIcd(string path, string key)
		{
			SclFile icdFile;
			SclSCL icdroot;

			if ((icdFile = LoadScl(path, false, false)) == null)
			{Trace.WriteLineIf(s_traceSwitch.TraceError, "Die Datei " + path + " konnte nicht geladen werden.", "SclManager.LoadIcd"); return false;}

			// ab dieser Zeile: file geladen
			if (m_IcdFiles.Contains(key)) m_IcdFiles.Remove(key);	// alte Datei entfernen
			m_IcdFiles.Add(key, icdFile);

			

			// The file stays registered under the key even when it has no SCL root element and
			// false is returned.
			icdroot = icdFile.get_ChildByNameId(SclNameIdNet.SCL) as SclSCL;
			if(icdroot == null)
			{Trace.WriteLineIf(s_traceSwitch.TraceError, "Die Datei "+ path+ " enthält kein SCL-Element (Wurzelelement)", "SclManager.LoadIcd"); return false;}

			return true;
		}


		public bool UnloadScd()
		{
			if (m_ScdFile != null) {m_ScdFile.Dispose(); m_ScdFile = null; return true;}
			return false;
		}


		public bool UnloadIcd(string key)
		{
				// A missing key gives null and nothing is disposed; Hashtable.Remove on a missing
				// key does nothing, so the result is still true.
				SclContainer icd = m_IcdFiles[key] as SclContainer;
				SclContainer searcher = icd;
				// The walk goes up the parents to the owning SclFile, so the whole file is
				// disposed even if the table holds an inner container.
				while (searcher != null &&
					searcher.GetType() != typeof(SclFile)) searcher = searcher.Parent;

				if (searcher != null) ((SclFile)searcher).Dispose();

			try
			{m_IcdFiles.Remove(key);}
			catch (Exception exc)
			{Trace.WriteLineIf(s_traceSwitch.TraceError, "Exception aufgetreten:" + exc.ToString() + exc.Message + exc.StackTrace, "SclManager.UnloadScl"); return false;}

			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Icd-Datei von IED: " + key + " entfernt.", "SclManager.UnloadIcd");
			return true;
		}


		/// <summary>
		/// erzeugt in SclManager neue (leere) SCD-Datei.
		/// Voraussetzung: ungültiges (=leeres) ProjektFile-Objekt erstellt
		/// </summary>
		/// <returns></returns>
		public bool CreateScdFile()
		{	// raises Exception
			// A new SCD is created only after a valid project file exists, since the save target
			// is the project's station path.
			if (!this.ProjectFile.IsValid) return false;
			
			m_ScdFile = new SclFile();

			// The XML declaration container is created first, before the SCL root element.
			SclContainer xmlHeader = m_ScdFile.CreateSclContainer(SclClassIdNet._xml, -1);
			xmlHeader.set_Value(SclNameIdNet.version, "1.0");
			xmlHeader.set_Value(SclNameIdNet.encoding, "UTF-8");

			// create new scl
			SclContainer sclContainer = m_ScdFile.CreateSclContainer(SclClassIdNet.SCL, -1);
			if (sclContainer == null) return false;
			sclContainer.set_Value(SclNameIdNet.xmlns, ConfPresetManager.Instance.Preset.ValidationPreset.ScdXmlnsEntry);
			sclContainer.set_Value(SclNameIdNet.Xmlns_xsi,ConfPresetManager.Instance.Preset.ValidationPreset.ScdXmlnsXsiEntry);
			// Each schema location from the preset becomes its own xsi:schemaLocation value.
			foreach(string entry in ConfPresetManager.Instance.Preset.ValidationPreset.ScdXsiSchemaLocationEntries)
			{
				SclValue schemaLocationEntry = sclContainer.CreateSclValue(SclNameIdNet.Xsi_schemaLocation, -1);
				if (schemaLocationEntry != null) schemaLocationEntry.Value = entry;
			}

			// Wird das File mit SclManager.Close() geschlossen, so müssen auch die ICDs geschlossen werden
			
			return SaveScdAs(this.ProjectFile.IEC61850StationInfo.Path);
		}

		public bool Startup(StartupStrategy startupStrategy)
		{
			return (startupStrategy != null) && (startupStrategy.Execute());
		}

		public bool Close()
		{
			// The SCD reference is dropped without Dispose, unlike in UnloadScd, and listeners are
			// told straight away that the root is gone.
			m_ScdFile = null;
			RaiseScdRootChanged();

			// remove Icds
			StringCollection keys = new StringCollection();
			// The keys are copied first because UnloadIcd removes entries, and a Hashtable cannot
			// be changed while its keys are enumerated.
			foreach (string s in m_IcdFiles.Keys) keys.Add(s);
			foreach(string s in keys) UnloadIcd(s);
			
			// remove project information
			Siemens.Fenbelia.IEC61850Logic.ProjectFile.ProjectFileManager.Instance.Reset();
			// The reference is fetched again after Reset so it points to whatever instance the
			// project manager now holds.
			m_projectFileManager = Siemens.Fenbelia.IEC61850Logic.ProjectFile.ProjectFileManager.Instance;
			
			return true;
		}


		#endregion

		#region SCL-Parser-Handling


		/// <summary>
		/// Writes a scl-File to file-system
		/// </summary>
		/// <param name="path"></param>
		/// <param name="sclFile"></param>
		/// <param name="sort"></param>
		/// <returns></returns>
		private bool SavelScl(string path, SclFile sclFile, bool sort)
		{	//raises IO-Exceptions
			if (sclFile == null || path == string.Empty) return false;
			
			FileInfo fi = null;
			FileStream fs = null;
			try
			{	// open in update mode
				fi = new FileInfo(path);
				// The file is only opened and closed again here, so access, path and lock errors
				// show up through HandleIOException before the parser writes;
				// FileMode.OpenOrCreate means the file exists after this step even if the later
				// write fails.
				fs = fi.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite,FileShare.None);
			}
			catch(Exception exc)
			{
				HandleIOException(exc, path);
				return false;
			}
			finally
			{
				if (fi != null && fs != null) fs.Close();
				// The text handler is detached in every case after the probe, and attached again
				// just before writing.
				Scl.TextEventHandler = null;
			}
			

			// save
			try
			{			
				Scl.TextEventHandler = new TextEventHandler(this.SclTexts);

				// it is needed for compatibility reasons, that xml-Prefixes are not used
				sclFile.FileFormat = FileFormatNet.Utf8;
				// Sorting is applied only when requested; SaveScdAs sorts, SaveDataState writes
				// the tree in its current order.
				if (sort) sclFile.Sort(true);
				sclFile.Write(path, true);
			}
			catch(Exception exc)
			{
				String msg = exc.Message;
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Speichern des SCD-Files: " + sclFile.ClassId + " unter: " + path + " ist aus unbekanntem Grund fehlgeschlagen", "ProjectFileManager.SaveScl");
				return false;
			}
			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Die Scl-Datei: " + path + " wurde gespeichert.", "SCLFileManager.SaveScl");
			UpdateLastDiskCRC32();	// notieren des CRC32-Werts der von der Festplatte geladenen Datei

			return true;
		}


		private void HandleIOException(Exception exc, string path)
		{	// Information und Weiterverarbeitung des Fehlers
			// Ziel: ev. best. Fehler tolerieren

			string errText = string.Empty;
			
			// besondere I/O Fehlerbehandlung
			switch(exc.GetType().ToString())
			{
					// Programmfehler: Security-Attribute fehlerhaft gesetzt
				case "System.Security.SecurityException":
					errText = 	"Sicherheitsfehler! Mögliche Ursache: Feherhafte einstellungen der Security Attribute der Application Domain\n";
					this.m_userRelevantErrorMessage = MessageTable.GetText("IO.SecurityException", path);
					break;

					// Programmfehler:
				case "System.ArgumentException":
					errText = 	"Programmfehler! Pfad zur Projektdatei enthielt ungültige Zeichen, bestand nur aus Whitespaces oder war ein leerer string\n";
					this.m_userRelevantErrorMessage = MessageTable.GetText("IO.PathArgument", path);
					break;

					// normaler Fehler
				case "System.UnauthorizedAccessException":
					errText = 	"Zugriff auf die Projektdatei wurde verweigert";
					this.m_userRelevantErrorMessage = MessageTable.GetText("IO.AccessDenied", path);
					break;

					// Programmfehler
				case "System.IO.PathTooLongException":
					errText = 	"Programmfehler! Pfad nach Expandierung oder Dateiname was länger als 256 Zeichen";
					this.m_userRelevantErrorMessage = MessageTable.GetText("IO.PathTooLong", path);
					break;

					// Programmfehler
				case "System.NotSupportedException":	// also contains ":"
					errText = 	"Pfadname enhielt ':' (z.B.) Netzwerkpfad";
					this.m_userRelevantErrorMessage = MessageTable.GetText("IO.NotSupported", path);
					break;

					// normaler Fehler
				case "System.IO.FileNotFoundException":
					this.m_userRelevantErrorMessage = MessageTable.GetText("IO.FileNotFound", path);
					break;

					// normaler Fehler
				case "System.IO.DirectoryNotFoundException":
					this.m_userRelevantErrorMessage = MessageTable.GetText("IO.FileNotFound", path);
					break;

					// normaler Fehler
				case "System.IO.IOException":
					this.m_userRelevantErrorMessage = MessageTable.GetText("IO.NotSpecified", path);
					break;

					// andere Exception
				default:
					// Default re-throw
					throw exc;
			}

			Trace.WriteLineIf(s_traceSwitch.TraceError, errText + "Exception aufgetreten: "+ exc.ToString() + exc.Message + exc.StackTrace,
				"ProjectFileManager.HandleException");

		}

		/// <summary>
		/// loads a scl-file
		/// </summary>
		/// <param name="path">
		/// Path to the file to be loaded
		/// </param>
		/// <param name="isScd">
		/// Parameter isScd - true if a Scd-File is to be laoded, false Icd
		/// </param>
		/// <param name="isImport">
		/// Parameter isImport - false means loading during create or update process
		/// </param>
		/// <returns></returns>
		public SclFile LoadScl(string path, bool isScd, bool isImport)
		{	// raises Exceptions

			m_validationErrorOccured = false;
			FileInfo fi = null;
			FileStream fs = null;
			try
			{
				fi = new FileInfo(path);
				// The stream is opened with FileShare.None only as a probe that the file can be
				// read, and is closed at once in the finally block.
				fs = fi.Open(FileMode.Open, FileAccess.Read, FileShare.None);
			}
			catch(Exception exc)
			{
				HandleIOException(exc, path);
				return null;
			}
			finally
			{
				if (fi != null && fs != null) fs.Close();
			}
			// When the probe succeeded the file existed, so this check only matters if the file
			// went missing between the two steps.
			if (fi != null && !fi.Exists) {m_userRelevantErrorMessage = MessageTable.GetText("IO.FileDoesNotExist", path); return null;}

			// Ändern der Validierungseinstellungen mit Vorsicht genießen!

			bool doValidation = false;
			// Validation runs for an imported SCD when the preset asks for import validation, and
			// for any file loaded outside an import when the preset asks for validation during
			// configuration. An imported ICD is never validated.
			doValidation |= (isScd && isImport) && ConfPresetManager.Instance.Preset.ValidationPreset.ValidationScdImport;
			doValidation |= !isImport && ConfPresetManager.Instance.Preset.ValidationPreset.ValidationDuringConf;
			
			if (doValidation)
			{	// Validation of the scl file
				// The validator stops at its first error, so ValidationErrors holds at most what
				// was found up to that point.
				SclValidator.StopAfterFirstError = true;				// Validierung abbbrechen nach erstem Fehler
				bool valid = false;
				if (isScd) valid = SclValidator.IsValidScd(path);
				else valid = SclValidator.IsValidIcd(path);

				if(!valid)
				{
					if (SclValidator.ValidationErrorOcuured)
					{
						m_validationErrorOccured = true;
						m_validationErrors = SclValidator.ValidationErrs;
					}
					// Validator messages are appended to any text already held in ErrorMessage,
					// not put in its place.
					foreach(string s in SclValidator.LastErrorMessages) ErrorMessage += s;
					return null;	// validation failed
				}
			}

			// parse xml-scl-file
			SclFile sclFile = new SclFile();
			try
			{			

				// TextEventHandler
				Scl.TextEventHandler = new TextEventHandler(this.SclTexts);

				// it is needed for compatibility reasons, that xml-Prefixes are not used
				sclFile.FileFormat = FileFormatNet.Utf8;

				sclFile.Read(path);
				sclFile.SclName = path;
			}
			catch(Exception exc)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Laden des Scl-Files: " + path + " ist aus unbekanntem Grund fehlgeschlagen, Exception: " + exc.ToString() + exc.Message + exc.StackTrace, "ProjectFileManager.LoadScd");
				this.ErrorMessage = MessageTable.GetText("SclFileManager.UnknownParseError");
				return null;
			}
			finally
			{
				// unpluggin Text-Event
				Scl.TextEventHandler = null;
			}

			// Parser text events collect into m_userRelevantErrorMessage through SclTexts, so any
			// message left there makes the load fail even when Read threw nothing. A message left
			// over from an earlier failure also makes this load fail, unless a caller clears
			// ErrorMessage first.
			if (m_userRelevantErrorMessage != string.Empty) return null; // Eventhandler hat Fehler gemeldet
			
			Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Das Laden des Scl-Files: " + path + " war erfolgreich", "ProjectFileManager.LoadScd");
			return sclFile;
		}


		/// <summary>gibt Referenz auf SclFile-Objekt, das als IED mit Namen 'IedName' geöffnet wurde</summary>
		/// <param name="iedName">Name des IED</param>
		private SclFile GetIcdFile(string iedName)
		{
			if (iedName == null || iedName.Length == 0 || m_IcdFiles == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Programmfehler! Parameter Ungültig/Voraussetzungen nicht erfüllt.", "SclManager.GetIcdFile");
				return null;
			}
			if (!m_IcdFiles.ContainsKey(iedName))
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültiger Schlüssel Icd für das Ied: " + iedName + " ist nicht geladen" , "SclManager.GetIcdFile");
				return null;
			}
			return (SclFile)m_IcdFiles[iedName];
		}

		#endregion

		#region IProvideDataState Member

		/// <summary>
		/// saves the current datastate to the specified location
		/// </summary>
		/// <param name="path">path where the state has to be saved</param>
		/// <returns>true: SaveOperation completed successfully - false: SaveOperation failed</returns>
		public bool SaveDataState(string path)
		{
			if (m_ScdFile != null)
			{
				// SavelScl resets the checksum to the file it just wrote; restoring it afterwards
				// keeps the value tied to the station file, so saving a data state elsewhere does
				// not count as saving the station.
				int crc32 = m_lastDiskScdCRC32;
				bool retvalue = SavelScl(path, m_ScdFile, false);
				m_lastDiskScdCRC32 = crc32;
				return retvalue;
			}
			return true;
		}

		/// <summary>
		/// loads a datastate from the specified location
		/// </summary>
		/// <param name="path">path from where the state has to be loaded</param>
		/// <returns>true: LoadOperation completed successfully - false: LoadOperation failed</returns>
		public bool LoadDataState(string path)
		{
			// A data state is loaded as a non-import SCD, so the configuration validation setting
			// applies.
			if (LoadScd(path, false)) return true;
			
			return false;
		}

		#endregion

		#region Event

		public event EventHandler ScdRootChanged
		{
			add {this.scdRootChanged += value;}
			remove {this.scdRootChanged -= value;}
		}

		public void RaiseScdRootChanged()
		{
			// Listeners are not called while SupressScdRootChanged is set.
			if (this.scdRootChanged != null && !m_supressScdRootChanged)
				this.scdRootChanged(this, new EventArgs());
		}

		#endregion

		#region For Test

		public bool SupressScdRootChanged
		{
			get {return m_supressScdRootChanged;}
			set {m_supressScdRootChanged = value;}
		}
		#endregion

		/// <summary>
		/// the Singleton-instance of this class
		/// </summary>
		public static readonly SclFileManager Instance = new SclFileManager();
	}
}
