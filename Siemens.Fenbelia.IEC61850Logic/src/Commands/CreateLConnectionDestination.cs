/*
 * Adds, as an undoable command, an ExtRef in a destination logical node's Inputs section that
 * points at a source data object or attribute, plus a matching application private. Initialize
 * takes the source either directly or derived from an FCDA. It stores that source with the
 * destination and the application's name, type and subnet text. Execute finds or creates the
 * Inputs section, creates the ExtRef there and has SclObjectFinder create the private from it,
 * then records the id paths of the ExtRef, the private and any newly created Inputs. Undo resolves
 * those paths again and deletes the objects, ExtRef first.
 */
using System;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    [Serializable]
    internal class CreateLConnectionDestination : Command
    {

        /// <summary>
        /// Controls the verbose and error traces this command writes.
        /// </summary>
        private static readonly TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_CreateLConnectionDestination", "Traces vom Kommando CreateLConnectionDestination");

        private AllocObject m_SourceObjPath = null;
        private AllocObject m_DestObjPath = null;
        /// <summary>
        /// Id paths, not live objects, are kept for Undo; they are filled only by a successful
        /// Execute.
        /// </summary>
        private SclIdStructNet[] m_ExtRefPath = null;
        /// <summary>
        /// Set only when Execute had to create the Inputs section; it stays null when an existing
        /// section was reused.
        /// </summary>
        private SclIdStructNet[] m_InputsPath = null;
        private SclIdStructNet[] m_PrivatePath = null;
        private string m_ApplicationName = string.Empty;
        private string m_AppType = string.Empty;
        private string m_SubnetName = string.Empty;

        /// <summary>
        /// The live ExtRef is excluded from serialization and exposed through NewExtRef after
        /// Execute; Undo does not clear it.
        /// </summary>
        [NonSerialized]
        private SclExtRef m_newExtRef = null;
        public SclExtRef NewExtRef { get { return m_newExtRef; } }

        public CreateLConnectionDestination()
        {
            m_IsUndoable = true;
            base.NameStringId = "Commands.CreateLConnectionDestination";
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das Kommando 'CreateLConnectionDestination' wurde erstellt.", "CreateLConnectionDestination.CreateLConnectionDestination()");
        }

        /// <summary>
        /// lConn must not be null, since its FCDA is read before any null check.
        /// </summary>
        internal bool Initialize(LConnection lConn, AllocObject destObj, ApplicationBase app)
        {
            return this.Initialize(lConn.FCDA, destObj, app);
        }

        /// <summary>
        /// A null app is accepted and leaves name, type and subnet empty; an app without a
        /// subnetwork leaves only the subnet empty.
        /// </summary>
        public bool Initialize(SclFCDA fcda, AllocObject destObj, ApplicationBase app)
        {
            if (fcda == null) { return false; }

            string appName = string.Empty;
            string appType = string.Empty;
            string subnetName = string.Empty;
            if (app != null)
            {
                appName = app.Name;
                appType = app.AppType.ToString();
                if (app.Subnetwork != null)
                {
                    subnetName = app.Subnetwork.name;
                }
            }
            return this.Initialize(SclObjectFinder.GetSourceAllocObject(fcda), destObj, appName, subnetName, appType);
        }

        /// <summary>
        /// Only source and destination are checked; the three strings are stored as given and later
        /// passed to the private creation.
        /// </summary>
        public bool Initialize(AllocObject sourceObj, AllocObject destObj, string appName, string subnetName, string appType)
        {
            if (sourceObj == null || destObj == null)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Das Kommando konnte nicht initialisiert werden, weil für die Parameter lConn und/oder destLn null übergeben wurde!", "CreateLConnectionDestination.Initialize()");
                return false;
            }
            
            m_SourceObjPath = sourceObj;
            m_DestObjPath = destObj;
            m_ApplicationName = appName;
            m_AppType = appType;
            m_SubnetName = subnetName;
            return true;
        }

        /// <summary>
        /// Diese Methode legt die benötigten Container an. Es wird ein ExtRef in der Inputs-Section der Destination angelegt.
        /// </summary>
        /// <returns>Ausführung erfolgreich: true, ansonsten false</returns>
        public override bool Execute()
        {
            AllocObject sourceAllocObj = this.m_SourceObjPath;
            AllocObject destAllocObj = this.m_DestObjPath;
            if (sourceAllocObj == null || destAllocObj == null)
            {
                return false;
            }

            // Reuses the destination LN's Inputs if present; the out parameter receives a path
            // only for a newly created section.
            SclInputs inputs = FindOrCreateInputs(destAllocObj.LNBase, out m_InputsPath);
            if (inputs == null)
            {
                return false;
            }

            SclExtRef extRef = CreateExtRefBySclObjects(inputs, sourceAllocObj, destAllocObj);
            if (extRef == null)
            {
                return false;
            }

            // The private is built from the finished ExtRef, so it can only be created after it.
            SclPrivate sclprivate = SclObjectFinder.CreateCorrespondingApplicationPrivate(extRef, m_ApplicationName, m_SubnetName, m_AppType);
            if (sclprivate == null)
            {
                return false;
            }

            // Paths and the result are stored only once every step has succeeded.
            m_ExtRefPath = extRef.IdStructArray;
            m_PrivatePath = sclprivate.IdStructArray;
            m_newExtRef = extRef;

            m_IsExecuted = true;

            return true;
        }

        public override bool Undo()
        {
            SclExtRef extRef = SclObjectFinder.ResolveIdStructArray(m_ExtRefPath) as SclExtRef;
            if (extRef == null)
            {
                return false;
            }
            // The ExtRef goes first because it sits inside the Inputs section that may be removed
            // below.
            if (extRef.Parent.DeleteChild(extRef) != SclErrorNet.Ok)
            {
                return false;
            }
            SclPrivate sclprivate = SclObjectFinder.ResolveIdStructArray(m_PrivatePath) as SclPrivate;
            // A missing private or a failed delete of it does not stop the undo.
            if (sclprivate != null)
            {
                sclprivate.Parent.DeleteChild(sclprivate);
            }
            // If deleting the Inputs section fails, Undo returns false although the ExtRef and
            // private are already gone.
            SclInputs inputs = SclObjectFinder.ResolveIdStructArray(m_InputsPath) as SclInputs;
            if (inputs != null)
            {
                if (inputs.Parent.DeleteChild(inputs) != SclErrorNet.Ok)
                {
                    return false;
                }
            }

            m_IsExecuted = false;
            return true;
        }

        /// <summary>
        /// A null LN gives null and a null path. Example: an LN that already has Inputs returns
        /// them and leaves inputsPath null; an LN without gets a new section and its path.
        /// </summary>
        private static SclInputs FindOrCreateInputs(SclLNBase lnBase, out SclIdStructNet[] inputsPath)
        {
            SclInputs inputs = null;
            inputsPath = null;
            if (lnBase == null)
            {
                return inputs;
            }

            inputs = lnBase.Inputs;
            if (inputs != null)
            {
                return inputs;
            }

            inputs = lnBase.CreateInputs(-1);
            if (inputs != null)
            {
                inputsPath = inputs.IdStructArray;
            }
            return inputs;
        }

        /// <summary>
        /// The source LN is linked via RefLNBase and doName is always set. intAddr is set only when
        /// CreateIntAdr yields text for the destination, and daName only when the source names an
        /// attribute.
        /// </summary>
        public static SclExtRef CreateExtRefBySclObjects(SclInputs inputs, AllocObject sourceObj, AllocObject destObj)
        {
            if (inputs == null || sourceObj == null || destObj == null) { return null; }

            SclExtRef extRef = inputs.CreateExtRef(-1);
            if (extRef == null) { return null; }

            SclLNBase sourceLnBase = sourceObj.LNBase;
            
            extRef.RefLNBase = sourceLnBase;
            extRef.set_Value(SclNameIdNet.doName, sourceObj.DoName);
                
            string intAdr = TextHelper.CreateIntAdr(destObj);
            if (intAdr != string.Empty)
            {
                extRef.set_Value(SclNameIdNet.intAddr, intAdr);
            }

            if (sourceObj.DaName != string.Empty)
            {
                extRef.set_Value(SclNameIdNet.daName, sourceObj.DaName);
            }
            return extRef;
        }
    }
}
