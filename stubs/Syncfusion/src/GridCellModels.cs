// Stand-in for the Syncfusion Essential Grid (Windows Forms): cell models and their renderers.
// The grid asks the model of a cell's CellType for a renderer, which paints the cell and gets
// the mouse when its hit test claims it.
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public abstract class GridCellModelBase
	{
		protected GridCellModelBase(GridModel grid)
		{
		}

		protected GridCellModelBase(SerializationInfo info, StreamingContext context)
		{
		}

		public virtual GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridStaticCellRenderer(control, this);
		}
	}

	public class GridStaticCellModel : GridCellModelBase
	{
		protected internal GridStaticCellModel(GridModel grid) : base(grid) { }
		protected GridStaticCellModel(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	public class GridHeaderCellModel : GridStaticCellModel
	{
		protected internal GridHeaderCellModel(GridModel grid) : base(grid) { }
		protected GridHeaderCellModel(SerializationInfo info, StreamingContext context) : base(info, context) { }

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridHeaderCellRenderer(control, this);
		}
	}

	public abstract class GridCellRendererBase
	{
		private readonly GridControlBase m_Grid;
		private readonly GridCellModelBase m_Model;

		protected GridCellRendererBase(GridControlBase grid, GridCellModelBase cellModel)
		{
			m_Grid = grid;
			m_Model = cellModel;
		}

		public GridControlBase Grid { get { return m_Grid; } }

		/// <summary>Client rectangle of the cell, or of the covered range holding it.</summary>
		protected virtual Rectangle GetCellBoundsCore(int rowIndex, int colIndex)
		{
			GridRangeInfo range;
			if (!m_Grid.CoveredRanges.Find(rowIndex, colIndex, out range))
				range = GridRangeInfo.Cell(rowIndex, colIndex);
			return m_Grid.RangeInfoToRectangle(range);
		}

		protected virtual void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
		{
		}

		protected virtual void OnMouseDown(int rowIndex, int colIndex, MouseEventArgs e)
		{
		}

		protected virtual void OnDoubleClick(int rowIndex, int colIndex, MouseEventArgs e)
		{
		}

		/// <summary>Nonzero claims the mouse for this renderer.</summary>
		protected virtual int OnHitTest(int rowIndex, int colIndex, MouseEventArgs e, IMouseController controller)
		{
			return 0;
		}

		internal void Draw(Graphics g, Rectangle rect, int row, int col, GridStyleInfo style)
		{
			OnDraw(g, rect, row, col, style);
		}

		internal int HitTest(int row, int col, MouseEventArgs e)
		{
			return OnHitTest(row, col, e, null);
		}

		internal void MouseDown(int row, int col, MouseEventArgs e)
		{
			OnMouseDown(row, col, e);
		}

		internal void DoubleClick(int row, int col, MouseEventArgs e)
		{
			OnDoubleClick(row, col, e);
		}
	}

	public class GridStaticCellRenderer : GridCellRendererBase
	{
		public GridStaticCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel)
		{
		}

		protected override void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
		{
			using (SolidBrush brush = new SolidBrush(style.BackColor))
				g.FillRectangle(brush, clientRectangle);
			DrawText(g, style.Text, style.Font.GdipFont, RemoveMargins(clientRectangle, style), style, style.TextColor, false);
		}

		public Rectangle RemoveMargins(Rectangle bounds, GridStyleInfo style)
		{
			return new Rectangle(bounds.X + 2, bounds.Y + 1, Math.Max(0, bounds.Width - 4), Math.Max(0, bounds.Height - 2));
		}

		/// <summary>
		/// Draws one line of text, vertically centred, clipped to bounds; disableDraw draws it
		/// greyed.
		/// </summary>
		public static void DrawText(Graphics g, string text, Font font, Rectangle bounds, GridStyleInfo style, Color textColor, bool disableDraw)
		{
			if (string.IsNullOrEmpty(text) || bounds.Width <= 0 || bounds.Height <= 0)
				return;
			using (StringFormat format = new StringFormat())
			using (SolidBrush brush = new SolidBrush(disableDraw ? SystemColors.GrayText : textColor))
			{
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
				if (style == null || !style.WrapText)
					format.FormatFlags |= StringFormatFlags.NoWrap;
				g.DrawString(text, font, brush, bounds, format);
			}
		}
	}

	public class GridHeaderCellRenderer : GridStaticCellRenderer
	{
		public GridHeaderCellRenderer(GridControlBase grid, GridCellModelBase cellModel) : base(grid, cellModel)
		{
		}

		/// <summary>A raised control-coloured box with the text.</summary>
		protected override void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
		{
			g.FillRectangle(SystemBrushes.Control, clientRectangle);
			ControlPaint.DrawBorder3D(g, clientRectangle, Border3DStyle.RaisedInner);
			DrawText(g, style.Text, style.Font.GdipFont, RemoveMargins(clientRectangle, style), style, SystemColors.ControlText, false);
		}
	}
}
