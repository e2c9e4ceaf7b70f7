/*
 * Validates references found during a merge (Private entries, ExtRefs and FCDAs) against the
 * objects they point to, and collects records of removed data for later reporting. The three
 * Is...Valid checks sort each reference into a state enum. As a side effect, they add LN/DO pairs
 * that failed to a static blacklist. Later checks and the IsReferencedDoOnBlackList overloads read
 * that list, so a result depends on which references were checked before it since the last
 * ClearInvalidDoCache. The AddRemoved methods append one AllocDAEntry per application info to a
 * static list exposed as RemovedDAs, skipping any that ContainsEntryForDO reports as present; all
 * this state is static and shared by every caller.
 */
using System;

using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;
using System.Collections.Specialized;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using System.Collections;

namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
    class MergeTools
    {
        protected MergeTools()
        {
            // disable default constructor
        }

        #region static definitions of the return values of all check functions

        /// <summary>
        /// Result of IsPrivateValid, whose checks run in the order null, missing internal address,
        /// then resolution of the LN, DO and DA behind the internal address.
        /// </summary>
        public enum PrivateState
        {
            PrivateInvalid,         // Data not valid
            PrivateInvalidDA,       // does not exist in schema
            PrivateInvalidDO,       // does not exist in schema
            PrivateWithoutIntAdr,
            PrivateInvalidIntAdr,
            PrivateComplete         // refers to REAL
        }
        /// <summary>
        /// Parses the Private content into two fields and resolves the container its internal
        /// address points to. A non-empty first field with an empty second field returns
        /// PrivateWithoutIntAdr before any lookup. When the lookup finds the DO but not the DA, the
        /// LN/DO pair is blacklisted so later ExtRef and FCDA checks against the same DO fail too,
        /// and PrivateInvalidDA is returned. A missing container, LN or DO returns PrivateInvalidDO
        /// without touching the list.
        /// </summary>
        public static PrivateState IsPrivateValid(SclPrivate realPrivate)
        {
            if (realPrivate == null)
            {
                return PrivateState.PrivateInvalid;
            }

            // Both fields empty does not return here; it falls through to the address lookup.
            string [] parsed = PrivateTools.Parse(realPrivate, 2);
            if (parsed[0] != string.Empty && parsed[1] == string.Empty)
            {
                return PrivateState.PrivateWithoutIntAdr;
            }

            AllocObject aggregate = SclObjectFinder.GetContainerReferencedByIntAdr(realPrivate, false);
            if (aggregate == null || aggregate.LNBase == null || aggregate.DO == null || aggregate.DA == null)
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found an invalid Private entry: DO does not exist" + realPrivate.ToString(), "");

                if (aggregate != null && aggregate.DO != null && aggregate.DA == null)
                {
                    m_DoBlackList.Add(new DOEntry(aggregate.LNBase, aggregate.DO.name));
                    Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found an invalid Private entry: DA does not exist" + realPrivate.ToString(), "");
                    return PrivateState.PrivateInvalidDA;
                }
                return PrivateState.PrivateInvalidDO;
            }
            return PrivateState.PrivateComplete;
        }

        public enum ExtRefState
        {
            ExtRefInvalid,
            ExtRefWithoutDO,
            ExtRefInvalidDO,
            ExtRefWithoutDA,
            ExtRefInvalidDA,
            ExtRefWithoutIntAddr,
            ExtRefInvalidIntAddr,
            ExtRefComplete
        }

        /// <summary>
        /// For a non-empty intAddr on an ExtRef sent via GOOSE, the internal address is resolved
        /// first. A failed resolution, or a target DO already on the blacklist, returns
        /// ExtRefInvalidIntAddr. Otherwise the source side is checked in order: referenced LN, its
        /// LN type, DO name, DO lookup, blacklist, DA name, DA existence. The first step that fails
        /// decides the result. Failures of the LN type, DO lookup or DA lookup also blacklist, so
        /// later checks share the verdict.
        /// </summary>
        public static ExtRefState IsExtRefValid(SclExtRef realExtRef)
        {
            if (realExtRef == null)
            {
                return ExtRefState.ExtRefInvalid;
            }

            // An ExtRef without intAddr, or one not sent via GOOSE, skips address resolution and
            // goes straight to the source checks.
            if (realExtRef.intAddr != string.Empty && realExtRef.intAddr != null)
            {
                if (SclObjectFinder.IsSentViaGOOSE(realExtRef))
                {
                    AllocObject aggregate = SclObjectFinder.GetContainerReferencedByIntAdr(realExtRef, false);
                    if (aggregate == null || aggregate.LNBase == null || aggregate.DO == null || aggregate.DA == null)
                    {
                        Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found an invalid ExtRef entry: IntAddr was invalid " + realExtRef.ToString(), "");

                        if (aggregate != null && aggregate.DO != null && aggregate.DA == null)
                        {
                            m_DoBlackList.Add(new DOEntry(aggregate.LNBase, aggregate.DO.name));
                        }

                        return ExtRefState.ExtRefInvalidIntAddr;
                    }
                    else if (m_DoBlackList.Contains(new DOEntry(aggregate.LNBase, aggregate.DO.name)))
                    {
                       // Reached when the address resolved completely but its LN/DO pair was
                       // blacklisted by an earlier check.
                       return ExtRefState.ExtRefInvalidIntAddr;
                    }
                }
            }
            if (realExtRef.RefLNBase == null)
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found an invalid ExtRef entry: RefLnBase was invalid" + realExtRef.ToString(), "");
                return ExtRefState.ExtRefInvalid;
            }
            if (realExtRef.RefLNBase.RefLNodeType == null)
            {
                // Added with the LN alone. Whether this entry matches LN/DO entries in later
                // Contains calls depends on how DOEntry defines Equals, since ArrayList.Contains
                // compares with Equals.
                m_DoBlackList.Add(new DOEntry(realExtRef.RefLNBase));
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found an invalid ExtRef entry: referenced RefLNodeType was invalid" + realExtRef.ToString(), "");
                return ExtRefState.ExtRefInvalid;
            }
            if (realExtRef.doName == string.Empty || realExtRef.doName == null)
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found ExtRef entry: ExtRef has no DOName" + realExtRef.ToString(), "");
                return ExtRefState.ExtRefWithoutDO;
            }
            // Looks the DO up by full name within the LN type; a DO that is not found is
            // blacklisted under the ExtRef's own LN and doName string.
            SclDO refedDO = SclObjectFinder.GetDoByFullName(realExtRef.RefLNBase.RefLNodeType, realExtRef.doName);
            if (refedDO == null)
            {
                m_DoBlackList.Add(new DOEntry(realExtRef.RefLNBase, realExtRef.doName));
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found an invalid ExtRef entry: referenced DO was invalid" + realExtRef.ToString(), "");
                return ExtRefState.ExtRefInvalidDO;
            }
            else if (m_DoBlackList.Contains(new DOEntry(realExtRef.RefLNBase, realExtRef.doName)))
            {
                // The DO exists, but an earlier check blacklisted the same LN and DO name, so this
                // ExtRef is rejected as well.
                return ExtRefState.ExtRefInvalidDO;
            }

            // An ExtRef that names only a DO is reported as ExtRefWithoutDA rather than invalid,
            // and nothing is blacklisted.
            if (realExtRef.daName == string.Empty || realExtRef.daName == null)
            {
                return ExtRefState.ExtRefWithoutDA;
            }
            // A DA that does not exist under the DO blacklists the whole DO, so every other
            // reference to it fails afterwards.
            if (!SclObjectFinder.DaExists(refedDO, realExtRef.doName, realExtRef.daName))
            {
                m_DoBlackList.Add(new DOEntry(realExtRef.RefLNBase, realExtRef.doName));
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found an invalid ExtRef entry: referenced DA or DO was invalid" + realExtRef.ToString(), "");
                return ExtRefState.ExtRefInvalidDA;
            }

            return ExtRefState.ExtRefComplete;
        }

        public enum FCDAState
        {
            FCDAInvalid,
            FCDAWithoutDO,
            FCDAInvalidDO,
            FCDAWithoutDA,
            FCDAInvalidDA,
            FCDAComplete
        }

        /// <summary>
        /// Runs the same order of checks as the source side of IsExtRefValid, without address
        /// handling: LN, LN type, DO lookup, blacklist, DA name, DA existence. doName is passed to
        /// the lookup without an emptiness check.
        /// </summary>
        public static FCDAState IsFCDAValid(SclFCDA realFCDA)
        {
            if (realFCDA == null)
            {
                return FCDAState.FCDAInvalid;
            }

            if (realFCDA.RefLNBase == null)
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Invalid FCDA detected:" + realFCDA.ToString(), "IsFCDAValid");
                return FCDAState.FCDAInvalid;
            }
            if (realFCDA.RefLNBase.RefLNodeType == null)
            {
                m_DoBlackList.Add(new DOEntry(realFCDA.RefLNBase));
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Found an invalid ExtRef entry: referenced RefLNodeType was invalid" + realFCDA.ToString(), "");
                return FCDAState.FCDAInvalid;
            }
            SclDO refedDO = SclObjectFinder.GetDoByFullName(realFCDA.RefLNBase.RefLNodeType, realFCDA.doName);
            if (refedDO == null)
            {
                m_DoBlackList.Add(new DOEntry(realFCDA.RefLNBase, realFCDA.doName));
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Invalid FCDA detected DO Name is not valid:" + realFCDA.ToString(), "IsFCDAValid");
                return FCDAState.FCDAInvalidDO;
            }
            else if (m_DoBlackList.Contains(new DOEntry(realFCDA.RefLNBase, realFCDA.doName)))
            {
                return FCDAState.FCDAInvalidDO;
            }
            // Only an empty daName counts as DA-less; any other value, null included, goes to the
            // DA existence check.
            if (realFCDA.daName == string.Empty)
            {
                return FCDAState.FCDAWithoutDA;
            }
            if (!SclObjectFinder.DaExists(refedDO, realFCDA.doName, realFCDA.daName))
            {
                // Blacklists under the resolved DO's name, where IsExtRefValid uses the ExtRef's
                // doName string.
                m_DoBlackList.Add(new DOEntry(realFCDA.RefLNBase, refedDO.name));
                Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Invalid FCDA detected DA Name is not valid:" + realFCDA.ToString(), "IsFCDAValid");
                return FCDAState.FCDAInvalidDA;
            }
            return FCDAState.FCDAComplete;
        }

        #endregion

        /// <summary>
        /// Call before a new run of checks; otherwise verdicts from earlier references carry over
        /// into it.
        /// </summary>
        public static void ClearInvalidDoCache()
        {
            m_DoBlackList.Clear();
        }

        /// <summary>
        /// Only reads the blacklist for the FCDA's LN and DO name pair and performs no validation
        /// itself.
        /// </summary>
        public static bool IsReferencedDoOnBlackList(SclFCDA realFCDA)
        {
            return m_DoBlackList.Contains(new DOEntry(realFCDA.RefLNBase, realFCDA.doName));
        }

        /// <summary>
        /// Checks the ExtRef's own LN/DO pair and, when its internal address resolves to a DO, the
        /// pair at that address as well; a match on either returns true.
        /// </summary>
        public static bool IsReferencedDoOnBlackList(SclExtRef realExtRef)
        {
            bool foundOne = m_DoBlackList.Contains(new DOEntry(realExtRef.RefLNBase, realExtRef.doName));

            AllocObject aggregate = SclObjectFinder.GetContainerReferencedByIntAdr(realExtRef, false);
            if (aggregate == null || aggregate.DO == null)
            {
                return foundOne;
            }

            foundOne |= m_DoBlackList.Contains(new DOEntry(aggregate.LNBase, aggregate.DO.name));

            return foundOne;
        }

        /// <summary>
        /// For a Private, only the target of the internal address is checked; an address that does
        /// not resolve to a DO returns false.
        /// </summary>
        public static bool IsReferencedDoOnBlackList(SclPrivate realPrivate)
        {
            AllocObject aggregate = SclObjectFinder.GetContainerReferencedByIntAdr(realPrivate, false);
            if (aggregate == null || aggregate.DO == null)
            {
                return false;
            }

            return m_DoBlackList.Contains(new DOEntry(aggregate.LNBase, aggregate.DO.name));
        }

        /// <summary>
        /// Static flag with no logic here. It keeps its value until set again, including across
        /// ClearInvalidDoCache.
        /// </summary>
        public static bool TimeserverRemoved
        {
            get { return MergeTools.s_timeserverRemoved; }
            set { MergeTools.s_timeserverRemoved = value; }
        }

        /// <summary>
        /// Returns the list object itself, so callers see later additions and can change its
        /// contents.
        /// </summary>
        public static ArrayList RemovedDAs
        {
            get { return m_removedDAs; }
        }

        /// <summary>
        /// Records a removed FCDA with one entry per application info. The text is used only when
        /// exactly one string comes back; zero or several leave it empty and trace a warning. IED
        /// name and intAddr stay empty and the flag argument is true, where the ExtRef and Private
        /// variants pass false.
        /// </summary>
        public static void AddRemovedFcdaToDATable(SclFCDA virtFCDA)
        {
            if (virtFCDA == null)
            {
                return;
            }

            StringCollection sl = VirtualScd.Instance.GetVirtGarlalinText(virtFCDA);
            string siprtectext = string.Empty;
            if (sl.Count == 1)
            {
                siprtectext = sl[0];
            }
            else
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceWarning, "Kein oder mehr als ein GarlalinText für ein Objekt gefunden", "AddRemovedFcdaToDATable");
            }

            // No application infos means nothing is recorded for this FCDA.
            ArrayList appInfos = VirtualScd.Instance.GetVirtApplicationInfos(virtFCDA);
            //Alle DAs als fehlend markieren  
            foreach (ApplicationInfo appInfo in appInfos)
            {
                // VB6 Design says: "Existiert hier schon ein Eintrag?"
                AllocDAEntry newEntry = new AllocDAEntry(
                        virtFCDA.RefLNBase,
                        virtFCDA.doName,
                        virtFCDA.daName,
                        string.Empty, // IEDName,
                        string.Empty, // intAddr,
                        appInfo.ApplicationName,
                        appInfo.ApplicationType,
                        appInfo.ApplicationSubnet,
                        siprtectext,
                        true,
                        null
                    );

                // ContainsEntryForDO compares no DA field, so a second removed DA of the same DO
                // and application adds nothing.
                if (ContainsEntryForDO(newEntry) == false)
                {
                    m_removedDAs.Add(newEntry);
                }
            }
        }

        /// <summary>
        /// Records a removed ExtRef with one entry per application info, carrying its doName,
        /// daName and intAddr, the parent IED's name (empty when there is none) and the parent LN0
        /// as the last argument. Text selection and the duplicate check work as in
        /// AddRemovedFcdaToDATable.
        /// </summary>
        public static void AddRemovedExtRefToDATable(SclExtRef virtExtRef)
        {
            if (virtExtRef == null)
            {
                return;
            }

            StringCollection sl = VirtualScd.Instance.GetVirtGarlalinText(virtExtRef);
            string siprtectext = string.Empty;
            if (sl.Count == 1)
            {
                siprtectext = sl[0];
            }
            else
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceWarning, "Kein oder mehr als ein GarlalinText für ein Objekt gefunden", "AddRemovedFcdaToDATable");
            }

            ArrayList appInfos = VirtualScd.Instance.GetVirtApplicationInfos(virtExtRef);
            string subnet = string.Empty;
            SclIED iedta = virtExtRef.get_Parent(SclClassIdNet.IED) as SclIED;
            if (iedta != null)
            {
                subnet = iedta.name;
            }

            //Alle Daten als fehlend markieren
            SclLNBase lnClassOfSource = virtExtRef.get_Parent(SclClassIdNet.LN0) as SclLNBase;

            foreach (ApplicationInfo appInfo in appInfos)
            {
                // VB6 Design says: "Existiert hier schon ein Eintrag?"
                AllocDAEntry newEntry = new AllocDAEntry(
                        virtExtRef.RefLNBase,
                        virtExtRef.doName,
                        virtExtRef.daName,
                        subnet,
                        virtExtRef.intAddr,
                        appInfo.ApplicationName,
                        appInfo.ApplicationType,
                        appInfo.ApplicationSubnet,
                        siprtectext,
                        false,
                        lnClassOfSource
                    );

                if (ContainsEntryForDO(newEntry) == false)
                {
                    m_removedDAs.Add(newEntry);
                }
            }
        }

        /// <summary>
        /// Records a removed Private at LN level. The DO and DA names are empty and the internal
        /// address is the second parsed field. The Private's parent, cast with as, fills both LN
        /// arguments and is null when the parent is not an SclLNBase.
        /// </summary>
        public static void AddRemovedPrivateToDATable(SclPrivate virtPrivate)
        {
            if (virtPrivate == null)
            {
                return;
            }

            string[] parsed = PrivateTools.Parse(virtPrivate, 2);

            StringCollection sl = VirtualScd.Instance.GetVirtGarlalinText(virtPrivate);
            string siprtectext = string.Empty;
            if (sl.Count == 1)
            {
                siprtectext = sl[0];
            }
            else
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceWarning, "Kein oder mehr als ein GarlalinText für ein Objekt gefunden", "AddRemovedFcdaToDATable");
            }

            ArrayList appInfos = VirtualScd.Instance.GetVirtApplicationInfos(virtPrivate);
            string subnet = string.Empty;
            SclIED iedta = virtPrivate.get_Parent(SclClassIdNet.IED) as SclIED;
            if (iedta != null)
            {
                subnet = iedta.name;
            }

            //Alle Daten als fehlend markieren
            foreach (ApplicationInfo appInfo in appInfos)
            {
                // VB6 Design says: "Existiert hier schon ein Eintrag?"
                AllocDAEntry newEntry = new AllocDAEntry(
                        virtPrivate.Parent as SclLNBase,
                        string.Empty,
                        string.Empty,
                        subnet,
                        parsed[1],
                        appInfo.ApplicationName,
                        appInfo.ApplicationType,
                        appInfo.ApplicationSubnet,
                        siprtectext,
                        false,
                        virtPrivate.Parent as SclLNBase
                    );

                if (ContainsEntryForDO(newEntry) == false)
                {
                    m_removedDAs.Add(newEntry);
                }
            }
        }

        /// <summary>
        /// Linear search of the removed list. An entry matches when application name, type, subnet
        /// and source flag agree. Then, for source entries, IED, access point, LD, LN and DO names
        /// must agree; for the others, the destination IED, access point, LD, LN and DO names must
        /// agree. No DA name is compared, so the list keeps at most one entry per DO, application
        /// and side.
        /// </summary>
        public static Boolean ContainsEntryForDO(AllocDAEntry newEntry)
        {
            foreach (AllocDAEntry entry in m_removedDAs)
            {
                if (newEntry.ApplicationName == entry.ApplicationName &&
                    newEntry.ApplicationType == entry.ApplicationType &&
                    newEntry.Subnet == entry.Subnet &&
                    newEntry.IsSource == entry.IsSource)
                {
                    if (newEntry.IsSource)
                    {
                        if (newEntry.IedName == entry.IedName &&
                            newEntry.ApName == entry.ApName &&
                            newEntry.LdInst == entry.LdInst &&
                            newEntry.LnName == entry.LnName &&
                            newEntry.DoName == entry.DoName)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (newEntry.DestinationIEDName == entry.DestinationIEDName &&
                            newEntry.DestinationAPName == entry.DestinationAPName &&
                            newEntry.DestinationLdInst == entry.DestinationLdInst &&
                            newEntry.DestinationLnName == entry.DestinationLnName &&
                            newEntry.DestinationDOName == entry.DestinationDOName)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #region Member variables

        /// <summary>
        /// Gates the Info messages from the checks and the Warning messages from the AddRemoved
        /// methods.
        /// </summary>
        private static EVDAVIO.TraceSwitch s_TraceSwitch = new EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_MergeTools", "All traces concerning the Merging");

        /// <summary>
        /// LN/DO entries found invalid. They are added by the checks, read by the checks and the
        /// IsReferencedDoOnBlackList overloads, and emptied only by ClearInvalidDoCache.
        /// ArrayList.Add does not look for duplicates, so repeated failures store repeated entries.
        /// </summary>
        private static ArrayList m_DoBlackList = new ArrayList();
        private static bool s_timeserverRemoved = false;
        /// <summary>
        /// Removed-data records appended by the AddRemoved methods; nothing in this class clears
        /// them.
        /// </summary>
        private static ArrayList m_removedDAs = new ArrayList();

        #endregion
    }

}
