using System;
using System.Collections;

using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Command for deleting data sets
	/// </summary>
	[Serializable]
	internal class DeleteDataSet : CompositeCommand
	{
		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <remarks>
		/// Initializes members
		/// </remarks>
		public DeleteDataSet() : base()
		{
			m_DataSetPath = null;
			m_CreatedElements = new System.Collections.ArrayList();

			m_IsUndoable = true;
			NameStringId = "Commands.DeleteDataSet";
		}
		#endregion

		#region Private members
		private SclIdStructNet[] m_DataSetPath;
		private ArrayList m_CreatedElements;
		#endregion

		#region Execute/Initialize
		/// <summary>
		/// Initialize the command
		/// Returns true if initialization was successful
		/// </summary>
		/// <param name="dataSet">DataSet to be deleted</param>
		/// <returns>success of initialization</returns>
		public bool Initialize(SclDataSet dataSet)
		{
			// Only data sets with no FCDA entries can be deleted; a non-empty set fails
			// initialisation.
			if (dataSet == null || dataSet.FCDACount != 0)
				return false;

			m_DataSetPath = dataSet.IdStructArray;
			return true;
		}

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <returns>true if the command is successfully executed</returns>
		public override bool Execute()
		{
			// The stack is cleared so that a Redo does not keep the sub-commands from the earlier
			// run.
			m_commandStack.Clear();

			SclDataSet dataSet = SclObjectFinder.ResolveIdStructArray(m_DataSetPath) as SclDataSet;
			if (dataSet == null)
				return false;

			SclLNBase lnBase = dataSet.Parent as SclLNBase;
			if (lnBase == null)
				return false;

			// remove all dependant things
			foreach (SclRef currRefs in dataSet.RefList)
			{
				// only RepCtrlBlocks are currently referencing DataSets
				if (currRefs.ClassId != SclClassIdNet.DataSetRef)
					continue;

				// The reference's parent is the report control that owns it.
				SclContainer currContainer = currRefs.Parent;

				DeleteControlBlock delControl = new DeleteControlBlock();
				delControl.IsLeaf = true;
				if (!delControl.Initialize(currContainer))
					return false;

				if (!delControl.Execute())
					return false;

				m_commandStack.Push(delControl);
				m_commands.Add(delControl);
			}

			RecursiveRemoveSclItem rem = new RecursiveRemoveSclItem();
			rem.IsLeaf = true;
			if (!rem.Initialize(dataSet))
				return false;

			if (!rem.Execute())
				return false;

			m_commandStack.Push(rem);
			m_commands.Add(rem);

			m_IsExecuted = true;
			return true;
		}
		#endregion
	}
}
