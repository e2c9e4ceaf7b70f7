/*
 * Moves, copies or re-targets a group of allocations between applications as one undoable
 * composite command. Initialize captures the applications by subnetwork path and name, and
 * snapshots the chosen allocations as AllocationData. It also splits off allocations whose sources
 * cannot be removed, so the warning properties can report them. Execute must follow Initialize: it
 * looks both applications up again, runs a delete phase and then a create phase chosen by
 * AllocMoveType, and pushes every leaf command that succeeds onto m_commandStack. Undo hands that
 * stack to the base class. Change events are held back while the leaf commands run and are raised
 * once at the end.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

using Siemens.Fenbelia;
using Siemens.Fenbelia.IEC61850Logic;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

using Siemens.Garlalin.SclNET;

using Siemens.EVDAVIO.CommandHandling;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// mehrere Allocations werden versetzt (editieren, neue App/versch Path)
    /// </summary>
    [Serializable]
    public class MoveAllocations : CompositeCommand
    {
        /// <summary>
        /// der Typ des Versetzens der Allocations
        /// </summary>
        public enum AllocMoveType
        {
            /// <summary>
            /// Execute reads these by name. MoveToDest removes the destination part of the source
            /// allocations and creates new destinations. MoveToSource strips source parts from both
            /// lists and creates new sources. CopyToSource strips the source of the chosen
            /// destination allocations only. The three OtherApp kinds create in the destination
            /// application first and delete from the source application afterwards.
            /// </summary>
            CopyToSource = 0,
            MoveToDest = 2,
            MoveToSource = 3,
            AllocsToOtherApp = 4,   // Source or Dest or Both
            SourceToOtherApp = 5,
            DestToOtherApp = 6
        }

        #region MoveAllocation Member Variables

        //Members
        private ArrayList m_AllocationDataSource;
        /// <summary>
        /// Snapshots rather than live Allocation objects. Execute matches them back to current
        /// allocations each time it runs, so Redo works on whatever objects exist by then.
        /// </summary>
        private ArrayList m_AllocationDataDest;

        /// <summary>
        /// Set only for GooseApplicationBase applications; other applications keep the
        /// constructor's null. Execute and Undo resolve these paths to find the subnetwork in which
        /// the application is looked up by name.
        /// </summary>
        private SclIdStructNet[] m_subnetPathSource;
        private SclIdStructNet[] m_subnetPathDest;

        /// <summary>
        /// Compared together with the application names in AreSrcDestAppsEqual.
        /// </summary>
        private string m_subnetNameDest;
        private string m_subnetNameSource;

        /// <summary>
        /// Names are kept instead of references, so each Execute, Redo and Undo finds the
        /// applications again through GetApplicationByName.
        /// </summary>
        private string m_applicationNameSource;
        private string m_applicationNameDest;

        private ApplicationType m_sourceAppType;
        private ApplicationType m_destAppType;

        /// <summary>
        /// Selects the branch in both switches of Execute and is checked by
        /// WarnNonDeletableSources.
        /// </summary>
        AllocMoveType m_deleteType;
        /// <summary>
        /// In Initialize it makes destination allocations with undeletable sources count as
        /// non-deletable. In the MoveToDest branch of Execute it adds a final delete of the
        /// destination data.
        /// </summary>
        private bool m_withDelete;

        /// <summary>
        /// Recreated on every Execute and filled with the names of newly created sources and
        /// destinations. Both are then passed to the single RaiseAllocationsChanged call.
        /// </summary>
        private StringCollection m_affectedSourceObjectNames = null, m_affectedDestinationObjectNames = null;

        /// <summary>
        /// Exposed through OutOfDataSets. The constructor sets it to false.
        /// </summary>
        private bool m_outOfDataSets;   // true when DataSetMembers are removed when removing the AllocMask
        /// <summary>
        /// The constructor sets this to "?" until an IED name is known.
        /// </summary>
        private string m_affectedIED;   // name of the IED the DataSet belongs to, valid if DataSets are removed

        #region data set members for display in warning form
        /// <summary>
        /// These lists are excluded from serialization. They hold only names and allocations
        /// gathered in Initialize to report before the move.
        /// </summary>
        [NonSerialized]
        private ArrayList m_nonDeletableSources = new ArrayList();
        [NonSerialized]
        private ArrayList m_nonDeletableDestinationAllocSources = new ArrayList();
        /// <summary>
        /// bei MoveToOtherApp zu löschende Dest-Allocs
        /// </summary>
        [NonSerialized]
        private ArrayList m_destAllocs2Delete = new ArrayList();
        /// <summary>
        /// als Tipp falls die SrcLN der letzten Alloc löschbar ist
        /// </summary>
        private bool m_deleteLastSources = false;
        /// <summary>
        /// Allocs die mit dem Versetzen der SrcsAllocs (ohne Neuanlage) versetzt werden
        /// </summary>
        [NonSerialized]
        private ArrayList m_dependentAllocations = new ArrayList();

        #endregion

        #endregion

        #region MoveAllocation Properties
        public bool OutOfDataSets
        {
            get
            {
                return m_outOfDataSets;
            }
        }

        public string AffectedIED
        {
            get
            {
                return m_affectedIED;
            }
        }

        public ArrayList NonDeletableSources
        {
            get
            {
                return m_nonDeletableSources;
            }
        }

        public ArrayList NonDeletableDestinationAllocSources
        {
            get
            {
                return m_nonDeletableDestinationAllocSources;
            }
        }

        public ArrayList DestAllocs2Delete
        {
            get
            {
                return m_destAllocs2Delete;
            }
        }

        public bool DeleteLastSources
        {
            get
            {
                return m_deleteLastSources;
            }
        }

        public ArrayList DependentAllocations
        {
            get
            {
                return m_dependentAllocations;
            }
        }

        /// <summary>
        /// True only when some sources were kept out, the move kind would actually delete sources,
        /// and the two applications differ. Example: two kept-out sources with CopyToSource between
        /// different applications gives true. The same data with MoveToDest gives false.
        /// </summary>
        public bool WarnNonDeletableSources
        {
            get
            {
                return NonDeletableSources.Count > 0 &&
                    m_deleteType != AllocMoveType.DestToOtherApp &&
                    m_deleteType != AllocMoveType.MoveToDest &&
                    !AreSrcDestAppsEqual;
            }
        }

        /// <summary>
        /// True as soon as Initialize has skipped any destination allocation.
        /// </summary>
        public bool WarnNonDeletableDestinationAllocSources
        {
            get
            {
                return NonDeletableDestinationAllocSources.Count > 0;
            }
        }

        /// <summary>
        /// Both the subnetwork name and the application name must match. The same application name
        /// on two different subnetworks counts as different.
        /// </summary>
        bool AreSrcDestAppsEqual
        {
            get
            {
                return m_subnetNameDest == m_subnetNameSource && m_applicationNameDest == m_applicationNameSource;
            }
        }
        #endregion

        #region MoveAllocation Constructor
        /// <summary>
        /// Leaves the command empty, with no allocations and unknown application types. Initialize
        /// must fill it before Execute is called.
        /// </summary>
        public MoveAllocations()
        {
            // Members
            m_AllocationDataSource = new ArrayList();
            m_AllocationDataDest = new ArrayList();
            m_subnetPathSource = null;
            m_subnetPathDest = null;
            m_subnetNameDest = string.Empty;
            m_subnetNameSource = string.Empty;
            m_applicationNameSource = string.Empty;
            m_applicationNameDest = string.Empty;
 
            m_sourceAppType = ApplicationType.UnknownApplication;
            m_destAppType = ApplicationType.UnknownApplication;

            m_withDelete = false;

            m_affectedSourceObjectNames = null; 
            m_affectedDestinationObjectNames = null;
            m_outOfDataSets = false;
            m_affectedIED = "?";

            m_nonDeletableSources = new ArrayList();
            m_nonDeletableDestinationAllocSources = new ArrayList();
            m_destAllocs2Delete = new ArrayList();
            m_deleteLastSources = false;
            m_dependentAllocations = new ArrayList();

            // Identifies this command by this id string.
            NameStringId = "Commands.MoveAllocations";
            // Marks the command as undoable, so Undo can reverse the recorded leaf commands.
            m_IsUndoable = true;
        }

        #endregion

        #region MoveAllocation Methods

        /// <summary>
        /// Initialise the Command
        /// </summary>
        /// <param name="allocsSource">SourceAllocationen</param>
        /// <param name="applicationSource">SourceApp</param>
        /// <param name="allocsDest">DestAllocationen</param>
        /// <param name="applicationDest">DestApp</param>
        /// <param name="deleteType">bei welcher Versetzung jeweils welche Allocs gelöscht/versetzt werden müssen</param>
        /// <param name="withDelete">true: neue Destination</param>
        /// <returns></returns>
        public bool Initialize(Allocation[] allocsSource, ApplicationBase applicationSource, Allocation[] allocsDest, ApplicationBase applicationDest, AllocMoveType deleteType, bool withDelete)
        {
            m_withDelete = withDelete;

            // allocsDest may be null, and is then treated as no destination allocations. The
            // source allocations and both applications are required.
            if (allocsSource == null || applicationSource == null || applicationDest == null)
            {
                return false;
            }

            // Source SubNetwork

            if (applicationSource is GooseApplicationBase)
            {
                // A GOOSE application needs a subnetwork, because Execute can only find the
                // application again through that subnetwork's path.
                if (((GooseApplicationBase)applicationSource).Subnetwork == null)
                {
                    return false;
                }
                m_subnetPathSource = ((GooseApplicationBase)applicationSource).Subnetwork.IdStructArray;
            }

            // Destination SubNetwork
            if (applicationDest is GooseApplicationBase)
            {
                if (((GooseApplicationBase)applicationDest).Subnetwork == null)
                {
                    return false;
                }
                m_subnetPathDest = ((GooseApplicationBase)applicationDest).Subnetwork.IdStructArray;
            }

            m_applicationNameSource = applicationSource.Name;
            m_applicationNameDest = applicationDest.Name;

            m_sourceAppType = applicationSource.AppType;
            m_destAppType = applicationDest.AppType;

            m_deleteType = deleteType;

            // source und destination app identisch, es muss daher nur die source alloc angelegt werden
            bool bEditSource = applicationSource == applicationDest && deleteType == AllocMoveType.MoveToSource;

            // bEditSource is true only when both arguments are the same application object and the
            // kind is MoveToSource. It is passed into each source AllocationData.
            bool bNotDeletable;

            foreach (Allocation alloc in allocsSource)
            {
                // A source is held back only when it cannot be deleted and the move kind would
                // delete it, as in CopyToSource, AllocsToOtherApp and SourceToOtherApp. Example:
                // with SourceDeletable false, CopyToSource only records its SourceName, but
                // MoveToDest still moves the allocation.
                bNotDeletable = !alloc.SourceDeletable && 
                    !(deleteType == AllocMoveType.MoveToDest || deleteType == AllocMoveType.DestToOtherApp ||
                    deleteType == AllocMoveType.MoveToSource);

                if (bNotDeletable)
                {
                    m_nonDeletableSources.Add(alloc.SourceName);
                }
                else
                {
                    // Only allocations that pass the check above take part in Execute.
                    m_AllocationDataSource.Add(new AllocationData(alloc, bEditSource));
                }
            }

            if (allocsDest != null)
            {
                foreach (Allocation alloc in allocsDest)
                {
                    // A destination allocation is skipped only when withDelete is set, the kind is
                    // not MoveToDest, and its source cannot be deleted.
                    bNotDeletable = withDelete && 
                        !(deleteType == AllocMoveType.MoveToDest);

                    if (!alloc.SourceDeletable && bNotDeletable)
                    {
                        m_nonDeletableDestinationAllocSources.Add(alloc.SourceName);
                    }
                    else
                    {
                        m_AllocationDataDest.Add(new AllocationData(alloc));
                    }
                }
            }

            // Marks the kinds that move the source side into another application. bToOtherDest
            // below does the same for the destination side.
            bool bToOtherSource = deleteType == AllocMoveType.AllocsToOtherApp ||
                deleteType == AllocMoveType.SourceToOtherApp;

            bool bToOtherDest = deleteType == AllocMoveType.AllocsToOtherApp ||
                deleteType == AllocMoveType.DestToOtherApp;

            ArrayList dependentAllocs;
            // Collects allocations that depend on the moved ones through virtual DA groups into
            // m_dependentAllocations. The first out list stays local.
            AllocTools.FindVirtualDAGroupAllocations(allocsSource, applicationSource, 
                applicationSource.Allocations, bToOtherSource, out dependentAllocs, out m_dependentAllocations);

            // eventuelle Übergabe beim Anlegen der Dest-Alloc dann in Command die Alloc muss aber selbst in neuer App liegen - oder wird verändert in die neue kopiert (als StateChanged sichern)
            AllocTools.DetectLastFCDAs(
                allocsSource,
                applicationSource,
                applicationSource.Allocations,
                null,
                bToOtherSource, bToOtherDest,
                out m_deleteLastSources, 
                out m_destAllocs2Delete);

            // Returning true means the command is ready for Execute. The warning lists may still
            // be non-empty.
            return true;

        }

        /// <summary>
        /// Execution of the Command
        /// </summary>
        /// <returns>true on success</returns>
        public override bool Execute()
        {
            // Redo calls Execute again, so the stack is cleared to rebuild it from scratch instead
            // of stacking leaf commands twice.
            m_commandStack.Clear();
            // bDone starts true so that the guarded delete in the MoveToDest branch always runs.
            bool bDone = true, bDeleteSource, bDeleteDest;
            bool bDoneMove = false;

            // Refresh von Objektbaum und AllocMask soll erst nach Abschluss des GesamtCommands sein
            // muss bei Undo/Redo zugeschaltet werden
            DeleteAllocation.RaiseEventAllowed = false;
            // Every return after this point must switch these three flags back on. The early
            // return below and the end of the method both do this.
            CreateAllocationSource.RaiseEventAllowed = false;
            CreateAllocationDestination.RaiseEventAllowed = false;

            /*
             * MoveToDest
             * Löschen der Source-Allocs (ganze Allocs) der alten Alloc-Maske
             */
            SclSubNetwork subNetworkSource = SclObjectFinder.ResolveIdStructArray(m_subnetPathSource) as SclSubNetwork;
            // The as cast yields null when the path resolves to something other than a subnetwork.
            SclSubNetwork subNetworkDest = SclObjectFinder.ResolveIdStructArray(m_subnetPathDest) as SclSubNetwork;

            ApplicationBase applicationSource = ApplicationBase.GetApplicationByName(subNetworkSource, m_applicationNameSource);
            ApplicationBase applicationDest = ApplicationBase.GetApplicationByName(subNetworkDest, m_applicationNameDest);

            // Either application may have been renamed or removed since Initialize. Nothing has
            // been changed at this point, so the events are switched on again before returning.
            if (applicationDest == null || applicationSource == null)
            {
                DeleteAllocation.RaiseEventAllowed = true;
                CreateAllocationSource.RaiseEventAllowed = true;
                CreateAllocationDestination.RaiseEventAllowed = true;
                return false;
            }
            
            // Delete phase. Only the MoveToDest, MoveToSource and CopyToSource kinds delete before
            // creating. The OtherApp kinds keep their flags false here and delete per entry after
            // creating.
            switch (m_deleteType)
            {
                case AllocMoveType.MoveToDest:
                    bDeleteSource = false;
                    bDeleteDest = true;
                    if (bDone)
                    {
                        bDone = DeleteData(applicationSource, m_AllocationDataSource, bDeleteSource, bDeleteDest);
                    }
                    break;
                case AllocMoveType.MoveToSource:
                    bDeleteSource = true;
                    bDeleteDest = false;
                    // For MoveToSource the destination list is stripped in the destination
                    // application and the source list in the source application. The second step
                    // runs only if the first succeeded.
                    bDone = DeleteData(applicationDest, m_AllocationDataDest, bDeleteSource, bDeleteDest);
                    if (bDone)
                    {
                        bDone = DeleteData(applicationSource, m_AllocationDataSource, bDeleteSource, bDeleteDest);
                    }
                    break;
                case AllocMoveType.CopyToSource:
                    bDeleteSource = true;
                    bDeleteDest = false;
                    bDone = DeleteData(applicationDest, m_AllocationDataDest, bDeleteSource, bDeleteDest);
                    break;
                default:
                    bDeleteSource = false;
                    bDeleteDest = false;
                    break;
            }

            // New collections on each run, so Redo reports only the names from its own pass.
            m_affectedSourceObjectNames = new StringCollection();
            m_affectedDestinationObjectNames = new StringCollection();

            ArrayList subListSrcAllocs, subListDestAllocs;

            // Create phase. It uses the live applications found above and the snapshot lists from
            // Initialize.
            switch (m_deleteType)
            {
                // Each source is moved on its own: create, then delete it from the source
                // application. A failure does not stop the loop. Example: three entries where only
                // the second fails to create still end with bDone true through bDoneMove.
                case AllocMoveType.SourceToOtherApp:
                    // jede Source wie ein neuer Allocgruppe betrachten
                    foreach (AllocationData allocData in m_AllocationDataSource)
                    {
                        subListSrcAllocs = new ArrayList();
                        subListSrcAllocs.Add(allocData);
                        bDone = CreateSource(applicationSource, applicationDest, subListSrcAllocs);
                        if (bDone)
                        {
                            bDoneMove = true;
                            bDone = DeleteData(applicationSource, subListSrcAllocs, true, false);
                        }
                    }

                    bDone = bDoneMove;
                    break;
                // Each entry gets a new destination in the other application, and then its
                // destination part is deleted from the source application. The first failure stops
                // the loop.
                case AllocMoveType.DestToOtherApp:
                    foreach (AllocationData allocData in m_AllocationDataSource)
                    {
                        subListDestAllocs = new ArrayList();
                       
                        subListDestAllocs.Add(allocData);
                        bDone = CreateDest(applicationSource, applicationDest, subListDestAllocs, true);
                        if (bDone)
                        {
                            bDone = DeleteData(applicationSource, subListDestAllocs, false, true);
                        }
                        if (!bDone)
                        {
                            break;
                        }
                    }
                    break;
                // Which side is created depends on the IED names of the entry. An entry without a
                // destination IED name gets only a source, and one without a source IED name gets
                // only a destination. Otherwise both are created, and then both parts are deleted
                // from the source application.
                case AllocMoveType.AllocsToOtherApp:
                    foreach (AllocationData allocData in m_AllocationDataSource)
                    {
                        subListDestAllocs = new ArrayList();
                        subListDestAllocs.Add(allocData);
                        
                        if (string.Compare(allocData.destination.IEDName, "") == 0)
                        {
                            bDone = CreateSource(applicationSource, applicationDest, subListDestAllocs);
                        }
                        else if (string.Compare(allocData.source.IEDName, "") == 0)
                        {
                            bDone = CreateDest(applicationSource, applicationDest, subListDestAllocs, true);
                        }
                        else
                        {
                            bDone = CreateSource(applicationSource, applicationDest, subListDestAllocs);
                            bDone = CreateDest(applicationSource, applicationDest, subListDestAllocs, false);
                        }
                        if (bDone)
                        {
                            bDone = DeleteData(applicationSource, subListDestAllocs, true, true);
                        }
                        if (!bDone)
                        {
                            break;
                        }
                    }
                    break;
                // If no destination allocations were chosen, new source allocations are created.
                // Otherwise CreateSourceMove attaches the sources to the chosen destination
                // allocations.
                case AllocMoveType.CopyToSource:
                    if (m_AllocationDataDest.Count == 0)
                    {
                        bDone = CreateSource(applicationSource, applicationDest, m_AllocationDataSource);
                    }
                    else
                    {
                        bDone = CreateSourceMove(applicationSource, applicationDest, m_AllocationDataSource, m_AllocationDataDest, false);
                    }

                    break;
                // The same split as CopyToSource, but for destinations. When m_withDelete is set,
                // the chosen destination data is deleted afterwards using the flags set by the
                // first switch (source kept, destination deleted).
                case AllocMoveType.MoveToDest:
                    if (m_AllocationDataDest.Count == 0)
                    {
                        bDone = CreateDest(applicationSource, applicationDest, m_AllocationDataSource, true);
                    }
                    else
                    {
                        bDone = CreateDestMove(applicationSource, applicationDest, m_AllocationDataSource, m_AllocationDataDest, true);
                    }
                    if (m_withDelete)
                    {
                        bDone = DeleteData(applicationDest, m_AllocationDataDest, bDeleteSource, bDeleteDest);
                    }
                    break;
                case AllocMoveType.MoveToSource:
                    if (m_AllocationDataDest.Count == 0)
                    {
                        bDone = CreateSource(applicationSource, applicationDest, m_AllocationDataSource);
                    }
                    else
                    {
                        bDone = CreateSourceMove(applicationSource, applicationDest, m_AllocationDataSource, m_AllocationDataDest, true);
                    }
                    break;
            }

            // A failed move is not put on the undo stack, so the steps already run are undone here.
            if (!bDone)
                Undo();

            // These are switched back on only after a possible Undo, so that the undo steps also
            // raise no single events.
            DeleteAllocation.RaiseEventAllowed = true;
            CreateAllocationSource.RaiseEventAllowed = true;
            CreateAllocationDestination.RaiseEventAllowed = true;

            // Set in Initialize by DetectLastFCDAs. The child-count event goes to the subnetwork
            // for GOOSE applications and to the substation otherwise.
            if (DeleteLastSources)
            {
                // Icons updaten
                SclSubstation substation = SclObjectFinder.GetSubstation();
                BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(
                    applicationSource.IsGOOSE ? subNetworkSource : substation, applicationSource.AppType, true));
            }

            Allocation.RaiseAllocationsChanged(m_affectedSourceObjectNames, m_affectedDestinationObjectNames);

            // A failed run is recorded as not executed, after its own steps were already reversed.
            m_IsExecuted = bDone;

            return bDone;
        }

        /// <summary>
        /// Redo the Command
        /// </summary>
        /// <returns>true on success</returns>
        public override bool Redo()
        {
            // Redo is a full Execute. It clears the stack, finds the applications by name again
            // and matches the snapshots again.
            return this.Execute();
        }

        /// <summary>
        /// Undo the Command
        /// </summary>
        /// <returns>true on success</returns>
        public override bool Undo()
        {
            // Refresh von Objektbaum und AllocMask soll erst nach Abschluss des GesamtCommands sein
            // muss bei Undo/Redo zugeschaltet werden
            DeleteAllocation.RaiseEventAllowed = false;
            CreateAllocationSource.RaiseEventAllowed = false;
            CreateAllocationDestination.RaiseEventAllowed = false;

            // The base class reverses the leaf commands that Execute pushed onto m_commandStack.
            bool done = base.Undo();

            SclSubNetwork subNetworkSource = SclObjectFinder.ResolveIdStructArray(m_subnetPathSource) as SclSubNetwork;

            // applicationSource is resolved here, and the next step uses it only when it was
            // found.
            ApplicationBase applicationSource = ApplicationBase.GetApplicationByName(subNetworkSource, m_applicationNameSource);

            // The child-count refresh mirrors Execute. It is skipped when the source application
            // can no longer be found.
            if (DeleteLastSources && applicationSource != null)
            {
                SclSubstation substation = SclObjectFinder.GetSubstation();
                BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(
                    applicationSource.IsGOOSE ? subNetworkSource : substation, applicationSource.AppType, true));
            }

            // No names are available after undo, so the event carries null for both collections.
            Allocation.RaiseAllocationsChanged(null, null);

            DeleteAllocation.RaiseEventAllowed = true;
            CreateAllocationSource.RaiseEventAllowed = true;
            CreateAllocationDestination.RaiseEventAllowed = true;

            return done;
        }

        /// <summary>
        /// dadurch, dass die Änderungen an der Source und am Dest zuerst gemacht
        /// und an den Objekten abgelegt werden liegt direkt nach dem Löschen ein konsistenter
        /// Zustand vor. D.h. die Datensatzstruktur ist im wiederhergestellten Zustand
        /// 
        /// Beim Undo brauchen dann daher die in den Dialogen editierbaren Aktionen nur
        /// umgekehrt ausgeführt zu werden. (und das Basiscommand.Undo ruft die der
        /// Funktion übergebenen Undo-Funktionen dann in der richtigen Richtung auf)
        /// </summary>
        /// <param name="application">evt auch umkopirte Destination App</param>
        /// <param name="allocationDataList"></param>
        /// <param name="deleteSource"></param>
        /// <param name="deleteDestination"></param>
        /// <returns>true on success</returns>
        #region MoveAllocation Deleting
        public bool DeleteData(ApplicationBase application, ArrayList allocationDataList, bool deleteSource, bool deleteDestination)
        {
            // A failing leaf sets done to false but does not stop the loop, so the remaining
            // entries are still deleted.
            bool done = true;

            // Working copy of the application's allocations. Removing each match from it makes two
            // equal AllocationData entries resolve to two different allocations instead of the
            // same one twice.
            ArrayList allocations = new ArrayList(application.Allocations);

            foreach (AllocationData allocationData in allocationDataList)
            {
                // An entry whose source was not deletable, or is marked to be kept, tells
                // DeleteAllocation to spare its source.
                bool bSourceIsNotToBeDeleted = false;
                if (allocationData != null && allocationData.source != null)
                {
                    bool bSourceWasNotDeletable = allocationData.source.SourceWasNotDeletable;
                    bool bSourceIsNotDeleted = allocationData.source.SourceIsNotToBeDeleted;

                    if (bSourceWasNotDeletable || bSourceIsNotDeleted)
                    {
                        bSourceIsNotToBeDeleted = true;
                    }
                }

                DeleteAllocation deleteAllocation = new DeleteAllocation();
                deleteAllocation.IsLeaf = true;

                Allocation alloc = AllocationData.FindAllocationByAllocationData(allocationData, allocations, true, true);
                allocations.Remove(alloc);
                deleteAllocation.Initialize(alloc, application, deleteSource, deleteDestination, bSourceIsNotToBeDeleted);
                // Only leaf commands that executed are pushed, so Undo reverses exactly the
                // deletions that happened.
                if (deleteAllocation.Execute())
                {
                    m_commandStack.Push(deleteAllocation);
                }
                else
                {
                    done = false;
                }

            }

            return done;
        }
        #endregion

        #region CreateSource
        public bool CreateSource(ApplicationBase applicationSource, ApplicationBase applicationDest, ArrayList allocationDataList)
        {
            // done carries only per-entry state. The method's result is bAlreadyAtLeastOne.
            bool done = true;
            bool bAlreadyAtLeastOne = false;

            // Snapshot of the source application's allocations. Matches are removed from it, so
            // each old allocation is reused at most once.
            ArrayList oldAllocations = new ArrayList(applicationSource.Allocations);

            // wurde keine DA übergeben abbruch 
            if (allocationDataList.Count == 0)
                return true;

            // An empty list returns true before this loop. Entries whose source is kept count as
            // success and are skipped.
            foreach (AllocationData allocationData in allocationDataList)
            {
                if (allocationData != null && allocationData.source != null)
                {
                    bool bSourceWasNotDeletable = allocationData.source.SourceWasNotDeletable;
                    bool bSourceIsNotDeleted = allocationData.source.SourceIsNotToBeDeleted;

                    if (bSourceWasNotDeletable || bSourceIsNotDeleted)
                    {
                        bAlreadyAtLeastOne = true;
                        continue;
                    }

                }
                // neue Alloc-Instanz pro Source-DA 
                CreateAllocationSource createAllocationSource = new CreateAllocationSource();
                createAllocationSource.IsLeaf = true;

                // The old allocation is looked up in the source application, but the new source is
                // always initialized against applicationDest.
                Allocation oldSourceAllocation = AllocationData.FindAllocationByAllocationData(allocationData, oldAllocations, false, true);
                oldAllocations.Remove(oldSourceAllocation);

                SclContainer parent = applicationSource.GetCorrespondingParentElement();

                // Without a matching old allocation that has a source LN, the source is built from
                // the snapshot: its LN reference, the DO found by LN type and DO name, and its DA
                // group. Otherwise the LN, object and group of the old allocation are reused.
                if (oldSourceAllocation == null || oldSourceAllocation.SourceLNBase == null)
                {
                    done = createAllocationSource.Initialize(applicationDest, null, allocationData.source.LnRef.LNBase,
                        SclObjectFinder.GetDoByFullName(allocationData.source.LnRef.LNBase.RefLNodeType, allocationData.source.DOName),
                        allocationData.source.DAGroupName, allocationData.source.SourceWithoutDaName);
                    // merken, dass auch false (weil LN sich nicht anlegen ließ durch zu viele Commands das doch noch true werden muss)
                    if (!done && createAllocationSource.InitErrorDueToCommandCount)
                        done = true;

                    if (done)
                    {
                        bAlreadyAtLeastOne = true;
                    }
                }
                else
                {
                    done = createAllocationSource.Initialize(applicationDest, oldSourceAllocation, oldSourceAllocation.SourceLNBase, oldSourceAllocation.SourceObject, oldSourceAllocation.DAGroupName, oldSourceAllocation != null && oldSourceAllocation.SourceWithoutDAName);
                    // merken, dass auch false (weil LN sich nicht anlegen ließ durch zu viele Commands das doch noch true werden muss)
                    if (!done && createAllocationSource.InitErrorDueToCommandCount)
                        done = true;

                    if (done)
                    {
                        bAlreadyAtLeastOne = true;
                    }
                }

                // A failed Initialize skips the entry and leaves the result as it was. A failed
                // Execute resets the result to false, and a later success sets it again. Example:
                // A succeeds, B fails to execute, C succeeds gives true. A succeeds and B fails
                // gives false.
                if (done)
                {
                    if (createAllocationSource.Execute())
                    {
                        m_commandStack.Push(createAllocationSource);
                        if (createAllocationSource.NewAllocation != null && createAllocationSource.NewAllocation.SourceName != string.Empty)
                        {
                            m_affectedSourceObjectNames.Add(createAllocationSource.NewAllocation.SourceName);
                        }
                    }
                    else
                    {
                        bAlreadyAtLeastOne = false;
                    }
                }

            }

            return bAlreadyAtLeastOne;
        }
        #endregion

        #region CreateDestination
        public bool CreateDest(ApplicationBase applicationSource, ApplicationBase applicationDest, ArrayList allocationDataList, bool neu)
        {
            // done is overwritten for every entry, so the result is that of the last entry.
            bool done = true;

            ArrayList oldAllocations = new ArrayList(applicationSource.Allocations);

            foreach (AllocationData allocationData in allocationDataList)
            {
                CreateAllocationDestination createAllocationDestination = new CreateAllocationDestination();
                createAllocationDestination.IsLeaf = true;
                
                // Matched against the source application's allocations, with other flags than in
                // CreateSource.
                Allocation alloc = AllocationData.FindAllocationByAllocationData(allocationData, oldAllocations, true, false);

                // neu forces a destination built from the snapshot even when an old allocation
                // matches. Only a reused match is removed from the working copy.
                if (neu || alloc == null)
                {
                    done = createAllocationDestination.Initialize(applicationDest, null, allocationData.destination.LNRef.LNBase, SclObjectFinder.GetDoByFullName(allocationData.destination.LNRef.LNBase.RefLNodeType, allocationData.destination.DOName));
                }
                else
                {
                    oldAllocations.Remove(alloc);
                    done = createAllocationDestination.Initialize(applicationDest, alloc, alloc.DestinationLNBase, alloc.DestinationObject);
                }

                if (done)
                {
                    if (createAllocationDestination.Execute())
                    {
                        m_commandStack.Push(createAllocationDestination);
                        if (createAllocationDestination.NewAllocation != null && createAllocationDestination.NewAllocation.DestinationName != string.Empty)
                        {
                            m_affectedDestinationObjectNames.Add(createAllocationDestination.NewAllocation.DestinationName);
                        }
                    }
                    else
                    {
                        done = false;
                    }
                }
            }

            return done;
        }
        #endregion

        #region MoveSource
        public bool CreateSourceMove(ApplicationBase applicationSource, ApplicationBase applicationDest, ArrayList AllocationDataSource, ArrayList AllocationDataDest, bool neu)
        {
            // Starts false, so an empty destination list makes the method return false.
            bool done = false;
            
            ArrayList oldDestAllocations = new ArrayList(applicationDest.Allocations);
            Allocation destAlloc = null;

            foreach (AllocationData allocationDataDest in AllocationDataDest)
            {
                // Destination-All finden
                destAlloc = AllocationData.FindAllocationByAllocationData(allocationDataDest, oldDestAllocations, false, true);
                // The match is searched in the destination application and removed from the copy,
                // so the next destination entry cannot find it again.
                if (destAlloc!=null)
                {
                    oldDestAllocations.Remove(destAlloc);
                }

                // With no source entries there is nothing to attach, and the destination entry
                // alone counts as success.
                if (AllocationDataSource.Count == 0)
                {
                    // nur Delete der nicht editierten Destination
                    done = true;
                }
                else
                {
                    // foreach je Source ein Move-Command

                    foreach (AllocationData allocationData in AllocationDataSource)
                    {
                        CreateAllocationSource createSource = new CreateAllocationSource();
                        createSource.IsLeaf = true;

                        // Each new source is initialized against the matched destination
                        // allocation, which is null if no match was found.
                        done = createSource.Initialize(applicationDest, destAlloc, allocationData.source.LnRef.LNBase,
                            SclObjectFinder.GetDoByFullName(allocationData.source.LnRef.LNBase.RefLNodeType, allocationData.source.DOName),
                            allocationData.source.DAGroupName, allocationData.source.SourceWithoutDaName);
                        // merken, dass auch false (weil LN sich nicht anlegen ließ durch zu viele Commands das doch noch true werden muss)
                        if (!done && createSource.InitErrorDueToCommandCount)
                            done = true;

                        if (!done)
                        {
                            break;
                        }

                        if (createSource.Execute())
                        {
                            m_commandStack.Push(createSource);
                            if (createSource.NewAllocation != null && createSource.NewAllocation.SourceName != string.Empty)
                            {
                                m_affectedSourceObjectNames.Add(createSource.NewAllocation.SourceName);
                            }
                            // After the first source executes, the inner loop ends. Each
                            // destination entry is paired with only the first source entry.
                            break;  // foreach
                        }
                        else
                        {
                            done = false;
                            break;
                        }
                    }
                }
            }

            return done;
        }
        #endregion

        #region MoveDestination
        public bool CreateDestMove(ApplicationBase applicationSource, ApplicationBase applicationDest, ArrayList AllocationDataSource, ArrayList AllocationDataDest, bool neu)
        {
            // Starts false, so an empty destination list makes the method return false.
            bool done = false;
            
            ArrayList oldDestAllocations = new ArrayList(applicationDest.Allocations);
            Allocation destAlloc = null;

            foreach (AllocationData allocationDataDest in AllocationDataDest)
            {
                // Destination-All finden
                destAlloc = AllocationData.FindAllocationByAllocationData(allocationDataDest, oldDestAllocations, true, true);
                if (destAlloc != null)
                {
                    oldDestAllocations.Remove(destAlloc);
                }

                // foreach je Source ein Move-Command
                foreach (AllocationData allocationData in AllocationDataSource)
                {
                    CreateAllocationDestination createAllocationDestination = new CreateAllocationDestination();
                    createAllocationDestination.IsLeaf = true;
                    
                    // aufgrund des vorherigen Source-Deletes kann EKT existieren hat der aber noch keine LNRef (im Gegen-
                    // satz zur Source, wo die Editier-DO das potentiell hatte) (oder aber noch falsche)
                    if (applicationDest is ReportApplicationBase && allocationData.destination.DOName != null)
                    {
                        done = false;       // für Report Control-Dos darf gar kein Create aufgerufen werden (falls alte Alloc mit LN und Ind-DO)
                    }
                    else
                        done = createAllocationDestination.Initialize(applicationDest, destAlloc, allocationData.destination.LNRef.LNBase,
                            SclObjectFinder.GetDoByFullName(allocationData.destination.LNRef.LNBase.RefLNodeType, allocationData.destination.DOName));

                    // Only an initialized command is executed. Only an executed one is pushed for
                    // Undo and has its name recorded.
                    if (done)
                    {
                        if (createAllocationDestination.Execute())
                        {
                            m_commandStack.Push(createAllocationDestination);
                            if (createAllocationDestination.NewAllocation != null && createAllocationDestination.NewAllocation.DestinationName != string.Empty)
                            {
                                m_affectedDestinationObjectNames.Add(createAllocationDestination.NewAllocation.DestinationName);
                            }
                        }
                        else
                        {
                            done = false;
                        }
                    }
                }
                // The outer loop ends after the first destination entry, so only that entry's
                // match is used. The result is that of the last source entry handled.
                break;
            }

            return done;
        }
        #endregion

        #endregion
    }
}
