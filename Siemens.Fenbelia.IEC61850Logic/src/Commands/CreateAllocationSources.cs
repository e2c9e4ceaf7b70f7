/*
 * Creates several allocation sources as one undoable composite command. Initialize only stores a
 * list of InitializerSet entries; Execute turns each entry into a CreateAllocationSource, matches
 * it against a cache of the application's existing allocations, executes it and pushes it onto the
 * command stack. While the batch runs, the static RaiseEventAllowed flag of CreateAllocationSource
 * is switched off, and a single AllocationsChanged event carrying the created object names is
 * raised at the end. Undo reverses the stacked child commands the same way, with one event
 * afterwards, and Redo simply runs Execute again from the stored initializers.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Specialized;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Ermöglicht die Erstellung mehrerer Rangierobjekte
    /// </summary>
    [Serializable()]
    public class CreateAllocationSources : CompositeCommand
    {
        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        public CreateAllocationSources()
        {
            m_IsUndoable = true;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initialisiert das Kommando
        /// </summary>
        /// <param name="createAllocSourceInitializerList">Liste von Initialisierern der Erstellenden Befehle.</param>
        public bool Initialize(ArrayList createAllocSourceInitializerList)
        {
            // An empty list also gets the singular name, because only a count above one selects
            // the plural.
            if (createAllocSourceInitializerList.Count > 1)
                NameStringId = "Commands.CreateAllocationSources";
            else
                NameStringId = "Commands.CreateAllocationSource";

            // The list is kept as given; no child command is built until Execute, so Initialize
            // always succeeds.
            m_initalizerList = createAllocSourceInitializerList;

            return true;
        }
        #endregion

        /// <summary>
        /// Was exactly has the execution done? Did it update the allocations? or not? == NO CHANGES! ok
        /// </summary>
        public bool ObjectsAlreadyExists
        {
            get { return m_ObjectsAlreadyExists; }
        }
        private bool m_ObjectsAlreadyExists = false;
        private StringCollection m_ExistingSourceObjectList = new StringCollection();
        public StringCollection ExistingSourceObjectList
        {
            get { return m_ExistingSourceObjectList; }
        }
        private ArrayList m_initalizerList = new ArrayList();

        /// <summary>
        /// Each entry keeps identifying data instead of live objects: the application by subnetwork
        /// name and application name, the LN and source object by their id paths, and the existing
        /// allocation as an AllocationData snapshot.
        /// </summary>
        [Serializable()]
        public class InitializerSet
        {
            public InitializerSet(ApplicationBase application, Allocation alloc, SclLNBase sourceLN, SclContainer sourceObj, string daGroupName)
            {
                DAGroupName = daGroupName;
                Application = application;
                ExistingAllocation = alloc;
                LNBase = sourceLN;
                SourceObject = sourceObj;
            }

            public ApplicationBase Application
            {
                get
                {
                    // Resolved again on every read, so each access repeats the lookup;
                    // m_subnetName stays empty when the stored application had no subnetwork.
                    SclSubNetwork subnetwork = SubnetworkTools.GetSubnetByName(m_subnetName);
                    return ApplicationBase.GetApplicationByName(subnetwork, m_applicationName);
                }
                set
                {
                    // A null value leaves the earlier names unchanged, so the getter keeps
                    // resolving whatever was stored before.
                    if (value == null)
                        return;
                    m_applicationName = value.Name;
                    if (value.Subnetwork != null)
                        m_subnetName = value.Subnetwork.name;
                }
            }

            public Allocation ExistingAllocation
            {
                // Write-only: only the snapshot is kept, and Execute later uses it to find the
                // matching allocation in the cache.
                set { m_allocData = new AllocationData(value); }
            }
            internal AllocationData ExistingAllocationData
            {
                get { return m_allocData; }
            }
            
            public SclLNBase LNBase
            {
                // Resolves the stored path on each read; the result is null when the path no
                // longer leads to an SclLNBase.
                get { return (SclObjectFinder.ResolveIdStructArray(m_lnbasePath)) as SclLNBase; }
                set
                {
                    if (value != null)
                        m_lnbasePath = value.IdStructArray;
                }
            }

            public SclContainer SourceObject
            {
                get { return SclObjectFinder.ResolveIdStructArray(m_containerPath); }
                set
                {
                    if (value != null)
                        m_containerPath = value.IdStructArray;
                }
            }

            public string DAGroupName
            {
                get { return m_DAGroupName; }
                set { m_DAGroupName = value; }
            }

            private string m_DAGroupName;

            private string m_subnetName = string.Empty;
            private string m_applicationName = string.Empty;
            private AllocationData m_allocData = null;
            private SclIdStructNet[] m_lnbasePath = null;
            private SclIdStructNet[] m_containerPath = null;
        }

        /// <summary>
        /// Stays "?" unless a failing entry with an error message has an LN from which the parent
        /// IED name can be read.
        /// </summary>
        private string m_affectedIED = "?";
        public string AffectedIED
        { get { return m_affectedIED; } }

        #region Execute
        /// <summary>
        /// Führt das Hauptkommando aus.
        /// </summary>
        public override bool Execute()
        {
            // Clearing first lets Redo, which only calls Execute, rebuild every child command from
            // the initializers instead of stacking them twice.
            m_commandStack.Clear();
            ArrayList allocCache = new ArrayList();

            // The flag is static and so holds for every CreateAllocationSource; it is restored on
            // both exits below.
            CreateAllocationSource.RaiseEventAllowed = false;

            // Initialisiere und erzeuge alle Rangierobjekte
            StringCollection objectNames;
            if (!InitializeAndExecuteAllocationCreationCommands(m_initalizerList, allocCache, out objectNames))
            {
                CreateAllocationSource.RaiseEventAllowed = true;
                return false;
            }

            // jetzt erst das Event - kein Private darf mehr zur Verschaltung übergebenen werden! (C00046301)
            CreateAllocationSource.RaiseEventAllowed = true;
            // One event for the whole batch, raised only after every child has run.
            Allocation.RaiseAllocationsChanged(objectNames, null);

            m_IsExecuted = true;
            return true;
        }

        /// <summary>
        /// Initialisiert und führt für jeden Eintrag der Initialisierungsliste
        /// ein CreateAllocationSource-Kommando aus.
        /// </summary>
        /// <param name="initializerList">Kommandoinitialisierungsliste</param>
        /// <param name="allocationCache">Allocation Cache - [out] error attribute will be set as well for ex.mode</param>
        /// <returns>true, wenn mindestens ein Kommando ausgeführt wurde</returns>
        private bool InitializeAndExecuteAllocationCreationCommands(ArrayList initializerList, ArrayList allocationCache, out StringCollection createdObjectNames)
        {
            int i = 0;
            bool executed = false;
            createdObjectNames = new StringCollection();

            ArrayList messages = new ArrayList();

            // The cache is filled once, from the first entry's application. Each matched
            // allocation is then removed, so with two identical entries the second cannot match
            // the allocation already claimed by the first.
            foreach (InitializerSet initializerSet in initializerList)
            {
                // Im ersten Durchlauf wird der Cache gefüllt!
                if (i++ == 0 && initializerSet != null 
                    && initializerSet.Application != null)
                {
                    allocationCache.AddRange(initializerSet.Application.Allocations);
                }

                // Finde das Rangierobjekt welches die gleichen Attribute, wie das 'Alt'-Rangierobjekt besitzt
                Allocation existingAllocation = AllocationData.FindAllocationByAllocationData(initializerSet.ExistingAllocationData,
                                                                                              allocationCache, true, true);
                // der Eintrag darf nicht mehrfach gefunden werden
                allocationCache.Remove(existingAllocation);

                // The last argument is true only when an existing allocation was found and its
                // source has no DA name.
                CreateAllocationSource cmdCAS = new CreateAllocationSource();
                // Einige Attribute sind in den Methoden der Rangierobjekte gekapselt.
                if (!cmdCAS.Initialize(initializerSet.Application, existingAllocation, initializerSet.LNBase, initializerSet.SourceObject, initializerSet.DAGroupName, (existingAllocation != null && existingAllocation.SourceWithoutDAName == true) ? true : false))
                {
                    if (cmdCAS.ErrorMessage != string.Empty)
                    {
                        messages.Add(cmdCAS.ErrorMessage);
                        ErrorMessage = cmdCAS.ErrorMessage;
                        if (initializerSet.LNBase != null)
                            m_affectedIED = IEDTools.GetParentIedName(initializerSet.LNBase);
                    }

                    // A failed child aborts the batch when it needed new FCDAs or is the only
                    // entry. Otherwise its name is still recorded and the loop goes on; for
                    // example, with two entries where the first fails with NewFCDAsNecessary
                    // false, its name is collected and the second entry is still processed.
                    if (cmdCAS.NewFCDAsNecessary || initializerList.Count == 1)
                    {
                        if (cmdCAS.ErrorMessage == string.Empty)
                            ErrorMessage = "Rangierung.ThisObjectExists";

                        return false;
                    }
                    else if (!cmdCAS.NewFCDAsNecessary && initializerList.Count > 1)
                        createdObjectNames.Add(cmdCAS.CreatedObjectName);
                }
                else
                {
                    // A child that initialized but then fails to execute aborts the whole batch at
                    // once.
                    if (cmdCAS.Execute())
                    {
                        m_commandStack.Push(cmdCAS);
                        executed = true;
                        // A name is collected only when the child produced an allocation with a
                        // non-empty source name.
                        if (cmdCAS.NewAllocation != null
                            && cmdCAS.NewAllocation.SourceName != string.Empty)
                            createdObjectNames.Add(cmdCAS.CreatedObjectName);
                    }
                    else
                        return false;
                }
            }
            
            // Kein Kommando wurde ausgeführt                        - DATASET ets. (set the message)
            // OR (-> LOGIC -> FALSCHE DARSTELLUNG) Rangierungen existieren schon - SET the defined message!
            if (!executed && ErrorMessage == string.Empty)
                ErrorMessage = ("Rangierung.AllObjectsExist");

            // True if at least one child ran; when none ran and no child left a message,
            // "Rangierung.AllObjectsExist" was set just above.
            return executed;
        }
        #endregion

        #region UnDo/ReDo
        /// <summary>
        /// Macht den Befehl rückgängig.
        /// </summary>
        public override bool Undo()
        {
            // Child Undo calls would otherwise each raise AllocationsChanged; they are suppressed
            // so that only the single event below is raised.
            CreateAllocationSource.RaiseEventAllowed = false;

            if (!base.Undo())
                return (false);

            CreateAllocationSource.RaiseEventAllowed = true;
            Allocation.RaiseAllocationsChanged(null, null);
            
            return (true);
        }

        /// <summary>
        /// Stellt das Kommando wieder her (nur wenn IsUndoable == true).
        /// </summary>
        /// <returns>true wenn der Befehl erfolgreich wiederhergestellt wurde, andernfalls false.</returns>
        public override bool Redo()
        {
            // Re-executes from the stored initializers, so application, LN and source object are
            // resolved anew and the cache is built from the current allocations.
            return Execute();
        }
        #endregion
    }
}
