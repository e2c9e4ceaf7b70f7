using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Garlalin.XmlParserNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Msg;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Import an ICD file to be used as another IED in the current project.
	/// The .ICD is preferont, which is defined in IEC61850 Part 6.3
	/// We also allow .IID files to be imported.
	/// </summary>
	[Serializable]
	public class ImportIcd : CompositeCommand
	{
		private static TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_ImportIcd", "Alle Traces das Kommando ImportIcd betreffend.");
		private static TraceSwitch s_traceSwitch_ConnAP = new TraceSwitch("FENBELIA_IEC61850Logic_ImportIcd_TraceAPState", "Enables a very bubbly trace for tracing ConnectedAP states. Usefull for debugging the merging.");

		/// <summary>
		/// Static and shared by every ImportIcd instance, so type state carries over between
		/// imports until ResetDataTypeImporter is called.
		/// </summary>
		private static DataTypeImporter s_dataTypeImporter = new DataTypeImporter();

		#region private fields
		/// Full path of the IEC61850 file, that shall be importet.
		private string m_icdPath = string.Empty;
		/// Name the imported ied gets.
		private string m_iedName = string.Empty;
		/// List of the path from the ied to be imported in the new imported ied xml document,
		/// used to get the ied-object of the command.
		private ArrayList m_iedPaths = new ArrayList();
		/// List of the path from the ied to be imported in the new imported ied xml document,
		/// used to get the ied-object of the command.
		private ArrayList m_typePaths = new ArrayList();
		/// Connect all APs of the imported device to their connected subnet
		/// if there is only one and if the APs are not alreay connected to a subnetwork.
		private bool m_connectAPsIfSingleSubnet = false;
		/// Should the ied be updated (e.g. preserve it's position in the Topology View)
		private bool m_iedUpdate = false;
		/// set the userAction, used for e.g. for the ProjectFil Handling
		private bool m_userAction = false;
		/// The imported IED section in the scd.
		[NonSerialized]
		private SclIED m_newIEDSection = null;
		/// Whether a new SCD file has to be created for importing.
		private bool m_newFileRequired = false;
		/// Whether the name of the IED exists in the station already.
		private bool m_IEDNameNotUnique = false;
		#endregion

		/// <summary>
		/// Static method to make shure a new type importer is used every time an ICD is imported.
		/// </summary>
		public static void ResetDataTypeImporter()
		{
			// Replaces the importer that all ImportIcd instances share, so type state gathered in
			// earlier imports is dropped before the next one.
			s_dataTypeImporter = new DataTypeImporter();
		}

		#region public Properties
		/// <summary>
		/// The imported IED: if ied-parameter is true in the method SclObjectFinder.VisualSorterList an (imported) sclIED is returned.
		/// In the Execute-Method this has to be copied to the scd - there ist returnd a new sclIED. This may be not the same
		/// in it`s content but same object type an same AccessPoints. So VisualSorterList checks after selecting, if the
		/// command is defined with an m_commandStack. 
		/// </summary>
		public SclIED NewIEDSection
		{
			get { return m_newIEDSection; }
		}

		/// <summary>
		/// Whether a new SCD file has to be created for importing because the original scd conatins other file formats than version2007B
		/// </summary>
		public bool NewFileRequired
		{
			get { return m_newFileRequired; }
		}

		/// <summary>
		/// Whether the name of the IED exists in the sstation already
		/// </summary>
		public bool IEDNameNotUnique
		{
			get { return m_IEDNameNotUnique; }
		}
		#endregion
		
		/// <summary>
		/// Initializes the command.
		/// </summary>
		/// <param name="icdPath">be imported SCL File name</param>
		/// <param name="iedName">The name the ICD gets in the .SCD file.</param>
		/// <param name="connectAPsIfSingleSubnet">Connect all APs of the imported device to their connected subnet if single subnet.</param>
		/// <param name="userAction">set the userAction, false for automatic call</param>
		/// <param name="iedUpdate">True if the Icd is used to update an existing ied instead of a pure import.</param>
		public bool Initialize(string icdPath, string iedName, bool connectAPsIfSingleSubnet, bool userAction, bool iedUpdate)
		{
			m_icdPath = icdPath;
			m_iedName = iedName;
			m_connectAPsIfSingleSubnet = connectAPsIfSingleSubnet;
			m_userAction = userAction;
			m_iedUpdate = iedUpdate; // iedUpdate = true means substituting the icd
			base.NameStringId = "Commands.ImportIcd";
			// Marks the command as not undoable, even though sub-commands are still pushed onto
			// m_commandStack.
			this.m_IsUndoable = false;

			// Now reset the importer e.g. so it will create a new empty LN0 LLN0 Tref.
			if (userAction) {
				ResetDataTypeImporter();
			}

			return true;
		}

		/// <summary>
		/// Do all the necessary steps to import the icd in sevaral private methods.
		/// </summary>
		public override bool Execute()
		{
			// Emptied first so a repeated Execute does not keep sub-commands pushed by an earlier
			// run.
			m_commandStack.Clear();
			if (!CheckConditions()) {
				return false;
			}

			// Loading the Icd
			SclSCL sclRoot = LoadIcd();
			if (sclRoot == null) {
				return false;
			}

            // Data types are imported before the IED section is copied. A failure inside
            // ImportIcdDataTypes is only traced and does not stop the import; false comes back
            // only when the SCD root or its DataTypeTemplates node is missing.
            if (!ImportTypes(sclRoot))
            {
                return false;
            }

			DateTime dtNow = DateTime.Now;
			// import the IED section
            SclIED importedIED = ImportIEDSection(sclRoot);
            if (importedIED == null)
            {
                return false;
            }
			CopyLanguageTag(sclRoot, importedIED);
			importedIED.Complete();
			
			// Packs the shared type pool once the new IED section has been copied and completed.
			DataTypeImporter.PackTypes();
			if (!ImportCommunicationSection(sclRoot, importedIED)) {
				return false;
			}
			if (!ImportNamespaceDefinitions(sclRoot)) {
				return false;
			}

			// Looks the IED up again only to get the name for UnloadIcd. ImportIEDSection has
			// already renamed this IED to m_iedName, so the file is unloaded under the same key it
			// was loaded with.
			SclIED iedInIcdFile = this.GetFirstIED(sclRoot);
			if (iedInIcdFile == null) {
				return false;
			}
			SclFileManager.Instance.UnloadIcd(iedInIcdFile.name);
			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Der IED-Abschnitt für aus der Datei: " + m_icdPath + " wurde aus der Projektdatei mit dem Namen " + m_iedName + " versehen", "Commands.ImportIcd.Execute");

			// Only user actions register the device in the project file, before its IED-Id is
			// read. Automatic calls expect the entry to exist already.
			if (m_userAction) {
				SclFileManager.Instance.ProjectFile.AddIedToCurrentProject(m_iedName,m_iedName, m_icdPath);
			}

			// Each failing step from here on returns false while the copied IED stays in the SCD,
			// because earlier steps are not rolled back.
			if (!this.SetIedIdPrivate(importedIED)) {
				return false;
			}
			// Create the HItem
			if (!this.CreateHItem()) {
				return false;
			}
			// Connect the APs of the subnetwork
			if (!this.ConnectAccessPoints(importedIED)) {
				return false;
			}
			
			m_newIEDSection = importedIED;

			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Rest der Methode ausgeführt in: " + (dtNow - DateTime.Now));

            // Runs for both user and automatic imports, so the stored import date tracks every
            // successful import.
            SclFileManager.Instance.ProjectFile.SetIedImportDateToCurrentLastWriteTime(m_iedName);
			this.m_IsExecuted = true;
			return true;
		}

		/// <summary>
		/// Undoes the command.
		/// Currently not needed because all parts of the scd get imported at once.
		/// </summary>
		public override bool Undo()
		{
			return true;
		}

		/// <summary>
		/// Import the needed data types
		/// </summary>
		/// <param name="icdRoot"></param>
		/// <returns></returns>
		private bool ImportTypes(SclSCL icdRoot) 
		{
            // Check SCD and DataTypeTemplates
            if (SclObjectFinder.ScdScl == null)
            {
                return false;
            }
            // The SCD must have a DataTypeTemplates node before types can be merged into it. If it
            // is missing, one is created and its presence is checked again.
            if (SclObjectFinder.ScdScl.DataTypeTemplates == null) {
                AddSclItem addDTT = new AddSclItem();
                if (!addDTT.Initialize(SclObjectFinder.ScdScl, SclClassIdNet.DataTypeTemplates)) {
                    return false;
                }
                if (!addDTT.Execute()) {
                    return false;
                }
				// We need a DataTypeTemplates node!
                if (SclObjectFinder.ScdScl.DataTypeTemplates == null) {
                    return false;
                }
			}
			DateTime dtStart;
			dtStart = DateTime.Now;			
			if (!s_dataTypeImporter.ImportIcdDataTypes(icdRoot))
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, 
					"Fehler beim Importieren der Datentypen", "Import DataTypes");
			}
			
			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, 
				"LNode und Enumtype Abschnitte importiert in: " + (dtStart - DateTime.Now));
			
			return true;
		}

		/// <summary>
		/// Test the object variables for validity.
		/// </summary>
		/// <returns></returns>
		private bool CheckConditions()
		{
			// Step 1: Check existence of scdRoot
			if (SclFileManager.Instance.ScdRoot == null) {
				Trace.WriteLineIf(s_traceSwitch.TraceError, "ScdDatei nicht verfügbar", "Commands.ImportIcd.Execute");
				return false;
			}

			foreach (SclIED ied in SclFileManager.Instance.ScdRoot.IEDs) {
				bool nameExists = false;
				// we have to check all IED names with their respectivly new names after renaming:
				// to avoid that the imported IED gets a name which exists already in the scd due to renaming
				if (ProjectFileManager.Instance.RenamedIedNames.Contains(ied.name)) {
					string newName = ProjectFileManager.Instance.GetNewNameOfRenamedIED(ied.name);
					nameExists = (newName == m_iedName);
				}
				else {
					nameExists = (ied.name == m_iedName);
				}
					
				if (nameExists) {
					Trace.WriteLineIf(s_traceSwitch.TraceError, "Der Name mit dem das Gerät importiert werden soll ist bereits in der Station enthalten", "Commands.ImportIcd.Execute");
					this.ErrorMessage = MessageTable.GetText("ImportIcd.IedNameExists", new object[] { m_iedName });
					// Tells the caller that the failure came from a duplicate name, as opposed to
					// some other error.
					m_IEDNameNotUnique = true;
					return false;
				}
			}

			SclSCL scdScl = SclObjectFinder.ScdScl;
			if (scdScl == null) {
				Trace.WriteLineIf(s_traceSwitch.TraceError, "ScdDatei nicht verfügbar", "Commands.ImportIcd.Execute");
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Private method to load the icd file.
		/// </summary>
		/// <returns>Returns the root object of the loaded XML document.</returns>
		private SclSCL LoadIcd()
		{
			DateTime dtNow = DateTime.Now;
			if (!SclFileManager.Instance.LoadIcd(m_icdPath, m_iedName)) {
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Laden der Icd-Datei:," + m_icdPath + " für das Gerät " + m_iedName + " ist fehlgeschlagen", "Commands.ImportIcd.Execute");
				return null;
			}
			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Icd importiert in: " + (dtNow - DateTime.Now));


			// IcdRoots is keyed by the IED name passed to LoadIcd, not by the file path.
			SclSCL icdRoot = SclFileManager.Instance.IcdRoots[m_iedName];
			// A null root is traced but still returned, and Execute then stops on it.
			if (icdRoot == null) {
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Laden der Icd-Datei:," + m_icdPath + " für das Gerät " + m_iedName + " ist fehlgeschlagen", "Commands.ImportIcd.Execute");
			}
			return icdRoot;
		}

		/// <summary>
		/// Import the xml tree starting with the first IED section 
		/// and rename the IED and set the idName of the access points
		/// </summary>
		/// <param name="icdRoot">root of the file to be imported</param>
		/// <returns></returns>
		private SclIED ImportIEDSection(SclSCL icdRoot)
		{
			SclSCL scdRoot = SclObjectFinder.ScdScl;
			DateTime dtNow = DateTime.Now;
			SclIED iedToCopyFrom = this.GetFirstIED(icdRoot);
			if (iedToCopyFrom == null) {
				return null;
			}
            // Access point names that fail validation block the import into this SCD. Execute
            // returns false, and the caller reads NewFileRequired to decide what to do next.
            if (!IsImportPossible(iedToCopyFrom))
            {
                m_newFileRequired = true;
                return null;
            }
			SclIED iedToCopyTo = scdRoot.CreateIED(-1);
			if (iedToCopyTo == null) {
				return null;
			}
			// Copies the whole IED subtree into the empty IED that was just appended to the SCD.
			SclErrorNet rtc = iedToCopyTo.Copy(iedToCopyFrom);
			if (rtc != SclErrorNet.Ok) {
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Kopieren eines IED-Abschittes ist fehlgeschlagen:," + rtc, "Commands.ImportIcd.Execute");
				// Removes the empty IED again so that a failed copy leaves no stray IED in the
				// SCD.
				SclErrorNet rtc2 = scdRoot.DeleteChild(iedToCopyTo);
				if (rtc2 != SclErrorNet.Ok) {
					Trace.WriteLineIf(s_traceSwitch.TraceError, "Nach dem das Kopieren eines IED-Abschittes fehlgeschlagen ist, konnte ein Element nicht mehr entfernt werden: " + rtc2, "Commands.ImportIcd.Execute");
				}
				return null;
			}
			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Icdabschnitt kopiert in: " + (dtNow - DateTime.Now));
			dtNow = DateTime.Now;
			iedToCopyTo.name = m_iedName;
			// The source IED in the loaded file is renamed as well, so later lookups in Execute
			// see m_iedName.
			iedToCopyFrom.name = m_iedName;
			IedInfo iedInfo = ProjectFileManager.Instance.AllIedInfos[m_iedName];
			// Without a project-file entry, the description and private steps are skipped. Their
			// results are ignored either way, so they never cause the import to fail.
			if (iedInfo != null) {
				AddS7ManagerNameToDescription(iedToCopyTo, iedInfo);
				AddS7ManagerNameToPrivate(iedToCopyTo, iedInfo);
			}
			// Records the path of the new IED in the SCD.
			m_iedPaths.Add(iedToCopyTo.IdStructArray);
			return iedToCopyTo;
		}

		/// <summary>
		/// Sets the SIEMENS private IED-Id to the given ied section.
		/// </summary>
		/// <param name="ied"></param>
		/// <returns></returns>
		private bool SetIedIdPrivate(SclIED ied)
		{
			if (ied == null) {
				return false;
			}
			// The IED-Id comes only from the project file, so a device with no IedInfo entry
			// cannot get its Id private and the import fails.
			IedInfo iedInfo = ProjectFileManager.Instance.AllIedInfos[m_iedName];
			if (iedInfo == null) {
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Passende IedInfo Objekt zu " + ied.name + " konnte nicht in der Projektdatei gefunden werden.", "ImportIcd.SetIedIdPrivate");
				return false;
			}
			string iedId = iedInfo.IedId;
			AddFilledPrivate cmd = new AddFilledPrivate();
			if (!cmd.Initialize(ied, "Siemens-IED-Id", iedId, true)) {
				return false;
			}

			if (!cmd.Execute()) {
				return false;
			}
			m_commandStack.Push(cmd);
			return true;
		}


		/// <summary>
		/// Private command to create the hItem
		/// </summary>
		/// <returns></returns>
		private bool CreateHItem()
		{
			string comment = string.Empty;
			// The history entry text tells an update apart from a fresh import.
			if (m_iedUpdate) {				
				comment = "Icd-Update:" + m_icdPath + " as " + m_iedName;
			}
			else {
				comment = "Icd-Import:" + m_icdPath + " as " + m_iedName;
			}
			AddHitem hItem = new AddHitem();
			if (!hItem.Initialize(comment, true)) {
				return false;
			}
			if (!hItem.Execute()) {
				return false;
			}
			m_commandStack.Push(hItem);
			return true;
		}


		/// <summary>
		/// Connects all APs of the subnet - see IF in method Execute.
		/// </summary>
		/// <param name="newIedInScd"></param>
		/// <returns></returns>
		private bool ConnectAccessPoints(SclIED newIedInScd)
		{
			// Verbinden aller APs, falls ein Subnetzwerk vorhanden ist.
			if (!m_connectAPsIfSingleSubnet) {
				return true;
			}
			SclSubNetwork[] subNetworks = SubnetworkTools.GetAllSubnetworks();
			// With exactly one subnetwork, the access points are connected to it. With none, a
			// communication node (if missing) and one subnetwork are created and then used. With
			// two or more, nothing is connected and the method still reports success.
			if (subNetworks.Length != 1) {
				if (subNetworks.Length == 0) {
					if (SclObjectFinder.ScdScl.Communication == null) {
						// Create a communication node
						AddSclItem addCommunication = new AddSclItem();
						if (!addCommunication.Initialize(SclObjectFinder.ScdScl, SclClassIdNet.Communication)) {
							return false;
						}
						// These structural additions run through CommandManager and are not pushed
						// onto m_commandStack.
						if (!CommandManager.Instance.Execute(addCommunication)) {
							return false;
						}
						if (SclObjectFinder.ScdScl.Communication == null) {
							return false;
						}

						// Create the AppID Range Private
						string value = ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.AppIdMin.ToString() + "," +
							ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.AppIdMax.ToString();

						AddFilledPrivate cmd = new AddFilledPrivate();
						cmd.Initialize(SclObjectFinder.ScdScl.Communication, "Siemens-AppId-Range", value, true);
						if (!cmd.Execute()) {
							return false;
						}
					}
					// Create a subnetwork
					AddSclItem addSubnet = new AddSclItem();
					if (!addSubnet.Initialize(SclObjectFinder.ScdScl.Communication, SclClassIdNet.SubNetwork)) {
						return false;
					}
					if (!CommandManager.Instance.Execute(addSubnet)) {
						return false;
					}
					subNetworks = SubnetworkTools.GetAllSubnetworks();
					// After creating the subnetwork there must be exactly one, otherwise the
					// target would be ambiguous.
					if (subNetworks.Length != 1) {
						return false;
					}

					CreateGooseApplication cmdGooseApp = new CreateGooseApplication();
					// A failure while creating the GOOSE application is ignored and does not stop
					// the connection step.
					if (cmdGooseApp.Initialize(subNetworks[0])) {
						cmdGooseApp.Execute();
					}
				}
				else {
					return true;
				}
			}

			foreach (SclAccessPoint ap in newIedInScd.AccessPoints) {
				Trace.WriteLineIf(s_traceSwitch.TraceInfo, "AccessPoint " + ap.IdNamePath + " wird in kürze verbunden", "Commands.ImportIcd.Execute");

				// An update reuses the ConnectedAPs from before, so no new ones are added. A
				// subnetwork created above stays in place anyway.
				if (m_iedUpdate) {
					// ConnectedAP gab es vorher schon, es wird ein ICD-Update durchgeführt. 			
					Trace.WriteLineIf(s_traceSwitch.TraceInfo, "AccessPoint " + ap.IdNamePath + " wird nur zum Update importiert, verbinden wird abgebrochen.", "Commands.ImportIcd.Execute");
					continue;
				}
				//connect the AP with the Subnet
				AddConnectedAP cmd = new AddConnectedAP();
				// All access points of the new IED go to the same single subnetwork.
				if (!cmd.Initialize(subNetworks[0], ap)) {
					return false;
				}
				if (!cmd.Execute()) {
					return false;
				}
				m_commandStack.Push(cmd);
			}
			return true;
		}
		
		/// <summary>
		/// Get the the first section for an SCL description from the loaded file.
		/// </summary>
		/// <param name="icdRoot"></param>
		/// <returns></returns>
		private SclIED GetFirstIED(SclSCL icdRoot)
		{
			// The file must hold exactly one IED. Zero or two or more IEDs give null and stop the
			// import.
			if (icdRoot.IEDCount != 1) {
				Trace.WriteLineIf(s_traceSwitch.TraceWarning,
				"Die Datei: " + m_icdPath + " enthält keinen ider mehr als einen IED-Abschnitt", "Commands.ImportIcd.Execute");
				return null;
			}
			return icdRoot.IEDs[0];
		}

        private bool IsImportPossible(SclIED ied)
        {
            if (ied == null)
            {
                return false;
            }
            // Invalid names are appended to ErrorMessage rather than replacing it.
            if (!IEDTools.AllAccessPointNamesValid(ied))
            {
                this.ErrorMessage += MessageTable.GetText("ImportIcd.NotAllAccessPointsHaveNames");
                return false;
            }
            return true;
        }

		/// <summary>
		/// Adds the S7 Manager Name to a S7# private section. See Siemens-IED-Id for a template.
		/// </summary>
		/// <param name="scdIED"></param>
		/// <param name="iedInfo"></param>
		/// <returns></returns>
		private bool AddS7ManagerNameToPrivate(SclIED scdIED, IedInfo iedInfo)
		{
			if (scdIED == null || iedInfo == null) {
				return false;
			}
			AddFilledPrivate cmd = new AddFilledPrivate();
			if (!cmd.Initialize(scdIED, "Siemens-s7ManagerName", iedInfo.ObjectName, true)) {
				return false;
			}
			bool isSuccess = cmd.Execute();
			if (isSuccess) {
				m_commandStack.Push(cmd);
			}
			return isSuccess;
		}

		/// <summary>
		/// Adds the S7 Manager Name to the description of the given IED.
		/// </summary>
		/// <param name="scdIED"></param>
		/// <param name="iedInfo"></param>
		/// <returns></returns>
		private bool AddS7ManagerNameToDescription(SclIED scdIED, IedInfo iedInfo)
		{
			if (scdIED == null || iedInfo == null) {
				return false;
			}
			// we want to keep Siemens/GARLALIN device names (e.g. 7SD610). if ICD changed Versions, the device-name 
			// is already changed correctly in ImportIcd (see IEDTools.SetTypeName
			if (IEDTools.IsSiemensDevice(scdIED)) {
				return false;
			}
			ChangeSclItemProperty cmd = new ChangeSclItemProperty();
			// Writes the project object name into the IED's TYPE property.
			if (!cmd.Initialize(scdIED, iedInfo.ObjectName, SclNameIdNet.type)) {
				return false;
			}
			bool isSuccess = cmd.Execute();
			if (isSuccess) {
				m_commandStack.Push(cmd);
			}
			return isSuccess;
		}


        /// <summary>
        /// Copies Siemens-ICD-Language in the IED private section from the icd file.
        /// </summary>
        private void CopyLanguageTag(SclSCL iedRoot, SclIED newIEDInScd)
        {
            if (iedRoot == null || newIEDInScd == null)
            {
                return;
            }
            // Search IED Section of SCL at Private : Siemens-ICD-language
            SclPrivate privateLang = PrivateTools.GetPrivateByType(iedRoot.Privates, "Siemens-ICD-Language");
            // The language private is optional, so without one nothing is copied.
            if (privateLang == null)
            {
                // IED Section of SCL has no private = > forget it.
                return;
            }
            // An existing language private on the new IED is overwritten, so it never appears
            // twice.
            SclPrivate newPrivateLang = PrivateTools.GetPrivateByType(newIEDInScd.Privates, "Siemens-ICD-Language");
            if (newPrivateLang == null)
            {
                newPrivateLang = newIEDInScd.CreatePrivate(-1);
                if (newPrivateLang == null)
                {
                    return;
                }
            }
            // Sets the type explicitly because a freshly created private has none.
            newPrivateLang.type = privateLang.type;
            newPrivateLang.Content = privateLang.Content;
        }


		/// <summary>
		/// Copies the Siemens-IED-Communication section from the icd file to the new IED-Section.
		/// </summary>
		/// <param name="icdRoot"></param>
		/// <param name="inScd"></param>
		private bool ImportCommunicationSection(SclSCL icdRoot, SclIED inScd)
		{
			if (icdRoot == null) {
				return false;
			}
			// A file without a Communication section has nothing to copy and still counts as
			// success.
			if (icdRoot.Communication == null) {
				return true;
			}
            string xmlData = string.Empty;
            try
            {
                // The estimate only sizes the buffer for serialisation.
                int estimatedLength = BasicTools.EstimateXmlStringLength(icdRoot.Communication);
                xmlData = icdRoot.Communication.WriteToString(estimatedLength, FileFormatNet.Utf8, true);
            }
            catch
            {
                return false;
            }
			// The communication section is stored as serialized text inside a private of the IED,
			// not merged into the SCD Communication node.
			SclPrivate privateSection = inScd.CreatePrivate(-1);
			privateSection.type = "Siemens-IED-Communication";
			privateSection.Content = xmlData;
			return true;
		}


        /// <summary>
        /// Writes the part of the IED that is in the Private Section in the scl, 
        /// as we want to write an IED and don't know where who this Section maybe
        /// the default Siemens-Template is encapsulated in a Private tag of type "Siemens-IED-Substation". 
        /// </summary>
        private bool ImportSubstationSection(SclSCL icdRoot, SclIED inScd)
        {
            if (icdRoot == null || inScd == null)
            {
                return false;
            }

            if (icdRoot.Substations == null)
            {
                // Section is "Optional" so no trace needed
                return true;
            }

            foreach (SclSubstation section in icdRoot.Substations)
            {
                // Matching ignores case, so "template" and "Template" both qualify. Only the first
                // matching substation is copied.
                if (section.name.ToUpper() == "TEMPLATE")
                {
                    string xmlData = string.Empty;
                    try
                    {
                        int estimatedLength = BasicTools.EstimateXmlStringLength(section);
                        xmlData = section.WriteToString(estimatedLength, FileFormatNet.Utf8, true);
                    }
                    catch
                    {
                        return false;
                    }
                    SclPrivate privateSection = inScd.CreatePrivate(-1);
                    privateSection.type = "Siemens-IED-Substation";
                    privateSection.Content = xmlData;
                    break;
                }
            }
            return true;
        }


        /// <summary>
        /// imports all namespace definitions from the ied icd file to the root of the scd file.
        /// </summary>
        /// <param name="icdRoot">root of the icd file which shall be imported</param>
        /// <returns></returns>
        private bool ImportNamespaceDefinitions(SclSCL icdRoot)
        {
             if (icdRoot == null || icdRoot.Parent == null || SclObjectFinder.ScdScl == null)
            {
				this.ErrorMessage = MessageTable.GetText("ImportIcd.NamespaceImportUnknownError", new object[] { m_iedName });
				return false;
			}

			// Get all namespace dictionarys from the icd file and the scd file.
			Dictionary<string, string> scdNamespaceDefinitions = GetAllNamespaceDefinitions(SclObjectFinder.ScdScl);
			Dictionary<string, string> icdNamespaceDefinitions = GetAllNamespaceDefinitions(icdRoot);

			// check all namespaces form the icd file and compare them with the imported scd file
			foreach (string xmlNsPrefix in icdNamespaceDefinitions.Keys)
			{
				// A prefix unknown to the SCD is added. The same prefix with the same URI is left
				// alone. The same prefix with a different URI stops the import, and prefixes
				// already added in this loop remain in the SCD.
				if (!scdNamespaceDefinitions.ContainsKey(xmlNsPrefix))
				{
					// The prefix is not defined in SCD not yet, so it can be imported safely.
					bool addingWasSuccessful = this.AddNamespaceDefinition(SclObjectFinder.ScdScl, xmlNsPrefix, icdNamespaceDefinitions[xmlNsPrefix]);
					if (!addingWasSuccessful)
					{
						this.ErrorMessage = MessageTable.GetText("ImportIcd.NamespaceImportUnknownError", new object[] { m_iedName });
						return false;
					}
				}
				else // the prefix is already defined in the scd
				{
					// Check wether the values stored for this prefix are identical. 
					if (scdNamespaceDefinitions[xmlNsPrefix] == icdNamespaceDefinitions[xmlNsPrefix])
					{
						// The Prefix is already defined in the scd with exactly the same value,
						// so nothing more has to be done here!
                        Trace.WriteLineIf(s_traceSwitch.TraceInfo, "ImportIcd.ImportNamespace", "Namespace: \"" + icdNamespaceDefinitions[xmlNsPrefix] + "\" is already in SCD-File with prefix-Definition \"" + xmlNsPrefix + "\"");
					}
					else
					{
						// The prefix is attached to another namespace! 
						Trace.WriteLineIf(s_traceSwitch.TraceError, "ImportIcd.ImportNamespace", "ERROR: Namespace: \"" + icdNamespaceDefinitions[xmlNsPrefix] + "\" is already in SCD-File with prefix-Definition \"" + xmlNsPrefix + "\", stopping Import");
						this.ErrorMessage = MessageTable.GetText("ImportIcd.NamespacePrefixNotUnique", new object[] { m_iedName });
						return false;
					}
				}
            }
			return true;
		}

		/// <summary>
		/// Add the necessary namespace definition to the rootnode of the new imported IED.
		/// </summary>
		/// <param name="root"></param>
		/// <param name="sclName"></param>
		/// <param name="uri"></param>
		/// <returns></returns>
		private bool AddNamespaceDefinition(SclSCL root, string sclName, string uri)
		{
			// A prefix or URI that is empty cannot form a declaration and is rejected.
			if ((sclName == string.Empty) || (uri == string.Empty))
				return false;
			if (root == null)
				return false;
			// The declaration is added to the root as an SCL value whose name is the full
			// "xmlns:..." string.
			SclValue newNodeFC = root.CreateSclValue(sclName, -1);
			if (newNodeFC == null)
				return false;
			newNodeFC.Value = uri;
			return true;
		}

		/// <summary>
		/// Collects all xmlns definitions of the given root node.
		/// </summary>
		/// <param name="fileRoot">root of the file</param>
		/// <returns>prefix definitions with their namespace values</returns>
		private Dictionary<string, string> GetAllNamespaceDefinitions(SclSCL fileRoot)
		{
			// Prefixes are case-sensitive and are written back as they stand.
			Dictionary<string, string> namespaceDefinitions = new Dictionary<string, string>();
			if (fileRoot == null) {
				return namespaceDefinitions;
			}
			foreach (Scl child in fileRoot.Children) {
				// Keys keep the "xmlns:" part. For example, "xmlns:abc" is stored as the whole
				// string, which is also the name written back by AddNamespaceDefinition.
				if (child.SclName.StartsWith("xmlns:")) {
					// When a prefix appears twice, the first value is kept and later ones are only
					// traced.
					if (!namespaceDefinitions.ContainsKey(child.SclName)) {
						namespaceDefinitions.Add(child.SclName, child.Value);
					}
					else {
						Trace.WriteLineIf(s_traceSwitch.TraceWarning, "Import ICD", "Namespace Definition \"" + child.SclName + " is not unique in ICD-File, importing only the first one!!");
					}
				}
			}
			return namespaceDefinitions;
		}

		/// <summary>
		/// Trace method to review the state of the IED section and it`s connected access points.
		/// Method gets only executed if a trace switch is set.
		/// </summary>
		public static void TraceIEDAndConnAPState()
		{
			if (SclObjectFinder.ScdScl == null) {
				return;
			}
			// Every line is gated by the switch, but the IEDs and subnetworks are walked even when
			// the switch is off.
			Trace.WriteLineIf(s_traceSwitch_ConnAP.TraceVerbose, "------------------ BEGIN - Current state of IED Section and ConnectedAPs", "ImportIcd.TraceIEDAndConnAPState");
			foreach (SclIED ied in SclObjectFinder.ScdScl.IEDs) {
				string encodedResult = "!Not connected";
				// Only the first access point of each IED is reported. An IED without access
				// points shows as not connected.
				if (ied.AccessPointCount > 0) {					
					SclConnectedAP connectedAP = SclObjectFinder.GetFirstReferencingContainerByType(ied.AccessPoints[0], SclClassIdNet.ConnectedAP) as SclConnectedAP;
					encodedResult = CreateConnectedAPDebugString(connectedAP);
				}
				Trace.WriteLineIf(s_traceSwitch_ConnAP.TraceVerbose, "IED found " + ied.name + " connected to: " + encodedResult, "ImportIcd.TraceIEDAndConnAPState");
			}
			if (SclObjectFinder.ScdScl.Communication != null) {
				foreach (SclSubNetwork subnet in SclObjectFinder.ScdScl.Communication.SubNetworks) {
					foreach (SclConnectedAP connAP in subnet.ConnectedAPs) {
						string iedName = "!NotConnected!";
						if (connAP.RefAccessPoint != null) {
							iedName = IEDTools.GetParentIedName(connAP.RefAccessPoint);
						}
						string encodedResult = CreateConnectedAPDebugString(connAP);

						Trace.WriteLineIf(s_traceSwitch_ConnAP.TraceVerbose, "AccessPoint Found: " + encodedResult + " is connected to " + iedName, "ImportIcd.TraceIEDAndConnAPState");
					}
				}
			}
			Trace.WriteLineIf(s_traceSwitch_ConnAP.TraceVerbose, "------------------ END - Current state of IED Section and ConnectedAPs", "ImportIcd.TraceIEDAndConnAPState");
		}


		/// <summary>
		/// Encode the ConnectedAP and their AccessPointSchritts as a string
		/// </summary>
		/// <param name="connAP">object to encode</param>
		/// <returns>encoded string</returns>
		private static string CreateConnectedAPDebugString(SclConnectedAP connAP)
		{
			string text = "!not connected!";
			if (connAP == null) {
				return text;
			}
			// Shows the path together with the instance index, so several ConnectedAPs with the
			// same path can still be told apart.
			text = connAP.IdNamePath + " instIdx: " + connAP.InstanceIndex;
			return text;
		}
	}
}
