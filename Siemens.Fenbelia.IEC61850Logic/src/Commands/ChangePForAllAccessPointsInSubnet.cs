/*
 * Sets one P-type network parameter to the same value in the Address of every connected access
 * point of a subnet. It does this by queuing one ChangeNetworkPs per access point. While the
 * sub-commands run or are undone, their individual change events are muted, and a single event is
 * raised afterwards.
 */
using System;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Ändert einen Netzwerkparameter in allen Zugriffspunkten eines Subnetzes
    /// </summary>
    [Serializable]
    public class ChangePForAllAccessPointsInSubnet : CompositeCommand
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ChangePForAllAccessPointsInSubnet()
        {
            m_IsUndoable = true;

            NameStringId = "Commands.ChangeNetworkPrivates";
        }

        /// <summary>
        /// Initialisierung
        /// </summary>
        /// <param name="subnet">Das Subnet, das die Zugriffspunkte enthält</param>
        /// <param name="newValue">Der Wert, der eingetragen werden soll</param>
        /// <param name="ptype">Der PrivateTyp, der verändert werden soll</param>
        public bool Initialize(SclSubNetwork subnet, String newValue, String ptype)
        {
            // If the subnet has no connected access points, Initialize still returns true, nothing
            // is queued, and RaiseEvent later fires nothing.
            if (subnet == null || ptype == String.Empty)
            {
                return false;
            }
            ChangeNetworkPs changeCmd;

            foreach (SclConnectedAP accessPoint in subnet.ConnectedAPs)
            {
            	
                changeCmd = new ChangeNetworkPs();
                // ChangeNetworkPs.Initialize returns false when the Address is null, so one access
                // point without an Address aborts the whole initialization.
                if (!changeCmd.Initialize(accessPoint.Address, newValue, ptype))
                {
                    return false;
                }
                EnqueueCommand(changeCmd);
            }

            return true;
        }

        /// <summary>
        /// Execute
        /// </summary>
        public override bool Execute()
        {
            // The static switch stops each ChangeNetworkPs from raising its own event. Execute and
            // Undo restore it right after the base call.
            ChangeNetworkPs.RaiseEventAllowed = false;
            bool result = base.Execute();
            ChangeNetworkPs.RaiseEventAllowed = true;

            if (result)
            {
                RaiseEvent();
            }
            return result;
        }

        /// <summary>
        /// Undo
        /// </summary>
        public override bool Undo()
        {
            ChangeNetworkPs.RaiseEventAllowed = false;
            bool result = base.Undo();
            ChangeNetworkPs.RaiseEventAllowed = true;

            if (result)
            {
                RaiseEvent();
            }
            return result;
        }

        /// <summary>
        /// Redo
        /// </summary>
        public override bool Redo()
        {
            return Execute();
        }

        /// <summary>
        /// Changed-Event feuern (Container des ersten Unterbefehls)
        /// </summary>
        private void RaiseEvent()
        {
            // The event goes to the Address of the first sub-command. Its Parent property resolves
            // that Address again from the stored path each time it is read.
            if (m_commands.Count > 0)
            {
                ChangeNetworkPs cmd = m_commands[0] as ChangeNetworkPs;
                if (cmd != null)
                {
                    SclContainer parent = cmd.Parent;
                    if (parent != null)
                    {
                        BasicTools.RaiseItemChangedEvent(parent);
                    }
                }
            }
        }
    }
}
