/*
 * Changes a GOOSE application to a new profile by queuing undoable sub-commands. The first sets
 * the application's profile attribute. Then, for every GSE matched to each of the application's
 * data sets, further commands set the VLAN id, the VLAN priority, MaxTime and MinTime. Initialize
 * also collects the names of the IEDs that own those data sets. After a successful Execute, every
 * collected IED is flagged as needing an update. The flags it held before are kept so that Undo
 * can write them back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Siemens.EVDAVIO.CommandHandling;

using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Ändert das GOOSE-Profil des Applikationsreferenzstyps GooseApplicationBase
    /// </summary>
    [Serializable]
    public class ChangeGOOSEProfile : CompositeCommand
    {
        public ChangeGOOSEProfile()
        {
            m_PreviousUpdateFlags = new Hashtable();
            // Each IED name is held only once, which Execute depends on because Hashtable.Add
            // throws on a repeated key.
            m_IEDs2Update = new ArrayList();

            m_IsUndoable = true;
            NameStringId = "Commands.ChangeGooseProfile";
        }

        // Dictionary, da im m_PreviousUpdateFlags ed_name/flagvalue Paare gespeichert werden
        Hashtable m_PreviousUpdateFlags;

        // ArrayList, da in m_IEDs2Update die unterschiedlichen IEDNamen gespeichert werden
        ArrayList m_IEDs2Update;

        /// <summary>
        /// Befehl zum Ändern des GOOSE-Profilvoreinstellung inititalisieren (Commands hinzufügen)
        /// </summary>
        /// <param name="app">Die Applikaitonsschnittstelle, die verändert werden soll</param>
        /// <param name="profile">Die neue Profilvoreinstellung</param>
        /// <returns>true bei Erfolg</returns>
        public bool Initialize(/*[IN]*/ GooseApplicationBase app, /*[IN]*/ Siemens.Fenbelia.IEC61850Logic.ConfPresets.GOOSEProfile profile)
        {
            bool success = true;
           
            if (app == null || profile == null)
            {
                return false;
            }

            //Es muss immer der Name verändert werden
            ChangeGooseApplicationProperty gooseAppNamePropCmd = new ChangeGooseApplicationProperty();
            gooseAppNamePropCmd.
                Initialize(app.Subnetwork, app.Name, profile.Name, ApplicationAttrib.PROFILE);
            // The profile-name command is queued ahead of every per-GSE command.
            EnqueueCommand(gooseAppNamePropCmd);
           
            // Both static switches stay off for the whole loop. The loop only ever breaks and
            // never returns, so the reset after it is always reached.
            ChangeNetworkPs.RaiseEventAllowed = false;
            ChangeSclItemProperty.RaiseEventAllowed = false;

            foreach (SclDataSet dataSet in app.DataSets)
            {
                SclIED ied = dataSet.get_Parent(SclClassIdNet.IED) as SclIED;
                if (ied != null && !m_IEDs2Update.Contains(ied.name))
                {
                    m_IEDs2Update.Add(ied.name);
                }

                //          (SclDataSets -> SclGSE anhand DataSet-Namen)
                ArrayList gseList = DataSetTools.FindMatchingGSEs(dataSet);
                foreach (SclGSE gse in gseList)
                {
                    // A missing Address is created on demand. The VLAN commands resolve it by
                    // path, so it must exist before they are initialized.
                    if (gse.Address == null && gse.CreateAddress(-1) == null)
                    {
                        success = false;
                        break;
                    }

                    ChangeNetworkPs cmdVLANId = new ChangeNetworkPs();
                    if (!cmdVLANId.Initialize(gse.Address, profile.VLANId, "VLAN-ID"))
                    {
                        success = false;
                        break;
                    }
                    EnqueueCommand(cmdVLANId);

                    ChangeNetworkPs cmdVLANPrio = new ChangeNetworkPs();
                    if (!cmdVLANPrio.Initialize(gse.Address, profile.VLANPriority, "VLAN-PRIORITY"))
                    {
                        success = false;
                        break;
                    }
                    EnqueueCommand(cmdVLANPrio);

                    //Falls der GSE-Block noch gar keinen SclMaxTime-Block enthält, muß er erst erzeugt werden
                    if (gse.MaxTime == null)
                    {
                        // MaxTime and MinTime are created directly on the model here, not through
                        // a queued command. Unit "s" with multiplier "m" gives milliseconds.
                        SclMaxTime maxTime = gse.CreateMaxTime(-1);
                        if (maxTime == null)
                        {
                            success = false;
                            break;
                        }
                        maxTime.unit = "s";
                        maxTime.multiplier = "m";
                    }

                    //Falls der GSE-Block noch gar keinen SclMinTime-Block enthält, muß er erst erzeugt werden
                    if (gse.MinTime == null)
                    {
                        SclMinTime minTime = gse.CreateMinTime(-1);
                        if (minTime == null)
                        {
                            success = false;
                            break;
                        }
                        minTime.unit = "s";
                        minTime.multiplier = "m";
                    }

                    ChangeSclItemProperty cmdMaxTime = new ChangeSclItemProperty();
                    if (!cmdMaxTime.Initialize(gse, profile.MaxTime.ToString(), SclNameIdNet.MaxTime))
                    {
                        success = false; break;
                    }
                    EnqueueCommand(cmdMaxTime);

                    ChangeSclItemProperty cmdMinTime = new ChangeSclItemProperty();
                    if (!cmdMinTime.Initialize(gse, profile.MinTime.ToString(), SclNameIdNet.MinTime))
                    {
                        success = false; break;
                    }
                    EnqueueCommand(cmdMinTime);
                }

                // The breaks above only leave the GSE loop, so this check also stops the data-set
                // loop after the first failure.
                if (!success) break;
            }

            ChangeNetworkPs.RaiseEventAllowed = true;
            ChangeSclItemProperty.RaiseEventAllowed = true;

            return success;
        }

        /// <summary>
        /// Ausführen + Update aller möglicher IEDs
        /// </summary>
        public override bool Execute()
        {
            // Clearing first lets Redo, which calls Execute again, record fresh values without the
            // Add calls hitting existing keys.
            m_PreviousUpdateFlags.Clear();
            ChangeNetworkPs.RaiseEventAllowed = false;
            ChangeSclItemProperty.RaiseEventAllowed = false;

            // With the switches off, the ChangeNetworkPs sub-commands skip their own change
            // events. The single event with null is raised below, and only on success.
            bool result = base.Execute();

            if (result)
            {
                foreach (string ied_name in m_IEDs2Update)
                {
                    // Previous flag werte merken
                    m_PreviousUpdateFlags.Add(ied_name, SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(ied_name));
                    SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(ied_name, true);
                }

                BasicTools.RaiseItemChangedEvent(null);
            }
            ChangeNetworkPs.RaiseEventAllowed = true;
            ChangeSclItemProperty.RaiseEventAllowed = true;

            return result;
        }

        /// <summary>
        /// Alle Flags zurücksetzen
        /// </summary>
        public override bool Undo()
        {
            ChangeNetworkPs.RaiseEventAllowed = false;
            ChangeSclItemProperty.RaiseEventAllowed = false;

            // Flags are restored only if base.Undo succeeds. After a failed undo they keep the
            // values Execute set.
            bool result = base.Undo();

            if (result)
            {
                foreach (DictionaryEntry dicEntry in m_PreviousUpdateFlags)
                {
                    SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(dicEntry.Key as string,
                        (bool)dicEntry.Value);
                }

                BasicTools.RaiseItemChangedEvent(null);
            }
            ChangeNetworkPs.RaiseEventAllowed = true;
            ChangeSclItemProperty.RaiseEventAllowed = true;

            return result;
        }

        /// <summary>
        /// Führt Execute aus
        /// </summary>
        public override bool Redo()
        {
            // Redo re-runs the whole Execute, so the previous flags are captured again from the
            // current state.
            return Execute();
        } // end of Redo
    } // end of class statement
} // end of namespace
