/*
 * Builds and runs an undoable composite command that creates a new destination allocation.
 * Initialize turns a destination LN, optionally narrowed to a DO or DOI, into a dictionary of
 * destination attributes. It then builds leaf commands: CreateLConnectionDestination leaves when a
 * source allocation exists, or CreateLConnectionPrivate leaves when only an application is given.
 * Execute calls the base Execute, rebuilds the created Allocation from the leaves' results and
 * marks the IED as needing an update, keeping the old flag for Undo. Initialize must run before
 * Execute, because Execute depends on the subcommands and IED name that Initialize stores.
 */
namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using Siemens.Fenbelia.IEC61850Logic.Control;
    using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
    using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
    using Siemens.EVDAVIO;
    using Siemens.EVDAVIO.CommandHandling;
    using Siemens.Garlalin.SclNET;

    /// <summary>
    /// Kommando zum Erzeugen einer neuen Allocation als Zielzuordnung.
    /// </summary>
    [Serializable]
    public class CreateAllocationDestination : CompositeCommand
    {
        #region Local event handling

        /// <summary>
        /// Gibt an, ob im Zuge dieses Kommandos ein Event ausgelöst wird.
        /// </summary>
        public static bool RaiseEventAllowed
        {
            get => m_raiseEventAllowed;
            set => m_raiseEventAllowed = value;
        }

        #endregion

        #region Class/Struct/Enum/Delegate/Event declaration

        /// <summary>
        /// Switch for the verbose trace in the constructor and the error trace when a leaf fails to
        /// initialize.
        /// </summary>
        private static readonly TraceSwitch s_traceSwitch = new TraceSwitch(
            "FENBELIA_IEC61850Logic_CreateAllocationDestination",
            "Traces vom Kommando CreateAllocationDestination");
        /// <summary>
        /// Static, so one value is shared by every instance; CreateAllocationDestinations clears it
        /// while it runs many of these commands, and Undo checks it before raising the
        /// allocation-changed event.
        /// </summary>
        private static bool m_raiseEventAllowed = true;

        /// <summary>
        /// Set by Execute to the DestinationName of the rebuilt allocation.
        /// </summary>
        private string m_ObjectName;
        private string m_CurrentIedName;
        /// <summary>
        /// Holds the IED's update flag as it was before Execute set it to true, so Undo can put it
        /// back.
        /// </summary>
        private bool m_PreviousUpdateFlag;
        /// <summary>
        /// Not serialized, so a deserialized command has null here until Execute runs again.
        /// </summary>
        [NonSerialized]
        private Allocation m_newAllocation;

        #endregion

        #region Class contruction

        /// <summary>
        /// create a new instance of the CreateAllocationDestination class
        /// </summary>
        public CreateAllocationDestination()
        {
            m_ObjectName = string.Empty;
            m_CurrentIedName = string.Empty;
            m_PreviousUpdateFlag = false;
            m_newAllocation = null;

            // Resource key for the command's display text.
            NameStringId = "Commands.CreateAllocationDestination";
            m_IsUndoable = true;

            Trace.WriteLineIf(s_traceSwitch.TraceVerbose,
                              "Das Kommando 'CreateAllocationDestination' wurde erstellt.",
                              "CreateAllocationDestination.CreateAllocationDestination()");
        }

        #endregion

        #region Class properties

        /// <summary>
        /// Die bei der Ausführung erzeugte Allocation.
        /// </summary>
        public Allocation NewAllocation => m_newAllocation;

        #endregion

        #region Exposed methods

        /// <summary>
        /// Initialisiert das Kommando.
        /// </summary>
        /// <param name="application">Zuzuordnende Applikation.</param>
        /// <param name="sourceAlloc">Quellzuordnung (kann <see langword="null" /> sein).</param>
        /// <param name="destLn">LN in das zugeordnet werden soll.</param>
        /// <param name="destObj">Optionales Objekt im LN.</param>
        /// <returns><see langword="True" />, falls die Initialisierung erfolgreich war.</returns>
        public bool Initialize(ApplicationBase application, Allocation sourceAlloc,
                               SclLNBase destLn, SclContainer destObj)
        {
            // A DOI is mapped to its DO; any other container type, or null, yields null, so the
            // dictionary then holds only the whole-LN entry.
            SclDO doInLn = ConvertToDO(destObj);

            if (destLn == null)
                return false;

            ListDictionary destObjectDict = CreateDestObjectDictFromDo(destLn, doInLn);

            // Null means a leaf failed to initialize, an existing source had no application, or a
            // source connection had no matching destination; Initialize then returns false and
            // adds no subcommands.
            ArrayList commands = CreateLConnectionCreationCommands(destObjectDict, sourceAlloc, application);
            if (commands == null)
                return false;

            // Initialize appends here, so calling it a second time adds a second set of leaves.
            m_commands.AddRange(commands);

            // Execute and Undo use this IED name to set and restore its update flag.
            m_CurrentIedName = SclToolkit.IEDTools.GetParentIedName(destLn);
            return true;
        }

        /// <summary>
        /// Returns a DO unchanged and the referenced DO for a DOI; every other container type and
        /// null give null.
        /// </summary>
        private SclDO ConvertToDO(SclContainer anyContainer)
        {
            if (anyContainer == null)
                return null;

            if (anyContainer.ClassId == SclClassIdNet.DO)
                return anyContainer as SclDO;

            if (anyContainer.ClassId == SclClassIdNet.DOI)
                return (anyContainer as SclDOI).DO;

            return null;
        }

        /// <summary>
        /// Keys are DA name plus FC name, and the first object for a key wins. For example, "stVal"
        /// with "ST" gives "stValST". With no DO, the only key is "destLnOnly", which both lookup
        /// methods check first.
        /// </summary>
        private ListDictionary CreateDestObjectDictFromDo(SclLNBase destLn, SclContainer destObject)
        {
            ListDictionary destObjectDict = new ListDictionary();

            if (destObject == null)
                destObjectDict.Add("destLnOnly", new AllocObject(destLn, null, null));
            else
            {
                // Initialize already passes a DO here, so this conversion returns it unchanged.
                SclDO doInLn = ConvertToDO(destObject);

                // The DO's CDC selects the largest set of target FCDAs that this kind of data can
                // receive.
                SclValueIdNet cdc = SclLinkInfos.GetValueId(SclObjectFinder.GetCDC(doInLn));
                SclFCDANet[] referredFCDA = SclLinkInfos.GetMaxTargetFCDA(cdc);

                foreach (SclFCDANet fcda in referredFCDA)
                {
                    string value = SclLinkInfos.GetValue(fcda.DA);
                    var destAllocObj = new AllocObject(destLn, doInLn, null);

                    // Only FCDAs that exist in the DO's type are added, filled into destAllocObj
                    // by ref. If none match, the dictionary stays empty and later lookups find
                    // nothing.
                    if (SclObjectFinder.AllocObjectExists(doInLn.RefDOType, value, ref destAllocObj))
                    {
                        string key = destAllocObj.DaName + destAllocObj.FcName;
                        if (!destObjectDict.Contains(key))
                            destObjectDict.Add(key, destAllocObj);
                    }
                }
            }

            return destObjectDict;
        }

        private ArrayList CreateLConnectionCreationCommands(ListDictionary destObjectDict,
                                                            Allocation sourceAlloc, ApplicationBase application)
        {
            // An existing source produces ExtRef connections, which name the application, so
            // without an application they fail; without a source, only private entries for the
            // application are created; with neither, no subcommands are created.
            if ((sourceAlloc != null) && sourceAlloc.HasSource)
                return application != null ? CreateSubCommandsWithExistingSource(destObjectDict, sourceAlloc, application) : null;
            else if (application != null)
                return CreateSubCommandsDestinationOnly(destObjectDict, application);
            else
                return new ArrayList();
        }

        /// <summary>
        /// True only for a GOOSE application whose connections all compare equal to the first
        /// connection's FCDA and whose daName is empty, that is, the whole DO is sent. If every
        /// FCDA is null, this also returns true.
        /// </summary>
        private bool IsDoOnlyGOOSEAllocation(ApplicationBase app, Allocation sourceAlloc)
        {
            if (!app.IsGOOSE || sourceAlloc.LConnections == null || sourceAlloc.LConnections.Length == 0)
                return false;
            SclFCDA firstFCDA = sourceAlloc.LConnections[0].FCDA;

            foreach (LConnection lConn in sourceAlloc.LConnections)
            {
                if (lConn.FCDA != firstFCDA || (lConn.FCDA != null && lConn.FCDA.daName != string.Empty))
                    return false;
            }
            return true;
        }

        private ArrayList CreateSubCommandsWithExistingSource(ListDictionary destObjectDict,
                                                              Allocation sourceAlloc,
                                                              ApplicationBase app)
        {
            // A default value id means no DA group, and the lookups then fall back to the CDC of
            // the source FCDA.
            SclValueIdNet daGroup = SclLinkInfos.GetValueId(sourceAlloc.DAGroupName);
            ArrayList destAllocObjects = new ArrayList();
            ArrayList srcAllocObjects = new ArrayList();

            // A whole-DO GOOSE source is expanded into its single attributes, each paired with a
            // destination. A null result becomes an empty list, so no leaves are created.
            if (IsDoOnlyGOOSEAllocation(app, sourceAlloc))
                destAllocObjects = GetCorrespondingDestAllocObjects(sourceAlloc, destObjectDict, daGroup, out srcAllocObjects) ?? new ArrayList();
            else
            {
                // Otherwise each connection needs exactly one destination; a single unmatched
                // connection makes the whole method return null.
                foreach (LConnection lConn in sourceAlloc.LConnections)
                {
                    AllocObject destAllocObj = GetCorrespondingDestAllocObject(lConn.FCDA, destObjectDict, daGroup);
                    if (destAllocObj == null)
                        return null;

                    destAllocObjects.Add(destAllocObj);
                    srcAllocObjects.Add(SclObjectFinder.GetSourceAllocObject(lConn.FCDA));
                }
            }

            ArrayList commands = new ArrayList();
            int currentAllocObjectId = 0;
            foreach (AllocObject destAllocObj in destAllocObjects)
            {
                AllocObject srcAllocObj = null;
                // Source and destination lists are paired by index; a missing source entry leaves
                // the leaf with a null source.
                if ((srcAllocObjects != null) && (srcAllocObjects.Count > currentAllocObjectId))
                    srcAllocObj = srcAllocObjects[currentAllocObjectId] as AllocObject;

                var cmdLeaf = new CreateLConnectionDestination();
                cmdLeaf.IsLeaf = true;

                // Each leaf receives the application's name, subnetwork name and type as text.
                if (cmdLeaf.Initialize(srcAllocObj, destAllocObj,
                                       app.Name, app.SubnetworkName, app.AppType.ToString()))
                    commands.Add(cmdLeaf);
                else
                {
                    Trace.WriteLineIf(s_traceSwitch.TraceError,
                                      "Die Ausführung des Kommandos wurde beendet, weil die Initialisierung von"
                                      + " CreateLConnectionDestination() nicht erfolgreich war.",
                                      "CreateAllocationDestination.Execute()");
                    // Leaves built so far are discarded, and Initialize reports failure.
                    return null;
                }

                currentAllocObjectId++;
            }

            return commands;
        }

        private ArrayList CreateSubCommandsDestinationOnly(ListDictionary destObjectDict,
                                                           ApplicationBase application)
        {
            ArrayList commands = new ArrayList();

            // One private leaf per destination entry; a whole-LN destination therefore gives
            // exactly one leaf.
            foreach (AllocObject destAllocObj in destObjectDict.Values)
            {
                var cmdLeaf = new CreateLConnectionPrivate();
                cmdLeaf.IsLeaf = true;

                if (cmdLeaf.Initialize(destAllocObj, application))
                    commands.Add(cmdLeaf);
                else
                    return null;
            }

            return commands;
        }

        /// <summary>
        /// Maps each attribute of a whole-DO source to a destination entry and fills
        /// srcAllocObjects in the same order, so both lists stay index-aligned for the caller.
        /// </summary>
        private ArrayList GetCorrespondingDestAllocObjects(Allocation sourceAlloc, ListDictionary destObjectDict,
                                                           SclValueIdNet DAGroup, out ArrayList srcAllocObjects)
        {
            srcAllocObjects = new ArrayList();

            // The caller only reaches this after IsDoOnlyGOOSEAllocation confirmed at least one
            // connection.
            if ((sourceAlloc == null) || (sourceAlloc.LConnections.Length < 1))
                return null;

            SclFCDA fcda = sourceAlloc.LConnections[0].FCDA;
            if ((fcda == null) || (destObjectDict == null))
                return null;

            ArrayList destAllocObjects = new ArrayList();
            SclValueIdNet cdc = (DAGroup == default(SclValueIdNet)) ? SclObjectFinder.GetCDC(fcda) : DAGroup;
            SclDALinkNet[] DALinks = SclLinkInfos.GetDALinks(cdc);
            AllocObject sourceAllocObj = SclObjectFinder.GetSourceAllocObject(fcda);
            ArrayList allocObjects = AllocTools.FillSourceAllocObjectList(sourceAlloc.SourceLNBase, sourceAllocObj.DO, sourceAlloc.DAGroupName);

            // With a whole-LN destination, every source attribute is paired with the same LN
            // entry; for example, three source attributes give three identical destination
            // entries.
            if (destObjectDict.Contains("destLnOnly"))
            {
                srcAllocObjects.AddRange(allocObjects);
                for (int i = 0; i < allocObjects.Count; i++)
                    destAllocObjects.Add(destObjectDict["destLnOnly"] as AllocObject);
                return destAllocObjects;
            }

            // A source attribute can match several links and add several pairs, while an unmatched
            // attribute is skipped without failing, unlike the per-connection path.
            foreach (AllocObject sourceObj in allocObjects)
            {
                string sourceValue = sourceObj.FullDoDaName;

                foreach (SclDALinkNet DALink in DALinks)
                {
                    string value = SclLinkInfos.GetValue(DALink.SourceDA);
                    // Matching is by suffix of the full DO/DA name against the link's source DA
                    // value.
                    if (sourceValue.EndsWith(value))
                    {
                        string destValue = SclLinkInfos.GetValue(DALink.TargetDA) + SclLinkInfos.GetValue(DALink.TargetFC);
                        if (destObjectDict.Contains(destValue))
                        {
                            destAllocObjects.Add(destObjectDict[destValue] as AllocObject);
                            srcAllocObjects.Add(sourceObj);
                        }
                    }
                }
            }

            return destAllocObjects;
        }

        /// <summary>
        /// Returns the destination for the first DA link whose source value ends the FCDA's DO.DA
        /// name and whose target key exists; null if none fits.
        /// </summary>
        private AllocObject GetCorrespondingDestAllocObject(SclFCDA fcda, ListDictionary destObjectDict, SclValueIdNet DAGroup)
        {
            if ((fcda == null) || (destObjectDict == null))
                return null;

            if (destObjectDict.Contains("destLnOnly"))
                return destObjectDict["destLnOnly"] as AllocObject;

            SclValueIdNet cdc = (DAGroup == default(SclValueIdNet)) ? SclObjectFinder.GetCDC(fcda) : DAGroup;
            SclDALinkNet[] DALinks = SclLinkInfos.GetDALinks(cdc);
            // For example, doName "Pos" and daName "stVal" give "Pos.stVal", which matches a link
            // whose source DA value is "stVal".
            string sourceValue = fcda.doName + "." + fcda.daName;

            foreach (SclDALinkNet DALink in DALinks)
            {
                string value = SclLinkInfos.GetValue(DALink.SourceDA);
                if (sourceValue.EndsWith(value))
                {
                    string destValue = SclLinkInfos.GetValue(DALink.TargetDA) + SclLinkInfos.GetValue(DALink.TargetFC);
                    if (destObjectDict.Contains(destValue))
                        return destObjectDict[destValue] as AllocObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Führt das Kommando aus.
        /// </summary>
        /// <returns><see langword="True" />, falls die Ausführung erfolgreich war.</returns>
        public override bool Execute()
        {
            // If the base Execute fails, no allocation is cached and the IED flag is left
            // unchanged.
            if (!base.Execute())
                return false;

            // Cache created Allocation and ObjectName.
            m_newAllocation = FindCreatedAllocation(m_commands);

            if (m_newAllocation != null)
                m_ObjectName = m_newAllocation.DestinationName;

            // The old flag is read before it is forced to true. After an Undo has restored it,
            // Redo reads the restored value again.
            m_PreviousUpdateFlag = SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(m_CurrentIedName);
            SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(m_CurrentIedName, true);
            return true;
        }

        /// <summary>
        /// Macht das Kommando rückgängig.
        /// </summary>
        /// <returns><see langword="True" />, falls die Ausführung erfolgreich war.</returns>
        public override bool Undo()
        {
            // If the base Undo fails, the event is not raised and the flag is not restored.
            if (!base.Undo())
                return false;

            // CreateAllocationDestinations turns this off during its own Undo so that only one
            // event is sent.
            if (RaiseEventAllowed)
                Allocation.RaiseAllocationsChanged(null, null);

            // restore the previous flag
            SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(m_CurrentIedName, m_PreviousUpdateFlag);

            return true;
        }

        /// <summary>
        /// Fuehrt das Kommando Redo erneut aus, wobei der Kommandozustand genutzt wird.
        /// </summary>
        /// <returns><see langword="True" />, wenn das Kommando erfolgreich wiederholt ausgefuehrt wurde.</returns>
        public override bool Redo()
        {
            // Re-runs Execute, which calls the base Execute again and rebuilds the allocation from
            // the leaves' new results.
            return Execute();
        }

        /// <summary>
        /// Collects one connection per private or ExtRef leaf, in command order, from the objects
        /// those leaves created. The exact type check ignores any other command types, and the
        /// returned allocation is always a new object.
        /// </summary>
        private Allocation FindCreatedAllocation(ArrayList executedCommands)
        {
            ArrayList lconns = new ArrayList();

            foreach (Command subCmd in executedCommands)
            {
                if (subCmd.GetType() == typeof(CreateLConnectionPrivate))
                    lconns.Add(new LConnection(null, (subCmd as CreateLConnectionPrivate).NewPrivate));

                if (subCmd.GetType() == typeof(CreateLConnectionDestination))
                    lconns.Add(new LConnection(null, (subCmd as CreateLConnectionDestination).NewExtRef));
            }

            return new Allocation((LConnection[])lconns.ToArray(typeof(LConnection)), true);
        }

        #endregion
    }
}
