/*
 * Renames a subnetwork as one undoable step. The name attribute itself is changed by a nested
 * ChangeSclItemProperty. Before that, the Private contents of the GOOSE applications on that
 * subnet are rewritten to the new name. Undo runs the same steps with the two names swapped.
 */
using System;

using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Summary description for ChangeSubnetName.
	/// </summary>
	[Serializable]
	public class ChangeSubnetName : Command
	{
		/// <summary>
		/// Owned nested command; its stored paths and old value are what Undo restores.
		/// </summary>
		ChangeSclItemProperty m_ChangeSclSubnetProperty = new Commands.ChangeSclItemProperty();
		string m_NewSubnetName = string.Empty;
		string m_OldSubnetName = string.Empty;
		
		public ChangeSubnetName()
		{

		}

        public bool Initialize(SclSubNetwork subnet, string newName)
        {
            if (m_ChangeSclSubnetProperty.Initialize(subnet, newName, SclNameIdNet.name) == false)
                return false;
            // Taken before Execute runs, since Execute finds the subnet by this name.
            m_OldSubnetName = subnet.name;
            m_NewSubnetName = newName;
            m_IsUndoable = true;
            this.IsLeaf = m_ChangeSclSubnetProperty.IsLeaf;
            this.NameStringId = m_ChangeSclSubnetProperty.NameStringId;
            return true;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override bool Execute()
        {
            // The subnet is looked up by its old name here, so this must run before the nested
            // Execute renames it.
            SclSubNetwork subNetwork = SubnetworkTools.GetSubnetByName(m_OldSubnetName);
            foreach ( ApplicationBase appBase in GooseApplicationBase.GetApplications(subNetwork) )
			{
				appBase.RenameDestinationPrivatesContent( m_NewSubnetName, (int)GooseApplicationBase.DestinationTypePrivateIndexes.SubnetDestinationType );
				appBase.RenameExtRefPrivatesContent( m_NewSubnetName, (int)GooseApplicationBase.ExtRefTypePrivateIndexes.SubnetExtRefType );
            }
            if (m_ChangeSclSubnetProperty.Execute() == false)
                return false;
            m_IsExecuted = true;
            return true;
        }

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public override bool Undo()
        {
            // Looked up by the new name because the nested Undo below has not yet set the old one
            // back.
            SclSubNetwork subNetwork = SubnetworkTools.GetSubnetByName(m_NewSubnetName);
            foreach ( ApplicationBase appBase in GooseApplicationBase.GetApplications(subNetwork) )
			{
				appBase.RenameDestinationPrivatesContent( m_OldSubnetName, (int)GooseApplicationBase.DestinationTypePrivateIndexes.SubnetDestinationType );
				appBase.RenameExtRefPrivatesContent( m_OldSubnetName, (int)GooseApplicationBase.ExtRefTypePrivateIndexes.SubnetExtRefType );
            }
            if (m_ChangeSclSubnetProperty.Undo() == false)
                return false;
            m_IsExecuted = false;
            return true;
        }
	}
}
