// Stand-in for the Syncfusion XP menus (Tools.XPMenus): menu items and a popup menu, shown as a
// Windows Forms ContextMenuStrip.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	public class BarItem
	{
		public BarItem()
		{
			Enabled = true;
		}

		public BarItem(string text) : this()
		{
			Text = text;
		}

		public string Text { get; set; }
		public bool Enabled { get; set; }

		public event EventHandler Click;

		public void PerformClick()
		{
			if (Enabled && Click != null) Click(this, EventArgs.Empty);
		}
	}

	public class BarItems : CollectionBase
	{
		public void AddRange(ICollection items)
		{
			foreach (BarItem item in items)
				List.Add(item);
		}
	}

	public class ParentBarItem : BarItem
	{
		private readonly BarItems m_Items = new BarItems();
		private readonly ArrayList m_GroupStarts = new ArrayList();

		public ParentBarItem(string text) : base(text)
		{
		}

		public BarItems Items { get { return m_Items; } }

		/// <summary>A separator is shown before the item.</summary>
		public void BeginGroupAt(BarItem item)
		{
			if (!m_GroupStarts.Contains(item)) m_GroupStarts.Add(item);
		}

		internal bool IsGroupStart(BarItem item)
		{
			return m_GroupStarts.Contains(item);
		}
	}

	public class PopupMenu
	{
		public ParentBarItem ParentBarItem { get; set; }

		public void Show(Control control, Point location)
		{
			if (ParentBarItem == null) return;
			ContextMenuStrip strip = new ContextMenuStrip();
			Fill(strip.Items, ParentBarItem);
			strip.Show(control, location);
		}

		private static void Fill(ToolStripItemCollection target, ParentBarItem parent)
		{
			foreach (BarItem item in parent.Items)
			{
				if (target.Count > 0 && parent.IsGroupStart(item)) target.Add(new ToolStripSeparator());
				ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text);
				menuItem.Enabled = item.Enabled;
				BarItem barItem = item;
				menuItem.Click += delegate { barItem.PerformClick(); };
				if (item is ParentBarItem) Fill(menuItem.DropDownItems, (ParentBarItem)item);
				target.Add(menuItem);
			}
		}
	}
}
