using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;

namespace Siemens.EVDAVIO.Controls
{
	/// <exclude />
	[CLSCompliant(false)]
	public class CustomRowHeaderGridCellRenderer : GridHeaderCellRenderer
	{
		private enum HitTest
		{
			None,
			CellArea,
			NodeSymbol,
		}

		//for drawing Plus Minus and Node symbols
		static int	s_RHW = 11;	 //Row Header Width
		
		static Point[]	s_Arrow;
		
		static Rectangle	s_Rect;
		static Point		s_Minus_L;
		static Point		s_Minus_R;
		static Point		s_Plus_T;
		static Point		s_Plus_B;
		
		static Point		s_Line_V_T;
		static Point		s_Line_V_B;
		static Point		s_Line_H_L;
		static Point		s_Line_H_R;
		
		static Pen			s_Pen;
		static SolidBrush	s_Brush;

		/// <summary>
		/// The symbols sit in the s_RHW wide strip at the left of the row header (18 pixel rows);
		/// the selection arrow points right just beside it.
		/// </summary>
		static CustomRowHeaderGridCellRenderer()
		{
			s_Arrow = new Point[] { new Point(s_RHW + 3, 4), new Point(s_RHW + 8, 9), new Point(s_RHW + 3, 14) };

			s_Rect = new Rectangle(1, 5, 8, 8);
			s_Minus_L = new Point(s_Rect.Left + 2, s_Rect.Top + 4);
			s_Minus_R = new Point(s_Rect.Right - 2, s_Rect.Top + 4);
			s_Plus_T = new Point(s_Rect.Left + 4, s_Rect.Top + 2);
			s_Plus_B = new Point(s_Rect.Left + 4, s_Rect.Bottom - 2);

			s_Line_V_T = new Point(s_Rect.Left + 4, 0);
			s_Line_V_B = new Point(s_Rect.Left + 4, 18);
			s_Line_H_L = new Point(s_Rect.Right, s_Rect.Top + 4);
			s_Line_H_R = new Point(s_RHW, s_Rect.Top + 4);

			s_Pen = new Pen(SystemColors.ControlDark, 1);
			s_Brush = new SolidBrush(SystemColors.ControlText);
		}

		
		internal CustomRowHeaderGridCellRenderer(GridControlBase grid, GridCellModelBase cellmodel) :
			base(grid, cellmodel)
		{ }
	
		/// <summary>
		/// Draws the selection arrow and the incomplete dot on a transparent bitmap over the base
		/// header drawing.
		/// </summary>
		protected override void OnDraw(Graphics g, Rectangle clientrect, int row, int col, GridStyleInfo style)
		{
			base.OnDraw (g, clientrect, row, col, style);

			// write the catching for GDI+
			Rectangle rect = clientrect;
			Bitmap img = new Bitmap(rect.Width,rect.Height,PixelFormat.Format32bppArgb);
			Graphics gra=Graphics.FromImage(img);

			if (style.Tag is GroupingListNode)
			{
				//selected node indication
				GroupingListNode node = style.Tag as GroupingListNode;
				// The arrow is shown only in row-selection mode (no selected column), not while
				// printing, and only for selected nodes.
				if (node.m_GroupingList != null &&
					node.m_GroupingList.m_SelectedColumn == string.Empty &&
					node.m_GroupingList.m_GridControl != null &&
                    (!node.m_GroupingList.m_GridControl.PrintingMode) &&
					node.m_GroupingList.m_SelectedNodes.Contains(node))
				{
					gra.FillPolygon(s_Brush,s_Arrow);
				}

				if ((node.GetEffect(string.Empty) & GroupingListEffect.Incomplete) ==
					GroupingListEffect.Incomplete)
				{
					// Incomplete rows get a 7-pixel dot at offset (4,5); the effect is looked up
					// with an empty column key, meaning the row as a whole.
					gra.FillEllipse(new SolidBrush(style.TextColor),4,5,7,7); 
				}
			}
			gra.Dispose();
			
			g.DrawImage(img,clientrect.X,clientrect.Y,clientrect.Width,clientrect.Height);
			img.Dispose();
		}

		protected override void OnMouseDown(int row, int col, MouseEventArgs e)
		{
			base.OnMouseDown(row,col,e);
			if (e.Button == MouseButtons.Left)
			{
				try
				{
					// The hit result is only logged; row and col are passed by ref but are not
					// changed here.
					HitTest ht = HitNodeSymbol(ref row, ref col, new Point(e.X, e.Y));
					if(ht == HitTest.CellArea)
					{
						System.Console.WriteLine("hit rest of cell");
					}
					else if(ht != HitTest.NodeSymbol)
					{
						System.Console.WriteLine("hit nothing");
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The symbol rectangle is s_Rect offset into the cell, enlarged by one pixel so its edge
		/// pixels also count as hits.
		/// </summary>
		private HitTest HitNodeSymbol(ref int row, ref int col, Point point)
		{
			Rectangle cellInset = this.GetCellBoundsCore(row, col);
			Rectangle inset = new Rectangle(cellInset.X, cellInset.Y, cellInset.Width, cellInset.Height);
			inset.X += s_Rect.X;
			inset.Y += s_Rect.Y;
			inset.Width  = s_Rect.Width + 1;
			inset.Height = s_Rect.Height + 1;

			GroupingListNode node = this.Grid.Model[row, col].Tag as GroupingListNode;
			GridControl grid      = this.Grid as GridControl;

			if (node == null && grid == null)
				return HitTest.None;
		

			// A click on the row equal to RowCount with no node counts as cell area, so an empty
			// row deselects.
			if(node == null && grid != null && grid.RowCount == row)
					//we want to deselect when we click on an empty row
				return HitTest.CellArea;

			//added for AutoLineBreak Expand/Collapse LineForceBreak handling
			GridRangeInfo gri = grid.CoveredRanges.FindRange(row,0);
			// The symbol area is tested only for covered rows or rows whose next row is hidden.
			// Any other point inside the cell also yields CellArea, so NodeSymbol is never
			// returned.
			if (!gri.IsEmpty || 
				(grid.RowCount >= row + 1 && grid.Rows.Hidden[row + 1]))
			{
				if(inset.Contains(point))
					return HitTest.CellArea;
			}

			//deselect
			if(cellInset.Contains(point))
				return HitTest.CellArea;
		
			return HitTest.None;
		}

		protected override int OnHitTest(int rowIndex, int colIndex, MouseEventArgs e, IMouseController controller)
		{
			//if other than windows default mouse buttons are pressed
			if (e.Button != MouseButtons.None)
				return 3;	//take control over it for protecting due editing
			else
				return 0;	//do not take control for protecting - windows default can process
		}
	}
}
