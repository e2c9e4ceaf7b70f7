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
    /// This command is used to change one ore more allocations before executing a Copy & Paste
    /// It can also handle a pure multi-selection (GOOSE only). Command will be created on each COPY and each Goose/GOOSE selection of SIGRAPH.
    /// </summary>
    [Serializable]
    public class ChangeAllocationsDestination : CompositeCommand
    {
        /// <summary>
        /// Default constructor.
        /// As a convention the NameStringId should follow the example below:
        /// \<full class name\>
        /// Affected undo stacks are automatically maintained by the Command framework internally.
        /// </summary>
        public ChangeAllocationsDestination()
        {
            // Snapshots of the destination allocations as they were before the copy; Execute
            // deletes them first.
            m_AllocationData = new ArrayList();
            m_subnetPath = null;
            m_applicationName = string.Empty;
            m_affectedIED = @"?";

            NameStringId = "Commands.ChangeAllocationsDestination";

            m_IsUndoable = true;
        }

        /// <summary>
        /// This member stores allocData used for restoration.
        /// </summary>
        private ArrayList m_AllocationData;
        private SclIdStructNet[] m_subnetPath;
        private string m_applicationName;
        private string m_affectedIED;

        public string AffectedIED
        {
            get { return m_affectedIED; }
        }

        /// <summary>
        /// Used to initialize the command before executing and use an own interface for it.
        /// </summary>
        public bool Initialize(ArrayList allocsDest, ArrayList initializerList)
        {
            // Build first the initial Destination-Datagram for setting the destination BEFORE the actual copy
            int counter = 0;
            ArrayList allocations = new ArrayList();
            // Only the first InitializerSet supplies the application name and the subnetwork path.
            // The other entries are ignored in this pass.
            foreach (CreateAllocationDestinations.InitializerSet selection in initializerList)
            {
                if (counter++ == 0 && null != selection && null != selection.Application)
                {
                    allocations.AddRange(selection.Application.Allocations);
                    if (selection.Application is GooseApplicationBase)
                    {
                        if (((GooseApplicationBase)selection.Application).Subnetwork == null) return false;
                        m_subnetPath = ((GooseApplicationBase)selection.Application).Subnetwork.IdStructArray;
                    }
                    m_applicationName = selection.Application.Name;
                }
            }
            // Generate this current(before copy) allocations
            foreach (Allocation allocation in allocsDest)
            {
                m_AllocationData.Add(new AllocationData(allocation));
            }
            
            counter = 0;
            // The second pass starts from an empty list, so the first pass fills nothing that is
            // used later.
            allocations.Clear();
            foreach (CreateAllocationDestinations.InitializerSet selection in initializerList)
            {
                if (counter++ == 0 && null != selection && null != selection.Application)
                {
                    if (selection.Application is GooseApplicationBase)
                    {
                        if (((GooseApplicationBase)selection.Application).Subnetwork == null) return false;
                        m_subnetPath = ((GooseApplicationBase)selection.Application).Subnetwork.IdStructArray;
                    }
                    m_applicationName = selection.Application.Name;
                }
                // The list grows with every entry.
                allocations.AddRange(selection.Application.Allocations);
                // Matching uses the flags (true, false), unlike the (true, true) used for
                // deletion.
                Allocation createdAllocation = AllocationData.FindAllocationByAllocationData(selection.ExistingAllocationData, allocations, true, false);
                
                CreateAllocationDestination createDest = new CreateAllocationDestination();
                bool createInitialized = createDest.Initialize(selection.Application,
                                                               createdAllocation,
                                                               selection.LNBase,
                                                               selection.SourceObject);
                if (!createInitialized)
                {
                    return false;
                }
                m_commands.Add(createDest);
            }
            return true;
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

            //  Begin to fill the return-value for the update-event of left treeview
            StringCollection createdObjectNames = new StringCollection();

            ApplicationBase application = null;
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

            DeleteAllocation.RaiseEventAllowed = false;
            CreateAllocationDestination.RaiseEventAllowed = false;

            result = DeleteData(application, m_AllocationData, false, true);

            // Sub-commands run in the order Initialize added them. The first failure stops the
            // loop.
            foreach (Command subCommand in m_commands)
            {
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
                { // Error Message of CompositeCommand is useless yet
                    break;
                }
            }

            if (!result)
            {
                // Undo reverses everything pushed so far, including the deletes, and raises its
                // own AllocationsChanged event before the one below. It also re-enables events,
                // which are then re-enabled again below.
                Undo(); // Remove the partially executed commands
            }

            DeleteAllocation.RaiseEventAllowed = true;
            CreateAllocationDestination.RaiseEventAllowed = true;
            Allocation.RaiseAllocationsChanged(null, createdObjectNames);

            m_IsExecuted = result;
            return result;
        }

        /// <summary>
        /// Reexecute a command that had been executed before.
        /// </summary>
        public override bool Redo()
        {
            return Execute();
        }

        /// <summary>
        /// Reversion of command execution.
        /// Pushes the command on the redo queue after undo 
        /// if it was successfully performed.
        /// </summary>
        public override bool Undo()
        {
            DeleteAllocation.RaiseEventAllowed = false;
            CreateAllocationDestination.RaiseEventAllowed = false;
            bool result = base.Undo();
            Allocation.RaiseAllocationsChanged(null, null);
            DeleteAllocation.RaiseEventAllowed = true;
            CreateAllocationDestination.RaiseEventAllowed = true;
            return result;
        }

        #endregion

        /// <summary>
        /// Same matching rules as in ChangeAllocations: each match is removed from the working
        /// copy, and a failed delete only clears the result.
        /// </summary>
        public bool DeleteData(ApplicationBase application, ArrayList allocationDataList, bool deleteSource, bool deleteDestination)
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
