/*
 * Drives a grid control as a sortable, filterable list of GroupingListNode rows, with row or
 * column selection, keyboard navigation, a context menu and drag and drop. Consecutive rows that
 * share a value in a group column are merged into covered cells. The grid pulls all content
 * virtually through QueryCellInfo, QueryRowCount and QueryColCount, so the data lives only in
 * m_Cols, m_Rows and m_VisibleRows. Grid column c shows m_Cols[c - 2], grid row r shows
 * m_VisibleRows[r - 1], and one extra last row stands for a null node. Changes are wrapped in
 * BeginUpdate/EndUpdate; the outermost EndUpdate re-sorts, rebuilds the merged ranges and only
 * then re-applies the selection, because selection and navigation both look up those merged
 * ranges. Mouse and key handlers share m_SelectedNodes, m_SelectedColumn, m_ActiveRow and
 * m_StartRow, and raise SelectedNodesEvent after they change them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Siemens.EVDAVIO.Controls
{
	public partial class GroupingList : IComparer
	{
		/// <summary>
		/// Used both as sort flags and as the header cell's ImageIndex in On_QueryCellInfo, so the
		/// two constants also select which header image is drawn on the sorted column.
		/// </summary>
		private const int SortAscending = 8;
		private const int SortDescending = 9;

		/// <summary>
		/// The grid this list drives; it is required and never replaced after construction.
		/// </summary>
		internal GridControl m_GridControl = null;
		/// <summary>
		/// Passed to every visualizer in GetVisualizer and used as the fallback context-menu
		/// provider on right click.
		/// </summary>
		private Form m_Form = null;

		/// <summary>
		/// Column keys in display order; the grid column index of m_Cols[i] is i + 2, because
		/// column 0 is the row header and column 1 is a hidden zero-width column.
		/// </summary>
		internal StringCollection m_Cols = new StringCollection();
		/// <summary>
		/// Every node added through Add, filtered or not.
		/// </summary>
		internal ArrayList m_Rows = new ArrayList();
		/// <summary>
		/// The filtered and sorted subset of m_Rows that the grid shows; grid row r maps to
		/// m_VisibleRows[r - 1], and grid row Count + 1 is the trailing empty row.
		/// </summary>
		internal ArrayList m_VisibleRows = new ArrayList();
		/// <summary>
		/// Nesting depth of BeginUpdate calls; refresh, sort and merge work is skipped while it is
		/// above zero.
		/// </summary>
		private int m_Updating = 0;

		/// <summary>
		/// Column whose equal values in consecutive rows are merged into one covered block;
		/// AddColumn sets it to the first column added.
		/// </summary>
		private string m_GroupColumn = string.Empty;
		/// <summary>
		/// Maps every column key to a StringCollection of the other columns grouped with it.
		/// Membership is kept symmetric and never includes the key itself.
		/// </summary>
		internal Hashtable m_ColumnGroups = new Hashtable();

		/// <summary>
		/// Either real nodes, or a single null entry that means the trailing empty row is selected.
		/// </summary>
		internal ArrayList m_SelectedNodes = new ArrayList();

		/// <summary>
		/// An empty value means row mode, where whole rows are selected. Otherwise it is column
		/// mode: only this column and its grouped columns are selected.
		/// </summary>
		internal string m_SelectedColumn = string.Empty;

		/// <summary>
		/// Column key to allowed cell values; FilterRows shows a node again if its value in any
		/// listed column appears here, even when the conditions removed it.
		/// </summary>
		private Hashtable m_WhiteLists = new Hashtable();

		/// <summary>
		/// Grid column index of the sort column; 2 is the first data column.
		/// </summary>
		internal int m_ClickedColumn = 2;
		internal int m_SortDirection = SortAscending;

		/// <summary>
		/// Grid row of the keyboard focus, -1 when none; Count + 1 means the trailing row.
		/// </summary>
		private int m_ActiveRow = -1;
		/// <summary>
		/// Anchor row for Shift+click range selection, -1 when none.
		/// </summary>
		private int m_StartRow = -1;

		/// <summary>
		/// Set through DragDropAllowed; when false, neither dragging out nor dropping in is
		/// possible.
		/// </summary>
		private bool m_DragDropAllowed = false;
		/// <summary>
		/// Armed by a plain left click that QueryDrag approved, and cleared on mouse up or once the
		/// drag has started.
		/// </summary>
		private bool m_DragDrop = false;
		private DragDropEffects m_DragDropEffects = DragDropEffects.Copy | DragDropEffects.Move;

		/// <summary>
		/// Grid cell under the pointer during a drag; On_PrepareViewStyleInfo highlights from
		/// these, and -1 means no drag is over the grid.
		/// </summary>
		private int m_DragOverRow = -1;
		private int m_DragOverCol = -1;

		/// <summary>
		/// Caches the effect for each "r{row}c{col}" key so the DragOver subscriber is asked once
		/// per cell per drag; it is cleared on leave and on drop.
		/// </summary>
		private Hashtable m_DragForRowPossible = new Hashtable();

		/// <summary>
		/// The system drag-size box centred on the mouse-down point; a drag only starts once the
		/// pointer leaves it.
		/// </summary>
		private Rectangle m_DragThreshold;
		private string m_DragStartColumn;

		public event EventHandlerCreateGroupingVisualizer CreateVisualizer;
		public event EventHandlerCreateColumnHeader CreateColumnHeader;

		public event EventHandlerSelectedGroupListNodes SelectedNodesEvent;

		public event EventHandlerQueryDrag QueryDrag;
		public event EventHandlerDragOver DragOver;
		public event EventHandlerDragDrop DragDrop;

		/// <summary>
		/// Configures the grid for virtual, row-selecting display, replaces its header, row-header
		/// and data cell models with custom ones, and hooks every grid event this list handles.
		/// </summary>
		public GroupingList(GridControl gc, Form form)
		{
			// A null grid is rejected outright, because every member dereferences m_GridControl
			// without checking it.
			if (gc == null)
			{
				throw (new Exception("No GridControl given."));
			}

			m_Cols.Clear();

			m_GridControl = gc;
			m_Form = form;

			m_Rows.Clear();
			m_VisibleRows.Clear();

			m_WhiteLists.Clear();

			// All three clipboard queries go to On_ClipboardAction, which refuses them.
			m_GridControl.ClipboardCanCopy += new GridCutPasteEventHandler(On_ClipboardAction);
			m_GridControl.ClipboardCanCut += new GridCutPasteEventHandler(On_ClipboardAction);
			m_GridControl.ClipboardCanPaste += new GridCutPasteEventHandler(On_ClipboardAction);

			m_GridControl.Properties.BackgroundColor = SystemColors.Window;

			m_GridControl.Properties.MarkRowHeader = false;
			m_GridControl.Properties.MarkColHeader = false;

			m_GridControl.Properties.ColHeaders = true;
			m_GridControl.Properties.RowHeaders = true;

			m_GridControl.Properties.PrintColHeader = true;
			m_GridControl.Properties.PrintRowHeader = true;

			m_GridControl.AllowSelection = GridSelectionFlags.Row | GridSelectionFlags.Multiple | GridSelectionFlags.Shift | GridSelectionFlags.AlphaBlend | GridSelectionFlags.MixRangeType;
			m_GridControl.ListBoxSelectionMode = SelectionMode.None;

			m_GridControl.ResizeRowsBehavior = GridResizeCellsBehavior.None;
			m_GridControl.MinResizeColSize = 100;
			m_GridControl.DefaultColWidth = 120;

			m_GridControl.MinResizeRowSize = 18;
			m_GridControl.DefaultRowHeight = 18;

			m_GridControl.NumberedColHeaders = false;
			m_GridControl.NumberedRowHeaders = false;
			m_GridControl.ShowCurrentCellBorderBehavior = GridShowCurrentCellBorder.GrayWhenLostFocus;
			m_GridControl.AlphaBlendSelectionColor = SystemColors.Highlight;

			m_GridControl.ForceCurrentCellMoveTo = true;

			m_GridControl.ControllerOptions = GridControllerOptions.ClickCells | GridControllerOptions.ResizeCells | GridControllerOptions.DragColumnHeader;
			m_GridControl.AllowDragSelectedCols = false;
			m_GridControl.AllowDragSelectedRows = true;

			m_GridControl.AllowDrop = true;

			m_GridControl.SelectCellsMouseButtonsMask = MouseButtons.Left;
			m_GridControl.DragSelectedCellsMouseButtonsMask = MouseButtons.None;

			m_GridControl.HScrollPixel = true;
			m_GridControl.VScrollPixel = true;
			m_GridControl.HorizontalThumbTrack = true;
			m_GridControl.VerticalThumbTrack = true;

			// Removes any model already registered under the name before adding, so constructing a
			// second list on the same grid replaces the earlier models.
			if (m_GridControl.CellModels.ContainsKey("HeaderCell"))
				m_GridControl.CellModels.Remove("HeaderCell");

			m_GridControl.CellModels.Add("HeaderCell", new CustomHeaderGridCell(m_GridControl.Model));

			if (m_GridControl.CellModels.ContainsKey("RowHeaderCell"))
				m_GridControl.CellModels.Remove("RowHeaderCell");

			m_GridControl.CellModels.Add("RowHeaderCell", new CustomRowHeaderGridCell(m_GridControl.Model));

			if (m_GridControl.CellModels.ContainsKey("GridCell"))
				m_GridControl.CellModels.Remove("GridCell");

			m_GridControl.CellModels.Add("GridCell", new CustomGridCell(m_GridControl.Model));

			// From here on the grid asks this object for cell content, counts and sizes instead of
			// storing them.
			m_GridControl.QueryCellInfo += new GridQueryCellInfoEventHandler(On_QueryCellInfo);

			m_GridControl.CurrentCellActivating += new GridCurrentCellActivatingEventHandler(On_CurrentCellActivating);

			m_GridControl.QueryColCount += new GridRowColCountEventHandler(On_QueryColCount);
			m_GridControl.QueryColWidth += new GridRowColSizeEventHandler(On_QueryColWidth);
			m_GridControl.QueryRowCount += new GridRowColCountEventHandler(On_QueryRowCount);

			m_GridControl.ColWidthsChanging += new GridRowColSizeChangingEventHandler(On_ColWidthsChanging);

			m_GridControl.CurrentCellMoving += new GridCurrentCellMovingEventHandler(On_CurrentCellMoving);

			m_GridControl.MouseDown += new MouseEventHandler(On_MouseDown);
			m_GridControl.MouseUp += new MouseEventHandler(On_MouseUp);
			m_GridControl.MouseMove += new MouseEventHandler(On_MouseMove);
			m_GridControl.PrepareViewStyleInfo += new GridPrepareViewStyleInfoEventHandler(On_PrepareViewStyleInfo);

			m_GridControl.KeyDown += new KeyEventHandler(On_KeyDown);

			m_GridControl.DragEnter += new DragEventHandler(On_DragEnter);
			m_GridControl.DragLeave += new EventHandler(On_DragLeave);
			m_GridControl.DragOver += new DragEventHandler(On_DragOver);
			m_GridControl.DragDrop += new DragEventHandler(On_DragDrop);

			// Column 1 exists but is hidden with zero width; the current cell is forced onto it,
			// so no visible data cell ever carries the current-cell border.
			m_GridControl.ColCount = 1;
			m_GridControl.SetColHidden(1, 1, true);
			m_GridControl.ColWidths.SetSize(1, 0);

			m_GridControl.WantTabKey = false;
			m_GridControl.WantEscapeKey = false;
		}

		/// <summary>
		/// Unhooks the handlers added in the constructor and removes the custom cell models; with
		/// disposing false it does nothing.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				//The "Dispose()" method is actively called. Managed and unmanaged
				//ressources can be freed. This could also be done by the "Finalize()"
				//method, but you should not access other objects because they could
				//have been already disposed by the GC.

				m_GridControl.QueryCellInfo -= new GridQueryCellInfoEventHandler(On_QueryCellInfo);
				// Removing with a new delegate instance works because delegates compare equal by
				// target and method.
				m_GridControl.CurrentCellActivating -= new GridCurrentCellActivatingEventHandler(On_CurrentCellActivating);

				m_GridControl.QueryColCount -= new GridRowColCountEventHandler(On_QueryColCount);
				m_GridControl.QueryColWidth -= new GridRowColSizeEventHandler(On_QueryColWidth);
				m_GridControl.QueryRowCount -= new GridRowColCountEventHandler(On_QueryRowCount);

				m_GridControl.ColWidthsChanging -= new GridRowColSizeChangingEventHandler(On_ColWidthsChanging);

				m_GridControl.CurrentCellMoving -= new GridCurrentCellMovingEventHandler(On_CurrentCellMoving);

				m_GridControl.MouseDown -= new MouseEventHandler(On_MouseDown);
				m_GridControl.MouseUp -= new MouseEventHandler(On_MouseUp);
				m_GridControl.MouseMove -= new MouseEventHandler(On_MouseMove);
				m_GridControl.PrepareViewStyleInfo -= new GridPrepareViewStyleInfoEventHandler(On_PrepareViewStyleInfo);

				m_GridControl.KeyDown -= new KeyEventHandler(On_KeyDown);

				m_GridControl.DragEnter -= new DragEventHandler(On_DragEnter);
				m_GridControl.DragLeave -= new EventHandler(On_DragLeave);
				m_GridControl.DragOver -= new DragEventHandler(On_DragOver);
				m_GridControl.DragDrop -= new DragEventHandler(On_DragDrop);

				if (m_GridControl.CellModels.ContainsKey("HeaderCell"))
					m_GridControl.CellModels.Remove("HeaderCell");

				if (m_GridControl.CellModels.ContainsKey("RowHeaderCell"))
					m_GridControl.CellModels.Remove("RowHeaderCell");

				if (m_GridControl.CellModels.ContainsKey("GridCell"))
					m_GridControl.CellModels.Remove("GridCell");
			}
		}


		/// <summary>
		/// Registers a column key and gives it an empty group. Null, empty or duplicate keys return
		/// false and change nothing.
		/// </summary>
		public bool AddColumn(string key)
		{
			if (key == null || key == String.Empty || m_Cols.Contains(key))
				return (false);

			// The first column added becomes the group column that MergeCells merges on.
			if (m_Cols.Count <= 0)
				m_GroupColumn = key;

			bool result = (m_Cols.Add(key) >= 0);

			// Inside a BeginUpdate batch the grid repaint is left to EndUpdate.
			if (result == true && m_Updating == 0)
			{
				m_GridControl.ResetVolatileData();
				m_GridControl.Refresh();
			}

			if (result == true)
			{
				// Any old group entry under this key is replaced by a fresh empty one, so the new
				// column starts ungrouped.
				if (m_ColumnGroups.ContainsKey(key))
					m_ColumnGroups.Remove(key);

				m_ColumnGroups.Add(key, new StringCollection());
			}

			return (result);
		}

		/// <summary>
		/// Drops the column, its group entry and every mention of it in other groups. If it was the
		/// group column, the first remaining column takes over, or none when the list is empty.
		/// </summary>
		public bool RemoveColumn(string key)
		{
			if (key == null || key == String.Empty || !m_Cols.Contains(key))
				return (false);

			m_Cols.Remove(key);

			if (m_ColumnGroups.ContainsKey(key))
				m_ColumnGroups.Remove(key);

			// Keeps group membership symmetric: no other column may still list the removed key.
			foreach (DictionaryEntry col in m_ColumnGroups)
			{
				StringCollection group = col.Value as StringCollection;
				if (group.Contains(key))
					group.Remove(key);
			}

			if (m_GroupColumn == key)
				this.m_GroupColumn = this.m_Cols.Count > 0 ? this.m_Cols[0] : string.Empty;

			if (m_Updating == 0)
			{
				m_GridControl.ResetVolatileData();
				m_GridControl.Refresh();
			}

			return (true);
		}

		/// <summary>
		/// Joins add_col and its whole group into base_col's group, so that afterwards each member
		/// lists all the others. Both keys must be registered columns, because their groups are
		/// dereferenced without a null check.
		/// </summary>
		public void ColumnGroup(string base_col, string add_col)
		{
			// Returns early if the two columns are already grouped together.
			if ((m_ColumnGroups[base_col] as StringCollection).Contains(add_col))
				return;

			BeginUpdate();

			// Example: A:{B}, B:{A}, C:{} and ColumnGroup(A, C) give merged {B, A, C}, which
			// leaves A:{B,C}, B:{A,C}, C:{A,B}.
			StringCollection merged = new StringCollection();
			StringCollection items = m_ColumnGroups[base_col] as StringCollection;
			StringCollection items2 = m_ColumnGroups[add_col] as StringCollection;

			foreach (string item in items)
				if (!merged.Contains(item))
					merged.Add(item);

			foreach (string item in items2)
				if (!merged.Contains(item))
					merged.Add(item);

			if (!merged.Contains(base_col))
				merged.Add(base_col);

			if (!merged.Contains(add_col))
				merged.Add(add_col);

			// A copy is iterated because each member's own collection is cleared and refilled
			// inside the loop.
			string[] cols = new string[merged.Count];
			merged.CopyTo(cols, 0);

			foreach (string col in cols)
			{
				StringCollection group = m_ColumnGroups[col] as StringCollection;
				group.Clear();
				group.AddRange(cols);
				// Removes the column itself, so no group ever lists its own key.
				group.Remove(col);
			}

			EndUpdate();
		}

		/// <summary>
		/// Takes remove_col out of base_col's group: every member forgets it and its own group is
		/// emptied, while the remaining members stay grouped with each other.
		/// </summary>
		public void ColumnUngroup(string base_col, string remove_col)
		{
			if (!(m_ColumnGroups[base_col] as StringCollection).Contains(remove_col))
				return;

			BeginUpdate();

			// remove_col's group lists all its partners, so visiting those is enough to drop it
			// everywhere.
			StringCollection removing = m_ColumnGroups[remove_col] as StringCollection;

			foreach (string item in removing)
			{
				StringCollection items = m_ColumnGroups[item] as StringCollection;
				items.Remove(remove_col);
			}

			StringCollection col = m_ColumnGroups[remove_col] as StringCollection;
			col.Clear();

			EndUpdate();
		}

		/// <summary>
		/// Only the outermost call starts the grid's batch; nested calls just raise the counter.
		/// </summary>
		public void BeginUpdate()
		{
			if (m_Updating == 0)
				m_GridControl.BeginUpdate();

			m_Updating++;
		}

		/// <summary>
		/// Calls must pair with BeginUpdate. At depth zero it rebuilds the view in a fixed order:
		/// sort, merge covered ranges, then selection.
		/// </summary>
		public void EndUpdate()
		{
			m_Updating--;

			if (m_Updating == 0)
			{
				m_GridControl.ResetVolatileData();

				// Sort relies on the row hidden flags from the previous layout, and MergeCells
				// reads the hidden flags Sort has just written, so this order is required.
				Sort();
				MergeCells();

				// Closes the batch opened by the outermost BeginUpdate and opens a second one
				// around the selection update and refresh, so the grid's begin/end calls stay
				// balanced.
				m_GridControl.EndUpdate();
				m_GridControl.BeginUpdate();
				UpdateSelections();

				m_GridControl.Refresh();

				m_GridControl.EndUpdate();

			}
		}

		/// <summary>
		/// Counts every added node, including the ones the filter hides.
		/// </summary>
		public int RowCount
		{
			get
			{
				return (m_Rows.Count);
			}
		}

		public GroupingListNode[] Rows
		{
			get
			{
				// Returns a new array; changing it does not affect the list.
				return (m_Rows.ToArray(typeof(GroupingListNode)) as GroupingListNode[]);
			}
		}

		public int VisibleRowCount
		{
			get
			{
				return (m_VisibleRows.Count);
			}
		}

		public GroupingListNode[] VisibleRows
		{
			get
			{
				return (m_VisibleRows.ToArray(typeof(GroupingListNode)) as GroupingListNode[]);
			}
		}

		/// <summary>
		/// Setting an unknown or empty key switches to row mode. Nothing is repainted until the
		/// selection is next applied.
		/// </summary>
		public string SelectedColumn
		{
			get
			{
				return (m_SelectedColumn);
			}
			set
			{
				if (value != string.Empty && m_Cols.Contains(value))
					m_SelectedColumn = value;
				else
					m_SelectedColumn = string.Empty;
			}
		}

		/// <summary>
		/// The getter copies the list. The setter replaces the selection, scrolls to it, repaints
		/// and raises SelectedNodesEvent.
		/// </summary>
		public GroupingListNode[] SelectedNodes
		{
			get
			{
				return (m_SelectedNodes.ToArray(typeof(GroupingListNode)) as GroupingListNode[]);
			}
			set
			{
				m_SelectedNodes.Clear();

				// Stays 1 when value is null or empty, so the view scrolls to the top with nothing
				// selected.
				int row = 1;

				if (value != null && value.Length > 0)
				{
					// A single null entry selects the trailing row, the grid's last row, or -1
					// when the grid has none.
					if (value.Length == 1 && value[0] == null)
					{
						m_SelectedNodes.Add(null);
						row = m_GridControl.RowCount > 0 ? m_GridControl.RowCount : -1;
						m_ActiveRow = row;
						m_StartRow = row;
					}
					else
					{
						foreach (GroupingListNode node in value)
						{
							// A null or filtered-out node anywhere in the array discards the whole
							// selection in favour of the trailing row.
							if (node == null || !m_VisibleRows.Contains(node))
							{
								m_SelectedNodes.Clear();
								m_SelectedNodes.Add(null);
								row = m_GridControl.RowCount > 0 ? m_GridControl.RowCount : -1;
								m_ActiveRow = row;
								m_StartRow = row;
								break;
							}

							// The first node given fixes both the active and the anchor row.
							if (m_SelectedNodes.Count == 0)
							{
								row = m_VisibleRows.IndexOf(node) + 1;
								m_ActiveRow = row;
								m_StartRow = row;
							}

							m_SelectedNodes.Add(node);
						}
					}
				}

				UpdateSelections();
				m_GridControl.ScrollCellInView(GridRangeInfo.Row(row));
				m_GridControl.Refresh();
				RaiseSelectedNodes();
			}
		}

		/// <summary>
		/// Appends a node to both lists and makes this list its owner. Null or already-present
		/// nodes are ignored; EndUpdate re-sorts and re-merges.
		/// </summary>
		public void Add(GroupingListNode node)
		{
			if (node == null || m_Rows.Contains(node))
				return;

			BeginUpdate();

			if (!m_Rows.Contains(node))
				m_Rows.Add(node);

			if (!m_VisibleRows.Contains(node))
				m_VisibleRows.Add(node);

			node.m_GroupingList = this;

			EndUpdate();
		}

		/// <summary>
		/// Removes a node from both lists. The selection is left as it is, and EndUpdate rebuilds
		/// the view.
		/// </summary>
		public void Remove(GroupingListNode node)
		{
			if (node == null)
				return;

			BeginUpdate();

			if (m_Rows.Contains(node))
				m_Rows.Remove(node);

			if (m_VisibleRows.Contains(node))
				m_VisibleRows.Remove(node);

			EndUpdate();
		}

		/// <summary>
		/// Empties all rows, the selection and the merged ranges, and returns to row mode with no
		/// active row.
		/// </summary>
		public void Clear()
		{
			BeginUpdate();

			m_Rows.Clear();
			m_VisibleRows.Clear();
			m_SelectedNodes.Clear();
			m_SelectedColumn = string.Empty;

			m_GridControl.CoveredRanges.Clear();
			m_GridControl.Selections.Clear();

			m_GridControl.ResetVolatileData();
			m_GridControl.Refresh();

			m_ActiveRow = -1;
			m_StartRow = -1;

			EndUpdate();
		}

		/// <summary>
		/// Rebuilds sort, merge and selection immediately. It is a no-op inside a batch, and with
		/// no columns it only repaints.
		/// </summary>
		public void Refresh()
		{
			if (m_Updating != 0)
				return;
			m_GridControl.BeginUpdate();

			m_GridControl.ResetVolatileData();

			if (m_Cols.Count > 0)
			{
				Sort();
				MergeCells();
				UpdateSelections();
			}

			m_GridControl.Refresh();
			m_GridControl.EndUpdate();
		}


		/// <summary>
		/// Refuses every copy, cut and paste by marking the request handled with a false result.
		/// </summary>
		private void On_ClipboardAction(object sender, GridCutPasteEventArgs e)
		{
			e.Handled = true;
			e.Result = false;
		}

		/// <summary>
		/// Supplies every cell's style on demand: the corner, row headers, column headers with the
		/// sort image, and data text taken from each node's visualizer.
		/// </summary>
		private void On_QueryCellInfo(object sender, GridQueryCellInfoEventArgs e)
		{
			e.Handled = true;
			e.Style.AutoSize = false;
			e.Style.WrapText = false;
			e.Style.HorizontalAlignment = GridHorizontalAlignment.Left;
			e.Style.VerticalAlignment = GridVerticalAlignment.Middle;

			if (m_VisibleRows == null)
				return;

			if (e.RowIndex == 0 && e.ColIndex == 0)
			{
				e.Style.CellType = "HeaderCell";
				e.Style.ImageIndex = -1;
				return;
			}

			// Row headers carry the node in Tag; the trailing row's index exceeds the list, so its
			// Tag is null.
			if (e.ColIndex == 0)
			{
				GroupingListNode node = (e.RowIndex <= m_VisibleRows.Count) ? m_VisibleRows[e.RowIndex - 1] as GroupingListNode : null;

				e.Style.CellType = "RowHeaderCell";
				e.Style.Tag = node;
				return;
			}

			// Header cells for data columns 2 to Count + 1; the caption goes through GetHeader, so
			// a CreateColumnHeader subscriber can rename it.
			if (e.RowIndex == 0 && e.ColIndex > 1 && m_Cols.Count > 0 && e.ColIndex - 1 <= m_Cols.Count)
			{
				string head = m_Cols[e.ColIndex - 2];
				GetHeader(head, out head);

				e.Style.CellValue = head;
				e.Style.CellType = "HeaderCell";
				e.Style.Tag = this;

				// Only the sort column shows an image, and its index is the current sort direction
				// constant.
				if (e.ColIndex == m_ClickedColumn)
				{
					e.Style.ImageIndex = m_SortDirection;
				}
				else
				{
					e.Style.ImageIndex = -1;
				}
				return;
			}

			if (e.RowIndex > 0)
			{
				e.Style.CellType = "GridCell";

				GroupingListNode node = (e.RowIndex <= m_VisibleRows.Count) ? m_VisibleRows[e.RowIndex - 1] as GroupingListNode : null;
				IGroupingListVisualizer visualizer = GetVisualizer(node);

				// Column 1 and the trailing row, which has no visualizer, show an empty string.
				string cell = (e.ColIndex > 1 && visualizer != null) ? visualizer.GetCellValue(m_Cols[e.ColIndex - 2]) : string.Empty;

				e.Style.CellValue = cell;
				e.Style.CellTipText = cell;
				e.Style.Tag = node;
			}
		}

		/// <summary>
		/// One row per visible node plus the trailing row that represents a null node.
		/// </summary>
		private void On_QueryRowCount(object sender, GridRowColCountEventArgs e)
		{
			e.Count = m_VisibleRows.Count + 1;
			e.Handled = true;
		}

		/// <summary>
		/// Colours data cells while something is dragged over the grid, and otherwise shades the
		/// active row. Header rows, columns 0 and 1, and printing are left alone.
		/// </summary>
		private void On_PrepareViewStyleInfo(object sender, GridPrepareViewStyleInfoEventArgs e)
		{
			if (e.RowIndex <= 0 || e.ColIndex <= 1 || m_GridControl.PrintingMode)
				return;

			if (m_DragOverRow > -1)
			{
				GridRangeInfo range;

				// When the hovered cell is merged, the whole merged block is highlighted. A hover
				// over the row header (column 0) tests each row in column 0, so entire rows of the
				// block light up.
				if (m_GridControl.CoveredRanges.Find(m_DragOverRow, m_DragOverCol, out range))
				{
					if (range.Contains(GridRangeInfo.Cell(e.RowIndex, m_DragOverCol == 0 ? 0 : e.ColIndex)))
					{
						PrepareDragOverCell(ref e);
						return;
					}
					else if (m_DragOverCol == 0)
					{
						PrepareNonDragOverCell(ref e);
						return;
					}
					else
					{
						// Hovering a merged cell in one column: other columns are checked through
						// PrepareCoveredCellStyle, so grouped columns light up where they are
						// merged too.
						PrepareCoveredCellStyle(ref e);
						return;
					}
				}
				else if (e.RowIndex == m_DragOverRow)
				{
					// An unmerged hover row is highlighted entirely when hovering the row header,
					// otherwise only in the hovered column and, through PrepareNormalCellStyle, in
					// the columns grouped with it.
					if (m_DragOverCol == 0 || e.ColIndex == m_DragOverCol)
					{
						PrepareDragOverCell(ref e);
						return;
					}
					else
					{
						PrepareNormalCellStyle(ref e);
						return;
					}
				}

				PrepareNonDragOverCell(ref e);
				return;
			}

			PrepareNonDragOverCell(ref e);
		}

		/// <summary>
		/// Highlights the cell if its column is grouped with the hovered column; otherwise it falls
		/// back to the normal active-row shading.
		/// </summary>
		private void PrepareNormalCellStyle(ref GridPrepareViewStyleInfoEventArgs e)
		{
			StringCollection items = m_ColumnGroups[m_Cols[m_DragOverCol - 2]] as StringCollection;
			bool extended = false;

			foreach (string item in items)
			{
				if (m_Cols.IndexOf(item) + 2 == e.ColIndex)
				{
					extended = true;
					break;
				}
			}

			if (extended)
				PrepareDragOverCell(ref e);
			else
				PrepareNonDragOverCell(ref e);
		}

		/// <summary>
		/// Highlights a cell of a column grouped with the hovered column if that column has a
		/// merged block at the hovered row that contains this cell.
		/// </summary>
		private void PrepareCoveredCellStyle(ref GridPrepareViewStyleInfoEventArgs e)
		{
			StringCollection items = m_ColumnGroups[m_Cols[m_DragOverCol - 2]] as StringCollection;
			bool extended = false;
			foreach (string item in items)
			{
				int col = m_Cols.IndexOf(item) + 2;
				GridRangeInfo range = m_GridControl.CoveredRanges.FindRange(m_DragOverRow, col);

				if (e.ColIndex == col && range.Contains(GridRangeInfo.Cell(e.RowIndex, e.ColIndex)))
				{
					extended = true;
					break;
				}
			}

			if (extended)
				PrepareDragOverCell(ref e);
			else
				PrepareNonDragOverCell(ref e);
		}

		private void PrepareDragOverCell(ref GridPrepareViewStyleInfoEventArgs e)
		{
			e.Style.BackColor = SystemColors.Highlight;
			e.Style.TextColor = SystemColors.HighlightText;
		}

		/// <summary>
		/// Gives the active row, or its whole merged block, the Control colours. In row mode every
		/// column is shaded; in column mode only the selected column and the columns grouped with
		/// it.
		/// </summary>
		private void PrepareNonDragOverCell(ref GridPrepareViewStyleInfoEventArgs e)
		{
			GridRangeInfo range;

			if (m_SelectedColumn == string.Empty)
			{
				// Column 0 is used because in row mode a block is defined by the row header's
				// merged range.
				range = m_GridControl.CoveredRanges.FindRange(e.RowIndex, 0);
				if ((m_ActiveRow != -1 && range.Contains(GridRangeInfo.Cell(m_ActiveRow, 0))) || e.RowIndex == m_ActiveRow)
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
			else
			{
				StringCollection items = m_ColumnGroups[m_SelectedColumn] as StringCollection;
				range = m_GridControl.CoveredRanges.FindRange(e.RowIndex, e.ColIndex);

				if ((m_ActiveRow != -1 && range.Contains(GridRangeInfo.Cell(m_ActiveRow, e.ColIndex))) || e.RowIndex == m_ActiveRow)
				{
					if (m_Cols[e.ColIndex - 2] == m_SelectedColumn || items.Contains(m_Cols[e.ColIndex - 2]))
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
				else
				{
					e.Style.BackColor = SystemColors.Window;
					e.Style.TextColor = SystemColors.WindowText;
				}
			}
		}

		/// <summary>
		/// Grid columns 1 to Count + 1: the hidden column 1 followed by one column per key.
		/// </summary>
		private void On_QueryColCount(object sender, GridRowColCountEventArgs e)
		{
			e.Count = m_Cols.Count + 1;
			e.Handled = true;
		}

		private void On_QueryColWidth(object sender, GridRowColSizeEventArgs e)
		{
			// Only the row header gets a fixed 40-pixel width; other widths are left to the grid.
			if (e.Index == 0)
			{
                e.Handled = true;
				e.Size = 40;
			}
		}

		/// <summary>
		/// The current cell is always pinned to the hidden column 1, whatever cell the user
		/// targets.
		/// </summary>
		private void On_CurrentCellActivating(object sender, GridCurrentCellActivatingEventArgs e)
		{
			e.ColIndex = 1;
			e.Options = GridSetCurrentCellOptions.Redraw | GridSetCurrentCellOptions.ScrollInView;
		}

		private void On_CurrentCellMoving(object sender, GridCurrentCellMovingEventArgs e)
		{
			e.ColIndex = 1;
			e.Options = GridSetCurrentCellOptions.Redraw | GridSetCurrentCellOptions.ScrollInView;
		}

		/// <summary>
		/// During a left-button column resize, each new width is the widest measured cell text in
		/// that column, but at least MinResizeColSize, plus 5 pixels.
		/// </summary>
		private void On_ColWidthsChanging(object sender, GridRowColSizeChangingEventArgs e)
		{
			if (Control.MouseButtons != MouseButtons.Left || e.Values == null || e.Values.Length != e.From - e.To + 1)
				return;

			int i = 0;
			int size = 0;
			string cell = string.Empty;
			Font font = m_GridControl.Font;

			// Normalises the range so it can be given in either order; for example From = 4 and To
			// = 3 give from 3 and to 4.
			int from = (e.From <= e.To) ? e.From : e.To;
			int to   = (e.To >= e.From) ? e.To : e.From;

			Graphics g = m_GridControl.CreateGraphics();

			for (int idx = from; idx <= to; idx++)
			{
				int max = m_GridControl.MinResizeColSize;
				// The loop stops before RowCount, so the trailing empty row is not measured.
				for (int row = 1; row < m_GridControl.RowCount; row++)
				{
					cell = m_GridControl[row, idx].CellValue.ToString();
					size = (int)Math.Round(g.MeasureString(cell, font).Width, 0);

					if (size > max)
						max = size;
				}

				// Example: the widest text measures 143.6 pixels, which rounds to 144, so the
				// width is 149; a column of short text gets 100 + 5 = 105.
				e.Values[i++] = max + 5;
			}

			g.Dispose();

			return;
		}


		/// <summary>
		/// Raises SelectedNodesEvent only when update is true; the key handler passes whether Up or
		/// Down changed the selection.
		/// </summary>
		private void RaiseSelectedNodes(bool update)
		{
			if (update)
				RaiseSelectedNodes();
		}

		/// <summary>
		/// Sends a copy of the selection as an array. A selection of the trailing row arrives as a
		/// one-element array holding null.
		/// </summary>
		private void RaiseSelectedNodes()
		{
			if (this.SelectedNodesEvent != null)
				this.SelectedNodesEvent(this, (GroupingListNode[])m_SelectedNodes.ToArray(typeof(GroupingListNode)));
		}

		/// <summary>
		/// Resolves the visualizer for a node. It uses the node's cached one first, then asks the
		/// CreateVisualizer subscriber, and falls back to a StandardGroupVisualizer built from
		/// node.Tag.
		/// </summary>
		internal IGroupingListVisualizer GetVisualizer(GroupingListNode node)
		{
			if (node == null)
				return (null);

			IGroupingListVisualizer visualizer = node.Visualizer;

			if (visualizer == null && this.CreateVisualizer != null)
				visualizer = this.CreateVisualizer(node);

			if (visualizer == null)
				visualizer = new StandardGroupVisualizer(node, node.Tag);

			// The visualizer is cached on the node and is given the current form every time.
			if (visualizer != null)
			{
				node.Visualizer = visualizer;
				visualizer.Form = m_Form;
			}

			return (visualizer);
		}

		/// <summary>
		/// Returns the form of the first selected node's visualizer as a context-menu provider. An
		/// empty selection or the trailing row gives null, and nodes[0] must already have a
		/// visualizer.
		/// </summary>
		internal ISupportGLContextMenu GetContextMenu(GroupingListNode[] nodes)
		{
			if (nodes == null || nodes.Length == 0)
				return (null);

			if (nodes.Length == 1 && nodes[0] == null)
				return (null);

			return (nodes[0].Visualizer.Form as ISupportGLContextMenu);
		}

		/// <summary>
		/// Lets a CreateColumnHeader subscriber turn a column key into a caption; without one the
		/// key itself is shown.
		/// </summary>
		internal void GetHeader(string colkey, out string header)
		{
			header = (this.CreateColumnHeader != null) ? this.CreateColumnHeader(colkey) : colkey;
		}

		/// <summary>
		/// Text of a node in a grid column, where col is a grid index and m_Cols[col - 2] is read;
		/// a null node gives an empty string.
		/// </summary>
		private string GetText(GroupingListNode node, int col)
		{
			return ((node == null || col < 1) ? string.Empty : GetVisualizer(node).GetCellValue(m_Cols[col - 2]));
		}

		/// <summary>
		/// Orders nodes for m_VisibleRows.Sort. It compares the sort column first, then the columns
		/// before it from left to right, then the columns after it, and negates the result when
		/// sorting descending.
		/// </summary>
		public int Compare(object x, object y)
		{
			GroupingListNode node1 = x as GroupingListNode;
			GroupingListNode node2 = y as GroupingListNode;
			if (node1 == null || node2 == null)
				return (0);

			int result = GetText(node1, m_ClickedColumn).CompareTo(GetText(node2, m_ClickedColumn));

			// Example with columns 2, 3 and 4 and column 3 clicked: compare 3, then 2 on a tie,
			// then 4.
			for (int col = 2; result == 0 && m_ClickedColumn > col; col++)
				result = GetText(node1, col).CompareTo(GetText(node2, col));
			for (int col = m_ClickedColumn + 1; result == 0 && col < m_Cols.Count + 2; col++)
				result = GetText(node1, col).CompareTo(GetText(node2, col));

			// A null node compares equal to anything, because the method returns 0 before this
			// point.
			return ((m_SortDirection != SortAscending) ? 0 - result : result);
		}

		/// <summary>
		/// Clicking the current sort column again toggles the direction; clicking another column
		/// sorts it ascending.
		/// </summary>
		internal int ClickedHeader
		{
			set
			{
				if (value == m_ClickedColumn)
				{
					m_SortDirection = (m_SortDirection == SortAscending) ? SortDescending : SortAscending;
				}
				else
				{
					m_ClickedColumn = value;
					m_SortDirection = SortAscending;
				}
			}
		}

		/// <summary>
		/// Re-sorts the visible rows while keeping collapsed groups collapsed, re-hides the
		/// followers inside groups, and moves the active and anchor rows to wherever their nodes
		/// ended up.
		/// </summary>
		private void Sort()
		{
			ArrayList nodes_to_show = new ArrayList();

			// The active and anchor nodes are captured before sorting so their row numbers can be
			// recomputed at the end.
			GroupingListNode active = (m_ActiveRow > 0 && m_VisibleRows.Count > 0 && m_ActiveRow <= m_VisibleRows.Count) ? m_VisibleRows[m_ActiveRow - 1] as GroupingListNode : null;
			GroupingListNode start = (m_StartRow > 0 && m_VisibleRows.Count > 0 && m_StartRow < m_VisibleRows.Count) ? m_VisibleRows[m_StartRow - 1] as GroupingListNode : null;

			//gather all nodes which are shown un-filtered
			for (int row = 1; row < m_GridControl.RowCount; row++)
			{
				// A visible row followed by hidden rows is a collapsed block. The do-while
				// collects its head node and each hidden follower; row - 2 is the node at the row
				// just left.
				if (m_GridControl.Rows.Hidden[row + 1])
				{
					do
					{
						row++;
						nodes_to_show.Add(m_VisibleRows[row - 2]);
					}
                    while (m_GridControl.Rows.Hidden[row]);
				}
			}

			//sort all nodes
			m_VisibleRows.Sort(this);

			//show all nodes
			m_GridControl.SetRowHidden(1, m_GridControl.RowCount, false);

			//hide all nodes that are in a group which is incomplete
			Hashtable groups = new Hashtable();

			// Collected nodes are bucketed by their group value, each bucket holding a 0/1 flag
			// per new, zero-based position.
			foreach (GroupingListNode node in nodes_to_show)
			{
				IGroupingListVisualizer visualizer = GetVisualizer(node);

				string group = visualizer.GetCellValue(m_GroupColumn);
				if (!groups.ContainsKey(group))
				{
					int[] group_nodes = new int[m_GridControl.RowCount];
					Array.Clear(group_nodes, 0, m_GridControl.RowCount);
					groups.Add(group, group_nodes);
				}

				((int[])groups[group])[m_VisibleRows.IndexOf(node)] = 1;
			}

			// In each run of consecutive flags the first position stays visible and the rest are
			// hidden. Flags at 3, 4 and 5 hide grid rows 5 and 6, because ++i is evaluated before
			// the second argument is read.
			foreach (int[] nodes in groups.Values)
			{
				for (int i = 0; i < nodes.Length; )
				{
					if (nodes[i++] == 1)
					{
						while (nodes[i] == 1)
							m_GridControl.SetRowHidden(++i, i, true);
					}
				}
			}

			//hide all rows which are groupped
			string first_col = string.Empty;
			// hidden records whether the row after the current block's head is hidden, that is,
			// whether the block is collapsed.
			bool hidden = false;

			GroupingListNode previous_node = null;

			for (int row = 1; row < m_GridControl.RowCount; row++)
			{
				if (first_col == string.Empty)
					hidden = false;

				GroupingListNode current_node = m_VisibleRows[row - 1] as GroupingListNode;

				IGroupingListVisualizer visualizer = GetVisualizer(current_node);
				string col = visualizer.GetCellValue(m_GroupColumn);

				// A row after an incomplete node always starts a new block, so incomplete nodes
				// never absorb the rows below them.
				if (previous_node != null && (previous_node.GetEffect(string.Empty) & GroupingListEffect.Incomplete) == GroupingListEffect.Incomplete)
				{
					//own logic, but same as ELSE, because current_node should be shown
					first_col = col;
					hidden = m_GridControl.Rows.Hidden[row + 1];
				}
				else if (col == first_col && (current_node.GetEffect(string.Empty) & GroupingListEffect.Incomplete) != GroupingListEffect.Incomplete)
				{
					// A later row with the same group value that is not incomplete copies the
					// head's collapsed or expanded state.
					m_GridControl.SetRowHidden(row, row, hidden);
				}
				else
				{
					first_col = col;
					hidden = m_GridControl.Rows.Hidden[row + 1];
				}

				previous_node = current_node;
			}

			// Positions on the trailing row are kept; others follow their node, or become -1 if it
			// is gone.
			if (m_ActiveRow != m_VisibleRows.Count + 1)
				m_ActiveRow = (active != null && m_VisibleRows.Count > 0) ? m_VisibleRows.IndexOf(active) + 1 : -1;
			if (m_StartRow != m_VisibleRows.Count + 1)
				m_StartRow = (start != null && m_VisibleRows.Count > 0) ? m_VisibleRows.IndexOf(start) + 1 : -1;
		}

		private delegate void ClearGrid();
		private delegate void UpdateList();
		private delegate void Reset();
		private delegate void CoverRange(GridRangeInfo gri);

		/// <summary>
		/// Rebuilds the grid's covered (merged) ranges from runs of equal group values in the
		/// visible rows. It does nothing while a batch is open, and calls that touch the grid are
		/// marshalled with Invoke when made off the grid's thread.
		/// </summary>
		public void MergeCells()
		{
			if (m_Updating != 0)
				return;

			if (m_GridControl.InvokeRequired)
			{
				m_GridControl.Invoke(new ClearGrid(m_GridControl.CoveredRanges.Ranges.Clear));
				m_GridControl.Invoke(new UpdateList(m_GridControl.CoveredRanges.UpdateList));
			}
			else
			{
				m_GridControl.CoveredRanges.Ranges.Clear();
				m_GridControl.CoveredRanges.UpdateList();
			}

			// Without a group column the ranges stay cleared and nothing is merged.
			if (m_GroupColumn == string.Empty)
				return;

			// first and previous are 1-based grid rows: first is the start of the current run,
			// previous the row just processed.
			int first = -1;
			int previous = -1;
			string first_col = string.Empty;
			string current_col;

			ArrayList merged = new ArrayList();

			for (int row = 0; row < m_VisibleRows.Count; row++)
			{
				GroupingListNode node = m_VisibleRows[row] as GroupingListNode;

				IGroupingListVisualizer visualizer = GetVisualizer(node);

				current_col  = visualizer.GetCellValue(m_GroupColumn);

				if (first == -1)
				{
					// An incomplete first node gets an empty key, so nothing below can join it.
					first_col = (node.GetEffect(string.Empty) & GroupingListEffect.Incomplete) == GroupingListEffect.Incomplete ? string.Empty : current_col;
					first = 1;
					previous = 1;
				}
				else if ((node.GetEffect(string.Empty) & GroupingListEffect.Incomplete) == GroupingListEffect.Incomplete)
				{
					//Row is displayed as a Child of prev nodes, thats why it does not realy belong to current group
					if (first != previous)
						merged.Add(new int[2] {first, previous});
					previous++;
					first = previous;
					first_col = string.Empty;
				}
				else if (m_GridControl.Rows.Hidden[row + 2])
				{
					// A row whose next grid row is hidden heads a collapsed block; it closes the
					// run and gets an empty key, so it stays unmerged.
					if (first != previous)
						merged.Add(new int[2] {first, previous});
					previous++;
					first = previous;
					first_col = string.Empty;
				}
				else if (current_col != first_col || current_col == string.Empty)
				{
					// An empty group value never merges, even with another empty value.
					if (first != previous)
						merged.Add(new int[2] {first, previous});
					previous++;
					first = previous;
					first_col = current_col;
				}
				else
				{
					previous++;
				}
			}

			// Example: values A, A, B, B, B with nothing hidden or incomplete give the runs [1,2]
			// and [3,5]; single-row runs are never covered.
			if (first != -1 && first != previous)
				merged.Add(new int[] {first, previous});

			ArrayList extanded = new ArrayList();
			// Each run is covered in the group column and in every column grouped with it, plus
			// column 0 so the row header spans the run as well.
			extanded.Add(m_Cols.IndexOf(m_GroupColumn) + 2);

			if (m_ColumnGroups.ContainsKey(m_GroupColumn))
			{
				StringCollection items = m_ColumnGroups[m_GroupColumn] as StringCollection;

				foreach (string item in items)
				{
					extanded.Add(m_Cols.IndexOf(item) + 2);
				}
			}

			ArrayList ranges = new ArrayList();

			foreach (int[] merg in merged)
			{
				//item column
				ranges.Add(GridRangeInfo.Cells(merg[0], 0, merg[1], 0));

				//group columns
                foreach (int extant in extanded)
				{
					ranges.Add(GridRangeInfo.Cells(merg[0], extant, merg[1], extant));
				}
			}

			if (m_GridControl.InvokeRequired)
			{
				m_GridControl.Invoke(new Reset(m_GridControl.ResetVolatileData));

                foreach (GridRangeInfo range in ranges)
				{
					m_GridControl.Invoke(new CoverRange(m_GridControl.CoveredRanges.Add), new object[1] {range});
				}
			}
			else
			{
				m_GridControl.ResetVolatileData();

				foreach (GridRangeInfo range in ranges)
				{
					m_GridControl.CoveredRanges.Add(range);
				}
			}
		}

		/// <summary>
		/// Rebuilds the grid's highlighted ranges from m_SelectedNodes. In column mode it selects
		/// single cells in the selected column and its grouped columns; in row mode it selects
		/// whole data rows widened to their merged block.
		/// </summary>
		private void UpdateSelections()
		{
			m_GridControl.Selections.Clear();

			if (m_SelectedColumn != string.Empty)
			{
				StringCollection items = m_ColumnGroups[m_SelectedColumn] as StringCollection;

				ArrayList cols = new ArrayList();
				cols.Add(m_Cols.IndexOf(m_SelectedColumn) + 2);

				foreach (string item in items)
				{
					cols.Add(m_Cols.IndexOf(item) + 2);
				}

				// The trailing-row selection highlights the grid's last row.
				if (m_SelectedNodes.Count == 1 && m_SelectedNodes[0] == null)
				{
					int rows = m_GridControl.RowCount;

					foreach (int col in cols)
					{
						m_GridControl.Selections.Add(GridRangeInfo.Cell(rows, col));
					}
				}
				else
				{
					foreach (GroupingListNode node in m_SelectedNodes)
					{
						int row = m_VisibleRows.IndexOf(node) + 1;

						foreach (int col in cols)
						{
							m_GridControl.Selections.Add(GridRangeInfo.Cell(row, col));
						}
					}
				}
			}
			else
			{
				int ccount = m_GridControl.ColCount;

				if (m_SelectedNodes.Count == 1 && m_SelectedNodes[0] == null)
				{
					int rows = m_GridControl.RowCount;
					m_GridControl.Selections.Add(GridRangeInfo.Cells(rows, 2, rows, ccount));
				}
				else
				{
					// In row mode the selection is first expanded to every node of each merged
					// block, which changes m_SelectedNodes itself.
					CheckNodes(ref m_SelectedNodes);

					foreach (GroupingListNode node in m_SelectedNodes)
					{
						int row = m_VisibleRows.IndexOf(node) + 1;

						GridRangeInfo range = m_GridControl.CoveredRanges.FindRange(row, 0);
						// Row ranges run from column 2 to the last column, so the row header and
						// hidden column 1 are never highlighted.
						range = range.IsEmpty ? GridRangeInfo.Cells(row, 2, row, ccount) : GridRangeInfo.Cells(range.Top, 2, range.Bottom, ccount);

						m_GridControl.Selections.Add(range);
					}
				}
			}
		}

		/// <summary>
		/// Replaces the list with the nodes of every row it touches, where a merged block in column
		/// 0 contributes all its rows. Duplicates collapse, and the new order follows Hashtable
		/// enumeration rather than row order.
		/// </summary>
		private void CheckNodes(ref ArrayList nodes)
		{
			Hashtable rows = new Hashtable();

			foreach (GroupingListNode node in nodes)
			{
				int row = m_VisibleRows.IndexOf(node) + 1;
				if (!rows.ContainsKey(row))
				{
					GridRangeInfo range = m_GridControl.CoveredRanges.FindRange(row, 0);
					if (range.IsEmpty)
					{
						if (!rows.ContainsKey(row))
							rows.Add(row, node);
					}
					else
					{
						try
						{
							// When a row of the block is already a key, Add throws; the empty
							// catch ends this block's loop and keeps what was collected.
							for (int r = range.Top; r <= range.Bottom; r++)
							{
								rows.Add(r, m_VisibleRows[r - 1] as GroupingListNode);
							}
						}
						catch
						{
						}
					}
				}
			}

			nodes.Clear();
			foreach (DictionaryEntry pair in rows)
			{
				nodes.Add(pair.Value);
			}
		}

		/// <summary>
		/// A left click selects the clicked row, or its merged range in the clicked column (column
		/// mode when a key column is hit, row mode otherwise); a click on a node that is already
		/// selected keeps the selection so several rows can be dragged. Ctrl toggles the row or
		/// range, Shift selects from the start row to the clicked row. A plain click arms the drag
		/// when QueryDrag approves it. A right click on an unselected row selects that row.
		/// </summary>
		private void On_MouseDown(object sender, MouseEventArgs e)
		{
			// Every press disarms any pending drag; only a plain left click may re-arm it below.
			m_DragDrop = false;
			m_DragThreshold = Rectangle.Empty;

			int row, col;

			bool hit = m_GridControl.PointToRowCol(new Point(e.X, e.Y), out row, out col);

			// Presses outside the data rows and the trailing row are ignored.
			if (!hit || row <= 0 || row > m_VisibleRows.Count + 1)
				return;

			object node = row > m_VisibleRows.Count ? null : m_VisibleRows[row - 1];
			string column = col > 1 ? m_Cols[col - 2] : string.Empty;
			// Clicks on column 0 or 1 look up merged ranges in column 0, which is row mode.
			int range_col = col > 1 ? col : 0;

			if (e.Button == MouseButtons.Right)
			{
				// A right click inside the current selection keeps it, so the context menu shown
				// on release applies to all of it.
				if (m_SelectedNodes.Contains(node) && column == m_SelectedColumn)
					return;

				m_SelectedNodes.Clear();
				m_SelectedColumn = column;
				m_ActiveRow = row;
				m_StartRow = row;
				UpdateSelectedNodes(row, range_col);
				UpdateSelections();
				m_GridControl.Refresh();
				return;
			}

			if (e.Button != MouseButtons.Left)
				return;

			m_GridControl.BeginUpdate();

			if (Control.ModifierKeys == Keys.Control)
			{
				// Ctrl+click starts over when it switches column mode, when the trailing row was
				// selected, or when it clicks the trailing row.
				if (column != m_SelectedColumn || m_SelectedNodes.Contains(null) || node == null)
					m_SelectedNodes.Clear();

				m_SelectedColumn = column;

				if (node != null && m_SelectedNodes.Contains(node))
				{
					GridRangeInfo range;
					// Deselecting a merged node removes its whole block in the clicked column.
					if (!m_GridControl.CoveredRanges.Find(row, range_col, out range))
					{
						m_SelectedNodes.Remove(node);
					}
					else
					{
						for (int r = range.Top; r <= range.Bottom; r++)
							m_SelectedNodes.Remove(m_VisibleRows[r - 1]);
					}
				}
				else
				{
					UpdateSelectedNodes(row, range_col);
				}

				m_ActiveRow = row;
				m_StartRow = row;
			}
			else if (Control.ModifierKeys == Keys.Shift && node != null && m_StartRow > 0 && m_StartRow <= m_VisibleRows.Count)
			{
				m_SelectedNodes.Clear();
				m_SelectedColumn = column;

				// Selects every row between the anchor and the click; UpdateSelectedNodes widens
				// any merged rows to their block. The anchor itself stays put.
				int min = m_StartRow < row ? m_StartRow : row;
				int max = m_StartRow > row ? m_StartRow : row;

				for (int r = min; r <= max; r++)
					UpdateSelectedNodes(r, range_col);

				m_ActiveRow = row;
			}
			else
			{
				// A click on a node already selected in the same column keeps the multi-selection,
				// so it can be dragged as a whole.
				if (node == null || !m_SelectedNodes.Contains(node) || column != m_SelectedColumn)
				{
					m_SelectedNodes.Clear();
					m_SelectedColumn = column;
					UpdateSelectedNodes(row, range_col);
				}

				m_ActiveRow = row;
				m_StartRow = row;

				// QueryDrag receives the selection and decides whether this press may start a
				// drag.
				if (node != null && m_DragDropAllowed && this.QueryDrag != null)
				{
					m_DragDrop = this.QueryDrag(this, m_SelectedNodes.ToArray());

					if (m_DragDrop)
					{
						Size size = SystemInformation.DragSize;
						// Example: with a 4x4 drag size, a press at (100, 50) gives the rectangle
						// (98, 48, 4, 4).
						m_DragThreshold = new Rectangle(e.X - size.Width / 2, e.Y - size.Height / 2, size.Width, size.Height);
						m_DragStartColumn = column;
					}
				}
			}

			UpdateSelections();
			m_GridControl.Refresh();
			RaiseSelectedNodes();

			m_GridControl.EndUpdate();
		}

		/// <summary>
		/// A right release raises the selection and shows a popup menu. A Shift release does
		/// nothing, and a plain left release narrows a kept multi-selection to the row or block
		/// clicked.
		/// </summary>
		private void On_MouseUp(object sender, MouseEventArgs e)
		{
			m_DragDrop = false;

			int row, col;

			bool hit = m_GridControl.PointToRowCol(new Point(e.X, e.Y), out row, out col);
			m_DragThreshold = Rectangle.Empty;

			if (!hit || row <= 0 || row > m_VisibleRows.Count + 1)
				return;

			if (e.Button == MouseButtons.Right)
			{
				RaiseSelectedNodes();

				// The first selected node's form provides the menu; the owning form is the
				// fallback.
				ISupportGLContextMenu menu = GetContextMenu((GroupingListNode[])m_SelectedNodes.ToArray(typeof(GroupingListNode)));
				if (menu == null)
					menu = m_Form as ISupportGLContextMenu;

				if (menu != null)
				{
					ParentBarItem parent = new ParentBarItem("Context-Menu");

					ArrayList items = menu.GL_ContextMenu(this);
					if (items != null && items.Count > 0)
					{
						parent.Items.AddRange(items);
						
						// The second list names the items in front of which a new menu group
						// begins.
						items = menu.GL_ContextMenuGroups(this);
						if (items != null && items.Count > 0)
						{
							foreach (BarItem item in items)
							{
								parent.BeginGroupAt(item);
							}
						}

						PopupMenu popup = new PopupMenu();
						popup.ParentBarItem = parent;
						popup.Show(m_GridControl, new Point(e.X, e.Y));
					}
				}
			}
			else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				return;
			}
			else if (e.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Control) != Keys.Control)
			{
				m_GridControl.BeginUpdate();

				// A single selection is left as it is; a larger one is what MouseDown kept for
				// dragging, so a release without a drag replaces it with the clicked row or block.
				if (m_SelectedNodes.Count != 1)
				{
					m_ActiveRow = row;

					m_SelectedColumn = col > 1 ? m_Cols[col - 2] : string.Empty;

					m_SelectedNodes.Clear();

					if (row - 1 < m_VisibleRows.Count)
					{
						GridRangeInfo range = m_GridControl.CoveredRanges.FindRange(row, col > 1 ? col : 0);
						if (range.IsEmpty)
						{
							m_SelectedNodes.Add(m_VisibleRows[row - 1]);
						}
						else
						{
							for (int r = range.Top; r <= range.Bottom; r++)
							{
								m_SelectedNodes.Add(m_VisibleRows[r - 1]);
							}
						}
					}
					else
					{
						// Releasing on the trailing row selects it as the single null entry.
						m_SelectedNodes.Clear();
						m_SelectedNodes.Add(null);
					}
				}

				m_GridControl.Invalidate();
				UpdateSelections();
				RaiseSelectedNodes();

				m_GridControl.EndUpdate();
			}
		}

		/// <summary>
		/// Adds values to per-column whitelists that FilterRows uses to bring back filtered-out
		/// nodes. Lists add up across calls; invalid or mismatched arguments clear every whitelist
		/// instead.
		/// </summary>
		public void FilterWhiteList(string[] colnames, StringCollection[] whitelists)
		{
			if (colnames == null || colnames.Length <= 0 || whitelists == null || whitelists.Length <= 0 || colnames.Length != whitelists.Length)
			{
				m_WhiteLists.Clear();
				return;
			}

			for (int idx = 0, cnt = colnames.Length; idx < cnt; idx++)
			{
				string colname = colnames[idx];
				StringCollection whitelist = whitelists[idx];

				// Entries for unknown columns or with empty lists are skipped; duplicate values
				// are stored once.
				if (colname != string.Empty && m_Cols.Contains(colname) && whitelist.Count > 0)
				{
					if (!m_WhiteLists.ContainsKey(colname))
					{
						m_WhiteLists.Add(colname, new StringCollection());
					}

					StringCollection mylist = m_WhiteLists[colname] as StringCollection;

					foreach (string item in whitelist)
					{
						if (!mylist.Contains(item))
                            mylist.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the visible rows from all rows by applying each column's condition in turn, so
		/// the conditions combine as AND. It then adds back whitelisted nodes and moves the
		/// selection to the first visible row.
		/// </summary>
		public void FilterRows(string[] colnames, FilterConditions[] conditions)
		{
			// Invalid or mismatched arguments leave the list unchanged.
			if (colnames == null || colnames.Length <= 0 || conditions == null || conditions.Length <= 0 || colnames.Length != conditions.Length)
				return;

			BeginUpdate();

			m_VisibleRows.Clear();
			// Every filter starts from the full row set, not from the previous result.
			m_VisibleRows.AddRange(m_Rows.GetRange(0, m_Rows.Count));

			ArrayList filtered = new ArrayList();

			for (int idx = 0, cnt = colnames.Length; idx < cnt; idx++)
			{
				string colname = colnames[idx];
				FilterConditions condition = conditions[idx];

				if (colname != string.Empty && m_Cols.Contains(colname) && condition != FilterConditions.None)
				{
					switch (condition)
					{
						// The Incomplete condition tests the node's own effect flag; the column
						// only has to exist.
						case FilterConditions.Incomplete:
							foreach (GroupingListNode node in m_VisibleRows)
							{
								if ((node.GetEffect(string.Empty) & GroupingListEffect.Incomplete) == GroupingListEffect.Incomplete && !filtered.Contains(node))
									filtered.Add(node);
							}
							break;
						case FilterConditions.Filled:
							foreach (GroupingListNode node in m_VisibleRows)
							{
								IGroupingListVisualizer visualizer = GetVisualizer(node);
								if (visualizer != null && visualizer.GetCellValue(colname) != String.Empty && !filtered.Contains(node))
									filtered.Add(node);
							}
							break;
						case FilterConditions.Empty:
							foreach (GroupingListNode node in m_VisibleRows)
							{
								IGroupingListVisualizer visualizer = GetVisualizer(node);
								if (visualizer != null && visualizer.GetCellValue(colname) == String.Empty && !filtered.Contains(node))
									filtered.Add(node);
							}
							break;
					}

					// Each condition narrows the result of the previous one.
					m_VisibleRows.Clear();
					m_VisibleRows.AddRange(filtered.GetRange(0, filtered.Count));
					filtered.Clear();
				}
			}

			ArrayList rec_selected = new ArrayList();

			foreach (GroupingListNode node in m_Rows)
			{
				if (!m_VisibleRows.Contains(node))
				{
					IGroupingListVisualizer visualizer = GetVisualizer(node);
					if (visualizer != null)
					{
						// A filtered-out node returns if its value in any whitelisted column is
						// listed; it is appended after the filtered rows, and EndUpdate re-sorts
						// everything.
						foreach (DictionaryEntry entry in m_WhiteLists)
						{
							string colname = entry.Key as string;
							StringCollection cells = entry.Value as StringCollection;

							string cell = visualizer.GetCellValue(colname);

							if (cells.Contains(cell) && !m_VisibleRows.Contains(node))
							{
								m_VisibleRows.Add(node);
								if (m_SelectedNodes.Contains(node))
								{
									if (!rec_selected.Contains(node))
										rec_selected.Add(node);
								}
							}
						}
					}

					continue;
				}

				if (!m_SelectedNodes.Contains(node))
					continue;

				if (!rec_selected.Contains(node))
					rec_selected.Add(node);
			}

			// EndUpdate runs Sort, MergeCells and UpdateSelections before the selection below is
			// reset.
			EndUpdate();

			m_SelectedNodes.Clear();
			// With nothing visible, the selection falls to the trailing row, the null entry.
			m_SelectedNodes.Add(m_VisibleRows.Count > 0 ? m_VisibleRows[0] : null);
			m_ActiveRow = 1;
			m_StartRow = 1;

			if (m_Updating == 0)
			{
				UpdateSelections();
				m_GridControl.Refresh();
			}

			RaiseSelectedNodes();
		}

		/// <summary>
		/// Handles navigation keys; modifier keys pressed alone are ignored, and the Apps key opens
		/// the context menu at the anchor row.
		/// </summary>
		private void On_KeyDown(object sender, KeyEventArgs e)
		{
			if (e == null || e.KeyCode == Keys.Control || e.KeyCode == Keys.Shift || e.KeyCode == Keys.Alt || e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey)
				return;
			else if ((e.KeyCode == Keys.Apps) && (SelectedNodes != null && SelectedNodes.Length > 0) && (m_StartRow > 0))
			{
				// The menu is placed in the selected column, or at the row header in row mode.
				int col = (m_SelectedColumn == string.Empty) ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;
				Rectangle rect = m_GridControl.RangeInfoToRectangle(GridRangeInfo.Cell(m_StartRow, col));
				int x = rect.Left + 10;
				int y = rect.Bottom - 3;
				// A synthetic right-button mouse-up a little inside the cell reuses the
				// context-menu path of On_MouseUp.
				On_MouseUp(m_GridControl, new MouseEventArgs(MouseButtons.Right, 1, x, y, 0));
				return;
            }

			bool scroll = true;
			m_GridControl.BeginUpdate(BeginUpdateOptions.Invalidate);

			switch (e.KeyCode)
			{
				case (Keys.Home):
					Key_Home();
					RaiseSelectedNodes();
					break;
				case (Keys.End):
					Key_End();
					RaiseSelectedNodes();
					break;
				case (Keys.Up):
					// Up and Down return false after a Ctrl move, which leaves the selection
					// unchanged, so no event is raised for it.
					scroll = Key_Up();
					RaiseSelectedNodes(scroll);
					break;
				case (Keys.Down):
					scroll = Key_Down();
					RaiseSelectedNodes(scroll);
					break;
				case (Keys.Space):
					Key_Space();
					RaiseSelectedNodes();
					break;
				case (Keys.Left):
					Key_Left();
					RaiseSelectedNodes();
					break;
				case (Keys.Right):
					Key_Right();
					RaiseSelectedNodes();
					break;
				case (Keys.PageDown):
					Key_PageDown();
					RaiseSelectedNodes();
					break;
				case (Keys.PageUp):
					Key_PageUp();
					RaiseSelectedNodes();
					break;
			}

			m_GridControl.EndUpdate();
		}

		/// <summary>
		/// Home moves to row 1. Ctrl adds that row to the selection, Shift selects rows 1 to the
		/// active row, and a plain press selects only the first row or its block.
		/// </summary>
		private void Key_Home()
		{
			if (m_VisibleRows.Count <= 0)
				return;

			if (Control.ModifierKeys == Keys.Control)
			{
				if (m_SelectedNodes.Contains(null))
					m_SelectedNodes.Clear();

				m_ActiveRow = 1;
				object node = m_ActiveRow > m_VisibleRows.Count ? null : m_VisibleRows[0];

				if (!m_SelectedNodes.Contains(node))
					m_SelectedNodes.Add(node);
			}
			else if (Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control))
			{
				// If the trailing row was selected, the Shift range restarts at just the first
				// row.
				if (m_SelectedNodes.Contains(null) || 1 > m_VisibleRows.Count)
				{
					m_SelectedNodes.Clear();
					m_SelectedNodes.Add(1 > m_VisibleRows.Count ? null : m_VisibleRows[0]);
				}
				else
				{
					int min = 1;
					int max = m_ActiveRow > 1 ? m_ActiveRow : 1;

					for (int row = min; row <= max; row++)
					{
						object node = m_VisibleRows[row - 1];

						if (!m_SelectedNodes.Contains(node))
							m_SelectedNodes.Add(node);
					}
				}

				m_ActiveRow = 1;
			}
			else
			{
				m_ActiveRow = 1;

				m_SelectedNodes.Clear();

				int col = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

				UpdateSelectedNodes(m_ActiveRow, col);
			}

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();
		}

		/// <summary>
		/// End: Ctrl adds the last visible row, Shift adds rows from the active row to the last,
		/// and a plain press moves to the trailing row and selects it as null.
		/// </summary>
		private void Key_End()
		{
			if (m_VisibleRows.Count <= 0)
				return;

			if (Control.ModifierKeys == Keys.Control)
			{
				if (m_SelectedNodes.Contains(null))
					m_SelectedNodes.Clear();

				m_ActiveRow = m_VisibleRows.Count;
				object node = m_ActiveRow > m_VisibleRows.Count ? null : m_VisibleRows[m_ActiveRow - 1];

				if (!m_SelectedNodes.Contains(node))
					m_SelectedNodes.Add(node);
			}
			else if (Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control))
			{
				if (m_SelectedNodes.Contains(null) || m_ActiveRow > m_VisibleRows.Count)
				{
					m_SelectedNodes.Clear();
					m_SelectedNodes.Add(m_ActiveRow > m_VisibleRows.Count ? null : m_VisibleRows[m_VisibleRows.Count - 1]);
				}
				else
				{
					// Selects from the active row to the last visible row; for example, with an
					// active row of 3 and 10 rows that is 3 to 10.
					int min = m_ActiveRow < m_VisibleRows.Count ? m_ActiveRow : m_VisibleRows.Count;
					int max = (m_ActiveRow > m_VisibleRows.Count ? m_ActiveRow : m_VisibleRows.Count);
					for (int row = min; row <= max; row++)
					{
						object node = m_VisibleRows[row - 1];

						if (!m_SelectedNodes.Contains(node))
							m_SelectedNodes.Add(node);
					}
				}

				m_ActiveRow = m_VisibleRows.Count;
			}
			else
			{
				m_ActiveRow = m_VisibleRows.Count + 1;

				m_SelectedNodes.Clear();
				m_SelectedNodes.Add(null);
			}

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();
		}

		/// <summary>
		/// Moves the active row up by one row or merged block and returns whether the selection
		/// changed. Ctrl moves without selecting, Shift grows or shrinks the range, and a plain
		/// press selects the new row or block.
		/// </summary>
		private bool Key_Up()
		{
			if (m_VisibleRows.Count <= 0)
				return false;

			bool scroll = true;

			if (Control.ModifierKeys == Keys.Control)
			{
				if (m_ActiveRow != 1)
					m_ActiveRow = GetNextPosUp(m_ActiveRow);

				scroll = false;
			}
			else if (Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control))
			{
				// A Shift move that starts outside the current selection starts a fresh range.
				if (m_ActiveRow > 1 && m_ActiveRow <= m_VisibleRows.Count && !m_SelectedNodes.Contains(m_VisibleRows[m_ActiveRow - 1]))
					m_SelectedNodes.Clear();

				int row = m_ActiveRow > 1 ? GetNextPosUp(m_ActiveRow) : 1;

				if (m_SelectedNodes.Contains(null) || m_ActiveRow > m_VisibleRows.Count)
				{
					m_ActiveRow = row;
					m_SelectedNodes.Clear();
					m_SelectedNodes.Add(m_ActiveRow > m_VisibleRows.Count ? null : m_VisibleRows[m_VisibleRows.Count - 1]);
				}
				else if (row > 1 && m_SelectedNodes.Contains(m_VisibleRows[row - 1]))
				{
					for (int r = row + 1; r <= m_VisibleRows.Count; r++)
					{
						object node = m_VisibleRows[r - 1];

						if (m_SelectedNodes.Contains(node))
							m_SelectedNodes.Remove(node);
					}
				}
				else
				{
					int min = m_ActiveRow < row ? m_ActiveRow : row;
					int max = m_ActiveRow > row ? m_ActiveRow : row;

					for (int r = min; r <= max; r++)
					{
						object node = m_VisibleRows[r - 1];

						if (!m_SelectedNodes.Contains(node))
							m_SelectedNodes.Add(node);
					}
				}

				m_ActiveRow = row;
			}
			else
			{
				if (m_ActiveRow > 1)
				{
					m_ActiveRow = GetNextPosUp(m_ActiveRow);
				}
				else
				{
					m_ActiveRow = 1;
				}

				m_SelectedNodes.Clear();

				int col = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

				UpdateSelectedNodes(m_ActiveRow, col);
			}

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();

			return (scroll);
		}

		/// <summary>
		/// Mirrors Key_Up downwards. A plain press can reach the trailing row; Ctrl moves only when
		/// the active row is not 1, and does not select.
		/// </summary>
		private bool Key_Down()
		{
			if (m_VisibleRows.Count <= 0)
				return false;

			bool scroll = true;

			if (Control.ModifierKeys == Keys.Control)
			{
				if (m_ActiveRow != 1)
					m_ActiveRow = GetNextPosDown(m_ActiveRow);

				scroll = false;
			}
			else if (Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Shift | Keys.Control))
			{
				if (m_ActiveRow > 0 && m_ActiveRow <= m_VisibleRows.Count && !m_SelectedNodes.Contains(m_VisibleRows[m_ActiveRow - 1]))
					m_SelectedNodes.Clear();

				int row = m_ActiveRow <= m_VisibleRows.Count ? GetNextPosDown(m_ActiveRow) : m_VisibleRows.Count + 1;

				// With real nodes selected, the Shift range stops at the last visible row instead
				// of the trailing row.
				if (m_SelectedNodes.Count > 0 && !m_SelectedNodes.Contains(null))
				{
					while (row > m_VisibleRows.Count)
						row--;
				}

				if (m_SelectedNodes.Contains(null) || m_ActiveRow > m_VisibleRows.Count)
				{
					m_ActiveRow = row;
					m_SelectedNodes.Clear();
					m_SelectedNodes.Add(m_ActiveRow > m_VisibleRows.Count ? null : m_VisibleRows[m_VisibleRows.Count - 1]);
				}
				else if (row < m_VisibleRows.Count && m_SelectedNodes.Contains(m_VisibleRows[row - 1]))
				{
					for (int r = row - 1; r >= 1; r--)
					{
						object node = m_VisibleRows[r - 1];

						if (m_SelectedNodes.Contains(node))
							m_SelectedNodes.Remove(node);
                    }
				}
				else
				{
					int min = (m_ActiveRow > 0 && m_ActiveRow < row) ? m_ActiveRow : row;
					int max = m_ActiveRow > row ? m_ActiveRow : row;

					for (int r = min; r <= max; r++)
					{
						// Rows past the list are skipped, and the target row is pulled back to the
						// last visible row.
						if (r > m_VisibleRows.Count)
						{
							while (row > m_VisibleRows.Count)
								row--;
							continue;
						}

						object node = m_VisibleRows[r - 1];

						if (!m_SelectedNodes.Contains(node))
							m_SelectedNodes.Add(node);
					}
				}

				m_ActiveRow = row;
			}
			else
			{
				if (m_ActiveRow <= m_VisibleRows.Count)
					m_ActiveRow = GetNextPosDown(m_ActiveRow);

				m_SelectedNodes.Clear();

				int col = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

				UpdateSelectedNodes(m_ActiveRow, col);
			}

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();

			return (scroll);
		}

		/// <summary>
		/// Space: Ctrl toggles the active row or its block in the selection, Shift switches to row
		/// mode, and Ctrl+Shift clears the selection.
		/// </summary>
		private void Key_Space()
		{
			if (m_VisibleRows.Count <= 0)
				return;

			if (Control.ModifierKeys == Keys.Control && m_ActiveRow > 0)
			{
				object node = m_ActiveRow <= m_VisibleRows.Count ? m_VisibleRows[m_ActiveRow - 1] : null;

				// On the trailing row, Ctrl+Space selects it only when nothing is selected, and
				// deselects it when it is the selection.
				if (node == null)
				{
					if (m_SelectedNodes.Count == 0)
					{
						m_SelectedNodes.Add(node);
					}
					else if (m_SelectedNodes.Contains(node))
					{
						m_SelectedNodes.Clear();
					}
				}
				else
				{
					if (m_SelectedNodes.Contains(null))
						 m_SelectedNodes.Clear();

					int col = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

					GridRangeInfo range;
					if (m_SelectedNodes.Contains(node))
					{
						if (!m_GridControl.CoveredRanges.Find(m_ActiveRow, col, out range))
						{
							m_SelectedNodes.Remove(node);
						}
						else
						{
							for (int row = range.Top; row <= range.Bottom; row++)
							{
								node = m_VisibleRows[row - 1];
								if (m_SelectedNodes.Contains(node))
								{
									m_SelectedNodes.Remove(node);
								}
							}
						}
					}
					else
					{
						if (!m_GridControl.CoveredRanges.Find(m_ActiveRow, col, out range))
						{
							m_SelectedNodes.Add(node);
						}
						else
						{
							for (int row = range.Top; row <= range.Bottom; row++)
							{
								node = m_VisibleRows[row - 1];
								if (!m_SelectedNodes.Contains(node))
								{
									m_SelectedNodes.Add(node);
								}
							}
						}
					}
				}
			}
			else if (Control.ModifierKeys == Keys.Shift)
			{
				m_SelectedColumn = string.Empty;
			}
			else if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
			{
				m_SelectedNodes.Clear();
			}

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();
		}

		/// <summary>
		/// Moves column mode one column to the left and skips the columns grouped with the current
		/// one; from row mode it goes to the last column. The active row's block in the new column
		/// is added without clearing the selection.
		/// </summary>
		private void Key_Left()
		{
			if (m_VisibleRows.Count <= 0)
				return;

			if (m_SelectedColumn == string.Empty)
			{
				m_SelectedColumn = m_Cols[m_Cols.Count - 1];
			}
			else
			{
				int index = m_Cols.IndexOf(m_SelectedColumn);

				if (m_ColumnGroups.ContainsKey(m_SelectedColumn))
				{
					StringCollection group = m_ColumnGroups[m_SelectedColumn] as StringCollection;

					if (group.Count > 0 && index > 0)
					{
						string col = string.Empty;
						int i = index - 1;

						// Walks left past grouped columns; for example, with [A, B, C, D] and C
						// grouped with B, the walk stops at A, index becomes 1 and the next line
						// selects m_Cols[0] = A.
						do
						{
							col = m_Cols[i--];
						}
						while (col != string.Empty && group.Contains(col) && i >= 0);

						// If every column to the left is grouped with the current one, index 0
						// makes the selection wrap to the last column.
						index = group.Contains(col) ? 0 : i + 2;
					}
				}

				if (index == 0)
					m_SelectedColumn = m_Cols[m_Cols.Count - 1];
				else
					m_SelectedColumn = m_Cols[index - 1];
			}

			int col2 = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

			UpdateSelectedNodes(m_ActiveRow, col2);

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();
		}

		/// <summary>
		/// Moves column mode one column to the right, skipping grouped columns and wrapping to the
		/// first; from row mode it goes to the first column.
		/// </summary>
		private void Key_Right()
		{
			if (m_VisibleRows.Count <= 0)
				return;

			if (m_SelectedColumn == string.Empty)
			{
				m_SelectedColumn = m_Cols[0];
			}
			else
			{
				int index = m_Cols.IndexOf(m_SelectedColumn);
				int end = m_Cols.Count - 1;

				if (m_ColumnGroups.ContainsKey(m_SelectedColumn))
				{
					StringCollection group = m_ColumnGroups[m_SelectedColumn] as StringCollection;

					if (group.Count > 0 && index < end)
					{
						string col = string.Empty;
						int i = index + 1;

						// Example with [A, B, C, D] and A grouped with B: the walk passes B and
						// stops at C, index becomes 1, and m_Cols[2] = C is selected.
						do
						{
							col = m_Cols[i++];
						}
						while (col != string.Empty && group.Contains(col) && i <= end);

						index = group.Contains(col) ? end : i - 2;
					}
				}

				if (index == end)
					m_SelectedColumn = m_Cols[0];
				else
					m_SelectedColumn = m_Cols[index + 1];
			}

			int col2 = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

			UpdateSelectedNodes(m_ActiveRow, col2);

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();
		}

		/// <summary>
		/// Moves up by the height of the visible cell range, clamped to row 1 and snapped to the
		/// top of a merged block, and selects that row or block alone.
		/// </summary>
		private void Key_PageUp()
		{
			GridRangeInfo visible = m_GridControl.ViewLayout.VisibleCellsRange;
			// Example: visible rows 10 to 30 give a step of 20, so an active row of 25 moves to 5.
			int step = visible.Bottom - visible.Top;

			if (m_VisibleRows.Count <= 0)
				return;

			int col = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

			if (m_ActiveRow > 1)
			{
				m_ActiveRow = m_ActiveRow - step;
				if (m_ActiveRow < 1)
					m_ActiveRow = 1;
				
				if (m_ActiveRow != 1 && m_GridControl.CoveredRanges.Find(m_ActiveRow, col, out visible))
					m_ActiveRow = visible.Top;
			}
			else
			{
				m_ActiveRow = 1;
			}

			m_SelectedNodes.Clear();

			UpdateSelectedNodes(m_ActiveRow, col);

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();
		}

		/// <summary>
		/// Moves down by the visible height. A move past the list lands on the trailing row,
		/// otherwise it snaps to the bottom of a merged block; that row or block alone is selected.
		/// </summary>
		private void Key_PageDown()
		{
			GridRangeInfo visible = m_GridControl.ViewLayout.VisibleCellsRange;
			int step = (visible.Bottom - visible.Top);

			if (m_VisibleRows.Count <= 0)
				return;

			int col = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

			if (m_ActiveRow > 0)
			{
				m_ActiveRow = m_ActiveRow + step;
				if (m_ActiveRow > m_VisibleRows.Count)
					m_ActiveRow = m_VisibleRows.Count + 1;

				if (m_ActiveRow != m_VisibleRows.Count && m_GridControl.CoveredRanges.Find(m_ActiveRow, col, out visible))
					m_ActiveRow = visible.Bottom;
			}
			else
			{
				m_ActiveRow = 1;
			}

			m_SelectedNodes.Clear();

			UpdateSelectedNodes(m_ActiveRow, col);

			m_GridControl.ScrollCellInView(GridRangeInfo.Row(m_ActiveRow));
			m_GridControl.Refresh();
			UpdateSelections();
		}

		/// <summary>
		/// Adds to the selection the node at a grid row, or every node of its merged block in
		/// column col, where column 0 means row mode. A row past the list adds null, the trailing
		/// row.
		/// </summary>
		private void UpdateSelectedNodes(int row, int col)
		{
			GridRangeInfo range;
			if (!m_GridControl.CoveredRanges.Find(row, col, out range))
			{
				object node = row > m_VisibleRows.Count ? null : m_VisibleRows[row - 1];

				if (!m_SelectedNodes.Contains(node))
					m_SelectedNodes.Add(node);
			}
			else
			{
				for (int range_row = range.Top; range_row <= range.Bottom; range_row++)
				{
					object node = m_VisibleRows[range_row - 1];

					if (!m_SelectedNodes.Contains(node))
						m_SelectedNodes.Add(node);
				}
			}
		}

		/// <summary>
		/// Returns the row above the given row's merged block, snapped to the top of any block it
		/// lands in. For example, with rows 3 to 5 merged, row 6 goes to 3 and row 4 goes to 2.
		/// </summary>
		private int GetNextPosUp(int row)
		{
			if (row <= 0)
				return 1;

			GridRangeInfo range;
			
			int col = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

			if (m_GridControl.CoveredRanges.Find(row, col, out range))
			{
				row = range.Top;
				if (row > 1)
					row = row - 1;
			}
			else if (row > 1)
			{
				row = row - 1;
			}

			if (m_GridControl.CoveredRanges.Find(row, col, out range))
			{
				row = range.Top;
			}

			return (row);
		}

		/// <summary>
		/// Returns the row below the given row's merged block, up to the trailing row Count + 1.
		/// For example, with rows 3 to 5 merged, row 3 goes to 6.
		/// </summary>
		private int GetNextPosDown(int row)
		{
			if (row <= 0)
				return 1;

			GridRangeInfo range;

			int col = m_SelectedColumn == string.Empty ? 0 : m_Cols.IndexOf(m_SelectedColumn) + 2;

			if (m_GridControl.CoveredRanges.Find(row, col, out range))
			{
				row = range.Bottom;
				if (row <= m_VisibleRows.Count)
					row = row + 1;
			}
			else if (row <= m_VisibleRows.Count)
			{
				row = row + 1;
			}

			return (row);
		}

		private void On_MouseMove(object sender, MouseEventArgs e)
		{
			// Turns the cell tooltip off when the pointer's X or Y passes the view layout's Corner
			// point.
			if (m_GridControl.ViewLayout.Corner.X < e.X || m_GridControl.ViewLayout.Corner.Y < e.Y)
				m_GridControl.CellToolTip.Active = false;

			// Once the pointer leaves the threshold box, the drag starts, carrying the selection
			// and the start column.
			if (m_DragDrop && !m_DragThreshold.Contains(new Point(e.X, e.Y)))
			{
				// Cleared before DoDragDrop, which blocks until the drop ends, so moves during the
				// drag cannot start a second drag.
				m_DragDrop = false;

				DragDropEventArgs evnt = new DragDropEventArgs(this, null, m_SelectedNodes.ToArray());
				evnt.IM_DragStartColumn = this.m_DragStartColumn;
				m_GridControl.DoDragDrop(evnt, m_DragDropEffects);
			}
		}

		public bool DragDropAllowed
		{
			get
			{
				return (m_DragDropAllowed);
			}
			set
			{
				m_DragDropAllowed = value;
			}
		}

		public DragDropEffects DragDropEffect
		{
			get
			{
				return (m_DragDropEffects);
			}
			set
			{
				m_DragDropEffects = value;
			}
		}

		/// <summary>
		/// Records the cell where a drag enters and repaints that row, or its whole merged block in
		/// column 0, to show the highlight.
		/// </summary>
		private void On_DragEnter(object sender, DragEventArgs e)
		{
			int row, col;

			Point lpt = m_GridControl.PointToClient(new Point(e.X, e.Y));

			bool hit = m_GridControl.PointToRowCol(lpt, out row, out col);

			if (hit && row > 0 && col > 0)
			{
				m_DragOverRow = row;
				m_DragOverCol = col;

				GridRangeInfo range;
				if (!m_GridControl.CoveredRanges.Find(row, 0, out range))
					m_GridControl.InvalidateRange(GridRangeInfo.Row(m_DragOverRow));
				else
					m_GridControl.InvalidateRange(GridRangeInfo.Rows(range.Top, range.Bottom));
			}
			else
			{
				m_DragOverCol = -1;
				m_DragOverRow = -1;
			}
		}

		/// <summary>
		/// Ends the drag hover: it drops the highlight and the cached per-cell effects, then
		/// repaints.
		/// </summary>
		private void On_DragLeave(object sender, EventArgs e)
		{
			m_DragOverRow = -1;
			m_DragOverCol = -1;
			m_DragDrop    = false;
			m_DragForRowPossible.Clear();

			m_GridControl.Invalidate();
		}

		/// <summary>
		/// Computes the drop effect for the hovered cell. It moves the highlight, scrolls near the
		/// edges, and asks the DragOver subscriber once per cell, caching the answer.
		/// </summary>
		private void On_DragOver(object sender, DragEventArgs e)
		{
			if (!m_DragDropAllowed)
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			int row, col;

			Point lpt = m_GridControl.PointToClient(new Point(e.X, e.Y));

			// The pointer is outside the data rows and columns: no drop, and the previously
			// highlighted row is repainted.
			if (!m_GridControl.PointToRowCol(lpt, out row, out col) || row <= 0 || row > m_VisibleRows.Count + 1 || col < 0 || col > m_Cols.Count + 1)
			{
				e.Effect = DragDropEffects.None;

				int old_row = m_DragOverRow;
				m_DragOverCol = -1;
				m_DragOverRow = -1;

				m_GridControl.InvalidateRange(GridRangeInfo.Row(old_row));
				return;
			}

			// When the hovered cell changes, both the old and the new row or block are repainted
			// so the highlight follows the pointer.
			if (m_DragOverRow != row || m_DragOverCol != col)
			{
				int old_row = m_DragOverRow;
				int old_col = m_DragOverCol;

				m_DragOverRow = row == 0 ? 1 : row;
				m_DragOverCol = col;

				if (old_row > -1 && old_col > -1)
				{
					GridRangeInfo range;
					if (!m_GridControl.CoveredRanges.Find(old_row, old_col, out range))
						m_GridControl.InvalidateRange(GridRangeInfo.Row(old_row));
					else
						m_GridControl.InvalidateRange(GridRangeInfo.Rows(range.Top, range.Bottom));
				}

				if (m_DragOverRow > -1 && m_DragOverCol > -1)
				{
					GridRangeInfo range;
					if (!m_GridControl.CoveredRanges.Find(m_DragOverRow, m_DragOverCol, out range))
						m_GridControl.InvalidateRange(GridRangeInfo.Row(m_DragOverRow));
					else
						m_GridControl.InvalidateRange(GridRangeInfo.Rows(range.Top, range.Bottom));
				}
			}

			if (row - 1 > 0)
			{
				GridRangeInfo range;

				// Hovering the top visible row scrolls one row up if this cell is merged or the
				// row above is hidden. Otherwise the view scrolls when the row below is not
				// visible.
				if (row - 1 > 0 && m_GridControl.TopRowIndex == row)
				{
					if (m_GridControl.CoveredRanges.Find(row, col, out range) || 
						!m_GridControl.IsVisibleCell(row - 1, col))
						m_GridControl.ScrollCellInView(GridRangeInfo.Row(row - 1));
				}
				else if (row + 1 <= m_GridControl.RowCount)
				{
					if (!m_GridControl.IsVisibleCell(row + 1, col))
						m_GridControl.ScrollCellInView(GridRangeInfo.Row(row));
				}
			}


			// For example, row 4, column 3 gives the cache key "r4c3".
			string key = string.Format("r{0}c{1}", row, col);

			DragDropEffects effect;

			if (!m_DragForRowPossible.ContainsKey(key) && e.Data.GetDataPresent(typeof(DragDropEventArgs)))
			{
				effect = DragDropEffects.None;

				DragDropEventArgs evnt = null;

				try
				{
					evnt = e.Data.GetData(typeof(DragDropEventArgs)) as DragDropEventArgs;
				}
				catch
				{
				}

				if (evnt != null && evnt.Objects2Move != null && evnt.Objects2Move.Length > 0)
				{
					ArrayList objs = new ArrayList(evnt.Objects2Move);

					// The trailing row maps to a null target node.
					object node = row >= m_VisibleRows.Count + 1 || row == 0 ? null : m_VisibleRows[row - 1];

					// Dropping onto a dragged node gives no effect; the default None is kept.
					if (!objs.Contains(node))
					{
						GridRangeInfo range;

						// A block in column 0 containing the first dragged node's row also refuses
						// the drop.
						if (m_GridControl.CoveredRanges.Find(row, 0, out range) && range.Contains(GridRangeInfo.Cell(m_VisibleRows.IndexOf(objs[0]) + 1, 0)))
						{
							effect = DragDropEffects.None;
						}
						else if (m_GridControl.CoveredRanges.Find(row, col, out range))
						{
							ArrayList targets = new ArrayList();

							bool ok = true;

							// A merged target block is refused if it contains any dragged node;
							// otherwise all its nodes become the target parents.
							for (int r = range.Top; r <= range.Bottom; r++)
							{
								object pnode = m_VisibleRows[r - 1];

								if (objs.Contains(pnode))
								{
									ok = false;
									break;
								}
								else
								{
									targets.Add(pnode);
								}
							}

							if (ok)
							{
								evnt.IM_TargetContainer = this;
								evnt.IM_TargetParents = targets.ToArray();
								evnt.IM_DragOverColumn = col <= 1 ? string.Empty : m_Cols[col - 2];

								effect = DragOver != null ? DragOver(evnt) : DragDropEffects.None;
							}
						}
						else
						{
							evnt.IM_TargetContainer = this;
							evnt.IM_TargetParents = new object[1] {node};
							evnt.IM_DragOverColumn = col <= 1 ? string.Empty : m_Cols[col - 2];

							effect = DragOver != null ? DragOver(evnt) : DragDropEffects.None;
						}
					}
				}

				// The answer is cached even when it is None, so a cell is evaluated only once per
				// drag.
				m_DragForRowPossible[key] = effect;
			}
			else if (!m_DragForRowPossible.ContainsKey(key))
			{
				m_DragForRowPossible[key] = DragDropEffects.None;
			}

			effect = (DragDropEffects)m_DragForRowPossible[key];

			// KeyState bit 8 is the Ctrl key. Ctrl prefers Copy; otherwise Move wins over Copy
			// when both this list and the cached effect allow it. For example, allowed Copy|Move
			// with a cached Move and Ctrl held gives Move.
			if ((((e.KeyState & 8) == 8) && (DragDropEffects.Copy == (m_DragDropEffects & DragDropEffects.Copy)) && (DragDropEffects.Copy == (effect & DragDropEffects.Copy))))
				e.Effect = DragDropEffects.Copy;
			else if ((((m_DragDropEffects & DragDropEffects.Move) == DragDropEffects.Move) && ((effect & DragDropEffects.Move) == DragDropEffects.Move)))
				e.Effect = DragDropEffects.Move;
			else if ((((m_DragDropEffects & DragDropEffects.Copy) == DragDropEffects.Copy) && ((effect & DragDropEffects.Copy) == DragDropEffects.Copy)))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Completes a drop. It fills the event's targets, column and action from the drop cell and
		/// the key state, hands the event to the DragDrop subscriber, and rebuilds the view through
		/// EndUpdate.
		/// </summary>
		private void On_DragDrop(object sender, DragEventArgs e)
		{
			if (!m_DragDropAllowed)
				return;

			// The effect cache belongs to a single drag and is emptied when it ends.
			m_DragForRowPossible.Clear();

			DragDropEventArgs evnt = null;

			try
			{
				evnt = e.Data.GetData(typeof(DragDropEventArgs)) as DragDropEventArgs;
			}
			catch
			{
			}
            
			BeginUpdate();

			if (evnt != null && evnt.Objects2Move != null && evnt.Objects2Move.Length > 0 && this.DragDrop != null)
			{
				int row, col;
				Point lpt = m_GridControl.PointToClient(new Point(e.X, e.Y));

				if (m_GridControl.PointToRowCol(lpt, out row, out col) && row > 0 && col >= 0)
				{
					ArrayList targets = new ArrayList();

					GridRangeInfo range;
					// A merged drop cell targets every node of its block; the trailing row targets
					// null.
					if (m_GridControl.CoveredRanges.Find(row, col, out range))
					{
						for (int r = range.Top; r <= range.Bottom; r++)
						{
							targets.Add(m_VisibleRows[r - 1]);
						}
					}
					else
					{
						targets.Add(row <= m_VisibleRows.Count ? m_VisibleRows[row - 1] : null);
					}

					evnt.IM_TargetContainer = this;
					evnt.IM_TargetParents = targets.ToArray();
					evnt.IM_DragOverColumn = col <= 1 ? string.Empty : m_Cols[col - 2];
					evnt.IM_DragEndColumn  = col <= 1 ? string.Empty : m_Cols[col - 2];

					if (e.Effect == DragDropEffects.Copy)
					{
						// KeyState bit 4 is the Shift key; it turns Copy_Add into Copy_Move, and
						// Move_Add into Move_Move below.
						evnt.IM_DragDropAction = (e.KeyState & 4) == 4 ? DragDropAction.Copy_Move : DragDropAction.Copy_Add;
						this.DragDrop.Invoke(evnt);
					}
					else if (e.Effect == DragDropEffects.Move)
					{
						evnt.IM_DragDropAction = (e.KeyState & 4) == 4 ? DragDropAction.Move_Move : DragDropAction.Move_Add;
						this.DragDrop.Invoke(evnt);
					}
					else
					{
						// With no Copy or Move effect the action is None and the subscriber is not
						// called.
						evnt.IM_DragDropAction = DragDropAction.None;
					}
				}
			}

			m_DragOverRow  = -1;
			m_DragOverCol  = -1;
			m_DragDrop     = false;

			m_GridControl.Invalidate();

			// Because of the BeginUpdate at the start, changes the subscriber made are re-sorted
			// and re-merged here.
			EndUpdate();
		}
	}
}
