/*
 * Paints one grid cell of a tree list as a tree row and turns mouse clicks on its expand box into
 * expand/collapse. The row consists of dotted connector lines for each ancestor level, an
 * expand/collapse box, an optional icon with a per-node effect, and the text. OnDraw reads the
 * TreeListViewNode held in the cell style's Tag, composes everything in an off-screen bitmap and
 * copies it to the cell in one step. The mouse handlers look up the same node from the grid model
 * and call HitNodeSymbol, which shares the indent width and line height with OnDraw so the
 * clickable slot lines up with the painted levels. Static color matrices, image attributes and a
 * stipple texture are shared by all instances and built once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion;

namespace Siemens.EVDAVIO.Controls
{
	/// <summary>
	/// This class provides an implementation of a <b>GridStaticCellRenderer</b>
	/// derived class that provides paint support for the tree node cell model.
	/// The renderer paints the text with indented tree symbols and expand/collaps nodes.
	/// </summary>
	[CLSCompliant(false)]
	public class CustomTreeGridCellRenderer : GridStaticCellRenderer
	{
        #region static

        /// <summary>
        /// Color matrices for the half-transparent and gray icon effects; they are filled in the
        /// static constructor, before the lazy ImageAttributes getters read them.
        /// </summary>
        static private System.Drawing.Imaging.ColorMatrix s_cmAB, s_cmGS;
        static private Bitmap s_Texture;
        static private System.Drawing.Imaging.ImageAttributes s_iaAB, s_iaGS;

        /// <summary>
        /// When false, OnDraw skips every dotted connector line but still draws the expand box,
        /// icon and text.
        /// </summary>
        static bool m_DrawLines = true;
        /// <summary>
        /// OnDraw and HitNodeSymbol both lay out levels with this width, so changing it moves the
        /// painted levels and the hit area together.
        /// </summary>
        static int m_IndentLevelSpace = 17;   // Benötigte Breite eines Einrückungslevels (in Pixel)
        static int m_LineHeight = 18;         // Höhe einer Zeile (in Pixel)

        // Werte von TreeNodeStatus
        const int c_StatusLastChild = 0;
        /// <summary>
        /// OnDraw treats 0, 2 and 4 as last children (no ancestor line continues below them), 2 and
        /// 3 as expanded, 4 and 5 as collapsed (the box gets a plus), and 0 and 1 as nodes without
        /// an expand box.
        /// </summary>
        const int c_StatusChild = 1;
        const int c_StatusLastExpandedChild = 2;
        const int c_StatusExpanded = 3;
        const int c_StatusLastCollapsedChild = 4;
        const int c_StatusCollapsed = 5;
        const int c_StatusNoChild = 6;

        // Markierungen für die senkrechten Linien der Einrückungslevel
        const int c_NoLine = 6;
        /// <summary>
        /// Markers pushed on the stack in OnDraw, one per ancestor; they only need to differ from
        /// each other.
        /// </summary>
        const int c_Line = 7;

        /// <summary>
        /// Built on first use as a 2x2 bitmap with one diagonal in the window color and the other
        /// left transparent, so filling an icon with it covers every other pixel. Drawing with
        /// Color.Transparent over a transparent pixel leaves that pixel unchanged.
        /// </summary>
        static Bitmap Texture
        {
            get
            {
                if (s_Texture == null)
                {
                    s_Texture = new Bitmap(2, 2);
                    Graphics g = Graphics.FromImage(s_Texture);
                    g.DrawLine(new Pen(SystemColors.Window), 0, 0, 1, 1);
                    g.DrawLine(new Pen(Color.Transparent), 0, 1, 1, 0);
                    g.Dispose();
                }
                return s_Texture;
            }
        }

        /// <summary>
        /// Created on first access from s_cmAB, which multiplies each pixel's alpha by 0.5; used
        /// for icons of cut nodes.
        /// </summary>
        static System.Drawing.Imaging.ImageAttributes iaAB
        {
            get
            {
                if (s_iaAB == null)
                {
                    s_iaAB = new System.Drawing.Imaging.ImageAttributes();
                    s_iaAB.SetColorMatrix(s_cmAB, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
                }
                return s_iaAB;
            }
        }

        /// <summary>
        /// Same lazy pattern with the gray matrix, whose rows give every output color channel the
        /// same weighted sum of red, green and blue.
        /// </summary>
        static System.Drawing.Imaging.ImageAttributes iaGS
        {
            get
            {
                if (s_iaGS == null)
                {
                    s_iaGS = new System.Drawing.Imaging.ImageAttributes();
                    s_iaGS.SetColorMatrix(s_cmGS, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
                }
                return s_iaGS;
            }
        }

        /// <summary>
        /// Runs before any instance exists, so the matrices are ready when iaAB or iaGS is first
        /// read; the other statics start null and are created on demand.
        /// </summary>
        static CustomTreeGridCellRenderer()
        {
            float[][] CMAB = {
                                    new float[] {   1f, 0f, 0f, 0f, 0f},
                                    new float[] {   0f, 1f, 0f, 0f, 0f},
                                    new float[] {   0f, 0f, 1f, 0f, 0f},
				                    new float[] {   0f, 0f, 0f,.5f, 0f},
                                    new float[] {   0f, 0f, 0f, 0f, 1f}
                                };

            float[][] CMGS =	{
						                new float[] {.3f, .3f, .3f, 0, 0},
						                new float[] {.59f, .59f, .59f, 0, 0},
						                new float[] {.11f, .11f, .11f, 0, 0},
						                new float[] {0,0,0,1,0,0},
						                new float[] {0,0,0,0,1,0},
						                new float[] {0,0,0,0,0,1}
					                };

	        s_cmAB = new System.Drawing.Imaging.ColorMatrix(CMAB);
            s_cmGS = new System.Drawing.Imaging.ColorMatrix(CMGS);

            s_Texture = null;
            s_iaAB = null;
            s_iaGS = null;
        }
        #endregion
        /// <summary>
        /// Vertical coordinates inside the buffer bitmap: top of a connector, middle of the row
        /// where the horizontal connector and box sit, and bottom, equal to the fixed line height.
        /// </summary>
        int y_start = 1;
        int y_middle = 9;
        int y_stop=m_LineHeight;

		/// <summary>
		/// Initializes an instance of <b>CustomTreeGridCellRenderer</b> class.
		/// </summary>
		internal CustomTreeGridCellRenderer(GridControlBase grid,GridCellModelBase cellmodel): base(grid,cellmodel)
		{
		}



		/// <summary>
		/// Implements the OnDraw method to paint Lines and expand/collaps symbols
		/// </summary>
		protected override void OnDraw(Graphics g, Rectangle clientrect ,int row ,int col ,GridStyleInfo style)
		{
            // Nothing is drawn for an empty area, for cells whose style Tag holds no
            // TreeListViewNode, or for a negative status.
            if (clientrect.IsEmpty)
                return;
                
            TreeListViewNode tlvn = style.Tag as TreeListViewNode;
            if (tlvn == null)
                return;

            int nTreeNodeStatus = tlvn.TreeNodeStatus;
            int nImage = style.ImageIndex;
            ImageList ic = style.ImageList;

            if (nTreeNodeStatus < 0)
                return;
            
            // Exceptions thrown anywhere below are caught and discarded, so the buffer is then not
            // copied to the cell.
            try
            {
            // Only the size comes from the client rectangle; the buffer covers exactly the area
            // copied to it at the end.
            Rectangle rectCell = GetCellBoundsCore(row, col);
            rectCell.Width = clientrect.Width;
            rectCell.Height = clientrect.Height;

            // All parts go into this ARGB buffer, pre-filled with the back color, which is then
            // copied to the screen once.
            Bitmap b = new Bitmap(rectCell.Width, rectCell.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics buf = Graphics.FromImage(b);
            buf.FillRectangle(new SolidBrush(style.BackColor), 0, 0, b.Width, b.Height);

            // Walks from the parent up to the root, pushing one marker per ancestor; popping
            // yields the root first, so markers come out left to right. An ancestor that is a last
            // child gets no line, since no sibling of it follows further down.
            Stack stkLines = new System.Collections.Stack();
            TreeListViewNode tmp = tlvn;
            while (tmp.Parent != null)
            {
                tmp = tmp.Parent;
                if (tmp.TreeNodeStatus == c_StatusLastChild || tmp.TreeNodeStatus == c_StatusLastCollapsedChild || tmp.TreeNodeStatus == c_StatusLastExpandedChild)
                    stkLines.Push(c_NoLine);
                else
                    stkLines.Push(c_Line);
            }

            Pen pn = new Pen(SystemColors.ControlDark, 1);
            pn.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            //Einrückung berechnen + Linien der übergeordneten Elemente zeichnen.
            int x_Value = (m_IndentLevelSpace - 1) / 2;
            // x starts at (17 - 1) / 2 = 8, the middle of the first level, and grows by 17 per
            // level; a node with two ancestors gets lines at x = 8 and 25 and ends at x = 42. The
            // loop stops once 17 or fewer pixels remain, so narrow cells lose inner levels.
            while (stkLines.Count > 0 && rectCell.Width - x_Value > m_IndentLevelSpace)
            {
                int t = (int)stkLines.Pop();
                if (m_DrawLines && t == c_Line)
                    buf.DrawLine(pn, x_Value, y_start, x_Value, y_stop);
                x_Value += m_IndentLevelSpace;
            }

            //draw the lines from the left of the current item to the right
            if (m_DrawLines && rectCell.Width - x_Value > m_IndentLevelSpace)
            {
                // Horizontal connector from the level middle 9 pixels to the right at mid height.
                buf.DrawLine(pn, x_Value, y_middle, x_Value + 9, y_middle);

                //draw vertical line above and below
                if (tlvn.TreeNodeStatus != c_StatusLastChild && tlvn.TreeNodeStatus != c_StatusChild)
                {
                    if (row >1)
                        buf.DrawLine(pn, x_Value, y_start, x_Value, y_start + 5);

                        if (tlvn.TreeNodeStatus != c_StatusLastCollapsedChild && tlvn.TreeNodeStatus != c_StatusLastExpandedChild)
                            buf.DrawLine(pn, x_Value, y_stop - 5, x_Value, y_stop);
                }
                    //draw lines for child elements
                else if (tlvn.TreeNodeStatus == c_StatusChild)
                {
                    // A plain child carries the line through the whole row; in row 1 there is
                    // nothing above, so it starts at the middle.
                    if (row > 1)
                        buf.DrawLine(pn, x_Value, y_start, x_Value, y_stop);
                    else
                        buf.DrawLine(pn, x_Value, y_middle, x_Value, y_stop);
                }

                //draw vertical lines on last childs above the node
                else if (row>1)
                {
                    // A last child without an expand box only gets the upper half, ending at its
                    // connector.
                    buf.DrawLine(pn, x_Value, y_start, x_Value, y_middle);
                }
            }

            // The box spans x - 4 to x + 4 and y 5 to 13, e.g. 38 to 46 for x = 42; the minus is
            // always drawn and the vertical stroke turns it into a plus for collapsed nodes.
            if (tlvn.TreeNodeStatus != c_StatusLastChild && tlvn.TreeNodeStatus != c_StatusChild && rectCell.Width - x_Value > m_IndentLevelSpace)
            {
                pn.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                buf.DrawRectangle(pn, x_Value - 4, y_middle - 4, 8, 8);
                buf.DrawLine(pn, x_Value - 2, y_middle, x_Value + 2, y_middle);
                if (tlvn.TreeNodeStatus == c_StatusLastCollapsedChild || tlvn.TreeNodeStatus == c_StatusCollapsed)
                    buf.DrawLine(pn, x_Value, y_middle - 2, x_Value, y_middle + 2);
            }

            // Moves past the connector to the icon slot: 42 + 11 = 53 in the example.
            x_Value += 11;

            //draw the icon on the right position
            if (nImage > -1 && nImage < ic.Images.Count && rectCell.Width - x_Value > m_IndentLevelSpace)
            {
                // The icon is centred in a 17-pixel slot and the 18-pixel line, so a 16x16 icon at
                // x = 53 lands at (53, 1).
                int x_Icon = x_Value + (m_IndentLevelSpace - ic.Images[nImage].Width) / 2;
                int y_Icon = (m_LineHeight - ic.Images[nImage].Height) / 2;

                Bitmap b_Icon = new Bitmap(ic.Images[nImage]);
                TreeListViewNodeEffects Effect = tlvn.Effect;

                // Cut draws through iaAB at half opacity, Grayed overlays the stipple texture,
                // NotAvailable adds a red cross, and any other effect draws the icon unchanged.
                if (Effect == TreeListViewNodeEffects.Cut)
                    buf.DrawImage(b_Icon, new Rectangle(x_Icon, y_Icon, b_Icon.Width, b_Icon.Height), 0, 0, b_Icon.Width, b_Icon.Height, GraphicsUnit.Pixel, iaAB);
                else if (Effect == TreeListViewNodeEffects.Grayed)
                {
                    buf.DrawImage(b_Icon, x_Icon, y_Icon);
                    TextureBrush tex = new TextureBrush(Texture);
                    buf.FillRectangle(tex, x_Icon, y_Icon, b_Icon.Width, b_Icon.Height);
                }
                else if (Effect == TreeListViewNodeEffects.NotAvailable)
                {
                    buf.DrawImage(b_Icon, x_Icon, y_Icon);
                    Pen NotAvailableDrawPen = new Pen(Color.Red, 2);
                    // The cross spans from 10 to 2 pixels inside the icon's bottom-right corner,
                    // an 8 by 8 square.
                    int Right = x_Icon + b_Icon.Width;
                    int Bottom = y_Icon + b_Icon.Height;
                    int XStart = Right - 10;
                    int XEnd = Right - 2;
                    int YStart = Bottom - 10;
                    int YEnd = Bottom - 2;
                    buf.DrawLine(NotAvailableDrawPen, new Point(XStart, YStart), new Point(XEnd, YEnd));
                    buf.DrawLine(NotAvailableDrawPen, new Point(XEnd, YStart), new Point(XStart, YEnd));
                }
                else
                    buf.DrawImage(b_Icon, x_Icon, y_Icon);


                // The slot width is added only when an icon was drawn, so without one the text
                // starts right after the connector.
                x_Value += m_IndentLevelSpace;
            }

            bool bHasError = false;
            string cellText = string.Empty;
            Rectangle textRect = new Rectangle(0, 0, b.Width, b.Height);
            // RemoveMargins gives the style's text area; its left edge is moved to x and its width
            // reduced by the same amount, so the right edge stays where it was.
            Rectangle newTextRect = RemoveMargins(textRect, style);
            //Textrectangle after the indenting marks
            int i_indentfix = x_Value - newTextRect.X;
            newTextRect.X = x_Value;
            newTextRect.Width -= i_indentfix;
            // Fixed to 15, then shifted down and shrunk by 2 below, leaving a 13-pixel band.
            newTextRect.Height = 15;

            cellText = style.Text;

            // If the style has an error, show the error text instead of the text
            if (style.HasError)
            {
                cellText = style.Error;
                bHasError = true;
            }

            //draw the text or symbol
            if (cellText.Length > 0 && rectCell.Width - x_Value > m_IndentLevelSpace)
            {
                Font gdipFont = style.Font.GdipFont;

                // The grid model's BlackWhite property forces black text.
                Color textColor = this.Grid.Model.Properties.BlackWhite ? Color.Black : style.TextColor;

                newTextRect.Y += 2;
                newTextRect.Height -= 2;
                
                SizeF drawStringSize = buf.MeasureString(cellText, gdipFont);

                // truncate the text if it is too long
                if (drawStringSize.Width > newTextRect.Width)
                {
                    // Removes one trailing character per measurement until the shortened text plus
                    // "..." fits the width.
                    int i=(cellText.Length)-1;
                    while(buf.MeasureString(cellText.Substring(0,i)+"...",gdipFont).Width>newTextRect.Width)
                        i--;
                    cellText=cellText.Substring(0,i)+"...";
                }

                // Bold only affects the text; the icon was drawn normally above.
                if (tlvn.Effect == TreeListViewNodeEffects.Bold)
                    gdipFont = new Font(gdipFont, FontStyle.Bold);
                    
                GridStaticCellRenderer.DrawText(buf, cellText, gdipFont, newTextRect, style,textColor, bHasError);
            }

            //draw the image in the buffer on the cell
            buf.Dispose();
            // The buffer is copied at the client rectangle's position with its own size.
            g.DrawImage(b, clientrect.X, clientrect.Y, rectCell.Width, rectCell.Height);
            b.Dispose();
            }
            catch
            {
            }
        }

        #region SupportFunctions

        /// <summary>
        /// inverts an image for drawing
        /// </summary>
        /// <param name="source">image that should be inverted</param>
        /// <returns>the inverted image</returns>
        private Bitmap InvertImage(Bitmap source)
        {
            // Builds a new bitmap of the same size pixel by pixel with GetPixel/SetPixel, alpha
            // always 255 and each channel 255 minus a source channel.
            Bitmap retBitmap = new Bitmap(source.Width, source.Height);
            for (int y = 0; y < retBitmap.Height; y++)
            {
                for (int x = 0; x < retBitmap.Width; x++)
                {
                    Color c = source.GetPixel(x, y);
                    retBitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(255, 255 - c.B, 255 - c.G, 255 - c.B));
                }
            }
            return retBitmap;
        }
        #endregion

		#region Mouse and HitTesting

		/// <summary>
		/// Event to trigger OnMouse Down and toogle the nodes, if necessary
		/// </summary>
		protected override void OnMouseDown(int rowIndex,int colIndex,MouseEventArgs e)
		{
			// Only the left button is handled; the base runs first, then toggling is skipped when
			// exactly Control, Shift or both are held, so those clicks only change the selection.
			// Combinations with Alt still reach ClickTreeNode.
			if (e.Button == MouseButtons.Left)
			{
				base.OnMouseDown (rowIndex,colIndex,e);

				// if the Cell is selected (with ctrl or shift) a toggling (expand/collaps) is no more needed
                if (Control.ModifierKeys != Keys.Control && Control.ModifierKeys != Keys.Shift && Control.ModifierKeys != (Keys.Control | Keys.Shift))
				    ClickTreeNode(rowIndex, colIndex, e);
			}
		}

		protected override void OnDoubleClick(int rowIndex,int colIndex,MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				base.OnDoubleClick (rowIndex,colIndex,e);

                if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == (Keys.Control | Keys.Shift))
                    return;

				TreeListViewNode tlvn = this.Grid.Model[rowIndex, colIndex].Tag as TreeListViewNode;
				if (tlvn == null)
					return;

                // A node with no children and none left to load is never toggled; the double click
                // is passed to the owning view instead.
                if (tlvn.Nodes.HasUnloadedChilds == false && tlvn.Nodes.Count<=0)
                {
                    if (tlvn.TreeListView != null)
                        tlvn.TreeListView.RaiseDoubleClick(tlvn);
                    return;
                }

                // Toggles only when the point lies outside the expand slot; a click inside it has
                // already toggled through the mouse-down path.
                if (HitNodeSymbol(ref tlvn, ref rowIndex, ref colIndex, new Point(e.X, e.Y)) == false)
                {
                    tlvn.Toogle();
                    
                    if (tlvn.TreeListView != null)
                    {
                        // After toggling, both flags are set and the toggled node becomes the only
                        // selected node, as in ClickTreeNode.
                        tlvn.TreeListView.m_ExpandD = true;
                        tlvn.TreeListView.m_ExpandU = true;
                        tlvn.TreeListView.SelectedNodes = new TreeListViewNode[] {tlvn};
                    }
                }
			}
		}


        /// <summary>
        /// This method checks, if the mouse up is on the expand/collaps indent place
        /// </summary>
        /// <param name="rowIndex">number of the row where the treenode is</param>
        /// <param name="colIndex">number of the column</param>
        /// <param name="e">MouseEventParameter ( = position of mouse)</param>
        private void ClickTreeNode(int rowIndex, int colIndex , MouseEventArgs e)
        {
            TreeListViewNode tlvn = this.Grid.Model[rowIndex, colIndex].Tag as TreeListViewNode;
            // Nodes whose status means no expand box (0, 1 or 6) are ignored.
            if (tlvn == null || tlvn.TreeNodeStatus == c_StatusNoChild || tlvn.TreeNodeStatus == c_StatusLastChild || tlvn.TreeNodeStatus == c_StatusChild)
                return;

            if (HitNodeSymbol(ref tlvn, ref rowIndex, ref colIndex, new Point(e.X, e.Y)))
            {
                tlvn.Toogle();
                if (tlvn.TreeListView != null)
                {
                    tlvn.TreeListView.m_ExpandD = true;
                    tlvn.TreeListView.m_ExpandU = true;
                    tlvn.TreeListView.SelectedNodes = new TreeListViewNode[] { tlvn };
                }
            }

        }

        /// <summary>
        /// Checks, if the symbol expand/collaps treenode is hited
        /// </summary>
		private bool HitNodeSymbol(ref TreeListViewNode tlvn,ref int row, ref int col, Point point)
		{
			if (tlvn == null)
                return false;

            // The hit area is the 17 by 18 pixel slot that lies IndentLevel() levels right of the
            // cell's left edge, starting at the cell's top; for level 2 in a cell at X = 0 it
            // covers x 34 to 50. The ref parameters are only read.
            int x_Level = tlvn.IndentLevel();
            Rectangle rectCell = GetCellBoundsCore(row, col);
            int x_Space = rectCell.X  + m_IndentLevelSpace * x_Level;
            
            rectCell.X = x_Space;
            rectCell.Width =  m_IndentLevelSpace;
            rectCell.Height = m_LineHeight;
            return rectCell.Contains(point);
		}

		private bool IsExpanded(TreeListViewNode tlvn)
		{
			// Statuses 3 and 2 count as expanded.
			if (tlvn.TreeNodeStatus == c_StatusExpanded || tlvn.TreeNodeStatus == c_StatusLastExpandedChild)
				return true;
			return false;
		}

		/// <summary>
		/// This method just test, if the mouse is pressed
		/// </summary>
		protected override int OnHitTest(int rowIndex,int colIndex,MouseEventArgs e, Syncfusion.Windows.Forms.IMouseController controller)
		{
            // Returns 3 while any mouse button is pressed and 0 otherwise.
            if (e.Button != MouseButtons.None)
                return 3;
            return 0;
		}
		#endregion
	}

}
