/*
 * Groups several connected access points or plain access points into one undoable step. Connected
 * access points are moved from their shared subnetwork to a target subnetwork, while plain access
 * points are connected to it. One of the two Initialize overloads must be called first: it stores
 * identifier arrays instead of objects, and the overload chosen sets the mode flag. Execute
 * resolves those arrays again, runs one MoveConnectedAP or AddConnectedAP per item, pushes each
 * executed one on the command stack and raises a notification event. Redo repeats Execute, and
 * Undo calls the base undo and then raises the reverse event.
 */
using System;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using System.Collections;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    [Serializable()]
    public class MoveAccessPoints : CompositeCommand
    {
        //##################################################################################################################################################################

        public MoveAccessPoints() : base()
        {
            m_APIdStructs = new ArrayList();
            m_SourceSubnet = null;
            m_TargetSubnet = null;
            m_Move = false;
            // The plural name key is the default, and Initialize replaces it with the singular key
            // when exactly one item is given.
            NameStringId = "Commands.MoveConnectedAPs"; 
            m_IsUndoable = true;
        }

        /// <summary>
        /// Each entry is the SclIdStructNet[] of one item, kept as an identifier path so that every
        /// Execute or Redo looks up the objects as they currently are.
        /// </summary>
        private ArrayList m_APIdStructs;

        /// <summary>
        /// Set during a move run to the shared parent subnetwork, so that Undo can raise the move
        /// event in the opposite direction.
        /// </summary>
        private SclIdStructNet[] m_SourceSubnet;

        private SclIdStructNet[] m_TargetSubnet;

        /// <summary>
        /// True after the SclConnectedAP overload and false after the SclAccessPoint overload, and
        /// it chooses both the sub-command type and the event raised.
        /// </summary>
        private bool m_Move;

        //##################################################################################################################################################################

        #region Initialization
        public bool Initialize(SclConnectedAP[] aps, SclSubNetwork targetsubnet)
        {
            // A null or empty array, or a null target, returns false. A null element inside the
            // array also returns false.
            if (aps == null || aps.Length <= 0 || targetsubnet == null)
            {
                return false;
            }
            else
            {
                // For example, a single access point selects the key "Commands.MoveConnectedAP"
                // instead of the plural default.
                if(aps.Length == 1)
                {
                    NameStringId = "Commands.MoveConnectedAP"; 
                }

                foreach (SclConnectedAP ap in aps)
                {
                    if (ap == null)
                    {
                        return false;
                    }
                    else
                    {
                        m_APIdStructs.Add(ap.IdStructArray);
                    }
                }
                m_TargetSubnet = targetsubnet.IdStructArray;
                m_Move = true;
                return true;
            }
        }

        public bool Initialize(SclAccessPoint[] aps, SclSubNetwork targetsubnet)
        {
            if (aps == null || aps.Length <= 0 || targetsubnet == null)
            {
                return false;
            }
            else
            {
                if(aps.Length == 1)
                {
                    NameStringId = "Commands.MoveConnectedAP"; 
                }

                foreach (SclAccessPoint ap in aps)
                {
                    if (ap == null)
                    {
                        return false;
                    }
                    else
                    {
                        m_APIdStructs.Add(ap.IdStructArray);
                    }
                }
                m_TargetSubnet = targetsubnet.IdStructArray;
                m_Move = false;
                return true;
            }
        }
        #endregion

        #region ICommand Member

        public override bool Execute()
        {
            // Clearing here keeps a Redo run from stacking sub-commands on top of those from an
            // earlier run.
            m_commandStack.Clear();

            if (m_APIdStructs.Count <= 0)
            {
                return false;
            }

            // If the target subnetwork can no longer be found, the method returns false before any
            // item is touched.
            SclSubNetwork targetSubnet = SclObjectFinder.ResolveIdStructArray(m_TargetSubnet) as SclSubNetwork;
            if (targetSubnet == null)
            {
                return false;
            }

            ArrayList currentAP = new ArrayList();
            // Every stored path is resolved before anything changes, so one missing item returns
            // false with no sub-command run.
            foreach (SclIdStructNet[] apIdStructs in m_APIdStructs)
            {
                SclContainer temp = SclObjectFinder.ResolveIdStructArray(apIdStructs);
                if (temp == null)
                {
                    return false;
                }
                currentAP.Add(temp);
            }

            bool success = true;

            SclSubNetwork sourceSubnet = null;
            if(m_Move == true)
            {
                foreach (SclConnectedAP temp in currentAP)
                {
                    MoveConnectedAP mca = new MoveConnectedAP();
                    // The first item fixes the source subnetwork, and each later item must have
                    // that same parent instance. For example, items under subnetworks A, A and B
                    // return false at the third item.
                    if (sourceSubnet == null)
                    {
                        sourceSubnet = temp.Parent as SclSubNetwork;
                        if (sourceSubnet == null)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        SclSubNetwork checkSourceSubnet = temp.Parent as SclSubNetwork;
                        if(checkSourceSubnet == null)
                        {
                            return false;
                        }

                        if (checkSourceSubnet != sourceSubnet)
                        {
                            return false;
                        }
                    }

                    m_SourceSubnet = sourceSubnet.IdStructArray;

                    // The loop stops at the first sub-command that fails to initialize or execute.
                    // Only sub-commands that executed are pushed.
                    if (!mca.Initialize(temp, targetSubnet))
                    {
                        success = false;
                        break;
                    }
                    if (!mca.Execute())
                    {
                        success = false;
                        break;
                    }
                    m_commandStack.Push(mca);
                }
            }
            else
            {
                // In add mode no source subnetwork is involved, and each access point gets a new
                // connection on the target.
                foreach (SclAccessPoint temp in currentAP)
                {
                    AddConnectedAP aca = new AddConnectedAP();
                    if (!aca.Initialize(targetSubnet, temp))
                    {
                        success = false;
                        break;
                    }
                    if (!aca.Execute())
                    {
                        success = false;
                        break;
                    }
                    m_commandStack.Push(aca);
                }
            }

            // A move reports source and target, while an add only reports that the target's
            // connected access point count changed.
            if (m_Move == true)
            {
                BasicTools.RaiseChildMovedEvent(sourceSubnet, targetSubnet);
            }
            else
            {
                ChildCountChangedEventArgs eventargs = new ChildCountChangedEventArgs(targetSubnet, SclClassIdNet.ConnectedAP, null);
                BasicTools.RaiseChildCountChangedEvent(eventargs);
            }

            // m_IsExecuted records the outcome of this run.
            m_IsExecuted = success;
            return success;
        }


        public override bool Redo()
        {
            // Running Execute again resolves the stored paths afresh and rebuilds the sub-commands
            // from scratch.
            return this.Execute();
        }

        public override bool Undo()
        {
            // base.Undo runs first. The move event then passes the target as the old parent and
            // the source as the new one, the reverse of Execute.
            bool success = base.Undo ();
            if (m_Move == true)
            {
                SclSubNetwork beforesnet = SclObjectFinder.ResolveIdStructArray(m_SourceSubnet) as SclSubNetwork;
                SclSubNetwork aftersnet = SclObjectFinder.ResolveIdStructArray(m_TargetSubnet) as SclSubNetwork;
                BasicTools.RaiseChildMovedEvent(aftersnet, beforesnet);
            }
            else
            {
                // In add mode only the target subnetwork is looked up, and it is reported as
                // having a changed child count.
                SclSubNetwork beforesnet = SclObjectFinder.ResolveIdStructArray(m_TargetSubnet) as SclSubNetwork;
                ChildCountChangedEventArgs eventargs = new ChildCountChangedEventArgs(beforesnet, SclClassIdNet.ConnectedAP, null);
                BasicTools.RaiseChildCountChangedEvent(eventargs);
            }
            return success;
        }


        #endregion
    }

}
