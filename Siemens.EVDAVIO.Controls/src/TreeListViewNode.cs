namespace Siemens.EVDAVIO.Controls
{
	using System;
	using System.Collections.Specialized;

	/// <summary>
	/// An entry in a <see cref="TreeListView"/>.
	/// </summary>
	/// <remarks>
	/// You have to create a <see cref="ITreeListViewVisualizer"/> to represent the entry in a <see cref="TreeListView"/>.
	/// The visualizer is created by the <see cref="TreeListView"/> through the event <see cref="EventHandlerCreateVisualizer"/>
	/// when the node is displayed for the first time.
	/// </remarks>
	public class TreeListViewNode
	{
		/// <summary>
		/// A collection containing all subnodes of the node.
		/// </summary>
		private TreeListViewNodeCollection m_Nodes;

		/// <summary>
		/// An <see cref="object"/> to store additional informations.
		/// </summary>
		private object m_Tag = null;

		/// <summary>
		/// The <see cref="TreeListViewNode"/> where the node is located. If null, the node is the rootnode.
		/// </summary>
		private TreeListViewNode m_Parent = null;

		/// <summary>
		/// The <see cref="TreeListView"/> where the <see cref="TreeListViewNode"/> is located. If null, the node is not visualized in any <see cref="TreeListView"/>.
		/// </summary>
		private TreeListView m_TreeListView = null;

		/// <summary>
		/// An <see cref="int"/> denoting the status of the node.
		/// </summary>
		private int m_TreeNodeStatus = TreeNodeState.Blank;

		/// <summary>
		/// An <see cref="ITreeListViewVisualizer"/> to visualize the node.
		/// </summary>
		private ITreeListViewVisualizer m_Vis = null;

		/// <summary>
		/// An <see cref="bool"/> denoting, if during sort the node should keep his position.
		/// </summary>
		private bool m_NoSort = false;

		/// <summary>
		/// The effect to show on the node.
		/// </summary>
		private TreeListViewNodeEffects m_Effect = TreeListViewNodeEffects.None;

		/// <summary>
		/// Default constructor.
		/// </summary>
		private TreeListViewNode() 
		{
		}

		/// <summary>
		/// Constructor to initialize the node with an object.
		/// </summary>
		/// <param name="obj">An <see cref="object"/> to initialize the node.</param>
		public TreeListViewNode(object obj) 
		{
			// A new node starts in the "last, no children" state because Add puts it at the end.
			m_Tag = obj;
			m_Nodes = new TreeListViewNodeCollection(this);
			m_TreeNodeStatus = TreeNodeState.NoChildrenL;
		}

		/// <summary>
		/// Constructor to initialize the node with an object and to add the childobjects belonging to.
		/// </summary>
		/// <param name="obj">An <see cref="object"/> to initialize the node.</param>
		/// <param name="childs">An array of <see cref="object"/> instances representing childnodes.</param>
		public TreeListViewNode(object obj, object[] childs)
		{
			m_Tag = obj;
			m_Nodes = new TreeListViewNodeCollection(this);
			m_TreeNodeStatus = TreeNodeState.NoChildrenL;
			if (childs != null && childs.Length > 0)
			{
				foreach (object child in childs)
				{
					TreeListViewNode newnode = new TreeListViewNode(child);
					// Each child object is wrapped in a new node; Add switches this node to Closed
					// when the first child arrives.
					this.Nodes.Add(newnode);
				}
			}
		}

		/// <summary>
		/// Denotes the parent <see cref="TreeListViewNode"/> to which the visualizer belongs.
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
				// This re-points the child collection at this node. m_Parent itself is not
				// forwarded.
				m_Nodes.ParentNode = this;
			}
		}

		/// <summary>
		/// Denotes the parent <see cref="TreeListView"/> to which the visualizer belongs.
		/// </summary>
		internal TreeListView ParentTreeListView
		{
			get
			{
				return(m_TreeListView);
			}
			set
			{
				m_TreeListView = value;
				// Setting the view cascades through all descendants, so attaching or detaching a
				// subtree is a single assignment.
				m_Nodes.TreeListView = value;
			}
		}

		/// <summary>
		/// Denotes the status of the node. This property is for internal use.
		/// </summary>
		internal int TreeNodeStatus
		{
			get
			{
				return(m_TreeNodeStatus);
			}
			set
			{
				m_TreeNodeStatus = value;
			}
		}

		/// <summary>
		/// Denotes the visualizer of the node.
		/// </summary>
		internal ITreeListViewVisualizer Visualizer
		{
			get
			{
				return(m_Vis);
			}
			set
			{
				m_Vis = value;
			}
		}

		/// <summary>
		/// Denotes the indentlevel of the node.
		/// </summary>
		internal int IndentLevel()
		{
			int level = 0;
			if (this.Parent == null)
			{
				return(level);
			}
			level++;
			// Example: a root returns 0, its child 1, and a grandchild 2.
			level += this.Parent.IndentLevel();
			return(level);
		}

		/// <summary>
		/// Expands a node with childnodes.
		/// </summary>
		public void Expand() 
		{
			// A node can expand when it has loaded children or is flagged as having unloaded
			// children.
			if (this.IsExpanded || (!this.Nodes.HasUnloadedChilds && this.Nodes.Count <= 0))
			{
				return;
			}
			
			// A BeforeExpand handler may load children and change the status itself. The toggle
			// below runs only if the status is still the one saved here, so it is not flipped
			// twice.
			int oldstatus = this.TreeNodeStatus;
			if (m_TreeListView != null)
			{
				m_TreeListView.BeginUpdate();
				m_TreeListView.RaiseBeforeExpand(this);
			}
			if (oldstatus == this.TreeNodeStatus)
			{
				this.TreeNodeStatus = TreeNodeState.ChangeExpandState(this.TreeNodeStatus);
			}

			if (m_TreeListView != null) 
			{
				m_TreeListView.RaiseAfterExpand(this);
				m_TreeListView.EndUpdate(this);
				if (m_TreeListView.m_BarItem_CollapseAll != null)
				{
					m_TreeListView.m_BarItem_CollapseAll.Enabled = true;
				}
				if (m_TreeListView.m_BarItem_ExpandAll != null)
				{
					bool enabled = false;
					// Expand All stays enabled while any closed node with children remains
					// anywhere in the tree.
					this.SearchClosedNodes(m_TreeListView.Nodes, out enabled);
					m_TreeListView.m_BarItem_ExpandAll.Enabled = enabled;
				}
			}
		}

		/// <summary>
		/// Searchs trough all nodes of the treelistview if there is any closed node.
		/// Closed nodes are opens (empty or filled) or closed (empty or filled).
		/// </summary>
		/// <param name="nodes">An <see cref="TreeListViewNodeCollection"/> to search in.</param>
		/// <param name="enabled">An <see cref="bool"/> denoting if there is any closed node.</param>
		internal void SearchClosedNodes(TreeListViewNodeCollection nodes, out bool enabled)
		{
			enabled = false;
			// With &&, a null collection would throw on Count; a non-null empty collection simply
			// finishes the loop with nothing to visit.
			if (nodes == null && nodes.Count <= 0)
			{
				return;
			}

			foreach (TreeListViewNode tlvn in nodes)
			{
				if (tlvn.Nodes.Count > 0 || tlvn.Nodes.HasUnloadedChilds)
				{
					if (!tlvn.IsExpanded)
					{
						enabled = true;
						break;
					}
				}
				// The recursive call overwrites enabled, so the check right after it carries a hit
				// found deeper in the tree.
				SearchClosedNodes(tlvn.Nodes, out enabled);
				if (enabled)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Expands all from current node inactive nodes.
		/// </summary>
		public void ExpandAll()
		{
			if (m_TreeListView != null)
			{
				m_TreeListView.BeginUpdate();
				m_TreeListView.RaiseBeforeExpand(this);
			}

			// ExpandAll does not check the old status the way Expand does, so a handler that
			// already expanded this node gets it collapsed again by this toggle.
			if (!this.IsExpanded && (this.Nodes.HasUnloadedChilds || this.Nodes.Count > 0))
			{
				this.TreeNodeStatus = TreeNodeState.ChangeExpandState(this.TreeNodeStatus);
			}

			// Only children of a node that ended up expanded are visited, so unloaded subtrees
			// stop at this level.
			if (this.IsExpanded)
			{
				foreach (TreeListViewNode tlvn in this.Nodes)
				{
					tlvn.ExpandAll();
				}
			}

			if (m_TreeListView != null) 
			{
				m_TreeListView.RaiseAfterExpand(this);
				m_TreeListView.EndUpdate(this);
				if (m_TreeListView.m_BarItem_ExpandAll != null)
				{
					m_TreeListView.m_BarItem_ExpandAll.Enabled = false;
				}
				if (m_TreeListView.m_BarItem_CollapseAll != null)
				{
					m_TreeListView.m_BarItem_CollapseAll.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Collapses the node.
		/// </summary>
		public void Collapse()
		{
			if (!this.IsExpanded)
			{
				return;
			}
			
			if (m_TreeListView != null)
			{
				m_TreeListView.BeginUpdate();
				m_TreeListView.RaiseBeforeCollapse(this);
			}

			this.TreeNodeStatus = TreeNodeState.ChangeExpandState(this.TreeNodeStatus);

			if (m_TreeListView != null) 
			{
				if (m_TreeListView.SelectedNodes != null && m_TreeListView.SelectedNodes.Length > 0)
				{
					// If the first selected node lies inside the collapsed subtree, the selection
					// moves to this node so it is not hidden.
					for (TreeListViewNode tlvn=m_TreeListView.SelectedNodes[0]; tlvn!=null; tlvn=tlvn.Parent)
					{
						if (tlvn == this)
						{
							m_TreeListView.SelectedNodes = new TreeListViewNode[]{this};
							break;
						}
					}
				}
				m_TreeListView.RaiseAfterCollapse(this);
				m_TreeListView.EndUpdate(this);
				if (m_TreeListView.m_BarItem_ExpandAll != null)
				{
					m_TreeListView.m_BarItem_ExpandAll.Enabled = true;
				}
				if (m_TreeListView.m_BarItem_CollapseAll != null)
				{
					bool enabled = false;
					// Only root nodes are checked here, so Collapse All may turn off while deeper
					// nodes are still expanded.
					foreach (TreeListViewNode tlvn in m_TreeListView.Nodes)
					{
						if (tlvn.Nodes.Count > 0 || tlvn.Nodes.HasUnloadedChilds)
						{
							if (tlvn.IsExpanded)
							{
								enabled = true;
								break;
							}
						}
					}
					m_TreeListView.m_BarItem_CollapseAll.Enabled = enabled;
				}
			}
		}

		/// <summary>
		/// Collapses all from the current node active nodes.
		/// </summary>
		public void CollapseAll()
		{
			if (m_TreeListView != null)
			{
				m_TreeListView.BeginUpdate();
				m_TreeListView.RaiseBeforeCollapse(this);
			}

			if (this.IsExpanded)
			{
				// Children are collapsed before this node, so every descendant is closed when the
				// subtree is shown again.
				foreach (TreeListViewNode tlvn in this.Nodes)
				{
					tlvn.CollapseAll();
				}
				this.TreeNodeStatus = TreeNodeState.ChangeExpandState(this.TreeNodeStatus);
			}

			if (m_TreeListView != null) 
			{
				m_TreeListView.RaiseAfterCollapse(this);
				m_TreeListView.EndUpdate(this);
				if (m_TreeListView.m_BarItem_ExpandAll != null)
				{
					m_TreeListView.m_BarItem_ExpandAll.Enabled = true;
				}
				if (m_TreeListView.m_BarItem_CollapseAll != null)
				{
					m_TreeListView.m_BarItem_CollapseAll.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Collapses or expands the node.
		/// </summary>
		public void Toogle()
		{
			if (m_TreeListView != null)
			{
				m_TreeListView.BeginUpdate();
			}

			if (this.IsExpanded)
			{
				this.Collapse();
			}
			else
			{
				this.Expand();
			}

			if (m_TreeListView != null) 
			{
				m_TreeListView.EndUpdate(this);
			}
		}

		/// <summary>
		/// Denotes if the node is visible in a <see cref="TreeListView"/>.
		/// </summary>
		public bool IsVisible
		{
			get
			{
				if (m_TreeListView == null) 
				{
					return(false);
				}

				if (m_Parent == null)
				{
					return(true);
				}
				// A node is visible only if every ancestor is expanded and the root is attached to
				// a view.
				if(!m_Parent.IsExpanded)
				{
					return(false);
				}
				return(m_Parent.IsVisible);
			}
		}

		/// <summary>
		/// Denotes if the node is expanded. The state of the node is visible at node (opened or closed).
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				if (this.TreeNodeStatus == TreeNodeState.OpenedT || this.TreeNodeStatus == TreeNodeState.OpenedL)
				{
					return(true);
				}
				return(false);
			}
		}

		/// <summary>
		/// Denotes the first direct childnode of the current node.
		/// </summary>
		public TreeListViewNode FirstNode
		{
			get
			{
				if (this.Nodes.Count > 0)
				{
					return(this.Nodes[0]);
				}
				return(null);
			}
		}

		/// <summary>
		/// Denotes the last direct childnode of the current node.
		/// </summary>
		public TreeListViewNode LastNode
		{
			get
			{
				if (this.Nodes.Count > 0)
				{
					return(this.Nodes[this.Nodes.Count-1]);
				}
				return(null);
			}
		}

		/// <summary>
		/// Denotes the showed text of the node.
		/// </summary>
		/// <remarks>
		/// If you want to set another text to the node, you will write an own <see cref="ITreeListViewVisualizer"/> and
		/// visualize the text in any way.
		/// </remarks>
		public string Text
		{
			get
			{
				if (m_TreeListView == null)
				{
					return(string.Empty);
				}
				if (m_Vis == null)
				{
					// The visualizer is created lazily on first access and then cached; if it
					// cannot be created, empty text is returned.
					m_Vis = m_TreeListView.RaiseCreateVisualizer(this);
				}
				if (m_Vis != null)
				{
					return(m_Vis.GetCellValue(m_TreeListView.m_Cols[0]));
				}
				return(string.Empty);
			}
		}

		/// <summary>
		/// Denotes the texts of all nodes from the root node down to the current node.
		/// </summary>
		public StringCollection FullPath
		{
			get
			{
				StringCollection strColl = null;
				if (m_Parent != null)
				{
					strColl = m_Parent.FullPath;
				}
				else
				{
					strColl = new StringCollection();
				}
				// The path lists texts from the root down to this node; every call builds a new
				// collection.
				strColl.Add(this.Text);

				return(strColl);
			}
		}

		/// <summary>
		/// Denotes the <see cref="TreeListViewNodeCollection"/>.
		/// </summary>
		public TreeListViewNodeCollection Nodes
		{
			get
			{
				return(m_Nodes);
			}
		}

		/// <summary>
		/// Additional informations to the node for to use outside of the controls.
		/// </summary>
		public object Tag
		{
			get
			{
				return(m_Tag);
			}
			set
			{
				m_Tag = value;
			}
		}

		/// <summary>
		/// Denotes the parent <see cref="TreeListViewNode"/> to which the visualizer belongs.
		/// </summary>
		public TreeListViewNode Parent
		{
			get
			{
				return(m_Parent);
			}
		}

		/// <summary>
		/// Denotes if the node is selected in a <see cref="TreeListView"/>.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				if (m_TreeListView == null) 
				{
					return(false);
				}

				TreeListViewNode[] nodes = m_TreeListView.SelectedNodes;
				if (nodes == null)
				{
					return(false);
				}

				foreach (TreeListViewNode tlvn in nodes)
				{
					if (tlvn == this)
					{
						return(true);
					}
				}
				return(false);
			}

		}

		/// <summary> 
		/// Denotes, the <see cref="TreeListView"/> where the <see cref="TreeListViewNode"/> is located in.
		/// </summary>
		public TreeListView TreeListView
		{
			get
			{
				return(m_TreeListView);
			}
		}

		/// <summary>
		/// Denotes if the entry should be sorted by <see cref="TreeListView"/> after last node or the 
		/// sort class. The sort order is determined by <see cref="TreeListView"/>.
		/// </summary>
		public bool NoSort
		{
			get
			{
				return(m_NoSort);
			}
			set
			{
				m_NoSort = value;
			}
		}

		/// <summary>
		/// Denotes the <see cref="TreeListViewNodeEffects"/> to show on the node.
		/// </summary>
		public TreeListViewNodeEffects Effect
		{
			get
			{
				if (m_TreeListView != null)
				{
					ITreeListViewVisualizer vis = m_TreeListView.GetVisualizer(this);
					if (vis != null)
					{
						// The getter also pushes the current effect to the visualizer, so reading
						// it has a side effect.
						vis.UpdateEffect(m_Effect);
					}
				}
				return(m_Effect);
			}
			set
			{
				if (value != m_Effect)
				{
					m_Effect = value;
					if (m_TreeListView != null && m_TreeListView.m_GridControl != null)
					{
						if (m_TreeListView.m_Rows.Count > 0)
						{
							// Grid rows are offset by one from m_Rows. If the node is not found,
							// IndexOf returns -1, giving row 0, which still passes the check
							// below.
							int row = m_TreeListView.m_Rows.IndexOf(this) + 1;
							if (row >= 0)
							{
								m_TreeListView.m_GridControl.InvalidateRange(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(row));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes the node completely from the <see cref="TreeListView"/> including all childnodes.
		/// </summary>
		public void Remove()
		{
			// The view is captured first, because the removal clears m_TreeListView on this node.
			TreeListView treelistview = m_TreeListView;
			if (treelistview == null)
			{
				return;
			}


			treelistview.BeginUpdate();
			if (m_Parent != null)
			{
				m_Parent.Nodes.Remove(this);
			}
			else
			{
				treelistview.Nodes.Remove(this);
			}
			// m_Parent has already been set to null by the removal, so this EndUpdate receives
			// null.
			treelistview.EndUpdate(m_Parent);
		}

		/// <summary>
		/// Retrieves the number of <see cref="TreeListViewNode"/> of the collection.
		/// </summary>
		/// <param name="includeSubTrees">
		/// Set to <b>false</b> if only the direct childnodes of the <see cref="TreeListViewNode"/> should
		/// be used. Otherwise all childnodes including all their childnodes will be computed.
		/// </param>
		/// <returns>The current number of <see cref="TreeListViewNode"/> in the collection.</returns>
		public int GetNodeCount(bool includeSubTrees)
		{
			int count = this.Nodes.Count;
			if (includeSubTrees)
			{
				foreach (TreeListViewNode tlvn in this.Nodes)
				{
					// Each child adds its own full subtree. Example: 2 children with 3
					// grandchildren each gives 2 + 6 = 8.
					count += tlvn.GetNodeCount(includeSubTrees);
				}
			}
			return(count);
		}

		/// <summary>
		/// Selects the node in a <see cref="TreeListView"/>.
		/// </summary>
		public void Select()
		{
			if (m_TreeListView == null)
			{
				return;
			}
			m_TreeListView.SelectedNodes = new TreeListViewNode[]{this};
		}
	}
}
