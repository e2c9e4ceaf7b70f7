using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using Siemens.Fenbelia.IEC61850Cmd;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Progress;
using Siemens.Fenbelia.IEC61850SharedReporterPage;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit {
  /// <summary>
  /// The SclExpert watches for inconsistencies or errors in SCL-Files.
  /// It corrects the problems or gives hints on possible solutions.
  /// 
  /// This class is low on abstraction - it accesses SyskonObjects and raw
  /// SCL-Elements, e.g. SclCommunication, SclSubNetwork, SclConnectedAP
  /// 
  /// Usually Wizards of FENBELIA use this expert after editing to check the
  /// file for possble correction and add warnings if the file can't be 
  /// repaired automatically.
  /// </summary>
  public class SclExpert : IRunThread {
    /// <summary>
    /// Controls the execution of the SCL-Expert
    /// </summary>
    /// <param name="parentForm"></param>
    /// <returns></returns>
    public bool Execute(Form parentForm) {
      m_parentForm = parentForm;

      // The progress bar calls Run on a worker thread; an exception there ends the dialog with
      // Abort, and OnExceptionInThread stores the cause so it can be rethrown here as the inner
      // exception.
      Progress_Bar progressBar = new Progress_Bar(MessageTable.GetTitle("SclExpert.ProgressBar"), this);
      progressBar.OnExceptionInThread += new ExceptionEventHandler(OnExceptionInThread);
      DialogResult result = progressBar.ShowDialog(m_parentForm);
      // An aborted dialog never returns a result; any other dialog result falls through to the
      // value Run stored in m_success.
      if (result == DialogResult.Abort) {
        if (null != m_exceptionInThread) {
          throw new Exception("Exception In Worker Thread while updating", m_exceptionInThread);
        } else {
          throw new Exception("Exception in Worker Thread wihlie updating, reason unknown");
        }
      }
      return m_success;
    }

    /// <summary>
    /// General purpose method to call sth. on a progress bar
    /// -> no error if the progerss bar is not shown !
    /// </summary>
    /// <param name="method"></param>
    /// <param name="args"></param>
    private void InvokeIfWProgessBar (Delegate method, object[] args) {
      // m_progressBar is only set while Run is active, so CheckStation called directly with no
      // dialog skips every progress update without failing.
      if (null == m_progressBar) return;
      // Invoke marshals the call onto the thread that owns the progress bar, because Run works on
      // a worker thread.
      m_progressBar.Invoke(method, args);
    }

    /// <summary>
    /// Fills the reporter-Page with all problems the expert could repair
    /// </summary>
    private void PurgeReporterMessages() {
      // nothing found ? -> don't report anything !
      if ((m_repairedProblems.Count < 1) && 
          (m_notRepairedProblems.Count < 1)
      ) {
        return;
      }

      // Repaired and not repaired problems go into separate reporter sections, each with its own
      // intro text; a section whose list is empty is left out.
      if (m_repairedProblems.Count > 0) {
        // Reporter Page
        SharedReporterPage.BeginSection (MessageTable.GetTitle ("SclExpert.Reporter"));
        SharedReporterPage.AddMessage ("-----------------------", 0, FenbeliaMessageType.Blank);
        SharedReporterPage.AddMessage (MessageTable.GetText ("SclExpert.ReporterInitAuto"), 0, FenbeliaMessageType.Success);

        // Add Logs
        foreach (ArrayList list in m_repairedProblems) {
          SharedReporterPage.AddMessage ("-----------------------", 0, FenbeliaMessageType.Blank);
          foreach (MessageIconCombo combo in list) {
            // Combos built with WordWrap false, such as the " - " detail lines, are written
            // without wrapping so each detail stays on its own line.
            if (combo.WordWrap == false) {
              SharedReporterPage.AddMessageNoWordWrap (combo.Message, 0, combo.MessageType);
            } else {
              SharedReporterPage.AddMessage (combo.Message, 0, combo.MessageType);
            }
          }
        }
      
        SharedReporterPage.AddMessage ("-----------------------", 0, FenbeliaMessageType.Blank);
        SharedReporterPage.EndSection (string.Empty, FenbeliaMessageType.Blank);
      }

      // This mirrors the repaired section above but uses the non-automatic intro text.
      if (m_notRepairedProblems.Count > 0) {
        // Reporter Page
        SharedReporterPage.BeginSection (MessageTable.GetTitle ("SclExpert.Reporter"));
        SharedReporterPage.AddMessage ("-----------------------", 0, FenbeliaMessageType.Blank);
        SharedReporterPage.AddMessage (MessageTable.GetText ("SclExpert.ReporterInitNonAuto"), 0, FenbeliaMessageType.Success);

        // Add Logs
        foreach (ArrayList list in m_notRepairedProblems) {
          SharedReporterPage.AddMessage ("-----------------------", 0, FenbeliaMessageType.Blank);
          foreach (MessageIconCombo combo in list) {
            if (combo.WordWrap == false) {
              SharedReporterPage.AddMessageNoWordWrap (combo.Message, 0, combo.MessageType);
            } else {
              SharedReporterPage.AddMessage (combo.Message, 0, combo.MessageType);
            }
          }
        }
      
        SharedReporterPage.AddMessage ("-----------------------", 0, FenbeliaMessageType.Blank);
        SharedReporterPage.EndSection (string.Empty, FenbeliaMessageType.Blank);
      }
    }

    /// <summary>
    /// Ambiguous and empty IP-Addresses are shared parts of every given
    /// project. -> Easily check them here. If there is sth. wrong it
    /// will result in an error during save.
    /// </summary>
    private bool AreIpAddressesCorrect() {
      ArrayList ipErrors = null;
      bool      empty    = false;
      // A false result means nothing was found, so the method returns true without adding
      // messages.
      if (true == SubnetworkTools.FindAmbiguousAndEmptyIPAddresses (
        out ipErrors, out empty)
      ) {
        // Empty IPs cannot be solved by this Tool
        if (true == empty) {
          // Build Message to code
          ArrayList emptySubnets = new ArrayList();
          emptySubnets.Add  (new MessageIconCombo (MessageTable.GetText ("SclExpert.EmptyIPs"),
                                                                         FenbeliaMessageType.Warning, 
                                                                         true)
                            );
          emptySubnets.Add  (new MessageIconCombo (MessageTable.GetText ("SclExpert.EmptyIPsHelp"),
                                                                         FenbeliaMessageType.Blank, 
                                                                         true)
                            );
          m_notRepairedProblems.Add (emptySubnets);
        }

        // ambigiouls iPs can be solved by the Wizard
        bool ambiguousFound = null != ipErrors && ipErrors.Count > 0;
        if (ambiguousFound) {
          // Build Message to code
          ArrayList ambiguous = new ArrayList();
          ambiguous.Add (new MessageIconCombo (MessageTable.GetText ("SclExpert.AmbiguousIPs"),
                                                                     FenbeliaMessageType.Warning, 
                                                                     true)
                        );
          // Each string in ipErrors becomes one unwrapped detail line under the warning heading.
          foreach (string s in ipErrors) {
            ambiguous.Add (new MessageIconCombo (" - " + s, FenbeliaMessageType.Blank, false));
          }
          ambiguous.Add (new MessageIconCombo (MessageTable.GetText ("SclExpert.EmptyIPsHelp"),
                                                                     FenbeliaMessageType.Blank, 
                                                                     true)
                        );
          m_notRepairedProblems.Add (ambiguous);
        }

        // Always return false if errors have been found
        return (false == empty) && (false == ambiguousFound);
      }
      return true;
    }

    /// <summary>
    /// Checks the allocations of report and GOOSE applications.
    /// CheckGarlalinIntAddrAndClearIfInvalid also clears invalid entries, so this check changes the
    /// data even though the findings are listed as not repaired. Returns true only when nothing was
    /// found.
    /// </summary>
    private bool AreAllAllocationsComplete() {
      // The heading is added before anything is known; the whole list is only kept when found
      // becomes true.
      ArrayList incompleteAllocations = new ArrayList();
      incompleteAllocations.Add (new MessageIconCombo (MessageTable.GetText ("SclExpert.IncompleteGarlalinDestinations"),
                                                                              FenbeliaMessageType.Warning, 
                                                                              true)
                                );
      
      bool found = false;
      string lastAppName  = string.Empty;
      string lastTypeName = string.Empty;
      SclSubNetwork lastSubnet = null;
      foreach (ApplicationBase app in ApplicationBase.GetApplications()) {
        if (ApplicationType.ReportGarlalinApplication == app.AppType || 
            app.AppType == ApplicationType.GooseSiemensApplication
        ) {
          // Write a new list for to each app
          lastAppName  = string.Empty;
          lastTypeName = string.Empty;
          lastSubnet   = null;

          StringCollection alreadyInformed = new StringCollection();
          // The allocations are copied into a new list first, because the check can change
          // app.Allocations while this loop runs.
          ArrayList allocs = new ArrayList (app.Allocations);
          foreach (Allocation alloc in allocs) {
            // Ckeck the current allocation and clear it if invalid
            if (true == alloc.CheckGarlalinIntAddrAndClearIfInvalid()) {
              // If something is wrong - build a message
              bool writeAppHelperLine = false;

              // A header line is written when the type, name or subnetwork changes from the
              // previous invalid allocation. Later invalid allocations of the same application
              // only add " - " detail lines under that header.
              if (lastTypeName != app.AppType.ToString()) {
                writeAppHelperLine = true;
                lastTypeName = app.AppType.ToString();
              }

              if (lastAppName != app.Name) {
                writeAppHelperLine = true;
                lastAppName = app.Name;
              }

              if (lastSubnet != app.Subnetwork) {
                writeAppHelperLine = true;
                lastSubnet = app.Subnetwork;
              }

              if (writeAppHelperLine) {
                // Write the given text to the Reporter
                SharedReporterPage.AddLine();

                // Add a seperator and an app-specific message
                string appTypeName = MessageTable.GetText (app.AppType.ToString());
                // The outer filter already limits apps to these two types, so reportApp is always
                // true here and the message that includes the subnetwork name is used.
                bool   reportApp   =     ApplicationType.ReportGarlalinApplication == app.AppType 
                                      || ApplicationType.GooseSiemensApplication   == app.AppType;
                string message     = string.Empty;

                if (false == reportApp) {
                  message = MessageTable.GetText ("UpdateReporterController.AppText", appTypeName, app.Name);
                } else {
                  message = MessageTable.GetText ("UpdateReporterController.AppTextWSubnet", 
                                                  appTypeName, app.Name, app.Subnetwork.name);
                }
                incompleteAllocations.Add (new MessageIconCombo (message, 
                                                                 FenbeliaMessageType.Blank, 
                                                                 true)
                );
              }

              incompleteAllocations.Add (new MessageIconCombo (" - " + BuildAllocText (alloc), 
                                                               FenbeliaMessageType.Blank, 
                                                               false)
              );
              // found is only set by an invalid allocation; without any, the list built above is
              // thrown away.
              found = true;
            } // if (true == alloc.CheckGarlalinIntAddrAndClearIfInvalid())
          } // foreach (Allocation alloc in allocs)
        }
      } // foreach (ApplicationBase app in ApplicationBase.GetApplications())

      // Finalize to and add the List if something was found
      incompleteAllocations.Add (new MessageIconCombo (MessageTable.GetText ("SclExpert.IncompleteGarlalinDestinationsHelp"), 
                                                       FenbeliaMessageType.Blank, 
                                                       true)
      );
      if (found) {
        m_notRepairedProblems.Add (incompleteAllocations);
      }

      return false == found;
    }

    /// <summary>
    /// Builds "Source ( text )  =&gt; Destination ( text ) ". The arrow only appears when both ends
    /// exist, and a null allocation gives an empty string.
    /// </summary>
    private string BuildAllocText (Allocation alloc) {
      string allocPath = string.Empty;
      if (null == alloc) {
        return allocPath;
      }
      if (alloc.HasSource) {
        allocPath += alloc.SourceName;
      }
      // The text parts are added even when their end is missing; for example, a destination text
      // without a destination still shows " ( text ) ".
      if (alloc.SourceText != string.Empty) {
        allocPath += " ( " + alloc.SourceText + " ) ";
      }
      if (alloc.HasDestination && alloc.HasSource) {
        allocPath += " => ";
      }
      if (alloc.HasDestination) {
        allocPath += alloc.DestinationName;
      }
      if (alloc.DestinationText != string.Empty) {
        allocPath += " ( " + alloc.DestinationText + " ) ";
      }

      return allocPath;
    }

    /// <summary>
    /// The expert checks and deletes every empty
    /// Subnetwork -> removing empty subnetworks will
    /// clean up the tree and keep in sync with user expectations
    /// </summary>
    /// <returns></returns>
    private bool CleanupEmptySubnetworks() {
      // With no loaded SCD or no Communication section there is nothing to clean up, and this
      // counts as success.
      if (null == SclObjectFinder.ScdScl) return true;
      if (null == SclObjectFinder.ScdScl.Communication) return true;
      
      ArrayList reporterMessages = new ArrayList();
      // Matching subnetworks are first collected in a buffer so the SubNetworks collection is not
      // changed while it is being enumerated.
      ArrayList subnetBuffer     = new ArrayList();
      foreach (SclSubNetwork subnet in SclObjectFinder.ScdScl.Communication.SubNetworks) {
        if (0 == subnet.ConnectedAPCount) {
          reporterMessages.Add (new MessageIconCombo (MessageTable.GetText ("SclCleanup.RemoveSubnetwork", subnet.name),
                                                                             FenbeliaMessageType.Success,
                                                                             true));
          subnetBuffer.Add (subnet);
        }
      }
      // The DeleteSubnets command still runs when the buffer is empty, with a zero-length array.
      DeleteSubnets cmdDelSubnets = new DeleteSubnets();
      if (false == cmdDelSubnets.Initialize( (SclSubNetwork[]) subnetBuffer.ToArray (typeof (SclSubNetwork))) )
        return false;
      if (false == cmdDelSubnets.Execute()) return false;

      // Messages are only listed as repaired after the delete command has succeeded; on failure,
      // false is returned and nothing is reported.
      if (reporterMessages.Count > 0) {
        m_repairedProblems.Add (reporterMessages);
      }
      return true;
    }

    /// <summary>
    /// For each data set flagged as modified, the configuration revision is raised once and the
    /// flag is cleared, so a second run does not raise it again. Affected IEDs are then marked for
    /// update.
    /// </summary>
    private bool IncrementConfigRevs () {
      foreach (ApplicationBase baseClass in ApplicationBase.GetApplications()) {
        foreach (SclDataSet dataSet in baseClass.DataSets) {
          if (DataSetTools.HasModifiedFlag (dataSet) == true) {
            DataSetTools.IncreaseConfigRevision (dataSet);
            DataSetTools.UnsetModifiedFlag (dataSet);
            SetDestinationIEDModifiedFlags (dataSet, baseClass);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Smallest possible Problem: P-Elements can be added
    /// with types still supported but not used anymore.
    /// This leads to the versioning problem when saving the
    /// file -> delete PTyped IP-Gateway without content
    /// </summary>
    /// <returns></returns>
    private bool RemoveEmptyGatewayPs() {
      if (null == SclObjectFinder.ScdScl || 
          null == SclObjectFinder.ScdScl.Communication
      ) return true;

      // Buffer elements
      ArrayList elementsToRemove = new ArrayList();
      // The P elements are collected first and removed together afterwards, so the nested
      // collections are not changed while they are enumerated.
      foreach (SclSubNetwork subnetwork in SclObjectFinder.ScdScl.Communication.SubNetworks) {
        foreach (SclConnectedAP connAp in subnetwork.ConnectedAPs) {
          if (null != connAp.Address) {
            foreach (SclP sclP in connAp.Address.Ps) {
              // Only IP-GATEWAY entries whose content is exactly empty are removed; entries with
              // content are kept.
              if (sclP.type == "IP-GATEWAY" && sclP.Content == string.Empty) {
                elementsToRemove.Add (sclP);
              }
            }
          }
        }
      }

      // Invoke command
      return SclDump.EliminateSclElements (elementsToRemove);
    }

    /// <summary>
    /// Will check every FCDA and all used ExtRefs on this side.
    /// Sets the <IED modified>-flag for all devices not checked yet.
    /// </summary>
    /// <param name="dataSet"></param>
    /// <param name="application"></param>
    private void SetDestinationIEDModifiedFlags (SclDataSet dataSet, ApplicationBase application) {
      // Collects the IED names on both sides of the data set: the IEDs that own its FCDAs and the
      // IEDs whose ExtRefs subscribe to them. Each name is kept only once.
      if (null == dataSet) return;
      StringCollection iedCollection = new StringCollection();

      foreach (SclFCDA fcda in dataSet.FCDAs) {
        SclIED iedSource = fcda.get_Parent (SclClassIdNet.SCL_IED) as SclIED;
        if (null != iedSource) {
          if (false == iedCollection.Contains (iedSource.name)) {
            iedCollection.Add (iedSource.name);
          }
        }

        // Subscribers are searched only within the given application and its subnetwork.
        ArrayList extrefs = SclObjectFinder.GetSubscribedExtRefs (fcda, application.Name,
                                                                  application.SubnetworkName,
                                                                  false, string.Empty);
        foreach (SclExtRef extref in extrefs) {
          SclIED iedTarget = extref.get_Parent (SclClassIdNet.SCL_IED) as SclIED;
          if (null != iedTarget) {
            if (false == iedCollection.Contains (iedTarget.name)) {
              iedCollection.Add (iedTarget.name);
            }
          }
        }
      }

      // Each IED collected above is flagged once in the project file.
      foreach (string iedName in iedCollection) {
        ProjectFileManager.Instance.SetIedNeedUpdateFlag (iedName, true);
      }
    }

    /// <summary>
    /// Checkes if any loaded device needs an update
    /// Structrual changes should not be checked here, e.g. a
    /// deleted CB referencing a subnet.
    /// </summary>
    /// <returns>true if something has to be updated</returns>
    public static bool DoesAnySiemensDeviceNeedUpdate() {
      bool needUpdate = false;
      if (null == SclObjectFinder.ScdScl) return needUpdate;

      // Returns true if any IED in the SCD is both flagged for update and a Siemens device.
      // Flagged IEDs of other makes are ignored.
      foreach (SclIED ied in SclObjectFinder.ScdScl.IEDs) {
        bool flag = SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(ied.name);
        needUpdate |= flag && IEDTools.IsSiemensDevice (ied);
      }

      return needUpdate;
    }


    public bool Success {
      set { m_success = value; }
      get { return m_success; }
    }

    public void Run(Progress_Bar pb, System.Threading.ManualResetEvent stop) {
      m_progressBar = pb;
      // Cancel is disabled first, so the check cannot be stopped halfway through the changes it
      // makes.
      pb.Invoke(new Delegate_DisableCancel(pb.DisableCancel), new object[] {true});
      m_success = CheckStation(true);
      // Clearing the field makes the progress updates in later direct CheckStation calls do
      // nothing.
      m_progressBar = null;
    }
    #region Runthread Methods

    public int GetSteps() {
      return STEPS;
    }

    #endregion

    #region Events
    private void OnExceptionInThread(object sender, Exception e) {
      this.m_exceptionInThread = e;
    }
    #endregion

    /// <summary>
    /// Runs the checks in a fixed order, using the STEPS progress steps. Only the IP address check
    /// and the allocation check affect the return value; the clean-up results are ignored. The
    /// finding lists are cleared first, so every call reports only its own findings.
    /// </summary>
    public bool CheckStation (bool reporterOutput) {
      // control appears successful
      m_repairedProblems.Clear();
      m_notRepairedProblems.Clear();
      bool success = true;
      string progressBarCaption = MessageTable.GetText ("SclExpert.CheckFile");
      if (null != m_progressBar) InvokeIfWProgessBar (new Delegate_NextStep (m_progressBar.NextStep), new object[] {progressBarCaption, true});

      success &= AreIpAddressesCorrect();
      if (null != m_progressBar) InvokeIfWProgessBar (new Delegate_NextStep (m_progressBar.NextStep), new object[] {progressBarCaption, true});

      success &= AreAllAllocationsComplete();
      if (null != m_progressBar) InvokeIfWProgessBar (new Delegate_NextStep (m_progressBar.NextStep), new object[] {progressBarCaption, true});

      // The empty subnetworks and gateway entries are removed before IncrementConfigRevs runs.
      CleanupEmptySubnetworks();
      RemoveEmptyGatewayPs();
      if (null != m_progressBar) InvokeIfWProgessBar (new Delegate_NextStep (m_progressBar.NextStep), new object[] {progressBarCaption, true});
      
      // This runs after all checks so it catches the modified flags set during this pass.
      IncrementConfigRevs();

      // Report on messages
      if (true == reporterOutput) {
        PurgeReporterMessages();
      }
 
      return success;
    }

    private class MessageIconCombo {
      public MessageIconCombo (string pMessage, FenbeliaMessageType pMessageType, bool pWordWrap) {
        m_message        = pMessage;
        m_messageType    = pMessageType;
        m_wordWrap       = pWordWrap;
      }

      public string Message {
        get { return m_message; }
      }

      public FenbeliaMessageType MessageType {
        get { return m_messageType; }
        set { m_messageType = value; }
      }

      public bool WordWrap {
        set { m_wordWrap = value; }
        get { return m_wordWrap; }
      }

      // local variables
      private string             m_message     = string.Empty;
      private FenbeliaMessageType   m_messageType = FenbeliaMessageType.Success;
      private bool               m_wordWrap    = true;
    }

    /// <summary>
    /// Must match the number of NextStep calls in CheckStation, which is four.
    /// </summary>
    private const  int         STEPS = 4;
    private ArrayList          m_repairedProblems       = new ArrayList();
    private ArrayList          m_notRepairedProblems    = new ArrayList();

    private Exception          m_exceptionInThread      = null;
    private string             m_errormessage           = string.Empty;
    private Form               m_parentForm             = null;
    private Progress_Bar       m_progressBar            = null;
    private bool               m_success                = true;
  }
}
