namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
    using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
    using Siemens.EVDAVIO.CommandHandling;
    using Siemens.Garlalin.SclNET;

    /// <summary>
    /// Kommando zum Erzeugen mehrerer neuer Allocation als Zielzuordnung.
    /// </summary>
    [Serializable]
    public class CreateAllocationDestinations : CompositeCommand
    {
        #region Class declaration

        /// <summary>
        /// Initialisierungsdaten für die insgesamt erzuegenden CreateAllocationDestinations-Kommandos.
        /// </summary>
        [Serializable]
        public class InitializerSet
        {
            #region Attributes

            string m_subnetName = string.Empty;
            string m_applicationName = string.Empty;
            AllocationData m_allocData = null;
            [NonSerialized]
            Allocation m_singleAllocation = null;
            SclIdStructNet[] m_lnbasePath = null;
            SclIdStructNet[] m_containerPath = null;

            #endregion

            #region Construction

            /// <summary>
            /// Konstruktor.
            /// </summary>
            /// <param name="application">Zuzuordnende Applikation.</param>
            /// <param name="alloc">Zu verwendende Allocation. Kann null sein, falls noch keine existiert.</param>
            /// <param name="sourceLN">Quell-LN - kann null sein.</param>
            /// <param name="sourceObj">Quell-Objekt - kann null sein.</param>
            public InitializerSet(ApplicationBase application, Allocation alloc, SclLNBase sourceLN, SclContainer sourceObj)
            {
                // Application, LN and object are stored by name or ID path and looked up again on
                // each read, so the set survives serialization and refers to current objects.
                Application = application;
                ExistingAllocation = alloc;
                LNBase = sourceLN;
                SourceObject = sourceObj;
            }

            #endregion

            #region Properties

            public ApplicationBase Application
            {
                get
                {
                    SclSubNetwork subnet = null;
                    // An empty subnet name looks the application up with a null subnetwork.
                    if (m_subnetName != string.Empty)
                        subnet = SubnetworkTools.GetSubnetByName(m_subnetName);

                    return ApplicationBase.GetApplicationByName(subnet, m_applicationName);
                }
                set
                {
                    // A null value is ignored and keeps any earlier name.
                    if (value == null)
                        return;

                    m_applicationName = value.Name;

                    if (value.Subnetwork != null)
                        m_subnetName = value.Subnetwork.name;
                }
            }

            public Allocation SingleAllocation => m_singleAllocation;

            /// <summary>
            /// Write-only: stores the allocation, which is not serialized, and a serializable
            /// AllocationData used to find a matching allocation again later.
            /// </summary>
            public Allocation ExistingAllocation
            {
                set
                {
                    m_singleAllocation = value;
                    m_allocData = new AllocationData(value);
                }
            }

            internal AllocationData ExistingAllocationData => m_allocData;

            public SclLNBase LNBase
            {
                get => SclObjectFinder.ResolveIdStructArray(m_lnbasePath) as SclLNBase;
                set
                {
                    if (value != null)
                        m_lnbasePath = value.IdStructArray;
                }
            }

            public SclContainer SourceObject
            {
                get => SclObjectFinder.ResolveIdStructArray(m_containerPath);
                set
                {
                    if (value != null)
                        m_containerPath = value.IdStructArray;
                }
            }

            #endregion
        }

        #endregion

        #region Private members

        ArrayList m_initalizerList = new ArrayList();
        bool m_isSingleAllocation = false;

        #endregion

        #region Class contruction

        /// <summary>
        /// Konstruktor der Klasse CreateAllocationDestinations.
        /// </summary>
        public CreateAllocationDestinations()
        {
            m_IsUndoable = true;
        }

        #endregion

        #region Exposed methods

        /// <summary>
        /// Initialisiert das Kommando.
        /// </summary>
        /// <param name="createAllocDestInitializerList">Initialisierungsdaten der insgesamt
        /// erzuegenden CreateAllocationDestinations-Kommandos.</param>
        /// <returns><see langword="True" />, falls die Initialisierung erfolgreich war.</returns>
        public bool Initialize(ArrayList createAllocDestInitializerList)
        {
            // An empty list fails; one entry builds its child command right away, while several
            // are built only when Execute runs.
            if (createAllocDestInitializerList.Count == 0)
                return false;

            if (createAllocDestInitializerList.Count == 1)
            {
                // Da es genau einen Kommandotext geben soll, auch wenn mehrere Kommandos ausgelöst
                // werden, wird bei nur einer Zuordnung dieser Stellvertreter genutzt.
                NameStringId = "Commands.CreateAllocationDestination";
                if (!InitializeOptimizedForSingleDestination(createAllocDestInitializerList))
                    return false;
            }
            else
            {
                NameStringId = "Commands.CreateAllocationDestinations";
            }

            m_initalizerList = createAllocDestInitializerList;
            return true;
        }

        /// <summary>
        /// Führt das Kommando aus.
        /// </summary>
        /// <returns><see langword="True" />, falls die Ausführung erfolgreich war.</returns>
        public override bool Execute()
        {
            // The stack is cleared because each Execute, including Redo, builds new children
            // rather than reusing earlier ones.
            m_commandStack.Clear();
            StringCollection createdObjectNames = new StringCollection();

            // The single path runs only if initialization added exactly one child; otherwise the
            // batch is rebuilt from the initializer list.
            if (m_isSingleAllocation && m_commands.Count == 1)
            {
                if (!ExecuteOptimizedForSingleDestination(ref createdObjectNames))
                    return false;
            }
            else
            {
                if (!ExecuteForMultipleDestinations(ref createdObjectNames))
                    return false;
            }

            // One event lists every destination name created in this run.
            Allocation.RaiseAllocationsChanged(null, createdObjectNames);
            m_IsExecuted = true;
            return true;
        }

        /// <summary>
        /// Macht das Kommando rückgängig.
        /// </summary>
        /// <returns><see langword="True" />, falls die Ausführung erfolgreich war.</returns>
        public override bool Undo()
        {
            // Event nur aus dieser Klasse schicken.
            CreateAllocationDestination.RaiseEventAllowed = false;
            // The flag is reset even when Undo fails, so later single commands raise events again.
            bool result = base.Undo();
            CreateAllocationDestination.RaiseEventAllowed = true;

            Allocation.RaiseAllocationsChanged(null, null);
            return result;
        }

        /// <summary>
        /// Fuehrt das Kommando Redo erneut aus, wobei der Kommandozustand genutzt wird.
        /// </summary>
        /// <returns><see langword="True" />, wenn das Kommando erfolgreich wiederholt ausgefuehrt wurde.</returns>
        public override bool Redo()
        {
            return Execute();
        }

        private bool InitializeOptimizedForSingleDestination(ArrayList createAllocDestInitializerList)
        {
            // Einzelne Zieldatenstruktur.
            m_isSingleAllocation = true;
            var initializerSet = createAllocDestInitializerList[0] as InitializerSet;

            // Den Command aus der Initalisierungsdatenstruktur erzeugen und die Initialisierung durchführen.
            var cmd = new CreateAllocationDestination();

            if (!cmd.Initialize(initializerSet.Application, initializerSet.SingleAllocation,
                                initializerSet.LNBase, initializerSet.SourceObject))
                return false;

            // Sollte nur einen Command enthalten.
            m_commands.Add(cmd);
            return true;
        }

        private bool ExecuteOptimizedForSingleDestination(ref StringCollection createdObjectNames)
        {
            // Nur den einen einzigen Command ausführen.
            var subCmd = m_commands[0] as Command;
            if (!subCmd.Execute())
                return false;

            // Erfolgreich ausgeführtes Kommando zum Undo/Redo merken.
            m_commandStack.Push(subCmd);

            // Neu generierte Objekte der Ausgabevariablen hinzufügen.
            var createAllocDest = subCmd as CreateAllocationDestination;
            if (createAllocDest.NewAllocation != null)
                createdObjectNames.Add(createAllocDest.NewAllocation.DestinationName);

            return true;
        }

        private bool ExecuteForMultipleDestinations(ref StringCollection createdObjectNames)
        {
            ArrayList destAllocations = new ArrayList();

            CreateAllocationDestination.RaiseEventAllowed = false;
            bool firstItem = true;

            foreach (InitializerSet createAllocDestInitializer in m_initalizerList)
            {
                // The application's allocations are read once, from the first entry, so all
                // entries are matched against the state at the start of the command.
                if (firstItem)
                {
                    // Holen der Allocations der zuzuordnenden Applikation.
                    if (createAllocDestInitializer != null && createAllocDestInitializer.Application != null)
                        destAllocations.AddRange(createAllocDestInitializer.Application.Allocations);
                    firstItem = false;
                }

                // Gab es zum Start dieses Kommandos eine Zielzuordnung mit derselben SourceLN und -DO bzw. Quellzuordnung.
                Allocation existingAlloc = AllocationData.FindAllocationByAllocationData(createAllocDestInitializer.ExistingAllocationData,
                                                                                         destAllocations, true, true);

                // Kommandos zur Erstellung aller zugehörigen LNCONNECTIONS erstellen.
                var command = new CreateAllocationDestination();

                if (!command.Initialize(createAllocDestInitializer.Application, existingAlloc,
                                        createAllocDestInitializer.LNBase, createAllocDestInitializer.SourceObject))
                    break;

                // A child whose Execute fails is not pushed and so is not undone, but the loop
                // goes on.
                if (command.Execute())
                    m_commandStack.Push(command);

                // Neu generierte Objekte der Ausgabevariablen hinzufügen.
                if (command.NewAllocation != null)
                    createdObjectNames.Add(command.NewAllocation.DestinationName);
            }

            // Not reached if an exception is thrown in the loop, which would leave events turned
            // off.
            CreateAllocationDestination.RaiseEventAllowed = true;

            return true;
        }

        #endregion
    }
}
