/*
 * Removes an IED from the SCD, then prunes data type templates that nothing references any more.
 * Initialize stores the IED's id path and needs SclObjectFinder.ScdScl to be loaded. Execute
 * deletes the IED through a QuickRemoveSclItem, completes and packs the SCD's file, and runs
 * RemoveUnusedTypes. It then drops the DataTypeTemplates section if that section ended up empty.
 * Only the two deletion commands go on m_commandStack; the type pruning does not.
 */
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;
using System;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	[Serializable]
	public class RemoveIed : Siemens.EVDAVIO.CommandHandling.CompositeCommand
	{
		#region Data

		/// <summary>
		/// /CompatibilitySCL/IED[].IdStructArray
		/// </summary>
		SclIdStructNet[] m_iedPath = null;

		#endregion

		#region Construction and initialization

		public RemoveIed()
		{
		}

		public bool Initialize( SclIED ied )
		{
			if( null == SclObjectFinder.ScdScl )
				return false;
			m_iedPath = ied.IdStructArray;
			return true;
		}

		#endregion Construction and initialization

		#region Command Interface implementation

		public override bool Execute()
		{
			// Cleared first, so the stack holds only this run's commands when Execute is repeated.
			m_commandStack.Clear();
			//	Hole den zu löschenden IED
			SclIED iedToRemove
			= SclObjectFinder.ResolveIdStructArray( m_iedPath ) as SclIED;

			if( null == iedToRemove )
			{
				return false;
			}
			if( null == SclObjectFinder.ScdScl )
				return false;
			//Entferne IED
			QuickRemoveSclItem removeIedCommand = new QuickRemoveSclItem();
			removeIedCommand.Initialize( iedToRemove );
			if( removeIedCommand.Execute() )
			{
				m_commandStack.Push( removeIedCommand );
			}
			else
			{
				return false;
			}
			// Completion and packing run on the file that holds the SCD root, before
			// RemoveUnusedTypes reads any reference list. If the root's parent is not an SclFile,
			// this step is skipped.
			SclFile scdFile = SclObjectFinder.ScdScl.Parent as SclFile;
			if( null != scdFile )
			{
				scdFile.Complete();
				scdFile.PackDataTypeTemplates();
			}
			RemoveUnusedTypes();
			if( null != SclObjectFinder.ScdScl.DataTypeTemplates && SclObjectFinder.ScdScl.DataTypeTemplates.ChildCount == 0 )
			{
				QuickRemoveSclItem removeTemplatesCommand = new QuickRemoveSclItem();
				removeTemplatesCommand.Initialize( SclObjectFinder.ScdScl.DataTypeTemplates );
				if( removeTemplatesCommand.Execute() )
				{
					m_commandStack.Push( removeTemplatesCommand );
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		#endregion Command Interface implementation

		/// <summary>
		/// Pruning follows the chain of references between templates: LNodeTypes first, then
		/// DOTypes, DATypes and EnumTypes. A type freed by an earlier step is caught by a later
		/// one. Complete runs after each batch, before RefList is read again.
		/// </summary>
		private void RemoveUnusedTypes()
		{
			if( null == SclObjectFinder.ScdScl )
				return;
			if( SclObjectFinder.ScdScl.DataTypeTemplates == null )
				return;
			System.Collections.ArrayList lNodeTypes = new System.Collections.ArrayList();
			foreach( SclLNodeType type in SclObjectFinder.ScdScl.DataTypeTemplates.LNodeTypes )
				if( type.RefList.Length == 0 )
					lNodeTypes.Add( type );
			SclDump.EliminateSclElements( lNodeTypes );
			SclObjectFinder.ScdScl.DataTypeTemplates.Complete();

			bool thereIsRemovedType = false;
			System.Collections.ArrayList doTypes;

			// DOTypes can reference other DOTypes, so passes repeat until one finds none. Example:
			// the LNodeType step frees A, and only A used B. Pass one removes A, pass two removes
			// B, and pass three finds nothing and ends.
			do
			{
				thereIsRemovedType = false;
				doTypes = new System.Collections.ArrayList();

				foreach( SclDOType type in SclObjectFinder.ScdScl.DataTypeTemplates.DOTypes )
					if( type.RefList.Length == 0 )
					{
						thereIsRemovedType = true;
						doTypes.Add( type );
					}

				SclDump.EliminateSclElements( doTypes );
				SclObjectFinder.ScdScl.DataTypeTemplates.Complete();
			}
			while( thereIsRemovedType );

			System.Collections.ArrayList daTypes;

			do
			{
				thereIsRemovedType = false;
				daTypes = new System.Collections.ArrayList();

				foreach( SclDAType type in SclObjectFinder.ScdScl.DataTypeTemplates.DATypes )
					if( type.RefList.Length == 0 )
					{
						thereIsRemovedType = true;
						daTypes.Add( type );
					}

				SclDump.EliminateSclElements( daTypes );
				SclObjectFinder.ScdScl.DataTypeTemplates.Complete();
			}
			while( thereIsRemovedType );

			System.Collections.ArrayList enTypes = new System.Collections.ArrayList();

			foreach( SclEnumType type in SclObjectFinder.ScdScl.DataTypeTemplates.EnumTypes )
				if( type.RefList.Length == 0 )
					enTypes.Add( type );

			SclDump.EliminateSclElements( enTypes );
			SclObjectFinder.ScdScl.DataTypeTemplates.Complete();
		}
	}
}
