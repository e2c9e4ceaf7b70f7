/*
 * Fallback grouping-list visualizer that holds a node and an object. It answers every cell request
 * with a placeholder naming the requested column and the object's type, or an empty type name when
 * the object is null.
 */
#region using directives

using System.Windows.Forms;

#endregion

namespace Siemens.EVDAVIO.Controls
{
	#region class StandardGroupVisualizer
	/// <summary>
	/// Summary description for StandardGroupVisualizer.
	/// </summary>
	public class StandardGroupVisualizer : IGroupingListVisualizer
	{
		private GroupingListNode m_Node;

		private object m_Object;

		private System.Windows.Forms.Form m_Form;

		public StandardGroupVisualizer(GroupingListNode node, object obj)
		{
			m_Node = node;
			m_Object = obj;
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
		public string GetCellValue(string colname)
		{
			return string.Format("unknown colum {0} on unknown object {1}",
				colname,	m_Object != null ? m_Object.GetType().Name : "");
		}		  		
	}
	#endregion

}
