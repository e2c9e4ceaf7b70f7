// Stand-in for the Syncfusion Essential Grid (Windows Forms): cell ranges and range lists.
using System;
using System.Collections;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>
	/// A block of cells (Cells) or of whole rows (Rows), compared by value.
	/// </summary>
	public sealed class GridRangeInfo
	{
		/// <summary>
		/// Only empty, cell and row ranges exist in this stub; Syncfusion also has column ranges
		/// and whole-table ranges.
		/// </summary>
		private enum Kind { Empty, Cells, Rows }

		private readonly Kind m_Kind;
		private readonly int m_Top, m_Left, m_Bottom, m_Right;

		internal static readonly GridRangeInfo Empty = new GridRangeInfo(Kind.Empty, 0, 0, 0, 0);

		private GridRangeInfo(Kind kind, int top, int left, int bottom, int right)
		{
			m_Kind = kind;
			m_Top = Math.Min(top, bottom);
			m_Bottom = Math.Max(top, bottom);
			m_Left = Math.Min(left, right);
			m_Right = Math.Max(left, right);
		}

		public static GridRangeInfo Row(int row)
		{
			return new GridRangeInfo(Kind.Rows, row, 0, row, 0);
		}
		public static GridRangeInfo Rows(int top, int bottom)
		{
			return new GridRangeInfo(Kind.Rows, top, 0, bottom, 0);
		}
		public static GridRangeInfo Cell(int row, int col)
		{
			return new GridRangeInfo(Kind.Cells, row, col, row, col);
		}
		public static GridRangeInfo Cells(int top, int left, int bottom, int right)
		{
			return new GridRangeInfo(Kind.Cells, top, left, bottom, right);
		}

		public int Top { get { return m_Top; } }
		public int Bottom { get { return m_Bottom; } }
		internal int Left { get { return m_Left; } }
		internal int Right { get { return m_Right; } }
		public int Height { get { return IsEmpty ? 0 : m_Bottom - m_Top + 1; } }
		public bool IsEmpty { get { return m_Kind == Kind.Empty; } }
		internal bool IsRows { get { return m_Kind == Kind.Rows; } }

		/// <summary>True when every cell of range lies in this range; a row range spans all columns.</summary>
		public bool Contains(GridRangeInfo range)
		{
			if (IsEmpty || range == null || range.IsEmpty)
				return false;
			if (range.m_Top < m_Top || range.m_Bottom > m_Bottom)
				return false;
			if (m_Kind == Kind.Rows)
				return true;
			return range.m_Kind == Kind.Cells && range.m_Left >= m_Left && range.m_Right <= m_Right;
		}

		internal bool Contains(int row, int col)
		{
			if (IsEmpty || row < m_Top || row > m_Bottom)
				return false;
			return m_Kind == Kind.Rows || (col >= m_Left && col <= m_Right);
		}

		public override bool Equals(object obj)
		{
			GridRangeInfo other = obj as GridRangeInfo;
			return other != null && other.m_Kind == m_Kind && other.m_Top == m_Top && other.m_Bottom == m_Bottom
				&& other.m_Left == m_Left && other.m_Right == m_Right;
		}

		public override int GetHashCode()
		{
			return ((int)m_Kind * 31 + m_Top) * 31 + m_Bottom + (m_Left * 17 + m_Right) * 7919;
		}
	}

	/// <summary>List of ranges; Clear notifies the owner (selection or covered ranges).</summary>
	public class GridRangeInfoList : IEnumerable
	{
		private readonly ArrayList m_List = new ArrayList();
		private readonly Action m_Changed;

		internal GridRangeInfoList(Action changed)
		{
			m_Changed = changed;
		}

		public GridRangeInfo this[int index]
		{
			get { return (GridRangeInfo)m_List[index]; }
		}

		public int Count
		{
			get { return m_List.Count; }
		}

		public void Clear()
		{
			m_List.Clear();
			if (m_Changed != null) m_Changed();
		}

		internal void Add(GridRangeInfo range)
		{
			m_List.Add(range);
			if (m_Changed != null) m_Changed();
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}

	/// <summary>The grid's selected ranges (GridControl.Selections).</summary>
	public class GridSelections
	{
		private readonly GridRangeInfoList m_Ranges;

		internal GridSelections(GridControlBase grid)
		{
			m_Ranges = new GridRangeInfoList(grid.OnSelectionsChanged);
		}

		public int Count { get { return m_Ranges.Count; } }
		public GridRangeInfoList Ranges { get { return m_Ranges; } }

		public void Add(GridRangeInfo range)
		{
			if (range != null && !range.IsEmpty) m_Ranges.Add(range);
		}

		public void Clear()
		{
			m_Ranges.Clear();
		}
	}

	/// <summary>Merged ("covered") cell blocks; each is painted once with the style of its top-left cell.</summary>
	public class GridCoveredRanges
	{
		private readonly GridRangeInfoList m_Ranges;

		internal GridCoveredRanges(GridControlBase grid)
		{
			m_Ranges = new GridRangeInfoList(grid.OnCoveredRangesChanged);
		}

		public GridRangeInfoList Ranges { get { return m_Ranges; } }

		public void Add(GridRangeInfo range)
		{
			if (range != null && !range.IsEmpty) m_Ranges.Add(range);
		}

		public void Clear()
		{
			m_Ranges.Clear();
		}

		/// <summary>The list is searched directly, so there is no index to rebuild.</summary>
		public void UpdateList()
		{
		}

		public bool Find(int row, int col, out GridRangeInfo range)
		{
			foreach (GridRangeInfo r in m_Ranges)
			{
				if (r.Contains(row, col))
				{
					range = r;
					return true;
				}
			}
			range = GridRangeInfo.Empty;
			return false;
		}

		public GridRangeInfo FindRange(int row, int col)
		{
			GridRangeInfo range;
			Find(row, col, out range);
			return range;
		}
	}
}
