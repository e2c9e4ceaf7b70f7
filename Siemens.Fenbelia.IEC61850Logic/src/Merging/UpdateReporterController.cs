/*
 * Writes a report section to the shared reporter page listing the data attributes removed during a
 * merge, plus an error line when the clock master was removed. All input comes from static state
 * in MergeTools: RemovedDAs and TimeserverRemoved. Purge on the single Instance calls PrintLines,
 * which sorts RemovedDAs in place and groups entries by application, then by source or
 * destination, writing a heading whenever a group changes. PrintLines reads these values and does
 * not clear them.
 */
using System;

using Siemens.Garlalin.SclNET;

using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

using Siemens.Fenbelia.IEC61850SharedReporterPage;
using Siemens.Fenbelia.IEC61850Msg;

namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
    class UpdateReporterController
    {
        /// <summary>
        /// a static tracepoint for debugging purpose
        /// </summary>
        private static TraceSwitch s_TraceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_UpdateReporterControler",
                                                                        "All traces concerning the Merging");

        /// <summary>
        /// Single shared instance; the protected constructor stops code outside subclasses from
        /// creating more.
        /// </summary>
        public static readonly UpdateReporterController Instance = new UpdateReporterController();

        protected UpdateReporterController()
        {
        }

        public void Purge()
        {
            PrintLines();
        }

        private void PrintLines()
        {
            // With no removed attributes and no removed time server, nothing is written, not even
            // an empty section.
            if (MergeTools.RemovedDAs.Count <= 0 && MergeTools.TimeserverRemoved==false) return;

            string section = MessageTable.GetText("UpdateReporterController.Title");
            string intro = MessageTable.GetText("UpdateReporterController.Intro");

            SharedReporterPage.BeginSection(section);
            SharedReporterPage.AddMessage("------------------------------", 0, FenbeliaMessageType.Information);

            // The clock master message comes first and is written as an error whether or not any
            // attributes were removed.
            if (MergeTools.TimeserverRemoved)
            {
                string msg=MessageTable.GetText("RemoveIED.ClockmasterRemoved");
                SharedReporterPage.AddMessage(msg, 0, FenbeliaMessageType.Error);
            }

            // Only the time server was removed, so the separator and section are closed without
            // the intro.
            if (MergeTools.RemovedDAs.Count <= 0)
            {
                SharedReporterPage.AddMessage("------------------------------", 0, FenbeliaMessageType.Information);
                SharedReporterPage.EndSection(string.Empty, FenbeliaMessageType.ImportantInformation);
                return;
            }

            SharedReporterPage.AddMessage("------------------------------", 0, FenbeliaMessageType.Information);
            SharedReporterPage.AddMessage(intro, 0, FenbeliaMessageType.ImportantInformation);
            SharedReporterPage.AddMessage("------------------------------", 0, FenbeliaMessageType.Information);

            // Sorting in place also changes the order that later readers of MergeTools.RemovedDAs
            // see. Adjacent entries of one application share a heading; if they were not adjacent,
            // one application would get several headings.
            MergeTools.RemovedDAs.Sort();

            // These start empty so the first entry always opens a heading, since an enum's text is
            // never empty.
            string oldAppName = string.Empty;
            string oldAppType = string.Empty;
            string oldSubnetName = string.Empty;

            bool isInputAppSourceState = false;
            // Counts the entries written so far, to spot the last one.
            int zwCounter = 0; // Counter of last entry

            foreach (AllocDAEntry zwEntry in MergeTools.RemovedDAs)
            {
                bool AppChanged = false;
                if (oldAppType != zwEntry.ApplicationType.ToString())
                {
                    AppChanged = true;
                    oldAppType = zwEntry.ApplicationType.ToString();
                }
                if (oldAppName != zwEntry.ApplicationName)
                {
                    AppChanged = true;
                    oldAppName = zwEntry.ApplicationName;
                }
                // For these three types a change of subnet also starts a new heading, so the same
                // application on two subnets is listed twice.
                if (zwEntry.ApplicationType == ApplicationType.RemoteUserDefined ||
                    ApplicationType.GooseSiemensApplication == zwEntry.ApplicationType ||
                    ApplicationType.SampledValue3rdPartyApplication == zwEntry.ApplicationType)
                {
                    if (oldSubnetName != zwEntry.Subnet)
                    {
                        AppChanged = true;
                        oldSubnetName = zwEntry.Subnet;
                    }
                }

                if (AppChanged == true)
                {
                    SharedReporterPage.AddLine();
                    string AppText = MessageTable.GetText(zwEntry.ApplicationType.ToString());
                    // Only RemoteUserDefined and GooseSiemensApplication use the heading text that
                    // includes the subnet. A SampledValue3rdPartyApplication heading, though
                    // started on a subnet change, uses the text without it.
                    bool bExtAppType = zwEntry.ApplicationType == ApplicationType.RemoteUserDefined 
                        || ApplicationType.GooseSiemensApplication == zwEntry.ApplicationType;
                    string sMsg = string.Empty;
                    if (!bExtAppType)
                    {
                        sMsg = MessageTable.GetText("UpdateReporterController.AppText",
                                                     AppText, zwEntry.ApplicationName);
                    }
                    else
                    {
                        sMsg = MessageTable.GetText("UpdateReporterController.AppTextWSubnet",
                                                    AppText, zwEntry.ApplicationName, zwEntry.Subnet);
                    }
                    SharedReporterPage.AddMessage(sMsg, 0, FenbeliaMessageType.Error);
                    SharedReporterPage.AddLine();
                    if (zwEntry.IsSource)
                    {
                        SharedReporterPage.AddMessage(
                            MessageTable.GetText("UpdateReporterController.Sources"), 2,
                            FenbeliaMessageType.Information);
                    }
                    else
                    {
                        SharedReporterPage.AddMessage(
                            MessageTable.GetText("UpdateReporterController.Destinations"), 2, 
                            FenbeliaMessageType.Information);
                    }
                    // Recording the state here keeps the check below from writing a second
                    // subheading for the same entry.
                    isInputAppSourceState = zwEntry.IsSource;
                }
                // Within one application, a switch between sources and destinations adds a
                // subheading. For entries A source, A destination, B destination: heading A with
                // Sources and one item, a Destinations subheading with one item, then heading B
                // with Destinations and one item.
                if (isInputAppSourceState != zwEntry.IsSource)
                {
                    SharedReporterPage.AddLine();
                    if (zwEntry.IsSource)
                    {
                        SharedReporterPage.AddMessage(
                            MessageTable.GetText("UpdateReporterController.Sources"), 2, 
                            FenbeliaMessageType.Information);
                    }
                    else
                    {
                        SharedReporterPage.AddMessage(
                            MessageTable.GetText("UpdateReporterController.Destinations"), 2, 
                            FenbeliaMessageType.Information);
                    }
                    isInputAppSourceState = zwEntry.IsSource;
                }
                // Entries are written at level 4, under the level-2 subheadings and level-0
                // headings, without word wrap.
                SharedReporterPage.AddMessageNoWordWrap(
                    " - " + zwEntry.ReporterEntry,  4, FenbeliaMessageType.Information);
                zwCounter += 1; 
                // The closing separator follows only the last entry; Count is at least 1 here
                // because an empty list returned earlier.
                if (zwCounter == MergeTools.RemovedDAs.Count)
                {
                    SharedReporterPage.AddMessage("------------------------------", 0, FenbeliaMessageType.Information);
                }
             }
            SharedReporterPage.EndSection(string.Empty, FenbeliaMessageType.ImportantInformation);
        }
    }
}
