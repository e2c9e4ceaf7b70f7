using System.Drawing;
using System.Windows.Forms;
using Siemens.EVDAVIO.Controls;
using Syncfusion.Windows.Forms.Grid;

namespace IEC61850.Tests.Controls
{
	/// <summary>A grid whose mouse, key and drop input the tests can send.</summary>
	internal class TestGrid : GridControl
	{
		public TestGrid()
		{
			Size = new Size(400, 300);
		}

		/// <summary>Left press and release in the cell, x pixels from its left edge (default: its right end).</summary>
		public void Click(int row, int col, int x = -1, int clicks = 1)
		{
			Rectangle r = RangeInfoToRectangle(GridRangeInfo.Cell(row, col));
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, clicks, x < 0 ? r.Right - 3 : r.X + x, r.Y + r.Height / 2, 0);
			OnMouseDown(e);
			OnMouseUp(e);
		}

		public void Press(Keys key)
		{
			OnKeyDown(new KeyEventArgs(key));
		}

		public void Drop(DragEventArgs e)
		{
			OnDragDrop(e);
		}
	}

	/// <summary>A row is a string[] {name, type}.</summary>
	internal class Vis : ITreeListViewVisualizer, IGroupingListVisualizer
	{
		private readonly string[] m_Values;
		public Vis(object tag) { m_Values = (string[])tag; }
		public string GetCellValue(string colname) { return colname == "Name" ? m_Values[0] : m_Values[1]; }
		public object Tag { get { return m_Values; } }
		public Form Form { get; set; }
		public int Icon { get { return -1; } }
		public int IconSelected { get { return -1; } }
		public ImageList ImageList { get { return null; } }
		public void UpdateEffect(TreeListViewNodeEffects effect) { }
	}
}
