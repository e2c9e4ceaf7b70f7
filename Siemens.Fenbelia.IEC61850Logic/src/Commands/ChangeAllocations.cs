/*
 * Replaces one manually configured allocation. Initialize stores the selected application's name,
 * the subnetwork id path for GOOSE applications and an AllocationData snapshot of the existing
 * allocation, and queues one CreateAllocationDestination child. Execute finds the application
 * again from those stored values and deletes the old allocation's destination side through
 * DeleteAllocation commands. It then runs the queued create. While this runs, events from both
 * command types are switched off, and one combined AllocationsChanged event follows.
 * InitializerSet keeps names and id paths instead of live objects so that it can be serialized and
 * resolved again later.
 */
namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    using System;

    using System.Collections;
    using System.Collections.Specialized;

    using Siemens.EVDAVIO.CommandHandling;

    using Siemens.Garlalin.SclNET;

    using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
    using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

    /// <summary>
    /// Changes the manual configured allocations
    /// </summary>
    [Serializable]
    public class ChangeAllocations : CompositeCommand
    {
        /// <summary>
        /// Default constructor.
        /// As a convention the NameStringId should follow the example below:
        /// \<full class name\>
        /// Affected undo stacks are automatically maintained by the Command framework internally.
        /// </summary>
        public ChangeAllocations()
        {
            m_AllocationData = new ArrayList();
            m_subnetPath = null;
            m_applicationName = string.Empty;
            m_outOfDataSets = false;
            // Nothing in this class reassigns this field, so AffectedIED returns "?" for this
            // command.
            m_affectedIED = @"?";

            NameStringId = "Commands.ChangeAllocations";

            m_IsUndoable = true;
        }

        /// <summary>
        /// This member stores allocData used for restoration.
        /// </summary>
        private ArrayList m_AllocationData;
        /// <summary>
        /// Stays null for applications that are not GOOSE, and Execute then looks the application
        /// up by name only.
        /// </summary>
        private SclIdStructNet[] m_subnetPath;
        private string m_applicationName;
        private bool m_outOfDataSets;
        private string m_affectedIED;

        /// <summary>
        /// Returns true if the allocation does not fit in the actual data set.
        /// </summary>
        public bool OutOfDataSets
        {
            get { return m_outOfDataSets;  }
        }

        public string AffectedIED
        {
            get { return m_affectedIED; }
        }

        /// <summary>
        /// Used to initialize the command before executing and use an own interface for it.
        /// </summary>
        public bool Initialize(ArrayList initializerList)
        {
            // Only the first element is read; the caller must supply an InitializerSet there,
            // because a failed cast leaves selection null and the next line dereferences it.
            InitializerSet selection = initializerList[0] as InitializerSet;
            CreateAllocationDestination createDest = new CreateAllocationDestination();
            // The child is initialized from the objects the selection resolves; if it reports
            // false, nothing is queued and Initialize returns false.
            bool createInitialized = createDest.Initialize(selection.Application,
                                                           selection.SingleAllocation,
                                                           selection.LNBase,
                                                           selection.SourceObject);
            if (!createInitialized)
            {
                return false;
            }
            m_commands.Add(createDest);

            // SingleAllocation comes from a non-serialized field, so it is null on a deserialized
            // selection even when ExistingAllocationData is present.
            if (null == selection.SingleAllocation ||
                null == selection.Application)
            {
                return false;
            }

            if (selection.Application is GooseApplicationBase)
            {
                if (((GooseApplicationBase)selection.Application).Subnetwork == null)
                {
                    return false;
                }
                // The subnetwork is kept as an id path and resolved again in Execute.
                m_subnetPath = ((GooseApplicationBase)selection.Application).Subnetwork.IdStructArray;
            }
            m_applicationName = selection.Application.Name;
            // Execute uses this snapshot to find the matching live allocation to delete.
            m_AllocationData.Add(new AllocationData(selection.SingleAllocation));
            return true;
        }

        /// <summary>
        /// Carries one selection as names and id paths; each getter resolves its live object again
        /// when it is read.
        /// </summary>
        [Serializable]
        public class InitializerSet
        {
            private string m_subnetName = string.Empty;
            private string m_applicationName = string.Empty;

            private AllocationData m_allocData = null;
            /// <summary>
            /// Not serialized, so only the AllocationData snapshot survives a round trip.
            /// </summary>
            [NonSerialized]
            private Allocation m_singleAllocation = null;

            private SclIdStructNet[] m_lnbasePath = null;
            private SclIdStructNet[] m_containerPath = null;


            public InitializerSet(ApplicationBase application, Allocation alloc, SclLNBase sourceLN, SclContainer sourceObj)
            {
                Application = application;
                ExistingAllocation = alloc;
                LNBase = sourceLN;
                SourceObject = sourceObj;
            }

            public ApplicationBase Application
            {
                get
                {
                    // The subnet name is only set for GOOSE applications; any other application is
                    // looked up by name alone.
                    if (m_subnetName == string.Empty)
                    {
                        return ApplicationBase.GetApplicationByName(null, m_applicationName);
                    }
                    if (m_subnetName != string.Empty)
                    {
                        SclSubNetwork subnet = SubnetworkTools.GetSubnetByName(m_subnetName);
                        if (subnet != null)
                        {
                            return ApplicationBase.GetApplicationByName(subnet, m_applicationName);
                        }
                    }
                    // Reached when a subnet name is stored but no subnetwork with that name is
                    // found.
                    return null;
                }
                set
                {
                    if (value == null)
                    {
                        return;
                    }
                    // A null assignment returns early and leaves the earlier names in place.
                    m_applicationName = value.Name;
                    if (value is GooseApplicationBase)
                    {
                        m_subnetName = ((GooseApplicationBase)value).Subnetwork.name;
                    }
                }
            }

            public Allocation SingleAllocation
            {
                get { return m_singleAllocation; }
            }

            public Allocation ExistingAllocation
            {
                set
                {
                    m_singleAllocation = value;
                    // Write-only; it sets the live reference and a serializable snapshot together.
                    m_allocData = new AllocationData(value);
                }
            }

            internal AllocationData ExistingAllocationData
            {
                get { return m_allocData; }
            }

            public SclLNBase LNBase
            {
                // The stored path is resolved on each read, and the as cast gives null if the
                // object found is not an SclLNBase.
                get { return SclObjectFinder.ResolveIdStructArray(m_lnbasePath) as SclLNBase; }
                // Null is ignored, so the earlier path remains.
                set { if (value != null) m_lnbasePath = value.IdStructArray; }
            }

            public SclContainer SourceObject
            {
                get { return SclObjectFinder.ResolveIdStructArray(m_containerPath); }
                set { if (value != null) m_containerPath = value.IdStructArray; }
            }
        }

        #region /// Public part of CompositeCommand interface ///

        /// <summary>
        /// Send the command to execution and initiates all compensating things.
        /// Pushes the command on the processed commands stack if successful.
        /// Checks beforehand if the software is currently modal.
        /// </summary>
        public override bool Execute()
        {
            // Do some initial processing to get the app name
            m_commandStack.Clear();

            StringCollection createdObjectNames = new StringCollection();

            ApplicationBase application = null;
            // If the path is null or cannot be resolved, the application is looked up without a
            // subnetwork.
            SclSubNetwork sclSubNetwork = SclObjectFinder.ResolveIdStructArray(m_subnetPath) as SclSubNetwork;
            if (sclSubNetwork == null)
            {
                application = ApplicationBase.GetApplicationByName(null, m_applicationName);
            }
            else
            {
                application = ApplicationBase.GetApplicationByName(sclSubNetwork, m_applicationName);
            }

            // This shouldn't happen
            if (application == null)
                return false;
            // -------------------
            
            bool result = true;

            // Events are switched off so that the delete and the create do not each raise their
            // own; they are switched on again below, and one event reports the created names.
            DeleteAllocation.RaiseEventAllowed = false;
            CreateAllocationDestination.RaiseEventAllowed = false;

            // Passing false and true removes only the destination side of the old allocation.
            result = DeleteData(application, m_AllocationData, false, true);

            // This is the single CreateAllocationDestination queued by Initialize.
            Command subCommand = m_commands[0] as Command;
            // Because of short-circuit evaluation, the create is not run when the deletion failed.
            if (result && subCommand.Execute())
            {
                m_commandStack.Push(subCommand);
                CreateAllocationDestination destination = subCommand as CreateAllocationDestination;
                if (destination.NewAllocation != null)
                {
                    createdObjectNames.Add(destination.NewAllocation.DestinationName);
                }

                result = true;
            }
            else
            {
                result = false;
            }

            if (!result)
            {
                Undo(); // Remove the partially executed commands
            }

            // When execution fails, Undo has already raised its own event with null lists, so
            // listeners receive two events.
            DeleteAllocation.RaiseEventAllowed = true;
            CreateAllocationDestination.RaiseEventAllowed = true;
            Allocation.RaiseAllocationsChanged(null, createdObjectNames);

            // Records the outcome, so a failed Execute leaves the command marked as not executed.
            m_IsExecuted = result;
            return result;
        }

        /// <summary>
        /// Reexecute a command that had been executed before.
        /// </summary>
        public override bool Redo()
        {
            // Redo runs the whole sequence again: the stack is cleared, the live allocation is
            // found again from the snapshot, and the same child is re-executed.
            return Execute();
        }

        /// <summary>
        /// Reversion of command execution.
        /// Pushes the command on the redo queue after undo 
        /// if it was successfully performed.
        /// </summary>
        public override bool Undo()
        {
            // Only DeleteAllocation events are switched off during undo, and afterwards an
            // AllocationsChanged event with null lists is raised.
            DeleteAllocation.RaiseEventAllowed = false;
            bool result = base.Undo();
            Allocation.RaiseAllocationsChanged(null, null);
            DeleteAllocation.RaiseEventAllowed = true;
            return result;
        }

        #endregion

        /// <summary>
        /// Works on a copy of the application's allocations. Each match is removed from the copy,
        /// so two equal snapshots map to two different allocations: with A and B both matching, the
        /// first snapshot gets A and the second gets B. A failed delete sets the result to false,
        /// but the loop still goes on, and only successful deletes are pushed for undo.
        /// </summary>
        private bool DeleteData(ApplicationBase application, ArrayList allocationDataList, bool deleteSource, bool deleteDestination)
        {
            bool result = true;

            // Add names to the list (for the event OnAllocationsChanged)
            ArrayList Allocs = new ArrayList(application.Allocations);
            foreach (AllocationData allocData in allocationDataList)
            {
                DeleteAllocation deleteAlloc = new DeleteAllocation();
                deleteAlloc.IsLeaf = true;

                Allocation allocation = AllocationData.FindAllocationByAllocationData(allocData, Allocs, true, true);
                Allocs.Remove(allocation);
                deleteAlloc.Initialize(allocation, application, deleteSource, deleteDestination, false);

                if (deleteAlloc.Execute())
                {
                    m_commandStack.Push(deleteAlloc);
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
