/*
 * Restores the original SCD model after IEDs were updated or deleted. SaveData takes a snapshot
 * into the virtual SCD and saves the private entries, and RestoreData merges that snapshot back.
 * The merge makes two passes over the IEDs of the virtual SCD: sources (DataSets, FCDAs, control
 * blocks, GSE/SMV entries, IEDName references) first, then destinations (IntAdr privates, ExtRefs,
 * ClientLNs). Each virtual element is matched to its equivalent in the original through VirtualScd
 * and copied over when missing. Invalid elements are collected, deleted in batches and reported
 * through the MergeTools tables. The static RemoveUnusedElements is a separate cleanup of control
 * blocks, GSE/SMV entries and privates left without references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Siemens.EVDAVIO;

using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Msg;



namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
	/// <summary>
	/// This Class updates all IEDS and allows the revert of the proecces livecycle
	/// </summary>
	internal class UpdaterIEDs : IUpdate
	{
		/// <summary>
		/// Cache of the applications returned by ApplicationBase.GetApplications, filled on the
		/// first ApplicationExists call and then reused for the life of this instance, so
		/// applications created later are not seen by it.
		/// </summary>
		private ArrayList m_applicationsInRealScd = null;

		#region c'tors

		/// <summary>
		/// Nothing is built here; the only state, the application cache, is filled lazily.
		/// </summary>
		public UpdaterIEDs()
		{
		}

		#endregion c'tors
		
		#region Methods of IUpdate

		/// <summary>
		/// Returns true at once when no IED was deleted or updated; otherwise builds the virtual
		/// SCD and then saves privates, and the &amp;&amp; short-circuit skips saving privates when
		/// creating the virtual SCD fails.
		/// </summary>
		public bool SaveData()
		{
			// Same guard as in RestoreData, so a restore is only attempted when a save could have
			// produced a virtual SCD.
			if (ProjectFileManager.Instance.DeletedIedNames.Count == 0 && ProjectFileManager.Instance.UpdatedIedNames.Count == 0)
				return true;
			return (MakeVirtScd() && PrivateGuardian.Instance.SavePrivates());
		}
		
		/// <summary>
		/// Counterpart of SaveData: when the project lists no deleted or updated IED there is
		/// nothing to merge back and true is returned.
		/// </summary>
		public bool RestoreData()
		{
			if (ProjectFileManager.Instance.DeletedIedNames.Count == 0 && ProjectFileManager.Instance.UpdatedIedNames.Count == 0)
				return true;
			return MergeFromVirtScd();
		}
		#endregion Methods of IUpdate

		#region IUpdate support methods

		#region Creation of updated SCD file
		private bool MakeVirtScd()
		{
			return VirtualScd.Instance.Create();
		}
		#endregion Creation of updated SCD file
		
		#region Merging Virtual SCD back into orig SCD

		/// <summary>
		/// Runs the restore chain: check that the virtual SCD exists, restore privates, merge
		/// sources, merge destinations, then purge the reporter controller. Any failing step
		/// returns false at once, so later steps and the purge do not run.
		/// </summary>
		private bool MergeFromVirtScd()
		{
			if (VirtualScd.Instance.ScdSCL == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Virtual Scd-File is not present", "MergeFromvirtScd");
				return false;
			}

			if (!PrivateGuardian.Instance.RestorePrivates())
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Merging of Private Entries failed", "MergeFromVirtScd");
				return false;
			}

			//the order of next call (MergeSources & MergeDestinations) is important!
			if (!MergeSources())
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Merging of Source Elements (DataSets and ControlBlocks) failed", "MergeFromVirtScd");
				return false;
			}

			if (!MergeDestinations())
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Merging of Destination Elements (ExtRefs and Privates) failed", "MergeFromVirtScd");
				return false;
			}

			// Reached only when every merge step succeeded; an earlier false return leaves the
			// controller untouched.
			UpdateReporterController.Instance.Purge();

			return true;
		}

		/// <summary>
		/// For each virtual IED, merges its DataSets first and then the IEDName elements
		/// referencing it. The first failure ends the loop, and IEDs merged earlier in the loop
		/// keep their changes.
		/// </summary>
		private bool MergeSources()
		{
			foreach (SclIED virtIed in VirtualScd.Instance.ScdSCL.IEDs)
			{
				if (!MergeIEDSources(virtIed))
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error merging IED: " + virtIed.IdNamePath, "MergeSources");
					return false;
				}
				
				if (!MergeIEDRefs(virtIed))
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error merging IEDRefs: " + virtIed.IdNamePath, "MergeSources");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Re-creates or checks the IEDName elements that reference the given virtual IED. For each
		/// one, the original equivalent is looked up. If it exists, it is completed and checked. If
		/// it is missing and the IED was deleted, the invalid names at the original parent are
		/// collected. If it is missing and the IED still exists, it is copied into the original
		/// parent. Names left unresolved are deleted together at the end.
		/// </summary>
		private bool MergeIEDRefs(SclIED virtIED)
		{
			if (virtIED == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtIED", "MergeIedRefs");
				return false;
			}

			// Null here means the IED has no equivalent in the original SCD, which selects the
			// deleted-IED branch below.
			SclIED origIED = VirtualScd.Instance.FindEquivalentInOrigScd(virtIED) as SclIED;

			ArrayList toBeReferesheds = new ArrayList();

			ArrayList referencingNames = SclObjectFinder.GetReferencingContainersByType(virtIED, SclClassIdNet.IEDName);
			foreach (SclIEDName virtIEDName in referencingNames)
			{
				SclIEDName origIEDName = VirtualScd.Instance.FindEquivalentIEDNameInOrigScd(virtIEDName);

				if (origIEDName == null) //found iedname of deleted ied
				{
					if (origIED == null) //virt and orig ied deleted
					{
						// Both sides gone: any IEDName siblings at the original parent reported as
						// invalid are queued for deletion; null means there is nothing to remove.
						ArrayList invalids = VirtualScd.Instance.FindInvalidNamesAtOrigParent(virtIEDName);
						if (invalids == null)
							continue;
						Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Ungültiges IEDName Elemente gefunden. Anzahl:" + toBeReferesheds.ToString(), "MergeIEDRefs");
						toBeReferesheds.AddRange(invalids);
						continue;
					}
					else
					{
						SclContainer origIEDParent = VirtualScd.Instance.FindEquivalentInOrigScd(virtIEDName.Parent);
						// Without an original parent there is nowhere to copy the name to, so it
						// is skipped rather than treated as an error.
						if (origIEDParent == null)
							continue;
						origIEDName = VirtualScd.Instance.CreateAndCopyFromVirtModel(origIEDParent, virtIEDName) as SclIEDName;
						if (origIEDName == null)
							continue;
					}
				}
				// Complete re-resolves the references against the original model; a null RefIED
				// afterwards means the name points to no IED there, so it is queued for deletion.
				origIEDName.Complete();
				if (origIEDName.RefIED == null)
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Ungültiges IEDName Element gefunden", "MergeIEDRefs");
					toBeReferesheds.Add(origIEDName);
				}
			}
			// Deletion happens after the loop so that the referencing list is not changed while it
			// is walked; the method's result is the deletion result.
			return SclDump.EliminateSclElements(toBeReferesheds);
		}

		/// <summary>
		/// Source merge for one IED, limited to IEDs the project lists as updated or deleted. The
		/// name checked against those lists is the IED's name. If the project file lists that name
		/// as the old name of a renamed IED, the name returned by GetNewNameOfRenamedIED is used
		/// instead. IEDs in neither list return true untouched.
		/// </summary>
		private bool MergeIEDSources(SclIED virtIED)
		{
			if (virtIED == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtIED", "MergeIEDSources");
				return false;
			}

			string oldName = virtIED.name;
			if (SclFileManager.Instance.ProjectFile.IsOldNameOfRenamedIED(virtIED.name))
				oldName = SclFileManager.Instance.ProjectFile.GetNewNameOfRenamedIED(virtIED.name);
			

			// Unchanged IEDs return true here, so their DataSets are never touched; their IEDName
			// references are still merged by MergeSources.
			if (!ProjectFileManager.Instance.UpdatedIedNames.Contains(oldName) && !ProjectFileManager.Instance.DeletedIedNames.Contains(oldName))
				return true;

			foreach (SclAccessPoint virtAP in virtIED.AccessPoints)
			{
				if (!MergeAccessPointSources(virtAP))
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error Merging AccessPoint: " + virtAP.IdNamePath, "MergeIEDSources");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Hands every LN found under the access point by GetAllLNs to the DataSet merge and stops
		/// at the first failure.
		/// </summary>
		private bool MergeAccessPointSources(SclAccessPoint virtAcp)
		{
			if (virtAcp == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtAcp", "MergeAccessPointSources");
				return false;
			}

			ArrayList allLNBases = SclObjectFinder.GetAllLNs(virtAcp);

			foreach (SclLNBase virtLNBase in allLNBases)
			{
				if (!MergeLNBaseSourceInfos(virtLNBase))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Thin wrapper that adds a trace to a failing MergeDataSets call for the given LN.
		/// </summary>
		private bool MergeLNBaseSourceInfos(SclLNBase virtLnBase)
		{
			if (virtLnBase == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtLnBase", "MergeLNBaseSourceInfos");
				return false;
			}

			VirtualScd.Instance.FindEquivalentInOrigScd(virtLnBase);
			
			if (!MergeDataSets(virtLnBase))
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Fehler beim Mergen von DataSets", "MergeLNBaseSourceInfos");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Brings one original DataSet in line with its virtual version. Each virtual FCDA is
		/// matched or copied, re-pointed to the original LN and validated. Invalid FCDAs, and FCDAs
		/// on blacklisted DOs, are then deleted. A DataSet left empty is deleted as a whole;
		/// otherwise its referencing control blocks are merged. Example: 3 FCDAs with 1 invalid
		/// leaves 2, the controls are merged and the modified flag is set; 3 invalid leaves 0 and
		/// the DataSet is removed.
		/// </summary>
		private bool MergeDataSet(SclDataSet virtDataSet, SclDataSet realDataSet)
		{
			if (virtDataSet == null || realDataSet == null)
				return false;
			
			ArrayList invalidFcdas = new ArrayList();

			foreach (SclFCDA virtFCDA in virtDataSet.FCDAs)
			{
				// Missing FCDAs are created by copying the virtual one into the original DataSet;
				// a failed copy aborts the whole DataSet merge.
				SclFCDA realFCDA = VirtualScd.Instance.FindEquivalentFCDAInOrigScd(virtFCDA);
				if (realFCDA == null)
				{
					realFCDA = VirtualScd.Instance.CreateAndCopyFromVirtModel(realDataSet, virtFCDA) as SclFCDA;
					if (realFCDA == null)
						return false;
				}
				// The reference is taken from the virtual FCDA's LN mapped into the original, so
				// it becomes null when that LN no longer exists there; Complete then resolves the
				// rest of the FCDA.
				realFCDA.RefLNBase = VirtualScd.Instance.FindEquivalentInOrigScd(virtFCDA.RefLNBase) as SclLNBase;
				realFCDA.Complete();

				// Only the complete and without-DA states are kept; every other state marks the
				// FCDA for deletion and records the virtual FCDA as removed.
				MergeTools.FCDAState state = MergeTools.IsFCDAValid(realFCDA);
				if ((state != MergeTools.FCDAState.FCDAComplete) && (state != MergeTools.FCDAState.FCDAWithoutDA))
				{
					// The Contains check keeps the list free of duplicates when two virtual FCDAs
					// map to the same original one.
					if (!invalidFcdas.Contains(realFCDA))
						invalidFcdas.Add(realFCDA);
					MergeTools.AddRemovedFcdaToDATable(virtFCDA);
				}
			}

			//SUCHE NACH UNGUeLTIG referenzierten Destination Eintraegen (dynamisch erstelle DO-Verbindungen
			//und als ungueltig kategorisirte ExtRef/Privates) und markiere die zugehoerigen FCDAs
			foreach (SclFCDA realFCDA in realDataSet.FCDAs)
			{
				// Second pass over the original DataSet: FCDAs whose referenced DO is on the
				// MergeTools blacklist are removed too, even if they matched a valid virtual FCDA.
				if (!MergeTools.IsReferencedDoOnBlackList(realFCDA))
					continue;
				if (!invalidFcdas.Contains(realFCDA)) 
					invalidFcdas.Add(realFCDA);
			}

			
			//LoESCHEN DER ALS UNGULTIG KATEGORISIERTEN FCDAs
			if (!SclDump.EliminateSclElements(invalidFcdas))
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error while deleting invalid FCDAs", "MergeDataSet");
				return false;
			}
			//FCDAS geloescht.
			if (realDataSet.FCDACount == 0)
			{
				// An emptied DataSet is removed and its control blocks are not merged; the result
				// is the container deletion result.
				return SclDump.EliminateSclContainer(realDataSet);
			}

			//check and repair for controls which have their associated datasets removed
			bool result = MergeReferencingControls(virtDataSet, realDataSet);

			// The modified flag is set only when FCDAs were removed and the control merge
			// succeeded.
			if (result && invalidFcdas.Count > 0)
				DataSetTools.SetModifiedFlag(realDataSet);

			return result;
		}

		/// <summary>
		/// Merges every DataSet of one virtual LN. An LN without DataSets succeeds at once. If the
		/// LN no longer exists in the original, every FCDA of every virtual DataSet is recorded as
		/// removed and true is returned without changing the original. Otherwise each DataSet is
		/// matched or copied under the original LN and merged.
		/// </summary>
		private bool MergeDataSets(SclLNBase virtLnBase)
		{
			if (virtLnBase == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtLnBase", "MergeDataSets");
				return false;
			}

			if (virtLnBase.DataSetCount == 0)
			{
				return true;
			}

			SclLNBase realLnBase = VirtualScd.Instance.FindEquivalentInOrigScd(virtLnBase) as SclLNBase;
			if (realLnBase == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Gelöschter LNBase", "Infos werden entfernt");
				foreach (SclDataSet ds in virtLnBase.DataSets)
				{
					foreach (SclFCDA fcda in ds.FCDAs)
					{
						MergeTools.AddRemovedFcdaToDATable(fcda);
					}
				}
				return true;
			}

			foreach (SclDataSet virtDataSet in virtLnBase.DataSets)
			{
				SclDataSet realDataSet = VirtualScd.Instance.FindEquivalentInOrigScd(virtDataSet) as SclDataSet;
				if (realDataSet == null)
				{
					// A DataSet missing in the original is copied under the original LN first, so
					// MergeDataSet always gets two non-null sets here.
					realDataSet = VirtualScd.Instance.CreateAndCopyFromVirtModel(realLnBase, virtDataSet) as SclDataSet;
					if (realDataSet == null)
						return false;
				}
				if (!MergeDataSet(virtDataSet, realDataSet))
					return false;
			}

			return true;
		}
		
		/// <summary>
		/// Second pass of the restore: every IED of the virtual SCD is handled, including IEDs that
		/// were not updated or deleted, unlike the source pass.
		/// </summary>
		private bool MergeDestinations()
		{
			foreach (SclIED virtIed in VirtualScd.Instance.ScdSCL.IEDs)
			{
				if (!MergeIEDDestinations(virtIed))
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error Merging IED Destinations: " + virtIed.IdNamePath,
						"MergeDestinations");
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Walks all access points of the IED and stops at the first one whose destination merge
		/// fails.
		/// </summary>
		private bool MergeIEDDestinations(SclIED virtIED)
		{
			if (virtIED == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtIED",
					"MergeIEDDestinations");
				return false;
			}
			foreach (SclAccessPoint virtAcp in virtIED.AccessPoints)
			{
				if (!MergeAccessPointDestinations(virtAcp))
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error Merging AccessPoint destinations: " + virtAcp.IdNamePath,
						"MergeIEDDestinations");
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Same LN walk as the source side, handing each LN to the destination merge.
		/// </summary>
		private bool MergeAccessPointDestinations(SclAccessPoint virtAcp)
		{
			if (virtAcp == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtAcp",
					"MergeAccessPointDestinations");
				return false;
			}

			ArrayList allLNBases = SclObjectFinder.GetAllLNs(virtAcp);

			foreach (SclLNBase virtLNBase in allLNBases)
			{
				if(!MergeLNBaseDestinationInfos(virtLNBase))
					return false;
			}

			return true;
		}

		/// <summary>
		/// For one LN, merges IntAdr privates, then ExtRefs, then ClientLNs. An LN with neither
		/// Inputs nor Privates is skipped entirely, including its ClientLN check. The original LN
		/// may be null (deleted), and each step handles that itself.
		/// </summary>
		private bool MergeLNBaseDestinationInfos(SclLNBase virtLnBase)
		{
			if (virtLnBase.Inputs == null && virtLnBase.PrivateCount == 0)
			{
				return true;
			}
			SclLNBase origLnBase = VirtualScd.Instance.FindEquivalentInOrigScd(virtLnBase) as SclLNBase;

			if ( !MergePrivateDestinationEntries(virtLnBase, origLnBase))
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error occured while Merging Private Destination Entries", "MergeLNBaseDestinationInfos");
				return false;
			}
			if ( !MergeExtRefs(virtLnBase, origLnBase))
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error occured while merging ExtRef Entries", "MergeLNBaseDestinationInfos");
				return false;
			}
			if ( !MergeClientLNs(virtLnBase, origLnBase))
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error occured while merging ClientLN Entries", "MergeLNBaseDestinationInfos");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Deletes the ClientLN elements that GetReferencingContainersByType finds for the original
		/// LN when their RefLNBase is null. A null LN on either side means there is nothing to
		/// check, which counts as success.
		/// </summary>
		private bool MergeClientLNs(SclLNBase virtLnBase, SclLNBase realLnBase)
		{
			if(virtLnBase == null)
				return true;
			VirtualScd.Instance.FindEquivalentInOrigScd(virtLnBase);

			if(realLnBase == null)
				return true;

			ArrayList remove = new ArrayList();
			ArrayList listApp = SclObjectFinder.GetReferencingContainersByType(realLnBase, SclClassIdNet.ClientLN);
			
			foreach(SclClientLN cln in listApp)
			{
				if(cln.RefLNBase == null)
					remove.Add(cln);
			}
			return SclDump.EliminateSclElements(remove);
		}
		
		/// <summary>
		/// Counts the Private siblings under priv's parent with the same type and Content, priv
		/// itself included. Example: a parent with two identical privates and one different gives
		/// 2. A null private or one without a parent gives 0.
		/// </summary>
		private int GetTimesPrivateExists(SclPrivate priv)
		{
			if(priv == null|| priv.Parent == null)
				return 0;
			
			int num = 0;

			foreach(Scl loop in priv.Parent.Children)
			{
				SclPrivate child = loop as SclPrivate;
				if(child != null)
				{
					if(priv.type == child.type && priv.Content == child.Content)
					{
						num = num + 1;
					}
				}
			}
			return num;
		}
		/// <summary>
		/// Counts ExtRef siblings equal to extRef in these six address attributes, extRef included;
		/// ExtRefs that differ only in other attributes count as the same.
		/// </summary>
		private int GetTimesExtRefExists(SclExtRef extRef)
		{
			if(extRef == null || extRef.Parent == null)
				return 0;

			int num = 0;
			foreach(Scl loop in extRef.Parent.Children)
			{
				SclExtRef childRef = loop as SclExtRef;
				if(childRef != null)
				{
					if((extRef.daName == childRef.daName) &&
						(extRef.doName == childRef.doName) &&
						(extRef.prefix == childRef.prefix) && 
						(extRef.lnClass == childRef.lnClass) &&
						(extRef.lnInst  == childRef.lnInst)&&
						(extRef.ldInst == childRef.ldInst))
					{
						num = num + 1;
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Counts the Privates among parent's direct children that match priv by type and Content,
		/// and reports whether that count equals n; a null argument gives false.
		/// </summary>
		private bool PrivateExistsNTimes(int n, SclContainer parent, SclPrivate priv)
		{
			if(priv == null || parent == null)
				return false;
			int num = 0;

			foreach(Scl loop in parent.Children)
			{
				SclPrivate child = loop as SclPrivate;
				if(child != null)
				{
					if(priv.type == child.type && priv.Content == child.Content)
					{
						num = num + 1;
					}
				}
			}
			return (num==n);
		}
		/// <summary>
		/// ExtRef variant of PrivateExistsNTimes, using the same six attributes as
		/// GetTimesExtRefExists and checking only parent's direct children.
		/// </summary>
		private bool ExtRefExistsNTimes(int n, SclContainer parent, SclExtRef extRef)
		{
			if(extRef == null || parent == null)
				return false;

			int num = 0;
			foreach(Scl loop in parent.Children)
			{
				SclExtRef childRef = loop as SclExtRef;
				if(childRef != null)
				{
					if((extRef.daName == childRef.daName) &&
						(extRef.doName == childRef.doName) &&
						(extRef.prefix == childRef.prefix) && 
						(extRef.lnClass == childRef.lnClass) &&
						(extRef.lnInst  == childRef.lnInst)&&
						(extRef.ldInst == childRef.ldInst))
					{
						num = num + 1;
					}
				}
			}
			return (num==n);
		}
		/// <summary>
		/// Restores the IntAdr application privates of one LN and skips all other private types. A
		/// private of a deleted LN is only recorded as removed. Otherwise it is matched or copied,
		/// checked against the virtual one and validated. Invalid privates, and original ones on
		/// blacklisted DOs, are deleted in one batch at the end.
		/// </summary>
		private bool MergePrivateDestinationEntries(SclLNBase virtLnBase, SclLNBase realLnBase)
		{
			if (virtLnBase == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtLnBase", "MergePrivateDestinationEntries");
				return false;
			}

			ArrayList domulist = new ArrayList();
			foreach (SclPrivate virtPrivate in virtLnBase.Privates)
			{
				if (virtPrivate.type != "Siemens-Application-IntAdr")
					continue;

				//if the corrsponding LNBase doesn't exist anymore, also remove the privates
				if (realLnBase == null)
				{
					MergeTools.AddRemovedPrivateToDATable(virtPrivate);
					continue;
				}

				SclPrivate realPrivate = VirtualScd.Instance.FindEquivalentPrivateInOrigScl(virtPrivate);
				
				// The match is kept only if the original LN holds as many identical privates as
				// the virtual LN. Example: virtual holds 2 and original holds 1, so the match is
				// dropped and a further copy is made. A null match also fails this check.
				if(!this.PrivateExistsNTimes(this.GetTimesPrivateExists(virtPrivate),realLnBase,realPrivate))
				{
					realPrivate = null;
				}
				
				if (realPrivate == null)
				{
					realPrivate = VirtualScd.Instance.CreateAndCopyFromVirtModel(realLnBase, virtPrivate) as SclPrivate;
					if (realPrivate == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not create and copy Private Destination Entry", "MergePrivateDestinationEntries");
						return false;
					}
				}

				// After the lookup or copy, the private must have the same type and content as the
				// virtual one; any difference aborts the merge with false.
				if ( (realPrivate.type != "Siemens-Application-IntAdr") || (realPrivate.Content != virtPrivate.Content))
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceInfo, 
						"Created a mess while processing Privates.. recheck Logic", "MergeFromVirtSclLnExternalReferences");
					return false;
				}

				//Tests if this private/mapping is valid to add to the orig SCL-File
				MergeTools.PrivateState state = MergeTools.IsPrivateValid(realPrivate);
				// Only complete privates and privates without IntAdr stay; others are queued for
				// deletion and reported as removed.
				if((MergeTools.PrivateState.PrivateComplete != state) && (MergeTools.PrivateState.PrivateWithoutIntAdr != state))
				{
					if(!domulist.Contains(realPrivate))
						domulist.Add(realPrivate);
					MergeTools.AddRemovedPrivateToDATable(virtPrivate);
				}
				
			}

			//jetzt noch die invalid markierten privates loeschen
            if (realLnBase != null)
            {
                // Also catches original privates that had no virtual counterpart in this pass, as
                // long as their DO is blacklisted.
                foreach (SclPrivate realPrivate in realLnBase.Privates)
                {
                    if (realPrivate.type != "Siemens-Application-IntAdr")
                        continue;
                    if (!MergeTools.IsReferencedDoOnBlackList(realPrivate))
                        continue;

                    if (!domulist.Contains(realPrivate))
                        domulist.Add(realPrivate);
                }
            }


            // Deletion runs after both loops so that realLnBase.Privates is not changed while it
            // is walked.
            if (!SclDump.EliminateSclElements(domulist))
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error deleting invalid Privates", "MergePrivateDestinationEntries");
                return false;
            }

            return true;
		}

		/// <summary>
		/// Rebuilds the ExtRefs of one LN from the virtual model. The original Inputs is found or
		/// created. If it was found, its ExtRefs and ExtRef-Application privates are cleared first.
		/// Each virtual ExtRef is then matched or copied, linked to an application private and
		/// validated. Invalid ones are deleted or mutated into privates, and the Inputs section is
		/// removed if no ExtRef is left.
		/// </summary>
		private bool MergeExtRefs(SclLNBase virtLnBase, SclLNBase realLnBase)
		{
			if (virtLnBase == null || virtLnBase.Inputs == null)
			{
				return true;
			}

			SclInputs origInputs = null;
			if (realLnBase != null)
			{
				// origInputs stays null when the LN was deleted; every virtual ExtRef then takes
				// the removal branch below and never touches it.
				origInputs = VirtualScd.Instance.FindEquivalentInOrigScd(virtLnBase.Inputs) as SclInputs;
				if (origInputs == null)
				{
					origInputs = realLnBase.CreateInputs(-1);
					if (origInputs == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not create Inputs Section in LnBase:" + realLnBase.IdNamePath, "MergeExtRefs");
						return false;
					}
				}
				else
				{
					// Entfernen der Privates und ExtRefs aus dem orig LN
					foreach (Scl child in origInputs.Children)
					{
						if (child.IsClass(SclClassIdNet.ExtRef))
						{
							if (origInputs.DeleteChild(child) != SclErrorNet.Ok)
								Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not delete ExtRef in Inputs Section for a refresh: " + origInputs.IdNamePath);
						}
					}
					foreach (SclPrivate p in origInputs.Privates)
					{
						if (p.type == "Siemens-ExtRef-Application")
						{
							if (origInputs.DeleteChild(p) != SclErrorNet.Ok)
								Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not delete Private in Inputs Section for a refresh: " + origInputs.IdNamePath);
						}
					}
				}
			}

			ArrayList removeElements = new ArrayList();
			ArrayList prefParentElements = new ArrayList();
			ArrayList doTable = new ArrayList();
			ArrayList extRefsFromMutatedExtRefs = new ArrayList();
			
			foreach(SclExtRef virtExtRef in virtLnBase.Inputs.ExtRefs)
			{
				// A deleted LN means every virtual ExtRef is only reported as removed.
				if (realLnBase == null) // LNBase wurde gelöscht
				{
					MergeTools.AddRemovedExtRefToDATable(virtExtRef);
					continue;
				}

				var realExtRef = VirtualScd.Instance.FindEquivalentExtRefInOrigScd(virtExtRef);

				// Same equal-count rule as for privates: an original match is kept only when the
				// counts agree, otherwise a fresh copy is made in origInputs.
				if(!this.ExtRefExistsNTimes(this.GetTimesExtRefExists(virtExtRef),realLnBase,realExtRef))
				{
					realExtRef = null;
				}
				
				if (realExtRef == null)
				{
					realExtRef = VirtualScd.Instance.CreateAndCopyFromVirtModel(origInputs, virtExtRef) as SclExtRef;
					
					if (realExtRef == null)
						return false;
				}

				// When no application private belongs to the ExtRef, one is created only if the
				// virtual side names exactly one application and that application, with the same
				// type and subnet, exists in the original; otherwise the ExtRef stays without one.
				SclPrivate privateApp = SclObjectFinder.GetCorrespondingPrivateForExtRef(realExtRef, null, null);

				if (privateApp == null)
				{
					// Cannot find the Private corresponding to a virtual ExtRef, add it to the realExtRef

					// first, find the application which is the destination of the ExtRef
					// then, look if the application also exists in the realScd
					// if so, create a private with that application
					
					String appName = MessageTable.GetText("ApplicationName.Unknown");
					ApplicationType appType = ApplicationType.UnknownApplication;
					String appSubnet = string.Empty;
					ArrayList appInfos = VirtualScd.Instance.GetVirtApplicationInfos(virtExtRef);
					
					if (appInfos.Count == 1)
					{
						appName = ((ApplicationInfo)appInfos[0]).ApplicationName;
						appType = ((ApplicationInfo)appInfos[0]).ApplicationType;
						appSubnet = ((ApplicationInfo)appInfos[0]).ApplicationSubnet;
						if (ApplicationExists(appName, appSubnet, appType))
						{
							privateApp = SclObjectFinder.CreateCorrespondingApplicationPrivate(realExtRef, appName, appSubnet, appType.ToString());
							if (privateApp == null)
								return false;
						}
					}
				}

				// The LN reference is re-resolved only when still unset, mapping the virtual
				// target LN into the original before completing the ExtRef.
				if (realExtRef.RefLNBase == null)
				{
					realExtRef.RefLNBase = VirtualScd.Instance.FindEquivalentInOrigScd(virtExtRef.RefLNBase) as SclLNBase;
					realExtRef.Complete();
				}

				// Accepted states are complete, without IntAddr and without DA; any other state
				// puts the ExtRef on the delete list.
				MergeTools.ExtRefState state = MergeTools.IsExtRefValid(realExtRef);
				if ( (state != MergeTools.ExtRefState.ExtRefComplete) &&
					(state != MergeTools.ExtRefState.ExtRefWithoutIntAddr) &&
					(state != MergeTools.ExtRefState.ExtRefWithoutDA)
					)
				{
					if (!removeElements.Contains(realExtRef)) removeElements.Add(realExtRef);
					// An ExtRef with an invalid or missing DO, or an invalid DA, is turned into an
					// application private by DoMutation when exactly one existing application is
					// known. It still stays on the delete list, so the private replaces it.
					if (state == MergeTools.ExtRefState.ExtRefInvalidDO || state == MergeTools.ExtRefState.ExtRefInvalidDA
						|| state == MergeTools.ExtRefState.ExtRefWithoutDO)
					{
						String appName = MessageTable.GetText("ApplicationName.Unknown");
						ApplicationType appType = ApplicationType.UnknownApplication;
						String appSubnet = string.Empty;
						ArrayList appInfos = VirtualScd.Instance.GetVirtApplicationInfos(virtExtRef);
						if (appInfos.Count == 1)
						{
							appName = ((ApplicationInfo)appInfos[0]).ApplicationName;
							appType = ((ApplicationInfo)appInfos[0]).ApplicationType;
							appSubnet = ((ApplicationInfo)appInfos[0]).ApplicationSubnet;
							if (ApplicationExists(appName, appSubnet, appType))
							{
								DoMutation(realExtRef, virtExtRef, appName, appType.ToString(), appSubnet,
									ref extRefsFromMutatedExtRefs, ref prefParentElements, ref doTable);
								continue;
							}
							MergeTools.AddRemovedExtRefToDATable(virtExtRef);
							if (!removeElements.Contains(realExtRef)) removeElements.Add(realExtRef);
							continue;
						}
						MergeTools.AddRemovedExtRefToDATable(virtExtRef);
						if (!removeElements.Contains(realExtRef)) removeElements.Add(realExtRef);
						continue;
					}
					else
					{
						// Other invalid states are only reported; the ExtRef is already queued for
						// deletion.
						MergeTools.AddRemovedExtRefToDATable(virtExtRef);
					}
				}
			}


			//Update of a Mutated ExtRef
			if (realLnBase != null)
			{
				// Second pass: original ExtRefs on an LN/DO pair that was already mutated are
				// mutated the same way, unless their virtual counterpart was mutated before. The
				// match goes through DOEntry's Equals. ExtRefs on blacklisted DOs are queued for
				// deletion as well.
				foreach (SclExtRef realExtRef in origInputs.ExtRefs)
				{
					if (doTable.Contains(new DOEntry(realExtRef.RefLNBase, realExtRef.doName)))
					{
						String appName = MessageTable.GetText("ApplicationName.Unknown");
						ApplicationType appType = ApplicationType.UnknownApplication;
						String appSubnet = string.Empty;

						SclExtRef virtExtRef = VirtualScd.Instance.FindEquivalentInVirtScd(realExtRef) as SclExtRef;
						if (virtExtRef != null && !extRefsFromMutatedExtRefs.Contains(virtExtRef))
						{
							ArrayList appInfos = VirtualScd.Instance.GetVirtApplicationInfos(virtExtRef);
							if (appInfos.Count == 1)
							{
								appName = ((ApplicationInfo)appInfos[0]).ApplicationName;
								appType = ((ApplicationInfo)appInfos[0]).ApplicationType;
								appSubnet = ((ApplicationInfo)appInfos[0]).ApplicationSubnet;
								if (ApplicationExists(appName, appSubnet, appType))
								{
									DoMutation(realExtRef, virtExtRef, appName, appType.ToString(), appSubnet,
										ref extRefsFromMutatedExtRefs, ref prefParentElements, ref doTable);
								}
								else
								{
									MergeTools.AddRemovedExtRefToDATable(virtExtRef);
									if (!removeElements.Contains(realExtRef)) removeElements.Add(realExtRef);
								}
							}
							else
							{
								MergeTools.AddRemovedExtRefToDATable(virtExtRef);
								if (!removeElements.Contains(realExtRef)) removeElements.Add(realExtRef);
							}
						}
					}

					if (MergeTools.IsReferencedDoOnBlackList(realExtRef) && !removeElements.Contains(realExtRef))
					{
						removeElements.Add(realExtRef);
					}
				}
			}

			// ExtRefs are deleted before the invalid mutation privates, and the Inputs check comes
			// last, so an Inputs section emptied by these deletions is removed.
			if (!SclDump.EliminateSclElements(removeElements))
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error while deleting invalid ExtRefs", "MergeExtRefs");
				return false;
			}

			if (!SclDump.EliminateSclElements(prefParentElements))
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error while deleting invalid Privates", "MergeExtRefs");
				return false;
			}
			
			if (origInputs != null && origInputs.ExtRefCount == 0)
			{
				if (!SclDump.EliminateSclContainer(origInputs))
					return false;
			}

			return true;
		}

		/// <summary>
		/// An application matches only when type, name and subnetwork name are all equal; the first
		/// call loads the cache of applications.
		/// </summary>
		private bool ApplicationExists(String name, String subnetName, ApplicationType appType)
		{
			if (m_applicationsInRealScd == null)
			{
			    m_applicationsInRealScd = new ArrayList(ApplicationBase.GetApplications());
			}
			
			foreach (ApplicationBase ab in m_applicationsInRealScd)
			{
				if ((ab.AppType == appType) && (ab.Name == name) && (ab.SubnetworkName == subnetName))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Turns an ExtRef into an application private through MutateExtRefToPrivate. A resulting
		/// private that is neither complete nor without IntAdr is queued in invalidPrivates and the
		/// virtual ExtRef is reported as removed. The LN/DO pair and the virtual ExtRef are
		/// recorded in every case, which drives the second pass in MergeExtRefs and keeps it from
		/// mutating the same virtual ExtRef twice.
		/// </summary>
		private void DoMutation(SclExtRef realExtRef, SclExtRef virtExtRef,
			String appName, String appType, String appSubnet,
			ref ArrayList virtExtRefsFromMutatedExtRefs, ref ArrayList invalidPrivates, ref ArrayList mutatedExtRefDOTable)
		{
			SclPrivate privateApp = MutateExtRefToPrivate.DoMutation(realExtRef, appName, appType.ToString(), appSubnet);
			if (privateApp != null)
			{
				MergeTools.PrivateState state = MergeTools.IsPrivateValid(privateApp);
				if ( (MergeTools.PrivateState.PrivateComplete != state) &&
					(MergeTools.PrivateState.PrivateWithoutIntAdr != state) )
				{
					if (!invalidPrivates.Contains(privateApp)) invalidPrivates.Add(privateApp);
					MergeTools.AddRemovedExtRefToDATable(virtExtRef);
				}
			}
			
			mutatedExtRefDOTable.Add(new DOEntry(realExtRef.RefLNBase, realExtRef.doName));
			virtExtRefsFromMutatedExtRefs.Add(virtExtRef);
		}

		/// <summary>
		/// Brings over the Report, Log, GSE and SampledValue controls that reference the virtual
		/// DataSet. Each is found in the original or copied under the LN chosen by
		/// DataSetTools.FindMatchingControlParent. Its GSE/SMV communication entries are then
		/// merged, and the control and the DataSet are completed to re-resolve their references.
		/// </summary>
		private bool MergeReferencingControls(SclDataSet virtDataSet, SclDataSet realDataSet)
		{
			if (virtDataSet == null || realDataSet == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtDataSet or realDataSet", "MergeReferencingControls");
				return false;
			}

			ArrayList referencings = new ArrayList();
			referencings.AddRange(SclObjectFinder.GetReferencingContainersByType(virtDataSet, SclClassIdNet.ReportControl));
			referencings.AddRange(SclObjectFinder.GetReferencingContainersByType(virtDataSet, SclClassIdNet.LogControl));
			referencings.AddRange(SclObjectFinder.GetReferencingContainersByType(virtDataSet, SclClassIdNet.GSEControl));
			referencings.AddRange(SclObjectFinder.GetReferencingContainersByType(virtDataSet, SclClassIdNet.SampledValueControl));

			foreach (SclContainer virtControlBlock in referencings)
			{
				SclContainer control = VirtualScd.Instance.FindEquivalentInOrigScd(virtControlBlock);
				
				if (control == null)
				{
					// A missing parent LN is treated as an error, since the DataSet being merged
					// already exists in the original.
					SclLNBase realLnBase = DataSetTools.FindMatchingControlParent(realDataSet, virtControlBlock.ClassId);
					if (realLnBase == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not find"+" an LN when it absolutely should exist", "MergeReferencingLogControls");
						return false;
					}

					control =  VirtualScd.Instance.CreateAndCopyFromVirtModel(realLnBase, virtControlBlock);
					if(control == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Error creating and Copying ControlBlock", "MergeReferencingControls");
					}
				}
				if (!MergeControlDependantElements(virtControlBlock, control))
				{
					Trace.WriteLineIf(s_TraceSwitch.TraceError, "Merging of ControlBlock dependant Elements failed, ControlBlock: " +
						virtControlBlock.IdNamePath, "MergeReferencingControls");
					return false;
				}

				control.Complete();
				realDataSet.Complete();

				Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "ControlBlock :" + 
					control.IdNamePath + " was merged sucessfully",
					"MergeReferencingControls");
			}
			return true;
		}

		/// <summary>
		/// Only GSE and SampledValue controls have communication entries to merge; Log, Report and
		/// any other class need nothing further and succeed.
		/// </summary>
		private bool MergeControlDependantElements(SclContainer virtControlBlock, SclContainer realControlBlock)
		{
			if (virtControlBlock == null || realControlBlock == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtControlBlock or realControlBlock",
					"MergeControlDependantElements");
				return false;
			}
			SclClassIdNet classId = virtControlBlock.ClassId;
			switch (classId)
			{
				case SclClassIdNet.GSEControl: // GSE
					if (!MergeReferencingGSEs(virtControlBlock as SclGSEControl, realControlBlock as SclGSEControl))
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Merging of GSE-Element failed, ControlBlock : " +
							virtControlBlock.IdNamePath, "MergeControlDependantElements");
						return false;
					}
					break;
				case SclClassIdNet.SampledValueControl: // SMV
					if (!MergeReferencingSMVs(virtControlBlock as SclSampledValueControl, realControlBlock as SclSampledValueControl))
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Merging of SMV-Element failed, ControlBlock : " +
							virtControlBlock.IdNamePath, "MergeControlDependantElements");
						return false;
					}
					break;
				case SclClassIdNet.LogControl: // Log
				case SclClassIdNet.ReportControl: // Report
				default:
					// Kein weiteres Mergen notwendig ..
					break;
			}
			return true;
		}

		/// <summary>
		/// For each SMV entry referencing the virtual control that has no original equivalent, a
		/// copy is created under the ConnectedAP of the original access point owning the control
		/// and linked to the original control. Existing SMV entries are left as they are.
		/// </summary>
		private bool MergeReferencingSMVs(SclSampledValueControl virtSampledValueControl, SclSampledValueControl realSampledValueControl)
		{
			if (virtSampledValueControl == null || realSampledValueControl == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtSampledValueControl or realSampledValueControl",
					"MergeReferencingSMVs");
				return false;
			}
			ArrayList smvList = SclObjectFinder.GetReferencingContainersByType(virtSampledValueControl, SclClassIdNet.SMV);			
			foreach (SclSMV virtSclSMV in smvList)
			{
				SclSMV realSclSMV = VirtualScd.Instance.FindEquivalentSMVInOrigScd(virtSclSMV);

				if (realSclSMV == null)
				{
					SclAccessPoint virtSclAP = virtSampledValueControl.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
					SclAccessPoint realSclAP = VirtualScd.Instance.FindEquivalentInOrigScd(virtSclAP) as SclAccessPoint;
					if (realSclAP == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "AccessPoint not found in orig SCD", "MergeReferencingSMVs");
						return false;
					}
					ArrayList realSclConAPs = SclObjectFinder.GetReferencingContainersByType(realSclAP, SclClassIdNet.ConnectedAP);
					
					// Exactly one ConnectedAP must reference the original access point; none,
					// several or a null entry fail the merge because the target would be
					// ambiguous.
					if (realSclConAPs == null || realSclConAPs.Count != 1 || realSclConAPs[0] == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not resolve AccessPoint-ConnencedAP reference", "MergeReferencingGSE");
						return false;
					}
					
					realSclSMV = VirtualScd.Instance.CreateAndCopyFromVirtModel(realSclConAPs[0] as SclContainer, virtSclSMV) as SclSMV;
					if (realSclSMV == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not create and Copy SclGSE.", "Merge Referencing GSEs");
						return false;
					}
					realSclSMV.RefSampledValueControl = realSampledValueControl;
				}
			}
			return true;
		}

		/// <summary>
		/// GSE counterpart of MergeReferencingSMVs: missing GSE entries are copied under the single
		/// ConnectedAP of the control's original access point and linked to the original
		/// GSEControl.
		/// </summary>
		private bool MergeReferencingGSEs(SclGSEControl virtGSEControl, SclGSEControl realGSEControl)
		{
			if (virtGSEControl == null || realGSEControl == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter virtGSEControl or realGSEControl",
					"MergeReferencingGSEs");
				return false;
			}
			ArrayList gseList = SclObjectFinder.GetReferencingContainersByType(virtGSEControl, SclClassIdNet.GSE);			
			foreach (SclGSE virtSclGSE in gseList)
			{
				SclGSE realSclGSE = VirtualScd.Instance.FindEquivalentGSEInOrigScd(virtSclGSE);

				if (realSclGSE == null)
				{
					SclAccessPoint virtSclAP = virtGSEControl.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
					SclAccessPoint realSclAP = VirtualScd.Instance.FindEquivalentInOrigScd(virtSclAP) as SclAccessPoint;
					if (realSclAP == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "AccessPoint not found in orig SCD", "MergeReferencingGSEs");
						return false;
					}
					ArrayList realSclConAPs = SclObjectFinder.GetReferencingContainersByType(realSclAP, SclClassIdNet.ConnectedAP);
					
					if (realSclConAPs == null || realSclConAPs.Count != 1 || realSclConAPs[0] == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not resolve AccessPoint-ConnencedAP reference", "MergeReferencingGSE");
						return false;
					}
					
					realSclGSE = VirtualScd.Instance.CreateAndCopyFromVirtModel(realSclConAPs[0] as SclContainer, virtSclGSE) as SclGSE;
					if (realSclGSE == null)
					{
						Trace.WriteLineIf(s_TraceSwitch.TraceError, "Could not create and Copy SclGSE.", "Merge Referencing GSEs");
						return false;
					}
					realSclGSE.RefGSEControl = realGSEControl;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Static cleanup on SclObjectFinder.ScdScl for the IEDs listed as updated or new. Control
		/// blocks go first, so the next step already sees GSE/SMV entries and privates whose
		/// control block was removed; destination privates come last. The first failing step
		/// returns false.
		/// </summary>
		public static bool RemoveUnusedElements()
		{
			foreach (SclIED ied in SclObjectFinder.ScdScl.IEDs)
			{
				if (ProjectFileManager.Instance.UpdatedIedNames.Contains(ied.name) || ProjectFileManager.Instance.NewIedNames.Contains(ied.name))
				{
					if (!RemoveUnusedControlBlocks(ied))
						return false;

					if (!RemoveUnusedPrivatesAndSMVsGSEs(ied))
						return false;

					if (!RemoveUnusedDestinationPrivates(ied))
						return false;
				}
			}
			return true;
		}

        /// <summary>
        /// In each Inputs section, collects the ExtRef-Application privates and removes from the
        /// list every private that some ExtRef reports as its own; the rest are deleted. Example: 3
        /// such privates and 2 ExtRefs with one each leaves 1 to delete.
        /// </summary>
        private static bool RemoveUnusedDestinationPrivates(SclIED ied)
        {
            if (ied == null)
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter realIED", "RemoveUnusedPredefinedControlBlocks");
                return false;
            }
            
            // This Method removes Destination Privates that are no longer in use in the last modified SCD
            foreach (SclAccessPoint realAccessPoint in ied.AccessPoints)
            {
                ArrayList allLNs = SclObjectFinder.GetAllLNs(realAccessPoint);
                foreach (SclLNBase realLNBase in allLNs)
                {
                    if (realLNBase.Inputs != null) //If we have an Input Section
                    {
                        ArrayList listDestinationPrivates = new ArrayList();
                        foreach (SclPrivate p in realLNBase.Inputs.Privates)
                        {
                            if (p.type == "Siemens-ExtRef-Application")
                                listDestinationPrivates.Add(p);
                        }
                        foreach (SclExtRef extRef in realLNBase.Inputs.ExtRefs)
                        {
                            SclPrivate correspondingPrivate = SclObjectFinder.GetCorrespondingPrivateForExtRef(extRef, null, null);
                            if (listDestinationPrivates.Contains(correspondingPrivate))
                                listDestinationPrivates.Remove(correspondingPrivate);
                        }
                        if (!SclDump.EliminateSclElements(listDestinationPrivates))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Collects the names of all GSEControls and ReportControls under each access point, then
        /// cleans that access point's ConnectedAP. GSE and SMV entries without a resolved control
        /// are deleted. GSEControl and ReportControl privates whose parsed name is not among the
        /// collected names are deleted. Names collected for earlier access points also count for
        /// later ones.
        /// </summary>
        private static bool RemoveUnusedPrivatesAndSMVsGSEs(SclIED ied)
        {
            if (ied == null)
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter realIED", "RemoveUnusedPredefinedControlBlocks");
                return false;
            }

            // This Method removes Privates and GSE/SMV that are no longer in use in the last modified SCD
            ArrayList neededGSECBs = new ArrayList();
            ArrayList neededRCBs = new ArrayList();
            
            foreach (SclAccessPoint realAccessPoint in ied.AccessPoints)
            {
                ArrayList allLNs = SclObjectFinder.GetAllLNs(realAccessPoint);
                foreach (SclLNBase realLNBase in allLNs)
                {
                    foreach (Scl child in realLNBase.Children)
                    {
                        switch (child.ClassId)
                        {
                            case SclClassIdNet.GSEControl:
                                neededGSECBs.Add((child as SclGSEControl).name);
                                break;
                            case SclClassIdNet.ReportControl:
                                neededRCBs.Add((child as SclReportControl).name);
                                break;
                        }
                    }
                }

                
                SclConnectedAP realConAP = SclObjectFinder.GetFirstReferencingContainerByType(realAccessPoint, SclClassIdNet.ConnectedAP) as SclConnectedAP;
                if (realConAP == null)
                {
                    // An access point without a ConnectedAP ends the method with true, so any
                    // later access points of the IED are not examined.
                    return true;
                }
                foreach(SclGSE gse in realConAP.GSEs)
                {
                    if(gse.RefGSEControl == null)
                    {
                        // The deletion results of these GSE and SMV removals are not checked, so a
                        // failure here does not stop the cleanup.
                        SclDump.EliminateSclContainer(gse);
                    }
                }

                foreach(SclSMV gse in realConAP.SMVs)
                {
                    if(gse.RefSampledValueControl == null)
                    {
                        SclDump.EliminateSclContainer(gse);
                    }
                }
                
                foreach (SclPrivate p in realConAP.Privates)
                {
                    if (p.type == "Siemens-Application-GSEControl")
                    {
                        // For GSEControl privates the control name is taken from index 1 of the
                        // Parse result with count 2; for ReportControl privates, from index 3 with
                        // count 4.
                        String[] parts = Siemens.Fenbelia.IEC61850Logic.SclToolkit.PrivateTools.Parse(p, 2);
                        if (!neededGSECBs.Contains(parts[1]))
                        {
                            Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Unbenutztes Private gefunden", "Mergen");
                            if (!SclDump.EliminateSclContainer(p))
                            {
                                Trace.WriteLineIf(s_TraceSwitch.TraceError, "Private konnte nicht gelöscht werden", "Mergen");
                            }
                        }
                    }
                    else if (p.type == "Siemens-Application-ReportControl")
                    {
                        String[] parts = Siemens.Fenbelia.IEC61850Logic.SclToolkit.PrivateTools.Parse(p, 4);
                        if (!neededRCBs.Contains(parts[3]))
                        {
                            Trace.WriteLineIf(s_TraceSwitch.TraceInfo, "Unbenutztes Private gefunden", "Mergen");
                            if (!SclDump.EliminateSclContainer(p))
                            {
                                Trace.WriteLineIf(s_TraceSwitch.TraceError, "Private konnte nicht gelöscht werden", "Mergen");
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the per-LN control block cleanup to every LN of every access point and stops at
        /// the first failure.
        /// </summary>
        private static bool RemoveUnusedControlBlocks(SclIED realIED)
        {
            if (realIED == null)
            {
                Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter realIED", "RemoveUnusedPredefinedControlBlocks");
                return false;
            }
            
            foreach (SclAccessPoint realAccessPoint in realIED.AccessPoints)
            {
                ArrayList allLNs = SclObjectFinder.GetAllLNs(realAccessPoint);
                foreach (SclLNBase realLNBase in allLNs)
                {
                    if (!RemoveUnusedControlBlocks(realLNBase))
                        return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Handles control blocks whose DataSet reference no longer resolves. SampledValue and GSE
		/// controls are only checked on LN0 and deleted there. LogControls are deleted on any LN.
		/// ReportControls are handed to ControlBlockWard.Recycle instead of being deleted, and that
		/// path has no failure result.
		/// </summary>
		private static bool RemoveUnusedControlBlocks(SclLNBase realLN)
		{
			if (realLN == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "null reference as parameter realLN", "RemoveUnusedPredefinedControlBlocks");
				return false;
			}

			Siemens.Garlalin.SclNET.SclLN0 origLN0 = realLN as Siemens.Garlalin.SclNET.SclLN0;
			if (origLN0 != null)
			{
				foreach (SclSampledValueControl realSvc in origLN0.SampledValueControls)
				{
					// keine Referenz mehr
					if (realSvc.RefDataSet == null)
					{
						if (!SclDump.EliminateSclContainer(realSvc))
						{
							return false;
						}
					}
				}
				
				foreach (SclGSEControl realGSEC in origLN0.GSEControls)
				{
					// keine Referenz mehr
					if (realGSEC.RefDataSet == null)
					{
						if (!SclDump.EliminateSclContainer(realGSEC))
						{
							return false;
						}
					}
				}
			}
			
			// This Method removes Control-Blocks that are no longer referencing a DataSet,
			// because it or another Ctrl-Block has been removed from the SCD because of the merge-phase
			foreach (SclLogControl realLogControl in realLN.LogControls)
			{
				// keine Referenz mehr
				if (realLogControl.RefDataSet == null)
				{
					if (!SclDump.EliminateSclContainer(realLogControl))
					{
						return false;
					}
				}
			}			
			foreach (SclReportControl realReportControl in realLN.ReportControls)
			{
				// keine Referenz mehr
				if (realReportControl.RefDataSet == null)
				{
                    Helpers.ControlBlockWard.Recycle(realReportControl);
				}
			}
			return true;
		}
                
		/// <summary>
		/// One static switch shared by the instance merge methods and the static cleanup methods,
		/// so all traces of this class can be turned on or off together.
		/// </summary>
		private static EVDAVIO.TraceSwitch s_TraceSwitch = new EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_UpdaterIEDs","All traces concerning the Merging");
		#endregion

		#endregion
	}
}
