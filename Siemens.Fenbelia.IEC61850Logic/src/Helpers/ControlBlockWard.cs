/*
 * Moves report control blocks of a logical node between live ReportControl elements and storage
 * entries. A storage entry is a Private of the node whose Content holds the block's name followed
 * by its serialized XML. HandOut returns a block for a data set, reusing a stored block of the
 * requested buffered kind or building a new one. Retour stores a block that carries the predefined
 * marker Private; Recycle also deletes the live block; BrandAndArrest adds the marker first. Name
 * checks in both directions stop a block from being stored, or restored, under a name that is
 * already taken.
 */
using System;
using System.Collections.Specialized;
using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;


namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
    public class ControlBlockWard
    {
        /// <summary>
        /// Prefix for generated names; CreateUniqueControlBlockName appends the lowest unused
        /// number to it.
        /// </summary>
        private const string rcString = "newRepCtrl";

        /// <summary>
        /// The constructor is protected, so the class is used through its static methods or from a
        /// subclass.
        /// </summary>
        protected ControlBlockWard()
        {
        }

        ////////////////////////////
        // H A N D - O U T
        ////////////////////////////

        public static SclReportControl HandOut(SclLNBase lnBase, SclDataSet connectedDataSet, bool buffered)
        {
            if (lnBase == null || connectedDataSet == null)
                return null;

            SclReportControl reportControl = null;

            // A stored block is preferred. StillPrisonersLeft and Release apply the same match
            // rules, but Release can still return null if a later step fails.
            if( StillPrisonersLeft(lnBase, buffered) )
                reportControl = Release(lnBase, connectedDataSet, buffered);
            else
            {                
                bool isSicamLN = false;
                SclIED exportIED = lnBase.get_Parent(SclClassIdNet.IED) as SclIED;
                // When this IEDTools check succeeds for the owning IED, no new block is created
                // and null is returned. Such IEDs therefore only get blocks that were stored
                // earlier.
                if(IEDTools.IsSiemensDevice(exportIED))
                    isSicamLN = true;

                if(isSicamLN == true)
                    reportControl = null;
                else
                    reportControl = CreateNew(lnBase, connectedDataSet, buffered);
            }

            return reportControl; // NEW REPORT CONTROL OR null;
        }

        /// <summary>
        /// The live block is deleted even when Retour stores nothing, that is, when it lacks the
        /// marker or a stored entry already has its name. The caller then gets null and the block
        /// is gone.
        /// </summary>
        public static SclPrivate Recycle(SclReportControl repControl)
        {
            SclPrivate prison = Retour(repControl);
            Vaporize(repControl);
            return prison;
        }

        /// <summary>
        /// Same steps as the other overload. The return value reports whether deletion succeeded,
        /// and the storage entry comes back through prison.
        /// </summary>
        public static bool Recycle(SclReportControl repControl, out SclPrivate prison)
        {
            prison = Retour(repControl);
            return Vaporize(repControl);
        }

        public static SclPrivate Retour(SclReportControl repControl)
        {
            if (repControl == null)
                return null;

            SclPrivate prison = null;
            // A block without the marker, or one whose name already has a storage entry, stays
            // where it is and null is returned.
            if (IsGoodOldFellow(repControl) && HasUniqueIdentityWithinLnPrisoners(repControl))
                prison = Arrest(repControl);

            return prison;
        }


        ////////////////////////////
        // W A R D
        ////////////////////////////

        public static SclPrivate BrandAndArrest(SclReportControl repControl)
        {
            if (repControl == null || IsGoodOldFellow(repControl))
                return null;

            // The marker must come first because Arrest refuses unmarked blocks. The marker is
            // also serialized with the block, so a block restored later is recognized as
            // predefined.
            if (Brand(repControl) == true)
            {
                SclPrivate prison = ControlBlockWard.Arrest(repControl);
                if (prison == null)
                    return null;

                // If deletion fails, the storage entry already added to the node remains while
                // null is returned.
                if (Vaporize(repControl) == false)
                    return null;        //********************>

                return prison;
            }
            else
                return null;
        }


        ////////////////////////////
        // Building Block Methods
        ////////////////////////////
        static bool StillPrisonersLeft(SclLNBase lnBase, bool buffered)
        {
            if (lnBase == null)
                return false;

            // An entry counts only if it has content, its buffered kind matches, and no live block
            // in the node has the same name.
            foreach (SclPrivate prison in lnBase.Privates)
                if (prison.type == "Siemens-ControlBlockStorage" && prison.Content != string.Empty)
                    if (buffered == IsPrisonerBuffered(prison) && HasUniqueIdentityWithinLnReptControls(prison))
                        return true;
            return false;
        }

        static bool IsPrisonerBuffered(SclPrivate cell)
        {
            // The stored XML is parsed on every call. A missing buffered attribute counts as
            // unbuffered, and the comparison ignores case, so "true" and "True" both match.
            SclReportControl repControl = PeekCell(cell);
            if (repControl == null)
                return false;

            if (repControl.buffered == null)
                return false;

            if (repControl.buffered.ToString().ToUpper() == bool.TrueString.ToUpper())
                return true;

            return false;
        }

        public static bool IsGoodOldFellow(SclReportControl repControl)
        {
            if (repControl == null || repControl.PrivateCount == 0)
                return false;

            // Any Private of the marker type qualifies, wherever it sits among the block's
            // Privates.
            foreach (SclPrivate tag in repControl.Privates)
                if (tag.type == "Siemens-PredefinedControlBlock")
                    return true;

            return false;
        }
        
        static SclReportControl Release(SclLNBase lnBase, SclDataSet connectedDataSet, bool buffered)
        {
            if (lnBase == null || connectedDataSet == null)
                return null;

            SclPrivate prison = ChooseLuckyPrison(lnBase, buffered);
            if (prison == null)
                return null;    //******************************>

            // Unlock adds a copy of the stored block to the node; the storage entry itself is
            // removed only at the end.
            SclReportControl repControl = Unlock(prison);
            if (repControl == null)
                return null;    //******************************>

            repControl.Complete();
            repControl.RefDataSet = null;
            repControl.RefDataSet = connectedDataSet;

            // The configuration revision restarts at 0 and the report ID is rebuilt. Here only the
            // exact lower-case string "true" counts as buffered, unlike the case-insensitive check
            // in IsPrisonerBuffered.
            repControl.confRev = "0";
            repControl.rptID = TextHelper.CreateReportControlReference(repControl, (repControl.buffered == "true"));
        
            // If the storage entry cannot be deleted, null is returned although the restored block
            // is already in the node.
            if (lnBase.DeleteChild(prison) != SclErrorNet.Ok)
                return null;    //******************************>

            return repControl;
        }

        static SclReportControl PeekCell(SclPrivate cell)
        {
            // Works only on entries attached to a logical node. The block is read into a temporary
            // SCL container that is not part of the document.
            if (cell == null || !(cell.Parent is SclLNBase))
                return null;

            // Content splits into two parts: index 0 is the block name and index 1 its XML, as
            // written by Arrest through ComposeContent.
            string[] buf = PrivateTools.Parse(cell, 2);
            string serializedControlBlock = buf[1];

            SclFile file = new SclFile();
            SclSCL prisonComplex = file.CreateSclContainer(SclClassIdNet.SCL, -1) as SclSCL;
            if (prisonComplex.ReadFromString(serializedControlBlock, Siemens.Garlalin.XmlParserNET.FileFormatNet.Utf8) != SclErrorNet.Ok)
                return null;

            prisonComplex.Complete();

            // Takes the first ReportControl found in the parsed XML.
            SclReportControl repControl = prisonComplex.get_ChildByInstanceIndex(SclClassIdNet.ReportControl, 0) as SclReportControl;
            repControl.Complete();

            return repControl;
        }

        static SclReportControl Unlock(SclPrivate cell)
        {
            SclReportControl reportControl = PeekCell(cell);
            if (reportControl == null)
                return null;

            SclLNBase lnBase = cell.Parent as SclLNBase;
            if (lnBase == null)
                return null;

            // The copy is created in the node that owns the storage entry, not in the temporary
            // container from PeekCell.
            SclReportControl newReportControl = lnBase.CreateReportControl(-1);
            if (newReportControl == null)
                return null;

            if (newReportControl.Copy(reportControl) != SclErrorNet.Ok)
                return null;

            newReportControl.Complete();
            return newReportControl;
        }

        static SclPrivate ChooseLuckyPrison(SclLNBase lnBase, bool buffered)
        {
            // The first qualifying entry, in the order of the node's Privates, is chosen.
            foreach (SclPrivate prison in lnBase.Privates)
            {
                // The buffered kind must match exactly, as in StillPrisonersLeft. An entry whose
                // name matches a live report control is skipped, so no duplicate names are made.
                if (prison.type == "Siemens-ControlBlockStorage" && prison.Content != string.Empty  
                    && HasUniqueIdentityWithinLnReptControls(prison) && (buffered == IsPrisonerBuffered(prison))) 
                        return prison;
            }
            return null;
        }

        static SclReportControl FindTheGuyOutsideTheGates(SclLNBase lnBase)
        {
            // Returns the first marked block that has no data set, or null if there is none.
            foreach (SclReportControl repControl in lnBase.ReportControls)
                if ((repControl.RefDataSet == null) && IsGoodOldFellow(repControl))
                    return repControl;

            return null;
        }

        static bool Vaporize(SclReportControl repControl)
        {
            if (repControl == null)
                return false;

            // Removes the block through its parent; true only when the parent reports Ok.
            return (repControl.Parent.DeleteChild(repControl) == SclErrorNet.Ok);
        }

        static bool Brand(SclReportControl repControl)
        {
            if (repControl == null || IsGoodOldFellow(repControl))
                return false;

            SclPrivate tag = repControl.CreatePrivate(-1);
            if(tag == null)
                return false;

            tag.type = "Siemens-PredefinedControlBlock";

            return true;
        }

        public static SclPrivate Arrest(SclReportControl repControl)
        {
            if (repControl == null || IsGoodOldFellow(repControl) == false)
                return null;

            SclLNBase lnBase = repControl.Parent as SclLNBase;
            if (lnBase == null)
                return null;

            int idx = -1;
            if (lnBase.Privates.Length > 0)
                idx = lnBase.Privates[0].Index;

            SclPrivate prison = lnBase.CreateSclContainer(SclClassIdNet.Private, idx) as SclPrivate;
            if (prison == null)
                return null;

            prison.type = "Siemens-ControlBlockStorage";

            //-> BEWARE!!! NEVER CREATE CONTENT WITH LINEBREAKS 
            //             THIS WOULD CAUSE TOO MUCH SIDE EFFECTS WITHIN SICAM FILE PROCESSING!!!

            int estimatedLength = BasicTools.EstimateXmlStringLength(repControl);
            // The estimated length is passed to WriteToString, which returns the block's XML as a
            // single string.
            string serializedReportControl = repControl.WriteToString(estimatedLength, Siemens.Garlalin.XmlParserNET.FileFormatNet.Utf8, false);
            // The name is placed first so the name checks can read it with Parse without parsing
            // the XML.
            prison.Content = PrivateTools.ComposeContent(repControl.name, serializedReportControl);
            return prison;
        }

        static SclReportControl CreateNew(SclLNBase lnBase, SclDataSet connectedDataSet, bool buffered)
        {
            if (lnBase == null || connectedDataSet == null)
                return null;

            SclReportControl reportControl = lnBase.CreateReportControl(-1);
            if (reportControl == null)
                return null;

            // The name is derived from the data set name, so DS1 gives Control_DS1. It is not
            // checked against existing block names.
            reportControl.name = "Control_" + connectedDataSet.name;
            reportControl.rptID = TextHelper.CreateReportControlReference(reportControl, buffered); 
            reportControl.confRev = "0";
            reportControl.bufTime = "0";
            reportControl.buffered = buffered ? "true" : "false";

            reportControl.RefDataSet = connectedDataSet;

            // Sub-elements are created one after another. If any creation fails, null is returned
            // while the partly built block stays in the node.
            SclTrgOps trgOps = reportControl.CreateTrgOps(-1);
            if (trgOps == null)
                return null;

            trgOps.dchg = "true";
            trgOps.qchg = "true";

            SclOptFields optFields = reportControl.CreateOptFields(-1);
            if (optFields == null)
                return null;

            optFields.seqNum = "true";
            optFields.reasonCode = "true";
            optFields.bufOvfl = "true";
            optFields.dataRef = "true";

            SclRptEnabled rptEnabled = reportControl.CreateRptEnabled(-1);
            if (rptEnabled == null)
                return null;

            // Allows one enabled report instance for this block.
            rptEnabled.max = "1"; 

            return reportControl;
        }

		/// <summary>
		/// Collects the suffix after the prefix from every report control name in all logical nodes
		/// under the same access point. It returns the prefix with the smallest positive number not
		/// collected, so newRepCtrl1 and newRepCtrl3 give newRepCtrl2. Non-numeric suffixes never
		/// match. A node without an access point ancestor yields an empty string.
		/// </summary>
		private static string CreateUniqueControlBlockName(SclLNBase lnBase)
		{
            StringCollection numberCollection = new StringCollection();
            SclAccessPoint accessP = lnBase.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
            if (accessP == null)
                return string.Empty;

            foreach (SclLNBase ln in SclObjectFinder.GetAllLNs(accessP))
            {
                foreach (SclReportControl repCtl in ln.ReportControls)
                {
                    if (repCtl.name.StartsWith(rcString))
                        numberCollection.Add(repCtl.name.Substring(rcString.Length));
                }
            }

            // The loop ends because the collected suffixes are finite.
            for (int i = 1; true; i++)
                if (!numberCollection.Contains(i.ToString()))
                    return (rcString + i.ToString());
		}

        /// <summary>
        /// Returns false when the block has no logical-node parent, or when a storage entry with
        /// content already carries its name. In either case Retour stores nothing.
        /// </summary>
        static bool HasUniqueIdentityWithinLnPrisoners(SclReportControl repControl)
        {
            SclLNBase lnBase = repControl.Parent as SclLNBase;
            if (lnBase == null)
                return false;

            foreach (SclPrivate prison in lnBase.Privates)
            {
                if (prison.type != "Siemens-ControlBlockStorage" || prison.Content == string.Empty)
                    continue;

                string testName = PrivateTools.Parse(prison, 2)[0];
                
                if (testName == repControl.name)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the other direction: a storage entry qualifies only when no live block in its
        /// node has the same name, so restoring it cannot create a duplicate.
        /// </summary>
        static bool HasUniqueIdentityWithinLnReptControls(SclPrivate prison)
        {
            if (prison == null)
                return false;

            SclLNBase lnBase = prison.Parent as SclLNBase;
            if (lnBase == null)
                return false;

            if (prison.type != "Siemens-ControlBlockStorage" || prison.Content == string.Empty)
                return false;

            string testName = PrivateTools.Parse(prison, 2)[0];

            foreach (SclReportControl repCtl in lnBase.ReportControls)
                if (testName == repCtl.name)
                    return false;

            return true;
        }

    }
}//end namespace Siemens.Fenbelia.IEC61850Logic.Helpers
