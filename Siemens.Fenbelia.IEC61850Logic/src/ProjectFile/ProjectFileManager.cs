namespace Siemens.Fenbelia.IEC61850Logic.ProjectFile
{
    ///<summary>
    ///This class provides all required functionality to handle the projectfile of a DSO
    ///application. It implements the singleton pattern.
    ///</summary>
    public class ProjectFileManager
    {
        /// <summary>
        /// Created eagerly when the type is initialised. The private constructor and Instance make
        /// this the only instance until Reset replaces it.
        /// </summary>
        static private readonly Siemens.EVDAVIO.TraceSwitch s_traceSwitch
            = new Siemens.EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_Projectfile", "Alle Traces im Zusammenhang mit dem Projectfile");
        static private ProjectFileManager m_instance = new ProjectFileManager();

        #region private variables

        private bool m_isValid = false;
        private string m_userRelevantErrorMessage = string.Empty;

        private SyskonProject m_currentProjectFile = null;
        private string m_currentProjectFilePath = string.Empty;
        private SyskonProject m_previousProjectFile = null;
        private string m_previousProjectFilePath = string.Empty;
        private bool m_currentProjectFileDirty = false;
        //for the case of a non existing project file flag is set to true.
        private bool m_newScdFile = false;
        private bool m_connectNewIEDs = false;

        private System.Collections.Specialized.StringCollection m_updatedIedNames =
            new System.Collections.Specialized.StringCollection();
        private System.Collections.Specialized.StringCollection m_newIedNames =
            new System.Collections.Specialized.StringCollection();
        private System.Collections.Specialized.StringCollection m_deletedIedNames =
            new System.Collections.Specialized.StringCollection();
        private System.Collections.Specialized.StringCollection m_renamedIedNames =
            new System.Collections.Specialized.StringCollection();
        private System.Collections.Hashtable m_oldIedNames
            = new System.Collections.Hashtable();
        private System.Collections.ArrayList m_allIeds = new System.Collections.ArrayList();
        #endregion

        #region public constants

        public const string ProjectFileBackupExtension = ".kpb";
        public const string ProjectFileExtension = ".kpf";

        #endregion

        #region public accessors
        public bool IsValid
        {
            get
            {
                // Valid only when an analysis or creation has succeeded and the loaded station has
                // a non-empty SCD path.
                if (m_isValid == false)
                {
                    return false;
                }

                // An empty station path counts as invalid even after a successful load.
                if (IEC61850StationInfo == null || IEC61850StationInfo.Path == null || IEC61850StationInfo.Path.Length == 0)
                {
                    return false;
                }

                return true;
            }

        }
        public string UserRelevantErrorMessage
        {
            get
            {
                return m_userRelevantErrorMessage;
            }
        }

        public string CurrentProjectFilePath
        {
            get
            {
                return m_currentProjectFilePath;
            }
        }

        public bool CurrentProjectFileDirty
        {
            get
            {
                return m_currentProjectFileDirty;
            }
        }

        public bool NewScdFile
        {
            get
            {
                return m_newScdFile;
            }
            set
            {
                m_newScdFile = value;
            }
        }

        public bool ConnectNewIEDs
        {
            get
            {
                return m_connectNewIEDs;
            }
        }

        public System.Collections.Specialized.StringCollection UpdatedIedNames
        {
            get
            {
                return m_updatedIedNames;
            }
        }

        public System.Collections.Specialized.StringCollection NewIedNames
        {
            get
            {
                return m_newIedNames;
            }
        }

        public System.Collections.Specialized.StringCollection DeletedIedNames
        {
            get
            {
                return m_deletedIedNames;
            }
        }

        public System.Collections.Specialized.StringCollection RenamedIedNames
        {
            get
            {
                return m_renamedIedNames;
            }
        }

        private System.Collections.Hashtable OldIedNames
        {
            get
            {
                return m_oldIedNames;
            }
        }
        #endregion

        #region public service methods

        # region Ied Manipulation
        public IedInfoCollection AllIedInfos
        {
            get
            {
                if (m_currentProjectFile == null)
                {
                    return null;
                }
                // A new wrapper is built on every access. Adding to or removing from it does not
                // change m_currentProjectFile.IED until the array is reassigned, as
                // AddIedToCurrentProject and RemoveIedFromCurrentProject do.
                return new IedInfoCollection(m_currentProjectFile.IED);
            }
        }


        public StationInfo IEC61850StationInfo
        {
            get
            {
                if (m_currentProjectFile == null)
                {
                    return null;
                }
                else
                {
                    return m_currentProjectFile.IEC61850Station;
                }
            }
        }

        public bool ScdExists
        {
            get
            {
                // Returns false without touching the disk when no valid project is loaded.
                if (IsValid == false)
                {
                    return false;
                }

                System.IO.FileInfo fileInfo = null;

                try
                {
                    fileInfo = new System.IO.FileInfo(IEC61850StationInfo.Path);
                }
                catch (System.Exception exc)
                {
                    HandleIOException(exc, IEC61850StationInfo.Path);
                    // An invalid SCD path is reported as "does not exist", with the reason left in
                    // UserRelevantErrorMessage.
                    return false;
                }

                return fileInfo.Exists;

            }
        }


        ///<summary>
        ///Adds an IED to the project file
        ///</summary>
        ///<param name="hierName">The hierarchical name of the IED</param>
        ///<param name="name">The name of the IED</param>
        ///<param name="path">The path to where the corresponding icd file is located</param>
        public bool AddIedToCurrentProject(string hierName, string name, string path)
        {
            // Mutations are refused until the project is valid, meaning analysed or created with a
            // station path.
            if (IsValid == false)
            {
                return false;
            }

            IedInfo ied = new IedInfo();

            ied.Name = name;
            ied.HierName = hierName;
            ied.Path = path;
            ied.IedId = System.Guid.NewGuid().ToString();

            IedInfoCollection iedInfos = new IedInfoCollection(m_currentProjectFile.IED);
            iedInfos.Add(ied);
            // The IED array is replaced as a whole, because the serialised project holds a plain
            // array that cannot grow in place.
            m_currentProjectFile.IED = (IedInfo[])iedInfos.ToArray(typeof(IedInfo));

            // Both flag setters look the device up by name, so they run once the entry exists.
            SetIedImportDateToCurrentLastWriteTime(name);


            SetIedExplicitUserImportFlag(name,true);

            return true;
        }

             ///<summary>
        ///Removes an IED from the current project
        ///</summary>         
        public bool RemoveIedFromCurrentProject(string iedName)
        {
            if (IsValid == false)
            {
                return false;
            }
            // The flag is written before removal and applies to the entry that matches by name.
            SetIedExplicitUserImportFlag(iedName, true);


            IedInfoCollection iedInfos = new IedInfoCollection(m_currentProjectFile.IED);
            // Returns false when no entry has this name, and the IED array is then left unchanged.
            if (iedInfos.RemoveIedByName(iedName) == false)
            {
                return false;
            }
            m_currentProjectFile.IED = (IedInfo[])iedInfos.ToArray(typeof(IedInfo));

            return true;
        }

       ///<summary>
        ///Analyzes the project file under the given path and stores the information
        ///in int the project file manager
        ///</summary>

        public bool AnalyzeProjectFile(string currentProjectFilePath)
        {
            if ((currentProjectFilePath == null) || (currentProjectFilePath.Length == 0))
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Nullreferenz als Parameter \"currentProjectFilePath\" übergeben. Fehler in aufrufender Methode wahrscheinlich", "ProjectFileManager.AnalyzeProjectFile");
                return false;
            }

            // The lists are replaced rather than cleared, so collections handed out earlier by the
            // accessors keep their old contents. m_oldIedNames and m_connectNewIEDs are not reset
            // here.
            ClearLists();

            // Checking for the existence of the old project file
            if (CheckIfPreviousFileExists(currentProjectFilePath))
            {
                // Both project files are found, perform double file analysis.
                return AnalyzeDoubleProjectFile(currentProjectFilePath, currentProjectFilePath = currentProjectFilePath + ProjectFileBackupExtension);
            }
            else
            {
                // There is no previous file, perform single file analysis.
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Kein Backup der Projektdatei: " + currentProjectFilePath + " vorhanden. Beginne mit der Analyse einer Projektdatei.", "ProjectFileManager.AnalyzeProjectFile");
                return AnalyzeSingleProjectFile(currentProjectFilePath);
            }
        }

        public void Reset()
        {
            // Reset only swaps the static instance. References to the old instance that callers
            // still hold keep their state and are no longer returned by Instance.
            m_instance = new ProjectFileManager();
        }

        ///<summary>
        ///Creates a project file at the given path. The current project file will be replaced.
        ///</summary>
        public bool CreateProjectFile(string path)
        {
            // The path must end with ".kpf". Anything else creates nothing.
            if ((path == null) || (path.Length == 0) || (!path.EndsWith(ProjectFileExtension)))
            {
                return false;
            }

            // Every occurrence of ".kpf" is replaced, not only the extension. For example
            // "C:\p\x.kpf" becomes "C:\p\x.scd".
            string scdFilePath = path.Replace(ProjectFileExtension, ".scd");

            m_currentProjectFilePath = path;

            m_currentProjectFile = new SyskonProject();
            // This assumes SyskonProject's constructor creates IEC61850Station, since it is
            // dereferenced without a null check.
            m_currentProjectFile.IEC61850Station.Path = scdFilePath;
            m_currentProjectFile.IEC61850Station.ObjectID = 0;
            m_currentProjectFile.IEC61850Station.HierName = string.Empty;
            m_currentProjectFile.IEC61850Station.ObjectType = ManagerObjectType.Station;
            m_currentProjectFile.IEC61850Station.Name = string.Empty;
            // Validity and the dirty flag are set before saving, so they stay set even if the save
            // below fails.
            m_isValid = true;
            m_currentProjectFileDirty = true;
            return SaveProjectfile();

        }

        public bool SaveProjectfile()
        {
            // Saving needs both a loaded project and a path; the path is set only by analysis or
            // CreateProjectFile.
            if (m_currentProjectFile == null || m_currentProjectFilePath.Length == 0)
            {
                return false;
            }

            System.Xml.Serialization.XmlSerializer ser
                = new System.Xml.Serialization.XmlSerializer(typeof(SyskonProject));

            // Sadly there is no way to make the new file writeable
            Siemens.Fenbelia.IEC61850Logic.Control.SclFileManager.Instance.RemoveWriteProtection(m_currentProjectFilePath);

            System.IO.StreamWriter outputStream = null;
            try
            {
                // append is false, so the file is truncated and rewritten as UTF-8.
                outputStream = new System.IO.StreamWriter(m_currentProjectFilePath, false, System.Text.Encoding.UTF8);

            }
            catch (System.Exception exc)
            {
                HandleIOException(exc, m_currentProjectFilePath);
                return false;
            }

            try
            {
                //the magic
                ser.Serialize(outputStream, m_currentProjectFile);
            }
            catch (System.Exception exc)
            {
                HandleIOException(exc, m_currentProjectFilePath);
                return false;
            }
            finally
            {
                // The writer is closed even when serialisation fails, so the file handle is
                // released. The file may then be left partly written.
                outputStream.Close();

            }
            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Projektdatei: " + m_currentProjectFilePath + " gespeichert", "ProjectFileManager.SaveProjectfile");
            return true;
        }

        ///<summary>
        ///Deletes the file currently in the property m_previousProjectFilePath
        ///</summary>
        public bool DeletePreviousProjectfile()
        {
            System.IO.FileInfo fileInfo = null;

            try
            {
                // The path comes from the last successful double analysis. It is empty if only
                // single analysis or CreateProjectFile has run.
                fileInfo = new System.IO.FileInfo(m_previousProjectFilePath);
            }
            catch (System.Exception exc)
            {
                HandleIOException(exc, m_previousProjectFilePath);
                return false;
            }

            try
            {
                // Deleting a file that does not exist does not throw, so this returns true in that
                // case too.
                fileInfo.Delete();
            }
            catch (System.Exception exc)
            {
                HandleIOException(exc, m_previousProjectFilePath);
                return false;
            }

            return true;
        }

        ///<summary>
        ///Copies the file currently in the property m_currentProjectFilPath
        ///to the same directory and filename but with the extension .kpb
        ///("kitsprojektsicherung")
        ///</summary>
        public bool BackupProjectfile()
        {
            System.IO.FileInfo fileInfo = null;

            try
            {
                fileInfo = new System.IO.FileInfo(m_currentProjectFilePath);
            }
            catch (System.Exception exc)
            {
                HandleIOException(exc, m_currentProjectFilePath);
                return false;
            }

            // remove write protection of later destination if exists ...
            Siemens.Fenbelia.IEC61850Logic.Control.SclFileManager.Instance.RemoveWriteProtection(fileInfo.FullName + ProjectFileBackupExtension);

            try
            {
                // ... then duplicate
                fileInfo.CopyTo(fileInfo.FullName + ProjectFileBackupExtension, true);
            }
            catch (System.Exception exc)
            { 
                HandleIOException(exc, fileInfo.FullName + ProjectFileBackupExtension);
                return false;
            }

            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError,
                "Backup der Projektdatei "
                + m_currentProjectFilePath + " mit der Endung .kpb angelegt.", "ProjectFileManager.BackupProjectFile");
            return true;
        }


        ///<summary>
        ///Sets a IED's needUpdate flag to the specified value.
        ///For normal use, you should not need this, but for testing and
        ///solving optimiser problems it's quite handy.
        ///</summary>
        ///<param name="name">the IED's name as it is in the ied_conf.dbf and STATION file</param>
        ///<param name="needUpdate">the value to set the flag to</param>
        ///<returns>true, when successful</returns>
        public bool SetIedNeedUpdateFlag(string iedName, bool needUpdate)
        {

            // Name lookups are exact and case-sensitive. The first entry with a matching name
            // wins.
            if ((iedName == null) || (iedName.Length == 0) || (m_currentProjectFile == null))
            {

                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültiger Aufrufparameter/Projektdatei nicht geladen.", "ProjectFileManager.SetIedNeedUpdateFlag");
                return false;
            }

            IedInfo iedInfo = FindIedInfoByName(iedName);

            if (iedInfo == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Das angegebene Ied: " + iedName + " existert nicht in der Projektdatei, die Methode gibt false zurück", "ProjectFileManager.SetIedNeedUpdateFlag");
                return false;
            }

            iedInfo.NeedUpdate = needUpdate;
            // Setting the Specified companion is what makes XmlSerializer write the value. Without
            // it, the flag would be lost on save.
            iedInfo.NeedUpdateSpecified = true;

            // The stack trace is built on every call, even when verbose tracing is off, so the
            // caller shows up in the trace.
            System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace();
            Siemens.EVDAVIO.Trace.WriteLineIf(
                s_traceSwitch.TraceVerbose,
                "Für das Ied: " + iedName + " wurde in der Projektdatei das NeedUpdate-Flag auf " + needUpdate.ToString() + " gesetzt." + t.ToString(),
                "ProjectFileManager.SetIEdNeedUpdateFlag");
            return true;
        }


        ///<summary>
        ///Gets a IED's needUpdate flag value from the project file.
        ///For normal use, you should not need this, but for testing and
        ///solving optimiser problems it's quite handy.
        ///</summary>
        ///<param name="name">the IED's name as it is in the ied_conf.dbf and STATION file</param>
        ///<returns>true, when the flag was set</returns>
        public bool GetIedNeedUpdateFlag(string iedName)
        {
            if ((iedName == null) || (iedName.Length == 0) || (m_currentProjectFile == null))
            {

                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültiger Aufrufparameter/Projektdatei nicht geladen.", "ProjectFileManager.GetIedNeedUpdateFlag");
                return false;
            }

            foreach (IedInfo iedInfo in this.AllIedInfos)
            {
                if (iedInfo.Name == iedName)
                {
                    // An unspecified flag reads as false.
                    return iedInfo.NeedUpdateSpecified ? iedInfo.NeedUpdate : false;
                }
            }

            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Das angegebene Ied: " + iedName + " existert nicht in der Projektdatei, die Methode gibt false zurück", "ProjectFileManager.GetIedNeedUpdateFlag");
            return false;
        }


        ///<summary>
        ///Gets all IEDs NeedUpdate flag values from the project file.
        ///For normal use, you should not need this, but for testing and
        ///solving optimiser problems it's quite handy.
        ///</summary>
        ///<returns>a Hashtable with all IED names as key</returns>
        public System.Collections.Hashtable GetAllIEDNeedUpdateFlags()
        {
            System.Collections.Hashtable res = new System.Collections.Hashtable();

            // Throws if no project is loaded, because AllIedInfos is then null.
            foreach (IedInfo iedInfo in this.AllIedInfos)
            {
                // If names repeat, only the first entry's flag is kept.
                if (!res.ContainsKey(iedInfo.Name))
                {
                    res.Add(iedInfo.Name,
                        iedInfo.NeedUpdateSpecified ? iedInfo.NeedUpdate : false);
                }
            }
            return res;
        }


        ///<summary>
        ///Sets all IEDs in the Hashtable's NeedUpdate flag value in the project file.
        ///For normal use, you should not need this, but for testing and
        ///solving optimiser problems it's quite handy.
        ///</summary>
        ///<param name="name">Hashtable with all IED names as key and bool values</param>
        ///<returns>true, when successful</returns>
        public bool SetAllIEDNeedUpdateFlags(System.Collections.Hashtable iedNames2UpdateFlags)
        {

            if (iedNames2UpdateFlags == null)
            {
                return false;
            }

            foreach (string key in iedNames2UpdateFlags.Keys)
            {
                // Names that are unknown or empty are only traced. The overall result stays true,
                // and a non-bool value throws on the cast.
                this.SetIedNeedUpdateFlag(key, (bool)iedNames2UpdateFlags[key]);
            }

            return true;
        }

        ///<summary>
        ///Finds an IedInfo element by name in the current ProjectFile
        ///</summary>
        ///<param name="iedName">the IED's name</param>
        ///<returns>the IedInfo element or null</returns>
        private IedInfo FindIedInfoByName(string iedName)
        {
            // Enumerating a null AllIedInfos throws. Public callers check m_currentProjectFile
            // first, except PushIPData.
            foreach (IedInfo iedInfo in AllIedInfos)
            {
                if (iedInfo.Name == iedName)
                {
                    return iedInfo;
                }
            }
            return null;
        }

        ///<summary>
        ///Sets a IED's ExplicitUserImport flag to the specified value.
        ///For normal use, you should not need this, but for testing and
        ///solving optimiser problems it's quite handy.
        ///</summary>
        ///<param name="name">the IED's name as it is in the ied_conf.dbf and STATION file</param>
        ///<param name="needUpdate">the value to set the flag to</param>
        ///<returns>true, when successful</returns>
        public bool SetIedExplicitUserImportFlag(string iedName, bool explicitUserImport)
        {

            if ((iedName == null) || (iedName.Length == 0) || (m_currentProjectFile == null))
            {

                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültiger Aufrufparameter/Projektdatei nicht geladen.", "ProjectFileManager.SetIedExplicitUserImportFlag");
                return false;
            }

            IedInfo iedInfo = FindIedInfoByName(iedName);

            if (iedInfo == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Das angegebene Ied: " + iedName + " existert nicht in der Projektdatei, die Methode gibt false zurück", "ProjectFileManager.SetIedExplicitUserImportFlag");
                return false;
            }

            iedInfo.ExplicitUserImport = explicitUserImport;
            // As with NeedUpdate, the Specified flag must be set or the value is not serialised.
            iedInfo.ExplicitUserImportSpecified = true;
            Siemens.EVDAVIO.Trace.WriteLineIf(
                s_traceSwitch.TraceVerbose,
                "Für das Ied: " + iedName + " wurde in der Projektdatei das ExplicitUserImportFlag auf " + explicitUserImport.ToString() + " gesetzt.",
                "ProjectFileManager.SetIedExplicitUserImportFlag");
            return true;
        }

        ///<summary>
        ///Sets the global sclImportPossible flag, that enables the user to turn sclImport off for this project file
        ///</summary>
        ///<param name="importPossible">The new state of the flag</param>
        ///<returns>true if successful, false when the project file is not loaded</returns>
        public bool SetSclImportPossibleFlag(bool importPossible)
        {
            if (m_currentProjectFile == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Die Methode wurde aufgerufen, ohne das eine Projektdatei eingelesen wurde. Sie gibt False zurück", "ProjectFileManager.SetSclImportPossibleFlag");
                return false;
            }

            if (m_currentProjectFile.IEC61850Station == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Die Methode wurde aufgerufen, ohne das eine gültige Projektdatei im Speicher vorliegt", "ProjectFileManager.SetSclImportPossibleFlag");
                return false;
            }

            m_currentProjectFile.IEC61850Station.SCDImportPossible = importPossible;
            // Without the Specified flag the value would be left out of the saved file.
            m_currentProjectFile.IEC61850Station.SCDImportPossibleSpecified = true;

            return true;

        }


        ///<summary>
        ///Sets the DateSpecified value of an IedInfo object to true, resulting in a serialization
        ///of that value when SaveProjectFile() is called. Also set the Date flag to the time of
        ///the last write access of the icd file. (Shown as Date in the projectfile)
        ///</summary>
        ///<param name="iedName">the IED's name as it is in the ied_conf.dbf and STATION file</param>
        ///<returns>true, when sucessfull</returns>
        public bool SetIedImportDateToCurrentLastWriteTime(string iedName)
        {

            if ((iedName == null) || (iedName.Length == 0) || (m_currentProjectFile == null))
            {

                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültiger Aufrufparameter/Projektdatei nicht geladen.", "ProjectFileManager.SetIedImportDateToPresent");
                return false;
            }

            IedInfo iedInfo = FindIedInfoByName(iedName);

            if (iedInfo == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Das angegebene Ied existiert nicht in der Projektdatei -> Die Methode gibt False zurück.", "ProjectFileManager.SetIedImportDateToPresent");
                return false;
            }

            System.IO.FileInfo fileInfo = null;

            try
            {
                fileInfo = new System.IO.FileInfo(iedInfo.Path);
            }
            catch (System.Exception exc)
            {
                HandleIOException(exc, iedInfo.Path);
                return false;
            }
            // LastWriteTime is stored in local time. IsIcdFileUpdated compares against the same
            // property, so the two readings stay consistent. For a missing file this is a fixed
            // placeholder time rather than an error.
            iedInfo.Date = fileInfo.LastWriteTime;
            iedInfo.DateSpecified = true;
            return true;
        }

        /// <summary>
        /// Clears the import date of the given IED in the loaded project file.
        /// </summary>
        /// <param name="iedName">the IEDs name</param>
        /// <returns>true, when successfull</returns>
        public bool ClearIedImportDate(string iedName)
        {

            if ((m_currentProjectFile == null) || (iedName == null) || (iedName.Length == 0))
            {

                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Ungültige Parameter/Projektdatei nicht geladen", "ProjectFileManager.SetIedImportDateToPresent");
                return false;
            }

            IedInfo iedInfo = FindIedInfoByName(iedName);

            if (iedInfo == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Das angegebene Ied existiert nicht in der Projektdatei -> Die Methode gibt False zurück.", "ProjectFileManager.SetIedImportDateToPresent");
                return false;
            }

            // Only the Specified flag is cleared, so the old Date stays in memory but is not
            // written on save.
            iedInfo.DateSpecified = false;
            return true;
        }

        ///<summary>
        ///Sets the IEC 61850 Station's GracefullyShutdown flag to true. 
        ///The next time the logic is reset, it will set the states correctly,
        ///to simulate the station in the meantime has been running.
        ///(Sets the GracefullyShutdownSpecified flag to true)
        ///</summary>
        ///<returns>true when successfull, false when no project file loaded</returns>
        public bool GracefullyShutdownFlag
        {
            set
            {
                // Without a loaded project the assignment is silently ignored.
                if (m_currentProjectFile != null)
                {
                    m_currentProjectFile.GracefullyShutdown = value;
                    m_currentProjectFile.GracefullyShutdownSpecified = true;
                }
            }

            get
            {
                if (m_currentProjectFile == null)
                {
                    return false;
                }

                // An unspecified flag reads as false, as if the last shutdown was not graceful.
                if (!m_currentProjectFile.GracefullyShutdownSpecified)
                {
                    return false;
                }
                return m_currentProjectFile.GracefullyShutdown;
            }
        }

        ///<summary>
        ///Gets the name of an updated IED (Renamed) in the last station administration session
        ///</summary>
        ///<param name="renamedIEDName">The new (renamed) name of the IED</param>
        ///<returns>Name of the IED in the previous project file or empty string if no
        ///previous IED could be found</returns>
        public string GetOldNameOfRenamedIed(string renamedIEDName)
        {
            // Keys are new names, values are the previous names from the last double analysis.
            if (Instance.OldIedNames.ContainsKey(renamedIEDName))
            {
                return (Instance.OldIedNames[renamedIEDName]) as string;
            }

            return string.Empty;
        }

        ///<summary>
        ///Tests if a status string is the name of an old IED
        ///</summary>
        ///<param name="iedName">Something, you want to test if it's an old IED Name</param>
        ///<returns>True if it is an old IED name</returns>
        public bool IsOldNameOfRenamedIED(string iedName)
        {
            if (Instance.OldIedNames.ContainsValue(iedName))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Convert Old To New Name
        /// </summary>
        /// <param name="oldName"></param>
        /// <returns></returns>
        public string GetNewNameOfRenamedIED(string oldName)
        {
            // Linear search over the values. If several new names had the same old name, the first
            // entry the Hashtable yields is returned.
            foreach (System.Collections.DictionaryEntry de in OldIedNames)
            {
                if (oldName == de.Value as string)
                {
                    return de.Key as string;
                }
            }
            return string.Empty;
        }

        ///<summary>
        ///Provides a single static instance of the ProjectFileManager(Singleton Pattern)
        ///</summary>
        ///<returns>the static instance of the ProjectFileManager</returns>
        public static ProjectFileManager Instance
        {
            get
            {
                return m_instance;
            }
        }

        public void PushIPData(string iedName, string ipAddr, string subnetMask, string standardGateway)
        {
            IedInfo iedInfo = FindIedInfoByName(iedName);

            if (iedInfo == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not push IP Address to Project File iedName:" + iedName);
                return;
            }
            // The IPInfo block is created on first use, even when no address is pushed.
            if (iedInfo.IPInfo == null)
            { iedInfo.IPInfo = new IPInfo(); }
            // All three values are written together, and only when an address is given. A null or
            // empty address leaves any stored data unchanged.
            if (ipAddr != null && ipAddr != string.Empty)
            {
                iedInfo.IPInfo.IPAddress = ipAddr;
                iedInfo.IPInfo.SubnetMask = subnetMask;
                iedInfo.IPInfo.StandardGateway = standardGateway;
            }

        }
        #endregion
        #endregion

        #region private methods


        private ProjectFileManager()
        {
            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Instanz von ProjectFileManager wurde erstellt.", "ProjectFileManager.ProjectFileManager");
        }

        private SyskonProject ReadProjectfile(string pathCurrentProjectfile)
        {
            SyskonProject theProjectfile = null;
            System.IO.StreamReader inputStream = null;
            try
            {
                inputStream = new System.IO.StreamReader(pathCurrentProjectfile);
            }
            catch (System.Exception exc)
            {
                HandleIOException(exc, pathCurrentProjectfile);
                return null;
            }
            try
            {
                System.Xml.Serialization.XmlSerializer xmldeserializer;

                xmldeserializer = new System.Xml.Serialization.XmlSerializer(typeof(SyskonProject));
                theProjectfile = (SyskonProject)xmldeserializer.Deserialize(inputStream);

            }
            catch (System.Exception exc)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Exception aufgetreten:" + exc.ToString() + exc.Message + exc.StackTrace, "ProjectFileManager.ReadProjectfile");
                // Only InvalidOperationException is turned into a user message and a null result.
                // XmlSerializer reports malformed or mismatching XML as that type. Every other
                // exception propagates to the caller.
                switch (exc.GetType().ToString())
                {
                    case "System.InvalidOperationException":
                        m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.ProjectFileInvalid");
                        break;

                    default:
                        throw exc;
                }
                return null;
            }
            finally
            {
                // The stream is closed on every path out of the deserialisation, including a
                // rethrow.
                inputStream.Close();
            }
            return theProjectfile;
        }


        /**** New complete ProjectStructure *****/
        ///<summary>
        ///Triest to find all new IEDs in the current project filecompared to the previous project file
        ///</summary>
        ///<returns>True if found</returns>
        private System.Collections.Specialized.StringCollection FindNewIEDs(System.Collections.ArrayList currentIEDs, System.Collections.ArrayList previousIEDs)
        {
            System.Collections.Specialized.StringCollection iedNames = new System.Collections.Specialized.StringCollection();
            bool isNewIed;
            // Eine Schleife wird erstellt, um alle IEDs der aktuellen Projektdatei vorgaben werden solle
            // durchzusuchen und zu gucken, ob die auch in der vorherigen Projektdatei enthalten waren.
            // each Ied from the current statio administation is looked for in theprevious project file
            // example: when you dont find it in the previous project file, it is a new ied
            foreach (IedInfo currentIED in currentIEDs)
            {
                //at the beginning, assume we are working with a newly impored device (i.e. never or unsucessfully imported into projekt)
                isNewIed = true;

                //ignore if set to "don't show the new IEDs again"
                if (currentIED.ExplicitUserImport)
                {
                    continue;
                }

                foreach (IedInfo previousIED in previousIEDs)
                {
                    //if it is in the previous project file, dont add the ied  to the new ied  paket
                    //currentIED.IedID = id for each ied, specified in schl file
                    if (currentIED.IedId == previousIED.IedId)
                    {
                        isNewIed = false;
                        break;
                    }
                }

                if (isNewIed)
                {
                    Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Das IED " + currentIED.Name + " wird in die Liste der neuen IEDs aufgenommen.", "ProjectFileManager.AnalyzeDoubleProjectFile");
                    // A newly found device gets NeedReimport set to false and marked as specified.
                    // From then on its update decision in IsIcdFileUpdated follows the flag rather
                    // than the file timestamp.
                    currentIED.NeedReimportSpecified = true;
                    currentIED.NeedReimport = false;
                    iedNames.Add(currentIED.Name);
                }
            }
            return iedNames;
        }

        ///<summary>
        ///Triest to find all IEDs that are missing in the current project file comapered to the previous
        ///project file
        ///</summary>
        ///<returns>True if found</returns>
        private System.Collections.Specialized.StringCollection FindDeletedIEDs(System.Collections.ArrayList currentIEDs, System.Collections.ArrayList previousIEDs)
        {
            System.Collections.Specialized.StringCollection iedNames = new System.Collections.Specialized.StringCollection();

            bool isUpdated;

            foreach (IedInfo previousIED in previousIEDs)
            {
                isUpdated = true;

                foreach (IedInfo currentIED in currentIEDs)
                {
                    if (currentIED.IedId == previousIED.IedId)
                    {
                        isUpdated = false;
                        break;
                    }
                }

                if (isUpdated)
                {
                    Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das IED " + previousIED.Name + " wird in die Liste der aus der SCD zu entfernenden IEDs aufgenommen.", "ProjectFileManager.AnalyzeDoubleProjectFile");
                    iedNames.Add(previousIED.Name);
                }
            }
            return iedNames;
        }

        ///<summary>
        ///Triest to find all IEDs that are changed in the current project file comapered to the previous
        ///project file
        ///</summary>
        ///<returns>True if found</returns>
        private System.Collections.Specialized.StringCollection FindUpdatedIEDs(System.Collections.ArrayList currentIEDs, System.Collections.ArrayList previousIEDs)
        {
            System.Collections.Specialized.StringCollection iedNames = new System.Collections.Specialized.StringCollection();

            foreach (IedInfo currentIED in currentIEDs)
            {
                foreach (IedInfo previousIED in previousIEDs)
                {
                    if (currentIED.IedId == previousIED.IedId)
                    {

                        if (IsIcdFileUpdated(previousIED, currentIED))
                        {
                            iedNames.Add(currentIED.Name);
                        }

                    }
                }
            }
            return iedNames;
        }

        ///<summary>
        ///Triest to find all renamed IEDs in the current project file comapered to the previous project file
        ///</summary>
        ///<returns>True if found</returns>
        private System.Collections.Specialized.StringCollection FindRenamedIEDs(System.Collections.ArrayList currentIEDs, System.Collections.ArrayList previousIEDs, out System.Collections.Hashtable oldIEDNames)
        {
            System.Collections.Specialized.StringCollection iedNames = new System.Collections.Specialized.StringCollection();
            oldIEDNames = new System.Collections.Hashtable();

            foreach (IedInfo currentIED in currentIEDs)
            {

                foreach (IedInfo previousIED in previousIEDs)
                {
                    // Check whether the device names are different in both project files and
                    // the IedID is the same in both project files. The check for the different names
                    // is done to make this function faster. Missing device names will not be found.
                    // example: if Bay Controller is set to Leitsytemobjekt and his name is changed, the new devicename willnot found in the previois
                    //begining of the if statment:: only if IedID are equal (IedID is spezified in SCL File

                    if (currentIED.IedId == previousIED.IedId && previousIED.Name != currentIED.Name)
                    {
                        Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceInfo, "IED" + currentIED.Name + " hiess zuvor " + previousIED.Name + " und wird zur Liste der umbenannten Geräte hinzugefügt.", "ProjectFileManager.AnalyzeDoubleProjectFile");
                        iedNames.Add(currentIED.Name);

                        // Two current devices with the same new name but different previous names
                        // would make the old-name lookup ambiguous. So the whole analysis is
                        // marked invalid and null is returned; the caller checks for that null.
                        if (!oldIEDNames.ContainsKey(currentIED.Name))
                        {
                            oldIEDNames.Add(currentIED.Name, previousIED.Name);
                        }
                        else
                        {
                            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Ein IED-Name wurde in der Anlagenverwaltung doppelt vergeben", "ProjectFileManager");
                            // Setting m_isValid to false here makes IsValid false and blocks every
                            // mutating method until a later analysis succeeds.
                            m_isValid = false;
                            return null;
                        }
                    }
                }
            }
            return iedNames;
        }

        ///<summary>
        ///Reads two project files
        ///</summary>
        ///<param name="currentProjectFilePath">Path to the current project file</param>
        ///<param name="previousProjectFilePath">Path to the previous project file</param>
        ///<returns>True if successfull</returns>
        private bool ReadDoubleProjectFile(string currentProjectFilePath, string previousProjectFilePath)
        {
            if ((currentProjectFilePath == null) || (currentProjectFilePath.Length == 0) || (previousProjectFilePath == null) || (previousProjectFilePath.Length == 0))
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Nullreferenz als Parameter \"PreviousProjectFilePath\" übergeben. Fehler in aufrufender Methode wahrscheinlich", "ProjectFileManager.AnalyzeDoubleProjectFile");
                return false;
            }

            SyskonProject currentSyskonProjectfile = this.ReadProjectfile(currentProjectFilePath);

            if (currentSyskonProjectfile == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Nullreferenz als Ergebnis der Methode \"ProjectFileManager.ReadProjectFile\" erhalten. Wahrscheinliche Ursache Fehlerhafte Projektdatei oder fehlendes Projektdateibackup.", "ProjectFileManager.AnalyzeDoubleProjectFile");
                return false;
            }

            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Projektdatei erfolgreich eingelesen. Beginne mit der Analyse...", "ProjectFileManager.AnalyzeDoubleProjectFile");

            // Einlesen der gesicherten Daten

            SyskonProject previousSyskonProjectfile = this.ReadProjectfile(previousProjectFilePath);

            if (previousSyskonProjectfile == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Nullreferenz als Ergebnis der Methode \"ProjectFileManager.ReadProjectFile\" erhalten. Wahrscheinliche Ursache Fehlerhafte oder fehlendes Projektdateibackup.", "ProjectFileManager.AnalyzeDoubleProjectFile");
                return false;
            }

            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Projektdatei Backup erfolgreich eingelesen. Beginne mit der Analyse...", "ProjectFileManager.AnalyzeDoubleProjectFile");


            // The fields are assigned only after both files have been read. A failure on either
            // file therefore leaves the previously loaded project untouched.
            m_currentProjectFile = currentSyskonProjectfile;
            m_currentProjectFilePath = currentProjectFilePath;
            m_previousProjectFile = previousSyskonProjectfile;
            m_previousProjectFilePath = previousProjectFilePath;


            return true;
        }

        private bool AnalyzeDoubleProjectFile(string currentProjectFilePath, string previousProjectFilePath)
        {
            if (!ReadDoubleProjectFile(currentProjectFilePath, previousProjectFilePath))
            {
                return false;
            }

            // Listen anlegen
            System.Collections.ArrayList previousIEDs = new System.Collections.ArrayList();
            if (m_previousProjectFile.IED != null)
            {
                previousIEDs.AddRange(m_previousProjectFile.IED);
            }

            System.Collections.ArrayList currentIEDs = new System.Collections.ArrayList();
            if (m_currentProjectFile.IED != null)
            {
                currentIEDs.AddRange(m_currentProjectFile.IED);
            }



            //new IED, deleted IED, updated IED, renamed IED

            m_newIedNames = FindNewIEDs(currentIEDs, previousIEDs);
            // The four lists are independent passes over the same two arrays. Their order matters
            // only for FindRenamedIEDs, which must run last because a null result aborts before
            // m_connectNewIEDs and m_isValid are set.
            m_deletedIedNames = FindDeletedIEDs(currentIEDs, previousIEDs);
            m_updatedIedNames = FindUpdatedIEDs(currentIEDs, previousIEDs);
            // m_oldIedNames maps new name to previous name, for example "Q02" to "Q01". It is the
            // data behind GetOldNameOfRenamedIed, IsOldNameOfRenamedIED and
            // GetNewNameOfRenamedIED.
            m_renamedIedNames = FindRenamedIEDs(currentIEDs, previousIEDs, out m_oldIedNames);
            if (m_renamedIedNames == null)
            {
                // FindRenamedIEDs fehlgeschlagen, es wurden verschiedene IEDs mit dem selben Namen eingelesen
                m_isValid = false;
                return false;
            }

            // Wenn ein neues IED hinzugefügt wurde oder alle alten IEDs entfernt wurden, neue Verbindungen aufbauen.
            // Sonst bleiben im Manager die alten Verbindungen über die Informationen aus der ersten Projektdatei
            // erhalten. 

            //without this flag, there were problems when the first deleted IED  was imported and Fenbelia_DIR starts not fresh
            // besondere Falls wenn die gesteuerte kompletten ied_conf.dbf ersetzt werden sollte;
            if ((currentIEDs.Count > 0 && previousIEDs.Count == 0) ||
                (currentIEDs.Count > 0 && (previousIEDs.Count == m_deletedIedNames.Count)))
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "The flag m_m_connectNewIEDs is set to true. CurrentIEDs.Count=" + currentIEDs.Count.ToString() + "previousIEDs.Count=" + previousIEDs.Count.ToString(), "ProjectFileManager.AnalyzeDoubleProjectFile");
                m_connectNewIEDs = true;
            }

            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Die Auswertung der Projektdatei bezüglich der IEDs ist abgeschlossen.", "ProjectFileManager.PopulateLists");
            // Validity is set only after all four lists have been built. A failed read or a
            // duplicate rename leaves the earlier m_isValid value or false.
            m_isValid = true;

            return true;
        }

        ///<summary>
        ///Detects if the given IED is detected as updated in the current project filecompared to the previous project file
        ///</summary>
        ///<returns>True if detected</returns>
        private bool IsIcdFileUpdated(IedInfo iedPreviousProject, IedInfo iedCurrentProject)
        {
            // An explicit NeedReimport setting decides alone and replaces the timestamp check.
            // When it is true, it is cleared here, so the device is reported as updated only once
            // per flag setting. The cleared value reaches disk only when the project file is saved
            // later.
            if (iedCurrentProject.NeedReimportSpecified)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Need reimport flag found for IED: " + iedCurrentProject.Name + ", using reimport flag for update decision.", "ProjectFileManager.IsIcdFileUpdated");
                if (iedCurrentProject.NeedReimport)
                {
                    Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "IED" + iedCurrentProject.Name + " wird zur Liste der zu aktualisierenden Geräte hizugefügt.", "ProjectFileManager.IsIcdFileUpdated");
                    Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Resetting IED Need Reimport Flag for:" + iedCurrentProject.Name, "ProjectFileManager.IsIcdFileUpdated");
                    iedCurrentProject.NeedReimport = false;
                    return true;
                }
                return false;
            }
            else
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "No Need reimport flag found for IED: " + iedCurrentProject.Name + ", using icd timestamps for update.", "ProjectFileManager.IsIcdFileUpdated");
                // A previous entry without a date is only traced here. The decision still falls to
                // the timestamp comparison below.
                if (iedPreviousProject.DateSpecified == false)
                {
                    // Das IED ist nicht neu, hat aber keinen Zeitstempel. Die Projektdatei wurde manipuliert
                    Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Das IED " + iedCurrentProject.Name + "wurde bereits zu einem früheren Zeitpunkt importiert,jedoch nicht mit einem Zeitstempel gespeichert. Mögliche Ursache: Manipulierte Projektdatei.Das IED wird in die Liste der zu aktualisierenden IEDs aufgenommen", "ProjectFileManager.IsIcdFileUpdated");
                }

                System.IO.FileInfo fileInfo = null;

                try
                {
                    fileInfo = new System.IO.FileInfo(iedCurrentProject.Path);
                }
                catch (System.Exception exc)
                {
                    HandleIOException(exc, iedCurrentProject.Path);
                    // If the ICD path cannot be turned into a FileInfo, the device is treated as
                    // not updated. The reason is left in UserRelevantErrorMessage.
                    return false;
                }

                // Compares the stored Date exactly with the ICD file's current LastWriteTime. Any
                // difference, earlier or later, counts as an update. If the stored Date was never
                // specified, it holds the type's default and so almost surely differs, which puts
                // the device on the update list.
                if (iedCurrentProject.Date != fileInfo.LastWriteTime)
                {
                    Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceInfo, "IED" + iedCurrentProject.Name + " wird zur Liste der zu aktualisierenden Geräte hizugefügt.", "ProjectFileManager.IsIcdFileUpdated");
                    return true;
                }
                else
                {
                    return false;
                }


            }
        }


        ///<summary>
        ///Reads an existing project file, usually the data read from here has been previously
        ///saved in the projectfile manager.
        ///</summary>
        ///<param name="currentProjectFilePath">Path to the current projectfile</param>
        ///<Returns>True if reading was successfull</Returns>
        private bool AnalyzeSingleProjectFile(string currentProjectFilePath)
        {
            // This runs before the path check and the read, so NewScdFile is true even when the
            // single-file analysis fails.
            m_newScdFile = true;

            if (currentProjectFilePath == null || currentProjectFilePath.Length == 0)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Nullreferenz als Parameter \"PreviousProjectFilePath\" übergeben. Fehler in aufrufender Methode wahrscheinlich", "ProjectFileManager.PopulateLists");
                return false;
            }

            SyskonProject currentSyskonProjectfile = this.ReadProjectfile(currentProjectFilePath);

            if (currentSyskonProjectfile == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "ProjectFileManager.ReadProjectfile hat eine Nullreferenz zurückgegben. Die Datei " + currentProjectFilePath + " konnte nicht ausgewertet werden", "ProjectFileManager.PopulateLists");
                //Fehlermeldung und runter
                return false;
            }

            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Projektdatei: " + currentProjectFilePath + " eingelesen.", "ProjectFileManager.PopulateLists");

            // A project file without IED entries is accepted. The new list stays empty, and the
            // analysis still succeeds and requests connections.
            if (currentSyskonProjectfile.IED == null)
            {
                Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Die Projektdatei " + currentProjectFilePath + " enhielt keine IED Einträge.", "ProjectFileManager.PopulateLists");
            }
            else
            {
                foreach (IedInfo iedInfo in currentSyskonProjectfile.IED)
                {
                    // With no backup to compare against, every device not marked
                    // ExplicitUserImport counts as new. It gets the same NeedReimport
                    // initialisation as in FindNewIEDs.
                    if (!iedInfo.ExplicitUserImport)
                    {
                        Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "IED " + iedInfo.Name + " wurde in die Liste der neuen IEDs aufgenommen.", "ProjectFileManager.PopulateLists");
                        iedInfo.NeedReimportSpecified = true;
                        iedInfo.NeedReimport = false;
                        m_newIedNames.Add(iedInfo.Name);
                    }
                }
            }

            // Neue IED Verbindungen mit den Informationen aus der vorhandenen Projektdatei aufbauen.
            // (Alle Geräte + alle Importzeiten)
            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "The flag m_connectNewIEDs is set to true", "ProjectFileManager.AnalyzeSingleProjectFile");
            // Single-file analysis always requests new connections, whatever the device count.
            m_connectNewIEDs = true;

            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Die Auswertung der Projektdatei bezüglich der IEDs ist abgeschlossen.", "ProjectFileManager.PopulateLists");
            // m_previousProjectFile and its path are not touched here, so they keep values from
            // any earlier double analysis.
            m_currentProjectFile = currentSyskonProjectfile;
            m_currentProjectFilePath = currentProjectFilePath;
            m_isValid = true;

            return true;
        }

        ///<summary>
        ///Checks if a backup project file exists
        ///</summary>
        ///<returns>True if .kpb file exists</returns>
        private bool CheckIfPreviousFileExists(string currentProjectFilePath)
        {
            // The backup path is the full project path with ".kpb" appended, so "a.kpf" becomes
            // "a.kpf.kpb". BackupProjectfile writes to that same name.
            string previousProjectFilePath = currentProjectFilePath = currentProjectFilePath + ProjectFileBackupExtension;

            //Check File Status
            System.IO.FileInfo fileInfo = null;

            try
            {
                fileInfo = new System.IO.FileInfo(previousProjectFilePath);
            }
            catch (System.Exception exc)
            {
                HandleIOException(exc, previousProjectFilePath);
                return false;
            }

            // Only the backup's existence decides between double and single analysis. Whether the
            // current file exists is checked later, when it is read.
            return fileInfo.Exists;
        }

        private void HandleIOException(System.Exception exc, string path)
        {
            string errorTitle = string.Empty;

            // Dispatch uses the exact runtime type name, so subclasses fall to the default case
            // unless they are listed. That is why FileNotFoundException and
            // DirectoryNotFoundException need cases of their own besides IOException.
            switch (exc.GetType().ToString())
            {
                case "System.Security.SecurityException":
                    errorTitle = "Sicherheitsfehler! Mögliche Ursache: Feherhafte einstellungen der Security Attribute der Application Domain\n";
                    m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.SecurityException", path);
                    break;

                case "System.ArgumentException":
                    errorTitle = "Programmfehler! Pfad zur Projektdatei enthielt ungültige Zeichen, bestand nur aus Whitespaces oder war ein leerer string\n";
                    m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.PathArgument", path);
                    break;

                case "System.UnauthorizedAccessException":
                    errorTitle = "Zugriff auf die Projektdatei wurde verweigert";
                    m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.AccessDenied", path);
                    break;

                case "System.IO.PathTooLongException":
                    // The text claims a limit of 256 characters; the limit that applies is set by
                    // the framework's path handling.
                    errorTitle = "Programmfehler! Pfad nach Expandierung oder Dateiname was länger als 256 Zeichen";
                    m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.PathTooLong", path);
                    break;

                case "System.NotSupportedException":
                    errorTitle = "Pfadname enhielt ':' (z.B.) Netzwerkpfad";
                    m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.NotSupported", path);
                    break;


                // Not-found errors set only the user message, with no title. The trace below then
                // starts directly with the exception text.
                case "System.IO.FileNotFoundException":
                    m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.FileNotFound", path);
                    break;

                case "System.IO.DirectoryNotFoundException":
                    m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.FileNotFound", path);
                    break;

                case "System.IO.IOException":
                    m_userRelevantErrorMessage = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("IO.NotSpecified", path);
                    break;

                default:
                    // Exception types not listed are rethrown, so callers that expect a false
                    // return can still see an exception.
                    throw exc;
            }
            Siemens.EVDAVIO.Trace.WriteLineIf(
                s_traceSwitch.TraceError,
                errorTitle + "Exception aufgetreten: " + exc.ToString() + exc.Message + exc.StackTrace,
                "ProjectFileManager.HandleException");
        }

        ///<summary>
        ///Clears all lists of IED names
        ///</summary>
        private void ClearLists()
        {
            m_deletedIedNames = new System.Collections.Specialized.StringCollection();
            m_newIedNames = new System.Collections.Specialized.StringCollection();
            m_updatedIedNames = new System.Collections.Specialized.StringCollection();
            m_renamedIedNames = new System.Collections.Specialized.StringCollection();
        }

        #endregion
    }
}
