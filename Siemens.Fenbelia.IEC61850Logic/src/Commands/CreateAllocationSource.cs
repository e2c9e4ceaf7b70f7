using System;
using System.Collections;

using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using TextHelper = Siemens.Fenbelia.IEC61850Logic.Helpers.TextHelper;
using Siemens.Fenbelia.IEC61850Logic.Control;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Ermöglicht die Erstellung eines Rangierobjektes
    /// </summary>
    [Serializable()]
    public class CreateAllocationSource : CompositeCommand
    {
        #region Members

        /// <summary>
        /// Static switch, shared by every instance; CreateAllocationSources turns it off while it
        /// runs and raises one event itself.
        /// </summary>
        static private readonly TraceSwitch s_traceSwitch = new TraceSwitch
                    ("FENBELIA_IEC61850Logic_CreateAllocationSource",
                    "Traces vom Kommando CreateAllocationSource");

        static private bool m_raiseEventAllowed = true;

        private string m_ObjectName;
        private string m_DAGroupName;
        private string m_iedName;
        private bool m_PreviousUpdateFlag;
        private bool m_NewFCDAsNecessary;
        /// <summary>
        /// Not serialized; after deserialization it stays null until Execute runs again.
        /// </summary>
        [NonSerialized]
        private Allocation m_newAllocation;
        bool m_initErrorDueToCommandCount;
        #endregion

        #region Properties
        /// <summary>
        /// Gibt an, ob ein TargetDataChanged Event geworfen werden soll (Default = True)
        /// </summary>
        static public bool RaiseEventAllowed
        {
            get { return m_raiseEventAllowed; }
            set { m_raiseEventAllowed = value; }
        }

        public string IEDName
        {
            get { return m_iedName; }
        }

        public bool NewFCDAsNecessary
        {
            get { return m_NewFCDAsNecessary; }
        }

        public string CreatedObjectName
        {
            get { return m_ObjectName; }
        }

        public Allocation NewAllocation
        {
            get { return m_newAllocation; }
        }

        public bool InitErrorDueToCommandCount
        {
            get { return m_initErrorDueToCommandCount; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Ctor
        /// </summary>
        public CreateAllocationSource()
        {
            m_ObjectName = string.Empty;
            m_DAGroupName = string.Empty;
            m_iedName = string.Empty;
            m_PreviousUpdateFlag = false;
            // Defaults to true; only a matching existing dataset can set it to false.
            m_NewFCDAsNecessary = true;
            m_newAllocation = null;
            m_initErrorDueToCommandCount = false;

            NameStringId = "Commands.CreateAllocationSource";
            m_IsUndoable = true;
            
            Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das Kommando 'CreateAllocationSource' wurde erstellt.",
                                            "CreateAllocationSource.CreateAllocationSource()");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initialisiert das Kommando mit den notwendigen Parametern
        /// </summary>
        /// <param name="application">Die Applikation</param>
        /// <param name="alloc">Das Rangierobjekt</param>
        /// <param name="sourceLN">Das LN in dem das Quellobjekt liegt</param>
        /// <param name="sourceObject">Das Quellobjekt</param>
        /// <param name="createGooseDO">Forcieren das nur die Quellobjekte, die EIN DO enthalten, zur Sortierung zugelassen werden</param>
        public bool Initialize(ApplicationBase application, Allocation alloc, SclLNBase sourceLN, SclContainer sourceObject, string DAGroupName, bool createGooseDO)
        {
            // Everything below needs a DO; a source object that is not one fails without an error
            // message.
            SclDO databaseObject = SclObjectFinder.ConvertToDO(sourceObject);
            if (null == application ||
                null == sourceLN ||
                null == databaseObject)
                return false;

            m_DAGroupName = DAGroupName;

            // erzeuge Liste aller übergebenen Quellobjekte
            ArrayList sourceAllocObjectList = null;
            // Report applications and the GOOSE DO mode build the source list without the DA group
            // name.
            if (application as ReportApplicationBase != null ||
                createGooseDO)
                sourceAllocObjectList = AllocTools.FillSourceAllocObjectList(sourceLN, databaseObject);
            else
                sourceAllocObjectList = AllocTools.FillSourceAllocObjectList(sourceLN, databaseObject, DAGroupName);

            m_iedName = IEDTools.GetParentIedName(sourceLN);

            // erzeuge ggf. DataSet in Quell-LN + Daten für Berechnung der Verschaltungsziele
            PublishResultCode eRes;
            SclDataSet destinationDataSet = FindOrCreateDataSet(application, sourceLN,
                                                                ref sourceAllocObjectList, out eRes);
            // Several limit codes share one message; codes not listed get the generic insert
            // error.
            if (null == destinationDataSet)
            {
                switch (eRes)
                {
                    case PublishResultCode.GooseMaxNumberReached:
                    case PublishResultCode.ReportMaxNumberReached:
                    case PublishResultCode.DataSetMaxNumberReached:
                        ErrorMessage = "Rangierung.MaxDatasetsReached";
                        break;
                    case PublishResultCode.CreationDeniedAlienApp:
                        ErrorMessage = "Rangierung.NotPublishableInAlienApp";
                        break;
                    case PublishResultCode.DataSetConfigurationNotAllowed:
                    case PublishResultCode.ReportConfigurationNotAllowed:
                    case PublishResultCode.GooseConfigurationNotAllowed:
                        ErrorMessage = "Rangierung.ConfigurationNotAllowed";
                        break;
                    case PublishResultCode.NoUniqueMulticastAddr:
                        ErrorMessage = "Rangierung.CreateUniqueMuCaAddrFailed";
                        break;
                    default: // PublishResultCode.CreationNotAllowed, PublishResultCode.NoReportCBAvailable, PublishResultCode.NoGooseCBAvailable
                        ErrorMessage = "Rangierung.ErrorOnInsertSource";
                        break;
                }
                return false;
            }

            // sammle evtl. vorhandene private Einträge
            ArrayList privateDestinationEntryList = GetPrivateDestinationEntries(alloc);

            // Verschalten des evtl. vorhandenen Ziels
            ArrayList destinationMutationCommands = CreateDestinationMutationCommands(privateDestinationEntryList,
                                                                                      sourceAllocObjectList, DAGroupName, alloc);
            if (destinationMutationCommands == null)
            {
                UndoCreateDataSet();
                return false;
            }
            m_commands.AddRange(destinationMutationCommands);

            // erzeuge ggf. einen oder mehrere FCDA je Quellobjekt
            if (m_NewFCDAsNecessary)
            {
                ArrayList FCDACreationCommands = CreateFCDACreationCommands(destinationDataSet, sourceAllocObjectList);
                if (FCDACreationCommands == null)
                    return false;
                m_commands.AddRange(FCDACreationCommands);
            }
            else
                m_ObjectName = TextHelper.CreateGuiSourceName(sourceLN, databaseObject, DAGroupName);

            // Private DestinationEntries löschen, sofern 
            // nach der Verschaltung noch existierend
            // bzw. Commands MoveDeletePrivateCommandsToEndOfList

            m_commands = MoveDeletePrivateCommandsToEndOfList(m_commands);

            // Appended after the reorder, so deleting leftover placeholders runs last.
            ArrayList deletePrivateCommands = CreateDeleteRemainingPrivatesCommands(privateDestinationEntryList);
            if (deletePrivateCommands == null)
                return false;
            m_commands.AddRange(deletePrivateCommands);

            // wurden teilweise oder keine Kommandos erzeugt?
            m_initErrorDueToCommandCount = m_commands.Count <= 0 ? true : false;
            // No commands means nothing to change, for example when a matching dataset already
            // holds every source and there are no placeholders.
            return m_commands.Count > 0 ? true : false;
        }

        /// <summary>
        /// Collects placeholders only for an allocation that has a destination only; null gives an
        /// empty list.
        /// </summary>
        private ArrayList GetPrivateDestinationEntries(Allocation alloc)
        {
            ArrayList destPrivateList = new ArrayList();
            if (alloc != null && alloc.HasDestinationOnly)
            {
                foreach (LConnection conn in alloc.LConnections)
                {
                    if (null != conn.Destination && conn.Destination.ClassId == SclClassIdNet.Private)
                        destPrivateList.Add(conn.Destination);
                }
            }
            return destPrivateList;
        }
        
        private ArrayList CreateDestinationMutationCommands(ArrayList privateDestinationEntryList, ArrayList sourceAllocObjectList, string DAGroupName, Allocation destinationAllocation)
        {
            ArrayList destinationMutationCommands = new ArrayList();
            // A null allocation counts as not LN-only, so each placeholder is deleted right after
            // its link.
            bool isLnOnlyDest = null == destinationAllocation ? false : destinationAllocation.IsDestLnOnly;

            // Private suchen und in theoretische Ziele wandeln.
            int count = 1;
            foreach (AllocObject allocObject in sourceAllocObjectList)
            {
                // count is incremented after the comparison, so with three source objects
                // isLastCall is true only on the third.
                ArrayList commands = MutatePrivatesToExtRefs(ref privateDestinationEntryList, allocObject, DAGroupName, isLnOnlyDest, sourceAllocObjectList.Count == count++);
                if (commands == null)
                    return null;

                destinationMutationCommands.AddRange(commands);
            }
            return destinationMutationCommands;
        }

        /// <summary>
        /// Skips source objects the dataset already holds. If one entry cannot be initialized, a
        /// control block created by this command is undone and null aborts Initialize.
        /// </summary>
        private ArrayList CreateFCDACreationCommands(SclDataSet dataSet, ArrayList sourceAllocObjectList)
        {
            ArrayList FCDACreationCommands = new ArrayList();
            foreach (AllocObject allocObject in sourceAllocObjectList)
            {
                if (null != dataSet && !DataSetTools.ContainsFcda(dataSet, allocObject))
                {
                    CreateLConnectionSource createFCDACommand = new CreateLConnectionSource();
                    createFCDACommand.IsLeaf = true;
                    if (!createFCDACommand.Initialize(dataSet, allocObject))
                    {
                        UndoCreateDataSet();
                        return null;
                    }
                    FCDACreationCommands.Add(createFCDACommand);
                }
            }
            return FCDACreationCommands;
        }

        /// <summary>
        /// Placeholders still listed here matched no source object. A delete command that fails to
        /// initialize is left out and does not abort.
        /// </summary>
        private ArrayList CreateDeleteRemainingPrivatesCommands(ArrayList privateList)
        {
            ArrayList deletePrivateCommands = new ArrayList();
            foreach (SclPrivate student in privateList)
            {
                DeleteSpecificPrivateRetarded deletePrivate = new DeleteSpecificPrivateRetarded();
                deletePrivate.IsLeaf = true; // at command level on execute no subcommands exists
                if (deletePrivate.Initialize(student))
                    deletePrivateCommands.Add(deletePrivate);
            }
            return deletePrivateCommands;
        }

        /// <summary>
        /// Undoes the control block only when it is the single entry on the stack, as it is right
        /// after FindOrCreateDataSet created one. If an existing dataset was found, the stack is
        /// empty and nothing is undone.
        /// </summary>
        private void UndoCreateDataSet()
        {
            // Der Versuch das Quellobjekt zu mappen war nicht erfolgreich! Also UnDo der DataSet/Control Erstellung
            // nur im Fall das nur 1 Command auf dem Stack liegt durchführen (Newly Created)
            if (m_commandStack.Count == 1)
            {
                Command tmpCommand = m_commandStack.Pop() as Command;
                // Rückwärts den Stack abarbeiten!
                tmpCommand.Undo();
            }
        }

        /// <summary>
        /// Führt das Hauptkommando aus.
        /// </summary>
        public override bool Execute()
        {
            // Hole Kommando x = CreateDataSetControlBlock vom Stack
            CreateDataSetControlBlock cdscCommand = FindCreateDataSetCommandOnStack(m_commandStack);

            // The control block already ran in Initialize with ExecutionPermission false. Its
            // permission is raised only after the base run.
            if (!base.Execute())
                return (false);

            // Packe evtl. beide Kommandos CreateDataSetControlBlock und CreateDataSetGseControl auf den Stackgrund (Undo).
            InsertCreateDataSetCommandAtBottomOfStackForUndo(m_commandStack, cdscCommand);

            // Setze Ausführungsflag
            if (cdscCommand != null)
                cdscCommand.ExecutionPermission = true;

            // Hook für den Allocation Update Mechanismus:
            // Finde alle Kommandos vom Typ CreateLConnectionSource, ziehe die erzeugten FCDAs heraus und
            // benutze diese für den Merge mit den existierenden Rangierobjekten
            m_newAllocation = FindCreatedAllocationForMerging(m_commands);

            if (m_newAllocation != null)
                m_ObjectName = m_newAllocation.SourceName;

            // The old flag is saved before it is forced to true so Undo can restore it. Redo calls
            // Execute again and saves the restored value.
            m_PreviousUpdateFlag = SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(m_iedName);
            SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(m_iedName, true);

            return true;
        }

        /// <summary>
        /// Macht den Befehl rückgängig.
        /// </summary>
        public override bool Undo()
        {
            if (!base.Undo())
                return false;

            // The batch command turns this off, so one batch undo raises a single event instead of
            // one per entry.
            if (RaiseEventAllowed)
                Allocation.RaiseAllocationsChanged(null, null);

            SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(m_iedName, m_PreviousUpdateFlag);

            return true;
        }

        /// <summary>
        /// Stellt das Kommando wieder her (nur wenn IsUndoable == true).
        /// </summary>
        /// <returns>true wenn der Befehl erfolgreich wiederhergestellt wurde, andernfalls false.</returns>
        public override bool Redo()
        {
            return Execute();
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Looks only at the top of the stack. Returns null when the stack is empty or its top is
        /// another command type.
        /// </summary>
        private CreateDataSetControlBlock FindCreateDataSetCommandOnStack(Stack commandStack)
        {
            CreateDataSetControlBlock cdscCommand = null;

            if (commandStack.Count > 0)
                if (commandStack.Peek() != null)
                    cdscCommand = commandStack.Peek() as CreateDataSetControlBlock;

            return cdscCommand;
        }

        /// <summary>
        /// Sucht in allen ausgeführten Befehlen nach den CreateLConnectionSource-Kommandos um auf die 
        /// erzeugten FCDAs zugreifen zu können und legt damit ein temporäres Alloc-Objekt an.
        /// </summary>
        /// <param name="executedCommands">Die ArrayList der ausgeführten Kommandos</param>
        /// <returns>Ein temporäres AllocationObjekt</returns>
        private Allocation FindCreatedAllocationForMerging(ArrayList executedCommands)
        {
            // Liste aller neuen LConnections anlegen
            ArrayList newLConnectionList = new ArrayList();

            //  Alle FCDAs bestimmen und in separate Liste überführen
            foreach (Command executedCommand in executedCommands)
                if (executedCommand.GetType() == typeof(CreateLConnectionSource))
                {
                    // Only exact CreateLConnectionSource instances count. Their FCDAs get
                    // temporary connections with no destination, and an empty result still yields
                    // an Allocation.
                    SclFCDA fcda = ((CreateLConnectionSource)executedCommand).NewFCDA;
                    if (fcda != null)
                    {
                        // Neues, temporäres LConnection Objekt anlegen
                        LConnection temporaryLConnection = new LConnection(fcda, null);
                        // FCDA zur Liste hinuzufügen
                        newLConnectionList.Add(temporaryLConnection);
                    }
                }
                    
            // Neues TempAllocationObjekt anlegen
            LConnection[] newLConnections = (LConnection[])newLConnectionList.ToArray(typeof(LConnection));
            return new Allocation(newLConnections, m_DAGroupName, true);
        }

        // Sobald notwendig, wir von aussen das Commands hineingereicht.
        private void InsertCreateDataSetCommandAtBottomOfStackForUndo(Stack commandStack, CreateDataSetControlBlock cds)
        {
            if (null != cds)
            {
                // Stack abarbeiten bis er leer ist, bzw. bis Datenpaket für Invertierung komplett
                // da außerhalb.
                Stack insertStack = new Stack();

                while (commandStack.Count > 0)
                {
                    Command cmd = commandStack.Pop() as Command;
                    insertStack.Push(cmd);
                }

                commandStack.Push(cds);

                while (insertStack.Count > 0)
                {
                    Command cmd = insertStack.Pop() as Command;
                    commandStack.Push(cmd);
                }
            }
        }

        /// <summary>
        /// Turns the placeholder entries matching one source object into link commands. An empty
        /// placeholder list gives an empty result, so the caller carries on. Null is returned as
        /// soon as one placeholder cannot be matched or one link cannot be built, and that aborts
        /// the whole Initialize.
        /// </summary>
        private ArrayList MutatePrivatesToExtRefs(ref ArrayList privates, AllocObject sourceObj, string DAGroupName, bool isLnOnlyDest, bool isLastCall)
        {
            ArrayList commands = new ArrayList();

            if (null == privates || privates.Count <= 0)
                return commands;
            
            ArrayList privateList = new ArrayList();
            ArrayList allocObjList = new ArrayList();
            // With no DA name but a DA group, or a whole DO onto several placeholders, each DA link
            // of the group (else of the CDC) is resolved on its own clone of the source object and
            // needs its own placeholder. One miss fails the whole call.
            if (sourceObj.DaName == string.Empty && (DAGroupName != string.Empty || privates.Count > 1))
            {
                // iterate DALinks of DAGroup and find privates
                // Hole DAGroup aus DAGroupName
                SclDALinkNet[] linkList = AllocTools.GetSourceDALinks(sourceObj.DO, DAGroupName);

                // Ermittle die privates je Linkeintrag
                foreach (SclDALinkNet link in linkList)
                {
                    AllocObject allocObj = sourceObj.Clone() as AllocObject;
                    // get values needed for private
                    if (SclObjectFinder.AllocObjectExists(sourceObj.DO.RefDOType, SclLinkInfos.GetValue(link.SourceDA), ref allocObj))
                    {
                        SclPrivate dstPrivate = GetCorrespondingPrivate(allocObj, DAGroupName, ref privates);
                        if (dstPrivate == null)
                            return null;

                        privateList.Add(dstPrivate);
                        allocObjList.Add(allocObj);
                    }
                    else
                        return null;
                }
            }
            else
            {
                SclPrivate dstPrivate = GetCorrespondingPrivate(sourceObj, DAGroupName, ref privates);
                if (dstPrivate == null)
                    return null;
                privateList.Add(dstPrivate);
                allocObjList.Add(sourceObj);
            }

            int position = 0;
            foreach (SclPrivate destinationPrivate in privateList)
            {
                AllocObject destinationAllocObject = SclObjectFinder.GetDestinationAllocObject(destinationPrivate);

                // Pairs each placeholder with the source object it was matched for, by position in
                // the two parallel lists; one placeholder may stand there for several links.
                AllocObject tempSourceAllocObj = allocObjList[position++] as AllocObject;

                // Private values [0] FC; [3] DAGroup Name;
                string[] privateValues = PrivateTools.Parse(destinationPrivate, 4);

                // The link command is added before the delete command for the same placeholder, so
                // the placeholder still exists when the link is built. Fields 0 and 3 are the FC
                // and DA group name; field 2 is passed on as parsed.
                CreateLConnectionDestination createExt = new CreateLConnectionDestination();
                createExt.IsLeaf = true;

                // Wichtig, erst cd, dann [makro] und done!
                if (!createExt.Initialize(tempSourceAllocObj, destinationAllocObject, privateValues[0], privateValues[3], privateValues[2]))
                    return null;

                commands.Add(createExt);

                // [makro]
                if ((isLnOnlyDest && isLastCall || !isLnOnlyDest) && privates.Contains(destinationPrivate))
                {
                    // A placeholder is deleted right after its link unless the destination is
                    // LN-only. In that case it stays until the last source object, so every source
                    // of this command links to the same placeholder before it is removed. A
                    // placeholder matched for several links is deleted once.
                    DeleteSpecificPrivateRetarded dspCommand = new DeleteSpecificPrivateRetarded();
                    dspCommand.IsLeaf = true;
                    if (!dspCommand.Initialize(destinationPrivate))
                        return null;
                    commands.Add(dspCommand);
                    // Removing it from the shared list keeps later source objects from matching it
                    // again and keeps it out of the final delete pass.
                    privates.Remove(destinationPrivate);
                }
            }
            return commands;
        }

        /// <summary>
        /// Reorders by exact type. Commands other than deletes move to the front in reverse order,
        /// delete commands keep their order at the end, and a CreateDataSetGseControl goes first.
        /// Example: A, B, D1, C, D2 gives C, B, A, D1, D2. With G anywhere in the list, the result
        /// is G, C, B, A, D1, D2.
        /// </summary>
        private ArrayList MoveDeletePrivateCommandsToEndOfList(ArrayList commands)
        {
            ArrayList commands2 = new ArrayList();

            CreateDataSetGseControl gseData = null;
            foreach (Command command in commands)
            {
                if (command.GetType() == typeof (CreateDataSetGseControl))
                    gseData = command as CreateDataSetGseControl;
                else
                {
                    if (command.GetType() != typeof(DeleteSpecificPrivateRetarded))
                        commands2.Insert(0, command);
                    else
                        commands2.Add(command);
                }
            }
            if (gseData != null)
                commands2.Insert(0, gseData);

            return commands2;
        }
        
        /// <summary>
        /// Sucht zuerst ein passendes DataSet.
        /// Wenn kein DataSet gefunden wird versucht die Routine ein DataSet in der Source-LN anzulegen.
        /// </summary>
        /// <param name="application">Anwendung, in die publisht werden soll</param>
        /// <param name="sourceLn">LN, in der das Quellobjekt liegt</param>
        /// <param name="sourceAllocObjectList">zu publishenden "Schnittstellen</param>
        /// <param name="res">Ergebnisresultat des Erstellungsversuchs für eine Hilfestellung beim Fehlersatz der Rangierung</param>
        /// <returns>DataSet oder null</returns>
        private SclDataSet FindOrCreateDataSet(ApplicationBase application, SclLNBase sourceLn, ref ArrayList sourceAllocObjectList, out PublishResultCode res)
        {
            // If this is still CreationAllowed when null is returned, Initialize reports the
            // generic insert error. That happens with no application, a control block failure with
            // no known cause, or no match after creation.
            res = PublishResultCode.CreationAllowed;
            if (null == application)
                return null;
            
            // Lokalisieren des möglicherweise schon existierenden DataSets
            bool newFCDARequired;
            SclDataSet destinationDataSet = DataSetTools.FindMatchingDataSet(application, sourceLn, ref sourceAllocObjectList, out newFCDARequired);
            if (null != destinationDataSet)
            {
                m_NewFCDAsNecessary = newFCDARequired;
                return destinationDataSet;
            }
            else
            {
                // Dataset creation is checked before control block creation; the first refusal
                // decides the reported code.
                res = DataSetTools.IsDataSetCreationAllowed(sourceLn);
                if (res != PublishResultCode.CreationAllowed)
                    return null;
                
                res = application.IsControlBlockCreationAllowed(sourceLn);
                if (res != PublishResultCode.CreationAllowed)
                    return null;

                CreateDataSetControlBlock cdsc = 
                    application.GetCreateControlBlockAndDataSetCommand(); // Factory Method
                cdsc.IsLeaf = true;
                // The control block is executed already here, inside Initialize, because the
                // dataset must exist before it can be found again and filled. It is pushed so
                // UndoCreateDataSet can reverse it, and its permission stays false until Execute.
                if (cdsc.Initialize(application, sourceLn) && cdsc.Execute())
                {
                    m_commandStack.Push(cdsc);
                    m_commands.Add(cdsc);
                    cdsc.ExecutionPermission = false;
                    // The new-FCDA result of this second search is not stored; m_NewFCDAsNecessary
                    // keeps its default true.
                    destinationDataSet = DataSetTools.FindMatchingDataSet(application, sourceLn, ref sourceAllocObjectList, out newFCDARequired);
                }
                else
                {
                    if (cdsc is CreateDataSetGseControl)
                    {
                        CreateDataSetGseControl cdsGX = (CreateDataSetGseControl)cdsc;
                        if (cdsGX.NoUniqueMulticastAddrForAppId)
                            res = PublishResultCode.NoUniqueMulticastAddr;
                    }
                    else if (cdsc is CreateDataSetReportControl)
                    {
                        CreateDataSetReportControl cdsRp = (CreateDataSetReportControl)cdsc;

                        // Only these two messages map to a code. Any other message leaves res as
                        // CreationAllowed. ReportMaxNumberBufferedReached is not listed in
                        // Initialize and gets the generic message.
                        switch (cdsRp.ErrorMessage)
                        {
                            case "NoReportControlsAvailable":
                                res = PublishResultCode.ReportMaxNumberReached;
                                break;

                            case "NoBufferedReportControlsAvailable":
                                res = PublishResultCode.ReportMaxNumberBufferedReached;
                                break;
                        }
                    }

                    Trace.WriteLineIf(s_traceSwitch.TraceError, "DataSet konnte nicht angelegt werden!",
                                        "CreateAllocationSource.Execute()");
                }

                return destinationDataSet;
            }
        }

        /// <summary>
        /// Returns the first placeholder that is empty or whose DA equals the target DA of a link
        /// ending the source name. A later matching link overrides an earlier hit. Null when
        /// nothing matches or an argument is null.
        /// </summary>
        private SclPrivate GetCorrespondingPrivate(AllocObject sourceAllocObj, string DAGroupName, ref ArrayList privateList)
        {
            if (sourceAllocObj == null || privateList == null)
                return null;

            // special case, we want to publish only this anonymous, but mapped to another anonymous
            if (sourceAllocObj.DA == null && sourceAllocObj.FcName != string.Empty)
                if (privateList.Count == 1)
                    return privateList[0] as SclPrivate;

            SclPrivate correspondingPrivate = null;

            SclDALinkNet[] linkList = AllocTools.GetSourceDALinks(sourceAllocObj.DO, DAGroupName);
            foreach (SclDALinkNet link in linkList)
            {
                if (sourceAllocObj.FullDoDaName.EndsWith(SclLinkInfos.GetValue(link.SourceDA)))
                {
                    foreach (SclPrivate privateItem in privateList)
                    {
                        IntAdr privateValues = new IntAdr(privateItem);
                        if (privateValues.IsEmpty)
                        {
                            correspondingPrivate = privateItem;
                            break;
                        }

                        if (privateValues.DA == SclLinkInfos.GetValue(link.TargetDA))
                        {
                            correspondingPrivate = privateItem;
                            break;
                        }
                    }
                }
            }
            
            return correspondingPrivate;
        }
        #endregion
    }
}
