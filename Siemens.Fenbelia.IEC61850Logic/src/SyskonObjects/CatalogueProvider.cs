using System.Collections;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.Commands;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
    /// <summary>
    /// CatalogueProvider provides catalogue data.
    /// (It is a kind of factory for catalogue items)
    /// </summary>
    public class CatalogueProvider
    {
        /// <summary>
        /// Cached CDC values of the source side of the current selection; null means no selection,
        /// and destination items are then rated FitToSelection.
        /// </summary>
        private static ArrayList sourceCdcList = null;
        /// <summary>
        /// Cached CDC values of the destination side of the current selection; null means no
        /// selection, and source items are then rated FitToSelection.
        /// </summary>
        private static ArrayList destCdcList = null;

        /// <summary>
        /// Protected constructor: every member is static, so instances are not meant to be created.
        /// </summary>
        protected CatalogueProvider()
        {
        }

        /// <summary>
        /// hint cached alloc state list so it will be invalidated later. Call this method when alloc selection is changed.
        /// </summary>
        /// <param name="allocs">list of Allocation</param>
        public static void InvalidateSelection(ArrayList allocs)
        {
            // An empty or null selection clears both caches so that the rating methods fall back
            // to FitToSelection.
            if (allocs == null || allocs.Count == 0)
            {
                sourceCdcList = null;
                destCdcList = null;
                return;
            }
            // Both lists are rebuilt together from the same allocs, so the source and destination
            // caches always describe one selection.
            sourceCdcList = AllocTools.CreateSelectionCdcList(allocs, true);
            destCdcList = AllocTools.CreateSelectionCdcList(allocs, false);
        }

        /// <summary>
        /// gets all access points of a specified application
        /// </summary>
        /// <param name="app">the specified application</param>
        /// <param name="source">true if returned access point shoud be used
        /// for sending, false if should be used for receiving</param>
        /// <returns>arraylist of SclAccessPoint</returns>
        public static ArrayList GetAccessPoints(ApplicationBase app, bool source)
        {
            // Callers always get a list, never null, and an empty list when there is no
            // application.
            ArrayList ret = new ArrayList();
            if (app == null)
            {
                return ret;
            }
            SclContainer parent = app.GetCorrespondingParentElement();
            // Under a subnetwork only GOOSE-capable IEDs are offered; under a substation, IEDs
            // from all subnetworks are offered if they can report.
            if (parent is SclSubNetwork)
            {
                SclSubNetwork subNetParent = parent as SclSubNetwork;
                foreach (SclAccessPoint ap in SubnetworkTools.GetAllAccessPoints(subNetParent))
                {
                    if (ap == null)
                    {
                        continue;
                    }
                    // Access points that are not directly owned by an IED are skipped because the
                    // capability check needs the IED.
                    SclIED ownerIed = ap.Parent as SclIED;
                    if (ownerIed == null)
                    {
                        continue;
                    }

                    if (IEDTools.IsGooseCapable(ownerIed, source))
                    {
                        ret.Add(ap);
                    }
                }
            }
            else if (parent is SclSubstation)
            {
                // A null result means no subnetworks, and the method then returns the empty list.
                SclSubNetwork[] snets = SubnetworkTools.GetAllSubnetworks();
                if (snets != null)
                {
                    foreach (SclSubNetwork subNetwork in snets)
                    {
                        foreach (SclAccessPoint ap in SubnetworkTools.GetAllAccessPoints(subNetwork))
                        {
                            if (ap == null)
                            {
                                continue;
                            }
                            SclIED ownerIed = ap.Parent as SclIED;
                            if (ownerIed == null)
                            {
                                continue;
                            }

                            if (IEDTools.IsReportCapable(ownerIed, source))
                            {
                                ret.Add(ap);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// gets direct children (LD, LN, DO) of a container object with regard to the application type
        /// </summary>
        /// <param name="app">application to be used for</param>
        /// <param name="isSource">true if allocation source is needed, otherwise destination</param>
        /// <returns></returns>
        public static ArrayList GetChilds(SclContainer parent, bool isSource, ApplicationBase app)
        {
            // Returns null, not an empty list, for missing input; callers must check for null
            // before using Count.
            if (parent == null || app == null)
            {
                return null;
            }
            // GOOSE applications can also expand destination LNs and source DOs down to DA groups;
            // other applications stop earlier.
            bool isGooseApp = app as GooseApplicationBase != null;
            ArrayList ret = new ArrayList();

            switch (parent.ClassId)
            {
                case SclClassIdNet.AccessPoint:
                    // An access point shows its logical devices when its server has any, and
                    // otherwise its LNs directly.
                    ret = GetLNsOrLDevices((SclAccessPoint)parent);
                    break;
                case SclClassIdNet.LDevice:
                    ret = GetLNsOrLN0((SclLDevice)parent);
                    break;
                case SclClassIdNet.LN:
                case SclClassIdNet.LN0:
                    if (isSource)
                    {
                        ret = GetDataObjectsAsSource((SclLNBase)parent, false);
                    }
                    else if (isGooseApp)
                    {
                        ret = GetDataObjectsAsDestination((SclLNBase)parent, false);
                    }
                    break;
                case SclClassIdNet.DO:
                case SclClassIdNet.SDO:
                    // Only a GOOSE source DO is expanded into DA groups; every other DO case
                    // returns the empty list.
                    if (isSource)
                    {
                        if (isGooseApp)     // only GOOSE source DO should be expanded about DA group
                        {
                            ret = GetDAGroupsAsSource(parent, false);
                        }
                    }
                    break;
            }
            return ret;
        }

        /// <summary>
        /// checks if parent object has direct child objects with regard to the application type
        /// </summary>
        /// <param name="parent">parent object</param>
        /// <param name="isSource">true if child object is for source</param>
        /// <param name="app">application to be used for</param>
        /// <returns>true if child object exist</returns>
        public static bool HasChilds(SclContainer parent, bool isSource, ApplicationBase app)
        {
            // Keeps the same branches as GetChilds, but checks for existence only, so tree nodes
            // can show an expander without loading all children.
            if (parent == null || app == null)
            {
                return false;
            }

            bool isGooseApp = app as GooseApplicationBase != null;
            ArrayList childs = null;
            switch (parent.ClassId)
            {
                case SclClassIdNet.AccessPoint:
                    SclAccessPoint ap = parent as SclAccessPoint;
                    // Matches GetLNsOrLDevices, which offers the LDevices first and falls back to
                    // LNs.
                    return HasLDevices(ap) || HasLNs(ap);
                case SclClassIdNet.LDevice:
                    return HasLNBases((SclLDevice)parent);
                case SclClassIdNet.LN:
                case SclClassIdNet.LN0:
                    if (isSource)
                    {
                        // Passing true stops the search after the first match, so at most one item
                        // is built.
                        childs = GetDataObjectsAsSource(parent as SclLNBase, true);
                    }
                    else if (isGooseApp)
                    {
                        childs = GetDataObjectsAsDestination(parent as SclLNBase, true);
                    }
                    return childs != null && childs.Count > 0;
                case SclClassIdNet.DO:
                case SclClassIdNet.SDO:
                    if (isSource)
                    {
                        if (isGooseApp)     // only GOOSE source DO should be expanded about DA group
                        {
                            childs = GetDAGroupsAsSource(parent, true);
                        }
                    }
                    return childs != null && childs.Count > 0;
            }
            return false;
        }



        /// <summary>
        /// gets direct subordinate logical devices or logical nodes of an access point
        /// </summary>
        /// <param name="accessPoint">given access point</param>
        /// <returns>arraylist of SclLDevice or SclLN</returns>
        private static ArrayList GetLNsOrLDevices(SclAccessPoint accessPoint)
        {
            // A null access point gives an empty list.
            ArrayList ret = new ArrayList();
            if (accessPoint == null)
            {
                return ret;
            }

            // An access point with a server that holds LDevices never lists its direct LNs, even
            // if it has some.
            if (accessPoint.Server != null && accessPoint.Server.LDeviceCount > 0)
            {
                ret.AddRange(accessPoint.Server.LDevices);
            }
            else if (accessPoint.LNCount > 0)
            {
                ret.AddRange(accessPoint.LNs);
            }

            return ret;
        }

        /// <summary>
        /// gets all subordinate logical nodes of a given logical device
        /// </summary>
        /// <param name="lDevice">given logical device</param>
        /// <returns>arraylist of sclLN(0)</returns>
        private static ArrayList GetLNsOrLN0(SclLDevice lDevice)
        {
            ArrayList ret = new ArrayList();
            if (lDevice == null)
            {
                return ret;
            };

            if (lDevice.LNCount > 0)
            {
                ret.AddRange(lDevice.LNs);
            }
            // LN0 is always put first, ahead of the other LNs. It is inserted even when the device
            // has no other LNs, so a missing LN0 would add a null entry.
            ret.Insert(0, lDevice.LN0);
            return ret;
        }

        /// <summary>
        /// gtes direct subordinate data objects of a given logical node that can be used for allocation 
        /// </summary>
        /// <param name="lnBase">given logical node</param>
        /// <returns>arraylist of source object</returns>
        private static ArrayList GetDataObjectsAsSource(SclLNBase lnBase, bool checkIfChildExist)
        {
            ArrayList ret = new ArrayList();
            // Without a referenced LNodeType there are no DOs to list.
            if (lnBase == null || lnBase.RefLNodeType == null)
            {
                return ret;
            }

            foreach (SclDO dO in lnBase.RefLNodeType.DOs)
            {
                SclValueIdNet cdc = SclLinkInfos.GetValueId(SclObjectFinder.GetCDC(dO));
                // DOs whose CDC cannot be resolved are never offered as a source.
                if (cdc == SclValueIdNet.NONE)
                {
                    continue;
                }
                // A DO qualifies if its CDC has DA groups, or if every source DA of its CDC links
                // exists on its type.
                if (SclLinkInfos.HasDAGroups(cdc) || RequiredDAsExistAsSource(cdc, dO))
                {
                    if (DirectionPermitted(dO, lnBase, true))
                    {
                        // An instantiated DOI is preferred over its type DO, so later lookups see
                        // the instance data.
                        SclDOI sclDoi = lnBase.get_DOI(dO.name);
                        if (sclDoi != null)
                        {
                            ret.Add(sclDoi);
                        }
                        else
                        {
                            ret.Add(dO);
                        }
                        // In existence-check mode, one qualifying DO is enough.
                        if (checkIfChildExist)
                        {
                            break;
                        }
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// gets direct subordinate data objects of a given logical nodes that can be used for allocation
        /// </summary>
        /// <param name="lnBase">given logical node</param>
        /// <returns>arraylist of destination object</returns>
        private static ArrayList GetDataObjectsAsDestination(SclLNBase lnBase, bool checkIfChildExist)
        {
            ArrayList ret = new ArrayList();
            if (lnBase == null || lnBase.RefLNodeType == null)
            {
                return ret;
            }

            // Destination DOs are offered only for LNs inside Siemens IEDs; for other IEDs the LN
            // itself is the target, as IsAllocatable shows.
            if (!IsLNBaseFromSiemensDevice(lnBase))
            {
                return ret;
            }

            foreach (SclDO dO in lnBase.RefLNodeType.DOs)
            {
                SclValueIdNet cdc = SclLinkInfos.GetValueId(SclObjectFinder.GetCDC(dO));
                // DoCdcMismatch returns true when the DO is NOT usable, so the negation keeps the
                // fitting DOs.
                if (!DoCdcMismatch(cdc, dO))
                {
                    if (DirectionPermitted(dO, lnBase, false))
                    {
                        // As on the source side, the DOI is returned when it exists and the type
                        // DO otherwise.
                        if (lnBase.get_DOI(dO.name) == null)
                        {
                            ret.Add(dO);
                        }
                        else
                        {
                            ret.Add(lnBase.get_DOI(dO.name));
                        }
                        if (checkIfChildExist)
                        {
                            break;
                        }
                    }
                }
            }
            return ret;
        }


        /// <summary>
        /// gets direct subordinate DA groups of a given data objects
        /// </summary>
        /// <param name="dO">given data object</param>
        /// <returns>arraylist of source DA group item</returns>
        public static ArrayList GetDAGroupsAsSource(SclContainer parent, bool checkIfChildExist)
        {
            ArrayList ret = new ArrayList();

            // The parent may be a DO, SDO or DOI; ConvertToDO gives the typed DO, or null when it
            // cannot.
            SclDO dO = SclObjectFinder.ConvertToDO(parent);
            if (dO == null)
            {
                return ret;
            }

            SclValueIdNet cdc = SclLinkInfos.GetValueId(SclObjectFinder.GetCDC(dO));
            // CDCs without DA groups give an empty list, so the DO is shown without children.
            if (!SclLinkInfos.HasDAGroups(cdc))
            {
                return ret;
            }

            // Copying into an ArrayList lets the groups be walked with a typed foreach.
            ArrayList groups = new ArrayList(SclLinkInfos.GetDAGroups(cdc));
            foreach (SclValueIdNet groupId in groups)
            {
                // A group is offered only when all its source DAs exist on this DO's type.
                if ((groupId != SclValueIdNet.NONE) && RequiredDAsExistAsSource(groupId, dO))
                {
                    // Items are group name strings, not SCL objects; IsAllocatable and
                    // GetName(string) rely on this.
                    ret.Add(SclLinkInfos.GetValue(groupId));
                    if (checkIfChildExist)
                    {
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// checks if a DO source object of a LN source object has links to any DA or sup DA 
        /// that are target of any other alloc object
        /// </summary>
        /// <param name="lnBase"></param>
        /// <param name="Do"></param>
        /// <returns></returns>
        private static bool IsSourceDoAllocated(SclLNBase lnBase, SclDO Do)
        {
            // Always false; no source DO is reported as allocated.
            return false;
        }

        /// <summary>
        /// checks if a DO destination object of a LN destination object has any 
        /// allocation, that has references on it.
        /// </summary>
        /// <param name="lnBase"></param>
        /// <param name="Do"></param>
        /// <returns></returns>
        private static bool IsDestinationDoAllocated(SclLNBase lnBase, SclDO Do)
        {
            // With a null LN or DO the destination is treated as not allocated.
            if (lnBase == null || Do == null)
            {
                return false;
            }
            // The search covers every LN under the same access point, because any of them may hold
            // a reference to this DO.
            SclAccessPoint ap = lnBase.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
            // The path is compared as a string with the paths built from ExtRefs and Privates, so
            // all of them must use the same TextHelper format.
            string destDoPath = TextHelper.CreateObjectPath(lnBase, Do);
            if (ap.Server != null)
            {
                foreach (SclLDevice lDev in ap.Server.LDevices)
                {
                    foreach (SclLNBase tgtLnBase in lDev.LNBases)
                    {
                        if (IsAllocatedAsDest(tgtLnBase, destDoPath))
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                // An access point without a server holds its LNs directly.
                foreach (SclLN tgtLn in ap.LNs)
                {
                    if (IsAllocatedAsDest(tgtLn, destDoPath))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if a targetLnBase has any alloc object that has destDoPath
        /// </summary>
        /// <param name="targetLnBase">potential target ln</param>
        /// <param name="destDoPath">path of targeted DO</param>
        /// <returns>true if yes</returns>
        private static bool IsAllocatedAsDest(SclLNBase targetLnBase, string destDoPath)
        {
            if (targetLnBase.Inputs != null)
            {
                // An ExtRef with an empty intAddr is not counted as a reference to the DO.
                foreach (SclExtRef extRef in targetLnBase.Inputs.ExtRefs)
                {
                    if (extRef != null)                     // since SCL-v08 the SclExtRef objects may by null
                    {
                        if ((extRef.intAddr != string.Empty) && (destDoPath == TextHelper.CreateObjectPath(extRef)))
                        {
                            return true;
                        }
                    }
                }
            }

            foreach (SclPrivate prv in targetLnBase.Privates)
            {
                // Allocations may also be stored as a Private of this type and not as an ExtRef,
                // so both forms are checked.
                if (prv != null && prv.type == "Siemens-Application-IntAdr")
                {   // potential alloc from application type r6000
                    if (destDoPath == TextHelper.CreateObjectPath(prv))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// checks if a data object exist that will be changed during linking process.
        /// in reverse, the sources of founded objects must contain all DA that should be
        /// included into the cloned DO.
        /// </summary>
        /// <param name="objectValId">CDC or DA Group</param>
        /// <returns>existing of linked objects</returns>
        private static bool RequiredDAsExistAsSource(SclValueIdNet objectValId, SclDO sourceDo)
        {
            // UPDATE: Linking from GOOSE source is limited on CDC target.
            //         All source DAs must exist on source DO.
            SclDALinkNet[] daLinks = SclLinkInfos.GetDALinks(objectValId);
            // A CDC or group without DA links can never be a source.
            if (daLinks.Length == 0)
            {
                return false;
            }

            AllocObject result = null;
            foreach (SclDALinkNet daLink in daLinks)
            {
                string daName = SclLinkInfos.GetValue(daLink.SourceDA);
                // One missing source DA rules out the whole CDC or group; result is only an output
                // and is not used here.
                if (!SclObjectFinder.AllocObjectExists(sourceDo.RefDOType, daName, ref result))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// checks if a data object exist that will be changed during linking process.
        /// in reverse, the destinations of founded objects must contain all DA that should be
        /// included into the cloned DO.
        /// </summary>
        /// <param name="objectValId">CDC or DA Group</param>
        /// <returns>existing of linked objects</returns>
        private static bool RequiredDAsExistAsDestination(SclValueIdNet objectValId, SclDO destDo)
        {
            // UPDATE: Linking from GOOSE source is limited on CDC target.
            //         All target FCDAs must exist on destination DO.
            SclFCDANet[] maxFcdaList = SclLinkInfos.GetMaxTargetFCDA(objectValId);
            // Without target FCDAs the DO cannot be a destination.
            if (maxFcdaList.Length == 0)
            {
                return false;
            }

            AllocObject result = null;
            foreach (SclFCDANet fcda in maxFcdaList)
            {
                // Every target DA must exist on the destination DO type, or the DO is rejected.
                if (!SclObjectFinder.AllocObjectExists(destDo.RefDOType, SclLinkInfos.GetValue(fcda.DA), ref result))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// determines if current process of data object creation is allowed in case of
        /// restriction on transmission direction.
        /// This restriction is described by the Siemens-Private at 
        /// DNA::SCL::IED::AccessPoint::LN::DO.
        /// Query at level 3.
        /// </summary>
        /// <param name="DO">source or destination type of DO</param>
        /// <param name="lnBase">source or destination type of <seealso cref="SclLNBase"/></param>
        /// <param name="dirTx">the state of query i.e. transmission or receiving direction</param>
        /// <returns>true if direction is acceped</returns>
        private static bool DirectionPermitted(SclDO DO, SclLNBase lnBase, bool dirTx)
        {
            SclDOI doi = lnBase.get_DOI(DO.name);
            // Only DOs of the CDC_SBOSUB class carry a direction restriction; all others are
            // allowed in both directions.
            bool checkTx = SclObjectFinder.GetCDC(DO) == SclLinkInfos.GetValue(SclValueIdNet.SBOSUB);   // object blocked for writing
            if (!checkTx)
                return true;
            // Without a DOI there is no direction Private, so a restricted DO defaults to transmit
            // only.
            if (doi == null)
                return dirTx;

            // The first "Siemens-Dir" Private decides: its content must be "Tx" for sending or
            // "Rx" for receiving.
            foreach (SclPrivate prvt in doi.Privates)
            {
                if (prvt.type != "Siemens-Dir")
                {
                    continue;
                }
                string currentDir = string.Empty;
                if (dirTx)
                {
                    currentDir = "Tx";
                }
                else
                {
                    currentDir = "Rx";
                }
                return (prvt.Content == currentDir);
            }
            // A DOI without a direction Private also defaults to transmit only.
            return dirTx;
        }


        /// <summary>
        /// is used by GetAllocationState for determining the current alloc state of a catalogue item
        /// </summary>
        public enum AllocState
        {
            /// <summary>no alloc state available</summary>
            NoAllocObject,
            /// <summary>alloc state with default color</summary>
            FitToSelection,
            /// <summary>alloc state shows possibility of an alloc</summary>
            Available,
            /// <summary>alloc state shows impossibility of an alloc</summary>
            Unavailable
        }


        /// <summary>
        /// determines that an sclObject can be used as source or destination for an allocation
        /// </summary>
        /// <param name="catalogueObject">specified sclobject</param>
        /// <param name="checkAsSource">boolean to use object as source</param>
        /// <returns>true if is is available</returns>
        public static bool IsAllocatable(object catalogueObject, bool checkAsSource, ApplicationBase app)
        {
            // Non-SCL catalogue items are DA group names as strings; these can only be sources and
            // must not be empty.
            SclContainer sclObject = catalogueObject as SclContainer;
            if (sclObject == null)
            {
                if (catalogueObject is string)
                {   // only for linking
                    if (!checkAsSource)
                    {
                        return false;
                    }
                    return ((catalogueObject as string) != string.Empty);
                }
                else
                {
                    return false;
                }
            }
            bool isGooseApp = app as GooseApplicationBase != null;
            switch (sclObject.ClassId)
            {
                case SclClassIdNet.LN:
                case SclClassIdNet.LN0:
                    if (checkAsSource)
                    {
                        // LNs are never sources on their own; source data is taken from the DO or
                        // DOI.
                        return (false); // for source side all required info is
                        // contained within DO and DOI
                    }
                    else
                    {   // on destination side all further interest into SclLNBase object concerns
                        // allocation via int adr 
                        if (isGooseApp)
                        {
                            // For GOOSE, an LN is a destination only in a non-Siemens IED, where
                            // the target is addressed per LN; Siemens IEDs use their DOs instead.
                            SclIED parentIed = sclObject.get_Parent(SclClassIdNet.IED) as SclIED;
                            if (parentIed == null)
                            {
                                return false;
                            }
                            // return true if domain is not siemens
                            return !IEDTools.IsSiemensDevice(parentIed);
                        }
                        return true;
                    }
                case SclClassIdNet.DO:
                case SclClassIdNet.SDO:
                    if (checkAsSource)
                    {
                        // DA group allocs are permitted only in explizit case i.e. within using LNCb GOOSE
                        if (isGooseApp)
                        {
                            SclDO scldo = SclObjectFinder.ConvertToDO(sclObject);
                            if (scldo == null)
                            {
                                return false;
                            }
                            SclValueIdNet txCdcVal = SclLinkInfos.GetValueId(SclObjectFinder.GetCDC(scldo));
                            return !SclLinkInfos.HasDAGroups(txCdcVal);
                        }
                        return true;
                    }
                    else
                    {   // on destination side all DO and DOI are supportable via int adr
                        return true;
                    }
            }
            // Access points, LDevices and any other classes are never allocatable.
            return (false);
        }


        /// <summary>
        /// gets the name of a given AccessPoint with regard to IEC 61850 requirements 
        /// </summary>
        /// <param name="ap">given AccessPoint</param>
        /// <returns>name of AccessPoint from SubstationAutomationConfigurationDescription (SSD)</returns>
        public static string GetName(SclAccessPoint ap)
        {
            return AccessPointTools.GetNormText(ap);
        }


        /// <summary>
        /// gets the name of a given LDevice with regard to IEC 61850 requirements
        /// </summary>
        /// <param name="lDev">given LDevice</param>
        /// <returns>name of LDevice from IED Capability Description (ICD)</returns>
        public static string GetName(SclLDevice lDev)
        {
            // A null device gives an empty name rather than null; the other name and text getters
            // follow the same rule.
            if (lDev != null)
            {
                return lDev.inst;
            }
            return string.Empty;
        }


        /// <summary>
        /// gets the name of a given LNBase with regard to IEC 61850 requirements
        /// </summary>
        /// <param name="lnBase">given LNBase</param>
        /// <returns>name of LNBase from IED Capability Description (ICD)</returns>
        public static string GetName(SclLNBase lnBase)
        {
            if (lnBase != null)
            {
                return lnBase.Id;
            }
            return string.Empty;
        }


        /// <summary>
        /// gets the name of a given DO with regard to IEC 61850 requirements
        /// </summary>
        /// <param name="Do">given DO</param>
        /// <returns>name of DO from IED Capability Description (ICD)</returns>
        public static string GetName(SclDO Do)
        {
            return Do != null ? Do.name : string.Empty;
        }


        /// <summary>
        /// gets the name of a given DOI with regard to IEC 61850 requirements
        /// </summary>
        /// <param name="doi">given DOI</param>
        /// <returns>name of DOI from IED Capability Description (ICD)</returns>
        public static string GetName(SclDOI doi)
        {
            return doi != null ? doi.name : string.Empty;
        }


        /// <summary>
        /// gets a unifed name of da group with regard to GARLALIN requirements.
        /// </summary>
        /// <param name="daGroupName">selected da group name</param>
        /// <returns>name of DAGroup</returns>
        public static string GetName(string daGroupName)
        {
            return TextHelper.GetGuiDaGroupName(daGroupName);
        }


        /// <summary>
        /// gets the description of given SclIED if this IED is associated with a GARLALIN device.
        /// </summary>
        /// <param name="ied">SclIED to get desc from (e.g. via Siemens-Description)</param>
        /// <returns>string with description</returns>
        public static string GetText(SclIED ied)
        {
            // Only Siemens IEDs give their desc; for other IEDs the text is empty.
            if (IEDTools.IsSiemensDevice(ied))
            {
                return ied.desc;
            }
            return string.Empty;
        }


        /// <summary>
        /// gets the text of a given AccessPoint with regard to GARLALIN requirements
        /// </summary>
        /// <param name="ap">given AccessPoint</param>
        /// <returns>text of AccessPoint from IED Capability Description (ICD)</returns>
        public static string GetText(SclAccessPoint ap)
        {
            return AccessPointTools.GetGarlalinText(ap);
        }


        /// <summary>
        /// gets the text of a given LDevice with regard to GARLALIN requirements
        /// </summary>
        /// <param name="lDev">given LDevice</param>
        /// <returns>text of LDevice from IED Capability Description (ICD)</returns>
        public static string GetText(SclLDevice lDev)
        {
            if (IsGarlalinObject(lDev))
            {
                return lDev.desc;
            }
            return string.Empty;
        }


        /// <summary>
        /// gets the text of a given LNBase with regard to GARLALIN requirements
        /// </summary>
        /// <param name="lnBase">given LNBase</param>
        /// <returns>text of LNBase from IED Capability Description (ICD)</returns>
        public static string GetText(SclLNBase lnBase)
        {
            if (IsGarlalinObject(lnBase))
            {
                return lnBase.desc;
            }
            return string.Empty;
        }


        /// <summary>
        /// gets the text of a given DO with regard to GARLALIN requirements
        /// </summary>
        /// <param name="Do">given DO</param>
        /// <returns>text of DO from IED Capability Description (ICD)</returns>
        public static string GetText(SclDO Do)
        {
            if (IsGarlalinObject(Do))
            {
                return Do.desc;
            }
            return string.Empty;
        }


        /// <summary>
        /// gets the text of a given DOI with regard to GARLALIN requirements
        /// </summary>
        /// <param name="doi">given DOI</param>
        /// <returns>text of DOI from IED Capability Description (ICD)</returns>
        public static string GetText(SclDOI doi)
        {
            if (IsGarlalinObject(doi))
            {
                return doi.desc;
            }
            return string.Empty;
        }


        /// <summary>
        /// gets the text of a given DAGroup with regard to GARLALIN requirements
        /// </summary>
        /// <param name="daGroupName">selected da group name</param>
        /// <param name="lnBase">selected SclLNBase</param>
        /// <returns>text of DA Group</returns>
        public static string GetText(string daGroupName, SclLNBase lnBase)
        {
            // DA group texts exist only for GARLALIN LNs and non-empty group names.
            if (!IsGarlalinObject(lnBase) || daGroupName == null || daGroupName == string.Empty)
            {
                return string.Empty;
            }
            return TextHelper.GetGarlalinTextForDaGroup(daGroupName, lnBase);
        }


        /// <summary>
        /// determines if a SclContainer object is a GARLALIN specific object or not, 
        /// i.e. determines the applyness of Siemens-Descriptions
        /// </summary>
        /// <param name="container">sclObject to check</param>
        /// <returns>true if the specified object is a GARLALIN ied object or 
        /// its descendant</returns>
        private static bool IsGarlalinObject(SclContainer container)
        {
            if (container == null)
            {
                return false;
            }

            // An object with no IED ancestor makes the cast give null, and IsSiemensDevice decides
            // that case.
            return IEDTools.IsSiemensDevice(container.get_Parent(SclClassIdNet.IED) as SclIED);
        }


        /// <summary>
        /// checks if SclLNBase comes from a Siemens device
        /// </summary>
        /// <param name="lnbase">object to be checked</param>
        /// <returns>true if comes from siemens device</returns>
        private static bool IsLNBaseFromSiemensDevice(SclLNBase lnbase)
        {
            if (lnbase == null)
            {
                return false;
            }
            SclIED parentIed = lnbase.get_Parent(SclClassIdNet.IED) as SclIED;
            if (parentIed == null)
            {
                return false;
            }
            return IEDTools.IsSiemensDevice(parentIed); // return true if domain is siemens
        }


        /// <summary>
        /// determines from the APPlication specification the capability
        /// of an AccessPoint to hold a LDevice
        /// </summary>
        /// <param name="ap">AccessPoint to check</param>
        /// <returns>specification of the AccessPoint in the Compatibility 
        /// Check to contain LDevices</returns>
        private static bool HasLDevices(SclAccessPoint ap)
        {
            // Server is checked before LDeviceCount to avoid a null dereference.
            return ap != null && ap.Server != null && ap.Server.LDeviceCount > 0;
        }


        /// <summary>
        /// determines from the APPlication specification the capability
        /// of an AccessPoint to hold LN
        /// </summary>
        /// <param name="ap">AccessPoint to check</param>
        /// <returns>specification of the AccessPoint in the Compatibility 
        /// Check to contain LNs</returns>
        private static bool HasLNs(SclAccessPoint ap)
        {
            return ap != null && ap.LNCount > 0;
        }


        /// <summary>
        /// returns the information if the specified LDevice contains any LN
        /// </summary>
        /// <param name="lDev">LDevice to check</param>
        /// <returns>Count of LNs in LDevice greater than zero</returns>
        private static bool HasLNBases(SclLDevice lDev)
        {
            return lDev != null && lDev.LNBaseCount > 0;
        }


        /// <summary>chek if there are potential alloc problems considering overlapping DO types</summary>
        /// <param name="currentDoCdc">CDC value of destination DO</param>
        /// <param name="scldo">given destination DO</param>
        /// <returns>true if there overlapping does not exist</returns>
        private static bool DoCdcMismatch(SclValueIdNet currentDoCdc, SclDO scldo)
        {
            // checks if CDC includes interpolateable DA. SclCDCRepository does not support interpolation of src DA into dest DA.
            // if did, each CDC value that contains same named SclDA loses its sense for possible linking
            if (currentDoCdc == SclValueIdNet.NONE)
            {
                // A destination with an unresolved CDC is treated as a mismatch.
                return true;
            }
            // checks if the destination do is a possible target of any other source CDC with DA group does.
            // DA group does are not supported.
            if (SclLinkInfos.HasDAGroups(currentDoCdc))
            {
                // A destination CDC that has DA groups is always a mismatch.
                return true;
            }
            // checks if transferred DAs fit with present DOs. Its an overrefinement
            // because the target DOs are already been copied, so that the alloc becomes
            // fit to the source type because all source Das already exist within the copy.
            if (!RequiredDAsExistAsDestination(currentDoCdc, scldo))
            {
                // Otherwise it is a mismatch when any maximum target DA is missing on the DO type.
                return true;
            }
            return false;
        }



        /// <summary>
        /// gets the current alloc State as enum type with regard to the given allocObject and 
        /// the enclosing SclLNBase like LN or LN0.
        /// </summary>
        /// <param name="allocObject">the current alloc object - a LN, a LN0, a DO or DOI object</param>
        /// <param name="parentLnBase">enclosing parent LNBase the object is current part of</param>
        /// <returns>alloc state </returns>
        public static AllocState GetAllocState(object allocObject, SclLNBase parentLnBase, 
                                               bool source, Allocation alloc, bool dragDrop)
        {
            // check on unallocatable objects
            if (allocObject == null || parentLnBase == null)
            {
                // Without an object or its LN there is no state to show.
                return AllocState.NoAllocObject;
            }

            // in case of drag/drop operation generate the cdc list since the allocation was cancelled
            ArrayList overrideList = null;
            // During drag and drop the cache may not match, so a temporary list is built from the
            // dragged alloc. Its side is flipped with !source: a source item is compared with
            // destination CDCs, and a destination item with source CDCs.
            if (dragDrop)
            {
                ArrayList allocList = new ArrayList();
                // A null alloc is replaced by Allocation.None so that the list always has one
                // entry.
                allocList.Add(alloc != null ? alloc : Allocation.None);
                overrideList = AllocTools.CreateSelectionCdcList(allocList, !source);
            }
            if (source)
            {   // check if single object is allocatable
                return GetAllocStateForSourceObject(allocObject, overrideList);
            }
            return GetAllocStateForDestinationObject(allocObject, parentLnBase, overrideList);
        }

        public static AllocState GetAllocStateForSourceObject(object sourceObject, ArrayList cdcOverrideList)
        {
            // An override list wins over the cached selection.
            ArrayList destCdcs = (cdcOverrideList == null) ? destCdcList : cdcOverrideList;
            if (destCdcs == null || destCdcs.Count == 0)
            {   // no alloctool active
                return AllocState.FitToSelection;
            }

            string currentCDC;
            // A DOI is rated by the CDC of its type DO; a string item is taken as the CDC name
            // itself.
            if (sourceObject is SclDOI)
            {
                currentCDC = SclObjectFinder.GetCDC((sourceObject as SclDOI).DO);
            }
            else if (sourceObject is SclDO)
            {
                currentCDC = SclObjectFinder.GetCDC((sourceObject as SclDO));
            }
            else if (sourceObject is string)
            {
                currentCDC = (sourceObject as string);
            }
            else
            {
                return AllocState.NoAllocObject;
            }

            SclValueIdNet srcCdcVal = SclLinkInfos.GetValueId(currentCDC);
            // CDCs with DA groups are not rated and show no state.
            if (SclLinkInfos.HasDAGroups(srcCdcVal))
            {   // alloc of DA groups not supported
                return AllocState.NoAllocObject;
            }
            // get top instanciated CDC withing acrossing clos
            SclValueIdNet iniTgtCdcVal = SclLinkInfos.GetTargetCDC(srcCdcVal);

            // One differing destination CDC is enough to mark the item Available; for example, a
            // selection of {SPS, DPS} against a target of SPS gives Available because of DPS. Only
            // when all entries match is it FitToSelection.
            foreach (SclValueIdNet iniDstCdcVal in destCdcs)
            {
                if (iniDstCdcVal != iniTgtCdcVal)
                {
                    return AllocState.Available;
                }
            }
            return AllocState.FitToSelection;
        }

        public static AllocState GetAllocStateForDestinationObject(object destObject, 
                                                                   SclLNBase destLn, 
                                                                   ArrayList cdcOverrideList)
        {
            // LNs are always shown in the neutral state on the destination side.
            if (destObject is SclLNBase)
            {
                return AllocState.FitToSelection;
            }

            ArrayList sourceCdcs = (cdcOverrideList == null) ? sourceCdcList : cdcOverrideList;

            SclDO destDo = null;
            if (destObject is SclDO)
            {
                destDo = (SclDO)destObject;
            }
            else if (destObject is SclDOI)
            {
                destDo = (destObject as SclDOI).DO;
            }
            else
            {
                return AllocState.NoAllocObject;
            }

            // An already referenced destination DO is Unavailable, and this takes priority over
            // the selection check.
            if (destLn == null || IsDestinationDoAllocated(destLn, destDo))
            {
                return AllocState.Unavailable;      // impossible dest - no alloc possible
            }
            else if (sourceCdcs == null || sourceCdcs.Count == 0)
            {
                return AllocState.FitToSelection;   // nothing sourceside selected - no alloc tool state
            }

            SclValueIdNet destCdcVal = SclLinkInfos.GetValueId(SclObjectFinder.GetCDC(destDo));
            // Each source CDC is mapped to its target CDC and compared with the destination DO's
            // CDC; the first difference gives Available.
            foreach (SclValueIdNet srcCdcVal in sourceCdcs)
            {   // Goose logic ensures, that a DO alloc will be stored at data object level.
                // Therefor source CDC is restiricted to data object level only, no more to DA level.
                if (SclLinkInfos.GetTargetCDC(srcCdcVal) != destCdcVal)
                {
                    return AllocState.Available;
                }
            }
            return AllocState.FitToSelection;
        }


        /// <summary>
        /// queries the alloc state of multiple<see cref="StAllocation">StAllocations</see> stored in an
        /// <see cref="ArrayList"/>
        /// </summary>
        /// <param name="allocList">single <see cref="StAllocation"/> or alternatively an 
        /// <see cref="ArrayList"/> filled with multiple <see cref="StAllocation">StAllocations</see>.</param>
        /// <param name="src">alloc side to query</param>
        /// <returns>alloc state from catalogue itemes pov</returns>
        public static AllocState GetAllocState(ArrayList allocList, Allocation alloc, bool checkSourceOfList)
        {
            // alloc is dereferenced without a null check, so callers must pass an instance.
            if (!alloc.HasSource && !alloc.HasDestination && HasSourceXorDest(allocList, checkSourceOfList))
            {   // no icd selected and alloc without source XOR destination
                return AllocState.Available;
            }

            // AOCP-20803
            if (checkSourceOfList && allocList.Count > 1 && HasDifferentSourceObjects(allocList))
            {   // different icd doi selected, no alloc tool state
                return AllocState.Available;
            }

            ArrayList selectionCdcList = AllocTools.CreateSelectionCdcList(allocList, checkSourceOfList);
            return GetAllocStateFromCDCList(selectionCdcList, alloc, checkSourceOfList);
        }

        private static bool HasDifferentSourceObjects(ArrayList allocList)
        {
            // A non-Allocation entry counts as different. The list must not be empty here; the
            // caller checks Count > 1 first.
            Allocation firstAlloc = allocList[0] as Allocation;
            if (firstAlloc == null)
            {
                return true;
            }
            string firstSource = firstAlloc.SourceName;
            for (int i = 1; i < allocList.Count; i++)
            {
                Allocation allocation = allocList[i] as Allocation;
                if (allocation == null || firstSource != allocation.SourceName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Checks if alloc list consists of allocs with source or destination</summary>
        /// <param name="allocList">alloc list with allocs to be checked</param>
        /// <param name="checkSourceOfList">true if only objects with destination should be considered</param>
        /// <returns>true - if all elements of allocList are not completed</returns>
        private static bool HasSourceXorDest(ArrayList allocList, bool checkSourceOfList)
        {
            // An empty or null list is not a half-complete selection.
            if (allocList == null || allocList.Count == 0)
            {
                return false;
            }
            // True only when every alloc has just the side being asked for; one mixed or complete
            // alloc gives false.
            foreach (Allocation alloc in allocList)
            {
                if (checkSourceOfList && !alloc.HasSourceOnly)
                {
                    return false;
                }
                if (!checkSourceOfList && !alloc.HasDestinationOnly)
                {
                    return false;
                }
            }
            return true;
        }

        public static AllocState GetAllocStateByIniSets(ArrayList initializerSets, Allocation alloc, bool CheckSourceOfList)
        {
            if (initializerSets == null || initializerSets.Count == 0)
            {
                return AllocState.FitToSelection;  // no alloc tool state
            }

            ArrayList processedCdcs = new ArrayList();
            foreach (CreateAllocationSources.InitializerSet set in initializerSets)
            {
                // The check collects the opposite side: a source check gathers destination CDCs,
                // and a destination check gathers source CDCs.
                if (CheckSourceOfList)
                {
                    if (set.ExistingAllocationData != null && set.ExistingAllocationData.destination != null)
                    {
                        processedCdcs.Add(set.ExistingAllocationData.destination.CDC);
                    }
                }
                else
                {
                    if (set.ExistingAllocationData != null && set.ExistingAllocationData.source != null)
                    {
                        processedCdcs.Add(set.ExistingAllocationData.source.CDC);
                    }
                }
            }
            return GetAllocStateFromCDCList(processedCdcs, alloc, CheckSourceOfList);
        }

        /// <summary>query the alloc state of on <see cref="StAllocation"/></summary>
        /// <param name="alloc"><see cref="StAllocation"/> to be queried</param>
        /// <param name="CheckSourceOfList">true to check for source</param>
        /// <returns>alloc state from catalogue item with regard to the selected alloc item</returns>
        private static AllocState GetAllocStateFromCDCList(ArrayList compareCdcList, Allocation alloc, bool checkSourceOfList)
        {
            // An empty list means nothing can be compared, so the neutral state is shown.
            if (compareCdcList.Count == 0)
            {
                return AllocState.FitToSelection;  // no alloc tool state
            }

            // Available, if source side was chosen with more than a single item.
            if (checkSourceOfList && compareCdcList.Count > 1)
            {
                return AllocState.Available;
            }

            // no restrictions if selection does not exist.
            SclValueIdNet alcObjCdc = checkSourceOfList ? alloc.DestinationCdcVal : alloc.SourceCdcVal;
            if (alcObjCdc == SclValueIdNet.NONE)
            {
                return AllocState.FitToSelection;
            }

            // query the initial cdc dig up. the state algorithm is the same, the list is the 
            // only difference because of the direction of link dig up.
            if (checkSourceOfList)
            {   // src side checked

                foreach (SclValueIdNet iniSrcCdcVal in compareCdcList)
                {
                    // Goose logic ensures, that a DO alloc will be stored at data object level.
                    // Therefor source CDC is restiricted to data object level only, no more to DA level.
                    if (SclLinkInfos.GetTargetCDC(iniSrcCdcVal) != alcObjCdc)
                    {
                        return AllocState.Available;
                    }
                }
            }
            else
            {   // processing on dest side
                // On the destination side, the alloc's source CDC is mapped to its target once,
                // and each listed destination CDC is compared against that value.
                SclValueIdNet initialTargetCDC = SclLinkInfos.GetTargetCDC(alcObjCdc);
                foreach (SclValueIdNet iniDstCdcVal in compareCdcList)
                {
                    if (iniDstCdcVal != initialTargetCDC)
                    {
                        return AllocState.Available;
                    }
                }
            }
            return AllocState.FitToSelection;
        }
    }
}
