/*
 * Wraps one object as a row node of a grouping list and keeps effect flags per column key for it.
 * SetEffect expands a column to every key it affects, adds or clears effect bits on each key, then
 * repaints the node's grid row if the row is shown. GetEffect reads the flags back by column name
 * or by grid column index. Text is read through the visualizer, which the owning code assigns
 * through Visualizer.
 */
#region using directives

using System;
using System.Collections;
using System.Collections.Specialized;

#endregion

namespace Siemens.EVDAVIO.Controls
{
	#region class GroupingListNode
	/// <summary>
	/// Summary description for GroupingListNode.
	/// </summary>
	public class GroupingListNode
	{
	       private object m_Tag;

	       private IGroupingListVisualizer m_Vis;
	       /// <summary>
	       /// The owning list. SetEffect does nothing until this list and its grid control are set.
	       /// Its column list, column groups and visible rows decide which keys change and which
	       /// row is repainted.
	       /// </summary>
	       internal GroupingList m_GroupingList;

	       internal GroupingListEffect m_Effect;

	       /// <summary>
	       /// which column has which effect (col name+effect)
	       /// </summary>
	       internal Hashtable m_ColumnEffects;

	       /// <summary>
	       /// default constructor -> important for XML deserialization
	       /// but should be never used for adding nodes
	       /// </summary>
	       private GroupingListNode(){}

	       public GroupingListNode(object obj)
	       {
		      m_Tag    = obj;
		      
		      // m_Vis should be set from the outside

		      m_Effect = GroupingListEffect.None;
		      m_ColumnEffects = new Hashtable();
	       }
	       
	       public string Text
	       {
		      get 
		      {
		      	 // Text reads through the visualizer, so Visualizer must be assigned before Text
		      	 // is read.
		      	 return m_Vis.GetCellValue("Test1");
		      }
	       }
	       public object Tag
	       {
		      get{return m_Tag;}
	       }
	       internal IGroupingListVisualizer Visualizer
	       {
		      get { return m_Vis;}
		      set { m_Vis = value;}
	       }
	       /// <summary>
	       /// checks if at least one object is null
	       /// </summary>
	       /// <param name="objects"></param>
	       /// <returns></returns>
	       private bool IsNull(params object[] objects)
	       {
		      // An empty argument list also counts as null.
		      if(objects == null || objects.Length <= 0)
			     return true;
		      foreach(object o in objects)
		      {
			     if(o == null)
				    return true;
		      }
		      return false;
	       }
	       public void SetEffect(string column, GroupingListEffect effect,bool setremove)
	       {
		      // Effect is a boxed enum, so it is never null. A non-empty column must be one of the
		      // list's columns, while the empty string selects the master entry.
		      if(IsNull(column, effect, m_GroupingList) || IsNull(m_GroupingList.m_GridControl)
			     || (column != string.Empty && !m_GroupingList.m_Cols.Contains(column)))
			     return;

		      /**
		       * get a string collection of all keys of Master -> Dependent
		       */
		      System.Collections.Specialized.StringCollection keys =
			     new System.Collections.Specialized.StringCollection();
		      // master?
		      if(column == string.Empty)
		      {
			     // The master key expands to itself plus every list column. A named column expands
			     // to itself plus its dependent columns from m_ColumnGroups.
			     keys.Add(column);
			     foreach(string c in m_GroupingList.m_Cols)
				    keys.Add(c);
		      }else
		      {
			     keys.Add(column);
			     StringCollection coll = 
				    m_GroupingList.m_ColumnGroups[column] as StringCollection;
			     if(coll != null)
				    foreach(string c in coll)
					   keys.Add(c);
		      }

		      foreach(string key in keys)
		      {
			     // When setting, a key seen for the first time gets the effect. When removing, it
			     // is stored as The_Remove rather than left out.
			     if(!m_ColumnEffects.ContainsKey(key))
				    m_ColumnEffects.Add(key, 
					   setremove == true ? effect : GroupingListEffect.The_Remove);
			     else if(setremove)
			     { 
				    GroupingListEffect t = 
					   (GroupingListEffect)m_ColumnEffects[key];
				    t |= effect;
				    m_ColumnEffects[key] = t;
			     }else
			     {
				    GroupingListEffect t = 
					   (GroupingListEffect)m_ColumnEffects[key];
				    // Bits are cleared only when all of them are present. With t = A|B, removing A
				    // leaves B, while removing A|C leaves t unchanged.
				    if((t & effect) == effect)
					   t ^= effect;
				    m_ColumnEffects[key] = t;					   
			     }
		      }

		      // Invalidate only if visible
		      if(m_GroupingList.m_VisibleRows.Count > 0 )
		      {
			     // The grid row number is the list position plus one, so position 0 repaints row
			     // 1. IndexOf returns -1 for a node that is not shown, which makes index 0 and
			     // skips the repaint.
			     int index = m_GroupingList.m_VisibleRows.IndexOf(this) + 1;
			     if( index > 0)
				    m_GroupingList.m_GridControl.InvalidateRange(
					   Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(index));
		      }
	       }
	       public GroupingListEffect GetEffect(string column)
	       {
		      if(IsNull(column))
			     return GroupingListEffect.None;
		      if(!m_ColumnEffects.ContainsKey(column))
			     return GroupingListEffect.None;
		      return (GroupingListEffect)m_ColumnEffects[column];
	       }
	       internal GroupingListEffect GetEffect(int column)
	       {
		      // Grid columns 0 and 1 both read the master entry stored under the empty key. Column
		      // 2 maps to m_Cols[0], column 3 to m_Cols[1], and so on.
		      if (column < 2)
			     return m_ColumnEffects.ContainsKey(string.Empty) ?
				    (GroupingListEffect)m_ColumnEffects[string.Empty] :
				    GroupingListEffect.None;
		      string key = m_GroupingList.m_Cols[column - 2];
		      return m_ColumnEffects.ContainsKey(key) ?
			     (GroupingListEffect)m_ColumnEffects[key] :
			     GroupingListEffect.None;			      
	       }
	}
	#endregion

}
