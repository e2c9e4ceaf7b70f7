/*
 * Carries the data of one drag-and-drop operation. The source container, parent and objects to
 * move are fixed at construction. Target, column names and chosen action are set later through the
 * internal IM_ setters, and handlers read everything through get-only properties.
 */
using System;
using System.Windows.Forms;

namespace Siemens.EVDAVIO.Controls
{
	public sealed class DragDropEventArgs : System.EventArgs
	{
		// Variablen
		private DragDropAction m_DragDropAction;

		/// <summary>
		/// References start null and column names empty, so a handler sees null or empty for
		/// anything not yet set.
		/// </summary>
		private object m_Source_Container = null,
			m_Source_Parent = null,
			m_Target_Container = null,
			m_Target_Parent = null;
		private object[] m_Target_Parents = null,
			m_Objects2Move = null;
		private string 
			m_DragStartCol = string.Empty,
			m_DragEndCol = string.Empty,
			m_DragOverCol = string.Empty;

		/// <summary>
		/// Private, so every instance is created through the internal constructor with its source
		/// and objects.
		/// </summary>
		private DragDropEventArgs()
		{
		}

		/// <summary>
		/// Only the source side is known here; the action stays None until IM_DragDropAction
		/// assigns it.
		/// </summary>
		internal DragDropEventArgs(object srccontainer, object srcparent, object[] objects2moves)
		{
			m_Source_Container = srccontainer;
			m_Source_Parent = srcparent;
			m_Objects2Move = objects2moves;

			// Standardwert
			m_DragDropAction = DragDropAction.None;
		}

		// Properties
		public object SourceContainer
		{
			get{return m_Source_Container;}
		}

		public object SourceParent
		{
			get{return m_Source_Parent;}
		}

		public object TargetContainer
		{
			get{return m_Target_Container;}
		}

		public object TargetParent
		{
			get{return m_Target_Parent;}
		}

		public object[] TargetParents
		{
			get{return m_Target_Parents;}
		}

		public object[] Objects2Move
		{
			get{return m_Objects2Move;}
		}

		public string DragStartColumn
		{
			get{return m_DragStartCol;}
		}

		public string DragEndColumn
		{
			get{return m_DragEndCol;}
		}

		public string DragOverColumn
		{
			get{return m_DragOverCol;}
		}

		public DragDropAction DragDropAction
		{
			get{return m_DragDropAction;}
		}

		internal object IM_TargetContainer
		{
			set{m_Target_Container = value;}
		}

		/// <summary>
		/// TargetParent and TargetParents exclude each other: setting either one clears the other,
		/// so only the last one assigned is non-null.
		/// </summary>
		internal object IM_TargetParent
		{
			set
			{
				// Wert setzen
				m_Target_Parent = value;

				// Array löschen
				m_Target_Parents = null;
			}
		}

		internal object[] IM_TargetParents
		{
			set
			{
				// Wert setzen
				m_Target_Parents = value;

				// Parent löschen
				m_Target_Parent = null;
			}
		}

		internal string IM_DragStartColumn
		{
			set{m_DragStartCol = value;}
		}

		internal string IM_DragEndColumn
		{
			set{m_DragEndCol = value;}
		}

		internal string IM_DragOverColumn
		{
			set{m_DragOverCol = value;}
		}

		internal DragDropAction IM_DragDropAction
		{
			set{m_DragDropAction = value;}
		}
	}
}
