/*
 * Drives a TreeListView through a TestGrid with clicks, key presses and direct node calls, and
 * checks the grid's visible rows after each step. Node builds a node from its cell texts and its
 * children's cell texts. View registers the visualizer factory and two columns, which must happen
 * before nodes are added. Names reads the first-column text of every data row. Together these show
 * that children are sorted, that clicking the header again reverses the order, that only one root
 * stays open, and that the selection stays on its node when rows shift.
 */
using System.Linq;
using System.Windows.Forms;
using Siemens.EVDAVIO.Controls;
using Xunit;

namespace IEC61850.Tests.Controls
{
	public class TreeListViewTests
	{
		/// <summary>
		/// Each child is given by name only and gets the same second cell "T" as its parent, so
		/// every row has one text per column.
		/// </summary>
		private static TreeListViewNode Node(string name, params string[] children)
		{
			// Each child's string[] is cast to object, so the second argument is an object[] with
			// one cell array per child.
			return new TreeListViewNode(new[] { name, "T" }, children.Select(c => (object)new[] { c, "T" }).ToArray());
		}

		private static TreeListView View(TestGrid grid)
		{
			TreeListView tlv = new TreeListView(grid, null);
			tlv.CreateVisualizer += n => new Vis(n.Tag);
			tlv.AddColumn("Name");
			tlv.AddColumn("Type");
			return tlv;
		}

		private static string[] Names(TestGrid grid)
		{
			// The range starts at 1 because row 0 is the header, the row the sort test clicks;
			// with "Station" expanded over three children it reads rows 1 to 4.
			return Enumerable.Range(1, grid.RowCount).Select(r => grid[r, 1].Text).ToArray();
		}

		[Fact]
		public void ExpandCollapseAndSortChangeTheRows()
		{
			using (TestGrid grid = new TestGrid())
			{
				TreeListView tlv = View(grid);
				TreeListViewNode root = Node("Station", "b", "c", "a");
				tlv.Nodes.Add(root);
				Assert.Equal(new[] { "Station" }, Names(grid));

				grid.Click(1, 1, 8);                    // the +/- box
				Assert.True(root.IsExpanded);
				// The children were added as b, c, a but appear as a, b, c, so expanding shows
				// them in ascending order.
				Assert.Equal(new[] { "Station", "a", "b", "c" }, Names(grid));

				grid.Click(0, 1);                       // header: same column again sorts descending
				Assert.Equal(new[] { "Station", "c", "b", "a" }, Names(grid));

				root.Collapse();
				// Collapsing hides the children again, after the sort direction has been changed.
				Assert.Equal(new[] { "Station" }, Names(grid));
			}
		}

		[Fact]
		public void ExpandingARootClosesTheOtherRoot()
		{
			using (TestGrid grid = new TestGrid())
			{
				TreeListView tlv = View(grid);
				TreeListViewNode a = Node("A", "a1", "a2"), b = Node("B", "b1");
				tlv.Nodes.Add(a);
				tlv.Nodes.Add(b);
				a.Expand();
				Assert.Equal(new[] { "A", "a1", "a2", "B" }, Names(grid));

				// A and B are both roots, and expanding B closes A, so a1 and a2 drop out and b1
				// follows B.
				b.Expand();
				Assert.False(a.IsExpanded);
				Assert.Equal(new[] { "A", "B", "b1" }, Names(grid));
			}
		}

		[Fact]
		public void MouseAndKeysSelectRowsAndTheSelectionFollowsItsNode()
		{
			using (TestGrid grid = new TestGrid())
			{
				TreeListView tlv = View(grid);
				TreeListViewNode root = Node("Station", "a", "c");
				tlv.Nodes.Add(root);
				root.Expand();
				TreeListViewNode[] raised = null;
				// The handler keeps only the last set of nodes raised, so after the key press it
				// holds the node selected by Down.
				tlv.SelectedNodesEvent += (v, nodes) => raised = nodes;

				grid.Click(2, 1);
				Assert.Equal("a", tlv.SelectedNodes.Single().Text);

				grid.Press(Keys.Down);
				Assert.Equal("c", tlv.SelectedNodes.Single().Text);
				Assert.Same(tlv.SelectedNodes[0], raised.Single());

				root.Nodes.Add(new TreeListViewNode(new[] { "b", "T" }));   // sorts in above "c"
				Assert.Equal(new[] { "Station", "a", "b", "c" }, Names(grid));
				// "c" has moved from row 3 to row 4, but it is still the selected node.
				Assert.Equal("c", tlv.SelectedNodes.Single().Text);

				grid.Press(Keys.Up);
				// Up from "c" reaches the newly inserted "b", so key navigation uses the rows in
				// their new order.
				Assert.Equal("b", tlv.SelectedNodes.Single().Text);
			}
		}
	}
}
