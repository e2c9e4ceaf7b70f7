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
    public class ChangeAllocationsSource : CompositeCommand
    {
        /// <summary>
        /// Default constructor.
        /// As a convention the NameStringId should follow the example below:
        /// \<full class name\>
        /// Affected undo stacks are automatically maintained by the Command framework internally.
        /// </summary>
        public ChangeAllocationsSource()
        {
            m_AllocationData = new ArrayList();
            m_initializerList = null;
            m_subnetPath = null;
            m_applicationName = string.Empty;
            m_createdObjectNames = null;
            m_affectedIED = @"?";
            // Parallel to m_AllocationData by index. Entry i says whether the source delete of
            // allocation i is overridden.
            m_deleteSourceOverrides = new ArrayList();
            m_nonDeletableSources = new ArrayList();

            NameStringId = "Commands.ChangeAllocationsSource";

            m_IsUndoable = true;
        }

        /// <summary>
        /// This member stores allocData used for restoration.
        /// </summary>
        private ArrayList m_AllocationData;
        private ArrayList m_initializerList;
        private SclIdStructNet[] m_subnetPath;
        private string m_applicationName;
        private StringCollection m_createdObjectNames;
        private string m_affectedIED;
        private ArrayList m_deleteSourceOverrides;
        [NonSerialized]
        private ArrayList m_nonDeletableSources;

        /// <summary>
        /// Used to initialize the command before executing and use an own interface for it.
        /// </summary>
        public bool Initialize(ArrayList initializerList)
        {
            // The list is kept so that CreateSource can rebuild the sources on each Execute and
            // Redo.
            m_initializerList = initializerList;
            int counter = 0;
            ArrayList allocations = new ArrayList();
            ArrayList deleteAllocs = new ArrayList();
            foreach (CreateAllocationSources.InitializerSet selection in initializerList)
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
                allocations.AddRange(selection.Application.Allocations);
                // Each selection is matched against the allocations gathered so far, using the
                // flags (true, true).
                Allocation deleteAlloc = AllocationData.FindAllocationByAllocationData(selection.ExistingAllocationData, allocations, true, true);
                deleteAllocs.Add(deleteAlloc);
            }
            // One call fills the snapshots, the per-allocation override flags and the sources that
            // cannot be deleted.
            DeleteAllocations.CreateAllocDatas((Allocation[])deleteAllocs.ToArray(typeof(Allocation)), true,
                out m_AllocationData, out m_deleteSourceOverrides, out m_nonDeletableSources);
            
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

            m_createdObjectNames = new StringCollection();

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
            CreateAllocationSource.RaiseEventAllowed = false;

            // Sources are deleted first (deleteSource true, deleteDestination false). New sources
            // are created only if every delete succeeded.
            result = deleteData(application, m_AllocationData, true, false);

            if (result)
            {
                result = CreateSource();
            }

            if (!result)
            {
               // Reverses both the deletes and any sources created before the failure.
               Undo(); // Back to previous state
            }

            DeleteAllocation.RaiseEventAllowed = true;
            CreateAllocationSource.RaiseEventAllowed = true;
            // The created source names go in the first argument, which is the source slot.
            Allocation.RaiseAllocationsChanged(m_createdObjectNames, null);
 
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
            CreateAllocationSource.RaiseEventAllowed = false;
            bool result = base.Undo();
            Allocation.RaiseAllocationsChanged(null, null);
            DeleteAllocation.RaiseEventAllowed = true;
            CreateAllocationSource.RaiseEventAllowed = true;
            return result;
        }

        #endregion

        /// <summary>
        /// Returns true if deleteSource should override the source setting.
        /// </summary>
        static private bool IsDeleteSourceOverridden(ArrayList allocDatas, ArrayList deleteSourceOverrides, AllocationData currentAllocData)
        {
            // If any input is missing, the result is true for every allocation.
            if (deleteSourceOverrides == null || allocDatas == null || currentAllocData == null)
            {
                // defaults to old behaviour
                return true;
            }

            // currentsdata not found or in override list   
            return deleteSourceOverrides.Count <= allocDatas.IndexOf(currentAllocData) || (bool)deleteSourceOverrides[allocDatas.IndexOf(currentAllocData)];
        }

        /// <summary>
        /// Deletes the data.
        /// </summary>
        private bool deleteData(ApplicationBase application, ArrayList allocationDataList, bool deleteSource, bool deleteDestination)
        {
            bool result = true;

            // Add names to the list (for the event OnAllocationsChanged)
            ArrayList Allocs = new ArrayList(application.Allocations);
            foreach (AllocationData allocData in allocationDataList)
            {
                // determine deleteSource for this allocData
                bool deleteSourceOverride = false;

                deleteSourceOverride = IsDeleteSourceOverridden(allocationDataList, m_deleteSourceOverrides, allocData);

                DeleteAllocation deleteAlloc = new DeleteAllocation();
                deleteAlloc.IsLeaf = true;

                Allocation allocation = AllocationData.FindAllocationByAllocationData(allocData, Allocs, true, true);
                Allocs.Remove(allocation);
                deleteAlloc.Initialize(allocation, application, deleteSource, deleteDestination, deleteSourceOverride);

                if (deleteAlloc.Execute())
                {
                    // needed for undo
                    m_commandStack.Push(deleteAlloc);
                    // needed to count commands
                    m_commands.Add(deleteAlloc);
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Creates source items.
        /// </summary>
        private bool CreateSource()
        {
            int counter = 0;
            ArrayList allocations = new ArrayList();
            foreach (CreateAllocationSources.InitializerSet initSelection in m_initializerList)
            {
                // Only the first selection's allocations feed the match list. Later selections are
                // matched against that same list.
                if (counter++ == 0 && null != initSelection && null != initSelection.Application)
                {
                    allocations.AddRange(initSelection.Application.Allocations);
                }
                // These flags (false, true) differ from the deletion match. Each match is removed
                // so that duplicates pair with distinct allocations.
                Allocation singleAllocation = AllocationData.FindAllocationByAllocationData(initSelection.ExistingAllocationData, allocations, false, true);
                allocations.Remove(singleAllocation);

                CreateAllocationSource createSource = new CreateAllocationSource();
                bool createInitialized = createSource.Initialize(initSelection.Application, 
                                                                 singleAllocation, 
                                                                 initSelection.LNBase, 
                                                                 initSelection.SourceObject,
                                                                 initSelection.DAGroupName,
                                                                 singleAllocation != null && singleAllocation.SourceWithoutDAName);
                if (!createInitialized)
                {
                    ErrorMessage = createSource.ErrorMessage;
                    m_affectedIED = IEDTools.GetParentIedName(initSelection.LNBase);
                    // A failed Initialize stops here with the error and the parent IED of the LN.
                    // Created sources on the stack are reversed by Execute.
                    return false;
                }

                // A failed Execute of a single source stops here with a false result.
                if (createSource.Execute())
                {
                    m_commandStack.Push(createSource);
                    m_commands.Add(createSource);

                    if (createSource.NewAllocation != null && createSource.NewAllocation.SourceName != string.Empty)
                    {
                        m_createdObjectNames.Add(createSource.NewAllocation.SourceName);
                    }
                }
                else
                {
                    ErrorMessage = createSource.ErrorMessage;
                    return false;
                }
            }
            return true;
        }

        public string AffectedIED
        {
            get { return m_affectedIED; }
        }

        public ArrayList NonDeletableSources
        {
            get { return m_nonDeletableSources; }
        }
    }
}
