/*
 * Removes one private element from its parent and can put it back, finding both by stored data
 * rather than by object reference. Initialize records the parent's path and the private's content
 * and type. Execute resolves the parent, deletes the first private child whose content and type
 * both match, and records its index. Undo recreates a private with the same type and content at
 * that index.
 */
using System;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	[Serializable]
	internal class DeleteSpecificPrivateRetarded : Command
	{
		public DeleteSpecificPrivateRetarded()
			:base()
		{}

		private SclIdStructNet[] m_parentPath = null;
		private string m_content = string.Empty;
		private string m_type = string.Empty;
		private int m_pos = -1;

		/// <summary>
		/// Initialisation
		/// </summary>
		/// <param name="priv">The private element to remove</param>
		/// <returns>success or failure</returns>
		public bool Initialize(SclPrivate priv)
		{
			NameStringId = "Command.DeleteSpecificPrivateRetarded";

			if (priv == null)
				return false;

			m_IsUndoable = true;

			// The parent is kept as a path so that Execute and Undo resolve it again each time;
			// priv must have a parent here.
			m_parentPath = priv.Parent.IdStructArray;
			m_content = priv.Content;
			m_type = priv.type;

			return true;
		}

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <returns>true if the command is successfully executed</returns>
		public override bool Execute()
		{
			SclContainer cont = SclObjectFinder.ResolveIdStructArray(m_parentPath);
			if (cont == null)
				return false;

			foreach (Scl scl in cont.Children)
			{
				SclPrivate priv = scl as SclPrivate;
				if (priv != null && priv.Content == m_content && priv.type == m_type)
				{
					// Only the first match is removed. If nothing matches, no child is deleted,
					// m_pos keeps its earlier value, and Execute still returns true.
					m_pos = priv.Index;
					cont.DeleteChild(priv);
					break;
				}
			}

			m_IsExecuted = true;
			return true;
		}

		/// <summary>
		/// Undo the command
		/// </summary>
		/// <returns>true if the command is successfully undone</returns>
		public override bool Undo()
		{
			SclContainer cont = SclObjectFinder.ResolveIdStructArray(m_parentPath);
			if (cont == null)
				return false;

			// An index past the last child is replaced by -1; for example, with 3 children and
			// m_pos 5, 2 < 5, so the private is created at position -1.
			if (cont.Children.Length-1 < m_pos)
				m_pos = -1;

			SclPrivate priv = cont.CreateSclContainer(SclClassIdNet.Private, m_pos) as SclPrivate;
			if (priv == null)
				return false;

			priv.type = m_type;
			priv.Content = m_content;

			m_IsExecuted = false;
			return true;
		}
	}
}
