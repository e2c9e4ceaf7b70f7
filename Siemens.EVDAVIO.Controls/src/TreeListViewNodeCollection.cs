namespace Siemens.EVDAVIO.Controls
{
	using System;
	using System.Collections;

	/// <summary>
	/// Collection of nodes of <see cref="TreeListView"/>.
	/// </summary>
	/// <remarks>
	/// Use one of the methods (<see cref="Add"/>, <see cref="AddRange"/>, <see cref="Insert"/>, <see cref="Remove"/> or <see cref="RemoveAt"/>)
	/// to change the content of the collection. Every changing will update the <see cref="TreeListView"/> after updating the system.
	/// </remarks>
	public class  TreeListViewNodeCollection : IComparer
	{
		/// <summary>
		/// A collection to store the nodes of the <see cref="TreeListView"/>.
		/// </summary>
		private ArrayList m_Nodes = null;

		/// <summary>
		/// The parent of the collection.
		/// </summary>
		private TreeListViewNode m_Parent = null;

		/// <summary>
		/// The parent of the nodes in the collection.
		/// </summary>
		private TreeListView m_TreeListView = null;

		/// <summary>
		/// A flag to store if there are childs of the parent which aren't loaded yet.
		/// </summary>
		private bool m_HasUnloadedChilds = false;

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="parent">The parent of the collection</param>
		internal TreeListViewNodeCollection(TreeListViewNode parent)
		{
			// The owning TreeListView is not set here; it arrives later through the TreeListView
			// property, so until then every change skips redraw and toolbar updates.
			m_Nodes = new ArrayList();
			m_Parent = parent;
		}

		/// <summary>
		/// Gets or sets the flag if the parent of the collection has unloaded childs.
		/// </summary>
		public bool HasUnloadedChilds
		{
			get
			{
				return(m_HasUnloadedChilds);
			}
			set
			{
				if (value != m_HasUnloadedChilds)
				{
					if (m_TreeListView != null)
					{
						m_TreeListView.BeginUpdate();
						if (value)
						{
							if (m_TreeListView.m_BarItem_ExpandAll != null)
							{
								m_TreeListView.m_BarItem_ExpandAll.Enabled = true;
							}
						}
					}
					
					// ChangeUnloadedChildState flips between a NoChildren state and the matching
					// Closed state, so this call relies on the flag really changing, which the
					// outer check guarantees.
					m_Parent.TreeNodeStatus = TreeNodeState.ChangeUnloadedChildState(m_Parent.TreeNodeStatus);
					m_HasUnloadedChilds = value;
					if (m_TreeListView != null)
					{
						// EndUpdate pairs with the BeginUpdate above; both run only when a
						// TreeListView is attached.
						m_TreeListView.EndUpdate(m_Parent);
					}
				}
			}
		}

		/// <summary>
		/// Gets the number of <see cref="TreeListViewNode"/> in the collection.
		/// </summary>
		public int Count
		{
			get 
			{
				return(m_Nodes.Count);
			}
		}

		/// <summary>
		/// Adds a <see cref="TreeListViewNode"/> to the end of the collection.
		/// </summary>
		/// <param name="tlvn">The <see cref="TreeListViewNode"/> to add to the end of the collection</param>
		public void Add(TreeListViewNode tlvn)
		{
			// Null and duplicate nodes are ignored silently, so adding the same node twice keeps a
			// single entry.
			if (tlvn == null || m_Nodes.Contains(tlvn))
			{
				return;
			}
			if (m_TreeListView != null)
			{
				// The Expand All item is enabled only when the view's root list is still empty, so
				// the first root node turns it on.
				if (m_TreeListView.m_BarItem_ExpandAll != null && m_TreeListView.Nodes.Count < 1)
				{
					m_TreeListView.m_BarItem_ExpandAll.Enabled = true;
				}

				m_TreeListView.BeginUpdate();
			}

			tlvn.ParentNode = m_Parent;
			tlvn.ParentTreeListView = m_TreeListView;
			// The first child turns the parent from a NoChildren state into a Closed state. It is
			// skipped when unloaded children are flagged, because that flag already switched the
			// parent to Closed.
			if (this.Count == 0 && m_Parent != null && !m_HasUnloadedChilds)
			{
				m_Parent.TreeNodeStatus = TreeNodeState.ChangeHaveChildState(m_Parent.TreeNodeStatus);
			}
			m_Nodes.Add(tlvn);
			// A new node takes the "last" state from construction, so the previous last node is
			// switched from an L state to the matching T state. Example: with two nodes, the node
			// at index 0 goes from NoChildrenL to NoChildrenT.
			if (this.Count > 1)
			{
				int index = this.IndexOf(tlvn);
				TreeListViewNode tlvnReplace = m_Nodes[index-1] as TreeListViewNode;
				if (tlvnReplace != null)
				{
					tlvnReplace.TreeNodeStatus = TreeNodeState.ChangeLastElementState(tlvnReplace.TreeNodeStatus);
				}
			}

			if (m_TreeListView != null)
			{
				m_TreeListView.EndUpdate(m_Parent);
			}
		}

		/// <summary>
		/// Adds a range of <see cref="TreeListViewNode"/> instances to the end of the collection.
		/// </summary>
		/// <param name="tlvns">An array of <see cref="TreeListViewNode"/> instances to add to the end of the collection</param>
		public void AddRange(TreeListViewNode[] tlvns)
		{
			// The outer BeginUpdate/EndUpdate wraps the per-node Add calls, which nest their own
			// update pairs.
			if (m_TreeListView != null)
			{
				if (m_TreeListView.m_BarItem_ExpandAll != null && m_TreeListView.Nodes.Count < 1)
				{
					m_TreeListView.m_BarItem_ExpandAll.Enabled = true;
				}
				m_TreeListView.BeginUpdate();
			}

			// A null array throws here; null entries inside the array are skipped by Add.
			foreach (TreeListViewNode tlvn in tlvns)
			{
				this.Add(tlvn);
			}

			if (m_TreeListView != null)
			{
				m_TreeListView.EndUpdate(m_Parent);
			}
		}

		/// <summary>
		/// Inserts a <see cref="TreeListViewNode"/> at the specified index.
		/// </summary>
		/// <param name="index">An index specifying the position to insert the <see cref="TreeListViewNode"/></param>
		/// <param name="tlvn">The <see cref="TreeListViewNode"/> to insert.</param>
		public void Insert(int index, TreeListViewNode tlvn)
		{
			if (index < 0 || tlvn == null || m_Nodes.Contains(tlvn))
			{
				return;
			}
			if (m_TreeListView != null)
			{
				m_TreeListView.BeginUpdate();
			}

			// An index at or past the end falls back to Add, so the last-element states are kept.
			if (m_Nodes.Count <= index)
			{
				this.Add(tlvn);
			}
			else
			{
				m_Nodes.Insert(index, tlvn);
				tlvn.ParentNode = m_Parent;
				tlvn.ParentTreeListView = m_TreeListView;
				// An inserted node is never last, so it starts as NoChildrenT, and it moves to
				// ClosedT if it has loaded or unloaded children. The node's own expanded state is
				// not kept.
				tlvn.TreeNodeStatus = TreeNodeState.NoChildrenT;
				if (tlvn.Nodes.Count > 0 || tlvn.Nodes.HasUnloadedChilds)
				{
					tlvn.TreeNodeStatus = TreeNodeState.ChangeHaveChildState(tlvn.TreeNodeStatus);
				}
			}
			if (m_TreeListView != null)
			{
				m_TreeListView.EndUpdate(m_Parent);
			}
		}

		/// <summary>
		/// Determines whether a <see cref="TreeListViewNode"/> is in the collection.
		/// </summary>
		/// <param name="tlvn">The <see cref="TreeListViewNode"/> to locate in the collection.</param>
		/// <returns>Returns <b>true</b> if the <see cref="TreeListViewNode"/> is found in the collection; otherwise <b>false</b>.</returns>
		public bool Contains(TreeListViewNode tlvn)
		{
			return(m_Nodes.Contains(tlvn));
		}

		/// <summary>
		/// Retrieve the index of a specific <see cref="TreeListViewNode"/>.
		/// </summary>
		/// <param name="tlvn">The <see cref="TreeListViewNode"/> for which the index is returned.</param>
		/// <returns>The index of <b>tlvn</b>; otherwise -1.</returns>
		public int IndexOf(TreeListViewNode tlvn)
		{
			if (tlvn == null)
			{
				return(-1);
			}
			return(m_Nodes.IndexOf(tlvn));
		}

		/// <summary>
		/// Copies the entire collection of <see cref="TreeListViewNode"/> to a compatible one-dimensional array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection. The array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins</param>
		public void CopyTo(System.Array array, int index)
		{
			// Invalid arguments return without copying and without throwing. Note that index is
			// checked against this collection's count, not the target array's.
			if (array == null || index >= m_Nodes.Count || array.Length < (m_Nodes.Count - index))
			{
				return;
			}
			m_Nodes.CopyTo(array, index);
		}

		/// <summary>
		/// Clears the contents of the collection.
		/// </summary>
		public void Clear()
		{
			// Removing at index 0 one at a time lets RemoveAt keep parent states and selection
			// correct on each step.
			while (this.Count > 0) 
			{
				this.RemoveAt(0);
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific <see cref="TreeListViewNode"/> in the collection.
		/// </summary>
		/// <param name="tlvn">The <see cref="TreeListViewNode"/> to Remove</param>
		public void Remove(TreeListViewNode tlvn)
		{
			if (tlvn == null)
			{
				return;
			}

			if (m_TreeListView != null)
			{
				// These checks read the view's root count before the removal, so removing the only
				// root node disables both toolbar items.
				if (m_TreeListView.m_BarItem_ExpandAll != null && m_TreeListView.Nodes.Count <= 1)
				{
					m_TreeListView.m_BarItem_ExpandAll.Enabled = false;
				}
				if (m_TreeListView.m_BarItem_CollapseAll != null && m_TreeListView.Nodes.Count <= 1)
				{
					m_TreeListView.m_BarItem_CollapseAll.Enabled = false;
				}

				m_TreeListView.BeginUpdate();
			}

			if (m_Nodes.Contains(tlvn))
			{
				tlvn.ParentNode = null;
				tlvn.ParentTreeListView = null;
				int index = this.IndexOf(tlvn);
				// When the last node is removed, its predecessor becomes last, so that predecessor
				// goes from a T state to the matching L state. Index 0 is excluded because no
				// predecessor exists.
				if (index != 0 && index == this.Count - 1)
				{
					TreeListViewNode tlvnReplace = m_Nodes[index-1] as TreeListViewNode;
					tlvnReplace.TreeNodeStatus = TreeNodeState.ChangeLastElementState(tlvnReplace.TreeNodeStatus);
				}
				m_Nodes.Remove(tlvn);
				// Removing the last child sends the parent from an Opened or Closed state back to
				// a NoChildren state.
				if (this.Count == 0 && m_Parent != null)
				{
					m_Parent.TreeNodeStatus = TreeNodeState.ChangeHaveChildState(m_Parent.TreeNodeStatus);
				}
			}
			if (m_TreeListView != null)
			{
				TreeListViewNode tlvnSelect = (m_TreeListView != null && m_TreeListView.Nodes.Count > 0) ? m_TreeListView.Nodes[0] : null;
				// After a removal the selection moves to the parent, or to the first root node
				// when the removed node was a root.
				tlvnSelect = (m_Parent != null) ? m_Parent : tlvnSelect;
				m_TreeListView.SelectedNodes = new TreeListViewNode[]{tlvnSelect};
				m_TreeListView.EndUpdate(m_Parent);
			}
		}

		/// <summary>
		/// Removes the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove</param>
		public void RemoveAt(int index)
		{
			// Out-of-range indices return silently, so no exception is raised.
			if (m_Nodes.Count <= 0 || m_Nodes.Count <= index)
			{
				return;
			}
			if (m_TreeListView != null)
			{
				if (m_TreeListView.m_BarItem_ExpandAll != null && m_TreeListView.Nodes.Count <= 1)
				{
					m_TreeListView.m_BarItem_ExpandAll.Enabled = false;
				}
				if (m_TreeListView.m_BarItem_CollapseAll != null && m_TreeListView.Nodes.Count <= 1)
				{
					m_TreeListView.m_BarItem_CollapseAll.Enabled = false;
				}
				m_TreeListView.BeginUpdate();
			}

			TreeListViewNode node = m_Nodes[index] as TreeListViewNode;
			if (node != null)
			{
				node.ParentNode = null;
				node.ParentTreeListView = null;
				if (index != 0 && index == this.Count - 1)
				{
					TreeListViewNode tlvnReplace = m_Nodes[index-1] as TreeListViewNode;
					tlvnReplace.TreeNodeStatus = TreeNodeState.ChangeLastElementState(tlvnReplace.TreeNodeStatus);
				}
				m_Nodes.RemoveAt(index);
				if (this.Count == 0 && m_Parent != null)
				{
					m_Parent.TreeNodeStatus = TreeNodeState.ChangeHaveChildState(m_Parent.TreeNodeStatus);
				}
			}
			if (m_TreeListView != null)
			{
				// The selection rule is the same as in Remove: the parent if there is one,
				// otherwise the first root node.
				TreeListViewNode tlvnSelect = (m_TreeListView != null && m_TreeListView.Nodes.Count > 0) ? m_TreeListView.Nodes[0] : null;
				tlvnSelect = (m_Parent != null) ? m_Parent : tlvnSelect;
				m_TreeListView.SelectedNodes = new TreeListViewNode[]{tlvnSelect};
				m_TreeListView.EndUpdate(m_Parent);
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the <see cref="TreeListViewNode"/> in the collection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> for the entire collection</returns>
		public IEnumerator GetEnumerator()
		{
			return(m_Nodes.GetEnumerator());
		}

		/// <summary>
		/// Returns an enumerator that iterates through a portion of the <see cref="TreeListViewNode"/> in the collection.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to which the enumerator is restricted.</param>
		/// <param name="count">The number of elements the enumerator iterates over.</param>
		/// <returns>An <see cref="IEnumerator"/> that iterates over a range of elements in the collection.</returns>
		public IEnumerator GetEnumerator(int index, int count)
		{
			return(m_Nodes.GetEnumerator(index, count));
		}

		/// <summary>
		/// Copies the elements of the collection to a new <see cref="TreeListViewNode"/> array.
		/// </summary>
		/// <returns>An <see cref="TreeListViewNode"/> array containing copies of the elements of the collection.</returns>
		public TreeListViewNode[] ToArray()
		{
			return((TreeListViewNode[])m_Nodes.ToArray(typeof(TreeListViewNode)));
		}

		/// <summary>
		/// Returns a <see cref="int"/> denoting the sorting order between two cell values.
		/// </summary>
		/// <param name="x">A <see cref="string"/> denoting the cell value to compare with y.</param>
		/// <param name="y">A <see cref="string"/> denoting the cell value to compare with x.</param>
		public int Compare(object x, object y)
		{
			string col1 = x as string;
			string col2 = y as string;

			// Non-string keys compare as equal.
			if (col1 == null || col2 == null)
			{
				return(0);
			}

			// TreeNodeState.ArrowAsc means ascending. Any other value sorts
			// descending by negating the ordinal CompareTo result.
			if (m_TreeListView.m_SortDirection == TreeNodeState.ArrowAsc)
			{
				return(col1.CompareTo(col2));
			}
			else
			{
				return(0 - col1.CompareTo(col2));
			}
		}

		/// <summary>
		/// Denotes the element in the collection at a specified index.
		/// </summary>
		public TreeListViewNode this[int index]
		{
			get 
			{
				// Out-of-range reads return null instead of throwing. A negative index still
				// throws.
				if (m_Nodes.Count <= 0 || m_Nodes.Count <= index)
				{
					return(null);
				}
				return((TreeListViewNode) m_Nodes[index]);
			}
			set
			{
				// The setter inserts rather than replaces, and it appends when the index is out of
				// range. Parent links and states are not updated here.
				try
				{
					m_Nodes.Insert(index, value);
				}
				catch
				{
					m_Nodes.Add(value);
				}
			}
		}

		/// <summary>
		/// Sorts the elements of the collection of <see cref="TreeListViewNode"/> using the specified comparer.
		/// </summary>
		/// <param name="comparer">The <see cref="IComparer"/> to use when comparing elements.</param>
		internal void Sort(IComparer comparer)
		{
			if (m_Nodes.Count <= 0)
			{
				return;
			}

			// Without a view, the caller's comparer sorts nodes directly. With a view, sorting
			// goes by the clicked column's cell text.
			if (m_TreeListView == null)
			{
				m_Nodes.Sort(comparer);
			}
			else
			{
				this.SortNodes();
			}
			
			// After reordering, every node except the final one is given its T state and the final
			// one its L state. An empty collection never gets here because of the count check at
			// the top.
			int count = this.Count - 1;
			for (int i=0; i<count; i++)
			{
				if (this[i].TreeNodeStatus == TreeNodeState.NoChildrenL)
				{
					this[i].TreeNodeStatus = TreeNodeState.NoChildrenT;
				}
				else if (this[i].TreeNodeStatus == TreeNodeState.ClosedL)
				{
					this[i].TreeNodeStatus = TreeNodeState.ClosedT;
				}
				else if (this[i].TreeNodeStatus == TreeNodeState.OpenedL)
				{
					this[i].TreeNodeStatus = TreeNodeState.OpenedT;
				}
			}

			if (this[count].TreeNodeStatus == TreeNodeState.NoChildrenT)
			{
				this[count].TreeNodeStatus = TreeNodeState.NoChildrenL;
			}
			else if (this[count].TreeNodeStatus == TreeNodeState.ClosedT)
			{
				this[count].TreeNodeStatus = TreeNodeState.ClosedL;
			}
			else if (this[count].TreeNodeStatus == TreeNodeState.OpenedT)
			{
				this[count].TreeNodeStatus = TreeNodeState.OpenedL;
			}
		}

		/// <summary>
		/// Gets or sets the parent <see cref="TreeListViewNode"/> of all items in the collection.
		/// </summary>
		internal TreeListViewNode ParentNode
		{
			get
			{
				return(m_Parent);
			}
			set
			{
				m_Parent = value;
				// Nodes added later receive the parent through Add or Insert; this loop only
				// re-links the nodes already present.
				foreach (TreeListViewNode tlvn in m_Nodes)
				{
					tlvn.ParentNode = m_Parent;
				}
			}
		}

		/// <summary>
		/// Gets or sets the parent <see cref="TreeListView"/> of all items of the collection.
		/// </summary>
		internal TreeListView TreeListView
		{
			get
			{
				return(m_TreeListView);
			}
			set
			{
				// This propagates down the whole subtree, because each node's ParentTreeListView
				// setter forwards to its own child collection.
				m_TreeListView = value;
				foreach (TreeListViewNode tlvn in m_Nodes)
				{
					tlvn.ParentTreeListView = m_TreeListView;
				}
			}
		}

		/// <summary>
		/// Sorts the elements of the collection of <see cref="TreeListView"/> using the <see cref="IComparer"/> of the collection.
		/// </summary>
		private void SortNodes()
		{
			if (m_TreeListView == null)
			{
				return;
			}

			Hashtable tblSorter = new Hashtable();
			ITreeListViewVisualizer vis = null;
			string col1 = string.Empty;
			// m_ClickedColumn is treated as 1-based, while m_Cols is 0-based.
			int clicked = m_TreeListView.m_ClickedColumn-1;
			ArrayList nodesnosort = new ArrayList();
			// NoSort nodes are collected apart and later placed first, in their original order.
			foreach (TreeListViewNode tlvn in m_Nodes)
			{
				if (tlvn.NoSort)
				{
					nodesnosort.Add(tlvn);
					continue;
				}

				vis = m_TreeListView.GetVisualizer(tlvn);
				// Nodes with equal cell text share one bucket and keep their relative order, so
				// sorting is stable within each key.
				col1 = (vis == null) ? tlvn.Text : vis.GetCellValue(m_TreeListView.m_Cols[clicked]);
				if (!tblSorter.ContainsKey(col1))
				{
					tblSorter.Add(col1, new ArrayList(new object[]{tlvn}));
					continue;
				}
				(tblSorter[col1] as ArrayList).Add(tlvn);
			}
			ArrayList keys = new System.Collections.ArrayList(tblSorter.Keys);
			// The collection itself is the comparer, so the direction comes from m_SortDirection.
			keys.Sort(this);
			m_Nodes.Clear();
			m_Nodes.AddRange(nodesnosort);
			foreach (string key in keys)
			{
				m_Nodes.AddRange((TreeListViewNode[])(tblSorter[key] as ArrayList).ToArray(typeof(TreeListViewNode)));
			}
		}
	}
}
