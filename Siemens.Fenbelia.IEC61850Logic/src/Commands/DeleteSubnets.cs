using System;
using System.Collections;

using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Command for deleting subnets
	/// </summary>
	[Serializable]
	public class DeleteSubnets : CompositeCommand
	{
		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
        /// <remarks>
        /// Initializes members
        /// </remarks>
		public DeleteSubnets() : base()
		{
			m_SubnetsIdStructs = new ArrayList();
			NameStringId = "Commands.DeleteSubnets";
			m_IsUndoable = true;
		}
		#endregion

		#region Private members
		private ArrayList m_SubnetsIdStructs;
		#endregion
		#region Execute/Initialize
        /// <summary>
        /// Initialize the command
        /// Returns true if initialization was successful
        /// </summary>
        /// <param name="subnets">Sub net networks to delete</param>
        /// <returns>success of initialization</returns>
        public bool Initialize(SclSubNetwork[] subnets)
		{
			if (subnets == null || subnets.Length <= 0)
				return false;

			if (subnets.Length == 1)
				NameStringId = "Commands.DeleteSubnet";

			foreach (SclSubNetwork subnet in subnets)
			{
				m_SubnetsIdStructs.Add(subnet.IdStructArray);
			}

			return true;
		}

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <returns>true if the command is successfully executed</returns>
		public override bool Execute()
		{
			// The stack is cleared so a Redo does not keep the removals from the earlier run.
			m_commandStack.Clear();

			if (m_SubnetsIdStructs.Count <= 0)
				return false;

			ArrayList subnetList = new ArrayList();
			// Every path is resolved before anything is deleted, so one stale subnet aborts the
			// command with no changes made.
			foreach (SclIdStructNet[] subnetIdStruct in m_SubnetsIdStructs)
			{
				SclSubNetwork subnet = SclObjectFinder.ResolveIdStructArray(subnetIdStruct) as SclSubNetwork;
				if (subnet == null)
					return false;

				subnetList.Add(subnet);
			}

			bool success = true;

			// Per-item removal events are suppressed while several subnets are removed; one
			// summary event is raised afterwards.
			RemoveSclItem.RaiseEventAllowed = false;
			foreach (SclSubNetwork subnet in subnetList)
			{
				RecursiveRemoveSclItem rem = new RecursiveRemoveSclItem();
				if (!rem.Initialize(subnet))
				{
					success = false;
					break;
				}

				if (!rem.Execute())
				{
					success = false;
					break;
				}

				m_commandStack.Push(rem);
			}
			// This is reset whether or not the loop failed, so later removals raise events again.
			RemoveSclItem.RaiseEventAllowed = true;

			// trigger redrawing of subnets dep. of success or failure
			SclCommunication com = SclObjectFinder.GetCommunicationSection();
			// The redraw event is raised even after a partial failure, so the view matches
			// whatever was removed.
			ChildCountChangedEventArgs	countChanged = new ChildCountChangedEventArgs(com, SclClassIdNet.SubNetwork, null);
			BasicTools.RaiseChildCountChangedEvent(countChanged);
			

			m_IsExecuted = success;
			return success;
		}

        /// <summary>
        /// Redo the command
        /// </summary>
        /// <returns>true if the command is successfully redone</returns>
        public override bool Redo()
        {
            return Execute();
        }

        /// <summary>
        /// Undo the command
        /// </summary>
        /// <returns>true if the command is successfully undone</returns>
        public override bool Undo()
        {
            // Events are suppressed during the base undo for the same reason as in Execute, and
            // one summary event follows.
            RemoveSclItem.RaiseEventAllowed = false;

            bool success = base.Undo();

            RemoveSclItem.RaiseEventAllowed = true;

            // trigger redrawing of subnets
            SclCommunication com = SclObjectFinder.GetCommunicationSection();
            ChildCountChangedEventArgs	countChanged = new ChildCountChangedEventArgs(com, SclClassIdNet.SubNetwork, null);
            BasicTools.RaiseChildCountChangedEvent(countChanged);
            return success;
        }
		#endregion
		
	}
}
