namespace Siemens.Fenbelia.IEC61850Logic.Commands {
    #region using

    using System;

    using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
    using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
    using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
    using Siemens.Fenbelia.IEC61850Msg;
    using Siemens.Garlalin.SclNET;
    using Siemens.EVDAVIO;
    using Siemens.EVDAVIO.CommandHandling;
    #endregion // using

    #region class MutateExtRefToPrivate

    /// <summary>
    /// Commands to mutate an extref to a valid private.
    /// </summary>
    [Serializable]
	class MutateExtRefToPrivate: CompositeCommand {
		#region constructor
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public MutateExtRefToPrivate()
        {
            m_ExtRefPath = null;
            m_PrivatePath = null;
            m_AppPrivatePath = null;
            m_ApplicationName = string.Empty;
            m_ApplicationType = string.Empty;
            m_SubnetName = string.Empty;
            m_seqTSpecialTreatment = false;
            NameStringId = "Commands.MutateExtRefToPrivate";
            m_IsUndoable = true;
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das Kommando 'MutateExtRefToPrivate' wurde erstellt.", "MutateExtRefToPrivate.MutateExtRefToPrivate");
        }
		#endregion // constructor

		#region methods

        /// <summary>
        /// Initializes this command with the needed information from the given parameters.
        /// </summary>
        /// <param name="extRef">
        /// The extref that should be mutated to a private with given application data.
        /// </param>
        /// <param name="app">
        /// The application.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        public bool Initialize(SclExtRef extRef, ApplicationBase app) {
            if ((extRef == null) || (app == null)) {
                return false;
            }
            string subnetName = (app.Subnetwork != null) ? app.Subnetwork.name : string.Empty;
            return Initialize(extRef, app.Name, app.AppType.ToString(), subnetName);
        }

