/*
 * Renders column header cells. The base renderer paints the header without text; this code then
 * draws the text, shortened with an ellipsis, and, for ImageIndex 8 or 9, a small triangle near
 * the right edge. A left mouse-down stores the clicked column in the TreeListView or GroupingList
 * held in the cell's tag and refreshes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Drawing.Imaging;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;

namespace Siemens.EVDAVIO.Controls
{
	/// <exclude />
	[CLSCompliant(false)]
	public class CustomHeaderGridCellRenderer : GridHeaderCellRenderer
	{
		internal CustomHeaderGridCellRenderer(GridControlBase grid, GridCellModelBase cellmodel) :
			base(grid, cellmodel)
		{ }
	
		protected override void OnDraw(Graphics graphics, Rectangle clientrect, int row, int col, GridStyleInfo style)
		{
			// The base draws with empty text, so only its non-text parts appear; the text is
			// restored straight after, so the code below still sees it.
			string OriginalText = style.Text;
			string s = string.Empty;
			style.Text = s;
			base.OnDraw(graphics, clientrect, row, col, style);
			style.Text = OriginalText;
			
			Rectangle textrect = new Rectangle(clientrect.X, clientrect.Y, clientrect.Width, clientrect.Height	);
            
			Point[] points = null;
			
			if( style.ImageIndex != -1 )
			{
				// The triangle is centred vertically, 4 pixels tall and 8 wide; for a cell with
				// Right 100, Y 0 and Height 20 this gives top 8, bottom 12, x1 85, x2 93 and apex
				// x 89.
				int y = clientrect.Y + clientrect.Height/2;
				
				int top    = y - 2;
				int bottom = y + 2;
				int x1     = clientrect.Right - (11+4); // width * 2 of imagelist
				int x2     = clientrect.Right - (11-4); // width * 2 of imagelist
				int x      = clientrect.Right - (11);   // width of imagelist
				
				switch( style.ImageIndex )
				{
					// Index 8 points up (base at the bottom, apex at the top) and index 9 points
					// down; any other index draws no triangle but still reserves the space.
					case 8:					
						points = new Point[]{ new Point( x1 ,bottom), new Point(x2, bottom), new Point( x, top), new Point(x1, bottom)};
						break;
					case 9:
						points = new Point[]{ new Point( x1 , top), new Point( x2, top), new Point( x, bottom), new Point(x1, top)};
						break;
				}
                
				// The text keeps 14 pixels clear on the right for the triangle, or 2 otherwise,
				// and starts 2 pixels in from the left.
				textrect.Width -= (11+3);
			}
			else
				textrect.Width -= 2;

			textrect.X += 2;
		
			Font font = style.Font.GdipFont;
			Color color = this.Grid.Model.Properties.BlackWhite ? Color.Black : style.TextColor;
			
			//write the catching for GDI+
			try
			{
				bool disable_draw = false;
				string text = style.Text;
				if (style.HasError)
				{
					text    = style.Error;
					disable_draw = true;
				}

				SizeF size = graphics.MeasureString(text,font);

				// Uses the same one-character-at-a-time ellipsis shortening as the static cell
				// renderer, measured on the grid's own Graphics.
				if (size.Width > textrect.Width)
				{
					int i;
					for(i = text.Length - 1; i > 0 && graphics.MeasureString(text.Substring(0,i) + "...", font).Width > textrect.Width; i--);
					text = text.Substring(0,i) + "...";
				}
				DrawText(graphics, text, font, textrect, style, color, disable_draw);

			}
			catch{}

            
			// The triangle is drawn last, so the text never covers it.
			if (points != null)
			{
				graphics.FillPolygon(new SolidBrush(SystemColors.WindowText), points);
				graphics.DrawPolygon(new Pen(SystemColors.WindowText,1),points);
			}
		}

		protected override void OnMouseDown(int rowIndex, int colIndex, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
                base.OnMouseDown(rowIndex, colIndex, e);
				try
				{
					object obj = this.Grid.Model[rowIndex, colIndex].Tag;
					if (obj == null)
						return;
					// This is an exact type match, so a subclass of either view in the tag is
					// ignored.
					if (obj.GetType() == typeof(TreeListView))
					{
						TreeListView view = obj as TreeListView;
						view.ClickedHeader = colIndex;
						view.Refresh();
					}
					else if (obj.GetType() == typeof(GroupingList))
					{
						GroupingList glist = obj as GroupingList;
						glist.ClickedHeader = colIndex;
						glist.Refresh();
					}
				}
				catch
                {
                }
			}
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

	/// <exclude />
	public class CustomHeaderGridCell : GridHeaderCellModel
	{
		protected CustomHeaderGridCell(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal CustomHeaderGridCell(GridModel grid) :
			base(grid)
		{ }
		
		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new CustomHeaderGridCellRenderer(control, this);
		}
	}
}
