using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Specialized;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;

using Siemens.Fenbelia.IEC61850Progress;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850SharedReporterPage;
using Siemens.Fenbelia.IEC61850Logic.Merging;

using MessageBox = Siemens.Fenbelia.IEC61850Msg.MessageBox;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
	/// <summary>
	/// This is the class containing the whole initialization logic when the systemconfigurator is started.
	/// </summary>
	public class UpdateStartup:StartupStrategy, IRunThread
	{
		public static TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_UpdateStartup",
			"Alle Traces im Zusammenhang mit der Aktualisierung der Scd-Datei nach Änderungen in der Anlagenverwaltung");

		//datafield to control the intern logic
		private string m_projectFilePath = null;
		private bool m_success = false;
		private bool m_wProgressBar = true;
		private Progress_Bar m_pb = null;
		private string m_errormsgs = string.Empty;
		private bool m_restore = false;

		private bool m_loadOnlyDataStateDuringRestore = false;
		private System.Threading.ManualResetEvent m_stop = null;
		/// <summary>
		/// Should the application be terminated when the update fails?
		/// </summary>
		private bool m_exitApplicationOnInitialError = true;
		/// <summary>
		/// Should the application be terminated automatically on success?
		/// </summary>
		private bool m_autoTerminateApplicationOnSuccess = true;

		/// <summary>
		/// Wenn die RetryButton von der MessageBox gedrückt wurde, soll er 
		/// falls er aufgrund einer fehlgeschlagenen ICD-Datei oder eines fehlenden ICD-Dateinamens aufgrund eines fehlgeschlagenden
		/// Commands aufgerufen wurde eben nicht mehr angezeigt werden.
		/// </summary>
		public bool m_retryButton = true;

		/// <summary>
		/// este ist für PROGFT nötig, dann darf die MessageBox nicht angezeigt werden.
		/// </summary>
		private bool m_noMessageOnFailure = false;
		private Exception m_exceptionInThread=null;

		private bool m_messageBoxRecoveryFailed = false;
		private bool m_couldReadICDs=true;

		private bool m_IEDNameNotUnique = false;
		private string m_NotUniqueIEDName = string.Empty;

		//default constructor
		public UpdateStartup()
		{}

		public string ProjectFilePath
		{
			get{ return m_projectFilePath; }
			set{ m_projectFilePath = value; }
		}

		public bool WProgressBar
		{
			get{ return m_wProgressBar; }
			set{ m_wProgressBar = value; }
		}

		public bool ExitApplicationOnInitialError
		{
			get{ return m_exitApplicationOnInitialError; }
			set{ m_exitApplicationOnInitialError = value; }
		}

		public bool AutoTerminateApplicationOnSuccess
		{
			get{ return m_autoTerminateApplicationOnSuccess; }
			set{ m_autoTerminateApplicationOnSuccess = value; }
		}

		/// <summary>
		/// Starts the whole application update. If any error occurs, an error message box is displayed, and the application is terminated
		/// or not depending on the ExitApplicationOnInitialError.
		/// </summary>
		/// <returns>false, if the application shall be terminated, true otherwise</returns>
		public override bool Execute()
		{
			// Execute calls itself after a retry; each retry resets the error text and the ICD
			// flag, but keeps m_IEDNameNotUnique.
			if (InnerExecute())
				return true; //no failure occured => everything fine

			if (m_noMessageOnFailure)
			{
				if (m_exitApplicationOnInitialError)
					Application.Exit();

				return false; //the application shall be terminated 
			}

			//display the original error message
			if (m_errormsgs.Trim() == string.Empty)
				m_errormsgs = MessageTable.GetText("UpdateStartup.UnknownError");

			string msgForMessageBox = string.Empty;
			if (!m_couldReadICDs)
				msgForMessageBox = "UpdateStartup.FailedICD";
			else
				msgForMessageBox = "UpdateStartup.Failed";

			// A not-unique IED name replaces both the message key and the detail text chosen
			// above.
			if (m_IEDNameNotUnique)
			{
				msgForMessageBox = "ImportIcd.IedNameExists";
				Trace.WriteLineIf(true, msgForMessageBox, "GAGA");
				m_errormsgs = m_NotUniqueIEDName;
			}
			

			MessageBoxButtons buttons = MessageBoxButtons.RetryCancel;
			//Set the Cancel button as the Default button.
			const DefaultButton defaultButton = DefaultButton.Button2;

			string messageBoxCancelText = MessageTable.GetText("Button.Cancel");

			DialogResult result = DialogResult.Cancel;
			Trace.WriteLineIf(true,"IED-Name not unique has value:"+m_IEDNameNotUnique.ToString(),"UpdateStartup");
			// Only Cancel ends the run; Retry falls through and starts the whole initialization
			// again.
			if (result == MessageBox.Show(msgForMessageBox, buttons, MessageBoxIcon.Error, defaultButton, m_errormsgs,messageBoxCancelText))
			{
				if (m_exitApplicationOnInitialError)
					Application.Exit();

				return false; //the application should be terminated
			}

			//restart the initialization
			m_retryButton = true;
			m_errormsgs = string.Empty;
			this.m_couldReadICDs = true;
			return Execute();
		}

		/// <summary>
		/// This is the Thread Method with the Progressbar
		/// </summary>
		public void Run( Progress_Bar pb, System.Threading.ManualResetEvent stop)
		{
			m_stop = (stop != null) ? stop : new System.Threading.ManualResetEvent(false);
			m_pb = pb;
			PrepareProgressBar();

			//temporarily switch off the auto addressing when the system configurator is opened
			SclFileManager.Instance.SupressScdRootChanged = true;
			//the dialog shall be closable after preparation thing
			if (m_pb != null)
				m_pb.Invoke( m_pb.DisableCancel, new object[]{true});

			//recover?
			if (m_restore)
				m_messageBoxRecoveryFailed = !Restore();
			
			if (!LoadProjectFileAndInitScd())
			{
				m_success = false;
				return; 
			}

			//prevent the dialog to be closed
			if (m_pb != null)
				m_pb.Invoke( m_pb.DisableCancel, new object[]{false});

			// Set here so the later steps can clear it; m_success then ends up true only if every
			// step returns without failing.
			m_success = true;

			ImportIcd.TraceIEDAndConnAPState();

			// The same array is passed to SaveData and later to RestoreData; RestoreData reverses
			// it in place, so restore runs network, topology, then IEDs, the mirror of the save
			// order.
			IUpdate[] updaterList = new IUpdate[]
				{new UpdaterIEDs(), new UpdaterTopologie(), new UpdaterNetwork()};
			
			//write data from scd to proj-
			SaveData(updaterList);

			//remove IEDs from scd-file, which have been deleted
			if (!RemoveIEDsFromSCD(SclFileManager.Instance.ProjectFile.DeletedIedNames,false))
			{
				m_errormsgs = MessageTable.GetText("UpdateStartup.UpdateProgramaticallyFailed");
 				m_success = false;
				return;
			}	
			ImportIcd.TraceIEDAndConnAPState();

			//remove IEDs from scd-file, which have been updated
			if (!RemoveIEDsFromSCD(SclFileManager.Instance.ProjectFile.UpdatedIedNames,true))
			{
				m_errormsgs = MessageTable.GetText("UpdateStartup.UpdateProgramaticallyFailed");
				m_success = false;
				return;
			}
			
			ImportIcd.TraceIEDAndConnAPState();
			// Bug14355 - das ImportIEDs is in der previous Version bei CR 2686 an die höhere Stelle verschoben worden
			// bei diesem Particular Bug können dann zwei voneinander verschiedene ControlBlocks auftauchen,
			//
			// Lösung: wir holen das ImportIED vor das AddNewIED - dann sollte es funktionieren und geklärt sein
			if (!ImportIEDsIntoSCD(SclFileManager.Instance.ProjectFile.UpdatedIedNames,true))
			{
				m_success = false; 
				return;
			}
			
			ImportIcd.TraceIEDAndConnAPState();
			//restore saved data & new create topo,- device marker and so on
			RestoreData(updaterList);
			ImportIcd.TraceIEDAndConnAPState();
			//rename "New" IEDs as their old name
			if (!RenameIEDsInSCD(SclFileManager.Instance.ProjectFile.RenamedIedNames))
			{
				m_success = false;
				m_errormsgs = MessageTable.GetText("UpdateStartup.UpdateProgramaticallyFailed");
				return;
			}
			ImportIcd.TraceIEDAndConnAPState();
			//add the new IEDs into scd-file
			if (!ImportIEDsIntoSCD(SclFileManager.Instance.ProjectFile.NewIedNames,false))
			{
				m_success = false; 
				return;
			}
			if(!UpdaterIEDs.RemoveUnusedElements())
			{
				m_success = false;
				return;
			}
			//rename s7managernames and then do a autoaddressing
			RenameS7ManagerNames();
			AutoAddressIfNewStation();
			ChangeIPInfo();
			
			//Check if the initialization should be terminated
			System.Threading.ManualResetEvent[] handles = new System.Threading.ManualResetEvent[]{m_stop};
			if (System.Threading.WaitHandle.WaitAll (handles, 100, true))
			{
				m_success = false;
				return;
			}

			//This is the last step => allow the form to be closed
			if (m_pb != null)
				m_pb.Invoke( m_pb.DisableCancel, new object[]{true});
			
			//save the projectfile so that the changes are made persistently
			if (!SclFileManager.Instance.ProjectFile.SaveProjectfile())
			{
				m_success = false;
				m_errormsgs = SclFileManager.Instance.ErrorMessage;
				return;
			}

			//do final initialization
			if (m_success)
				DoFinalInitializationInsideThread();

			//restore the auto addressing
			SclFileManager.Instance.SupressScdRootChanged = false;
		}

		/// <summary>
		/// return the number of Steps
		/// </summary>
		/// <returns></returns>
		public int GetSteps()
		{
			// Fixed step count reported to the progress dialog; the per-IED steps are added at
			// runtime by PrepareProgressBar.
			return 2;
		}

		/// <summary>
		/// called when an exception occured.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void OnExceptionInThread (object sender, Exception e)
		{
			Trace.WriteLineIf(s_traceSwitch.TraceError,
				"Exception aufgetreten: "+e.ToString()+e.Message+e.StackTrace,
				"UpdateStartup.OnExceptionInThread");
			m_exceptionInThread = e;
		}

		private bool UpdateNecessary
		{
			get
			{
				return ProjectFileManager.Instance.UpdatedIedNames.Count > 0 || ProjectFileManager.Instance.DeletedIedNames.Count > 0;
			}
		}

		/// <summary>
		/// save application data which shall be preserved over importing
		/// </summary>
		private void SaveData(IUpdate[] updaterList)
		{
			if (!UpdateNecessary) return;

			if ((m_pb != null))
				InvokeIfWProgessBar(m_pb.NextStep, new object[]{Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("UpdateStartup.SaveData"), true});

			foreach (IUpdate update in updaterList)
				update.SaveData();
			
		}

		/// <summary>
		/// Restore application data which was saved before importing an IID-file
		/// </summary>
		private void RestoreData(IUpdate[] updaterList)
		{
			if (!UpdateNecessary) return;

			if ((m_pb != null))
				InvokeIfWProgessBar(m_pb.NextStep, new object[]{Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("UpdateStartup.RestoreData"), true});
	
			// Array.Reverse mutates the shared updaterList, so calling RestoreData twice with the
			// same array would flip the order back to the save order.
			Array.Reverse(updaterList);
			foreach (IUpdate update in updaterList)
				update.RestoreData();
		}

		/// <summary>
		/// Load the Scd file, or create a new one
		/// </summary>
		private bool LoadProjectFileAndInitScd()
		{
			//is it worth checking to continue with updating?
			if (!SclFileManager.Instance.ProjectFile.IsValid)
				return false;

			if ((m_pb != null))
				InvokeIfWProgessBar(m_pb.NextStep, new object[]{Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("UpdateStartup.ProgressBar"), true});

			if (SclFileManager.Instance.ProjectFile.NewScdFile)
				return CreateScd();

			return ReadScd();
		}

		/// <summary>
		/// This function creates a new Scd file, or overwrite an existing one depending on the information in the projectfiles and on the
		/// present files
		/// </summary>
		/// <returns>true if successful</returns>
		private bool CreateScd()
		{
			if( SclFileManager.Instance.ProjectFile.ScdExists)
			{
				//ask the user first
  				if (!SclFileManager.Instance.OverwriteScd())
				{
					m_errormsgs = SclFileManager.Instance.ErrorMessage;
					return false;
				}
			}
			else
			{
				if (!SclFileManager.Instance.CreateScdFile())
				{
					m_errormsgs = SclFileManager.Instance.ErrorMessage;
					return false;
				}
			}

			InitiallyCreateStation init = new InitiallyCreateStation();
			init.Initialize();
			

			//inizialize the bay and Lns with standard datatypes and so on
			if (!init.Execute())
				return false;

			return true;
		}

		/// <summary>
		/// This function loads the Scd file and update its Station/@name. The Scd file is also opened readonly
		/// by the command manager
		/// </summary>
		/// <returns></returns>
		private bool ReadScd()
		{
			if( !SclFileManager.Instance.ProjectFile.ScdExists)
				return false;

			bool success = SclFileManager.Instance.LoadScd( SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path, false);
			if (!success)
			{
				m_errormsgs += Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("UpdateStartup.ScdOpenFailed");
				m_errormsgs += SclFileManager.Instance.ErrorMessage;
				SclFileManager.Instance.ErrorMessage = string.Empty;
				return false;
			}

			//open rdonly in the commandmanager
			string filename = SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path;
			// Commands from here on are logged to "<scd path>.kpc", the same file the crash check
			// looks for.
			filename+=".kpc";
			CommandManager.Instance.StartSerializing(SclFileManager.Instance, filename);

			//make sure a station-tag is there
			Siemens.Garlalin.SclNET.SclSubstation station = SclObjectFinder.GetSubstation();
			// A missing Substation element is added through a command, then looked up again; if it
			// is still missing, loading fails.
			if (station == null)
			{
				AddSclItem addItem = new AddSclItem();
				addItem.Initialize(SclFileManager.Instance.ScdRoot, SclClassIdNet.Substation);
				CommandManager.Instance.Execute(addItem);
			}
			station = SclObjectFinder.GetSubstation();
			if (station == null)
				return false;

			//bring the scd-file in sync with the projectfile in the name of station/@name
			if (station.name != ProjectFileManager.Instance.IEC61850StationInfo.Name)
			{
				ChangeSclItemProperty changeName = new ChangeSclItemProperty();
				changeName.Initialize(station, ProjectFileManager.Instance.IEC61850StationInfo.Name,
					SclNameIdNet.name);
				CommandManager.Instance.Execute(changeName);
			}
			return true;
		}

		/// <summary>
		/// Restores the saved data
		/// </summary>
		/// <returns>true</returns>
		private bool Restore()
		{
			if (!m_restore)
				return true;

			string message;
			if (m_loadOnlyDataStateDuringRestore)
				message = MessageTable.GetText("UpdateStartup.ProgressBar");
			else
				message = MessageTable.GetText("UpdateStartup.Restore");

			if (m_pb != null)
				InvokeIfWProgessBar( m_pb.NextStep, new object[]{message, true});

			string filename=SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path;
			filename+=".kpc";

			//if desired to load only the dataStage, then load it and do nothing else
			bool continueupdate=false;
			// A full restore replays the serialized command queue; a data-state restore only loads
			// the .kpc.kpd file. Either success is saved over the SCD path.
			if (!m_loadOnlyDataStateDuringRestore)
				continueupdate=CommandManager.Instance.DeserializeAndExecuteCommandQueue(SclFileManager.Instance,filename);
			else
				continueupdate=SclFileManager.Instance.LoadScd(filename+".kpd", false);

			if (continueupdate)
				SclFileManager.Instance.SaveScdAs(SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path);

			return continueupdate;
		}

		/// <summary>
		/// This function removes all IEDs (specified in the StringCollection deletedIeds) from the private-user-part of the Substationarea
		/// </summary>
		/// <param name="deleteIeds"></param>
		/// <returns></returns>
		private bool RemoveIEDsFromSCD(StringCollection deleteIeds, bool updatedIEDs)
		{
			bool success = true;
			
			// An IED absent from the SCD is skipped silently and does not count as a failure; an
			// empty collection returns true.
			foreach (string deletedIED in deleteIeds)
			{
				//check if the IED has also been renamed => take the old name
				string currentName = deletedIED;
				// For a renamed IED the SCD still holds the old name, so the search below must use
				// it; the progress text keeps showing the project name.
				if (SclFileManager.Instance.ProjectFile.RenamedIedNames.Contains(deletedIED))
					currentName = SclFileManager.Instance.ProjectFile.GetOldNameOfRenamedIed(deletedIED);
				
				//iterate through all Scl-IEDs in the Scd Scl, find the correct one to delete
				foreach (SclIED iedScl in SclObjectFinder.ScdScl.IEDs)
				{
					if (iedScl.name != currentName)
						continue;

					string message = string.Empty;
					if (updatedIEDs)
						message = MessageTable.GetText("UpdateStartup.PrepareUpdateIed", deletedIED);
					else
						message = MessageTable.GetText("UpdateStartup.RemoveIed", deletedIED);

					//update progressbar
					if (m_pb != null)
						InvokeIfWProgessBar(m_pb.NextStep, new object[]{message, true});

					System.Threading.ManualResetEvent[] handles = new System.Threading.ManualResetEvent[]{m_stop};
					// WaitAll with a 100 ms timeout only checks whether the stop event was set; a
					// stop returns false, which the caller reports as a failed update.
					if (System.Threading.WaitHandle.WaitAll (handles, 100, true))
					{
						return false;
					}

					RemoveIed removeIed = new RemoveIed(); 
					removeIed.Initialize(iedScl);
					// success only ever goes from true to false; the first failing removal returns
					// at once, so later IEDs are left in place.
					success &= CommandManager.Instance.Execute(removeIed);
	
					if (success)
						Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Das Gerät (IED): " + deletedIED + 
							" wurde entfernt." ,
							"UpdateStartup.RemoveIEDsFromSCD");
					else
					{
						Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Das Gerät (IED): " + deletedIED + 
							" konnte nicht entfernt werden." , "UpdateStartup.RemoveIEDsFromSCD");
					
						return success;
					}
				}
			}
			return success;
		}

		/// <summary>
		/// This function renames the s7ManagerNames so that they are uptodate
		/// </summary>
		private bool RenameS7ManagerNames()
		{
			if (ProjectFileManager.Instance.AllIedInfos == null)
				return false;

			bool success = true;
			foreach (SclIED ied in SclObjectFinder.ScdScl.IEDs)
			{
				if (!ProjectFileManager.Instance.AllIedInfos.Keys.Contains(ied.name))
					continue;
				IedInfo info = ProjectFileManager.Instance.AllIedInfos[ied.name];

				// The description is overwritten only for "SIEMENS" IEDs; the s7ManagerName
				// private is set for every IED found in AllIedInfos.
				if(ied.manufacturer == "SIEMENS")
					ied.desc=info.ObjectName;

				AddFilledPrivate addPrivate = new AddFilledPrivate();
				if (addPrivate.Initialize(ied, "Siemens-s7ManagerName", info.ObjectName, true))
					success &= CommandManager.Instance.Execute(addPrivate);
			}
			return success;
		}

		private bool ChangeIPInfo()
		{
			if (ProjectFileManager.Instance.AllIedInfos == null)
				return false;

			bool success=true;
			// A missing communication section means there are no IP entries to change, so this
			// counts as success.
			if (SclObjectFinder.ScdScl == null || SclObjectFinder.ScdScl.Communication == null || 
				SclObjectFinder.ScdScl.Communication.SubNetworks == null)
				return true;

			foreach (SclSubNetwork subnet in SclObjectFinder.ScdScl.Communication.SubNetworks)
			{
				foreach (SclConnectedAP connectedAP in subnet.ConnectedAPs)
				{
					ArrayList commands = SubnetworkTools.CreateChangeIPInfoCmds(connectedAP);
					foreach (Command command in commands)
						success&=command.Execute();
				}
			}
			return success;
		}


		/// <summary>
		/// This function renames IEDs that should have a differnt name in scd/icd then in proj-file
		/// </summary>
		/// <param name="renameIeds"></param>
		/// <returns></returns>
		private bool RenameIEDsInSCD(StringCollection renameIeds)
		{
			bool success = true;

			Hashtable processedIedsRenamedIeds = new Hashtable();

			//collect IEDs that are to rename 
			foreach (string renameIed in renameIeds)
			{
				foreach (SclIED iedScl in SclObjectFinder.ScdScl.IEDs)
				{
					// Each project rename is matched to the SCD IED carrying its old name; the
					// break keeps to the first match, and a rename with no match is dropped
					// without error.
					if (iedScl.name != SclFileManager.Instance.ProjectFile.GetOldNameOfRenamedIed(renameIed))
						continue;

					// Hashtable.Add throws if the same SCD IED is matched twice, which would
					// happen only if two renames share one old name.
					processedIedsRenamedIeds.Add(iedScl, renameIed);
					break;
				}
			}

			//rename IEDs
			foreach (SclIED iedScl in processedIedsRenamedIeds.Keys)
			{
				string oldName = iedScl.name;
				string newName = processedIedsRenamedIeds[iedScl] as string;

				//update progressbar
				if (m_pb != null)
					InvokeIfWProgessBar( m_pb.NextStep, new object[]{MessageTable.GetText("UpdateStartup.RenameIED", iedScl.name), true});

				System.Threading.ManualResetEvent[] handles = new System.Threading.ManualResetEvent[]{m_stop};
				if (System.Threading.WaitHandle.WaitAll (handles, 100, true))
					return false;

				ChangeSclItemProperty changeName = new ChangeSclItemProperty(); 
				changeName.Initialize(iedScl , newName, SclNameIdNet.name);
				success &= CommandManager.Instance.Execute(changeName);
				
				if (success)
					Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Das Gerät (IED): " + oldName + 
						" wurde in: " + iedScl.name + " umbenannt" ,
						"UpdateStartup.RenameIedsInSCD");
				else
				{
					Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Das Gerät (IED): " + oldName + 
						" konnte nicht in: " + newName + " umbenannt werden." ,
						"UpdateStartup.RenameIedsInSCD");
					return success;
				}
			}

			// Reaching this line means every rename succeeded, so returning true equals returning
			// success.
			return true;
		}

		/// <summary>
		/// This function imports IEDs into the Scd file
		/// </summary>
		/// <param name="newIeds"></param>
		/// <returns></returns>
		private bool ImportIEDsIntoSCD(StringCollection newIeds, bool importUpdated)
		{
			// A null collection counts as failure, while an empty one goes straight to
			// ArrestPredefinedControlBlocks and succeeds there.
			if (newIeds == null)
				return false;

			//walk all new Ids
			foreach (string newIed in newIeds)
			{
				//walk the file collection
				foreach(IedInfo iedInfo in SclFileManager.Instance.ProjectFile.AllIedInfos)
				{
					//identify the icd-info belonging to the new Ied
					if (iedInfo.Name != newIed)
						continue;

					String message = string.Empty;
					if (importUpdated)
						message = MessageTable.GetText("UpdateStartup.UpdateIed", newIed);
					else
						message = MessageTable.GetText("UpdateStartup.ImportIed", newIed);

					//update progressbar
					if (m_pb != null)
						InvokeIfWProgessBar(m_pb.NextStep, new object[]{message, true});

					System.Threading.ManualResetEvent[] handles = new System.Threading.ManualResetEvent[]{m_stop};
					if (System.Threading.WaitHandle.WaitAll (handles, 100, true))
					{
						return false;
					}

					ImportIcd importer = new ImportIcd();
					importer.Initialize( iedInfo.Path, iedInfo.Name,
						SclFileManager.Instance.ProjectFile.ConnectNewIEDs, false, importUpdated);
					
					//import the scd-file with ImportSed-Command
					bool success = CommandManager.Instance.Execute(importer);
					
					//which new name does the IED have?
					if (SclFileManager.Instance.ProjectFile.RenamedIedNames.Contains(newIed))
					{
						string oldIEDName=
							SclFileManager.Instance.ProjectFile.GetOldNameOfRenamedIed(newIed);

						//renaming is supposed to work, because it worked before
						if (importer.NewIEDSection != null)
							importer.NewIEDSection.name = oldIEDName;
					}

					if (!success)
					{
						m_errormsgs += MessageTable.GetText("UpdateStartup.IcdImportFailed", newIed);
						m_errormsgs += importer.ErrorMessage;
						m_errormsgs += SclFileManager.Instance.ErrorMessage;
						SclFileManager.Instance.ErrorMessage = string.Empty;
						// A not-unique IED name replaces the collected text with just the IED
						// name, which Execute shows under the "ImportIcd.IedNameExists" message.
						if (importer.IEDNameNotUnique)
						{
							m_errormsgs = string.Empty;
							m_NotUniqueIEDName = newIed;
							m_IEDNameNotUnique = true;
						}

						//only show the retry button when reasonable
						m_retryButton = !importer.NewFileRequired;
						m_couldReadICDs = false;
						m_success = false;

						return success;
					}
				}
			}

			// Runs only when every import succeeded; it works only on the IEDs named in newIeds.
			return ArrestPredefinedControlBlocks(newIeds);
		}

		/// <summary>
		/// If we have a downlevel station we have lost the application association when delivering SSD/SCD
		/// if FENBELIA4-Reused. This method clears invalid owner references of the allocations.
		/// </summary>
		private void DoInitialRepair()
		{
			ArrayList allocations;
			foreach (ApplicationBase app in ApplicationBase.GetApplications())
			{
				// Only Garlalin and Siemens GOOSE applications are repaired.
				if (app.AppType != ApplicationType.GarlalinApplication &&
					app.AppType != ApplicationType.GooseSiemensApplication)
					continue;

				//get all allocations
				allocations = new ArrayList(app.Allocations);
				foreach(Allocation alloc in allocations)
				{
					//clear the ownership if IED does not exist
					alloc.CheckGarlalinIntAddrAndClearIfInvalid();
				}
			}

			//check for gsebinding referring devices and check its Id
			AllocTools.RemoveInvalidExtRefPrivates();
		}

		/// <summary>
		/// Make the auto addresses
		/// </summary>
		private void AutoAddressIfNewStation()
		{
			// Auto addressing runs only when new IEDs are to be connected, and only when there is
			// exactly one subnetwork.
			if (!SclFileManager.Instance.ProjectFile.ConnectNewIEDs) return;

			//cannot make autoaddress if the station was not initialized correctly
			if (SclObjectFinder.ScdScl == null ||
				SclObjectFinder.ScdScl.Communication == null ||
				SclObjectFinder.ScdScl.Communication.SubNetworkCount != 1)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError,
					"Auto-Addressvergabe wurde nicht ausgeführt, da die Daten bei der Erstellung" +
					"einer neuen Station nicht richtig initialisiert wurden.",
					"UpdateStartup.AutoAddress");
				return;
			}

			System.Threading.ManualResetEvent[] handles = new System.Threading.ManualResetEvent[]{m_stop};
			if (System.Threading.WaitHandle.WaitAll (handles, 100, true))
			{
				return;
			}
			
			string startAddress = ConfPresetManager.Instance.Preset.CommunicationPresets.SubnetworkPreset.AutoAddressStartAddress;
			
			ChangeNetworkPrivates changeNetworkPrivates = new ChangeNetworkPrivates();
			// The start address from the preset is stored first as a private on the subnetwork,
			// and then the auto addressing is run.
			bool initialized = changeNetworkPrivates.Initialize(SclObjectFinder.ScdScl.Communication.SubNetworks[0],
				startAddress, "Siemens-Start-Address");

			//initialization failed?
			if (!initialized)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError,
					"Auto-Addressvergabe konnte nicht initialisiert werden.", "UpdateStartup.AutoAddress");
				return;
			}

			if (!CommandManager.Instance.Execute(changeNetworkPrivates))
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, 
					"Auto-Addressvergabe wurde nicht ausgeführt, da die Daten bei der Erstellung"+
					"einer neuen Station nicht richtig initialisiert wurden." , "UpdateStartup.AutoAddress");
				return;
			}

			DoAutoAddress autoaddressCommand = new DoAutoAddress();
			autoaddressCommand.Initialize(SclObjectFinder.ScdScl.Communication.SubNetworks[0]);
			
			if (!CommandManager.Instance.Execute(autoaddressCommand))
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, 
					"Auto-Addressvergabe wurde nicht korrekt ausgeführt", "UpdateStartup.AutoAddress");
				return;
			}
		}

		# region RemoveBrandings
		/// <summary>
		/// Delete the control block storage privates and arrest the report controls without data set
		/// </summary>
		private bool ArrestPredefinedControlBlocks(StringCollection iedNames)
		{
			if (iedNames == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError,
					"null reference as parameter realIED" ,"ArrestPredefinedControlBlocks");
				return false;
			}

			//needed to find all ControlBlocks within the configuration
			foreach(SclIED ied in SclObjectFinder.ScdScl.IEDs)
			{
				if (!iedNames.Contains(ied.name))
					continue;

				foreach (SclAccessPoint accessPoint in ied.AccessPoints)
				{
					ArrayList allLns = SclObjectFinder.GetAllLNs(accessPoint);
					foreach (SclLNBase sclLn in allLns)
					{
						//delete the privates
						foreach(SclPrivate privat in sclLn.Privates)
						{
							// Because of the && short circuit, DeleteChild is called only for
							// "Siemens-ControlBlockStorage" privates; a failed delete is traced
							// and the loop goes on.
							if (privat.type == "Siemens-ControlBlockStorage" && 
								sclLn.DeleteChild(privat) != SclErrorNet.Ok)
								Trace.WriteLineIf(s_traceSwitch.TraceError,
									"Could not delete Private", "ArrestPredefinedControlBlocks");
						}
						
						//arrest the reportControls

						foreach(SclReportControl report in sclLn.ReportControls)
						{
							// Only report controls without a data set are arrested; a failure
							// aborts the whole import with false.
							if (report.RefDataSet != null)
								continue;

							if (ControlBlockWard.BrandAndArrest(report) == null)
								return false;


						}
					}
				}
			}
			return true;
		}
		#endregion

		/// <summary>
		/// This function prepares the progressbar, if desired, to run in automatic mode
		/// </summary>
		private void PrepareProgressBar()
		{
			//calculate the nunmber of steps double time for updating
			if (m_pb != null)
			{
				// DeletedIedNames is counted twice, and updated IEDs twice because each is removed
				// and then imported. Example: 1 renamed, 2 deleted, 3 updated, 4 new gives
				// 1+2+6+2+4 = 15 steps, plus 1 for restore and 2 for save and restore data.
				int totalSteps = SclFileManager.Instance.ProjectFile.RenamedIedNames.Count +
					SclFileManager.Instance.ProjectFile.DeletedIedNames.Count +
					(2 * SclFileManager.Instance.ProjectFile.UpdatedIedNames.Count) +
					SclFileManager.Instance.ProjectFile.DeletedIedNames.Count + 
					SclFileManager.Instance.ProjectFile.NewIedNames.Count;

				if (m_restore)
					totalSteps++;

				//update, data are save and restored
				if (UpdateNecessary)
					totalSteps +=2;

				m_pb.Invoke(m_pb.AddSteps, new object[]{totalSteps});
				m_pb.Invoke(m_pb.DisableCancel, new object[]{false});
			}

			string whereAreYou = "In Arbeitsthread";
			if(m_pb == null)
				whereAreYou = "Im Hauptthread";

			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, 
				"Update Startup gestartet: " + whereAreYou , 
				"UpdateStartup.Run");
		}

		/// <summary>
		/// This function calls "infrequent" method on the dialog object.  This method takes care of
		/// cross-thread calls to update the UI.
		/// </summary>
		private void InvokeIfWProgessBar(Delegate method, object[] args)
		{
			if (m_pb == null)
				return;

			m_pb.Invoke(method, args);
		}

		/// <summary>
		/// This function makes the essential work that has been wrapped by the Execute-Method for better maintainability.
		/// </summary>
		/// <returns></returns>
		private bool InnerExecute()
		{
			//remove write protections before opening the projectfile.
			if (!RemoveWriteProtections())
				return false;
			
			//analyze the projectfile
			if (!ReadProjectFile())
				return false;

			//check if there is a scd-file too
			if (!CheckForSCDFile())
				return false;
				
			//check if there was an application crash
			CheckForApplicationCrash();
			
			if (m_wProgressBar)
			{
				string progTitle = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetTitle("UpdateStartup.ProgressBar");
						
				Progress_Bar progressBar = new Progress_Bar(progTitle, new object[]{this});
				progressBar.OnExceptionInThread += new ExceptionEventHandler(this.OnExceptionInThread);
				progressBar.NextStep(Siemens.Fenbelia.IEC61850Msg.MessageTable.GetTitle("UpdateStartup.NoValidProjectFile"),false);

				DialogResult result = progressBar.ShowDialog();
				
				//some exception occured
				if (result == DialogResult.Abort)
				{
					if (m_exceptionInThread!=null)
					{
						throw new Exception("Exception In Worker Thread while updating", m_exceptionInThread);
					}
					else
					{
						throw new Exception("Exception in Worker Thread wihlie updating, reason unknown");
					}
				}
				//user cancel button
				else if (result == DialogResult.Cancel)
				{
					m_errormsgs = MessageTable.GetText("UpdateStartup.UserCancel");
					return false;
				}
			}
			else
				Run(null,null);


			if (m_messageBoxRecoveryFailed)
				MessageBox.Show("UpdateStartup.RecoveryFailed",MessageBoxButtons.OK,
					MessageBoxIcon.Error);


			if (m_success)
			{
				//make the correction of multiple GOOSE-AppIds
				CorrectAppIds();
				SclFileManager.Instance.RaiseScdRootChanged();
			}
			return m_success;
		}

		private void CorrectAppIds()
		{
			// A flag in the SCD keeps the AppId correction from running a second time.
			if (SclObjectFinder.HasAppIdCorrectedFlag())
				return;

			AdaptAppIds appIdCommand = new AdaptAppIds();

			//check for multiGoose and decide what to do in this case
			if (!appIdCommand.Initialize())
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "AppId Correction could not initialized", "");
				return;
			}
	
			//most important message => explain pros and cons
			if (appIdCommand.GOOSEDevicesMustBeUpdated)
			{
				// When third-party GOOSE devices would have to change too, the correction runs
				// only if the user answers Yes; No and Cancel skip it.
				if (DialogResult.Yes == MessageBox.Show("AppIdAdaption3rdPartyDevices", 
					MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, DefaultButton.Button2))
					CommandManager.Instance.Execute(appIdCommand);
			}
			else if (CommandManager.Instance.Execute(appIdCommand))
			{
				if(appIdCommand.NumberOfAppIdsToBeChanged > 0)
				{
					SharedReporterPage.BeginSection(Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("AppIdCorrection.BeginSection"));

					SharedReporterPage.AddMessage( 
						Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("AppIdCorrection.Content",new object[]{appIdCommand.NumberOfAppIdsToBeChanged}),
						0,
						FenbeliaMessageType.Message );

					SharedReporterPage.EndSection(MessageTable.GetText("AppIdCorrection.EndSection"),FenbeliaMessageType.Message);
				}
			}
		}

		/// <summary>
		/// If write protection is present, remove it.
		/// </summary>
		/// <returns>true, unless ExceptionIllegalAccess was thrown</returns>
		private bool RemoveWriteProtections()
		{
			if (ProjectFilePath == null)
				return false;

			//remove writeprotections from projectfiles and scd file
			if (!SclFileManager.Instance.RemoveWriteProtectionWithMessageBox(ProjectFilePath))
			{
				m_errormsgs = SclFileManager.Instance.ErrorMessage;
				return false;
			}

			// The companion "<project>.kpb" file also has to be writable.
			if (!SclFileManager.Instance.RemoveWriteProtectionWithMessageBox(ProjectFilePath+".kpb"))
			{
				m_errormsgs = SclFileManager.Instance.ErrorMessage;
				return false;
			}

			return true;
		}

		private bool CheckForSCDFile()
		{
			if (SclFileManager.Instance.ProjectFile.NewScdFile)
				return true;
			
			//check if there is a Scd-File
			if (SclFileManager.Instance.ProjectFile.ScdExists)
				return true;
		    
			DialogResult result = MessageBox.Show("UpdateStartup.SCDNotFound", MessageBoxButtons.OKCancel,
				MessageBoxIcon.Error, DefaultButton.Standard);

			//no → terminate
			if (result != DialogResult.OK)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Die SCD-Datei wurde nicht gefunden, obwohl die Station bereits" +
					"geöffnet war, der Benutzer wurde gefragt und wollte keine neue Datei erstellen," +
					"der Systemkonfigurator wird beendet", "UpdateStartup.Execute");
				// Exits without setting an error message; Execute still goes on to show its
				// failure box unless m_noMessageOnFailure is set.
				Application.Exit();
				return false;
			}

			//no → yes, give the user the chance and update the projectfile
			SclFileManager.Instance.ProjectFile.NewScdFile = true;
			SclFileManager.Instance.ProjectFile.DeletePreviousProjectfile();
			// Reread so the project file matches the NewScdFile flag; its result is ignored and
			// true is returned either way.
			ReadProjectFile(); 
			return true;
		}

		private bool ReadProjectFile()
		{
			if (!SclFileManager.Instance.ProjectFile.AnalyzeProjectFile(ProjectFilePath))
			{
				m_errormsgs = SclFileManager.Instance.ProjectFile.UserRelevantErrorMessage;
				return false;
			}

			if (!Siemens.Fenbelia.IEC61850Logic.ProjectFile.ProjectFileManager.Instance.IsValid)
			{
				m_errormsgs = Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("UpdateStartup.NoValidProjectFile"); 
				return false;
			}
			return true;
		}

		/// <summary>
		/// If last shutdown was not gracefull, we need to call the restore function
		/// </summary>
		private void CheckForApplicationCrash() 
		{
			if (SclFileManager.Instance.ProjectFile.GracefullyShutdownFlag)
				return;

			//check if there is anything to restore
			string backupFile = SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path;
			backupFile+=".kpc";

			//On error, restore the version that was previously saved
			if (!CommandManager.Instance.SerializationFileExists(backupFile))
			{			
				//try second path where .kpc.kpd files are created for Compile-AppIds/Stationtest which may fail
				backupFile = SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path;
				backupFile+=".kpc.kpd";
				if (CommandManager.Instance.SerializationFileExists(backupFile))
				{
					m_restore = true;
					m_loadOnlyDataStateDuringRestore = true;
				}
				return;	//no chance. We continue with the scd-file (if available)
			}

			// With a command log present, Yes replays the log, and No falls back to the .kpc.kpd
			// state if there is one.
			DialogResult result = MessageBox.Show("UpdateStartup.NotGracefullyShutdown",
				MessageBoxButtons.YesNo, MessageBoxIcon.Error, DefaultButton.Standard);

			if (result == DialogResult.Yes)
				m_restore = true;
			else
			{
				//check if there is a previously saved state
				backupFile = SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path;
				backupFile+=".kpc.kpd";

				//On error, restore the version that was previously saved
				if (CommandManager.Instance.SerializationFileExists(backupFile))
				{			
					m_restore = true;
					m_loadOnlyDataStateDuringRestore = true;
				}
			}
		}

		/// <summary>
		/// This function does some final initialization inside the thread, which is run by the progress bar
		/// </summary>
		private void DoFinalInitializationInsideThread()
		{	
			if (m_pb != null)
			{
				// Called directly rather than through Invoke, unlike the other progress updates
				// made on this thread.
				m_pb.AddSteps(1);
				m_pb.NextStep(Siemens.Fenbelia.IEC61850Msg.MessageTable.GetText("UpdateStartup.PrepareData"), true);
			}
			
			//do some repair work for downlevelstations
			DoInitialRepair();
			//keep a backup copy of projectfile in case of abort
			SclFileManager.Instance.ProjectFile.BackupProjectfile();

			//clear the entire command stack
			CommandManager.Instance.ClearCurrentStacks();

			string backupFile = SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Path;
			backupFile += ".kpc";

			//start serializing
			CommandManager.Instance.StartSerializing(SclFileManager.Instance, backupFile);
			
			//store flag in config-file, so that an abnormal termination is detected on next startup
			SclFileManager.Instance.ProjectFile.GracefullyShutdownFlag = false;
			SclFileManager.Instance.ProjectFile.SaveProjectfile();
			
		}
	}
}
