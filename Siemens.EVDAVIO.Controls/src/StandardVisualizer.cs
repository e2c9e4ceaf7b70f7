/*
 * Fallback tree-list visualizer that takes its object from the node's Tag at construction and
 * reports it as unsupported. Every cell shows the same message with the object's type name,
 * effects are ignored, and it supplies no icons (-1) and no image list (null).
 */
#region using directives

using System;
using System.Windows.Forms;

#endregion

namespace Siemens.EVDAVIO.Controls
{
	#region class StandardVisualizer

	public class StandardVisualizer : ITreeListViewVisualizer
	{
		private object m_Object = null; 
		private System.Windows.Forms.Form m_Form = null;

		private TreeListViewNode m_Node = null;
		
		public StandardVisualizer(TreeListViewNode node)
		{
			m_Object = node != null ? node.Tag : null;
			m_Node = node;
		}

		public System.Windows.Forms.Form Form
		{
			get{ return m_Form;}
			set{m_Form = value;}
		}


		public object Tag
		{
			get { return m_Object; }
		}
		public TreeListViewNode Node
		{
			// Setting Node replaces only the node. Tag still returns the object captured from the
			// node passed to the constructor.
			set { m_Node = value;}
		}

		public string GetCellValue(string colname)
		{
			// m_Object is null when the node was null or had no Tag.
			return string.Format("Object of Type '{0}' not/only partly supported",
				m_Object != null ? m_Object.GetType().Name : "null");
		}
		public void UpdateEffect(TreeListViewNodeEffects effect)
		{
		}

		#region m_Images shit
		public int Icon
		{
			get
			{
				return -1;
			}
		}
		public int IconSelected
		{
			get
			{     
				return -1;
			}
		}     
		public ImageList ImageList
		{
			get
			{
                return null;
			}
		}
		#endregion		  
	}
	#endregion
}
