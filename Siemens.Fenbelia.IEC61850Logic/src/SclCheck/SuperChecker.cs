/*
 * Runs separate consistency checks over the loaded SCD model, reached through SclObjectFinder and
 * the application list, and prints each finding to the console. Each public method walks either
 * the IED, access point, logical device and logical node tree or the Communication subnetworks. It
 * collects names or objects in ArrayLists and compares them with what data sets, GSE entries or
 * Privates refer to. Three checks return false when a finding counts as an error, but several
 * findings are only printed and leave the result true; CheckControlBlockPrivates returns nothing.
 * The class keeps no fields, so the checks can run in any order.
 */
using System;
using System.Collections;
using Siemens.Garlalin.SclNET;
using Siemens.Garlalin.XmlParserNET;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.SclCheck
{
	/// <summary>
	/// Summary description for SuperCheck.
	/// </summary>
	public class SuperChecker
	{
        /// <summary>
        /// The constructor is protected and every member is static, so the class is used without
        /// creating an instance.
        /// </summary>
        protected SuperChecker()
        {
        }

        /// <summary>
        /// Check, if all DataSets are referenced from any LN. Also check, if all DataSets are not referenced multiple times
        /// </summary>
        /// <returns>True, if all DataSets are referenced and not multiple referenced. If there are problems, the SuperChecker complains, much ;)</returns>
        public static bool CheckDataSets()
        {
            // Get Datasets by IED
            ArrayList logicalNodeDatasets = GetDataSetsByIED();
            // The total is taken before the loop removes matched data sets from the list, so the
            // summary reports how many data sets the IED tree held, not how many are left.
            int allDatasetCount = logicalNodeDatasets.Count;
            // Becomes false for an empty data set, a data set met a second time, or data sets left
            // unmatched; repeated FCDA keys only warn and do not change it.
            bool result = true;

            // Every data set of every application is matched, one at a time, against the list
            // built from the IED tree.
            foreach(ApplicationBase app in ApplicationBase.GetApplications())
            {
                foreach(SclDataSet dataSet in app.DataSets)
                {
                    // The logical device can be null, for example for a data set in a logical node
                    // placed directly on an access point, so its instance name is replaced by
                    // placeholder text below.
                    SclLDevice logicalDevice = dataSet.get_Parent(SclClassIdNet.LDevice) as SclLDevice;
                    SclAccessPoint accessPoint = dataSet.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
                    SclIED ied = dataSet.get_Parent(SclClassIdNet.IED) as SclIED;

                    // Data sets without both an access point and an IED ancestor are passed over:
                    // they are neither reported nor removed from the list.
                    if(accessPoint != null && ied != null)
                    {
                        string ldInst = (logicalDevice != null) ? logicalDevice.inst : "<no LDevice>";
                        // An empty data set is an error, but the duplicate and reference tests
                        // below still run for it.
                        if(dataSet.FCDACount == 0)
                        {
                            Console.WriteLine("SuperChecker bemängelt: Leeres DataSet '{0}' in '{1}/{2}/{3}/{4}'!", dataSet.name, ied.name, accessPoint.name, ldInst, dataSet.Parent.Id);
                            result = false;
                        }

                        // A new list is made for each data set, so the same attribute referenced
                        // from two different data sets is not reported.
                        ArrayList usedStuff = new ArrayList();
                        foreach(SclFCDA fcda in dataSet.FCDAs)
                        {
                            // The key joins seven address parts with dots. For example, daName
                            // stVal, doName Pos, fc ST, ldInst CTRL, an empty prefix, lnClass XCBR
                            // and lnInst 1 give stVal.Pos.ST.CTRL..XCBR.1. An empty part still
                            // keeps its dot, so the positions of the parts stay fixed.
                            string id = fcda.daName + "." + fcda.doName + "." + fcda.fc + "." + fcda.ldInst + "." + fcda.prefix + "." + fcda.lnClass + "." + fcda.lnInst;
                            if(usedStuff.Contains(id))
                            {
                                Console.WriteLine("SuperChecker warnt: DataSet DataSet '{1}/{2}/{3}/{4}/{5}' referenziert in mehreren FCDAs dasselbe DA:{6}.", app.Name, ied.name, accessPoint.name, ldInst, dataSet.Parent.Id, dataSet.name, id);
                            }
                            else
                                usedStuff.Add(id);
                        }

                        // Removing each match drives both later tests. A second encounter of the
                        // same data set no longer finds it and is reported as referenced more than
                        // once, and whatever is left after all applications are walked was never
                        // matched. Remove drops only the first equal entry, so a data set
                        // collected twice from the tree needs two matches.
                        if(logicalNodeDatasets.Contains(dataSet))
                        {
                            logicalNodeDatasets.Remove(dataSet);
                        }
                        else
                        {
                            Console.WriteLine("SuperChecker warnt: DataSet '{1}/{2}/{3}/{4}/{5}' ist mehrfach referenziert.", app.Name, ied.name, accessPoint.name, ldInst, dataSet.Parent.Id, dataSet.name);
                            result = false;
                        }
                    }
                }
            }

            // Datasets ohne Referenz - nur ausgeben, solange es funktioniert
            if(logicalNodeDatasets.Count > 0)
            {
                // Leftover entries were found in the IED tree but in no application; only their
                // count is printed, not their names.
                Console.WriteLine("SuperChecker bemängelt: {0} nicht-referenzierte DataSets gefunden!", logicalNodeDatasets.Count);
                result = false;
            }
            Console.WriteLine("SuperChecker sagt: {0} DataSets geprüft...", allDatasetCount);

            return result;
        }
        /// <summary>
        /// For each access point, gathers the names of its GSE controls and report controls. It
        /// then checks that every control-block Private on the ConnectedAP that refers to this
        /// access point names one of them. A dangling name is printed, and nothing is returned.
        /// </summary>
        public static void CheckControlBlockPrivates()
        {
            foreach(SclIED ied in SclObjectFinder.ScdScl.IEDs)
            {
                foreach(SclAccessPoint accessPoint in ied.AccessPoints)
                {
                    // Both name lists are rebuilt for each access point, so a Private can match
                    // only controls of its own access point.
                    ArrayList gseControlNames = new ArrayList(); 
                    ArrayList reportControlNames = new ArrayList(); 

                    if(accessPoint.Server != null)
                    {
                        foreach(SclLDevice lDevice in accessPoint.Server.LDevices)
                        {		
                            // GSE control names are read only from LN0 of each logical device, and
                            // report control names from each entry of LNBases.
                            if(lDevice.LN0 != null)	// LD0 found
                            {
                                foreach(SclGSEControl gseControl in lDevice.LN0.GSEControls)
                                {
                                    gseControlNames.Add(gseControl.name);
                                }
                            }

                            foreach(SclLNBase ln in lDevice.LNBases)
                            {
                                foreach(SclReportControl reportControl in ln.ReportControls)
                                {
                                    reportControlNames.Add(reportControl.name);
                                }
                            }
                        }
                    }
                    else
                    {
                        // An access point without a server holds its logical nodes directly. Only
                        // report controls are gathered there, so the GSE name list stays empty and
                        // every GSE control Private on it is reported.
                        foreach(SclLN ln in accessPoint.LNs)
                        {
                            foreach(SclReportControl reportControl in ln.ReportControls)
                            {
                                reportControlNames.Add(reportControl.name);
                            }
                        }
                    }

                    // Only the first ConnectedAP that refers to this access point is checked; an
                    // access point with none is skipped.
                    SclConnectedAP scap = SclObjectFinder.GetFirstReferencingContainerByType(accessPoint, SclClassIdNet.ConnectedAP) as SclConnectedAP;
                    if(scap != null)
                    {
                        foreach(SclPrivate priv in scap.Privates)
                        {
                            if(priv.type == "Siemens-Application-ReportControl")
                            {
                                // Parse is asked for four parts and the fourth is taken as the
                                // report control name; the GSE case below asks for two parts and
                                // takes the second.
                                string[] usageElemets = PrivateTools.Parse(priv, 4);
                                if(!reportControlNames.Contains(usageElemets[3]))
                                {
                                    Console.WriteLine("SuperChecker bemängelt: Private gefunden, das auf ein nicht existierendes ReportControl verweist: ConnAP: " + scap.iedName + priv.IdNamePath + "content: " + priv.Content);
                                }
                            }

                            if(priv.type == "Siemens-Application-GSEControl")
                            {
                                string[] usageElemets = PrivateTools.Parse(priv, 2);
                                if(!gseControlNames.Contains(usageElemets[1]))
                                {
                                    Console.WriteLine("SuperChecker bemängelt: Private gefunden, das auf ein nicht existierendes GSEControl verweist: ConnAP: " + scap.iedName + priv.IdNamePath + "content: " + priv.Content);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks every GSE entry of every connected access point. It checks the entry's APPID
        /// parameter and its link to a GSE control, then checks that no two linked controls share
        /// an appID. Returns false at once when there is no communication section.
        /// </summary>
        public static bool CheckControlBlocks()
        {
            SclCommunication comm = SclObjectFinder.GetCommunicationSection();
            if(comm == null) return false;

            bool result = true;

            // Counts every GSE entry, whether or not it passes, for the summary line.
            int gseControlUsageCount = 0;
            // Despite its name, this list holds the GSEControl objects themselves; the appID pass
            // below reads them back as controls.
            ArrayList checkedControlBlockNames = new ArrayList();
            foreach(SclSubNetwork subNetwork in comm.SubNetworks)
            {
                foreach(SclConnectedAP connAP in subNetwork.ConnectedAPs)
                {
                    string location = connAP.iedName + "/" + connAP.apName;
                    foreach(SclGSE gse in connAP.GSEs)
                    {
                        gseControlUsageCount++;

                        // A missing APPID parameter is printed, with an extra line when the
                        // Address section itself is absent, but it leaves the result unchanged;
                        // the same is true of an APPID that fails to parse.
                        SclP p = AccessPointTools.FindP(gse, "APPID");
                        if(p == null)
                        {
                            if(gse.Address == null)
                            {
                                Console.WriteLine("SuperChecker bemängelt: gse ohne Address Section gefunden" + gse.IdNamePath);
                            }
                            Console.WriteLine("SuperChecker bemängelt: GSE ohne APPID gefunden: " + gse.IdNamePath);
                        }
                        else
                        {
                            GSEAppId ga = new GSEAppId(p.Content);
                            // An empty hexadecimal string from GSEAppId is taken to mean the APPID
                            // content could not be read.
                            if(ga.GSEAppIdAsHexadecimalString == string.Empty)
                            {
                                Console.WriteLine("SuperChecker bemängelt: GSE mit ungültiger APPID gefunden: " + p.Content + " at:" + gse.IdNamePath);
                            }
                        }

                        if(gse.RefGSEControl == null)
                        {
                            Console.WriteLine("SuperChecker bemängelt: GSE ohne Referenz auf das GSEControl gefunden ({0}/{1})!", subNetwork.name, location);
                            result = false;
                        }
                        else
                        {
                            // Contains compares the control objects, so a second GSE entry linked
                            // to the same control is an error.
                            if(checkedControlBlockNames.Contains(gse.RefGSEControl))
                            {
                                Console.WriteLine("SuperChecker bemängelt: GSEControl '{0}/{1}/{2}' mehrfach referenziert!", subNetwork.name, location, gse.RefGSEControl.name);
                                result = false;
                            }
                            else
                                checkedControlBlockNames.Add(gse.RefGSEControl);
                        }
                    }
                }
            }

            // check, if all gseControlblocks are unique
            {
                // The second pass runs over distinct controls only. Two different controls with
                // the same appID value make the result false; the message labels that value GoID.
                ArrayList appIdStrings = new ArrayList();
                foreach(SclGSEControl gseControl in checkedControlBlockNames)
                {
                    if(appIdStrings.Contains(gseControl.appID))
                    {
                        Console.WriteLine("SuperChecker bemängelt: GoID=\"" + gseControl.appID + "\" (appId im GSEControl) ist nicht eindeutig.");
                        result = false;
                    }
                    else
                        appIdStrings.Add(gseControl.appID);
                }
            }
			// The second figure counts distinct linked controls, so it is lower than the first
			// when GSE entries lack a link.
			Console.WriteLine("SuperChecker sagt: {0} GSEs und {1} GSEControls geprüft.", gseControlUsageCount, checkedControlBlockNames.Count);

            return result;
        }

        /// <summary>
        /// Builds a fresh list of every data set under every logical node of the SCD, taking both
        /// the logical devices of an access point's server and the logical nodes placed directly on
        /// the access point. CheckDataSets removes entries from the returned list as it matches
        /// them.
        /// </summary>
        private static ArrayList GetDataSetsByIED()
        {
            ArrayList lnDatasets = new ArrayList();
            // The null test comes first, so IEDCount is never read on a missing model; either case
            // returns an empty list, and all application data sets are then treated as referenced
            // more than once.
            if(SclObjectFinder.ScdScl == null || SclObjectFinder.ScdScl.IEDCount == 0)
            {	// No SCD Data - quit.
                return lnDatasets;
            }

            foreach(SclIED ied in SclObjectFinder.ScdScl.IEDs)
            {		
                foreach(SclAccessPoint accessPoint in ied.AccessPoints)
                {
                    if(accessPoint.Server != null)
                    {
                        foreach(SclLDevice logicalDevice in accessPoint.Server.LDevices)
                        {			
                            foreach(SclLNBase ln in logicalDevice.LNBases)
                            {
                                // All Datasets from all logicalnodes
                                lnDatasets.AddRange(ln.DataSets);
                            }
                        }						
                    }
                    // The access point's own logical nodes are added whether or not it also has a
                    // server.
                    foreach(SclLNBase ln in accessPoint.LNs)
                    {
                        // All Datasets from all logicalnodes
                        lnDatasets.AddRange(ln.DataSets);
                    }
                }
            }

            return lnDatasets;
        }
        /// <summary>
        /// Check, if no clockmaster flags exist, that are related to SNPTServers
        /// </summary>
        /// <returns>True, if there are only valid clockmaster flags</returns>
        public static bool CheckClockmasterFlags()
        {
            // Returns false without printing anything when no SCD or no communication section is
            // loaded.
            if(SclObjectFinder.ScdScl == null)
                return false;
            if(SclObjectFinder.ScdScl.Communication == null)
                return false;

            // These hold the first ConnectedAP marked primary and the first marked secondary;
            // later markings are reported.
            SclConnectedAP timeserverConnectedAPPrimary = null;
            SclConnectedAP timeserverConnectedAPSecondary = null;
            bool result = true;

            // search all connectedAPs for timeserver privates
            foreach(SclSubNetwork subNetwork in SclObjectFinder.ScdScl.Communication.SubNetworks)
            {
                foreach(SclConnectedAP connectedAP in subNetwork.ConnectedAPs)
                {
                    // if we hat a SNTP private, store the connectedAP 
                    foreach(SclPrivate prv in connectedAP.Privates)
                    {
                        // Only Privates of the SNTP type count. Content 0 marks the primary,
                        // content 1 the secondary, and any other content is ignored.
                        if(prv.type == "Siemens-SNTP")
                        { 
                            if(prv.Content == "0")
                            {
                                // A second primary makes the result false, and the first one found
                                // stays recorded.
                                if(timeserverConnectedAPPrimary != null)
                                {
                                    Console.WriteLine("CheckTimesserverFlags:SuperChecker panics! More than one \"primary\" Flag found");
                                    result = false;
                                }
                                else
                                {
                                    timeserverConnectedAPPrimary = connectedAP;
                                }
                            }
                            else if(prv.Content == "1")
                            {
                                if(timeserverConnectedAPSecondary != null)
                                {
                                    Console.WriteLine("CheckTimesserverFlags:SuperChecker panics! More than one \"secondary\" Flag found");
                                    result = false;
                                }
                                else
                                {
                                    timeserverConnectedAPSecondary = connectedAP;
                                }
                            }
                        }
                    }
                }
            }

            // check primary timeserver
            if(timeserverConnectedAPPrimary != null)
            {
                // The primary's access point must have its clock value equal to the exact string
                // true; any other value, or none, is an error.
                if(timeserverConnectedAPPrimary.RefAccessPoint == null)
                {
                    Console.WriteLine("CheckTimesserverFlags:SuperChecker panics! Primary Timeserver is not linked to AccessPoint");
                    result = false;
                }
                else if(timeserverConnectedAPPrimary.RefAccessPoint.clock != "true")
                {
                    Console.WriteLine("CheckTimesserverFlags:SuperChecker panics! Panic! primary Timeserver has no clock flag");
                    result = false;
                }
            }
            else
            {			
                // A missing primary is only informational and leaves the result true; a secondary
                // without a primary is warned about but is also not an error.
                Console.WriteLine("CheckTimeserverFlags: SuperChecker says: Info: No Primary Timeserver Flag");

                if(timeserverConnectedAPSecondary != null)
                {
                    Console.WriteLine("CheckTimeserverFlag: SuperChecker warns: Second Timeserver Flag found without First Timeserver Flag");
                }
            }

            // check secondary timeserver
            if(timeserverConnectedAPSecondary != null)
            {
                // Problems with the secondary are printed but leave the result unchanged, unlike
                // the same problems on the primary.
                if(timeserverConnectedAPSecondary.RefAccessPoint == null)
                {
                    Console.WriteLine("CheckTimesserverFlags: SuperChecker panics! Secondary Timeserver is not linked to AccessPoint");
                }
                else if(timeserverConnectedAPSecondary.RefAccessPoint.clock != "true")
                {
                    Console.WriteLine("CheckTimeserverFlags: SuperChecker panics! Secondary Timeserver has no clock flag");
                }
            }
            else
            {
                Console.WriteLine("CheckTimeserverFlags: SuperChecker says: Info: No Secondary Timeserver Flag found");
            }

            return result;
        }
	}
}
