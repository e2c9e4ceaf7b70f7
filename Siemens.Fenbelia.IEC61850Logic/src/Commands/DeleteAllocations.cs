/*
 * Deletes several allocations of one application as a single undoable command. Initialize stores
 * the application by name and subnet path, so Execute can look it up again later. It also builds
 * one AllocationData entry and one keep-source flag for each allocation, and fills the lists that
 * callers read through the properties. Execute finds each allocation again and runs one
 * DeleteAllocation per allocation. If any of them fails, it undoes the ones already done, and it
 * raises the change events once at the end rather than once per allocation.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Zusammengesetztes Kommando zum Löschen mehrerer Allokationen einer Anwendung.
	/// </summary>
	[Serializable]
	public class DeleteAllocations : CompositeCommand
	{
        /// <summary>
        /// Source names of allocations whose source is not deletable, collected by CreateAllocDatas
        /// during Initialize.
        /// </summary>
        public ArrayList NonDeletableSources
        {
            get { return m_nonDeletableSources; }
        }

        /// <summary>
        /// Filled by AllocTools.DetectLastFCDAs during Initialize; this command does not read it.
        /// </summary>
        public ArrayList DestAllocs2Delete
        {
            get { return m_destAllocs2Delete; }
        }

        public bool DeleteLastSources
        {
            get { return m_deleteLastSources; }
        }

        /// <summary>
        /// Filled by AllocTools.FindVirtualDAGroupAllocations during Initialize; this command does
        /// not read it.
        /// </summary>
        public ArrayList DependentAllocations
        {
            get { return m_dependentAllocations; }
        }

		/// <summary>
		/// Kept in lockstep with m_deleteSourceOverrides: entry i of both lists belongs to the same
		/// allocation.
		/// </summary>
		private ArrayList m_AllocationData;
		private ArrayList m_deleteSourceOverrides;
		private SclIdStructNet[] m_subnetPath;
		private string m_applicationName;
		private bool m_deleteSource;
		private bool m_deleteDestination;
		private bool m_Is3rdPartyApplication;
		private SclIdStructNet[] m_3rdPartyParentElementPath;
        private bool m_DataSetDeleted = false;
		private StringCollection m_DeletedSourceNames;
		private StringCollection m_DeletedDestNames;

		/// <summary>
		/// These caller-facing lists are not serialized, so a deserialized instance holds null here
		/// until Initialize runs again.
		/// </summary>
		[NonSerialized]
		private ArrayList m_nonDeletableSources;

		[NonSerialized]
		private ArrayList m_destAllocs2Delete;

		private bool m_deleteLastSources;

		[NonSerialized]
		private ArrayList m_dependentAllocations;

		public DeleteAllocations()
		{
			m_AllocationData = new ArrayList();
            m_deleteSourceOverrides = new ArrayList();
			m_subnetPath = null;
			m_applicationName = string.Empty;
			m_deleteSource = false;
			m_deleteDestination = false;
			m_Is3rdPartyApplication = false;
			m_3rdPartyParentElementPath = null;
			m_DataSetDeleted = false;
			m_DeletedSourceNames = new StringCollection();
			m_DeletedDestNames = new StringCollection();
            m_nonDeletableSources = new ArrayList();
            m_destAllocs2Delete = new ArrayList();
            m_deleteLastSources = false;
            m_dependentAllocations = new ArrayList();

			NameStringId = "Commands.DeleteAllocations";
			m_IsUndoable = true;
		}

		public bool Initialize(Allocation[] allocs, ApplicationBase application, bool deleteSource, bool deleteDestination)
		{
			if (allocs == null || application == null)
				return false;

			// Only GOOSE applications record a subnet path; for other applications Execute
			// resolves the application with a null subnet.
			if (application is GooseApplicationBase)
			{
				if (((GooseApplicationBase)application).Subnetwork == null)
					return false;

				m_subnetPath = ((GooseApplicationBase)application).Subnetwork.IdStructArray;
			}

			// With a single allocation, the singular name id is shown.
			if (allocs.Length == 1) NameStringId = "Commands.DeleteAllocation";

			m_applicationName = application.Name;
			// For non-Siemens applications the parent element path is kept, so the application
			// event can be raised once a data set has been deleted.
			if (!application.IsSiemensApplication)
			{
				m_Is3rdPartyApplication = true;
				if(application.GetCorrespondingParentElement() != null)
					m_3rdPartyParentElementPath = application.GetCorrespondingParentElement().IdStructArray;
			}
			
			m_deleteSource = deleteSource;
			m_deleteDestination = deleteDestination;

            DeleteAllocations.CreateAllocDatas(allocs, m_deleteSource, out m_AllocationData, out m_deleteSourceOverrides, out m_nonDeletableSources);
			ArrayList virtualDAGroupAllocs = new ArrayList();
            Allocation[] existingAllocations = application.Allocations;
            AllocTools.FindVirtualDAGroupAllocations(allocs, application, existingAllocations, deleteSource,
                out virtualDAGroupAllocs, out m_dependentAllocations);
            AllocTools.DetectLastFCDAs(
                allocs, 
                application, 
                existingAllocations, 
                virtualDAGroupAllocs,
                deleteSource, 
                deleteDestination, 
                out m_deleteLastSources, 
                out m_destAllocs2Delete);

			return true;
		}
		#region overrides from Command

		public override bool Execute()
		{
			m_commandStack.Clear();
			m_DeletedSourceNames.Clear();
			m_DeletedDestNames.Clear();

            SclSubNetwork sclSubnet = SclObjectFinder.ResolveIdStructArray(m_subnetPath) as SclSubNetwork;
			ApplicationBase application = ApplicationBase.GetApplicationByName(sclSubnet, m_applicationName);
			if (application == null) return false;

            // Suppresses the event that each DeleteAllocation would raise, so that
            // Allocation.RaiseAllocationsChanged fires only once below.
            DeleteAllocation.RaiseEventAllowed = false;

			bool appReportStatus = true;
			bool allSucceeded = true;

            // Each match is removed from this copy, so two AllocationData entries that describe
            // equal allocations resolve to different instances.
            ArrayList tempAllocations = new ArrayList(application.Allocations);

            foreach(AllocationData allocData in m_AllocationData)
            {
                Allocation alloc = AllocationData.FindAllocationByAllocationData(allocData, tempAllocations, true, true);
                if(alloc != null)
                {
                    tempAllocations.Remove(alloc);
                    string sourceName = alloc.SourceName;
					string destName = alloc.DestinationName;
					
					// True means the child command keeps the FCDA. This is always false when
					// sources are not being deleted.
					bool deleteSourceOverrideValue = m_deleteSource && IsDeleteSourceOverridden(m_AllocationData, m_deleteSourceOverrides, allocData);
					 
					DeleteAllocation deleteAllocationCommand = new DeleteAllocation();
					deleteAllocationCommand.IsLeaf = true;

					// An allocation whose source may not be deleted is skipped when only sources
					// are to be deleted. It counts as neither success nor failure.
					if (alloc.SourceDeletable == false && m_deleteSource == true && m_deleteDestination == false)
					{
						appReportStatus = true;
						continue;
					}

                    deleteAllocationCommand.Initialize(alloc, application, m_deleteSource, 
                    m_deleteDestination, deleteSourceOverrideValue);

                    // Any failed allocation makes the whole command fail; the deletions already
                    // done are then undone.
                    appReportStatus = deleteAllocationCommand.Execute();
                    if (!appReportStatus) allSucceeded = false;
                    if (appReportStatus)
                    {
                        m_commandStack.Push(deleteAllocationCommand);
                        if (m_deleteSource) m_DeletedSourceNames.Add(sourceName);
                        if (m_deleteDestination) m_DeletedDestNames.Add(destName);
                        // Accumulates over all allocations; any deleted data set makes the flag
                        // true for the whole command.
                        m_DataSetDeleted |= deleteAllocationCommand.IsDataSetDeleted();
                    }
                }
            }

			// Commands are popped in reverse order of execution. A failed child is never pushed,
			// so only completed deletions are undone.
			if (!allSucceeded)
			{
				while (m_commandStack.Count > 0)
					((Command)m_commandStack.Pop()).Undo();
			}

			RaiseApplicationEvent();
            Allocation.RaiseAllocationsChanged(null, null);
            DeleteAllocation.RaiseEventAllowed = true;
			// A partial failure, after rollback, leaves the command marked as not executed.
			m_IsExecuted = allSucceeded;
			return allSucceeded;
		}

		public override bool Undo()
		{
            DeleteAllocation.RaiseEventAllowed = false;
			bool status = base.Undo();
			// Passes the source and destination names that the last Execute recorded for
			// allocations it deleted.
			Allocation.RaiseAllocationsChanged(m_DeletedSourceNames, m_DeletedDestNames);
			if(m_Is3rdPartyApplication && m_DataSetDeleted)
			{
				SclContainer par = SclObjectFinder.ResolveIdStructArray(m_3rdPartyParentElementPath);

				if(m_3rdPartyParentElementPath != null)
					DeleteApplication.RaiseEvent(par, true);
			}
			DeleteAllocation.RaiseEventAllowed = true;
			return status;
		}

		public override bool Redo()
		{
			return Execute();
		}
		#endregion

		private void RaiseApplicationEvent()
		{
			if(m_Is3rdPartyApplication && m_DataSetDeleted)
			{
				SclContainer par = SclObjectFinder.ResolveIdStructArray(m_3rdPartyParentElementPath);

				if(m_3rdPartyParentElementPath != null)
					DeleteApplication.RaiseEvent(par, true);
			}
		}

		/// <summary>
		/// Returns true, meaning keep the source, when any argument is null or when the entry has
		/// no flag at its index. The index comes from IndexOf on allocDatas, so it depends on how
		/// AllocationData compares for equality.
		/// </summary>
		private static bool IsDeleteSourceOverridden(ArrayList allocDatas, ArrayList deleteSourceOverrides, AllocationData currentAllocData)
		{
            if ((deleteSourceOverrides == null) || (allocDatas == null) || (currentAllocData == null))
                return true;

			return (deleteSourceOverrides.Count <= allocDatas.IndexOf(currentAllocData)) 
                || (((bool)deleteSourceOverrides[allocDatas.IndexOf(currentAllocData)]));
		}

        /// <summary>
        /// Allocations that share a purge FCDA are grouped together. In each group, only the last
        /// allocation may delete that FCDA. Example: three allocations sharing FCDA F get the flags
        /// [true, true, false], so F is removed once, by the third. Any allocation whose source is
        /// not deletable gets true regardless of position. Grouped allocations are added first, in
        /// the hashtable's enumeration order, followed by the ungrouped ones.
        /// </summary>
        public static void CreateAllocDatas(Allocation[] allocs, bool deleteSourceGlobal,
            out ArrayList allocDatas, out ArrayList deleteSourceOverrides, out ArrayList nonDeletableSources)
        {
            deleteSourceOverrides = new ArrayList();
            allocDatas = new ArrayList();
            nonDeletableSources = new ArrayList();
            ArrayList notPurged = new ArrayList();
            Hashtable purgedAllocs = new Hashtable();
            foreach (Allocation alloc in allocs)
            {
                SclFCDA fcdaForPurge = GetFCDAForPurge(alloc, deleteSourceGlobal);
                if (fcdaForPurge != null) BasicTools.AddToListHash(ref purgedAllocs, fcdaForPurge, alloc);
                else notPurged.Add(alloc);
            }

            foreach (ArrayList purgedAllocSubList in purgedAllocs.Values)
            {
                foreach (Allocation alloc in purgedAllocSubList)    
                {
                    bool deleteSourceOverride = alloc != purgedAllocSubList[purgedAllocSubList.Count - 1];
                    if (!alloc.SourceDeletable) nonDeletableSources.Add(alloc.SourceName);
                    deleteSourceOverride = deleteSourceOverride || !alloc.SourceDeletable;
                    allocDatas.Add(new AllocationData(alloc));
                    deleteSourceOverrides.Add(deleteSourceOverride);
                }
            }

            foreach (Allocation alloc in notPurged)
            {
                allocDatas.Add(new AllocationData(alloc));
                // Ungrouped allocations keep their source only when it is not deletable.
                deleteSourceOverrides.Add(!alloc.SourceDeletable);
                if (!alloc.SourceDeletable) nonDeletableSources.Add(alloc.SourceName);
            }
        }

        /// <summary>
        /// Returns the FCDA of the first connection only when sources are being deleted and the
        /// allocation has a non-empty VirtualDAGroup. In every other case it returns null, and the
        /// allocation is left ungrouped.
        /// </summary>
        private static SclFCDA GetFCDAForPurge(Allocation alloc, bool deleteSource)
        {
            if (!deleteSource) return null;
            if (alloc.VirtualDAGroup == string.Empty) return null;
            if (alloc.LConnections == null) return null;
            if (alloc.LConnections.Length < 1) return null;
            if (alloc.LConnections[0].FCDA == null) return null;
            return alloc.LConnections[0].FCDA;
        }
    }
}
