/*
 * Static helpers for SCL data sets that connect them to their FCDAs, subscribers, control blocks,
 * GSE addresses and Siemens private elements. Link lists are built per FCDA: either from the
 * ExtRefs subscribed to it, or as source-only links that may be expanded into DA groups. A target
 * data set for new source DAs is chosen with the IED's FCDA limit in mind, and the IED's
 * ConfDataSet maximum decides whether another data set may be created. Private elements tie data
 * sets and control blocks to applications: CreateConnApPrivate writes the report control private
 * that FindMatchingPrivateReportCtrls later finds by control block name. A "modified" marker
 * private is set and removed on data sets, and IncreaseConfigRevision bumps confRev on the control
 * blocks that refer to a data set.
 */
using System;
using System.Collections;

using Siemens.EVDAVIO;

using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;


namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Summary description for DataSetTools.
	/// </summary>
	public class DataSetTools
	{
		private static TraceSwitch s_TraceSwitch = new TraceSwitch(
			"FENBELIA_IEC61850Logic_DataSetTools",
			"All traces concerning the Merging");


		#region Constructors
		private DataSetTools()
		{
		}
		#endregion


		#region Public functions
		/// <param name="appName">The ApplicationName of the logic designer's source application.
		/// Extracted from the off-line source SCL file name.</param>
		/// <param name="subnetName">The subnet of the application to be published.</param>
		public static ArrayList GetLConnections(SclDataSet dataSet, string appName, string subnetName)
		{
			// Each FCDA adds one LConnection for each ExtRef subscribed to it and nothing when no
			// one subscribes; a null data set or FCDA list gives an empty list.
			ArrayList lConnectionList = new ArrayList();
			if (dataSet == null || dataSet.FCDAs == null)
				return lConnectionList;
			
			foreach (SclFCDA fcda in dataSet.FCDAs)
			{
				ArrayList subscribedExtRefs =
					SclObjectFinder.GetSubscribedExtRefs(fcda, appName, subnetName, true, string.Empty);
				
				foreach (SclExtRef extRef in subscribedExtRefs)
				{
					LConnection lConn = new LConnection(fcda, extRef);
					lConnectionList.Add(lConn);
				}
			}
			return lConnectionList;
		}


		public static ArrayList GetSourceLConnections(SclDataSet dataSet, bool expandVirtDAGroups)
		{
			ArrayList lConnectionList = new ArrayList();
			if (dataSet == null)
				return lConnectionList;
			
			foreach (SclFCDA fcda in dataSet.FCDAs)
			{
				// Expansion applies only to FCDAs that name a DO without a DA. For each DA group
				// of the DO's CDC, the path is built as DO name + "." + the first link's source DA
				// (for example "Pos" and "stVal" give "Pos.stVal"). A connection with the group
				// name is added when that path exists in the DO's LNodeType and starts with the
				// FCDA's DO name.
				if (expandVirtDAGroups && fcda.doName != string.Empty && fcda.daName == string.Empty)
				{
					AllocObject srcObject = SclObjectFinder.GetSourceAllocObject(fcda);
					// If the source object or its DO type cannot be found, the FCDA adds no
					// connection; the same holds when groups exist but none of them qualifies.
					if (srcObject != null && srcObject.DO != null && srcObject.DO.RefDOType != null)
					{
						SclValueIdNet dataAttributeName = SclLinkInfos.GetValueId(srcObject.DO.RefDOType.cdc);
						ArrayList daGroups = new ArrayList(SclLinkInfos.GetDAGroups(dataAttributeName));
						if (daGroups.Count > 0)
						{
							foreach (SclValueIdNet groupAttrName in daGroups)
							{
								SclDALinkNet[] daLinks = SclLinkInfos.GetDALinks(groupAttrName);
								if (daLinks.Length >= 1)
								{
									string daPath = srcObject.DO.name + "." + SclLinkInfos.GetValue(daLinks[0].SourceDA);
									AllocObject groupAllocObject = null;
									bool ret = SclObjectFinder.AllocObjectExists(
										srcObject.DO.Parent as SclLNodeType, daPath, ref groupAllocObject);
									if (ret && daPath.StartsWith(fcda.doName))
									{
										string groupName = SclLinkInfos.GetValue(groupAttrName);
										lConnectionList.Add(new LConnection(fcda, null, groupName));
									}
								}
							}
						}
						else
							lConnectionList.Add(new LConnection(fcda, null));
					}
				}
				else
					lConnectionList.Add(new LConnection(fcda, null));
			}
			return lConnectionList;
		}


		/// <summary>
		/// Returns the first data set, in list order, that holds a matching FCDA, or null.
		/// </summary>
		public static SclDataSet GetDataSetWithFcda(ArrayList dataSets, AllocObject sourceDa)
		{
			foreach (SclDataSet ds in dataSets)
			{
				if (DataSetTools.ContainsFcda(ds, sourceDa))
					return ds;
			}
			return null;
		}


		/// <summary>
		/// Checks if a dataset contains a FCDA referencing a certain source.
		/// </summary>
		/// <param name="dataSet">The dataset to be checked.</param>
		/// <param name="sourceAllocObject">The source element to be used for
		/// comparison with the FCDA elements.</param>
		/// <returns>True if a FCDA referencing the source was found in the dataset,
		/// flase otherwise.</returns>
		public static bool ContainsFcda(SclDataSet dataSet, AllocObject sourceAllocObject)
		{
			if (dataSet == null || sourceAllocObject == null)
				return false;
			
			foreach (SclFCDA fcda in dataSet.FCDAs)
			{
				if (sourceAllocObject.Matches(fcda))
					return true;
			}
			return false;
		}


		public static SclDataSet FindMatchingDataSet(ApplicationBase application, SclLNBase sourceLnBase, ref ArrayList sourceDaList, out bool newFCDAsNecessary)
		{
			// The out flag starts as true, so every null return and every partial match reports
			// that new FCDAs are needed; only a data set that already holds every source DA sets
			// it to false.
			newFCDAsNecessary = true;
			if (application == null || sourceLnBase == null || sourceDaList == null || sourceDaList.Count == 0)
				return null;
			
			// Ermittlung der maximalen Anzahl von Einträgen pro Datensatz...
			SclIED ied = IEDTools.GetParentIed(sourceLnBase);
			int maxNumber = IEDTools.GetMaxFCDACount(ied, true);

			// Suche nach einem passenden Ziel-Datensatz...
			ArrayList dataSets = new ArrayList(application.DataSets);
			int numberMissingDAs = 0;
			// The first pass prefers a data set that already holds some of the DAs and has room
			// for the rest. Example: limit 10 and 3 source DAs; a set with 8 FCDAs of which 2
			// match misses 1, and 8 + 1 <= 10, so it is chosen. A set with no match misses all 3
			// and is left to the second pass.
			foreach (SclDataSet ds in dataSets)
			{
				if( application.IsDataSetPositionValid(ds, sourceLnBase) )
				{
					numberMissingDAs = CalculateRequiredFreeEntries(ds, sourceDaList);
					if (numberMissingDAs == 0)
					{
						// this dataSet already contains all DAs...
						newFCDAsNecessary = false;
						return ds;
					}
					else if (numberMissingDAs < sourceDaList.Count && ds.FCDACount + numberMissingDAs <= maxNumber)
					{
						// we found a dataSet with a maximum amount of DAs
						return ds;
					}
				}
			}
			// first scan did not match, simplify...
			numberMissingDAs = sourceDaList.Count;
			// The second pass ignores overlap and needs room for every source DA: with a limit of
			// 10, a set holding 8 FCDAs cannot take 3.
			foreach (SclDataSet ds in dataSets)
			{
				if( application.IsDataSetPositionValid(ds, sourceLnBase) )
				{
					if (ds.FCDACount + numberMissingDAs <= maxNumber)
					{
						// we found a dataset wich is not full
						return ds;
					}
				}
			}
			// no matching dataSet found
			return null;
		}


		/// <summary>
		/// Starts from the number of source DAs and subtracts one for each FCDA that matches any of
		/// them; the break stops one FCDA from counting twice. Example: 4 source DAs and 2 matching
		/// FCDAs give 2. An empty list returns 1, and a null argument returns 0.
		/// </summary>
		public static int CalculateRequiredFreeEntries(SclDataSet dataSet, ArrayList sourceDaList)
		{
			if (dataSet == null || sourceDaList == null)
				return 0;
			
			if (sourceDaList.Count == 0)
				return 1;
			
			int result = sourceDaList.Count;
			foreach (SclFCDA fcda in dataSet.FCDAs)
			{
				foreach (AllocObject sourceDa in sourceDaList)
				{
					if (sourceDa.Matches(fcda))
					{
						result--;
						break;
					}
				}
			}
			return result;
		}


		public static int GetDataSetCount(SclIED ied)
		{
			int dataSetCount = 0;
			// Adds up the data sets of LNs directly under each access point and of the LN bases in
			// every logical device of that access point's server.
			foreach (SclAccessPoint ap in ied.AccessPoints)
			{
				if (ap.LNCount > 0)
				{
					foreach (SclLN ln in ap.LNs)
					{
						dataSetCount += ln.DataSetCount;
					}
				}
				if (ap.Server != null)
				{
					foreach (SclLDevice logDevice in ap.Server.LDevices)
					{
						if (logDevice.LNBaseCount > 0)
						{
							foreach (SclLNBase lnBase in logDevice.LNBases)
							{
								dataSetCount += lnBase.DataSetCount;
							}
						}
					}
				}
			}
			return dataSetCount;
		}


		public static PublishResultCode IsDataSetCreationAllowed(SclLNBase sourceLn)
		{
			if (sourceLn == null)
				return PublishResultCode.InvalidArguments;

			// Checks run in this order: GOOSE capability, ConfDataSet present, nonzero max,
			// existing count below max; the first check that fails returns its code. Example: max
			// "5" with 5 data sets gives DataSetMaxNumberReached.
			SclIED ied = sourceLn.get_Parent(SclClassIdNet.IED) as SclIED;

			if( !IEDTools.IsGooseCapable( ied, true ) )
			{
				return PublishResultCode.GooseConfigurationNotAllowed;
			}

			// How many DataSets do we already have...?
			// An IED without a ConfDataSet element may create none, as with a missing maximum below.
			if (ied.Services.ConfDataSet == null)
				return PublishResultCode.DataSetMaxNumberReached;
			int maxNumberDS = Helpers.TextHelper.GetSafeIntFromString(ied.Services.ConfDataSet.max);
			if( maxNumberDS == 0)
				return PublishResultCode.DataSetMaxNumberReached;
			
			if (DataSetTools.GetDataSetCount(ied) >= maxNumberDS)
				return PublishResultCode.DataSetMaxNumberReached;
			
			return PublishResultCode.CreationAllowed;
		}


		public static ArrayList FindMatchingGSEs(SclDataSet dataSet)
		{
			if (dataSet == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Fehler: Übergebener Parameter ist null", "FindMatchingPrivateGSEs");
				return null;
			}

			ArrayList lstGSEs = new ArrayList();
			ArrayList gseControls = DataSetTools.FindMatchingGSEControls(dataSet);
			foreach (SclGSEControl gseControl in gseControls)
			{
				lstGSEs.AddRange( SclObjectFinder.GetReferencingContainersByType(gseControl, SclClassIdNet.GSE) );
			}
			return lstGSEs;
		}

		
		public static ArrayList FindMatchingGSEControls(SclDataSet dataSet)
		{
			if (dataSet == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Fehler: Übergebener Parameter ist null", "FindMatchingGSEControls");
				return null;
			}

			return SclObjectFinder.GetReferencingContainersByType(dataSet, SclClassIdNet.GSEControl );
		}


		public static ArrayList FindMatchingPrivateGSEs(SclDataSet dataSet)
		{
			if (dataSet == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Fehler: Übergebener Parameter ist null", "FindMatchingPrivateGSE");
				return null;
			}

			ArrayList lstPrivateGSEs = new ArrayList();
			
			ArrayList lstGSEs = FindMatchingGSEs(dataSet);
			// Only GSEs whose parent is a ConnectedAP count; a private of that ConnectedAP is kept
			// when its type matches and its second parsed field equals the GSE's cbName.
			foreach (SclGSE gse in lstGSEs)
			{
				SclConnectedAP connAP = gse.Parent as SclConnectedAP;
				if( connAP != null)
				{
					foreach(SclPrivate prvt in connAP.Privates)
					{
						if (prvt.type != "Siemens-Application-GSEControl")
							continue;

						string[] result = PrivateTools.Parse( prvt, 2);
						if (result[1] == gse.cbName)
							lstPrivateGSEs.Add(prvt);
					}
				}
			}
			return lstPrivateGSEs;
		}


		public static SclLNBase FindMatchingControlParent(SclDataSet dataSet, SclClassIdNet controlType)
		{
			if (dataSet == null )
				return null;

			// GSE and sampled value controls map to LN0 of the data set's logical device, and log
			// and report controls map to the LN that holds the data set; other classes give null.
			switch(controlType)
			{
				case SclClassIdNet.GSEControl:
				case SclClassIdNet.SampledValueControl :
				{
					SclLDevice ld = dataSet.get_Parent(SclClassIdNet.LDevice) as SclLDevice;
					if (ld == null)
						return null;
					return ld.LN0;
				}
				
				case SclClassIdNet.LogControl:
				case SclClassIdNet.ReportControl:
				{
					return dataSet.Parent as SclLNBase;
				}
				default:
					return null;
			}
		}

		
		public static ArrayList FindMatchingPrivateReportCtrls(SclDataSet datSet)
		{
			if (datSet == null)
				return null;
			
			ArrayList returnList = new ArrayList();
			ArrayList reportControlList = SclObjectFinder.GetReferencingContainersByType(datSet, SclClassIdNet.ReportControl);
			// The whole search stops, returning what was found so far, at the first report control
			// that has no access point or does not have exactly one referencing ConnectedAP. A
			// private matches when its fourth field equals the control block name; the Contains
			// check adds each private only once.
			foreach (SclReportControl rptCtrl in reportControlList)
			{
				SclAccessPoint myAccessPoint = rptCtrl.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
				if (myAccessPoint == null)
					return returnList;
				
				ArrayList conAPList = SclObjectFinder.GetReferencingContainersByType(myAccessPoint, SclClassIdNet.ConnectedAP);
				if (conAPList.Count != 1)
					return returnList;
				
				SclConnectedAP conAp = conAPList[0] as SclConnectedAP;
				foreach (SclPrivate prvt in  conAp.Privates)
				{
					if (prvt.type != "Siemens-Application-ReportControl")
						continue;
					
					string[] result = PrivateTools.Parse( prvt, 4);
					if (result[3] == rptCtrl.name && !returnList.Contains(prvt))
						returnList.Add(prvt);
				}
			}
			return returnList;
		}

			
		public static string GetDAGroupForFCDA(SclFCDA fcda)
		{
			AllocObject sourceAllocObject = SclObjectFinder.GetSourceAllocObject(fcda);
			if (sourceAllocObject == null || sourceAllocObject.DO == null)
				return string.Empty;
			
			SclValueIdNet dataAttributeName = SclLinkInfos.GetValueId(SclObjectFinder.GetCDC(sourceAllocObject.DO));
			if (!SclLinkInfos.HasDAGroups(dataAttributeName))
				return string.Empty;

			ArrayList doGroupList = new ArrayList(SclLinkInfos.GetDAGroups(dataAttributeName));
			
			// Groups with value id 0 or without links are skipped. The first group that has a
			// source DA ending the full DO/DA name wins, so "stVal" matches "Pos.stVal"; with no
			// match the result is an empty string.
			foreach (SclValueIdNet groupAttrName in doGroupList)
			{
				if (groupAttrName == 0)
					continue;
			
				SclDALinkNet[] daLink = SclLinkInfos.GetDALinks(groupAttrName);
				if (daLink.Length == 0)
					continue;
				
				foreach (SclDALinkNet dAlinkItem in daLink)
				{
					string srcDa = SclLinkInfos.GetValue(dAlinkItem.SourceDA);
					if (sourceAllocObject.FullDoDaName.EndsWith(srcDa))
					{
						string grpDa = SclLinkInfos.GetValue(groupAttrName);
						return grpDa;
					}
				}
			}
			return string.Empty;
		}


		public static SclReportControl GetFirstConnectedReportControl(SclDataSet dataSet)
		{
			if (dataSet == null)
				return null;
			
			ArrayList reportList = SclObjectFinder.GetReferencingContainersByType(dataSet, SclClassIdNet.ReportControl);
			if (reportList.Count < 1)
				return null;

			return  reportList[0] as SclReportControl;
		}


		public static SclPrivate CreateConnApPrivate(SclLNBase lnBase, string applicationName, SclReportControl controlBlock)
		{
			// Content fields are the application name, LD inst, LN id and control block name;
			// FindMatchingPrivateReportCtrls compares that fourth field.
			if (lnBase == null || applicationName == string.Empty || controlBlock == null)
				return null;

			SclConnectedAP connAP = SclObjectFinder.GetConnectedApForLn(lnBase);
			if (connAP == null)
				return null;
			
			SclPrivate prvt = connAP.CreatePrivate(-1);
			if (prvt == null)
				return null;
			
			SclLDevice ld = controlBlock.get_Parent(SclClassIdNet.LDevice) as SclLDevice;
			if (ld == null)
				return null;

			prvt.type = "Siemens-Application-ReportControl";
			prvt.Content = PrivateTools.ComposeContent(applicationName, ld.inst, lnBase.Id, controlBlock.name);

			return prvt;
		}

		/// <summary>
		/// This function modifies the dataset object!
		/// Returns false if the dataset was already flagged.
		/// </summary>
		public static bool SetModifiedFlag(SclDataSet dataSet)
		{
			if( dataSet == null)
				return false;

			// Is the dataset already flagged..?
			if( !DataSetTools.HasModifiedFlag(dataSet) )
			{
				//..no it's not. Add a new private element.
				SclPrivate prv = dataSet.CreatePrivate(-1);
				if (prv == null)
					return false;
			
				//..Set the appropriate content.
				prv.type = "Siemens-DataSetModified";
				return true;
			}
			// The dataset is already flagged
			return false;
		}


		/// <summary>
		/// This function modifies the dataset object!
		/// </summary>
		public static bool UnsetModifiedFlag(SclDataSet dataSet)
		{
			if( dataSet == null)
				return false;

			// Is the dataset already flagged..?
			if( !DataSetTools.HasModifiedFlag(dataSet) )
			{
				// Everything is as we want
				return true;
			}

			//..Yes it is. Let's delete the element..
			SclPrivate privt = GetModifiedFlag(dataSet);
			if (privt == null)
				return false;

			if( privt.Parent.DeleteChild(privt) != SclErrorNet.Ok )
				return false;

			return true;
		}
		
		
		public static bool HasModifiedFlag(SclDataSet dataSet)
		{
			// Is this dataSet modified by FENBELIA..?
			return (DataSetTools.GetModifiedFlag(dataSet)!=null);
		}


		/// <summary>
		/// Returns the private element containing the modified flag.
		/// </summary>
		public static SclPrivate GetModifiedFlag(SclDataSet dataSet)
		{
			if(dataSet == null || dataSet.PrivateCount == 0)
				return null;

			foreach (SclPrivate privt in dataSet.Privates)
			{
				if(privt.type == "Siemens-DataSetModified")
					return privt;
			}
			return null;
		}

		/// <summary>
		/// This function modifies the dataset's parent objects!
		/// </summary>
		public static bool IncreaseConfigRevision(SclDataSet dataSet)
		{
			// For each DataSetRef of the data set, the confRev of the owning GSEControl or
			// ReportControl goes up by one: an empty value becomes "1" and "3" becomes "4". Other
			// owners are ignored, and the result is always true.
			foreach (SclRef sclRef in dataSet.RefList)
			{
				if( sclRef.ClassId == SclClassIdNet.DataSetRef)
				{
					switch(sclRef.Parent.ClassId)
					{
						case SclClassIdNet.GSEControl:
						{
							SclGSEControl gseControl = (SclGSEControl)sclRef.Parent;
							if (gseControl.confRev == string.Empty)
								gseControl.confRev = "1";
							else
							{
								int rev = TextHelper.GetSafeIntFromString(gseControl.confRev);
								rev++;
								gseControl.confRev = rev.ToString();
							}
						}
						break;

						case SclClassIdNet.ReportControl:
						{
							SclReportControl gseControl = (SclReportControl)sclRef.Parent;
							if (gseControl.confRev == string.Empty)
								gseControl.confRev = "1";
							else
							{
								int rev = TextHelper.GetSafeIntFromString(gseControl.confRev);
								rev++;
								gseControl.confRev = rev.ToString();
							}
						}
						break;
					}
				}
			}
			return true;
		}
		#endregion
	}
}
