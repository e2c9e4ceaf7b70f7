/*
 * Finds LConnections that are subnetwork-independent but fail the network check, and resolves them
 * per allocation as an undoable composite command. Initialize scans the applications of every
 * subnetwork, groups invalid connections by application name and counts them. Its result tells
 * whether any were found. Execute first snapshots the IED need-update flags. Then, for each
 * allocation holding an invalid connection, it converts destination ExtRefs to private ones or
 * removes them, pushing each executed sub-command. Finally it marks the touched destination IEDs
 * for update, and Undo restores the flag snapshot once the base undo succeeds.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
  /// <summary>
  /// Kommando für das Löschen von Subnetworkunabhängiger LConns 
  /// </summary>
  [Serializable]
  public class SplitInvalidLConnections : CompositeCommand
  {
    private static readonly TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_SplitInvalidLConnections", "Traces vom Kommando DeleteInvalidLConnections");
    /// <summary>
    /// holt alle ungültige LConns aus dem Hashtable
    /// </summary>
    public ArrayList GetInvalidLConnections()
    {
      // Flattens the per-application lists into one list; its order follows Hashtable enumeration,
      // not application order.
      ArrayList LConnections = new ArrayList();
      foreach (DictionaryEntry hashEntry in m_LConnHash) {
        LConnections.AddRange((ArrayList)hashEntry.Value);
      }
      return LConnections;
    }
    public int GetInvalidLConnCounter() {
      return m_InvalidCounter;
    }
    public int GetSplittedLConnCounter() {
      return m_DeletedCounter;
    }
    /// <summary>
    /// Filled by Initialize and excluded from serialization; keys are application names, values are
    /// ArrayLists of invalid LConnection objects.
    /// </summary>
    [NonSerialized]
    private Hashtable m_LConnHash;
    /// <summary>
    /// Number of invalid connections found by Initialize, while m_DeletedCounter counts every
    /// connection converted or removed by ProcessSplitting.
    /// </summary>
    private int m_InvalidCounter;
    private int m_DeletedCounter;
    /// <summary>
    /// Als Value steht der IED Name bzw. die Guid, damit später überprüft werden kann, ob das ausfüllende IED später gelöscht wird.
    /// </summary>
    private Hashtable m_PreviousUpdateFlags;
    /// <summary>
    /// Distinct names of destination IEDs whose ExtRef was converted; Execute sets their
    /// need-update flag.
    /// </summary>
    private ArrayList m_ModifiedDestinationIEDNames;

    /// <summary>
    /// Konstruktor des Kommandos SplitInvalidLConnections
    /// </summary>
    public SplitInvalidLConnections()
    {
      m_LConnHash = new Hashtable();
      m_InvalidCounter = 0;
      m_DeletedCounter = 0;
      m_PreviousUpdateFlags = new Hashtable();
      m_ModifiedDestinationIEDNames = new ArrayList();

      NameStringId = "Commands.SplitInvalidLConnections";
      m_IsUndoable = true;
      Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das Kommando 'SplitInvalidLConnections' wurde erstellt.", "SplitInvalidLConnections.SplitInvalidLConnections");
    }

    public override bool Initialize() {
      bool foundInvalidLConn = false;
      foreach (SclSubNetwork subnet in SubnetworkTools.GetAllSubnetworks()) {
        foreach (ApplicationBase app in GooseApplicationBase.GetApplications(subnet)) {
          // Every application gets a list, even one with no invalid connections; applications with
          // the same name in several subnetworks share one list.
          if (!m_LConnHash.ContainsKey(app.Name)) {
            m_LConnHash.Add(app.Name, new ArrayList());
          }
          foreach (LConnection lconn in app.LConnectionsSubnetworkIndependent) {
            if (!lconn.IsNetworkValid()) {
              (m_LConnHash[app.Name] as ArrayList).Add(lconn);
              m_InvalidCounter++;
              foundInvalidLConn = true;
            }
          }
        }
      }
      return foundInvalidLConn;
    }

    public override bool Execute() {
      m_commandStack.Clear();
      // Snapshot taken before any change so Undo can put every flag back.
      m_PreviousUpdateFlags = ProjectFileManager.Instance.GetAllIEDNeedUpdateFlags();
      foreach (SclSubNetwork subnet in SubnetworkTools.GetAllSubnetworks()) {
        foreach (ApplicationBase app in GooseApplicationBase.GetApplications(subnet)) {
          // Stops at the first failing application; sub-commands already run stay on the stack.
          if (!SplitAllocations(app)) {
            return false;
          }
        }
      }
      // Reached only after all splitting succeeded, so an early return leaves the need-update
      // flags untouched.
      foreach (string IEDName in m_ModifiedDestinationIEDNames) {
        SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(IEDName, true);
      }
      return true;
    }
  
    public override bool Undo() {
      bool result = base.Undo();
      if (result && m_PreviousUpdateFlags != null) {
        // Runs only after the sub-commands were undone; restoring the snapshot from Execute also
        // drops the flags set for converted destinations.
        ProjectFileManager.Instance.SetAllIEDNeedUpdateFlags(m_PreviousUpdateFlags);
      }
      return result;
    }
    /// <summary>
    /// Allokationen splitten
    /// </summary>
    private bool SplitAllocations(ApplicationBase app) {
      if (app == null) {
        return false;
      }
      // Allocations whose connections are all valid are left alone; one invalid connection is
      // enough to process every connection of the allocation, valid ones included.
      foreach (Allocation alloc in AllocTools.GetNormAllocationsSubnetIndependent(app)) {
        if (!AllLConnectionsValid(alloc)) {
          if (!ProcessSplitting(app, alloc)) {
            return false;
          }
        }
      }
      return true;
    }

    private bool ProcessSplitting(ApplicationBase app, Allocation alloc) {
      if (app == null || alloc == null) {
        return false;
      }
      int i = 0;
      bool onlyFirstNeeded = false;
      // For a destination that is not GARLALIN and has several connections, only the first is
      // converted; the rest are removed. Example: 3 connections give 1 conversion and 2 removals,
      // and the counter goes up by 3.
      if (alloc.LConnections.Length > 1 && !alloc.IsDestinationGarlalin) {
        onlyFirstNeeded = true;
      }
      foreach (LConnection lconn in alloc.LConnections) {
        if (onlyFirstNeeded && i != 0) {
          // Removal branch: the destination item is deleted by a leaf command that runs at once
          // and is then recorded so the composite undo can reverse it.
          RecursiveRemoveSclItem cmd = new RecursiveRemoveSclItem();
          cmd.IsLeaf = true;
          if (!cmd.Initialize(lconn.Destination)) {
            return false;
          }
          if (!cmd.Execute()) {
            return false;
          }
          m_commandStack.Push(cmd);
          m_commands.Add(cmd);
        }
        else {
          MutateExtRefToPrivate noLConnVariableCmd = new MutateExtRefToPrivate();
          noLConnVariableCmd.IsLeaf = true;
          // Read before the conversion and added to the modified list only after the conversion
          // succeeded.
          string DestinationIEDName = lconn.DestinationIEDName;
          // The destination is cast to SclExtRef, so this path expects an ExtRef destination;
          // application name, application type and the destination's subnetwork go to the
          // conversion.
          if (!noLConnVariableCmd.Initialize((SclExtRef)lconn.Destination, app.Name, app.AppType.ToString(), lconn.GetSubnetworkOfDestination())) {
            return false;
          }

          if (!noLConnVariableCmd.Execute()) {
            return false;
          }
          if (!m_ModifiedDestinationIEDNames.Contains(DestinationIEDName)) {
            m_ModifiedDestinationIEDNames.Add(DestinationIEDName);
          }
          m_commandStack.Push(noLConnVariableCmd);
          m_commands.Add(noLConnVariableCmd);
        }
        i++;
        m_DeletedCounter++;
      }
      m_IsExecuted = true;
      return true;
    }
 
    /// <summary>
    /// schaut, ob alle LConns der Allocation gültig sind
    /// </summary>
    private bool AllLConnectionsValid(Allocation alloc) {
      // A null allocation counts as not valid; one with no connections counts as valid.
      if (alloc == null) {
        return false;
      }
      foreach (LConnection lconn in alloc.LConnections) {
        if (!lconn.IsNetworkValid()) {
          return false;
        }
      }
      return true;
    }
    public override bool Redo() {
      // Repeats the whole search and split on the current model, since Execute clears the command
      // stack first.
      return Execute();
    }
  }
}
