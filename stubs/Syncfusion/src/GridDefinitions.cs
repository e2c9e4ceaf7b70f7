// Stand-in for the Syncfusion Essential Grid (Windows Forms): enums, delegates and event
// arguments of the grid, only those the EVDAVIO controls use.
using System;

namespace Syncfusion.Windows.Forms
{
	/// <summary>Mouse controller handed to a renderer's hit test (not used by the stand-in).</summary>
	public interface IMouseController
	{
	}

	[Flags]
	public enum BeginUpdateOptions
	{
		None = 0,
		Invalidate = 1
	}
}

namespace Syncfusion.Windows.Forms.Grid
{
	[Flags]
	public enum GridSelectionFlags
	{
		None = 0,
		Row = 1,
		Multiple = 2,
		Shift = 4,
		AlphaBlend = 8,
		MixRangeType = 16
	}

	public enum GridShowButtons
	{
		Show
	}

	public enum GridResizeCellsBehavior
	{
		None
	}

	public enum GridShowCurrentCellBorder
	{
		ThinFrame,
		GrayWhenLostFocus
	}

	[Flags]
	public enum GridControllerOptions
	{
		None = 0,
		ClickCells = 1,
		DragSelectRowOrColumn = 2,
		ResizeCells = 4,
		SelectCells = 8,
		DragColumnHeader = 16
	}

	[Flags]
	public enum GridSetCurrentCellOptions
	{
		None = 0,
		SetFocus = 1,
		SelectAll = 2,
		Redraw = 4,
		ScrollInView = 8
	}

	/// <summary>
	/// Only Left is declared in this stub; Syncfusion also has Center and Right, and its vertical
	/// alignment also has Top and Bottom.
	/// </summary>
	public enum GridHorizontalAlignment
	{
		Left
	}

	public enum GridVerticalAlignment
	{
		Middle
	}

	public delegate void GridCutPasteEventHandler(object sender, GridCutPasteEventArgs e);
	public delegate void GridCurrentCellActivatingEventHandler(object sender, GridCurrentCellActivatingEventArgs e);
	public delegate void GridCurrentCellMovingEventHandler(object sender, GridCurrentCellMovingEventArgs e);
	public delegate void GridRowColCountEventHandler(object sender, GridRowColCountEventArgs e);
	public delegate void GridQueryCellInfoEventHandler(object sender, GridQueryCellInfoEventArgs e);
	public delegate void GridPrepareViewStyleInfoEventHandler(object sender, GridPrepareViewStyleInfoEventArgs e);
	public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
	public delegate void GridRowColSizeChangingEventHandler(object sender, GridRowColSizeChangingEventArgs e);
	public delegate void GridRowColSizeEventHandler(object sender, GridRowColSizeEventArgs e);

	public class GridCutPasteEventArgs : EventArgs
	{
		public bool Handled { get; set; }
		public bool Result { get; set; }
	}

	public class GridCurrentCellActivatingEventArgs : EventArgs
	{
		public int ColIndex { get; set; }
		public GridSetCurrentCellOptions Options { get; set; }
	}

	public class GridCurrentCellMovingEventArgs : EventArgs
	{
		public int ColIndex { get; set; }
		public GridSetCurrentCellOptions Options { get; set; }
	}

	public class GridRowColCountEventArgs : EventArgs
	{
		public GridRowColCountEventArgs(int count)
		{
			Count = count;
		}
		public int Count { get; set; }
		public bool Handled { get; set; }
	}

	public class GridQueryCellInfoEventArgs : EventArgs
	{
		public GridQueryCellInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
			Style = style;
		}
		public int RowIndex { get; }
		public int ColIndex { get; }
		public GridStyleInfo Style { get; }
		public bool Handled { get; set; }
	}

	public class GridPrepareViewStyleInfoEventArgs : EventArgs
	{
		public GridPrepareViewStyleInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
			Style = style;
		}
		public int RowIndex { get; }
		public int ColIndex { get; }
		public GridStyleInfo Style { get; }
	}

	/// <summary>
	/// These event arguments carry nothing in this stub, unlike Syncfusion's, which report the
	/// changed range and the reason for the change.
	/// </summary>
	public class GridSelectionChangedEventArgs : EventArgs
	{
	}

	public class GridRowColSizeChangingEventArgs : EventArgs
	{
		public GridRowColSizeChangingEventArgs(int from, int to, int[] values)
		{
			From = from;
			To = to;
			Values = values;
		}
		public int From { get; }
		public int To { get; }
		public int[] Values { get; }
	}

	public class GridRowColSizeEventArgs : EventArgs
	{
		public GridRowColSizeEventArgs(int index, int size)
		{
			Index = index;
			Size = size;
		}
		public int Index { get; }
		public int Size { get; set; }
		public bool Handled { get; set; }
	}
}
