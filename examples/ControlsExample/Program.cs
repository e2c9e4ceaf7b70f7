/*
 * Builds a window with two Syncfusion grids, a tree docked left and a grouping list filling the
 * rest, and fills each through an EVDAVIO control. Each control gets a Visualizer for every node
 * from its CreateVisualizer handler. The Visualizer reads the node's tag as a two-string row.
 */
using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Siemens.EVDAVIO.Controls;

namespace ControlsExample
{
	/// <summary>
	/// Shows one TreeListView (a station with bays) and one GroupingList (IEDs whose equal names
	/// merge) side by side. Every row is a string[] {name, type}.
	/// </summary>
	class Visualizer : ITreeListViewVisualizer, IGroupingListVisualizer
	{
		private readonly string[] m_Values;

		public Visualizer(object tag)
		{
			// The node's tag is cast without a check, so every node tag must be a string[] with at
			// least two items.
			m_Values = (string[])tag;
		}

		public string GetCellValue(string colname)
		{
			// Only "Name" picks the first item; any other column name, "Type" included, gives the
			// second.
			return colname == "Name" ? m_Values[0] : m_Values[1];
		}

		public object Tag { get { return m_Values; } }
		public Form Form { get; set; }
		public int Icon { get { return -1; } }
		public int IconSelected { get { return -1; } }
		public ImageList ImageList { get { return null; } }
		public void UpdateEffect(TreeListViewNodeEffects effect) { }
	}

	static class Program
	{
		[STAThread]
		static void Main()
		{
			Form form = new Form();
			form.Text = "EVDAVIO controls";
			form.Width = 820;
			form.Height = 420;

			GridControl treeGrid = new GridControl();
			treeGrid.Dock = DockStyle.Left;
			treeGrid.Width = 400;
			GridControl listGrid = new GridControl();
			listGrid.Dock = DockStyle.Fill;
			// The Fill grid is added before the Left-docked one, so WinForms lays out the tree
			// first at 400 pixels and the list takes the remaining width.
			form.Controls.Add(listGrid);
			form.Controls.Add(treeGrid);

			TreeListView tree = new TreeListView(treeGrid, form);
			tree.CreateVisualizer += delegate(TreeListViewNode node) { return new Visualizer(node.Tag); };
			tree.MultiSelection = true;
			tree.AddColumn("Name");
			tree.AddColumn("Type");
			TreeListViewNode station = new TreeListViewNode(new string[] { "Substation", "Site" },
				new object[] { new string[] { "Bay 2", "Bay" }, new string[] { "Bay 1", "Bay" } });
			tree.Nodes.Add(station);
			// The breaker goes one level deeper, below the station's first child node.
			station.Nodes[0].Nodes.Add(new TreeListViewNode(new string[] { "Q0", "Breaker" }));
			station.Expand();

			GroupingList list = new GroupingList(listGrid, form);
			list.CreateVisualizer += delegate(GroupingListNode node) { return new Visualizer(node.Tag); };
			list.AddColumn("Name");
			list.AddColumn("Type");
			// IED1 is added twice with different types, LD0 and CTRL.
			list.Add(new GroupingListNode(new string[] { "IED1", "LD0" }));
			list.Add(new GroupingListNode(new string[] { "IED2", "PROT" }));
			list.Add(new GroupingListNode(new string[] { "IED1", "CTRL" }));

			Application.Run(form);
		}
	}
}
