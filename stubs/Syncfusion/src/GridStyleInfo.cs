// Stand-in for the Syncfusion Essential Grid (Windows Forms): the per-cell style, the grid model,
// the grid properties and the small helper objects reached through the grid.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public class GridFontInfo
	{
		private readonly Font m_Font;

		internal GridFontInfo(Font font)
		{
			m_Font = font;
		}

		public Font GdipFont { get { return m_Font ?? Control.DefaultFont; } }
	}

	/// <summary>
	/// Style of one cell. The grid builds a fresh one for every query, so handlers may change it.
	/// </summary>
	public class GridStyleInfo
	{
		public GridStyleInfo()
		{
			ImageIndex = -1;
			BackColor = SystemColors.Window;
			TextColor = SystemColors.WindowText;
			Font = new GridFontInfo(null);
		}

		public bool ReadOnly { get; set; }
		public GridShowButtons ShowButtons { get; set; }
		public bool WrapText { get; set; }
		public bool AutoSize { get; set; }
		public GridHorizontalAlignment HorizontalAlignment { get; set; }
		public GridVerticalAlignment VerticalAlignment { get; set; }
		public object CellValue { get; set; }
		public string CellType { get; set; }
		public string CellTipText { get; set; }
		public object Tag { get; set; }
		public int ImageIndex { get; set; }
		public ImageList ImageList { get; set; }
		public Color BackColor { get; set; }
		public Color TextColor { get; set; }
		public GridFontInfo Font { get; internal set; }
		public string Error { get; internal set; }

		public bool HasError
		{
			get { return !string.IsNullOrEmpty(Error); }
		}

		/// <summary>The cell value as text; setting it replaces the cell value.</summary>
		public string Text
		{
			get { return CellValue == null ? string.Empty : CellValue.ToString(); }
			set { CellValue = value; }
		}
	}

	public class GridProperties
	{
		public GridProperties()
		{
			DisplayHorzLines = true;
			DisplayVertLines = true;
			BackgroundColor = SystemColors.Window;
			RowHeaders = true;
			ColHeaders = true;
		}

		public bool DisplayHorzLines { get; set; }
		public bool DisplayVertLines { get; set; }
		public Color BackgroundColor { get; set; }
		public bool MarkColHeader { get; set; }
		public bool MarkRowHeader { get; set; }
		public bool PrintHorzLines { get; set; }
		public bool PrintVertLines { get; set; }
		public bool PrintRowHeader { get; set; }
		public bool PrintColHeader { get; set; }
		public bool RowHeaders { get; set; }
		public bool ColHeaders { get; set; }
		public bool BlackWhite { get; set; }
	}

	/// <summary>The data side of the grid: cell styles and properties.</summary>
	public class GridModel
	{
		private readonly GridControlBase m_Grid;

		internal GridModel(GridControlBase grid)
		{
			m_Grid = grid;
		}

		public GridStyleInfo this[int row, int col]
		{
			get { return m_Grid.GetCellStyle(row, col); }
		}

		public GridProperties Properties
		{
			get { return m_Grid.Properties; }
		}
	}

	public class GridHiddenIndexer
	{
		private readonly Hashtable m_Hidden = new Hashtable();
		private readonly GridControlBase m_Grid;

		internal GridHiddenIndexer(GridControlBase grid)
		{
			m_Grid = grid;
		}

		public bool this[int index]
		{
			get { return m_Hidden.ContainsKey(index); }
		}

		internal void Set(int from, int to, bool hide)
		{
			for (int i = System.Math.Min(from, to); i <= System.Math.Max(from, to); i++)
			{
				if (hide) m_Hidden[i] = true;
				else m_Hidden.Remove(i);
			}
			m_Grid.Invalidate();
		}
	}

	public class GridRowOperations
	{
		internal GridRowOperations(GridControlBase grid)
		{
			Hidden = new GridHiddenIndexer(grid);
		}

		public GridHiddenIndexer Hidden { get; private set; }
	}

	public class GridColWidths
	{
		private readonly Hashtable m_Sizes = new Hashtable();
		private readonly GridControlBase m_Grid;

		internal GridColWidths(GridControlBase grid)
		{
			m_Grid = grid;
		}

		public void SetSize(int index, int size)
		{
			m_Sizes[index] = size;
			m_Grid.Invalidate();
		}

		internal bool TryGet(int index, out int size)
		{
			object o = m_Sizes[index];
			size = o == null ? 0 : (int)o;
			return o != null;
		}
	}

	/// <summary>Cell models by cell type name.</summary>
	public class GridCellModelCollection
	{
		private readonly Hashtable m_Models = new Hashtable();

		public bool ContainsKey(string key)
		{
			return m_Models.ContainsKey(key);
		}

		public void Remove(string key)
		{
			m_Models.Remove(key);
		}

		public void Add(string key, GridCellModelBase model)
		{
			m_Models.Add(key, model);
		}

		internal GridCellModelBase this[string key]
		{
			get { return key == null ? null : m_Models[key] as GridCellModelBase; }
		}
	}

	public class GridViewLayout
	{
		private readonly GridControlBase m_Grid;

		internal GridViewLayout(GridControlBase grid)
		{
			m_Grid = grid;
		}

		/// <summary>From row 0 (the header) to the last row shown, over all columns shown.</summary>
		public GridRangeInfo VisibleCellsRange
		{
			get { return m_Grid.GetVisibleCellsRange(); }
		}

		/// <summary>Bottom right corner of the last cell shown.</summary>
		public Point Corner
		{
			get { return m_Grid.GetCorner(); }
		}
	}
}