        /// <summary>
        /// Initializes this command with the needed information from the given parameters.
        /// </summary>
        /// <param name="extRef">
        /// The extref that should be mutated to a private with given application data.
        /// </param>
        /// <param name="appName">
        /// The application name.
        /// </param>
        /// <param name="appType">
        /// The application type (IEC regulated).
        /// </param>
        /// <param name="subnetName">
        /// The subnetwork name.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        public bool Initialize(SclExtRef extRef, string appName, 
            string appType, string subnetName) 
        {
            if (extRef == null) {
                return false;
            }
            m_ApplicationName = appName;
            m_ApplicationType = appType;
            m_SubnetName = subnetName;
            // Paths are stored instead of object references, so Execute and Redo can find the
            // items again after earlier deletions and undos.
            m_ExtRefPath = extRef.IdStructArray;

            // The existing application private, if any, is remembered by path so Execute can
            // delete it and replace it with the new one.
            SclPrivate appPrivate = SclObjectFinder.GetCorrespondingPrivateForExtRef(
                extRef, null, null);
            if (appPrivate != null) {
                m_AppPrivatePath = appPrivate.IdStructArray;
            }
            // Decided at Initialize time; Execute then adds quality and time privates for this
            // extref.
            m_seqTSpecialTreatment = SclObjectFinder.IsSeqTExtRefSpecialTreatmentNecessary(extRef);
            return true;
        }

        /// <summary>
        /// Creates a private object that corresponds to extref/application in scl.
        /// </summary>
        /// <param name="extRef">
        /// The extref that should be mutated to a private with given application data.
        /// </param>
        /// <param name="app">
        /// The application.
        /// </param>
        /// <returns>The newly created private object.</returns>
        static public SclPrivate DoMutation(SclExtRef extRef, ApplicationBase app) {
            if ((extRef == null) || (app == null)) {
                return null;
            }
            string subnetName = (app.Subnetwork != null) ? app.Subnetwork.name : string.Empty;
            return MutateExtRefToPrivate.DoMutation(extRef, app.Name, app.AppType.ToString(), subnetName);
        }

        /// <summary>
        /// Creates a private object that corresponds to extref/application in scl.
        /// </summary>
        /// <param name="extRef">
        /// The extref that should be mutated to a private with given application data.
        /// </param>
        /// <param name="appName">
        /// The application name.
        /// </param>
        /// <param name="appType">
        /// The application type (IEC regulated).
        /// </param>
        /// <param name="subnetName">
        /// The subnetwork name.
        /// </param>
        /// <returns>The newly created private object.</returns>
        static public SclPrivate DoMutation(SclExtRef extRef, 
            string appName, string appType, string subnetName) 
        {
            if (extRef == null) {
                return null;
            }

            SclInputs inputs = extRef.Parent as SclInputs;
            // The grandparent must be an LN for the private to be created; otherwise nothing is
            // created and null is returned.
            SclLNBase lnBase = extRef.Parent.Parent as SclLNBase;
            if ((lnBase == null) || (inputs == null)) {
                return null;
            }
            SclPrivate appPriv = lnBase.CreatePrivate(-1);
            if (appPriv == null) {
                return null;
            }
			appPriv.type = "Siemens-Application-IntAdr";
			// The content order is application name, internal address, application type,
			// subnetwork name; readers of this private depend on this order.
			appPriv.Content = Siemens.Fenbelia.IEC61850Logic.SclToolkit.PrivateTools.ComposeContent(
                new string[4] { appName, extRef.intAddr, appType, subnetName });

            return appPriv;
		}

        /// <summary>
        /// Executes the mutation command physically on AutomationUnits.
        /// </summary>
        public override bool Execute() {

            // Cleared so a Redo does not stack the child commands of the earlier run on top of the
            // new ones.
            m_commandStack.Clear();
            SclExtRef extRef = SclObjectFinder.ResolveIdStructArray(m_ExtRefPath) as SclExtRef;
            if (extRef == null) {
                return false;
            }
            SclInputs inputs = extRef.Parent as SclInputs;
            SclLNBase lnBase = extRef.get_Parent(Siemens.Garlalin.SclNET.SclClassIdNet.LNBase) as SclLNBase;
            if ((inputs == null) || (lnBase == null)) {
                return false;
            }

            // find the old private, if it exists
            SclPrivate oldPriv = null;
            if (m_AppPrivatePath != null) {
                oldPriv = SclObjectFinder.ResolveIdStructArray(m_AppPrivatePath) as SclPrivate;
                if (oldPriv == null) {
                    return false;
                }
            }

            // create the new application private
            SclPrivate newPriv = DoMutation(extRef, m_ApplicationName, m_ApplicationType, m_SubnetName);
            // The new private is made directly rather than as a child command, so Undo deletes it
            // by this path after the child commands are undone.
            m_PrivatePath = newPriv.IdStructArray;

            // insert missing privates for quality and time
            if (m_seqTSpecialTreatment) {
                ApplicationBase app = ApplicationBase.GetApplicationByName(
                    SubnetworkTools.GetSubnetByName(m_SubnetName), m_ApplicationName);
                // Quality and time privates are added before the extref is deleted, because the
                // extref's internal address is the source for their addresses.
                if (AddMissingPrivates(lnBase, extRef.intAddr, app) == false) {
                    return false;
                }
            }

            // remove the extref
            if (DeleteItem(extRef) == false) {
                return false;
            }

            // remove the old private, if it has been found
            if ((oldPriv != null) && (DeleteItem(oldPriv) == false)) {
                return false;
            }

            // keep the inputs, if there are other extrefs in it, otherwhise remove the inputs
            if ((inputs != null) && (inputs.ExtRefCount != 0)) {
                m_IsExecuted = true;
                return true;
            }
            if (DeleteItem(inputs) == false) {
                return false;
            }
            m_IsExecuted = true;
            return true;
        }

        /// <summary>
        /// Deletes an SCL item with all its children and insert it into the command stack.
        /// </summary>
        /// <param name="cont">
        /// The item to delete.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool DeleteItem(SclContainer cont) {
            if (cont == null) {
                return false;
            }
            RecursiveRemoveSclItem removeCmd = new RecursiveRemoveSclItem();
            // Each removal is pushed as a child command so base.Undo can restore it in reverse
            // order.
            removeCmd.IsLeaf = true;
            if (removeCmd.Initialize(cont) == false) {
                return false;
            }
            if (removeCmd.Execute() == false) {
                return false;
            }
            m_commandStack.Push(removeCmd);
            m_commands.Add(removeCmd);
            return true;
        }

        /// <summary>
        /// Adds the privates for the quality and the time attribute belonging to the
        /// given internal address and inserts the commands into the command stack.
        /// </summary>
        /// <param name="lnBase">
        /// The lnbase that gets the privates.
        /// </param>
        /// <param name="ctlValIntAddr">
        /// The internal address of the value.
        /// </param>
        /// <param name="app">
        /// The application.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool AddMissingPrivates(SclLNBase lnBase, string ctlValIntAddr, ApplicationBase app) {
            if ((lnBase == null) || (app == null)) {
                return false;
            }
            IntAdr ctlValAdr = new IntAdr(ctlValIntAddr);
            if (ctlValAdr.IsValid == false) {
                return false;
            }
            // Quality and time addresses copy the value address and change only the DA to q and t.
            IntAdr qualityAdr = ctlValAdr.Duplicate();
            qualityAdr.DA = "q";
            IntAdr timeAdr = ctlValAdr.Duplicate();
            timeAdr.DA = "t";
            foreach (IntAdr adr in new IntAdr[2] { qualityAdr, timeAdr }) {
                CreateLConnectionPrivate createCmd = new CreateLConnectionPrivate();
                if (createCmd.Initialize(lnBase, adr.FullPath(), app) == false) {
                    return false;
                }
                if (createCmd.Execute() == false) {
                    return false;
                }
                m_commandStack.Push(createCmd);
                m_commands.Add(createCmd);
            }
            return true;
        }
        #endregion // methods

        #region override from CompositeCommand

        /// <summary>
        /// Undoes a previously done execution. It begin withthe youngest child command and ends with the oldest...
        /// </summary>
        /// <returns>True if it could be undone, otherwise false.</returns>
        public override bool Undo() {
            // Child commands are undone first, restoring the extref, old private and inputs before
            // the new private is removed.
            if (base.Undo() == false) {
                return false;
            }

            // remove the created private
            SclPrivate priv = SclObjectFinder.ResolveIdStructArray(m_PrivatePath) as SclPrivate;
            if (priv == null) {
                return false;
            }
            if (priv.Parent.DeleteChild(priv) != SclErrorNet.Ok) {
                return false;
            }
            m_IsExecuted = false;
            return true;
        }

        /// <summary>
        /// Redoes a previously undone execution. Resetting all necessary member variables.
        /// </summary>
        /// <returns>True if it could be redone, otherwise false.</returns>
		public override bool Redo()
		{
            // Redo runs the whole mutation again from the stored paths instead of replaying the
            // child commands.
            return this.Execute();
		}
		#endregion // override from CompositeCommand

        #region fields

        /// <summary>
        /// Carries the extref path (IdStruktur) for later restoration
        /// </summary>
        private SclIdStructNet[] m_ExtRefPath;

        /// <summary>
        /// Carries the path (IdStruktur) of the created private for later restoration
        /// </summary>
        private SclIdStructNet[] m_PrivatePath;

        /// <summary>
        /// Carries the app private path (IdStruktur) for later restoration
        /// </summary>
        private SclIdStructNet[] m_AppPrivatePath;

        /// <summary>
        /// Carries the application name.
        /// </summary>
        private string m_ApplicationName;

        /// <summary>
        /// Carries the application type (definition as regulated by IEC-61850).
        /// </summary>
        private string m_ApplicationType;

        /// <summary>
        /// Carries the subnetwork name, which is required for diag-app-ids.
        /// </summary>
        private string m_SubnetName;

        /// <summary>
        /// Indicates, if additional privates for quality and time have to be inserted.
        /// </summary>
        private bool m_seqTSpecialTreatment;

        #endregion // fields

        #region tracing

        /// <summary>
        /// The trace switch for this class. 
        /// The identifier for trace-switches is their category.
        /// </summary>
        static private readonly TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_MutateExtRefToPrivate", 
            "Traces vom Kommando MutateExtRefToPrivate");

		#endregion // tracing
    }
	#endregion // class MutateExtRefToPrivate
}
