/*
 * Shows a tree of TreeListViewNode objects as rows of a Syncfusion GridControl in virtual mode.
 * m_Rows holds the visible nodes flattened depth-first, with each expanded node followed by its
 * sorted descendants, and the grid's count and cell queries read m_Rows and m_Cols each time it
 * repaints. Selection lives in the grid's Selections as one-row ranges, with m_StartRow as the
 * 1-based anchor and m_StopRow as the range end; the key and mouse handlers move these,
 * DrawSelection writes them back, and RaiseSelectedNodes tells subscribers. BeginUpdate and
 * EndUpdate nest through a counter, and m_Rows is rebuilt only at the outermost EndUpdate. Drag
 * and drop is armed on mouse down, started on the next mouse move, checked per row while dragging,
 * and handed to the DragDrop event on drop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Collections;
using System.Runtime.CompilerServices;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Siemens.EVDAVIO.Controls
{
  /// <summary>
  /// Summary description for TreeListView.
  /// </summary>
	public partial class TreeListView : IComparer 
	{
		/// <summary>
		/// Delegate types that let grid methods and local methods be passed to Control.Invoke when
		/// the caller is on a thread other than the one that owns the grid.
		/// </summary>
		private delegate void Call();
		private delegate void CallBUO(BeginUpdateOptions buo);
		private delegate void CallRect(Rectangle rect);
		private delegate void CallGRI(GridRangeInfo gri);
		private delegate bool CallGRIBool(GridRangeInfo gri);
		/// <summary>
		/// Stays null when the constructor gets no grid; then only the node data is kept, and the
		/// column and refresh methods skip all grid work.
		/// </summary>
		internal GridControl m_GridControl = null;
		/// <summary>
		/// Column keys in display order. Grid column c shows m_Cols[c-1], and each key is passed to
		/// the visualizer's GetCellValue and to CreateColumnHeader.
		/// </summary>
		internal StringCollection m_Cols = new StringCollection();
		private TreeListViewNodeCollection m_Nodes = new TreeListViewNodeCollection(null);
		/// <summary>
		/// 1-based index of the sort column in m_Cols. RemoveColumn keeps it within
		/// 1..m_Cols.Count.
		/// </summary>
		internal int m_ClickedColumn = 1;
		/// <summary>
		/// Sort direction. QueryCellInfo also uses this value as the ImageIndex of the sorted
		/// header cell.
		/// </summary>
		internal int m_SortDirection = TreeNodeState.ArrowAsc;
		/// <summary>
		/// Flattened visible nodes. Index i is grid row i+1, because grid row 0 is the column
		/// header row.
		/// </summary>
		internal ArrayList m_Rows = new ArrayList();
		private Form m_Form = null;
		private System.ComponentModel.IContainer m_Components = null;
		/// <summary>
		/// Cached result of the SelectedNodes getter. It is rebuilt only while
		/// m_UpdateSelectedNodes is true.
		/// </summary>
		private TreeListViewNode[] m_SelectedNodes = null;
		private bool m_UpdateSelectedNodes = true;
		/// <summary>
		/// 1-based anchor row of the selection, or -1. PrepareViewStyleInfo paints this row in the
		/// control colour.
		/// </summary>
		private int m_StartRow = -1;
		/// <summary>
		/// 1-based far end of a Shift range, or -1 when only the anchor counts.
		/// </summary>
		private int m_StopRow = -1;
		/// <summary>
		/// Grid ranges saved by SaveOldSelections(true). DrawSelection keeps them when it redraws,
		/// so the selection grows instead of being replaced.
		/// </summary>
		private ArrayList m_Selections = new ArrayList();

		internal BarItem m_BarItem_ExpandAll = null;
		internal BarItem m_BarItem_CollapseAll = null;
		/// <summary>
		/// Created in the constructor with a 1000 ms interval. During a drag it expands the node
		/// that stays under the pointer for one interval.
		/// </summary>
		private Timer m_Timer = null;
		/// <summary>
		/// Node under the drag pointer when the timer was last restarted.
		/// </summary>
		private TreeListViewNode m_MouseOver = null;
		private bool m_MultiSelect = false;
		private bool m_DragDropAllowed = true;
		/// <summary>
		/// Nesting depth of BeginUpdate calls. Rows and grid are refreshed only when it returns to
		/// 0.
		/// </summary>
		private int m_Updating = 0;
		/// <summary>
		/// Set by a left mouse down when QueryDrag agrees. The next mouse move starts the drag;
		/// mouse up and drag end clear it.
		/// </summary>
		private bool m_DragDrop = false;
		/// <summary>
		/// When set, the next mouse down is ignored once and the flag is reset.
		/// </summary>
		internal bool m_ExpandD = false;
		/// <summary>
		/// When set, the next mouse up is ignored once and the flag is reset.
		/// </summary>
		internal bool m_ExpandU = false;
		/// <summary>
		/// Row highlighted as the drop target during a drag, or -1.
		/// </summary>
		private int m_DragOverRow = -1;
		/// <summary>
		/// Maps a grid row number to the DragDropEffects worked out for it during the current drag.
		/// It is keyed by row number, so it is cleared whenever rows can shift.
		/// </summary>
		private Hashtable m_DragForRowPossible = new Hashtable();
		/// <summary>
		/// Effects this view allows as a drag source and as a drop target. A row's own effect is
		/// always masked by these.
		/// </summary>
		private DragDropEffects m_DragDropEffects = DragDropEffects.Move | DragDropEffects.Copy;

		public event EventHandlerExpandCollapseNode BeforeExpand;
		public event EventHandlerExpandCollapseNode AfterExpand;
		public event EventHandlerExpandCollapseNode BeforeCollapse;
		public event EventHandlerExpandCollapseNode AfterCollapse;
		public event EventHandlerCreateVisualizer CreateVisualizer;
		public event EventHandlerCreateColumnHeader CreateColumnHeader;
		public event EventHandlerSelectedNodes SelectedNodesEvent;
		public event EventHandlerDoubleClick DoubleClick;
		public event EventHandlerDragDrop DragDrop;
		public event EventHandlerDragOver DragOver;
		public event EventHandlerQueryDrag QueryDrag;

    /// <summary>
    /// Binds the root collection to this view, then, if a grid is given, sets it up as a read-only,
    /// row-selecting virtual grid and hooks its events.
    /// </summary>
    public TreeListView(GridControl gridcontrol, Form form)
		{
			// The root collection is bound before the null check, so Nodes works even without a
			// grid.
			m_Nodes.TreeListView = this;
			m_Nodes.ParentNode = null;
			// With no grid, no handlers are attached and no grid settings are made.
			if (gridcontrol == null) return;
			else m_GridControl = gridcontrol;
			m_Form = form;
			// All three clipboard queries go to one handler that refuses them.
			m_GridControl.ClipboardCanCopy += new GridCutPasteEventHandler(On_ClipboardAction);
			m_GridControl.ClipboardCanCut += new GridCutPasteEventHandler(On_ClipboardAction);
			m_GridControl.ClipboardCanPaste += new GridCutPasteEventHandler(On_ClipboardAction);

			// The table-wide style makes every cell read-only and unwrapped; QueryCellInfo sets
			// the single cells on top of it.
			GridStyleInfo gsi = new GridStyleInfo();
			gsi.ReadOnly = true;
			gsi.ShowButtons = GridShowButtons.Show;
			gsi.WrapText = false;
			m_GridControl.TableStyle = gsi;

			// Grid lines and row headers are hidden and column headers shown, so the grid looks
			// like a list with captions.
			m_GridControl.Properties.DisplayHorzLines = false;
			m_GridControl.Properties.DisplayVertLines = false;
			m_GridControl.Properties.BackgroundColor = SystemColors.Window;
			m_GridControl.Properties.MarkColHeader = false;
			m_GridControl.Properties.MarkRowHeader = false;
			m_GridControl.Properties.PrintHorzLines = false;
			m_GridControl.Properties.PrintVertLines = false;
			m_GridControl.Properties.PrintRowHeader = false;
			m_GridControl.Properties.PrintColHeader = true;
			m_GridControl.Properties.RowHeaders = false;
			m_GridControl.Properties.ColHeaders = true;
			// Whole rows are selectable, several at once and with Shift; the handlers below decide
			// which rows actually end up selected.
			m_GridControl.AllowSelection = GridSelectionFlags.Row | GridSelectionFlags.Multiple | GridSelectionFlags.Shift | GridSelectionFlags.AlphaBlend | GridSelectionFlags.MixRangeType;
			// The grid's own list-box selection is off, because selection is driven through
			// Selections by this class.
			m_GridControl.ListBoxSelectionMode = SelectionMode.None;
			m_GridControl.ResizeRowsBehavior = GridResizeCellsBehavior.None;
			// Column and row sizes in pixels. MinResizeColSize is also the lower bound used when
			// On_ColWidthsChanging sizes a column to fit its content.
			m_GridControl.MinResizeColSize = 100;
			m_GridControl.DefaultColWidth = 120;
			m_GridControl.MinResizeRowSize = 18;
			m_GridControl.DefaultRowHeight = 18;
			m_GridControl.NumberedColHeaders = false;
			m_GridControl.NumberedRowHeaders = false;
			m_GridControl.ShowCurrentCellBorderBehavior = GridShowCurrentCellBorder.ThinFrame;
			m_GridControl.AlphaBlendSelectionColor = SystemColors.Highlight;
			m_GridControl.ForceCurrentCellMoveTo = true;
			m_GridControl.ControllerOptions = GridControllerOptions.ClickCells | GridControllerOptions.DragSelectRowOrColumn | GridControllerOptions.ResizeCells | GridControllerOptions.SelectCells;
			m_GridControl.AllowDragSelectedCols = false;
			// Row drag and drop are enabled, but DragSelectedCellsMouseButtonsMask is None, so no
			// mouse button starts the grid's own cell drag; On_MouseMove starts the drag with
			// DoDragDrop instead.
			m_GridControl.AllowDragSelectedRows = true;
			m_GridControl.AllowDrop = true;
			m_GridControl.SelectCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.Left;
			m_GridControl.DragSelectedCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.None;
			// Pixel-wise scrolling with live thumb tracking.
			m_GridControl.HScrollPixel = true;
			m_GridControl.VScrollPixel = true;
			m_GridControl.HorizontalThumbTrack = true;
			m_GridControl.VerticalThumbTrack = true;

			// The query handlers make the grid virtual: counts and cell contents come from m_Cols
			// and m_Rows every time the grid asks.
			m_GridControl.CurrentCellActivating += new GridCurrentCellActivatingEventHandler(On_CurrentCellActivating);
			m_GridControl.QueryColCount += new GridRowColCountEventHandler(On_QueryColCount);
			m_GridControl.QueryRowCount += new GridRowColCountEventHandler(On_QueryRowCount);
			m_GridControl.QueryCellInfo += new GridQueryCellInfoEventHandler(On_QueryCellInfo);
			m_GridControl.CurrentCellMoving += new GridCurrentCellMovingEventHandler(On_CurrentCellMoving);
			m_GridControl.KeyDown += new KeyEventHandler(On_KeyDown);
			m_GridControl.MouseDown += new MouseEventHandler(On_MouseDown);
			m_GridControl.MouseUp += new MouseEventHandler(On_MouseUp);
			m_GridControl.MouseMove +=  new MouseEventHandler(On_MouseMove);
			m_GridControl.PrepareViewStyleInfo += new GridPrepareViewStyleInfoEventHandler(On_PrepareViewStyleInfo);
			m_GridControl.SelectionChanged += new GridSelectionChangedEventHandler(On_SelectionChanged);
			m_GridControl.DragEnter += new DragEventHandler(On_GridControl_DragEnter);
			m_GridControl.DragOver += new DragEventHandler(On_GridControl_DragOver);
			m_GridControl.DragDrop += new DragEventHandler(On_GridControl_DragDrop);
			m_GridControl.DragLeave += new EventHandler(On_GridControl_DragLeave);

			// Remove TreeCell from CellModels and add it again.
			// This must be done to handle multiselection. 
			// With static Grid-TreeCell does not work.
			if (m_GridControl.CellModels.ContainsKey("TreeCell")) m_GridControl.CellModels.Remove("TreeCell"); 
			m_GridControl.CellModels.Add("TreeCell", new CustomTreeGridCell(m_GridControl.Model));

			// Remove HeaderCell from CellModels and add it again.
			// This must be done to handle multiselection. 
			// With static Grid-TreeCell does not work.
			if (m_GridControl.CellModels.ContainsKey("HeaderCell")) m_GridControl.CellModels.Remove("HeaderCell"); 
			// HeaderCell and GridCell are replaced in the same way; QueryCellInfo assigns these
			// cell type names to header cells and to data columns after the first.
			m_GridControl.CellModels.Add("HeaderCell", new CustomHeaderGridCell(m_GridControl.Model));
			if (m_GridControl.CellModels.ContainsKey("GridCell")) m_GridControl.CellModels.Remove("GridCell"); 
			m_GridControl.CellModels.Add("GridCell", new CustomGridCell(m_GridControl.Model));

			// The timer is only created here. On_GridControl_DragOver starts it, and the tick
			// handler or drag end stops it.
			m_Timer = new Timer();
			m_Timer.Tick += new EventHandler(On_Timer_Tick);
			m_Timer.Interval = 1000;
			// Drops any cached cell data, so the first paint runs the query handlers above.
			m_GridControl.ResetVolatileData();

			// Column resizing is routed to On_ColWidthsChanging, which sets widths to fit the
			// content.
			m_GridControl.ColWidthsChanging += new GridRowColSizeChangingEventHandler(On_ColWidthsChanging);
			// The grid does not keep Tab or Escape for itself.
			m_GridControl.WantTabKey = false;
			m_GridControl.WantEscapeKey = false;
		}
		/// <summary>
		/// Unhooks every grid event subscribed in the constructor and takes the custom cell models
		/// out of the grid. Removing a new delegate works because delegates with the same target
		/// and method compare equal.
		/// </summary>
		protected void Dispose( bool disposing )
		{
			if( disposing ) {
				m_GridControl.ClipboardCanCopy -= new GridCutPasteEventHandler(On_ClipboardAction);
				m_GridControl.ClipboardCanCut -= new GridCutPasteEventHandler(On_ClipboardAction);
				m_GridControl.ClipboardCanPaste -= new GridCutPasteEventHandler(On_ClipboardAction);
				m_GridControl.CurrentCellActivating -= new GridCurrentCellActivatingEventHandler(On_CurrentCellActivating);
				m_GridControl.QueryColCount -= new GridRowColCountEventHandler(On_QueryColCount);
				m_GridControl.QueryRowCount -= new GridRowColCountEventHandler(On_QueryRowCount);
				m_GridControl.QueryCellInfo -= new GridQueryCellInfoEventHandler(On_QueryCellInfo);
				m_GridControl.CurrentCellMoving -= new GridCurrentCellMovingEventHandler(On_CurrentCellMoving);
				m_GridControl.KeyDown -= new KeyEventHandler(On_KeyDown);
				m_GridControl.MouseDown -= new MouseEventHandler(On_MouseDown);
				m_GridControl.MouseUp -= new MouseEventHandler(On_MouseUp);
				m_GridControl.MouseMove -= new MouseEventHandler(On_MouseMove);
				m_GridControl.PrepareViewStyleInfo -= new GridPrepareViewStyleInfoEventHandler(On_PrepareViewStyleInfo);
				m_GridControl.SelectionChanged -= new GridSelectionChangedEventHandler(On_SelectionChanged);
				m_GridControl.DragEnter -= new DragEventHandler(On_GridControl_DragEnter);
				m_GridControl.DragOver -= new DragEventHandler(On_GridControl_DragOver);
				m_GridControl.DragDrop -= new DragEventHandler(On_GridControl_DragDrop);
				m_GridControl.DragLeave -= new EventHandler(On_GridControl_DragLeave);
				// remove custom cells from CellModels
				if (m_GridControl.CellModels.ContainsKey("TreeCell")) m_GridControl.CellModels.Remove("TreeCell"); 
				if (m_GridControl.CellModels.ContainsKey("HeaderCell")) m_GridControl.CellModels.Remove("HeaderCell"); 
				if (m_GridControl.CellModels.ContainsKey("GridCell")) m_GridControl.CellModels.Remove("GridCell"); 
				if(m_Components != null)
					m_Components.Dispose();
			}
		}

		public bool AddColumn(string colkey)
		{
			// Null, empty and duplicate keys are refused with false, and no refresh happens.
			if (colkey == null || colkey == String.Empty || m_Cols.Contains(colkey)) return false;
			// StringCollection.Add returns the new index, so this is true whenever the key was
			// added.
			bool retValue = (m_Cols.Add(colkey) >= 0);
			// Inside BeginUpdate the refresh waits for the outermost EndUpdate.
			if (retValue && m_GridControl != null && m_Updating == 0) GridRefresh();
			return retValue;
		}
		public bool RemoveColumn(string colkey)
		{
			// Unknown keys, null included, return false.
			if (!m_Cols.Contains(colkey)) return false;
			m_Cols.Remove(colkey);
			// Keeps the sort column valid. Example: with three columns and column 3 as sort
			// column, removing one leaves 2; with no columns left it falls back to 1.
			if (m_ClickedColumn > m_Cols.Count) m_ClickedColumn = Math.Max(1, m_Cols.Count);
			if (m_GridControl != null && m_Updating == 0) GridRefresh();
			return true;
		}

		/// <summary>
		/// Starts an update batch; each call needs one matching EndUpdate. Only the outermost call
		/// suspends grid painting.
		/// </summary>
		public void BeginUpdate()
		{
			if (m_Updating == 0)
			{
				// Marshals onto the grid's thread when called from another one.
				if (m_GridControl.InvokeRequired) m_GridControl.Invoke(new Call(m_GridControl.BeginUpdate));
				else m_GridControl.BeginUpdate();
			}
			m_Updating = m_Updating + 1;
		}
		public void EndUpdate()
		{
			EndUpdate(null);
		}
		/// <summary>
		/// Ends one update level. At the outermost level it rebuilds rows through Refresh(node), so
		/// only that node's subtree when a node is given, then resumes grid painting.
		/// </summary>
		public void EndUpdate(TreeListViewNode node)
		{
			m_Updating = m_Updating - 1;
			if (m_Updating == 0)
			{
				Refresh(node);
				// Guards the division below against a row height of 0.
				int height = m_GridControl.DefaultRowHeight == 0 ? 1 : m_GridControl.DefaultRowHeight;
				// Integer division, so Math.Round has nothing left to round. Example: height 360
				// and row height 18 give 20 visible rows.
				int visibleRows = (int) Math.Round((double) (m_GridControl.Height / height));
				if (m_GridControl.InvokeRequired) 
				{
					m_GridControl.Invoke(new Call(m_GridControl.EndUpdate));
					// When every row fits on screen, row 1 is scrolled into view so the grid does
					// not stay scrolled past the shorter content.
					if (m_Rows.Count < visibleRows)
						m_GridControl.Invoke(new CallGRIBool(m_GridControl.ScrollCellInView), new object[]{GridRangeInfo.Row(1)});
				}
				else
				{
					m_GridControl.EndUpdate();
					if (m_Rows.Count < visibleRows) 
						m_GridControl.ScrollCellInView(GridRangeInfo.Row(1));
				}
			}
		}
		public void Refresh()
		{
			Refresh(null);
		}

		/// <summary>
		/// Fills m_Rows. With node null it sorts the collection and appends each node followed by
		/// its expanded descendants, recursing depth-first. With a node it inserts that node's
		/// visible descendants right after its row, if the node is expanded and has a row.
		/// </summary>
		private void ProcessNodes(TreeListViewNodeCollection nodes, TreeListViewNode node) 
		{
			if (node == null) {
				// Sorting with this class as IComparer reorders the node collection itself, not
				// only m_Rows.
				nodes.Sort(this);
				foreach (TreeListViewNode tlvn in nodes) {
					m_Rows.Add(tlvn);
					if (tlvn.IsExpanded) ProcessNodes(tlvn.Nodes, null);
				}
			} else {
				// get Rownumber of the node
				if (node.IsExpanded) {
					// 0-based index of the node. Its descendants go right after it. Example: node
					// at index 4 with three visible descendants fills indices 5 to 7.
					int row = m_Rows.IndexOf(node);
					if (row >= 0) 
					{
						ArrayList list = null;
						ProcessSubNodes(node.Nodes, out list);
						if (list != null && list.Count > 0) 
						{
							row++;
							// neccessary because add and insert are different
							if (m_Rows.Count <= row) m_Rows.AddRange(list);
							else m_Rows.InsertRange(row, list);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the depth-first list of visible nodes under a collection, with siblings sorted
		/// and each expanded child followed by its own visible subtree. On a null or empty
		/// collection the list is empty but never null.
		/// </summary>
		private void ProcessSubNodes(TreeListViewNodeCollection nodes, out ArrayList list)
		{
			list = new ArrayList();
			if (nodes == null || nodes.Count <= 0) return;
			nodes.Sort(this);
			list.AddRange(nodes.ToArray());
			ArrayList subList = null;
			int j = 0;
			foreach (TreeListViewNode node in nodes)
			{
				// Looked up again on each pass, because earlier insertions shift later siblings.
				// Example: children A, B with A expanded over a1, a2 go from [A, B] to [A, a1, a2,
				// B].
				j = list.IndexOf(node);
				if (j >= 0 && node.IsExpanded)
				{
					ProcessSubNodes(node.Nodes, out subList);
					if (subList != null && subList.Count > 0) 
					{
						j++;
						if (j < list.Count) list.InsertRange(j, subList);
						else if (j == list.Count) list.AddRange(subList);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds m_Rows and redraws the grid. With node == null, or a node that has no row, the
		/// whole expanded tree is flattened anew. With a node that has a row, only its old
		/// descendant rows are dropped and, if it is expanded, its visible descendants are inserted
		/// again after it. Selection, anchor and range end stay on their nodes.
		/// </summary>
		private void Refresh(TreeListViewNode node)
		{
			// Copy of the old order, so KeepSelection can map old row numbers back to nodes.
			ArrayList oldRows = new ArrayList(m_Rows);
			// Old descendant rows go first, so inserting the subtree again does not duplicate
			// them.
			if (node != null && m_Rows.Contains(node)) RemoveSubRows(node);
			// A node without a row gets a full rebuild, because there is no place to insert its
			// subtree.
			if (node == null || !m_Rows.Contains(node))
			{
				m_Rows.Clear();
				ProcessNodes(m_Nodes, null);
			}
			else ProcessNodes(node.Nodes, node);
			KeepSelection(oldRows);
			// Without a grid only m_Rows is rebuilt.
			if (m_GridControl == null) return;
			if (m_GridControl.InvokeRequired) m_GridControl.Invoke(new Call(GridRefresh));
			else GridRefresh();
		}

		/// <summary>
		/// Drops the rows that follow the node and belong to its subtree, or to nodes already
		/// detached from this view. Used for a collapsed node whose rows must go even while an outer
		/// BeginUpdate defers the rebuild.
		/// </summary>
		private void CollapseData(TreeListViewNode node)
		{
			ArrayList oldRows = new ArrayList(m_Rows);
			// Selection is remapped only when rows were actually removed.
			if (RemoveSubRows(node) > 0) KeepSelection(oldRows);
		}

		/// <summary>
		/// Removes the run of rows right after the node whose nodes pass IsSubRow and returns how
		/// many. This relies on a node's descendants being contiguous after it. Example: rows [P,
		/// c1, g1, c2, Q] with P given remove c1, g1 and c2 and return 3; Q stops the scan.
		/// </summary>
		private int RemoveSubRows(TreeListViewNode node)
		{
			int row = m_Rows.IndexOf(node);
			// A node without a row removes nothing.
			if (row < 0) return 0;
			int count = 0;
			for (int i = row + 1; i < m_Rows.Count && IsSubRow(m_Rows[i] as TreeListViewNode, node); i++) count++;
			if (count > 0) m_Rows.RemoveRange(row + 1, count);
			return count;
		}

		/// <summary>
		/// True when the given node or one of its ancestors has the given node as parent, that is,
		/// it lies in that node's subtree, or when one of them belongs to another view or none. A
		/// null node gives false.
		/// </summary>
		private bool IsSubRow(TreeListViewNode tlvn, TreeListViewNode node)
		{
			for (TreeListViewNode tmp = tlvn; tmp != null; tmp = tmp.Parent)
			{
				if (tmp.TreeListView != this || tmp.Parent == node) return true;
			}
			return false;
		}

		/// <summary>
		/// After m_Rows changed, moves the grid selection, m_StartRow and m_StopRow from their rows
		/// in oldRows to the rows of the same nodes now. Nodes without a row drop out (-1).
		/// </summary>
		private void KeepSelection(ArrayList oldRows)
		{
			m_StartRow = NewRow(oldRows, m_StartRow);
			m_StopRow = NewRow(oldRows, m_StopRow);
			// Without a grid or without selected ranges only the anchor and range end are
			// remapped.
			if (m_GridControl == null || m_GridControl.Selections.Count <= 0) return;
			ArrayList ranges = new ArrayList();
			for (int i = 0; i < m_GridControl.Selections.Count; i++)
			{
				// Each range is reduced to the row of its top node; ranges whose node lost its row
				// come back as -1 and are dropped by the check below.
				int row = NewRow(oldRows, m_GridControl.Selections.Ranges[i].Top);
				if (row > 0) ranges.Add(GridRangeInfo.Row(row));
			}
			ClearSelections();
			foreach (GridRangeInfo gri in ranges) AddSelection(gri);
		}

		/// <summary>
		/// Maps a 1-based row in oldRows to the 1-based row of the same node in m_Rows. Example:
		/// old row 3 held X and X now sits at index 5, so the result is 6. Rows outside
		/// 1..oldRows.Count and nodes now gone give -1.
		/// </summary>
		private int NewRow(ArrayList oldRows, int row)
		{
			if (row <= 0 || row > oldRows.Count) return -1;
			int index = m_Rows.IndexOf(oldRows[row-1]);
			return index < 0 ? -1 : index + 1;
		}

		/// <summary>
		/// ResetVolatileData makes the grid query counts and cells again; Refresh then repaints
		/// with them.
		/// </summary>
		private void GridRefresh()
		{
			m_GridControl.ResetVolatileData();
			m_GridControl.Refresh();
		}

		// Events of GridControl
		private void On_CurrentCellActivating(object sender, GridCurrentCellActivatingEventArgs e)
		{
			// Keeps the current cell in column 0, outside the data columns that QueryCellInfo
			// fills from column 1.
			e.ColIndex = 0;
			e.Options = GridSetCurrentCellOptions.SetFocus | GridSetCurrentCellOptions.SelectAll;
		}
		private void On_CurrentCellMoving(object sender, GridCurrentCellMovingEventArgs e)
		{
			// Same rule for current-cell moves, so arrow keys never put a data cell into the
			// current-cell state.
			e.ColIndex = 0;
			e.Options = GridSetCurrentCellOptions.SetFocus | GridSetCurrentCellOptions.SelectAll;			
		}
		private void On_QueryColCount(object sender,GridRowColCountEventArgs e)
		{
			// Column count is the number of keys, and row count below is the number of visible
			// nodes; the header row and column 0 are not counted.
			e.Count = m_Cols.Count;
			e.Handled = true;
		}
		private void On_QueryRowCount(object sender, GridRowColCountEventArgs e)
		{
			e.Count = m_Rows.Count;
			e.Handled = true;
		}
		private void On_PrepareViewStyleInfo(object sender, GridPrepareViewStyleInfoEventArgs e)
		{
			// Only data rows on screen are coloured; printing keeps the plain style.
			if (e.RowIndex > 0 && !m_GridControl.PrintingMode)
			{
				// The drop-target highlight wins over the anchor colour when both hit the same
				// row.
				if (e.ColIndex > 0 && e.RowIndex == m_DragOverRow)
				{
					e.Style.BackColor = SystemColors.Highlight;
					e.Style.TextColor = SystemColors.HighlightText;
				}
				else if (e.ColIndex > 0 && e.RowIndex == m_StartRow)
				{
					e.Style.BackColor = SystemColors.Control;
					e.Style.TextColor = SystemColors.ControlText;
				}
				else
				{
					e.Style.BackColor = SystemColors.Window;
					e.Style.TextColor = SystemColors.WindowText;
				}
			}
		}
		/// <summary>
		/// Supplies each cell of the virtual grid. Row 0 gives header captions, and rows
		/// 1..m_Rows.Count give node values through the node's visualizer.
		/// </summary>
		private void On_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
		{
			e.Handled = true;
			e.Style.AutoSize = false;
			e.Style.WrapText = false;
			e.Style.HorizontalAlignment = GridHorizontalAlignment.Left;
			e.Style.VerticalAlignment = GridVerticalAlignment.Middle;

			// Common style is set before this return, so every cell gets left, middle-aligned,
			// unwrapped text.
			if (m_Rows == null) return;

			if (e.RowIndex == 0 && e.ColIndex > 0 && m_Cols.Count > 0 && e.ColIndex <= m_Cols.Count)
			{
				string key = m_Cols[e.ColIndex-1];
				// The key is only the default caption; a CreateColumnHeader handler may replace
				// it.
				GetHeader(key, out key);
				e.Style.CellValue = key;
				e.Style.CellType = "HeaderCell";
				// Gives the header cell a reference to this view.
				e.Style.Tag = this;

				// Only the sort column shows an image, picked by the sort direction; the others
				// clear theirs with -1.
				if (e.ColIndex == m_ClickedColumn)
					e.Style.ImageIndex = m_SortDirection;
				else e.Style.ImageIndex = -1;
			}
			else if (e.RowIndex > 0 && e.ColIndex > 0 && m_Rows.Count > 0 && e.RowIndex <= m_Rows.Count)
			{
				string cellValue = String.Empty;
				TreeListViewNode tlvn = e.RowIndex <= m_Rows.Count ? m_Rows[e.RowIndex-1] as TreeListViewNode : null;

				// Rows whose node has no Tag stay empty cells.
				if (tlvn != null && tlvn.Tag != null)  
				{
					ITreeListViewVisualizer visualizer = GetVisualizer(tlvn);

					if (visualizer != null) 
					{
						// The visualizer gets the column key, not the column number, so the values
						// follow the keys when columns are removed.
						cellValue = visualizer.GetCellValue(m_Cols[e.ColIndex-1]);

						// Special handling for the first column
						if (e.ColIndex == 1)
						{
							// Base column
							e.Style.CellType = "TreeCell";
							if (visualizer.Icon != -1 && visualizer.ImageList != null)
							{
								// Example: a node with Icon 4 and IconSelected 5 shows 5 while
								// expanded and 4 while collapsed; with IconSelected -1 it always
								// shows 4.
								e.Style.ImageIndex = tlvn.IsExpanded && visualizer.IconSelected != -1 ? visualizer.IconSelected : visualizer.Icon;
								e.Style.ImageList  = visualizer.ImageList;
							}
						}
						else
						{
							// Diagnose-Value
							e.Style.CellType = "GridCell";
						}
					}
					// set properties
					e.Style.CellValue = cellValue;
					e.Style.CellTipText = cellValue;
					// The node is stored in the cell's Tag, so code holding a cell can get its
					// node; ExpandAll reads column 1 this way.
					e.Style.Tag = tlvn;
					e.Style.BackColor = SystemColors.Window;
				}
			}
		}
		/// <summary>
		/// Resolves a node's visualizer in this order: the one already on the node, then
		/// CreateVisualizer, then a StandardVisualizer. The result is stored on the node and given
		/// this view's form. For a non-null node the result is never null.
		/// </summary>
		internal ITreeListViewVisualizer GetVisualizer(TreeListViewNode node) 
		{
			if (node == null) return null;
			ITreeListViewVisualizer visualizer = node.Visualizer;
			if (visualizer == null && this.CreateVisualizer != null) visualizer = CreateVisualizer(node);
			if (visualizer == null) visualizer = new StandardVisualizer(node);
			if (visualizer != null) 
			{
				node.Visualizer = visualizer;
				visualizer.Form = m_Form;
			}
			return visualizer;
		}
		private void On_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
		{
			// Only marks the cache dirty; SelectedNodes rebuilds it when read next.
			m_UpdateSelectedNodes = true;
		}

		private void On_LostFocus(object sender, System.EventArgs e)
		{
			RaiseSelectedNodes();
		}
		// manages keyboard actions
		private void On_KeyDown(object sender, KeyEventArgs e)
		{
			// Null arguments are ignored.
			if (e == null) return;
			// context-menu
			if (e.KeyCode == Keys.Apps && SelectedNodes != null && SelectedNodes.Length > 0 && m_StartRow > 0)
			{
				Rectangle r = m_GridControl.RangeInfoToRectangle(GridRangeInfo.Row(m_StartRow));
				int x = r.Left + 10;
				int y = r.Bottom - 3;
				On_MouseUp(m_GridControl , new MouseEventArgs(MouseButtons.Right, 1, x, y, 0));
				return;
			}
			// The whole key action runs inside one grid update, so the several selection redraws
			// show as one repaint.
			m_GridControl.BeginUpdate(BeginUpdateOptions.Invalidate);

			switch (e.KeyCode)
			{
				case Keys.Up:
					Key_Up();
					RaiseSelectedNodes();
					break;
				case Keys.Down:
					Key_Down();
					RaiseSelectedNodes();
					break;
				case Keys.Home:
					Key_Home();
					RaiseSelectedNodes();
					break; 
				case Keys.End:
					Key_End();
					RaiseSelectedNodes();
					break;
				// Expand and collapse keys change rows but do not raise the selection event.
				case Keys.Add:
					Key_Expand();
					break;
				case Keys.Subtract:
					Key_Collapse();
					break;
				case Keys.Space:
					Key_Space();
					RaiseSelectedNodes();
					break;
				case Keys.Right:
					Key_Right();
					RaiseSelectedNodes();
					break;
				case Keys.Left:
					Key_Left();
					RaiseSelectedNodes();
					break;
				case Keys.PageDown:
					Key_PageDown();
					RaiseSelectedNodes();
					break;
				case Keys.PageUp:
					Key_PageUp();
					RaiseSelectedNodes();
					break;
				case Keys.Separator:
					break;
			}
			m_GridControl.EndUpdate();
		}

		private void Key_Left()
		{
			// Moves left in the tree. An expanded anchor node is collapsed; otherwise the anchor
			// moves to the parent's row, or for a root node to the previous root's row, and that
			// row alone becomes selected.
			if (m_Rows == null || m_Rows.Count <= 0 || m_StartRow == -1) return;
			// false clears the saved ranges, so the DrawSelection below replaces the selection
			// with the anchor row.
			SaveOldSelections(false);
			// Row loeschen
			DrawSelection(m_StartRow, m_StartRow);
			// neuen Node holen
			TreeListViewNode tlvn = m_Rows[m_StartRow-1] as TreeListViewNode;
			if (tlvn == null) return;
			if (tlvn.IsExpanded) tlvn.Collapse();
			else
			{
				if (m_StartRow != 1) 
				{
					// Einreuecken Level > 1
					if (tlvn.Parent != null)    
					{
						m_StartRow = m_Rows.IndexOf(tlvn.Parent) + 1;
					}
					// Einruecken Level 1 (Clearance durch folgenden if-Block)
					else 
					{
						// Example: with collapsed roots R0 in row 1 and R1 in row 2, Left on R1
						// finds index 1 - 1 = 0 and moves to R0 in row 1.
						m_StartRow = m_Rows.IndexOf(Nodes[Nodes.IndexOf(tlvn) - 1]) + 1;
					}
					DrawSelection(m_StartRow, m_StartRow);
				}
			}
			// Keeps the range end, or else the anchor, on screen.
			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StopRow == -1 ? m_StartRow : m_StopRow));
		}

		private void Key_Right()
		{
			if (m_Rows == null || m_Rows.Count <= 0 || m_StartRow == -1) return;
			SaveOldSelections(false);
			// Row loeschen
			DrawSelection(m_StartRow, m_StartRow);
			// neuen Node holen
			TreeListViewNode tlvn = m_Rows[m_StartRow-1] as TreeListViewNode;
			if (tlvn == null) return;
			// A collapsed node is expanded only if it has children or children still to load; a
			// leaf stays as it is.
			if (!tlvn.IsExpanded) 
			{
				if (tlvn.Nodes.Count > 0 || tlvn.Nodes.HasUnloadedChilds) tlvn.Expand();
			}
			else
			{
				// On an expanded node the anchor moves one row down, which is its first child.
				if (m_StartRow < m_Rows.Count && tlvn.IsExpanded) 
				{
					m_StartRow++ ;
					DrawSelection(m_StartRow, m_StartRow);
				}
			}
			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StopRow == -1 ? m_StartRow : m_StopRow));
} 

		private void Key_Space()
		{
			if (m_Rows == null || m_Rows.Count <= 0) return;

			m_GridControl.BeginUpdate();

			// Ctrl+Space in multi-select mode toggles the anchor row while keeping the others;
			// Ctrl+Shift+Space reduces the selection to the anchor; plain Space does nothing.
			if(Control.ModifierKeys == Keys.Control && m_MultiSelect) 
			{
				// true keeps the current ranges, so the anchor is added to them or taken out of
				// them.
				SaveOldSelections(true);
				if (m_Selections.Contains(GridRangeInfo.Row(m_StartRow)))
				{
					int row = m_StartRow;
					// With the anchor set to -1, DrawSelection puts back only the saved ranges;
					// the anchor is restored afterwards so keyboard moves go on from the same row.
					m_StartRow = -1;
					m_Selections.Remove(GridRangeInfo.Row(row));
					DrawSelection(m_StartRow, m_StartRow);
					m_StartRow = row;
					m_GridControl.Refresh();
				}
				else DrawSelection(m_StartRow, m_StartRow);
			}
			else if (Control.ModifierKeys == (Keys.Shift | Keys.Control)  && m_MultiSelect) 
			{
				SaveOldSelections(false);
				DrawSelection(m_StartRow, m_StartRow);
			}
			m_GridControl.EndUpdate();
		}

		private void Key_Expand()
		{
			if (m_Rows == null || m_Rows.Count <= 0 || m_StartRow == -1) return;
			SaveOldSelections(false);
			// Row loeschen
			DrawSelection(m_StartRow, m_StartRow);
			// neuen Node holen
			TreeListViewNode tlvn = m_Rows[m_StartRow-1] as TreeListViewNode;
			// Already expanded or missing nodes are left alone; Key_Right does the same but also
			// moves down.
			if (tlvn == null || tlvn.IsExpanded) return;
			if (tlvn.Nodes.HasUnloadedChilds || tlvn.Nodes.Count > 0) tlvn.Expand();

		}
		private void Key_Collapse()
		{
			// Collapse by key works only on a single selection; with more than one range the key
			// is ignored.
			if (m_Rows == null || m_Rows.Count <= 0 || m_StartRow == -1 || m_GridControl.Selections.Count > 1) return;
			// neuen Node holen
			TreeListViewNode tlvn = m_Rows[m_StartRow-1] as TreeListViewNode;
			if (tlvn == null || !tlvn.IsExpanded) return;
			tlvn.Collapse();
		}
		private void Key_PageUp()
		{
			// Anzahl visibler Rows
			GridRangeInfo gri = m_GridControl.ViewLayout.VisibleCellsRange;
			// Rows between the first and last visible one. Example: visible range rows 5 to 25
			// gives 19.
			int visibleRows = gri.Bottom - gri.Top - 1;
			if (m_Rows == null || m_Rows.Count <= 0) return;
			SaveOldSelections(false);
			// Without an anchor paging starts at row 1; otherwise the anchor goes up by one page
			// and stops at row 1. Example: anchor 30 with 19 visible rows goes to 11.
			if (m_StartRow == -1) m_StartRow = 1;
			// im Moment nur einzeilige Auswahl erlaubt
			else if (m_StartRow - visibleRows < 1) m_StartRow = 1;
			else m_StartRow = m_StartRow - visibleRows;
			
			// Paging always ends with a single selected row.
			m_StopRow = -1;
			DrawSelection(m_StartRow, m_StartRow);
			// The top row is set one page above the anchor, so the anchor ends near the bottom of
			// the view.
			m_GridControl.TopRowIndex = (m_StopRow == -1 ? m_StartRow : m_StopRow) - visibleRows;
			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StopRow == -1 ? m_StartRow : m_StopRow));
			m_GridControl.Refresh();
		}

		private void Key_PageDown()
		{
			// Anzahl visibler Rows
			GridRangeInfo gri = m_GridControl.ViewLayout.VisibleCellsRange;
			int visibleRows = gri.Bottom - gri.Top - 1;
			if (m_Rows == null || m_Rows.Count <= 0) return;
			SaveOldSelections(false);
			if (m_StartRow == -1) m_StartRow = 1;
				// im Moment nur einzeilige Auswahl erlaubt
			else if (m_StartRow + visibleRows > m_GridControl.RowCount) m_StartRow = m_GridControl.RowCount;
			else m_StartRow = m_StartRow + visibleRows;
			
			m_StopRow = -1;
			DrawSelection(m_StartRow, m_StartRow);
			m_GridControl.TopRowIndex = (m_StopRow == -1 ? m_StartRow : m_StopRow) - visibleRows;
			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StopRow == -1 ? m_StartRow : m_StopRow));
			m_GridControl.Refresh();
		}		
		private void Key_Up()
		{
			if (m_Rows == null || m_Rows.Count <= 0) return;
			// Ctrl+Up in multi-select mode moves only the anchor, and the selection stays. With a
			// selection it jumps to the previous sibling's row, otherwise one row up.
			if (Control.ModifierKeys == Keys.Control  && m_MultiSelect) 
			{
				// SaveOldSelections runs only when the anchor is not row 1, because && skips it
				// otherwise.
				if (m_StartRow != 1 && SaveOldSelections(true) > 0)
				{
					m_StartRow = GetNextUpPos(m_StartRow);
				}
				else if (m_StartRow != -1 && m_StartRow != 1) m_StartRow--; 
				else m_StartRow = 1;
				m_StopRow = -1;
			}
			else if ((Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control)) && m_MultiSelect)
			{
				if (m_MultiSelect)
				{
					// Shift+Up clears the saved ranges, so the range anchor..end replaces the
					// selection; the end moves by siblings, so the range never leaves the anchor's
					// parent.
					if (SaveOldSelections(false) > 0)
					{
						if (m_StopRow == -1) m_StopRow = GetNextUpPos(m_StartRow);
						else m_StopRow =GetNextUpPos(m_StopRow);
					}
					else
					{
						// With nothing selected yet, the range starts at row 1.
						m_StartRow = 1;
						m_StopRow = 1;
					}
					DrawSelection(m_StartRow, m_StopRow);
				}
			}
			else 
			{
				SaveOldSelections(false);
				// Plain Up moves the anchor one row and selects only that row; without an anchor
				// it starts at row 1.
				if (m_StartRow == -1) m_StartRow = 1;
				else if (m_StartRow != 1) m_StartRow--; 
				m_StopRow = -1;
				DrawSelection(m_StartRow, m_StartRow);
			}
			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StopRow == -1 ? m_StartRow : m_StopRow));
			m_GridControl.Refresh();
		}
		private void Key_Down()
		{
			if (m_Rows == null || m_Rows.Count <= 0) return;
			// Mirrors Key_Up downward. Ctrl moves only the anchor, Shift extends the range end to
			// the next sibling, and plain Down moves the anchor one row and selects it alone.
			if (Control.ModifierKeys == Keys.Control && m_MultiSelect) 
			{	
				// At the last row, or without an anchor, the sibling jump is skipped.
				if (m_StartRow != -1 && m_StartRow != m_Rows.Count && SaveOldSelections(true) > 0) 
				{
					m_StartRow = GetNextDownPos(m_StartRow);
				}
				else if (m_StartRow != -1 && m_StartRow != m_Rows.Count) m_StartRow++; 
				else if (m_StartRow == -1) m_StartRow = 1;
				m_StopRow = -1;
			}
			else if ((Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control))  && m_MultiSelect)
			{	
				if (m_MultiSelect)
				{
					if (SaveOldSelections(false) > 0)
					{
						if (m_StopRow == -1) m_StopRow =GetNextDownPos(m_StartRow);
						else m_StopRow =GetNextDownPos(m_StopRow);
					}
					else
					{
						m_StartRow = 1;
						m_StopRow = 1;
					}
					DrawSelection(m_StartRow, m_StopRow);
				}
			}
			else 
			{
				SaveOldSelections(false);
				if (m_StartRow == -1) m_StartRow = 1;
				else if (m_StartRow != m_Rows.Count) m_StartRow++; 
				m_StopRow = -1;
				DrawSelection(m_StartRow, m_StartRow);
			}
			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StopRow == -1 ? m_StartRow : m_StopRow));
			m_GridControl.Refresh();
		}

		private void Key_Home()
		{
			if (m_Rows == null || m_Rows.Count <= 0) return;
			if (Control.ModifierKeys == Keys.Control  && m_MultiSelect) 
			{
				// Ctrl+Home moves the anchor to the first sibling of the first selected node, or
				// to row 1 when nothing is selected; the selection itself is not redrawn.
				m_StartRow = 1;
				if (SaveOldSelections(true) > 0)
				{
					TreeListViewNode tlvn = m_Rows[m_GridControl.Selections.Ranges[0].Top-1] as TreeListViewNode;
					if (tlvn != null)
					{
						TreeListViewNodeCollection nodes = tlvn.Parent == null ? Nodes : tlvn.Parent.Nodes;
						if (nodes.Count > 0) m_StartRow = m_Rows.IndexOf(nodes[0]) + 1;
					}
				}
				m_GridControl.Refresh();
			}
			else if ((Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control))  && m_MultiSelect)
			{	
				if (m_MultiSelect)
				{
					// Shift+Home extends the range end to the first sibling of the first selected
					// node; with no selection it selects row 1 only.
					if (SaveOldSelections(false) > 0)
					{
						TreeListViewNode tlvn = m_Rows[m_GridControl.Selections.Ranges[0].Top-1] as TreeListViewNode;
						if (tlvn != null)
						{
							TreeListViewNodeCollection nodes = tlvn.Parent == null ? Nodes : tlvn.Parent.Nodes;
							if (nodes.Count > 0) m_StopRow = m_Rows.IndexOf(nodes[0]) + 1;
						}
					}
					else
					{
						m_StartRow = 1;
						m_StopRow = 1;
					}
					DrawSelection(m_StartRow, m_StopRow);
				}
			}
			else 
			{
				// im Moment nur einzeilige Auswahl erlaubt
				m_StartRow = 1;
				m_StopRow = -1;
				SaveOldSelections(false);
				DrawSelection(m_StartRow, m_StartRow);
			}
			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StopRow == -1 ? m_StartRow : m_StopRow));
		}

		private void Key_End()
		{
			if (m_Rows == null || m_Rows.Count <= 0) return;
			if (Control.ModifierKeys == Keys.Control   && m_MultiSelect) 
			{
				// Key_End mirrors Key_Home toward the end: the last sibling of the first selected
				// node, or the last row.
				m_StartRow = m_Rows.Count;
				if (SaveOldSelections(true) > 0)
				{
					TreeListViewNode tlvn = m_Rows[m_GridControl.Selections.Ranges[0].Top-1] as TreeListViewNode;
					if (tlvn != null)
					{
						// For a root node the last sibling is the last root node.
						TreeListViewNode last = tlvn.Parent != null ? tlvn.Parent.LastNode : Nodes[Nodes.Count-1];
						if (last != null) m_StartRow = m_Rows.IndexOf(last) + 1;
					}
				}
				m_GridControl.Refresh();
			}
			else if ((Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control))  && m_MultiSelect)
			{	
				if (m_MultiSelect)
				{
					m_StopRow = m_Rows.Count;
					if (SaveOldSelections(false) > 0)
					{
						TreeListViewNode tlvn = m_Rows[m_GridControl.Selections.Ranges[0].Top-1] as TreeListViewNode;
						if (tlvn != null)
						{
							TreeListViewNode last = tlvn.Parent != null ? tlvn.Parent.LastNode : Nodes[Nodes.Count-1];
							if (last != null) m_StopRow = m_Rows.IndexOf(last) + 1;
						}
					}
					else
					{
						// With nothing selected the range runs from the last row to the last row.
						m_StartRow = m_Rows.Count;
					}
					DrawSelection(m_StartRow, m_StopRow);
				}
			}
			else 
			{
				// im Moment nur einzeilige Auswahl erlaubt
				m_StartRow = m_Rows.Count;
				m_StopRow = -1;
				SaveOldSelections(false);
				DrawSelection(m_StartRow, m_StartRow);
			}
			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StopRow == -1 ? m_StartRow : m_StopRow));
		}
		/// <summary>
		/// Returns the row of the previous sibling of the node in the given row, or the row
		/// unchanged for a first child. Rows in between are that sibling's descendants and are
		/// skipped. Example: rows A(1), a1(2), a2(3), B(4): from row 4 the result is 1.
		/// </summary>
		private int GetNextUpPos(int old)
		{
			TreeListViewNode tlvn = m_Rows[old-1] as TreeListViewNode;
			if (tlvn != null) 
			{
				TreeListViewNodeCollection nodes = tlvn.Parent != null ? tlvn.Parent.Nodes : Nodes;
				int index = nodes.IndexOf(tlvn);
				if (index <= 0) return old;
				return m_Rows.IndexOf(nodes[index-1])+1;
			}
			return old;
		}
		/// <summary>
		/// Returns the row of the next sibling, or the row unchanged for a last child. Example:
		/// with rows A(1), a1(2), a2(3), B(4), row 1 gives 4.
		/// </summary>
		private int GetNextDownPos(int old)
		{
			TreeListViewNode tlvn = m_Rows[old-1] as TreeListViewNode;
			if (tlvn != null) 
			{
				TreeListViewNodeCollection nodes = tlvn.Parent != null ? tlvn.Parent.Nodes : Nodes;
				int index = nodes.IndexOf(tlvn);
				if (index + 1 >= nodes.Count) return old;
				return m_Rows.IndexOf(nodes[index+1])+1;
			}
			return old;
		}

		private void On_MouseMove(object sender, MouseEventArgs e)
		{
			// Outside the area bounded by ViewLayout.Corner the cell tooltip is switched off.
			if (m_GridControl.ViewLayout.Corner.X < e.X || m_GridControl.ViewLayout.Corner.Y < e.Y) m_GridControl.CellToolTip.Active = false;
			// A drag armed by mouse down starts on the first move. The flag is cleared first so
			// one press starts at most one drag.
			if (m_DragDrop) 
			{
				m_DragDrop = false;
				TreeListViewNode parent = SelectedNodes != null && SelectedNodes.Length > 0 ? SelectedNodes[0].Parent : null;
				// The data object carries this view, the parent of the first selected node and the
				// selected nodes. It is the DragDropEventArgs that the drag-over and drop handlers
				// read back, and DoDragDrop returns only when the drag ends.
				m_GridControl.DoDragDrop(new DragDropEventArgs(this, parent, SelectedNodes), m_DragDropEffects);
			}
		}

		private void On_MouseDown(object sender, MouseEventArgs e)
		{
			// A press that is to be swallowed resets the flag and does nothing else.
			if (m_ExpandD) 
			{
				m_ExpandD = false;
				return;
			}
			// determine start point
			int row;
			int col;
			bool b = m_GridControl.PointToRowCol(new Point(e.X, e.Y), out row, out col);
			if (b) 
			{
				// Clicks on the header row, or below the last node row, change nothing.
				if (row <= 0) return;

				// Wenn noch keine Gridzeilen, draußen bleiben
				if (row > m_Rows.Count) return;
	  
				// right mouse-click
				if (e.Button == MouseButtons.Right)
				{
					// wenn noch nicht drunter, neue Selektion
					ArrayList tlvnList = new ArrayList();
					if (SelectedNodes != null && SelectedNodes.Length > 0) 
					{
						tlvnList.AddRange(SelectedNodes);
					}						
					// A right click on a node already selected keeps the selection for the context
					// menu; otherwise only the clicked node is selected.
					if (!tlvnList.Contains(m_Rows[row-1])) SelectedNodes = new TreeListViewNode[] {m_Rows[row-1] as TreeListViewNode};
				}
				else if (e.Button == MouseButtons.Left && m_MultiSelect && Control.ModifierKeys == Keys.Shift)
				{
					// Shift+click clears the saved ranges, so the anchor..clicked range replaces
					// the selection, limited to the anchor's siblings.
					SaveOldSelections(false);
					m_StopRow = row;
					DrawSelection(m_StartRow, m_StopRow);
					RaiseSelectedNodes();
				}
				else if (e.Button == MouseButtons.Left && m_MultiSelect && Control.ModifierKeys == (Keys.Shift | Keys.Control))
				{
					// Ctrl+Shift+click keeps the current ranges and adds the anchor..clicked
					// range.
					SaveOldSelections(true);
					m_StopRow = row;
					DrawSelection(m_StartRow, m_StopRow);
					RaiseSelectedNodes();
				}
				else if (e.Button == MouseButtons.Left && m_MultiSelect && Control.ModifierKeys == Keys.Control)
				{
					// Ctrl+click toggles the clicked row. Removing redraws the remaining ranges,
					// and the clicked row becomes the anchor.
					SaveOldSelections(true);
					if (m_Selections.Contains(GridRangeInfo.Row(row)))
					{
						m_Selections.Remove(GridRangeInfo.Row(row));
						m_GridControl.BeginUpdate();
						DrawSelection(-1, -1);
						m_StartRow = row;
						m_StopRow = -1;
						m_GridControl.Refresh();
						m_GridControl.EndUpdate();
					}
					else
					{
						TreeListViewNode oldTlvn = null;
						TreeListViewNode newTlvn = null;
						if (m_Selections != null && m_Selections.Count > 0) 
						{
							// nur wenn die Visualisierung die gleiche bleiben soll
							GridRangeInfo gpi = m_Selections[0] as GridRangeInfo;
							int oldRow = gpi != null ?  gpi.Top : -1;
							if (oldRow != -1) oldTlvn = m_Rows[oldRow-1] as TreeListViewNode;
						}
						if (oldTlvn != null) newTlvn = m_Rows[row-1] as TreeListViewNode;
						// A row is added only if its node has the same parent as the node of the
						// first saved range, or if nothing was selected; otherwise the selection
						// is just redrawn unchanged.
						if (oldTlvn == null || newTlvn == null || newTlvn.Parent == oldTlvn.Parent)
						{
							m_StartRow = row;
							m_StopRow = -1;
							DrawSelection(m_StartRow, m_StartRow);
						}
						else DrawSelection(-1, -1);
					}
					RaiseSelectedNodes();
				}
				// Row selected
				else if (e.Button == MouseButtons.Left) 
				{
					ArrayList tlvnList = new ArrayList();
					// A plain left click makes the clicked row the anchor.
					m_StartRow = row;
					m_StopRow = -1;
					if (SelectedNodes != null && SelectedNodes.Length > 0) 
					{
						tlvnList.AddRange(SelectedNodes);
					}						
					// A click on an already selected node keeps a multi-selection, so several
					// nodes can be dragged together; mouse up reduces it if no drag follows.
					if (!tlvnList.Contains(m_Rows[row-1])) SelectedNodes = new TreeListViewNode[] {m_Rows[row-1] as TreeListViewNode};
					// Drag/Drop 
					if (m_DragDropAllowed && QueryDrag != null) 
					{
						// The QueryDrag handler decides whether the next mouse move starts a drag
						// of the selected nodes.
						m_DragDrop = QueryDrag(this, SelectedNodes);
					} 
				}
			}
		}
		private void On_MouseUp(object sender, MouseEventArgs e)
		{
			// A release that is to be swallowed resets the flag and does nothing else.
			if (m_ExpandU) 
			{
				m_ExpandU = false;
				return;
			}
			// Releasing the button always disarms a drag that has not started yet.
			m_DragDrop = false;
			// determine mouse-position
			int row;
			int col;
			bool b = m_GridControl.PointToRowCol(new Point(e.X, e.Y), out row, out col);
			if (b)  
			{

				if (row <= 0) return;

				// Wenn noch keine Gridzeilen, draußen bleiben
				if (row > m_Rows.Count) return;
	  
				// right mouse-click
				ISupportTLVContextMenu supportedForm;
				if (e.Button == MouseButtons.Right)
				{
					// Call form for context-menu
					TreeListViewNode tlvn = m_Rows[row-1] as TreeListViewNode;
					// The context menu comes from the clicked node's visualizer form, used only if
					// it implements ISupportTLVContextMenu.
					supportedForm = tlvn != null && tlvn.Visualizer != null && tlvn.Visualizer.Form != null ? tlvn.Visualizer.Form as ISupportTLVContextMenu : null;
					ArrayList contextMenu = supportedForm != null ? supportedForm.TLV_ContextMenu(this) : null;
					PopupMenu cnt = new PopupMenu();
					ParentBarItem bI = new ParentBarItem("Context-Menu");
					if(contextMenu != null)
					{
						if(contextMenu.Count > 0)
						{
							bI.Items.AddRange(contextMenu);
							// Group starts are asked for only when the menu returned items; each
							// returned item then begins a new group in the popup.
							contextMenu = supportedForm != null ? supportedForm.TLV_ContextMenuGroups(this) : null;
						}
					}
					if(contextMenu != null && contextMenu.Count > 0)
						foreach(BarItem item in contextMenu)
							bI.BeginGroupAt(item);
					// An empty menu is not shown.
					if(bI.Items.Count > 0)
					{
						cnt.ParentBarItem = bI;
						cnt.Show(m_GridControl, new System.Drawing.Point(e.X, e.Y));
					}
				}
				else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) return;
				else if (e.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Control) != Keys.Control && SelectedNodes != null && SelectedNodes.Length != 1) 
				{
					SelectedNodes = new TreeListViewNode[] {m_Rows[row-1] as TreeListViewNode};
				}
			}
		}
    /// <summary>
    /// Runs before a node expands. It ignores nodes already expanded or without any children or
    /// unloaded children. For a root node it first collapses every other expanded root, so only one
    /// root is open at a time, and scrolls the root into view.
    /// </summary>
    internal void RaiseBeforeExpand(TreeListViewNode tlvn) 
		{
			// Wenn schon expandiert, nichts mehr tun
			if (tlvn.IsExpanded || (tlvn.Nodes.Count <= 0 && !tlvn.Nodes.HasUnloadedChilds)) return;
			// Alle Wurzel-Einträge bis auf treeListViewNode collapsen
			if (tlvn.Parent == null) 
			{
				foreach (TreeListViewNode node in Nodes) 
				{
					if (node != tlvn && node.IsExpanded) 
					{
						node.Collapse();
						// CollapseData removes the collapsed root's rows at once, even while an
						// outer BeginUpdate defers the rebuild, so row lookups stay right for the
						// node that expands next.
						CollapseData(node);
					}
				}
				if (tlvn.TreeListView != null)
				{
					// The row comes from the node's own view: its index plus one.
					if (m_GridControl.InvokeRequired) m_GridControl.Invoke(new CallGRIBool(tlvn.TreeListView.m_GridControl.ScrollCellInView), new object[]{GridRangeInfo.Row(tlvn.TreeListView.m_Rows.IndexOf(tlvn)+1)});
					else tlvn.TreeListView.m_GridControl.ScrollCellInView(GridRangeInfo.Row(tlvn.TreeListView.m_Rows.IndexOf(tlvn)+1));
				}
			}
			if (this.BeforeExpand != null) BeforeExpand(tlvn);
    }

    /// <summary>
    /// Same guard as RaiseBeforeExpand: AfterExpand fires only while the node is not marked
    /// expanded and has children or unloaded children.
    /// </summary>
    internal void RaiseAfterExpand(TreeListViewNode tlvn) 
		{
			if (tlvn.IsExpanded || (tlvn.Nodes.Count <= 0 && !tlvn.Nodes.HasUnloadedChilds)) return;
			if (this.AfterExpand != null) AfterExpand(tlvn);
    }
    /// <summary>
    /// Collapse events fire only while the node is still marked expanded.
    /// </summary>
    internal void RaiseBeforeCollapse(TreeListViewNode tlvn) 
		{
			if (!tlvn.IsExpanded) return;
			if (this.BeforeCollapse != null) BeforeCollapse(tlvn);
    }
    internal void RaiseAfterCollapse(TreeListViewNode tlvn) 
		{
			if (!tlvn.IsExpanded) return;
			if (this.AfterCollapse != null) AfterCollapse(tlvn);
    }
    /// <summary>
    /// Returns null when no handler is attached; GetVisualizer then falls back to a
    /// StandardVisualizer.
    /// </summary>
    internal ITreeListViewVisualizer RaiseCreateVisualizer(TreeListViewNode node) 
		{
			if (this.CreateVisualizer != null) return this.CreateVisualizer(node);
			return null;
    }

    /// <summary>
    /// Reading SelectedNodes here rebuilds the cache if the selection changed; the bar items are
    /// rechecked only when the result is not null.
    /// </summary>
    internal void RaiseSelectedNodes() 
		{
			if (this.SelectedNodesEvent != null) this.SelectedNodesEvent(this, SelectedNodes);
			if (this.SelectedNodes != null) 
			{
				CheckBarItem_Expand();
				CheckBarItem_Collapse();
			}
		}
    internal void RaiseDoubleClick(TreeListViewNode node) 
		{
			if (this.DoubleClick!= null) DoubleClick(node);
		}
		/// <summary>
		/// Enables Expand All when some selected node has a collapsed part. A collapsed node with
		/// children counts at once; an expanded one counts if SearchClosedNodes finds a closed node
		/// below it; a leaf resets found and the loop goes on.
		/// </summary>
		private void CheckBarItem_Expand() 
		{
			if (m_BarItem_ExpandAll == null) return;
			bool found = false;
			foreach (TreeListViewNode tlvn in SelectedNodes)
			{
				if (tlvn.Nodes.Count > 0 || tlvn.Nodes.HasUnloadedChilds)
				{
					if (tlvn.IsExpanded) tlvn.SearchClosedNodes(tlvn.Nodes, out found);
					else found = true;
				}
				else found = false;
				if (found) break;
			}
			m_BarItem_ExpandAll.Enabled = found;
		}
		/// <summary>
		/// Enables Collapse All when any selected node is expanded.
		/// </summary>
		private void CheckBarItem_Collapse() 
		{
			if (m_BarItem_CollapseAll == null) return;
			bool found = false;
			foreach (TreeListViewNode tlvn in SelectedNodes)
			{
				if (tlvn.IsExpanded) 
				{
					found = true;
					break;
				}
			}
			m_BarItem_CollapseAll.Enabled = found;
		}
		/// <summary>
		/// Records which nodes are expanded as nested Hashtables keyed by node text: every node
		/// gets an entry, and only expanded nodes get their children filled in. Example: expanded
		/// Root with expanded A over x and collapsed B gives {Root:{A:{x:{}}, B:{}}}.
		/// </summary>
		public void SaveTreeState(TreeListViewNodeCollection nodes, ref Hashtable list)
		{
			if (nodes == null || nodes.Count <= 0) return;
			Hashtable subList;
			foreach (TreeListViewNode tlvn in nodes)
			{
				// An exception for one node skips that node and the walk goes on.
				try 
				{
					// Nodes with empty text are not recorded, and among siblings with the same
					// text only the first is kept.
					if (tlvn.Text == String.Empty) continue;
					if (list.ContainsKey(tlvn.Text)) continue;
					subList = new Hashtable();
					list.Add(tlvn.Text, subList);
					if (!tlvn.IsExpanded) continue;
					SaveTreeState(tlvn.Nodes, ref subList);
				}
				catch {}
			}
		}
		/// <summary>
		/// Expands each node whose saved entry has a non-empty table, then recurses into its
		/// children. A node saved expanded but with no recorded children has an empty table and
		/// stays collapsed.
		/// </summary>
		public void LoadTreeState(TreeListViewNodeCollection nodes, ref Hashtable list)
		{
			if (nodes == null || nodes.Count <= 0) return;
			if (list == null || list.Count <= 0) return;
			Hashtable subList;
			foreach (TreeListViewNode tlvn in nodes)
			{
				try 
				{
					if (tlvn.Text == String.Empty) continue;
					if (!list.ContainsKey(tlvn.Text)) continue;
					subList = list[tlvn.Text] as Hashtable;
					if (subList == null || subList.Count <= 0) continue;
					// The node is expanded before the recursion, so its children are there to be
					// matched.
					tlvn.Expand();
					LoadTreeState(tlvn.Nodes, ref subList);
				}
				catch {}
			}
		}
		/// <summary>
		/// Stores each selected node's FullPath; LoadSelectionState reads these entries back.
		/// </summary>
		public void SaveSelectionState(out ArrayList list)
		{
			list = new ArrayList();
			if (SelectedNodes == null || SelectedNodes.Length <= 0) return;
			foreach (TreeListViewNode tlvn in SelectedNodes)
			{
				try
				{
					if (tlvn != null) list.Add(tlvn.FullPath);
				}
				catch {}
			}
		}
		/// <summary>
		/// Restores a selection from paths. A null or empty list clears it. Each entry is cast to
		/// StringCollection and read as node texts from the root down, and each matched node is
		/// expanded before its children are searched.
		/// </summary>
		public void LoadSelectionState(ref ArrayList list)
		{
			if (list == null || list.Count <= 0) 
			{
				SelectedNodes = null;
				return;
			}
			ArrayList nodes = new ArrayList();
			TreeListViewNode tlvn = null;
			TreeListViewNodeCollection nodesCollection= null;
			TreeListViewNode oldNode = null;
			foreach (StringCollection col in list)
			{
				if (col != null && col.Count > 0)
				{
					int i = 0;
					nodesCollection = Nodes;
					tlvn = null;
					while (i < col.Count)
					{
						// Expanding the previous match first makes its children visible, so the
						// selected node gets a row.
						if (tlvn != null) tlvn.Expand();
						SearchNode(ref nodesCollection, col[i], out tlvn);
						i++;
						if (tlvn == null) break;
						nodesCollection = tlvn.Nodes;
						// oldNode keeps the deepest node matched so far, across all paths.
						oldNode = tlvn;
					}
					if (tlvn != null) nodes.Add(tlvn);
				}
			}
			// If no path matched fully, the last partly matched node is selected. Example: path
			// [R, A, X] with X missing expands R and A and, if no other path matches, selects A.
			if (nodes.Count <= 0) nodes.Add(oldNode);
			SelectedNodes = (TreeListViewNode[]) nodes.ToArray(typeof(TreeListViewNode));
		}
		/// <summary>
		/// Returns the first node in the collection whose Text equals the name, or null.
		/// </summary>
		public void SearchNode(ref TreeListViewNodeCollection nodes, string name, out TreeListViewNode node)
		{
			node = null;
			foreach (TreeListViewNode tlvn in nodes)
			{
				if (tlvn != null && tlvn.Text == name) 
				{
					node = tlvn;
					break;
				}
			}
		}

    /// <summary>
    /// Orders nodes by the text of the sort column (m_ClickedColumn, 1-based, so
    /// m_Cols[m_ClickedColumn-1]) as given by each node's visualizer. TreeNodeState.ArrowAsc in
    /// m_SortDirection keeps the string order, and any other value reverses it. A null node or null
    /// visualizer compares as equal, so such nodes keep no defined order. Calling this may create
    /// and attach visualizers through GetVisualizer.
    /// </summary>
    public int Compare(object x, object y) 
		{
			TreeListViewNode tx = x as TreeListViewNode;
			TreeListViewNode ty = y as TreeListViewNode;
			if (tx == null || ty == null) return 0;
			ITreeListViewVisualizer vx = GetVisualizer(tx);
			ITreeListViewVisualizer vy = GetVisualizer(ty);
			if (vx == null || vy == null) return 0;
			string txt = vx.GetCellValue(m_Cols[m_ClickedColumn-1]);
			string tyt = vy.GetCellValue(m_Cols[m_ClickedColumn-1]);
			// string.CompareTo compares by the current culture.
			int ret = txt.CompareTo(tyt);
			if (ret != 0) 
			{
				// Any direction other than ascending negates the result, which reverses the order.
				if (m_SortDirection != TreeNodeState.ArrowAsc) return 0 - ret;
			}
			return ret;
    }

		/// <summary>
		/// Caption of a column: the key itself unless a CreateColumnHeader handler returns another.
		/// </summary>
		internal void GetHeader(string colkey, out string header)
		{
			header = colkey;
			if (CreateColumnHeader != null) header = CreateColumnHeader(colkey);
		}

		/// <summary>
		/// Always empties m_Selections and returns the number of grid ranges selected now. With
		/// save true it copies them, so the next DrawSelection adds to them; with false that
		/// DrawSelection replaces the selection.
		/// </summary>
		private int SaveOldSelections(bool save)
		{
			m_Selections.Clear();
			int count = m_GridControl.Selections.Count;
			if (!save) return count;
			for (int i = 0; i < count; i++)
			{
				m_Selections.Add(m_GridControl.Selections.Ranges[i]); 
			}
			return count;

		}
		/// <summary>
		/// Sets the grid selection to the ranges saved by SaveOldSelections plus each row from
		/// startRow to stopRow whose node has the parent of the startRow node. (-1,-1) puts back only
		/// the saved ranges. Rows go in one by one, as SelectedNodes reads only one-row ranges.
		/// </summary>
		private void DrawSelection(int startRow, int stopRow)
		{
			ArrayList ranges = new ArrayList();
			foreach (GridRangeInfo gri in m_Selections)
			{
				// Duplicate saved ranges are kept once.
				if (!ranges.Contains(gri)) ranges.Add(gri);
			}
			// If only one end is given, the range is that single row.
			if (startRow == -1) startRow = stopRow;
			if (stopRow == -1) stopRow = startRow;
			if (startRow > 0 && startRow <= m_Rows.Count)
			{
				TreeListViewNode baseNode = m_Rows[startRow-1] as TreeListViewNode;
				// Example: start 7 and stop 3 give rows 3 to 7, and of these only rows whose node
				// has the same parent as the node in row 7 are added.
				int from = Math.Max(1, Math.Min(startRow, stopRow));
				int to = Math.Min(m_Rows.Count, Math.Max(startRow, stopRow));
				for (int row = from; row <= to; row++)
				{
					TreeListViewNode tlvn = m_Rows[row-1] as TreeListViewNode;
					GridRangeInfo gri = GridRangeInfo.Row(row);
					if (tlvn != null && baseNode != null && tlvn.Parent == baseNode.Parent && !ranges.Contains(gri)) ranges.Add(gri);
				}
			}
			ClearSelections();
			foreach (GridRangeInfo gri in ranges) AddSelection(gri);
			// Marks the node cache dirty and repaints, so readers of SelectedNodes see the new
			// ranges.
			m_UpdateSelectedNodes = true;
			m_GridControl.Invalidate();
		}

		public void ExpandAll()
		{
			// Uses the cached m_SelectedNodes, not the property, so it does nothing until the
			// cache has been filled.
			if (m_SelectedNodes == null) return;
			if (m_StartRow != -1)
			{
				// The anchor's node is read from column 1's Tag, set by QueryCellInfo. If it is a
				// root node, only that root is expanded fully.
				TreeListViewNode tlvnStart = m_GridControl[m_StartRow, 1].Tag as TreeListViewNode;
				if (tlvnStart != null && tlvnStart.Parent == null)
				{
					// The update bracket makes the row rebuild happen once, after all expansions.
					BeginUpdate();
					tlvnStart.ExpandAll();
					EndUpdate();
					return;
				}
			}				
			BeginUpdate();
			if (m_SelectedNodes != null)
			{
				foreach (TreeListViewNode tlvn in m_SelectedNodes) tlvn.ExpandAll();
			}
			EndUpdate();
		}
		public void CollapseAll()
		{
			// Collapses every cached selected node fully inside one update bracket.
			BeginUpdate();
			if (m_SelectedNodes != null)
			{
				foreach (TreeListViewNode tlvn in m_SelectedNodes) tlvn.CollapseAll();
			}
			EndUpdate();
		}

    public TreeListViewNode[] SelectedNodes 
		{
			get 
			{
				// The getter rebuilds the cache only after a selection change.
				if (m_UpdateSelectedNodes) 
				{
					int count = m_GridControl.Selections.Count;
					if (m_Rows != null && m_Rows.Count > 0 && count > 0) 
					{
						ArrayList al = new ArrayList();
						for (int i = 0; i < count; i++) 
						{
							// Only one-row ranges count; each gives the node at its top row.
							if (m_GridControl.Selections.Ranges[i].Height == 1)
							{
								al.Add(m_Rows[m_GridControl.Selections.Ranges[i].Top - 1]);
							}
						}
						// The result is ordered by the sort column through Compare, not by row.
						al.Sort(this);
						m_SelectedNodes = (TreeListViewNode[]) al.ToArray(typeof(TreeListViewNode));
					} 
					else m_SelectedNodes = null;
					m_UpdateSelectedNodes = false;
				}
				return m_SelectedNodes;
			}
			set 
			{
				// The setter always clears the grid selection first. A null or empty value, or an
				// empty view, leaves nothing selected and raises the event.
				ClearSelections();
				m_UpdateSelectedNodes = true;
				if (value == null || value.Length <= 0 || m_Rows == null || m_Rows.Count <= 0) 
				{
					RaiseSelectedNodes();
					return;
				}
				TreeListViewNode baseParent = null;
				foreach (TreeListViewNode tlvn in value)
				{
					if (tlvn != null) 
					{
						// The first non-null node fixes the parent. Only nodes with that parent
						// are selected, so a selection never spans two parents.
						baseParent = tlvn.Parent;
						break;
					}
				}
				m_StartRow = -1;
				foreach (TreeListViewNode tlvn in value)
				{
					if (tlvn != null && tlvn.Parent == baseParent)
					{
						int index = m_Rows.IndexOf(tlvn) + 1;
						// Nodes without a visible row are skipped.
						if (index > 0) 
						{
							AddSelection(GridRangeInfo.Row(index));
							// The first selected row in array order becomes the anchor; m_StopRow
							// is left as it was.
							if (m_StartRow == -1) m_StartRow = index;
							m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_StartRow));
						}
					}
				}
				m_GridControl.Refresh();
				RaiseSelectedNodes();
			}
		}

		private void AddSelection(GridRangeInfo gri)
		{
			// Adds a range on the grid's thread when called from another thread.
			if (m_GridControl.InvokeRequired) m_GridControl.Invoke(new CallGRI(m_GridControl.Selections.Add), new object[]{gri});
			else m_GridControl.Selections.Add(gri);
		}

		private void ClearSelections()
		{
			// Both Selections and its Ranges are cleared, on the grid's thread if needed.
			if (m_GridControl.InvokeRequired) 
			{
				m_GridControl.Invoke(new Call(m_GridControl.Selections.Clear));
				m_GridControl.Invoke(new Call(m_GridControl.Selections.Ranges.Clear));
			}
			else
			{
				m_GridControl.Selections.Clear();
				m_GridControl.Selections.Ranges.Clear();
			}
		}

    /// <summary>
    /// Changes only the sort fields; m_Rows is not re-sorted here, so the new order shows after the
    /// next Refresh.
    /// </summary>
    internal int ClickedHeader 
		{
			set 
			{
				if (value == m_ClickedColumn) 
				{
					// Clicking the same header again flips m_SortDirection between ArrowAsc and ArrowDesc.
					// Clicking another header starts that column at ArrowAsc, which Compare treats as the
					// unreversed order.
					m_SortDirection = m_SortDirection == TreeNodeState.ArrowAsc ? TreeNodeState.ArrowDesc : TreeNodeState.ArrowAsc;
				} 
				else 
				{
					m_ClickedColumn = value;
					m_SortDirection = TreeNodeState.ArrowAsc;
				}
			}
		}
    public TreeListViewNodeCollection Nodes 
		{
			get { return m_Nodes; }
		}

    /// <summary>
    /// When false, the Ctrl and Shift branches of the key and mouse handlers are skipped, and only
    /// single rows are selected.
    /// </summary>
    public bool MultiSelection 
		{
			set { m_MultiSelect = value; }
		}
    /// <summary>
    /// When false, no drag is armed on mouse down, and drag-over and drop are refused.
    /// </summary>
    public bool DragDropAllowed 
		{
			set { m_DragDropAllowed = value; }
		}
    /// <summary>
    /// Replacing the item unhooks the old item's Click first, so one click never runs ExpandAll
    /// twice; a new item starts enabled.
    /// </summary>
    [CLSCompliant(false)]
    public BarItem BarItem_ExpandAll 
		{
      set 
			{
				if (m_BarItem_ExpandAll != null) m_BarItem_ExpandAll.Click -= new EventHandler(On_ExpandAll_Click);
				m_BarItem_ExpandAll = value;
				if (m_BarItem_ExpandAll != null) 
				{
					m_BarItem_ExpandAll.Click += new EventHandler(On_ExpandAll_Click);
					m_BarItem_ExpandAll.Enabled = true;
				}
			}
		}
    /// <summary>
    /// Same hookup for Collapse All; a new item starts enabled only if some root node is expanded.
    /// </summary>
    [CLSCompliant(false)]
    public BarItem BarItem_CollapseAll {
      set 
			{
				if (m_BarItem_CollapseAll != null) m_BarItem_CollapseAll.Click -= new EventHandler(On_CollapseAll_Click);
				m_BarItem_CollapseAll = value;
				if (m_BarItem_CollapseAll != null) 
				{
					m_BarItem_CollapseAll.Click += new EventHandler(On_CollapseAll_Click);
					bool found = false;
					foreach (TreeListViewNode node in Nodes) 
					{
						if (node.IsExpanded) 
						{
							found = true;
							break;
						}
					}
					m_BarItem_CollapseAll.Enabled = found;
				}
			}
		}

		private void On_ExpandAll_Click(object sender, EventArgs e)
		{
			ExpandAll();
		}
		private void On_CollapseAll_Click(object sender, EventArgs e)
		{
			CollapseAll();
		}

		/// <summary>
		/// Masks both the effects offered by DoDragDrop and those accepted in DragOver.
		/// </summary>
		public DragDropEffects DragDropEffect 
		{
			get {return m_DragDropEffects;}
			set {m_DragDropEffects = value;}
		}

		/// <summary>
		/// Works out the drop effect for the row under the pointer, and moves the highlight, the
		/// expand timer and the scrolling with the pointer.
		/// </summary>
		private void On_GridControl_DragOver(object sender, DragEventArgs e)
		{
			if (!m_DragDropAllowed) 
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			int row;
			int col;
			// Drag coordinates are screen coordinates, so they are mapped to client coordinates
			// first.
			bool b = m_GridControl.PointToRowCol(m_GridControl.PointToClient(new Point(e.X, e.Y)), out row, out col);
			int index;
 
			if (b && row > 0 && col > 0) 
			{
				// When the row changes, the old and new rows are repainted so the highlight moves.
				if (m_DragOverRow != row) 
				{
					index = m_DragOverRow;
					m_DragOverRow = row;
					m_GridControl.InvalidateRange(GridRangeInfo.Row(index));
					m_GridControl.InvalidateRange(GridRangeInfo.Row(m_DragOverRow));
				}

				TreeListViewNode mouseOver = m_Rows[row-1] as TreeListViewNode;
				// A new node under the pointer restarts the timer, so only a node that stays under
				// the pointer for a full interval is expanded.
				if (mouseOver != m_MouseOver) 
				{
					m_Timer.Stop();
					m_MouseOver = mouseOver;
					m_Timer.Start();
					// scrollen im Grid
					if(row - 1 > 0 && m_GridControl.TopRowIndex == row && !m_GridControl.IsVisibleCell(row-1, col))
					{
						m_GridControl.ScrollCellInView(GridRangeInfo.Row(row-1));
					}
					else if(row + 1 <= m_GridControl.RowCount && !m_GridControl.IsVisibleCell(row+1, col))
					{
						m_GridControl.ScrollCellInView(GridRangeInfo.Row(row));
					}
				}
				DragDropEffects effect;
				// Each row's effect is computed once per drag and cached by row number. Data that
				// is not a DragDropEventArgs gives None.
				if (!m_DragForRowPossible.ContainsKey(row) && e.Data.GetDataPresent(typeof(DragDropEventArgs)))
				{
					// ist der Node ein Blatt
					effect = DragDropEffects.None;
					object dataObj = e.Data.GetData(typeof(DragDropEventArgs));
					DragDropEventArgs eventArgs = dataObj as DragDropEventArgs;
					if (dataObj != null && eventArgs != null)
					{
						bool done = false;
						// An empty move list gives None.
						if (eventArgs.Objects2Move == null || eventArgs.Objects2Move.Length <= 0) done = true;
						ArrayList found = eventArgs.Objects2Move == null ? new ArrayList() : new ArrayList(eventArgs.Objects2Move);
						 
						// wenn Ziel = Ursprungs-Node
						if (!done)
						{
							// Dropping onto a moved node or onto the parent of a moved node is
							// refused.
							if (found.Contains(mouseOver) || found.Contains(mouseOver.Parent)) done = true;
						}
						// For a source that is a TreeListView, dropping onto the first moved
						// node's current parent is refused.
						if (!done && eventArgs.SourceContainer is TreeListView &&
							mouseOver == (eventArgs.Objects2Move[0] as TreeListViewNode).Parent) done = true;
						// wenn mouseOver untergeordnetes Element für einen der zu verschiebenen Elemente ist
						if (!done) 
						{
							TreeListViewNode tempNode = null;
							// Dropping onto a descendant of a moved node is refused, because the
							// walk up from the target meets a moved node.
							for (tempNode = mouseOver.Parent; tempNode != null; tempNode = tempNode.Parent)
							{
								if (found.Contains(tempNode)) 
								{
									done = true;
									break;
								}
							}
						}
						// wenn nicht auszuschließende Ziele dabei, fragen und übernehmen
						if (!done && this.DragOver != null) 
						{
							eventArgs.IM_TargetContainer = this;
							eventArgs.IM_TargetParent = mouseOver; 
							effect = this.DragOver != null ? this.DragOver(eventArgs) : DragDropEffects.None;
						}
					}
					m_DragForRowPossible[row] = effect;
				}
				else if (!m_DragForRowPossible.ContainsKey(row)) m_DragForRowPossible[row] = DragDropEffects.None;
				// Example: allowed Move|Copy and row Move|Copy give Move, or Copy while KeyState
				// has bit 8 (Ctrl in Windows Forms); a row allowing only Copy gives Copy with or
				// without Ctrl.
				DragDropEffects possible = (DragDropEffects) m_DragForRowPossible[row];
				// nur Kopieren mit Modifier-Key 
				if (((e.KeyState & 8) == 8) && ((DragDropEffects.Copy & m_DragDropEffects) == DragDropEffects.Copy) &&
					((DragDropEffects.Copy & possible) == DragDropEffects.Copy)) 
				{
					e.Effect = DragDropEffects.Copy;
				}
				// Verschieben hat Vorrang vor Kopieren
				else if (((DragDropEffects.Move & m_DragDropEffects) == DragDropEffects.Move) && 
					((DragDropEffects.Move & possible) == DragDropEffects.Move)) 
				{
					e.Effect = DragDropEffects.Move;
				}
				else if (((DragDropEffects.Copy & m_DragDropEffects) == DragDropEffects.Copy) && 
					((DragDropEffects.Copy & possible) == DragDropEffects.Copy)) 
				{
					e.Effect = DragDropEffects.Copy;
				}
				else e.Effect = DragDropEffects.None;
			} 
			else e.Effect = DragDropEffects.None;
		}

		private void On_GridControl_DragEnter(object sender, DragEventArgs e)
		{
			int row;
			int col;
			bool b = m_GridControl.PointToRowCol(m_GridControl.PointToClient(new Point(e.X, e.Y)), out row, out col);
			
			// Outside a data cell no row is highlighted.
			if (b && row > 0 && col > 0) 
			{
				m_DragOverRow = row;
				m_GridControl.InvalidateRange(GridRangeInfo.Row(m_DragOverRow));
			} 
			else m_DragOverRow = -1;
		}

		/// <summary>
		/// Leaving the grid resets all drag state: highlight, armed flag, effect cache and timer.
		/// </summary>
		private void On_GridControl_DragLeave(object sender, System.EventArgs e)
		{
			m_DragOverRow = -1;
			m_DragDrop = false;
			m_DragForRowPossible.Clear();
			m_Timer.Stop();
			m_GridControl.Invalidate();
		}

		/// <summary>
		/// Hands a drop on a data row to the DragDrop handler. The target node is expanded, target
		/// and action are set on the event arguments, and all row changes are gathered into one
		/// update.
		/// </summary>
		private void On_GridControl_DragDrop(object sender, DragEventArgs e)
		{
			if (!m_DragDropAllowed) return;
			m_DragForRowPossible.Clear();
			m_Timer.Stop();
			bool begun = false;
			try 
			{

				object dataObj = e.Data.GetData(typeof(DragDropEventArgs));
				DragDropEventArgs eventArgs = dataObj as DragDropEventArgs;
				// nichts tun wenn nicht gesetzt
				if (eventArgs != null && this.DragDrop != null) 
				{
					int row;
					int col;
					bool b = m_GridControl.PointToRowCol(m_GridControl.PointToClient(new Point(e.X, e.Y)), out row, out col);
			
					if (b && row > 0 && col > 0) 
					{
						TreeListViewNode mouseOver = m_Rows[row-1] as TreeListViewNode;
						// nichts tun wenn nicht gesetzt
						if (mouseOver != null) 
						{
							// The finally block calls EndUpdate only when BeginUpdate was made
							// here.
							BeginUpdate();
							begun = true;
							// Expanding inside the update bracket makes the target's new rows
							// appear together with the handler's changes at EndUpdate.
							mouseOver.Expand();
							eventArgs.IM_TargetContainer = mouseOver.TreeListView;
							eventArgs.IM_TargetParent = mouseOver;
							if (e.Effect == DragDropEffects.Copy) 
							{ 
								// KeyState bit 4 is Shift in Windows Forms; with it the action
								// becomes CopyAll or MoveAll.
								eventArgs.IM_DragDropAction = ((e.KeyState & 4) == 4 ? DragDropAction.CopyAll : DragDropAction.Copy);
							}
							else if (e.Effect == DragDropEffects.Move) 
							{
								eventArgs.IM_DragDropAction = ((e.KeyState & 4) == 4 ? DragDropAction.MoveAll : DragDropAction.Move);
							} 
							else eventArgs.IM_DragDropAction = DragDropAction.None;
							if (this.DragDrop != null && eventArgs != null) this.DragDrop(eventArgs);
						}
					}
				}
			} 
			catch 
			{
			} 
			finally 
			{
				m_DragOverRow = -1;
				m_DragDrop = false;
				if (begun) EndUpdate();
			}
		}
		/// <summary>
		/// Expands the node that stayed under the drag pointer if it is collapsed, and clears the
		/// effect cache because the rows below it have moved. The timer is stopped, so each hover
		/// expands at most once.
		/// </summary>
		private void On_Timer_Tick(object sender, EventArgs e)
		{
			if (m_MouseOver != null)
			{ 
				if (!m_MouseOver.IsExpanded)
				{
					m_MouseOver.Expand();
					m_DragForRowPossible.Clear();
				}
				m_MouseOver = null;
				m_Timer.Stop();
			}
		}

		/// <summary>
		/// Handles every clipboard query with a false result, so copy, cut and paste are all
		/// refused.
		/// </summary>
		private void On_ClipboardAction(object sender, GridCutPasteEventArgs e)
		{
			e.Handled = true;
			e.Result = false;
		}
		/// <summary>
		/// Replaces the widths of a column resize with content widths. Each column gets the widest
		/// value over all rows, but at least MinResizeColSize, plus 3 pixels.
		/// </summary>
		private void On_ColWidthsChanging(object sender, GridRowColSizeChangingEventArgs e)
		{
			// Acts only while the left button is down and Values is present with the length
			// checked here; otherwise the grid's requested widths stand.
			if (Control.MouseButtons != MouseButtons.Left || e.Values == null || e.Values.Length != e.From - e.To + 1) return;
			int i = 0;
			string text = String.Empty;
			int textWidth = 0;
			Font font = m_GridControl.Font;
			Graphics g = m_GridControl.CreateGraphics();
			int from = e.From <= e.To ? e.From : e.To;
			int to = e.To >= e.From ? e.To : e.From;
			for (int j = from; j <= to; j++) 
			{
				// rechne das Maximum der Spalte aus und übertrage dies in e.Values[i]
				int max = m_GridControl.MinResizeColSize;
				// Every row is measured, not only the visible ones, and nodes without a visualizer
				// get one the same way GetVisualizer does.
				foreach (TreeListViewNode tlvn in m_Rows)
				{
					ITreeListViewVisualizer visual = tlvn.Visualizer;
					if (visual == null) 
					{
						if (this.CreateVisualizer != null) visual = CreateVisualizer(tlvn);
						if (visual == null) visual = new StandardVisualizer(tlvn);
						tlvn.Visualizer = visual;
						visual.Form = m_Form;
					}
					if (visual != null) 
					{
						text = visual.GetCellValue(m_Cols[j-1]);
						textWidth = (int) Math.Round(g.MeasureString(text, font).Width,0);
						// Column 1 also counts 19 pixels per indent level plus one level, and the
						// icon width. Example: text 80 px at IndentLevel 1 gives 80 + 38 = 118,
						// with a 16 px icon 134, so the column becomes 137.
						if (j == 1) 
						{
							int indent = tlvn.IndentLevel() + 1;
							textWidth += 19 * indent;
							textWidth += (visual.Icon == -1 ? 0 : visual.ImageList.Images[visual.Icon].Width);
						}
						if (textWidth > max) max = textWidth;
					}
				}
				e.Values[i++] = max + 3;
			}
			// The Graphics made by CreateGraphics is released once all columns are measured.
			g.Dispose();
		}
	}
}
