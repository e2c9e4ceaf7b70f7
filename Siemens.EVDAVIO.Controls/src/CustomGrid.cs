/*
 * Paints grid cells offscreen: each cell is drawn into a 32-bit ARGB bitmap the size of the client
 * rectangle, then copied onto the grid's Graphics in one call. The text is the style's error text
 * when one is set, shortened with an ellipsis to fit, and drawn in black when the grid is in
 * black-and-white mode. Cells tagged with a GroupingListNode are styled from that node's
 * per-column effect flags, and DrawEffect draws the italic, bold and half-transparent variants.
 * Double-clicks toggle tree nodes or report them to their view.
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
	public class CustomGridCellRenderer : GridStaticCellRenderer
	{
		/// <summary>
		/// Color matrix that leaves red, green and blue unchanged and scales alpha by 0.5, so an
		/// opaque pixel (alpha 255) is drawn at about 127; DrawEffect uses it for cut or copied
		/// text.
		/// </summary>
		static float[][] matrix = new float[][]{
													   new float[]{1,0,0,0,0},
													   new float[]{0,1,0,0,0},
													   new float[]{0,0,1,0,0},
													   new float[]{0,0,0,.5f,0},
													   new float[]{0,0,0,0,1}
												   };


		internal CustomGridCellRenderer(GridControlBase grid, GridCellModelBase cellmodel) :
			base(grid, cellmodel)
		{ }

		protected override void OnDraw(Graphics g, Rectangle clientrect, int row, int col, GridStyleInfo style)
		{
			if(clientrect.IsEmpty)
				return;
			try
			{
				// Only the size of this rectangle is used below: it is forced to the client size,
				// and it sets both the bitmap size and the size of the final copy.
				Rectangle inset = this.GetCellBoundsCore(row, col);
				inset.Width = clientrect.Width;
				inset.Height = clientrect.Height;

				Bitmap bmp = new Bitmap(inset.Width, inset.Height, PixelFormat.Format32bppArgb);
				Graphics bmpGrap=Graphics.FromImage(bmp);

				bool disable_draw = style.HasError;
				string text = style.HasError ? style.Error : style.Text;
			
				//Make TextRect from Full cpunt Rect.
				Rectangle bitMapRect = new Rectangle(0, 0, bmp.Width, bmp.Height);

				// The text area is the bitmap minus the style's margins, in bitmap coordinates,
				// with its height fixed at 15 pixels whatever the row height.
				Rectangle textrect = this.RemoveMargins(bitMapRect, style);
				textrect.Height = 15;
			
				Font  font = style.Font.GdipFont;
				Color color = this.Grid.Model.Properties.BlackWhite ? Color.Black : style.TextColor;
			
				SizeF size = bmpGrap.MeasureString(text,font);
				if (size.Width > textrect.Width)
				{
					int i;
					// Drops one character at a time until the text plus "..." fits. For example,
					// if "Hello" is too wide it tries "Hell...", then "Hel...", and so on; it
					// stops at i = 0, so the shortest result is "..." alone.
					for(i = text.Length - 1; i > 0 && bmpGrap.MeasureString(text.Substring(0,i) + "...", font).Width > textrect.Width; i--);
					text=text.Substring(0,i) + "...";
				}
				// Get Background color for Grouping list
				if (style.Tag is GroupingListNode)		
				{
					GroupingListNode node = style.Tag as GroupingListNode;
					if ((node.GetEffect(col) & GroupingListEffect.Incomplete) ==
						GroupingListEffect.Incomplete)
					{	//define IncompleteSignEffect
						//make treeview occupied with Inofrmation color (color codes found in Appearance of controlpanel)
						if (style.BackColor == SystemColors.Window)
						{
							// Writes into the passed style, so the background fill below uses the
							// info color; only the default window color is swapped, and any other
							// back color is kept.
							style.BackColor = SystemColors.Info;
						}

						if (style.BackColor == SystemColors.WindowText)
						{
							style.TextColor = SystemColors.InfoText;
						}
					}
					//Draw Background.
					bmpGrap.FillRectangle(new SolidBrush(style.BackColor),0,0,bmp.Width,bmp.Height);

					// Cut or copied gives italic text at half opacity, and highlighted gives bold;
					// both can apply at once.
					bool cutcopy = (node.GetEffect(col) & GroupingListEffect.Cutted)
						== GroupingListEffect.Cutted;
					cutcopy |= (node.GetEffect(col) & GroupingListEffect.Copied)
						== GroupingListEffect.Copied;

					bool bold = (node.GetEffect(col) & GroupingListEffect.Highlighted)
						== GroupingListEffect.Highlighted;

					if (cutcopy || bold)
					{
						DrawEffect(bmpGrap, inset, style, textrect, text, font, color, disable_draw, cutcopy, bold);
					}
					else
					{
						GridStaticCellRenderer.DrawText(bmpGrap, 
							text, 
							font, 
							textrect, 
							style, 
							color, 
							disable_draw);
					}
				}
				else // this is a column head
				{
					//Draw Background.
					bmpGrap.FillRectangle(new SolidBrush(style.BackColor),0,0,bmp.Width,bmp.Height);
						
					GridStaticCellRenderer.DrawText(bmpGrap, 
						text, 
						font, 
						textrect, 
						style, 
						color, 
						disable_draw);
				}
				
				//end the Gdi+ coordination.
				bmpGrap.Dispose();

				// Copies the finished cell to the grid at the client rectangle's origin; an
				// exception anywhere above ends drawing before this copy.
				g.DrawImage(bmp,clientrect.X,clientrect.Y,inset.Width,inset.Height);	
				bmp.Dispose();
			}
			catch{}
		}


		/// <summary>
		/// Draws the background and the text in the effect font into a second bitmap of the cell
		/// size. It then copies only the textrect part onto the given graphics at the same
		/// position, through the half-alpha matrix when cutcopy is set.
		/// </summary>
		private void DrawEffect(
			Graphics graphics, 
			Rectangle bounds,
			GridStyleInfo style, 
			Rectangle textrect, 
			string text, 
			Font font, 
			Color color, 
			bool disable_draw,  
			bool cutcopy,
			bool bold)
		{
			ImageAttributes imgAttr = new ImageAttributes();
			ColorMatrix cm = new ColorMatrix(matrix);
			imgAttr.SetColorMatrix(cm);
			imgAttr.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			Bitmap bmp = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format32bppArgb);
			Graphics bmpGrap=Graphics.FromImage(bmp);

			FontStyle myStyle = FontStyle.Regular;	
			if (cutcopy) 
				myStyle |= FontStyle.Italic;

			if (bold) 
				myStyle |= FontStyle.Bold;

			//Draw Background.
			bmpGrap.FillRectangle(new SolidBrush(style.BackColor),0,0,bmp.Width,bmp.Height);
				
			Font effectFont = new Font(font, myStyle);
			GridStaticCellRenderer.DrawText(bmpGrap, 
				text, 
				effectFont,
				textrect, 
				style, 
				color, 
				disable_draw);
			effectFont.Dispose();

			//end the Gdi+ coordination.
			bmpGrap.Dispose();

			if (cutcopy)
			{
				graphics.DrawImage(bmp, textrect, textrect.X, textrect.Y, textrect.Width, textrect.Height, GraphicsUnit.Pixel, imgAttr);
			}
			else
			{
				graphics.DrawImage(bmp,textrect,textrect.X,textrect.Y, textrect.Width, textrect.Height, GraphicsUnit.Pixel);
			}
			bmp.Dispose();
			imgAttr.Dispose();
		}
		protected override void OnDoubleClick(int rowIndex, int colIndex, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
                base.OnDoubleClick(rowIndex, colIndex, e);
				// Base handling runs first; further action needs a left double-click on a cell
				// tagged with a TreeListViewNode.
				if (! (this.Grid.Model[rowIndex, colIndex].Tag is TreeListViewNode))
					return;
				TreeListViewNode tln = this.Grid.Model[rowIndex, colIndex].Tag as TreeListViewNode;
				// A node with children, whether loaded or not yet loaded, is toggled and becomes
				// the only selected node; a leaf instead raises the view's double-click for that
				// node.
				if (tln.Nodes.HasUnloadedChilds || tln.Nodes.Count > 0)
				{
					tln.Toogle();
					// hack for implementing Shift for expanding and collapsing all nodes
					if (tln.TreeListView != null)
					{
						tln.TreeListView.m_ExpandD = true;
						tln.TreeListView.m_ExpandU = true;
						tln.TreeListView.SelectedNodes = new TreeListViewNode[]{tln}; 
					}
				}
				else
				{
					if (tln.TreeListView != null)
						tln.TreeListView.RaiseDoubleClick(tln);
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
	public class CustomTreeGridCell : GridStaticCellModel
	{
		protected CustomTreeGridCell(SerializationInfo info, StreamingContext context) : base(info, context) { }

		internal CustomTreeGridCell(GridModel grid) :
			base(grid)
		{ }
		
		/// <summary>
		/// Each call makes a new renderer bound to the given control and this model.
		/// </summary>
		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new CustomTreeGridCellRenderer(control, this);
		}
	}
}
