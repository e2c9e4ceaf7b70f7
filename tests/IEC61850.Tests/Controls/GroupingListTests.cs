/*
 * Tests GroupingList over a TestGrid with the two columns Name and Type. Each row is given as
 * "name/type", split into a string[] that becomes the node Tag and is shown through Vis. The tests
 * check that rows are sorted, that equal Name cells are merged into covered ranges and that
 * filters hide rows. They also check that a click selects every merged row and starts a drag
 * query, and that the Shift key state turns a drop into the move variant.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.EVDAVIO.Controls;
using Syncfusion.Windows.Forms.Grid;
using Xunit;

namespace IEC61850.Tests.Controls
{
	public class GroupingListTests
	{
		private static GroupingList List(TestGrid grid, params string[] rows)
		{
			GroupingList gl = new GroupingList(grid, null);
			// Each node's visualizer wraps the string[] stored in its Tag.
			gl.CreateVisualizer += n => new Vis(n.Tag);
			gl.AddColumn("Name");
			gl.AddColumn("Type");
			foreach (string row in rows)
				gl.Add(new GroupingListNode(row.Split('/')));
			return gl;
		}

		private static string Row(GroupingListNode node)
		{
			return string.Join("/", (string[])node.Tag);
		}

		[Fact]
		public void EqualFirstCellsAreMergedAndFiltersHideRows()
		{
			using (TestGrid grid = new TestGrid())
			{
				GroupingList gl = List(grid, "IED1/LD0", "IED2/", "IED1/CTRL");
				// Rows are sorted, so IED1/CTRL comes before IED1/LD0 even though it was added
				// last.
				Assert.Equal(new[] { "IED1/CTRL", "IED1/LD0", "IED2/" }, gl.VisibleRows.Select(Row));

				GridRangeInfo range;
				// In column 2, grid rows 1 and 2 (the two IED1 rows) form one covered range. Row 3
				// (IED2) is covered by no range.
				Assert.True(grid.CoveredRanges.Find(2, 2, out range));
				Assert.Equal(1, range.Top);
				Assert.Equal(2, range.Bottom);
				Assert.False(grid.CoveredRanges.Find(3, 2, out range));

				// The Filled condition on Type hides IED2, whose Type is empty.
				gl.FilterRows(new[] { "Type" }, new[] { FilterConditions.Filled });
				Assert.Equal(new[] { "IED1/CTRL", "IED1/LD0" }, gl.VisibleRows.Select(Row));
				Assert.Equal(3, grid.RowCount);         // two rows and the empty trailing row
			}
		}

		[Fact]
		public void AClickSelectsTheMergedRowsAndArmsTheDrag()
		{
			using (TestGrid grid = new TestGrid())
			{
				GroupingList gl = List(grid, "IED1/LD0", "IED2/PROT", "IED1/CTRL");
				gl.DragDropAllowed = true;
				object[] dragged = null;
				gl.QueryDrag += (s, objs) => { dragged = objs; return true; };

				// A click on row 2 in column 0 selects both rows of the merged IED1 group, and
				// QueryDrag receives both nodes.
				grid.Click(2, 0);
				Assert.Equal(new[] { "IED1/CTRL", "IED1/LD0" }, gl.SelectedNodes.Select(Row).OrderBy(r => r));
				Assert.Equal(2, dragged.Length);

				grid.Click(3, 3);                       // a cell of the Type column: column mode
				Assert.Equal("Type", gl.SelectedColumn);
				Assert.Equal("IED2/PROT", Row(gl.SelectedNodes.Single()));
			}
		}

		[Fact]
		public void ShiftTurnsADropIntoTheMoveVariant()
		{
			using (Form form = new Form())
			using (TestGrid grid = new TestGrid())
			{
				form.Controls.Add(grid);
				GroupingList gl = List(grid, "IED1/LD0", "IED2/PROT");
				gl.DragDropAllowed = true;
				DragDropAction action = DragDropAction.None;
				object[] targets = null;
				gl.DragDrop += a => { action = a.DragDropAction; targets = a.TargetParents; return true; };

				// Grid cell (2,2), offset by 5 pixels, in screen coordinates, because
				// DragEventArgs carries screen positions. Rows sort to IED1/LD0 then IED2/PROT, so
				// this is IED2's row.
				Point target = grid.PointToScreen(grid.RangeInfoToRectangle(GridRangeInfo.Cell(2, 2)).Location + new Size(5, 5));
				// 4 is the Shift bit of DragEventArgs.KeyState. 0 means no modifier key.
				foreach (int keyState in new[] { 0, 4 })
				{
					// DragDropEventArgs is built through a non-public constructor from the list,
					// null and the first visible row as the dragged node.
					DragDropEventArgs payload = (DragDropEventArgs)Activator.CreateInstance(typeof(DragDropEventArgs),
						BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { gl, null, new object[] { gl.VisibleRows[0] } }, null);
					grid.Drop(new DragEventArgs(new DataObject(payload), keyState, target.X, target.Y, DragDropEffects.All, DragDropEffects.Move));
					Assert.Equal(keyState == 4 ? DragDropAction.Move_Move : DragDropAction.Move_Add, action);
					Assert.Equal("IED2/PROT", Row((GroupingListNode)targets.Single()));
				}
			}
		}
	}
}
