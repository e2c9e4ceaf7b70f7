using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// AllocTools bundles methods to calculate allocations from the given application and to delete them.
	/// </summary>
	public class AllocTools
	{

		/// <summary>Private constructor to suppress instantiating this class from outside.</summary>
		private AllocTools()
		{
		}



		#region Methods related to the synchronization

		/// <summary>
		/// Returns information about all allocations of the given application.
		/// </summary>
		/// <param name="application">The application, whose allocations shall be returned.</param>
		/// <returns>Information about all allocations of the given application.</returns>
		public static Allocation[] GetAllocations(ApplicationBase application)
		{
			// Report and GOOSE allocations come first, then the application's private local
			// connections. A null application yields an empty array, never null.
			ArrayList allocs = new ArrayList();
			if (application != null)
			{
				// reports/goose
				allocs.AddRange(RebuildAllocationsByDataSets(application, application.DataSets));
				// local allocations
				allocs.AddRange(RebuildAllocationsByLConnections(application.PrivateLConnections, application.IsReport));
			}
			return (Allocation[])(allocs.ToArray(typeof(Allocation)));
		}

		/// <summary>
		/// Returns normalized allocations with original or fitted values.
		/// Normalized, because DO groups were evaluated for goose applications (with the given
		/// limitation of complete DA groups).
		/// </summary>
		/// <param name="app">The application from which the allocations shall be calculate.</param>
		/// <returns>Normalized allocations of the given application with original dependencies.</returns>
		public static ArrayList GetNormAllocationsSubnetIndependent(ApplicationBase app)
		{
			// Same per-dataset rebuild as RebuildAllocationsByDataSets, but Extend is called with
			// global = true, so subscribers are searched on every subnetwork rather than only the
			// application's own.
			ArrayList normAllocs = new ArrayList();
			// Without an application there are no datasets to read, so the empty list is returned
			// and Extend is skipped.
			if(app == null)
			{
				return normAllocs;
			}

			ArrayList lConns;
			ArrayList allocsOfDs;
			//all dataset
			foreach(SclDataSet ds in app.DataSets)
			{
				//all lConns for the dataset
				lConns = DataSetTools.GetSourceLConnections(ds, app.IsGOOSE);
				//Rebuild allocs with 
				allocsOfDs = RebuildAllocationsByLConnections(lConns, app.IsReport);
				normAllocs.AddRange(allocsOfDs);
			}
			return Extend(app, normAllocs, true);
		}

		/// <summary>
		/// Checks if at least one data object referenced by the dataset LNs is from a Garlalin4 or Garlalin5 device.
		/// </summary>
		/// <param name="dataSet">The data set to check</param>
		/// <returns>True if at least one data object referenced by the LNs in the dataset is from a Siemens device</returns>
		public static bool IsSiemensDeviceGOOSETarget(SclDataSet dataSet)
		{
			// Null filters are passed so that every local connection of the dataset is examined,
			// whatever its destination.
			ArrayList lnList = DataSetTools.GetLConnections(dataSet, null, null);
			foreach (LConnection lcon in lnList)
			{
				// A connection without a destination has no receiving IED and cannot decide the
				// result.
				if (lcon.Destination != null)
				{
					// Returns at the first Siemens destination, so the list is only fully walked
					// when none is found.
					SclIED destinationIED = lcon.Destination.get_Parent(SclClassIdNet.IED) as SclIED;
					if (IEDTools.IsSiemensDevice(destinationIED))
					{
						return true;
					}		
				}
			}
			return false;
		}

        /// <summary>
        /// Rebuilds all allocations found for the given data sets.
        /// </summary>
        /// <param name="app"> The associated application of the data sets</param>
        /// <param name="dataSets"> The data sets for whitch the allocations should be rebuilded</param>
        /// <returns>A list with all allocations found for the given datasets</returns>
        public static ArrayList RebuildAllocationsByDataSets(ApplicationBase app, SclDataSet[] dataSets)
		{
			// A null application or dataset array yields an empty list rather than null.
			ArrayList allocs = new ArrayList();
			if(app == null || dataSets == null)
			{
				return allocs;
			}
			ArrayList lConns;
			ArrayList allocsOfDs;
			//all dataset
			foreach(SclDataSet ds in dataSets)
			{
				//all lConns for the dataset
				lConns = DataSetTools.GetSourceLConnections(ds, app.IsGOOSE);
				//Rebuild allocs with 
				allocsOfDs = RebuildAllocationsByLConnections(lConns, app.IsReport);
				allocs.AddRange(allocsOfDs);
			}
			// Extend with global = false limits the subscriber search to app.SubnetworkName.
			return Extend(app, allocs, false);
		}

		/// <summary>
		/// Recalculates allocations referring to the list of local connections transferred.
		/// </summary>
		/// <param name="lConns">The list of local connections used as input base.</param>
		/// <param name="rebuildForReport">Flag that forces rebuilding for reports although DA group values provide this. ONLY FOR REPORTS AVAILABLE!</param>
		/// <returns>A list of rebuilded allocations.</returns>
		public static ArrayList RebuildAllocationsByLConnections(ArrayList lConns, bool rebuildForReport)
		{
			// Empty or null input yields an empty list, so callers can AddRange the result
			// unconditionally.
			ArrayList allocs = new ArrayList();
			if(lConns == null || lConns.Count == 0)
			{
				return allocs;
			}
			
			// Connections are handled per DO, so a DA group can only be assembled from connections
			// that share one DO.
			Hashtable hashDoList = GroupLConnsByDo(lConns);

			SclValueIdNet cdcVal;
			SclFCDA refFCDA;
			foreach(ArrayList dicLList in hashDoList.Values)
			{
				if(dicLList == null || dicLList.Count == 0)
				{
					continue;
				}
				// A zero CDC value leads to the per-DO path below unless HasDAGroups accepts zero.
				cdcVal = 0;
				// The first connection stands for the whole DO group, because all of them share
				// the DO key.
				refFCDA = ((LConnection)dicLList[0]).FCDA;

				if(refFCDA != null)
				{
					// For reports, a DO-level FCDA (empty daName) keeps cdcVal at zero, so it is
					// treated as a whole DO instead of being split into DA groups.
					if (!rebuildForReport || refFCDA.daName != string.Empty)
					{
						cdcVal = SclObjectFinder.GetCDC(refFCDA);
					}
				}
							
				// CDCs with defined DA groups are split into group allocations, and all others
				// become DO allocations.
				if(SclLinkInfos.HasDAGroups(cdcVal))
				{
					// Passing true means incomplete groups are not emitted but are handed back
					// into dicLList.
					int firstNewAlloc = allocs.Count;
					ParseDaGroups(dicLList, cdcVal, ref allocs, true);
					// Connections not taken by any complete DA group become DO allocations.
					ArrayList groupedLConns = new ArrayList();
					for (int i = firstNewAlloc; i < allocs.Count; i++)
					{
						groupedLConns.AddRange(((Allocation)allocs[i]).LConnections);
					}
					ArrayList leftLConns = new ArrayList();
					foreach (LConnection leftLConn in dicLList)
					{
						if (!groupedLConns.Contains(leftLConn) && !leftLConns.Contains(leftLConn))
						{
							leftLConns.Add(leftLConn);
						}
					}
					ParseDOs(leftLConns, ref allocs);
				}
				else
				{
					ParseDOs(dicLList, ref allocs); 
				}
			}

			return allocs;
		}

		/// <summary>
		/// Group given LConns to lists referring to their FCDAs DOs (i.e.: DO(CDC) where
		/// CDC = Common Data Class e.g. MV, StatusSPS, Beh).
		/// </summary>
		/// <param name="lConns">The list of local connections that will be grouped.</param>
		/// <returns>The lists of local connections grouped by DOs.</returns>
		private static Hashtable GroupLConnsByDo(ArrayList lConns)
		{
			Hashtable hashDoList = new Hashtable();
			if(lConns == null || lConns.Count == 0)
			{
				return hashDoList;
			}
			
			string key;
			foreach(LConnection lCon in lConns)
			{
				if(lCon != null)
				{
					key = lCon.GetDoKey();
					if(!hashDoList.Contains(key))
					{
						hashDoList.Add(key, new ArrayList());
					}
					((ArrayList)hashDoList[key]).Add(lCon);
				}
			}
			return hashDoList;
		}

		/// <summary>
		/// Parse the given local connection list for DA groups and build allocations from found
		/// DA group.
		/// </summary>
		/// <param name="lConnList">The local connection list, which shall be parsed for DA groups.</param>
		/// <param name="cdcVal">The SclValueId associated with the local connection list to parse.</param>
		/// <param name="allocs">A reference to the list of allocations, which shall be extended by allocations from DA groups.</param>
		/// <param name="onlyAllowCompleteDAGroups">Only allow complete DA groups flag</param>
		private static void ParseDaGroups(ArrayList lConnList, SclValueIdNet cdcVal, ref ArrayList allocs, bool onlyAllowCompleteDAGroups)
		{
			// Either list being null means there is nothing to parse or nowhere to store results.
			if(lConnList == null || allocs == null)
			{
				return;
			}

			//use cloned array list to iterate through (delete from original list in loop not possible)
			ArrayList availDaGroups = new ArrayList(SclLinkInfos.GetDAGroups(cdcVal));

			ListDictionary temp;
			Allocation buildAlloc;
			foreach(SclValueIdNet daGroupVal in availDaGroups)
			{
				// Each DA group is matched against the connections that are still in lConnList, so
				// the order of the groups matters.
				temp = SortLConnsForDaGroup(daGroupVal, lConnList);
				// this method will remove the found lConns in temp from within the lConnList 
				// in this loop and adds a new allocation
				buildAlloc = ComposeAllocationIfDaGroupComplete(daGroupVal, ref temp, ref lConnList, onlyAllowCompleteDAGroups);
				if(buildAlloc != null)
				{
					allocs.Add(buildAlloc);
				}
			}
		}

		/// <summary>
		/// Sort the given local connection list and bind them to the DA values assigned to them.
		/// </summary>
		/// <param name="lConnList">The local connection list, which shall be used for sorting.</param>
		/// <param name="daGroupVal">The DA group value for which a complete allocation shall be built</param>
		/// <returns>A hashtable with DA group values binded to their assigned local connections. </returns>
		private static ListDictionary SortLConnsForDaGroup(SclValueIdNet daGroupVal, ArrayList lConnList)
		{
			// The dictionary holds at most one key, daGroupVal, and that key is present only if
			// something matched.
			ListDictionary lConnDic = new ListDictionary();
			if(lConnList == null || lConnList.Count == 0)
			{
				return lConnDic;
			}

			ArrayList dALinks;
			string daLinkName;
			SclValueIdNet daGroupIfAvail;
			// for virtual sources
			if (((LConnection)lConnList[0]).VirtDAGroup != string.Empty)
			{
				foreach (LConnection lconn in lConnList)
				{
					if (lconn.VirtDAGroup == SclLinkInfos.GetValue(daGroupVal))
					{
						if (!lConnDic.Contains(daGroupVal))
						{
							lConnDic.Add(daGroupVal, new ArrayList());
						}
						((ArrayList)lConnDic[daGroupVal]).Add(lconn);
					}
				}
			}
			// compare sclfcdas
			else
			{
				// For each DA link, the first connection whose full DO/DA name ends in
				// ".<sourceDA>" is taken. For example, a link on "stVal" matches "Pos.stVal".
				dALinks = new ArrayList(SclLinkInfos.GetDALinks(daGroupVal));
				foreach (SclDALinkNet link in dALinks)
				{
					// The leading dot keeps a DA name from matching the tail of a longer name.
					daLinkName = "." + SclLinkInfos.GetValue(link.SourceDA);
					foreach (LConnection lconn in lConnList)
					{
						string tmp = AllocObject.GetFullDoDaName(lconn.FCDA);
						if (tmp.EndsWith(daLinkName))
						{
							daGroupIfAvail = daGroupVal;
							if (!lConnDic.Contains(daGroupIfAvail))
							{
								lConnDic.Add(daGroupIfAvail, new ArrayList());
							}
							((ArrayList)lConnDic[daGroupIfAvail]).Add(lconn);
							// Only one connection is taken per link, so the count can equal the
							// link count only when every link is matched once.
							break;
						}
					}
				}
			}
			return lConnDic;
		}

		/// <summary>
		/// Compose one allocation per DA group if DA group evaluation was complete.
		/// </summary>
		/// <param name="daGroupVal">The DA group for which the allocations shall be composed if complete.</param>
		/// <param name="lConnDic">The dictionary connecting all allocation parts with the DA group they belong to.</param>
		/// <param name="lConnList">The list of local connections the remaining (not allocateable) elements shall be added to.</param>
		/// <param name="onlyAllowCompleteDAGroups">Only allow complete DA groups flag</param>
		/// <returns>The newly composed allocation if applicable, otherwise null.</returns>
		private static Allocation ComposeAllocationIfDaGroupComplete(SclValueIdNet daGroupVal, ref ListDictionary lConnDic, ref ArrayList lConnList, bool onlyAllowCompleteDAGroups)
		{
			// lConnDic comes from SortLConnsForDaGroup and holds at most one key, so the loop runs
			// at most once and ends with a return or a break.
			ArrayList clonedLConnList;
			bool isComplete;
			foreach(SclValueIdNet val in lConnDic.Keys)
			{
				clonedLConnList = lConnDic[val] as ArrayList;
				if(clonedLConnList == null)
				{
					continue;
				}

				// The group counts as complete when one connection was matched for every DA link
				// of the group.
				isComplete = (clonedLConnList.Count == SclLinkInfos.GetDALinks(daGroupVal).Length);

				// for virtual dagroup allocs
				if (clonedLConnList.Count > 0)
				{
					// Virtual DA group connections always count as complete, whatever their
					// number.
					isComplete |= (((LConnection)clonedLConnList[0]).VirtDAGroup != string.Empty);
				}
				if(isComplete)
				{
					Allocation alloc = new Allocation(lConnDic[val] as ArrayList, SclLinkInfos.GetValue(daGroupVal), true);
					//remove it from the list to which remaining elements are added at the end ...
					lConnDic.Remove(val);
					return alloc;
				}
				// Incomplete connections are appended back to the caller's list, so a later DA
				// group in the loop can still claim them.
				if(onlyAllowCompleteDAGroups)
				{
					//add remaining elements to the list calling this method ...
					lConnList.AddRange(lConnDic[val] as ArrayList);
					lConnDic.Remove(val);
					break;
				}
				else //onlyAllowCompleteDAGroups = false, keep incomplete evaluations
				{
					Allocation alloc = new Allocation(lConnDic[val] as ArrayList, SclLinkInfos.GetValue(daGroupVal), false);
					//remove it from the list to which remaining elements are added at the end ...
					lConnDic.Remove(val);
					return alloc;
				}
			}
			//not complete ...
			return null;
		}

		/// <summary>
		/// Parse DO elements found and build allocations from them, because they are left unparsed in the
		/// previous DA group evaluating loops ...
		/// But may contain CDCs not defined in DA group tag as well ... 
		/// Append them one by one ...
		/// </summary>
		/// <param name="allocList">A reference to the list of allocations, which shall be extended by allocations built of DOs.</param>
		/// <param name="lConnList">The list of local connections built of DOs to parse.</param>
		private static void ParseDOs(ArrayList lConnList, ref ArrayList allocList)
		{
			if(lConnList == null || lConnList.Count == 0 || allocList == null)
			{
				return;
			}
			LConnection lCon = lConnList[0] as LConnection;
			if(lCon == null)
			{
				return;
			}
			// Only the first connection's CDC is checked, because the list is grouped by DO.
			SclValueIdNet cdcVal = SclObjectFinder.GetCDC(lCon.FCDA);
			// if not a primitive CDC or by an associated structure managed extref we are ready
			if (cdcVal != 0 || lCon.DestinationDONameIFAvail != null)
			{
				allocList.Add(new Allocation(lConnList, true));
				return;
			}
			// in other cases we must build an allocation per fcda
			ArrayList temp = new ArrayList();
			// Primitive data gets one allocation per FCDA. The same temp list is cleared and
			// refilled each time, so Allocation must copy its contents for this to work.
			foreach (LConnection lConn in lConnList)
			{
				temp.Clear();
				temp.Add(lConn);
				allocList.Add(new Allocation(temp, true));
			}
		}

		/// <summary>
		/// Extends the transferred source allocates by the available destinations, i.e., all connections found
		/// are added step by step to the source allocations. The return value of this function may contain
		/// more allocations since many to many allocations are possible and due to that the source allocation
		/// has to be copied as many times as there are destinations.
		/// </summary>
		/// <param name="app">The application, for which all (sub-network independent) allocations shall be built.</param>
		/// <param name="sourceAllocList">The source allocations, which shall be extended by further destinations.</param>
		/// <param name="global">True = all networks will be used for exploration.</param>
		/// <returns>The final source allocations with all destinations added.</returns>
		private static ArrayList Extend(ApplicationBase app, ArrayList sourceAllocList, bool global)
		{
			// A null source list gives null, and a missing application returns the sources
			// unextended.
			if(sourceAllocList == null)
			{
				return null;
			}
			if (app == null)
			{
				return sourceAllocList;
			}
			ArrayList extendedList = new ArrayList();
			
			string deviceName = app.Name;
			string subNetName = global ? null : app.SubnetworkName;

			ListDictionary allocDestHash;
			ArrayList allocDestExtRefs;
			SclValueIdNet daGroup;
			ArrayList dALinks;
			string daLinkName;
			ArrayList destExtRefs;
			DictionaryEntry primaryDicEntry;
			ArrayList primaryExtRefs;
			Hashtable extRefsGroupedByDo;
			Allocation extAlloc;
			//figure out all fcdas with ext refs
			foreach(Allocation alloc in sourceAllocList)
			{
				// Keys are FCDAKey instances, and each one refers to a single FCDA, or an FCDA
				// plus one DA link, together with its subscriber ExtRefs.
				allocDestHash = new ListDictionary();
				// hash table connecting an allocated fcda via allocated destination extrefs?
				foreach(LConnection lCon in alloc.LConnections)
				{
					if (lCon.FCDA != null)
					{
						// no DA group
						if (lCon.VirtDAGroup == string.Empty)
						{
							allocDestExtRefs = new ArrayList();
							// An empty DA name asks for subscribers of the FCDA as a whole.
							allocDestExtRefs.AddRange(SclObjectFinder.GetSubscribedExtRefs(lCon.FCDA, deviceName, subNetName, false, string.Empty));
							allocDestHash.Add(new FCDAKey(lCon.FCDA, string.Empty), allocDestExtRefs);
						}
							// DA group found
						else
						{
							// For a virtual group, subscribers are searched per DA link, so every
							// member DA gets its own key.
							daGroup = SclLinkInfos.GetValueId(lCon.VirtDAGroup);
							dALinks = new ArrayList(SclLinkInfos.GetDALinks(daGroup));
							foreach(SclDALinkNet link in dALinks)
							{
								//find appropriate destination extrefs for each dalink ...
								daLinkName = SclLinkInfos.GetValue(link.SourceDA);
								destExtRefs = new ArrayList();
								destExtRefs.AddRange(SclObjectFinder.GetSubscribedExtRefs(lCon.FCDA, deviceName, subNetName, false, daLinkName));
								allocDestHash.Add(new  FCDAKey(lCon.FCDA, daLinkName), destExtRefs);
							}
						}
					}
				}

				// find allocation with least destinations to handle primary multi destinations first
				primaryDicEntry = ExtractPrimaryDicEntry(allocDestHash);
				primaryExtRefs  = primaryDicEntry.Value as ArrayList;
				// primaryExtRefs is null when there were no keys at all, and then the allocation
				// is dropped from the result.
				if (primaryExtRefs != null)
				{
					// The primary key is removed so that ExtendWithDestinations only searches the
					// remaining FCDAs for partners.
					allocDestHash.Remove(primaryDicEntry.Key);
					// With no subscribers, the source allocation is kept unchanged as a
					// source-only entry.
					if (primaryExtRefs.Count == 0)
					{
						extendedList.Add(alloc);
						continue;
					}
					extRefsGroupedByDo = GroupExtRefsByDestDO(primaryExtRefs);
					// One extended allocation is made per destination DO. For example, 3 receiving
					// DOs turn 1 source allocation into 3.
					foreach(ArrayList extRefListOfDoGroup in extRefsGroupedByDo.Values)
					{
						extAlloc = ExtendWithDestinations(alloc, extRefListOfDoGroup, primaryDicEntry, allocDestHash);
						extendedList.Add(extAlloc);
					}
				}
			}
			
			return extendedList;
		}

		/// <summary>
		/// Sort the given list of service extension references by DO path, i.e., all extRefs
		/// pointing to the same DO are bound in one list assigned to their DO path as key.
		/// </summary>
		/// <param name="extRefList">The ext ref list which shall be grouped by DO path.</param>
		/// <returns>The dictionary of ext ref lists grouped by DO path.</returns>
		private static Hashtable GroupExtRefsByDestDO(ArrayList extRefList)
		{
			Hashtable extRefListsGroupedByDoPath = new Hashtable();
			string key;
			foreach (SclExtRef extRef in extRefList)
			{
				// The destination DO path is used as the grouping key.
				key = LConnection.GetDestinationTextRef(extRef).DoPath();
				// An ExtRef with an empty intAddr always gets its own unique key, so it is never
				// grouped with others.
				if(extRef.intAddr == string.Empty)
				{
					key = System.Guid.NewGuid().ToString();
					extRefListsGroupedByDoPath.Add(key, new ArrayList());
				}
				else if (!extRefListsGroupedByDoPath.ContainsKey(key))
				{
					extRefListsGroupedByDoPath.Add(key, new ArrayList());
				}
				((ArrayList)extRefListsGroupedByDoPath[key]).Add(extRef);
			}
			return extRefListsGroupedByDoPath;
		}

		/// <summary>
		/// Extend the source allocation with the destination extRefs as available and
		/// build new extended allocations accordingly.
		/// </summary>
		/// <param name="sourceAlloc">The source allocation, which shall be extended by destinations.</param>
		/// <param name="primaryExtRefs">The recent primary destination list (the list containing less destination to be able to get started).</param>
		/// <param name="fcdaExtRefListDic">The dictionary of allocated FCDAs and lists of all destination external references available for respective FCDA.</param>
		/// <returns>The dictionary of extended allocations, whose source FCDAs are connected to their destinations built.</returns>
		private static Allocation  ExtendWithDestinations(Allocation sourceAlloc, ArrayList primaryExtRefs, DictionaryEntry primaryDicEntry, ListDictionary fcdaExtRefListDic)
		{
			// Returns null for missing or empty input, and Extend adds that null to its list
			// unchanged.
			if(sourceAlloc == null || primaryExtRefs == null || fcdaExtRefListDic == null || primaryExtRefs.Count == 0)
			{
				return null;
			}
			ArrayList lConns = new ArrayList();
			SclExtRef firstExtRef;

			firstExtRef = primaryExtRefs[0] as SclExtRef;
			SclFCDA fcda = ExtractFcdaFromKey(primaryDicEntry);
			string daGroupName = string.Empty;
			// The virtual DA group name is taken from the first source connection and passed on to
			// the new connections.
			if (sourceAlloc.LConnections.Length > 0)
			{
				daGroupName = sourceAlloc.LConnections[0].VirtDAGroup;
			}
			lConns.Add(new LConnection(fcda, firstExtRef, daGroupName));

			// dupliecate allocation for the list
			if (primaryExtRefs.Count > 1 && fcda.daName == string.Empty)
			{
				foreach(SclExtRef primaryExtRef in primaryExtRefs)
				{
					if (primaryExtRef != firstExtRef)
					{
						lConns.Add(new LConnection(fcda, primaryExtRef, daGroupName));
					}
				}
			}
			else
			{
				//search for all refs to the same destination but with different destination FCDA
				AllocObject allocObject1 = SclObjectFinder.GetDestinationAllocObject(firstExtRef);
				SclExtRef foundExtRef;
				AllocObject allocObject2;
				SclFCDA foundFcda;
				foreach (DictionaryEntry entry in fcdaExtRefListDic)
				{
					ArrayList list = entry.Value as ArrayList;
					if(list != null)
					{
						foundExtRef = null;
						foreach(SclExtRef extRef in list)
						{
							allocObject2 = SclObjectFinder.GetDestinationAllocObject(extRef);
							if(allocObject1 != null && allocObject2 != null && allocObject1.EqualsDO(allocObject2))
							{
								foundFcda = ExtractFcdaFromKey(entry);
								lConns.Add(new LConnection(foundFcda, extRef));
								foundExtRef = extRef;
								break;
							}
						}
						if (foundExtRef != null)
						{
							// The matched ExtRef is removed from the shared list, so a later
							// destination group of the same source cannot take it again.
							list.Remove(foundExtRef);
						}
					}
				}
			}
			// The DA group name and completeness are copied from the source allocation.
			return new Allocation(lConns, sourceAlloc.DAGroupName, sourceAlloc.Complete);
		}

		private static SclFCDA ExtractFcdaFromKey(DictionaryEntry fcdaDicEntry)
		{
			FCDAKey fcdaKey = fcdaDicEntry.Key as FCDAKey;
			// A missing key or ID structure gives null instead of throwing.
			if (fcdaKey == null || fcdaKey.IdStructArray == null)
			{
				return null;
			}
			return SclObjectFinder.ResolveIdStructArray(fcdaKey.IdStructArray) as SclFCDA;
		}

		private static DictionaryEntry ExtractPrimaryDicEntry(ListDictionary allocDestHash)
		{
			// A key of 0 with a null value tells the caller that nothing was found.
			DictionaryEntry primaryBridalDoc = new DictionaryEntry(0, null);
			if(allocDestHash == null || allocDestHash.Count == 0)
			{
				return primaryBridalDoc;
			}
			int min = int.MaxValue;
			ArrayList list = null;
			foreach (DictionaryEntry bridalDoc in allocDestHash)
			{
				list = bridalDoc.Value as ArrayList;
				if(list != null)
				{
					// The strict "<" keeps the first entry when counts are tied, so among equal
					// counts the earlier entry wins.
					if(list.Count < min)
					{
						min = list.Count;
						primaryBridalDoc = bridalDoc;
					}
				}
			}
			return primaryBridalDoc;
		}

		/// <summary>
		/// The class does not override Equals, so each instance is a distinct ListDictionary key,
		/// and several DA links on one FCDA never collide.
		/// </summary>
		private class FCDAKey
		{
			string m_daGroupName = string.Empty;
			SclIdStructNet[] m_idStructArray = new SclIdStructNet[0];
			public SclIdStructNet[] IdStructArray
			{
				get
				{
					return m_idStructArray;
				}
			}
			public FCDAKey(SclFCDA fcda, string daGroupName)
			{
				m_daGroupName = daGroupName;
				if(fcda == null)
				{
					return;
				}
				m_idStructArray = fcda.IdStructArray;
			}
			
		}

		/// <summary>
		/// Create a list of allocations found with normally not existing ExtRefs in the Scl 
		/// part of a reference application ...
		/// </summary>
		/// <param name="allocations">The allocations found for the given SCD ...</param>
		/// <returns>The source CDCs of the given list of allocations.</returns>
		public static ArrayList CreateSelectionCdcList(ArrayList allocations, bool source)
		{
			ArrayList cdcValues = new ArrayList();
			if(allocations == null)
			{
				return cdcValues;
			}
			SclValueIdNet myValue;
			foreach (Allocation alloc in allocations)
			{
				myValue = source ? alloc.SourceCdcVal : alloc.DestinationCdcVal;
				// Zero CDC values and duplicates are skipped, so each CDC appears once, in
				// first-seen order.
				if(myValue != 0 && !cdcValues.Contains(myValue))
				{
					cdcValues.Add(myValue);
				}
			}
			return cdcValues;
		}
	
		#endregion



		#region Methods related to the deletion

		/// <summary>
		/// Removes all references from all ln's to extrefs, which don't exist anymore in the scl document. The method
		/// is required after deleting external references while deleting allocations (from the deletion class).
		/// </summary>
		/// <returns></returns>
		public static bool RemoveInvalidExtRefPrivates()
		{
			// Without a loaded SCD there is nothing to clean up, and false is returned.
			if (SclObjectFinder.ScdScl == null)
			{
				return false;
			}
			Hashtable extRefString2Priv;
			foreach (SclIED ied in SclObjectFinder.ScdScl.IEDs)
			{
				foreach (SclAccessPoint ap in ied.AccessPoints)
				{
					foreach (SclLNBase lBase in SclObjectFinder.GetAllLNs(ap))
					{
						// Only LNs that have an Inputs section can carry ExtRef annotations.
						if (lBase.Inputs != null)
						{
							// What remains after removing every identifier still backed by an
							// ExtRef is the set of orphaned annotations, and these are deleted.
							extRefString2Priv = CreateIdentString2ExtRefHashtable(lBase);
							RemoveReferencedPrivatesFromHashtable(lBase, ref extRefString2Priv);
							RemoveUnusedExtRefPrivates(extRefString2Priv);
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Creates a hashtable containing external reference identifiers as keys and SclPrivates of type SIEMENS_PRIVATE_EXTREF as values.
		/// </summary>
		/// <param name="lnBase">The LN node to use.</param>
		/// <returns>A Hashtable containing external reference identifiers as keys and SclPrivates of type SIEMENS_PRIVATE_EXTREF as values.</returns>
		private static Hashtable CreateIdentString2ExtRefHashtable(SclLNBase lnBase)
		{
			Hashtable extRefString2SclPrivate = new Hashtable();
			if(lnBase == null || lnBase.Inputs == null)
			{
				return extRefString2SclPrivate;
			}
			string value;
			foreach(SclPrivate priv in lnBase.Inputs.Privates)
			{
				if (priv.type != "Siemens-ExtRef-Application")
				{
					continue;
				}
				// An empty identifier falls back to the instance index, so the entry is still
				// kept.
				value = PrivateTools.Parse(priv, 1)[0];
				if (value == string.Empty)
				{
					value = priv.InstanceIndex.ToString();
				}
				if (extRefString2SclPrivate.ContainsKey(value))
				{
					// A duplicate identifier gets a GUID appended, so both annotations are kept.
					// The suffixed key can never match an ExtRef, so the duplicate is always
					// deleted as unused.
					value += System.Guid.NewGuid().ToString();
				}
				if (!extRefString2SclPrivate.ContainsKey(value))
				{
					extRefString2SclPrivate.Add(value, priv);
				}
			}
			return extRefString2SclPrivate;
		}

		/// <summary>
		/// Removes keys from "identString2ExtRef" for each SclExtRef specified in "lnBase". The key is created based on the
		/// external reference's identifier, which can be created by SclObjectFinder.GetExtRefIdentString(SclExtRef).
		/// </summary>
		/// <param name="lnBase"></param>
		/// <param name="identString2ExtRef"></param>
		private static void RemoveReferencedPrivatesFromHashtable(SclLNBase lnBase, ref Hashtable identString2ExtRef)
		{
			if(lnBase == null || lnBase.Inputs == null || identString2ExtRef == null)
			{
				return;
			}
			string key;
			foreach(SclExtRef extRef in lnBase.Inputs.ExtRefs)
			{
				key = SclObjectFinder.GetExtRefIdentString(extRef);
				if(identString2ExtRef.ContainsKey(key))
				{
					identString2ExtRef.Remove(key);
				}
			}
		}

		/// <summary>
		/// Removes unused external reference adaption containers (type="Siemens-ExtRef-Application").
		/// </summary>
		/// <param name="identString2ExtRef">A Hashtable containing external reference identifiers as keys and SclPrivates of type 
		/// SIEMENS_PRIVATE_EXTREF as values (which shall be removed).</param>
		/// <returns>True if no ExtRef SclPrivate couldn't be removed, once an element could not be removed false will be returned (ensures
		/// that everything was working as expected).</returns>
		private static bool RemoveUnusedExtRefPrivates(Hashtable identString2ExtRef)
		{
			if(identString2ExtRef == null)
			{
				return false;
			}
			bool success = true;
			// Deletion continues after a failure, so one bad entry does not stop the others.
			foreach(SclPrivate priv in identString2ExtRef.Values)
			{
				if (priv.Parent.DeleteChild(priv) != SclErrorNet.Ok)
				{
					success = false;
				}
			}
			return success;
		}


		/// <summary>
		/// Fill an allocation list with single allocations for each given DO element or build an entry for an existing
		/// DA group, for which a DO is found for ALL DAs ...
		/// </summary>
		/// <param name="sourceLnBase">The LLN0 the source DO belongs to</param>
		/// <param name="sourceDO">The source DO</param>
		/// <param name="DAGroupName">The DA group name</param>
		/// <returns></returns>
		public static ArrayList FillSourceAllocObjectList(SclLNBase sourceLnBase, SclDO sourceDO, string DAGroupName)
		{
			if(sourceLnBase == null || sourceDO == null)
			{
				return null;
			}
			SclDALinkNet[] links = GetSourceDALinks(sourceDO, DAGroupName);
			ArrayList allocObjestsArray = new ArrayList();
			string name;
			AllocObject aObj;
			foreach(SclDALinkNet link in links)
			{
				name = SclLinkInfos.GetValue(link.SourceDA);
				aObj = new AllocObject(sourceLnBase, sourceDO, null);
				if(SclObjectFinder.AllocObjectExists(sourceDO.RefDOType, name, ref aObj))
				{
					allocObjestsArray.Add(aObj);
				}
			}
			//maybe not all dalinks could be found ...
			if(links.Length != allocObjestsArray.Count)
			{
				return null;
			}
			return allocObjestsArray;
		}

		/// <summary>
		/// Build an allocation alement for the given DO, which has no DA group assigned ...
		/// </summary>
		/// <param name="sourceLnBase">The  LLN0 the source DO belongs to</param>
		/// <param name="sourceDO">The source DO</param>
		/// <returns></returns>
		public static ArrayList FillSourceAllocObjectList(SclLNBase sourceLnBase, SclDO sourceDO)
		{
			if(sourceLnBase == null || sourceDO == null)
			{
				return null;
			}
			// The links are looked up here but not used. Only the DO-level object with its FC is
			// returned.
			SclDALinkNet[] links = GetSourceDALinks(sourceDO, string.Empty);
			ArrayList allocObjestsArray = new ArrayList();
			AllocObject aObj = new AllocObject(sourceLnBase, sourceDO, null);

			aObj.FcName = SclObjectFinder.GetSourceFcName(sourceDO);
			allocObjestsArray.Add(aObj);
			return allocObjestsArray;
		}

		public static SclDALinkNet[] GetSourceDALinks(SclDO sourceDO, string DAGroupName)
		{
			SclValueIdNet valId = 0;
			// An explicit DA group name takes priority, and otherwise the DO's CDC selects the
			// links.
			if(DAGroupName != string.Empty && DAGroupName != null)
			{
				valId = SclLinkInfos.GetValueId(DAGroupName);
			}
			else
			{
				valId = SclLinkInfos.GetValueId(SclObjectFinder.GetCDC(sourceDO));
			}
			return SclLinkInfos.GetDALinks(valId);
		}
		
		public static bool FillDeletableMovableLists(Allocation[] allocations, out ArrayList sourceNonDeletable, out ArrayList sourceDeletable)
		{
			sourceNonDeletable = new ArrayList();
			sourceDeletable = new ArrayList();
			if (allocations == null)
			{
				return true;
			}
			bool existsNotCompletelyDeletableAllocation = false;
			foreach(Allocation alloc in allocations)
			{
				// The result is true only when every allocation's source can be deleted.
				if(!alloc.SourceDeletable)
				{
					sourceNonDeletable.Add(alloc);
					existsNotCompletelyDeletableAllocation = true;
				}
				else
				{
					sourceDeletable.Add(alloc);
				}
			}
			return !existsNotCompletelyDeletableAllocation;
		}


		public static void FindVirtualDAGroupAllocations(Allocation[] allocs2Delete, ApplicationBase application, Allocation[] allocationsInApp, bool deleteSource,	out ArrayList allocsWithDependencies, out ArrayList dependantAllocs)
		{
			allocsWithDependencies = new ArrayList();
			dependantAllocs = new ArrayList();

			// Dependencies are only looked for when sources are being deleted.
			if (allocs2Delete == null || application == null || !deleteSource)
			{
				return;
			}

			// Collects the base names of virtual DA group sources that are being deleted.
			ArrayList alreadyFoundSources = new ArrayList(allocs2Delete);
			ArrayList daGroupNames = new ArrayList();
			foreach (Allocation alloc in alreadyFoundSources)
			{
				if (alloc.VirtualDAGroup != string.Empty)
				{
					if (!daGroupNames.Contains(alloc.SourceNameWithoutDAGroup))
					{
						daGroupNames.Add(alloc.SourceNameWithoutDAGroup);
					}
					if(!allocsWithDependencies.Contains(alloc.SourceName))
					{
						allocsWithDependencies.Add(alloc.SourceName);
					}
				}
			}

			foreach (Allocation allocation in allocationsInApp)
			{
				// Other allocations in the application that share a base name but are not in the
				// deletion set are reported as dependent.
				if (allocation.VirtualDAGroup != string.Empty && 
					!allocsWithDependencies.Contains(allocation.SourceName) && 
					daGroupNames.Contains(allocation.SourceNameWithoutDAGroup) && 
					!dependantAllocs.Contains(allocation))
				{
					dependantAllocs.Add(allocation);
				}
			}
		}

		public static void DetectLastFCDAs(Allocation[] allocs, ApplicationBase application, Allocation[] allocsInApp, ArrayList dependantAllocs, bool deleteSources, bool deleteDestinations, out bool lastAllocs, out ArrayList destAllocs)
		{
			lastAllocs = false;
			destAllocs = new ArrayList();
			
			// Siemens applications and destination-only deletion never report last FCDAs.
			if (application.IsSiemensApplication || !deleteSources) 
			{
				return;
			}

			ArrayList tmpAllocs = new ArrayList();
			foreach(Allocation alloc in allocs)
			{
				if(alloc.HasDestinationOnly)
				{
					tmpAllocs.Add(alloc);
				}
			}
			// Destination-only allocations in the request are subtracted from the application's
			// count. If the counts do not line up, these are not the application's last
			// allocations.
			if(allocs.Length != (allocsInApp.Length - tmpAllocs.Count))
			{
				return;
			}

			lastAllocs = true;

			foreach (Allocation alloc in allocsInApp)
			{
				// When destinations are kept, allocations that still have destinations are
				// returned so the caller can handle them.
				if (alloc.HasDestination && !deleteDestinations)
				{
					destAllocs.Add(alloc);
				}
			}
		}

		#endregion
	}
}
