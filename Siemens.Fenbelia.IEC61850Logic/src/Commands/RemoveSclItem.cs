/*
 * Undoable command that deletes one SCL container and can rebuild it. Initialize records what Undo
 * needs: the class id, the item's own and its parent's id paths, the VALUE children keyed by name
 * id, and the target path and class of a REF child. Execute resolves both paths, stores the
 * element's index and deletes the element through its parent. Undo recreates an element of that
 * class at that index, restores the values and the reference, and stores the new element's path.
 * Both raise a child-count event when RaiseEventAllowed is set.
 */
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	[System.Serializable]
	class RemoveSclItem : Siemens.EVDAVIO.CommandHandling.Command
	{
		#region data

		/// <summary>
		/// Static, so setting it affects every instance at once.
		/// </summary>
		private static bool m_raiseEventAllowed = true;

		public static bool RaiseEventAllowed
		{
			get
			{
				return m_raiseEventAllowed;
			}
			set
			{
				m_raiseEventAllowed = value;
			}
		}

		private SclIdStructNet[] m_parentPath = null;
		private SclClassIdNet m_type = SclClassIdNet.NONE;
		private SclIdStructNet[] m_ItemPath = null;
		System.Collections.Hashtable m_Values = new System.Collections.Hashtable();
		SclIdStructNet[] m_reference = null;
		SclClassIdNet m_referenceClassId = SclClassIdNet.NONE;
		int m_pos = -1;


		#endregion data

		#region construction and initialziation

		public RemoveSclItem()
		{
			m_IsUndoable = true; //prerequisite for no warning in commandmanager
		}

		public bool Initialize( SclContainer item )
		{
			if ( item == null )
			{
				return false;
			}
			m_type = item.ClassId;
			m_parentPath = item.Parent.IdStructArray;
			m_ItemPath = item.IdStructArray;
			if( null == m_parentPath || null == m_ItemPath )
				return false;
			
			base.NameStringId = "Commands.RemoveSclItem";
			foreach( Scl elem in item.Children )
			{
				if( elem == null )
					return false;
				// A duplicate name id among the VALUE children makes Hashtable.Add throw.
				if( true == elem.IsClass( SclClassIdNet.VALUE ) )
					m_Values.Add( elem.NameId, elem.Value );
				// Each REF child with a resolvable target overwrites the previous one, so only the
				// last is kept.
				if( true == elem.IsClass( SclClassIdNet.REF ) )
				{
					SclRef referTo = (SclRef)elem;
					if( null != referTo.RefSclContainer )
					{
						m_reference = referTo.RefSclContainer.IdStructArray;
						m_referenceClassId = elem.ClassId;
					}
				}
			}
			return true;
		}

		#endregion construction and initialziation

		#region overridden Command methods


		public override bool Execute()
		{
			//Get Handle of SclElem to remove
			SclContainer theElem // element to delet
			= SclObjectFinder.ResolveIdStructArray( m_ItemPath );
			SclContainer par     // parent of element to delete
			= SclObjectFinder.ResolveIdStructArray( m_parentPath );
			if( null == theElem || null == par )
				return false;
			// Taken on every Execute, so Undo reinserts the element where it last stood.
			m_pos = theElem.Index;
			SclClassIdNet evClass = theElem.ClassId;
			if( theElem.IsClass( SclClassIdNet.REF ) )
			{
				return false;
			}
			// jetzt ist das zu entfernende Objekt kein SclRefObjectType mehr
			if( par.DeleteChild( theElem ) != SclErrorNet.Ok )
			{
				return false;
			}
			if( RaiseEventAllowed )
				BasicTools.RaiseChildCountChangedEvent( new ChildCountChangedEventArgs( par, evClass, null ) );
			m_IsExecuted = true;
			return true;
		}


		//undo remove item
		public override bool Undo()
		{

			SclContainer parent = SclObjectFinder.ResolveIdStructArray( m_parentPath );
			if( null == parent )
				return false;

			int maxCount = parent.Children.Length;
			// Example: removing index 3 from four children leaves three, and 3 - 1 = 2 < 3. The
			// item is therefore appended, which puts it at index 3 again.
			if( maxCount - 1 < m_pos ) //beim entfernen des letzten element kann m_pos in der Liste nicht mehr gefunden werden
				m_pos = -1; // hinten anhängen

			SclContainer newItem = parent.CreateSclContainer( m_type, m_pos );
			if( null == newItem )
				return false;

			foreach( System.Collections.DictionaryEntry dict in m_Values )
			{
				newItem.set_Value(
					( SclNameIdNet )dict.Key, ( string ) dict.Value );
			}
			if( null != m_reference && SclClassIdNet.NONE != m_referenceClassId )
			{
				SclRef newChild = newItem.CreateSclContainer( m_referenceClassId, -1 ) as SclRef;
				if( null == newChild )
					return false;
				newChild.RefSclContainer = SclObjectFinder.ResolveIdStructArray( m_reference );
			}
			// The recreated element is a new object, so its path replaces the stored one for a
			// later Execute.
			m_ItemPath = newItem.IdStructArray;
			if( RaiseEventAllowed )
				BasicTools.RaiseChildCountChangedEvent( new ChildCountChangedEventArgs(
					parent, newItem.ClassId, newItem ) );
			m_IsExecuted = false;
			return true;
		}

		#endregion
	}
}
