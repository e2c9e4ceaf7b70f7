using System;
using System.Collections;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
    /// <summary>
    /// Keeps vendor Private elements across an IED update: SavePrivates records them before the
    /// update and RestorePrivates recreates them afterwards.
    /// </summary>
    class PrivateGuardian
    {
        #region constructor
        protected PrivateGuardian() { }
        /// <summary>
        /// A single shared instance, so the state recorded by SavePrivates is the same state
        /// RestorePrivates reads.
        /// </summary>
        static public readonly PrivateGuardian Instance = new PrivateGuardian();
        #endregion

        #region public things
        /// <summary>
        /// Catches all Privates from the SCD file
        /// </summary>
        public bool SavePrivates()
        {
            if (m_privateContainer == null || SclObjectFinder.ScdScl == null)
                return false;

            // the Privates of an earlier update are dropped
            m_privateContainer.Clear();
            m_noIdElems.Clear();
            // fill all Privates with IdStructs to re-identify them
            AddPrivatesRecursive(SclObjectFinder.ScdScl);
            return true;
        }


        /// <summary>
        /// Restores recorded Privates
        /// </summary>
        public bool RestorePrivates()
        {
            if (m_privateContainer == null || SclObjectFinder.ScdScl == null)
                return false;

            // recover parent-container of our topmost container, since the whole structure will be 'hooked on' there when restoring
            SclFile tFile = SclObjectFinder.ScdScl.Parent as SclFile;
            if (tFile == null)
                return false;

            // create new Privates
            foreach (SclPrivate currPriv in m_privateContainer.Keys)
            {
                SclIdStructNet[] currIdStruct = m_privateContainer[currPriv] as SclIdStructNet[];
                if (currIdStruct == null)
                    continue;

                // retrieve current parent
                SclContainer parent = null;
                // Parents without an id are found by their name string rather than by their
                // IdStructArray, which would no longer match after the update.
                if (m_noIdElems.ContainsKey(currPriv))
                {
                    NoIdSclElementObj obj = m_noIdElems[currPriv] as NoIdSclElementObj;
                    if (obj != null)
                    {
                        parent = obj.FindContainer();
                    }
                }
                else
                {
                    parent = SclObjectFinder.ResolveIdStructArray(currIdStruct);
                }

                if (parent == null)
                {
                    // Might destroy a LN when deleted, hence no deletion here
                    Trace.WriteLineIf(s_TraceSwitch.TraceWarning, "Private Element cannot be restored, because the parent isn't available after IED update", "RestorePrivates");
                    continue;
                }

                // Excluded types are recorded but never recreated.
                if (m_excludePrivateTypes.Contains(currPriv.type))
                    continue; // what follows is not private relevant anymore

                // create new private
                SclPrivate newPriv = PrivateTools.GetEquivalentPrivate(parent, currPriv);
                if (newPriv == null)
                {
                    // Fix: Dublicate BRCB-Private will be created
                    if (currPriv.type == PrivateTools.SiemensBRCBStoragePercentageMemoryForBuffer)
                        continue;

                    // controlblock not available anymore, so create new Private
                    newPriv = parent.CreateSclContainer(SclClassIdNet.Private, -1) as SclPrivate;
                    if (newPriv == null)
                    {
                        Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not create new SclPrivate", "RestorePrivates");
                        // A failure here stops the restore with false. Privates created before it
                        // stay in place.
                        return false;
                    }
                    // copy content of current private
                    if (newPriv.Copy(currPriv) != SclErrorNet.Ok)
                    {
                        Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not copy Private content", "RestorePrivates");
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region private things

        /// <summary>
        /// Recursive function, to add all Privates found in a container down-tree in the Structure.
        /// </summary>
        /// <param name="parent">SclContainer from which we start searching down</param>
        private bool AddPrivatesRecursive(SclContainer parent)
        {
            if (parent == null)
                return false;

            foreach (Scl currChild in parent.Children)
            {
                if (currChild.IsClass(SclClassIdNet.Private))
                {
                    // These types are skipped because they can be created again during the merge.
                    if (((SclPrivate)currChild).type == PrivateTools.SiemensControlBlockStorage ||
                        ((SclPrivate)currChild).type == PrivateTools.SiemensLNDependency)
                        continue; // ignore the controlblockstorage, since it can be created during scd merge automatically
                    
                    // Each Private is copied into a separate virtual file, so the copy survives
                    // the replacement of the SCD tree.
                    SclPrivate copy = m_virtFile.CreateSclContainer(SclClassIdNet.Private, -1) as SclPrivate;
                    if (copy == null)
                    {
                        Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error creating Private in virtual SCD-File", "PrivateGuardian.AddPrivatesRecursive");
                        return false;
                    }
                    if (copy.Copy(currChild) != SclErrorNet.Ok)
                    {
                        Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error copying Private in virtual SCD-File", "PrivateGuardian.AddPrivatesRecursive");
                        return false;
                    }
                    if (!m_privateContainer.ContainsKey(parent.IdStructArray))
                    {
                        // The table key is the copied Private and the value is the IdStructArray
                        // of its parent.
                        m_privateContainer.Add(copy, parent.IdStructArray);
                        // add private to NoIdSclElementObjects if necessary
                        if (m_noIdElemTypes.Contains(parent.ClassId) && !m_noIdElems.ContainsKey(copy))
                        {
                            m_noIdElems.Add(copy, new NoIdSclElementObj(parent));
                        }
                    }
                }
                else if (currChild is SclContainer)
                {
                    // Recursion stops at the first failure and passes false up to the caller.
                    if (!AddPrivatesRecursive(currChild as SclContainer))
                        return false;
                }
            }
            return true;
        }
        #endregion

        #region private attributes
        //the hashtable with the privates
        Hashtable m_privateContainer = new Hashtable();
        //the XML-File containing the privates
        SclFile m_virtFile = new SclFile();
        ArrayList m_excludePrivateTypes = new ArrayList(new string[] { PrivateTools.SiemensICDLanguage });
        Hashtable m_noIdElems = new Hashtable();
        ArrayList m_noIdElemTypes = new ArrayList(new SclClassIdNet[] { SclClassIdNet.ConnectedAP });
        #endregion

        #region static fields
        //the TraceSwitch object for controlling the tracing
        private static Siemens.EVDAVIO.TraceSwitch s_TraceSwitch =
            new TraceSwitch("FENBELIA_IEC61850Logic_PrivateGuardian", "All traces concerning the Merging");
        #endregion
    }
}
