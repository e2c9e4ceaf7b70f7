namespace Siemens.Fenbelia.IEC61850Logic.SclCheck {
    #region using

    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Siemens.Fenbelia.IEC61850Logic.Commands;
    using Siemens.Fenbelia.IEC61850Logic.Control;
    using Siemens.Fenbelia.IEC61850Logic.Helpers;
    using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
    using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
    using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
    using Siemens.Fenbelia.IEC61850Msg;
    using Siemens.Fenbelia.IEC61850SharedReporterPage;
    using Siemens.Garlalin.SclNET;
    using Siemens.EVDAVIO;

    #endregion // using

    #region class MulticastCheck

    /// <summary>
    /// Ensures IEC61850-uniqueness of multicast addresses in subnetworks.
    /// </summary>
    public class MulticastCheck: ICheckScl {
        #region constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MulticastCheck() {}

        #endregion // constructor

        #region ICheckScl member

        /// <summary>
        /// Initializes the multicast address check object by copying all GSE-addresses.
        /// </summary>
        /// <returns>True, if operation was successful, else false.</returns>
        public bool Initialize() {
            if ((SclObjectFinder.ScdScl == null)
                || (SclObjectFinder.ScdScl.Communication == null)
                || (SclObjectFinder.ScdScl.Communication.SubNetworks == null)) {
                return false;
            }
            return this.Initialize(SclObjectFinder.ScdScl.Communication.SubNetworks);
        }

        /// <summary>
        /// Initializes the multicast address check object by copying all GSE-addresses
        /// of the given subnetwork.
        /// </summary>
        /// <param name="subnet">
        /// A subnetwork with all its gses whose addresses will be handled.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        public bool Initialize(SclSubNetwork subnet) {
            if (subnet == null) {
                return false;
            }
            return AddSubnetToName2SubnetTable(subnet);
        }

        /// <summary>
        /// Initializes the multicast address check object by copying all GSE-addresses
        /// of the given subnetworks.
        /// </summary>
        /// <param name="subnets">
        /// A list of subnetworks with all its gses whose addresses will be handled.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        public bool Initialize(SclSubNetwork[] subnets) {
            // Stops at the first subnetwork that cannot be added; those added before it stay
            // registered.
            foreach (SclSubNetwork subnet in subnets) {
                if (this.Initialize(subnet) == false) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Initializes the multicast address check object by copying all GSE-addresses
        /// of subnetworks of the given files.
        /// </summary>
        /// <param name="files">
        /// A list of files with subnetworks burried inside the scl hierarchy 
        /// with all its gses whose addresses will be handled.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        public bool Initialize(SclFile[] files) {
            foreach (SclFile file in files) {
                ArrayList subnetworks = GetAllSubnetworks(file);
                // A file without an SCL child or communication section yields an empty array,
                // which counts as success.
                if (this.Initialize(subnetworks.ToArray(typeof(SclSubNetwork)) as SclSubNetwork[]) == false) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the multicast address uniqueness of all gses of the whole station.
        /// </summary>
        /// <returns>True, of operation was successful, else false.</returns>
        public bool Check() {
            // Tables are rebuilt on every call, so a repeated Check never counts the same GSE
            // twice; the subnet name lists from Initialize are kept and reused.
            this.m_subnetNames2multicastTables.Clear();
            bool result = AreAllMulticastAddrUnique();
            // Reporting starts after the whole check, so found problems are pushed to the reporter
            // in one section; with no problems no section is opened.
            this.BeginReporting();
            return result;
        }

        /// <summary>
        /// Flag if this check can in principle repair the check error(s).
        /// </summary>
        public bool CanRepair {
            get { return true; }
        }

        /// <summary>
        /// Repairs the found mulitcast address problems.
        /// </summary>
        /// <returns>True, of operation was successful, else false.</returns>
        public bool Repair() {
            bool result = this.RepairMulticastAddresses();
            return result;
        }

        /// <summary>
        /// Has to be called after Repair, if stateful actions has to follow.
        /// </summary>
        public void FinishUp() {
            this.EndReporting();
        }

        /// <summary>
        /// Question if the errors should be repaired. 
        /// The text will be given by the ressource. 
        /// Has to be in accordance with this check.
        /// </summary>
        /// <value>
        /// The resource key of the message.
        /// </value>
        public string RepairQuestionRessourceKey {
            get { return "MulticastCheck.MulticastAddrNotUnique"; }
        }

        /// <summary>
        /// The sort of messagebox-icon that should be shown for the <code>RepairQuestionRessourceKey</code>.
        /// </summary>
        /// <value>
        /// The messagebox-icon that is appropiate for this error message.
        /// </value>
        public System.Windows.Forms.MessageBoxIcon RepairQuestionMessageBoxIcon {
            get { return System.Windows.Forms.MessageBoxIcon.Warning; }
        }

        /// <summary>
        /// The sort of messagebox-buttons that should be shown for the <code>RepairQuestionRessourceKey</code>.
        /// </summary>
        /// <value>
        /// The messagebox-buttons that is appropiate for this error message.
        /// </value>
        public System.Windows.Forms.MessageBoxButtons RepairQuestionMessageBoxButtons {
            get { return System.Windows.Forms.MessageBoxButtons.YesNo; }
        }

        #endregion // ICheckScl member

        #region privates

        /// <summary>
        /// Checks, if the multicast addresses of all managed subnetworks are unique.
        /// </summary>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool AreAllMulticastAddrUnique() {
            bool result = true;
            // Subnetworks are grouped by name, so same-named subnetworks from several files are
            // checked as one address space.
            foreach (string subnetname in this.m_subnetNames2SubnetsLists.Keys) {
                ArrayList subnets = this.m_subnetNames2SubnetsLists[subnetname] as ArrayList;
                if (this.AreAllMulticastAddrUnique(subnets.ToArray(typeof(SclSubNetwork)) as SclSubNetwork[]) == false) {
                    string addMessage = MessageTable.GetText("SclExpert.MulticastSubnet");
                    m_foundProblems.Add(new MessageIconCombo(addMessage + " '" + subnetname + "'", FenbeliaMessageType.Error, true));
                    result = false;
                    // Detail messages are rebuilt from all tables gathered so far, so a duplicate
                    // address found in an earlier subnet name is listed again after a later
                    // failing name.
                    CreateCheckResultMessages();
                }
            }
            return result;
        }

        /// <summary>
        /// Checks, if the multicast addresses of all gses within the given list of subnetworks are unique.
        /// </summary>
        /// <param name="subnets">
        /// List of subnetworks.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool AreAllMulticastAddrUnique(SclSubNetwork[] subnets) {
            // prepare
            foreach (SclSubNetwork subnet in subnets) {
                // A fresh table per subnetwork; its GSE lists are then merged into the shared
                // table for the subnet name, so an address used once in each of two same-named
                // subnetworks becomes a duplicate.
                Hashtable addr2gseList = new Hashtable();
                MulticastAddrTools.FindExistingMacAddresses(subnet, ref addr2gseList);

                if (this.m_subnetNames2multicastTables.ContainsKey(subnet.name) == false) {
                    // new name -> create new hash
                    Hashtable multicastAddrTable = new Hashtable();
                    this.m_subnetNames2multicastTables.Add(subnet.name, multicastAddrTable);
                }
                // add found multicast addresses to corresponding multicast address list in subnet name list 
                Hashtable multicastAddr2GseLists = this.m_subnetNames2multicastTables[subnet.name] as Hashtable;
                foreach (string addr in addr2gseList.Keys) {
                    if (multicastAddr2GseLists.ContainsKey(addr) == false) {
                        ArrayList gseList = new ArrayList();
                        multicastAddr2GseLists.Add(addr, gseList);
                    }
                    ArrayList multicastGses = multicastAddr2GseLists[addr] as ArrayList;
                    multicastGses.AddRange(addr2gseList[addr] as ArrayList);
                }
            }
            // Scans only the tables of the subnet names in the given list.
            foreach (SclSubNetwork subnet in subnets) {
                Hashtable table = this.m_subnetNames2multicastTables[subnet.name] as Hashtable;
                foreach (ArrayList gses in table.Values) {
                    // Two or more GSEs on one address is a duplicate, e.g. three GSEs on one MAC
                    // give a list of Count 3.
                    if (gses.Count >= 2) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Repair the found IEC61850-uniqueness errors by changing the multicast addresses of the
        /// sending GSEs, using their received scl ids.
        /// </summary>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool RepairMulticastAddresses() {
            // True until the first duplicate is seen, so the repair heading is written only once
            // for all subnets.
            bool repairedHeadingInserted = true;
            foreach (Hashtable multicastAddr2GseLists in this.m_subnetNames2multicastTables.Values) {
                foreach (string addr in multicastAddr2GseLists.Keys) {
                    ArrayList gseList = multicastAddr2GseLists[addr] as ArrayList;
                    if (gseList.Count >= 2) {
                        if (repairedHeadingInserted) {
                            repairedHeadingInserted = false;
                            this.m_repairedProblems.Add(
                                new MessageIconCombo(
                                    MessageTable.GetText("MulticastCheck.Repair"), FenbeliaMessageType.Error, true));
                        }
                        // two ways to sort-> by siemens and other or by access point and access point's gse
                        // but it has to be sure, that at most one gse of each access point is changed
                        Hashtable accessPointNames2GSESiemensLists;
                        Hashtable accessPointNames2GSEOtherLists;
                        this.CreateAccessPoint2GSEListTables(
                            gseList, out accessPointNames2GSESiemensLists, out accessPointNames2GSEOtherLists);
                        // If non-Siemens GSEs share the address, one of them keeps it and every
                        // Siemens GSE is moved; otherwise the first Siemens GSE keeps it. Only one
                        // GSE in total ever keeps the old address.
                        bool otherListsAvailable = accessPointNames2GSEOtherLists.Count > 0;
                        ChangeTableOfMulticastAddr(addr, accessPointNames2GSESiemensLists, !otherListsAvailable);
                        ChangeTableOfMulticastAddr(addr, accessPointNames2GSEOtherLists, otherListsAvailable);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Creates two tables that contain GSE-lists ordered by the AccessPoints,
        /// one for Siemens devices and one for non-Siemens devices.
        /// </summary>
        /// <param name="gseList">
        /// The list of gses that has to be sorted.
        /// </param>
        /// <param name="acpName2GSEListSiemens">
        /// A table that is filled with AccessPoint names as key and gse lists as value for all Siemens GSEs.
        /// </param>
        /// <param name="acpName2GSEListOther">
        /// A table that is filled with AccessPoint names as key and gse lists as value for all non-Siemens GSEs.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool CreateAccessPoint2GSEListTables(ArrayList gseList, 
            out Hashtable acpName2GSEListSiemens, out Hashtable acpName2GSEListOther)
        {
            acpName2GSEListOther = new Hashtable();
            acpName2GSEListSiemens = new Hashtable();
            foreach (SclGSE gse in gseList) {
                SclGSEControl gseControl = gse.RefGSEControl;
                // GSEs without a control block or data set are left out of both tables and so are
                // never changed by the repair.
                if ((gseControl == null) || (gseControl.RefDataSet == null)) {
                    continue;
                }
                SclIED ied = IEDTools.GetParentIed(gseControl);
                SclAccessPoint acp = gseControl.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
                if ((ied == null) || (acp == null)) {
                    continue;
                }
                string accessPointName = AccessPointTools.GetNormText(acp);

                // add the gse to the list of lists in proper entries in ordering tables
                if (IEDTools.IsSiemensDevice(ied)) {
                    this.AddToListAtKey(ref acpName2GSEListSiemens, accessPointName, gse);
                }
                else {
                    this.AddToListAtKey(ref acpName2GSEListOther, accessPointName, gse);
                }
            }
            return true;
        }

        /// <summary>
        /// Adds an object to the list of lists in an entry of a given hashtable.
        /// </summary>
        /// <param name="ht">
        /// The hashtable.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="newObj">
        /// The new object.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool AddToListAtKey(ref Hashtable ht, object key, object newObj) {
            if (ht.ContainsKey(key)) {
                ArrayList multicastGses = ht[key] as ArrayList;
                // Returns false when the key holds something that is not a list; the object is
                // then not added.
                if (multicastGses == null) {
                    return false;
                }
                multicastGses.Add(newObj);
            }
            else {
                ArrayList gseList = new ArrayList();
                gseList.Add(newObj);
                ht.Add(key, gseList);
            }
            return true;
        }

        /// <summary>
        /// Changes the multicast addresses of duplicate gses, defined by a table indexed by
        /// accesspoint names.
        /// </summary>
        /// <param name="addr">
        /// The duplicate multicast address.
        /// </param>
        /// <param name="accessPointNames2GSELists">
        /// The hash table consisting of access point names and gse lists of those access points.
        /// </param>
        /// <param name="skipFirst">
        /// If true omits the first gse of the first access point. 
        /// So, after changing no further duplicate addresses will exist, because the gse 
        /// with the original duplicate address is still in the scdfile.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool ChangeTableOfMulticastAddr(string addr, Hashtable accessPointNames2GSELists, bool skipFirst) {
            // Only the first GSE of the first access point in hash order is skipped; which access
            // point that is depends on Hashtable enumeration, not on input order.
            bool firstGSE = true;
            foreach (string accessPointName in accessPointNames2GSELists.Keys) {
                // Every access point gets a heading line, even the one whose only GSE is skipped
                // and keeps its address.
                this.m_repairedProblems.Add(
                    new MessageIconCombo(MessageTable.GetText("MulticastCheck.DeviceMsg") + " '" + accessPointName + "'",
                        FenbeliaMessageType.ListItem, true));
                ArrayList gseList = accessPointNames2GSELists[accessPointName] as ArrayList;
                foreach (SclGSE gse in gseList) {
                    if (firstGSE) {
                        firstGSE = false;
                        if (skipFirst) {
                            continue;
                        }
                    }
                    // A failing change is traced and returns false, but the loop goes on and
                    // ChangeTableOfMulticastAddr still reports success.
                    ChangeMulticastAddr(gse, addr);
                }
            }
            return true;
        }

        /// <summary>
        /// Changes the multicast address of a given gse to a multicast address
        /// which is unique in the full station.
        /// </summary>
        /// <param name="gse">
        /// The gse whose multicast addresse should be changed.
        /// </param>
        /// <param name="oldAddr">
        /// The old (not unique) multicast address.
        /// </param>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool ChangeMulticastAddr(SclGSE gse, string oldAddr) {

            // find free multicast address
            GSEAppId appId = new GSEAppId(SubnetworkTools.GetP(gse.Address, "APPID"));
            // An APPID that cannot be read yields -1; 63 is then used as the base for the new
            // address.
            if (appId.GSEAppIdAsInt == -1) {
                appId = new GSEAppId(63);
            }
            string multicastAddrForGse = MulticastAddrTools.CreateUniqueMultiCastAdr(gse, appId);
            // An empty string from the address generator means no free address was found; the GSE
            // keeps its duplicate address.
            if (multicastAddrForGse == string.Empty) {
                // failed
                Trace.WriteLine("Could not create unique multicast address for GSE: " + gse.IdNamePath);
                return false;
            }

            ChangeNetworkPs cmd = new ChangeNetworkPs();
            if (cmd.Initialize(gse.Address, multicastAddrForGse, "MAC-Address") == false) {
                Trace.WriteLine("Initialization of ChangeNetworksP failed. "
                    + "GSE:" + gse.IdNamePath + " address: " + multicastAddrForGse);
                return false;
            }
            if (cmd.Execute() == false) {
                Trace.WriteLine("Execution of ChangeNetworksP failed. "
                    + "GSE:" + gse.IdNamePath + " address: " + multicastAddrForGse);
                return false;
            }
            // Flags are set only after the address change has executed, so a failed change marks
            // no IED for update.
            SetUpdateFlags(gse);
            this.m_repairedProblems.Add(
                new MessageIconCombo(
                    "    '" + oldAddr + "' -> '" + multicastAddrForGse + "'",
                    FenbeliaMessageType.Error, false));
            return true;
        }

        /// <summary>
        /// Updates the modified-attributes of Ieds and IEDs of the given
        /// gse and the gse itself, which are affected by the change
        /// of the multicast address.
        /// </summary>
        /// <param name="gse">
        /// The gse with d changed multicast address.
        /// </param>
        private void SetUpdateFlags(SclGSE gse) {
            // Without a data set holding at least one FCDA no receiving application can be found,
            // so no IED is flagged.
            if ((gse == null) || (gse.RefGSEControl == null) 
                || (gse.RefGSEControl.RefDataSet == null)
                || (gse.RefGSEControl.RefDataSet.FCDACount < 1)) 
            {
                return;
            }
            // an ied that receives a gse, also needs an update
            SclIED sendingIed = gse.RefGSEControl.get_Parent(SclClassIdNet.IED) as SclIED;
            if (sendingIed != null) {
                ProjectFileManager.Instance.SetIedNeedUpdateFlag(sendingIed.name, true);
            }
            // Only the first FCDA is used to find the applications that receive this data set.
            SclFCDA fcda = gse.RefGSEControl.RefDataSet.FCDAs[0];
            ArrayList infos = ApplicationBase.GetApplicationInfos(fcda);
            SclSubNetwork subnet = gse.get_Parent(SclClassIdNet.SubNetwork) as SclSubNetwork;
            if (subnet == null) {
                return;
            }
            foreach (ApplicationInfo info in infos) {
                ApplicationBase app = ApplicationBase.GetApplicationByName(subnet, info.ApplicationName);
                if (app != null) {
                    SclExpert.SetDestinationIEDModifiedFlags(gse.RefGSEControl.RefDataSet, app);
                }
            }
        }

        /// <summary>
        /// Begins a new section of the reporter window, if there are problems.
        /// That way the problems and the messages of later checks are better
        /// to overview.
        /// </summary>
        private void BeginReporting() {
            if  (m_foundProblems.Count < 1) {
                return;
            }
            SharedReporterPage.BeginSection(MessageTable.GetText("MulticastCheck.MulticastInit"));
            SharedReporterPage.AddMessage("-----------------------", 0, FenbeliaMessageType.ListItem);
            SharedReporterPage.AddMessage(MessageTable.GetText("MulticastCheck.MulticastUniqueness"), 
                0, FenbeliaMessageType.Error);
            foreach (MessageIconCombo msg in m_foundProblems) {
                this.PushMessageToReporter(msg);
            }
        }

        /// <summary>
        /// Inserts corresponding messages on found or notfound multicast address errors.
        /// </summary>
        private void EndReporting() {
            // Without found problems BeginReporting opened no section, so none must be closed
            // here.
            if (m_foundProblems.Count < 1) {
                return;
            }
            if (m_repairedProblems.Count > 0) {
                foreach (MessageIconCombo msg in this.m_repairedProblems) {
                    this.PushMessageToReporter(msg);
                }
            }
            else {
                string msg = MessageTable.GetText("MulticastCheck.NoRepair");
                SharedReporterPage.AddMessage(msg, 0, FenbeliaMessageType.Warning);
            }
            SharedReporterPage.AddMessage("-----------------------", 0, FenbeliaMessageType.ListItem);
            SharedReporterPage.EndSection(string.Empty, FenbeliaMessageType.ListItem);
        }

        /// <summary>
        /// Inserts a message into the reporter window.
        /// </summary>
        /// <param name="msg">
        /// The message with the icon to be displayed to the user.
        /// </param>
        private void PushMessageToReporter(MessageIconCombo msg) {
            // Repair lines of the form "old -> new" are created with WordWrap false so the address
            // pair stays on one line.
            if (msg.WordWrap == false) {
                SharedReporterPage.AddMessageNoWordWrap(msg.Message, 0, msg.MessageType);
            }
            else {
                SharedReporterPage.AddMessage(msg.Message, 0, msg.MessageType);
            }
        }

        /// <summary>
        /// Detailed messages on the found problems.
        /// </summary>
        private void CreateCheckResultMessages() {
            string inDevice = MessageTable.GetText("SclExpert.InDevice");
            string inDeviceFound = MessageTable.GetText("SclExpert.FoundInDevice");
            foreach (Hashtable addr2gse in this.m_subnetNames2multicastTables.Values) {
                foreach (string addr in addr2gse.Keys) {
                    ArrayList gses = addr2gse[addr] as ArrayList;
                    if (gses.Count < 2) {
                        continue; // no problem-> no messages
                    }
                    this.m_foundProblems.Add(new MessageIconCombo(
                        inDevice + " '" + addr + "' " + inDeviceFound, FenbeliaMessageType.Warning, true));
                    // order the gses by accesspoint to pointout that there are different devices with
                    // gses with identical addresses that causes this trouble
                    Hashtable accessPointNames2GSELists = new Hashtable();
                    foreach (SclGSE gse in gses) {
                        SclAccessPoint accessPoint = AccessPointTools.GetAccessPointForGSE(gse);
                        string accessPointName = AccessPointTools.GetNormText(accessPoint);
                        if (accessPointNames2GSELists.ContainsKey(accessPointName) == false) {
                            ArrayList gseList = new ArrayList();
                            gseList.Add(gse);
                            accessPointNames2GSELists.Add(accessPointName, gseList);
                        }
                        else {
                            ArrayList gseList = accessPointNames2GSELists[accessPointName] as ArrayList;
                            gseList.Add(gse);
                        }
                    }
                    foreach (string accessPointName in accessPointNames2GSELists.Keys) {
                        ArrayList gseList = accessPointNames2GSELists[accessPointName] as ArrayList;
                        this.m_foundProblems.Add(new MessageIconCombo(
                            "     '" + accessPointName + " (" + gseList.Count.ToString() + "x)",
                            FenbeliaMessageType.ListItem, true));
                    }
                }
            }
        }

        /// <summary>
        /// Returns all subnetworks that are children out of SclSCL elements that are children
        /// of the given file.
        /// </summary>
        /// <param name="file">The file whose subnetwork elements are requested.</param>
        /// <returns>
        /// It returns a list of subnetworks that are children of the specified scl
        /// or an empty list, if no subnetworks could be found.
        /// </returns>
        private ArrayList GetAllSubnetworks(SclFile file) {
            ArrayList subnetList = new ArrayList();
            if (file == null) {
                return subnetList;
            }
            // find first child that is inherited from SclScl (SclScd, SclIcd, ...)
            SclSCL theScl = null;
            // Only the first SCL child of the file is used; any further SCL children are ignored.
            foreach (Scl item in file.Children) {
                if (item is SclSCL) {
                    theScl = item as SclSCL;
                    break;
                }
            }
            if ((theScl == null) || (theScl.Communication == null)
                || (theScl.Communication.SubNetworks == null)) {
                return subnetList;
            }
            subnetList.AddRange(theScl.Communication.SubNetworks);
            return subnetList;
        }

        /// <summary>
        /// Adds the subnetwork to the table of subnetwork names and the subnetwork list
        /// with that name. That way, it is possible to find all subnetworks with the same
        /// name quickly.
        /// </summary>
        /// <param name="subnet">The subnetwork to be added.</param>
        /// <returns>True, if operation was successful, else false.</returns>
        private bool AddSubnetToName2SubnetTable(SclSubNetwork subnet) {
            if ((subnet == null) || (this.m_subnetNames2SubnetsLists == null)) {
                return false;
            }
            // Subnetworks with the same name are collected in one list so they share one multicast
            // address space.
            if (this.m_subnetNames2SubnetsLists.ContainsKey(subnet.name) == false) {
                ArrayList subnets = new ArrayList();
                subnets.Add(subnet);
                this.m_subnetNames2SubnetsLists.Add(subnet.name, subnets);
            }
            else {
                ArrayList subnets = this.m_subnetNames2SubnetsLists[subnet.name] as ArrayList;
                subnets.Add(subnet);
            }
            return true;
        }
        #endregion // privates

        #region fields

        /// <summary>
        /// Maps subnetwork names and corresponding subnetwork lists. 
        /// That way, it is possible to find all subnetworks with the same
        /// name quickly.
        /// </summary>
        private Hashtable m_subnetNames2SubnetsLists = new Hashtable();

        /// <summary>
        /// Maps subnetwork names to multicast-address tables, each of 
        /// that address tables consistes of a list of found multicastaddresses for
        /// a subnetwork.
        /// </summary>
        private Hashtable m_subnetNames2multicastTables = new Hashtable();

        /// <summary>
        /// A list which stores problems that were found to put them into the reporter at the end.
        /// </summary>
        private ArrayList m_foundProblems = new ArrayList();

        /// <summary>
        /// A list which stores the happend repairement to put them into the reporter at the end.
        /// </summary>
        private ArrayList m_repairedProblems = new ArrayList();
        #endregion // fields
    }

    #endregion // class MulticastCheck
}
