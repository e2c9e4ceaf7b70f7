using System;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Bäume können mit bestimmten Einschränkungen mit diesem Command entfernt werden. Ein Command oder ein SclNode
	/// darf nur entfernt werden, wenn er keine Referenzen hat. Deswegen wird vom Blatt zur Wurzel gelöscht (damit
	/// keine Referenzen übrigplieben)
	/// </summary>
	[Serializable]
	public class RecursiveRemoveSclItem : Siemens.EVDAVIO.CommandHandling.CompositeCommand
	{
		#region Member variables and properties

		/// <summary>
		/// CommandInfo of the item which is to be deleted
		/// </summary>
		SclIdStructNet[] m_itemPath = null;

		#endregion Member variables and properties

		#region Construction and Initialization

		public RecursiveRemoveSclItem()
		{
		}

		public bool Initialize( SclContainer item )
		{
			if( null == item )
			{
				return false;
			}
			m_IsUndoable = true;
			m_itemPath = item.IdStructArray;
			base.NameStringId = "Commands.RecursiveRemoveSclItem";
			return true;
		}

		#endregion Construction and Initialization

		#region Command Interface implementation

		/// <summary>
		/// Result is Execute's own. It is true when the first pass fails, and true even if the item
		/// was not fully removed.
		/// </summary>
		public override bool Execute()
		{
			SclContainer item = Siemens.Fenbelia.IEC61850Logic.SclToolkit.SclObjectFinder.ResolveIdStructArray( m_itemPath );
			if( null == item )
			{
				return false;
			}
			SclContainer parent = item.Parent;
			// An LNode item is removed entirely by the first pass, so it gets no second pass.
			bool bMode = item.IsClass( SclClassIdNet.LNode );
			// First pass removes only LNode elements, leaf first. The second pass then removes
			// everything else, children before parents, so no element is removed while it still
			// holds a reference.
			bool deletionFinished = RemoveRecursive( item, true );
			if( deletionFinished && bMode == false )
			{
				if( RemoveRecursive( item, false ) == false )
					return false;
			}
			m_IsExecuted = true;
			return true;
		}

		#endregion Command Interface implementation

		private bool RemoveRecursive( SclContainer nextItem, bool removeOnlyTerminals )
		{
			if( null == nextItem )
				return false;
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			foreach( Scl childScl in nextItem.Children )
			{
				SclContainer childContainer = childScl as SclContainer;
				if( null == childContainer )
					continue;
				// Reference children are neither recursed into nor removed on their own.
				// RemoveSclItem records an element's reference itself for undo.
				if( childContainer.IsClass( SclClassIdNet.REF ) == false )
					items.Add( childContainer );
			}
			// Children are gathered first so that removals do not change the collection being
			// enumerated.
			foreach( SclContainer childContainer in items )
				RemoveRecursive( childContainer, removeOnlyTerminals );
			if( nextItem.IsClass( SclClassIdNet.LNode ) != removeOnlyTerminals )
				return true;
			RemoveSclItem remove = new RemoveSclItem();
			remove.IsLeaf = true;
			if( !remove.Initialize( nextItem ) )
				return false;
			if( !remove.Execute() )
				return false;
			m_commands.Add( remove );
			m_commandStack.Push( remove );
			return true;
		}
	}

}
