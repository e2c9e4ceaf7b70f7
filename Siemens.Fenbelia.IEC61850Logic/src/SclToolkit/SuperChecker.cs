/*
 * Runs consistency checks over the loaded SCD and reports each finding as a console line; only
 * CheckDataSets and CheckControlBlocks also return a pass/fail result. CheckDataSets takes the
 * datasets found under the IEDs from GetDataSetsByIED and matches them against the datasets the
 * applications list, removing one pool entry per match. Datasets an application lists that are no
 * longer in the pool count as referenced more than once, and any left in the pool count as
 * unreferenced. CheckControlBlockPrivates and CheckControlBlocks each walk the IED and
 * communication sections again, so the checks can be called in any order.
 */
using System;
using System.Collections;

using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit {
	/// <summary>
	/// Class implements a set of (paranoid?) check methods to check
	/// the integrity of already loaded data structures.
	/// </summary>
	public class SuperChecker	{
    /// <summary>
    /// Every member is static, so the protected constructor only stops instances from being created
    /// outside derived types.
    /// </summary>
    protected SuperChecker() {}

    /// <summary>
    /// performs consistency checks on datasets
    /// </summary>
    /// <returns></returns>
    public static bool CheckDataSets() {
      // Acts as a pool of datasets: each dataset an application lists removes one matching entry,
      // so duplicates and leftovers show up afterwards.
      ArrayList refDataSets = GetDataSetsByIED();
      // Taken before any removal, so the closing message reports how many datasets the IED tree
      // holds, not how many are left over.
      int totalCount        = refDataSets.Count;
      bool success          = true;

      // Check all DataSets
      foreach (ApplicationBase application in ApplicationBase.GetApplications()) {
        foreach (SclDataSet dataSet in application.DataSets) {
          // Need grandparents... parents are said to be wrong many times :)
          SclLDevice lDevice = dataSet.get_Parent (SclClassIdNet.SCL_LDEVICE) as SclLDevice;
          SclAccessPoint accessPoint = dataSet.get_Parent (SclClassIdNet.SCL_ACCESSPOINT) as SclAccessPoint;
          SclIED        lIED         = dataSet.get_Parent (SclClassIdNet.SCL_IED) as SclIED;
          // A dataset with no access point or IED ancestor is skipped entirely: it is not checked
          // and not removed from the pool.
          if (null != accessPoint && null != lIED) {
            // A dataset that has no LDevice ancestor is still checked, with placeholder text shown
            // in the messages instead of the LDevice instance.
            string lDeviceInst = (null != lDevice) ? lDevice.inst : "<no LDevice>";

            // check if empty
            if (0 == dataSet.FCDACount) {
              Console.WriteLine ("SuperChecker bemängelt: Leeres DataSet '{0}' in " +
                                 "'{1}/{2}/{3}/{4}'!", 
                                  dataSet.name, lIED.name, accessPoint.name, lDeviceInst, dataSet.Parent.Id
              );
              success = false;
            }
              
            // Check FCDAs
            ArrayList fcdaPaths = new ArrayList();
            foreach (SclFCDA fcda in dataSet.FCDAs) {
              // Builds the key from seven FCDA attributes joined by dots, e.g. daName "stVal",
              // doName "Pos", fc "ST", ldInst "CTRL", an empty prefix, lnClass "XCBR" and lnInst
              // "1" give "stVal.Pos.ST.CTRL..XCBR.1".
              string daPath  = fcda.daName + "." + fcda.doName + "." + fcda.fc + "." + fcda.ldInst + "." +
                               fcda.prefix + "." + fcda.lnClass + "." + fcda.lnInst;

              // A repeated key only prints a warning; unlike an empty dataset, it leaves success
              // unchanged.
              if (fcdaPaths.Contains (daPath)) {
                Console.WriteLine ("SuperChecker warnt: DataSet DataSet '{1}/{2}/{3}/{4}/{5}' referenziert in " +
                                   "mehreren FCDAs dasselbe DA:{6}.", 
                                   application.Name, lIED.name, accessPoint.name, lDeviceInst, 
                                   dataSet.Parent.Id, dataSet.name, daPath
                );
              } else {
                fcdaPaths.Add (daPath);
              }
            }
            
            // Checke Count of references
            if (refDataSets.Contains (dataSet)) {
              // ArrayList.Remove drops only the first equal entry, so a dataset listed by two
              // applications matches once and is reported the second time.
              refDataSets.Remove (dataSet);
            } else {
              Console.WriteLine ("SuperChecker warnt: DataSet '{1}/{2}/{3}/{4}/{5}' ist mehrfach referenziert.", 
                                                  application.Name, lIED.name, accessPoint.name, lDeviceInst, 
                                                  dataSet.Parent.Id, dataSet.name
              );
              success = false;
            }
          }
        }
      }

      // Check leftover so far -> unreferenced DataSets
      if (refDataSets.Count > 0) {
        // Leftovers are datasets in the IED tree that no application lists.
        Console.WriteLine ("SuperChecker bemängelt: {0} nicht-referenzierte DataSets gefunden!", refDataSets.Count);
        success = false;
      }

      Console.WriteLine ("SuperChecker sagt: {0} DataSets geprüft...", totalCount);
      return success;
    }

    /// <summary>
    /// Checks the availability of control blocks to whom private elements of Siemens in the connAPs point to...
    /// </summary>
    public static void CheckControlBlockPrivates() {
      foreach (SclIED iED in SclObjectFinder.ScdScl.IEDs) {
        // For each access point, GSEControl names come from the LN0 of each server LDevice and
        // ReportControl names from all its LNBases; an access point without a server contributes
        // only the ReportControls of its own LNs.
        foreach (SclAccessPoint accessPoint in iED.AccessPoints) {
          // CB-Names der Controlblöcke sammeln, die im File existieren
          ArrayList gsEControls   = new ArrayList();
          ArrayList rptControls   = new ArrayList();
          if (null != accessPoint.Server) {
            foreach (SclLDevice lDevice in accessPoint.Server.LDevices) {
              if (null != lDevice.LN0) {
                foreach (SclGSEControl gseControl in lDevice.LN0.GSEControls) {
                  gsEControls.Add (gseControl.name);
                }
              }

              foreach (SclLNBase lNBase in lDevice.LNBases) {
                foreach (SclReportControl rptControl in lNBase.ReportControls) {
                  rptControls.Add (rptControl.name);
                }
              }
            }
          } else {
            foreach (SclLN lN in accessPoint.LNs) {
              foreach (SclReportControl rptControl in lN.ReportControls) {
                rptControls.Add (rptControl.name);
              }
            }
          }
          
          // Referenziertes ConnectedAP holen, das CBs referenziert
          SclConnectedAP connAccessPoint = SclObjectFinder.GetFirstReferencingContainerByType (accessPoint, SclClassIdNet.SCL_CONNECTEDAP) as SclConnectedAP;
          // Only the first ConnectedAP that references this access point is examined; if there is
          // none, its privates are not checked.
          if (null != connAccessPoint) {
            // Durch relevante Privates gehen und prüfen.
            foreach (SclPrivate lPriv in connAccessPoint.Privates) {
              if (lPriv.type == "Siemens-Application-ReportControl") {
                // Index 3 of the four-part parse result is compared by name against the
                // ReportControls of the same access point; a mismatch is printed and nothing else
                // changes.
                string[] ctrlTokens = PrivateTools.Parse (lPriv, 4);
                if (false == rptControls.Contains (ctrlTokens[3])) {
                  Console.WriteLine ("SuperChecker bemängelt: Private gefunden, das auf ein nicht existierendes ReportControl verweist: ConnAP: " +
                                     connAccessPoint.iedName + lPriv.IdNamePath + "content: " + lPriv.Content);
                }
              }

              if (lPriv.type == "Siemens-Application-GSEControl") {
                // Same check for GSEControls, using index 1 of a two-part parse.
                string[] ctrlTokens = PrivateTools.Parse (lPriv, 2);
                if (false == gsEControls.Contains (ctrlTokens[1])) {
                  Console.WriteLine ("SuperChecker bemängelt: Private gefunden, das auf ein nicht existierendes GSEControl verweist: ConnAP: " +
                                     connAccessPoint.iedName + lPriv.IdNamePath + "content: " + lPriv.Content);
                }
              }
            }
          }

        }
      }
    }

    /// <summary>
    /// Checks every GSE-Element of every Communication-Section for an
    /// existing and referenced GSEControl-Element.
    /// An error-message is printed to the console in case of emergency ;)
    /// </summary>
    public static bool CheckControlBlocks() {
      SclCommunication communication = SclObjectFinder.GetCommunicationSection();
      // Without a communication section the check fails at once and prints nothing.
      if (null == communication) return false;

      bool noError = true;
      int gseCount = 0;
      ArrayList controlBlockCollection = new ArrayList();

      // Check all SubNetworks
      foreach (SclSubNetwork subnet in communication.SubNetworks) {
        // Check all ConnectedAPs
        foreach (SclConnectedAP cAP in subnet.ConnectedAPs) {
          string iedAp = cAP.iedName + "/" + cAP.apName;
          // Check all GSEs of that ConnectedAP
          foreach (SclGSE gse in cAP.GSEs) {
            gseCount++;
            // Three cases: a GSE with no control reference, a control already claimed by an
            // earlier GSE (found with ArrayList.Contains, which uses Equals), or the first
            // sighting, which is recorded.
            if (null == gse.RefGSEControl) {
              Console.WriteLine ("SuperChecker bemängelt: GSE ohne Referenz auf das GSEControl gefunden "+
                                 "({0}/{1})!", subnet.name, iedAp);
              noError = false;
            } else if (controlBlockCollection.Contains (gse.RefGSEControl)) {
              Console.WriteLine ("SuperChecker bemängelt: GSEControl '{0}/{1}/{2}' mehrfach referenziert!",
                                 subnet.name, iedAp, gse.RefGSEControl.name);              
              noError = false;
            } else {
              controlBlockCollection.Add (gse.RefGSEControl);
            }
          }
        }
      }     

      // The second count is the number of distinct GSEControls, so it is lower than the GSE count
      // when references are missing or shared.
      Console.WriteLine ("SuperChecker sagt: {0} GSEs und {1} GSEControls geprüft.", gseCount, controlBlockCollection.Count);      
      return noError;
    }

    /// <summary>
    /// Needed by CheckDataSets()
    /// </summary>
    /// <returns></returns>
    private static ArrayList GetDataSetsByIED() {
      ArrayList collection = new ArrayList();
      // With no SCD or no IEDs the pool is empty, so CheckDataSets reports every dataset it checks
      // as referenced more than once.
      if (null == SclObjectFinder.ScdScl || 0 == SclObjectFinder.ScdScl.IEDCount) return collection;
      
      foreach (SclIED ied in SclObjectFinder.ScdScl.IEDs) {
        foreach (SclAccessPoint aP in ied.AccessPoints) {
          if (null != aP.Server) {
            foreach (SclLDevice lDevice in aP.Server.LDevices) {
              foreach (SclLNBase lNBase in lDevice.LNBases) {
                collection.AddRange (lNBase.DataSets);
              }
            }
          }
          // Runs for every access point, server or not, so datasets from both the LDevice LNBases
          // and the access point LNs go into the same list.
          foreach (SclLNBase lN in aP.LNs) {
            collection.AddRange (lN.DataSets);
          }   
        }
      }
      return collection;
    }
	}
}
