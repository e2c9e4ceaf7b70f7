namespace Siemens.EVDAVIO.Controls
{
	using System.Windows.Forms;
	using System.Collections;

	#region Events
	/// <summary>
	/// A delegate to create a <see cref="ITreeListViewVisualizer"/> for a <see cref="TreeListViewNode"/>.
	/// </summary>
	public delegate ITreeListViewVisualizer EventHandlerCreateVisualizer(TreeListViewNode node);

	/// <summary>
	/// A delegate to create a <see cref="IGroupingListVisualizer"/> for a <see cref="GroupingListNode"/>.
	/// </summary>
	public delegate IGroupingListVisualizer EventHandlerCreateGroupingVisualizer(GroupingListNode node);

	/// <summary>
	/// A delegate to create a headercolumn in a <see cref="GroupingList"/>.
	/// </summary>
	public delegate string EventHandlerCreateColumnHeader(string columnkey);

	/// <summary>
	/// A delegate to perform an expansion or a collapse of a <see cref="TreeListViewNode"/>.
	/// </summary>
	public delegate void EventHandlerExpandCollapseNode(TreeListViewNode tlvn);

	/// <summary>
	/// A delegate to perform a doubleclick on a <see cref="TreeListView"/>.
	/// </summary>
	public delegate void EventHandlerDoubleClick(TreeListViewNode node);

	/// <summary>
	/// A delegate to perform a querydrag on a <see cref="TreeListView"/>.
	/// </summary>
	public delegate bool EventHandlerQueryDrag(object sender, object[] objects2move);

	/// <summary>
	/// A delegate to perform a dragover on a <see cref="TreeListView"/>.
	/// </summary>
	public delegate System.Windows.Forms.DragDropEffects EventHandlerDragOver(DragDropEventArgs args);

	/// <summary>
	/// A delegate to perform a dragdrop on a <see cref="TreeListView"/>.
	/// </summary>
	public delegate bool EventHandlerDragDrop(DragDropEventArgs args);

	/// <summary>
	/// A delegate to perform a selection of one or more nodes on a <see cref="TreeListView"/>.
	/// </summary>
	public delegate void EventHandlerSelectedNodes(TreeListView tlv, TreeListViewNode[] nodes);

	/// <summary>
	/// A delegate to perform a selection of one or more nodes on a <see cref="GroupingList"/>.
	/// </summary>
	public delegate void EventHandlerSelectedGroupListNodes(GroupingList gl, GroupingListNode[] nodes);

	#endregion

	#region Custom Enumerations
	/// <summary>
	/// An enumeration to enumerate all predefined drag&amp;drop-actions of a <see cref="TreeListView"/>.
	/// </summary>
	public enum DragDropAction
	{
		/// <summary>
		/// No action will done by dragdrop.
		/// </summary>
		None,

		/// <summary>
		/// Every draged node will be moved, otherwise every node with the same name will be replaced.
		/// If necessary, childnodes will be moved activly or replaced.
		/// </summary>
		Move,
		
		/// <summary>
		/// Every draged node will be replaced if there isn't a node with the same name. If necessary, 
		/// childnodes will be moved activly or replaced.
		/// </summary>
		MoveReplace,

		/// <summary>
		/// Every draged node will copied, otherwise every node with the same name will be replaced.
		/// If necessary, childnodes will be copied activly or replaced.
		/// </summary>
		Copy,

		/// <summary>
		/// Every draged node will copied if there isn't a node with the same name. If necessary, 
		/// childnodes will be copied activly or replaced.
		/// </summary>
		CopyReplace,

		/// <summary>
		/// A <see cref="Copy"/> dropped onto a <see cref="TreeListView"/> with Shift held.
		/// </summary>
		CopyAll,

		/// <summary>
		/// A <see cref="Move"/> dropped onto a <see cref="TreeListView"/> with Shift held.
		/// </summary>
		MoveAll,

		/// <summary>
		/// A copy dropped onto a <see cref="GroupingList"/> without Shift.
		/// </summary>
		Copy_Add,

		/// <summary>
		/// A copy dropped onto a <see cref="GroupingList"/> with Shift held.
		/// </summary>
		Copy_Move,

		/// <summary>
		/// A move dropped onto a <see cref="GroupingList"/> without Shift.
		/// </summary>
		Move_Add,

		/// <summary>
		/// A move dropped onto a <see cref="GroupingList"/> with Shift held.
		/// </summary>
		Move_Move,
	}

	/// <summary>
	/// An enumeration to describe the state of a <see cref="GroupingListNode"/> instance.
	/// </summary>
	public enum GroupingState
	{
		/// <summary>
		/// No Icon for the groups will be displayed.
		/// </summary>
		None = 0,

		/// <summary>
		/// An icon for open or closed groups will be displayed.
		/// </summary>
		Opened = 1,
		
		/// <summary>
		/// Icons for groups with a compression.
		/// </summary>
		Closed = 2
	}

	/// <summary>
	/// An enumeration to describe the state of a <see cref="TreeListViewNode"/> instance.
	/// </summary>
	public enum TreeListViewNodeEffects
	{
		/// <summary>
		/// No effect will displayed. 
		/// </summary>
		None = 0,

		/// <summary>
		/// The row of the node will be displayed in italics.
		/// </summary>
		Cut = 1,

		/// <summary>
		/// The row of the node will be displayed with a red marker.
		/// </summary>
		NotAvailable = 2,

		/// <summary>
		/// The row of the node will be displayed in grayed.
		/// </summary>
		Grayed = 4,

		/// <summary>
		/// The row of the node will be displayed in bold.
		/// </summary>
		Bold = 8
	}

	/// <summary>
	/// An enumeration to describe the state of a <see cref="GroupingListNode"/> instance.
	/// </summary>
	public enum GroupingListEffect
	{
		/// <summary>
		/// Stored for a column whose effect was removed before any was set: no bit set.
		/// </summary>
		The_Remove = 0,

		/// <summary>
		/// No effect will displayed. 
		/// </summary>
		None = 1,
		
		/// <summary>
		/// The row of the node will be displayed italics.
		/// </summary>
		Cutted = 2,
		
		/// <summary>
		/// The row of the node will be displayed bold.
		/// </summary>
		Copied = 4,

		/// <summary>
		/// The row of the node will be displayed with incomplete marker.
		/// </summary>
		Incomplete = 32,

		/// <summary>
		/// The row of the node will be displayed with highlighted in front of others.
		/// </summary>
		Highlighted = 64
	}

	/// <summary>
	/// An enumeration to describe the state of a <see cref="GroupingListFilter"/> instance.
	/// </summary>
	public enum FilterConditions
	{
		/// <summary>
		/// No filter will be used.
		/// </summary>
		None = 0,

		/// <summary>
		/// The rows will be filterred out, if the rows are filled.
		/// </summary>
		Empty = 1,

		/// <summary>
		/// The rows will be filterred out, if the rows are empty.
		/// </summary>
		Filled = 2,

		/// <summary>
		/// The rows will be filterred out, if the rows are complete.
		/// </summary>
		Incomplete = 3
	}
	#endregion

	#region Interface
	/// <summary>
	/// Interface for classes to support a own context menu for a <see cref="TreeListView"/>.
	/// </summary>
	public interface ISupportTLVContextMenu
	{
		/// <summary>
		/// Creates the TLV context menu entries in propper structure .
		/// </summary>
		/// <param name="tlv"><see cref="TreeListView"/> which raises the event.</param>
		ArrayList TLV_ContextMenu(TreeListView tlv);

		/// <summary>
		/// Creates the TLV context menu groups in propper structure.
		/// </summary>
		/// <param name="tlv"><see cref="TreeListView"/> which raises the event.</param>
		ArrayList TLV_ContextMenuGroups(TreeListView tlv);
	}

	/// <summary>
	/// Interface for classes to support a own context menu for a <see cref="GroupingList"/>.
	/// </summary>
	public interface ISupportGLContextMenu
	{
		/// <summary>
		/// Creates the GL context menu entries in propper structure.
		/// </summary>
		/// <param name="tlv"><see cref="GroupingList"/> which raises the event.</param>
		ArrayList GL_ContextMenu(GroupingList tlv);

		/// <summary>
		/// Creates the GL context menu groups in propper structure.
		/// </summary>
		/// <param name="tlv"><see cref="GroupingList"/> which raises the event.</param>
		ArrayList GL_ContextMenuGroups(GroupingList tlv);
	}

	/// <summary>
	/// Interface for visualizing a node of a <see cref="TreeListView"/>.
	/// </summary>
	public interface ITreeListViewVisualizer
	{
		/// <summary>
		/// Denotes the number of the icon in the <see cref="ImageList"/> to use for normal node.
		/// </summary>
		int Icon
		{
			get;
		}

		/// <summary>
		/// Denotes the number of the icon in the <see cref="ImageList"/> to use for selected node.
		/// </summary>
		int IconSelected
		{
			get;
		}

		/// <summary>
		/// Denotes the <see cref="ImageList"/> to use for node.
		/// </summary>
		ImageList ImageList
		{
			get;
		}

		/// <summary>
		/// Denotes a <see cref="Form"/> to be displayed while editing.
		/// </summary>
		Form Form 
		{
			get;
			set;
		}

		/// <summary>
		/// Denotes a <see cref="object"/> what is represented by the object.
		/// </summary>
		object Tag
		{
			get;
		}

		/// <summary>
		/// Retrieves the values for settings a row with the same head.
		/// </summary>
		/// <param name="colname">For this column the value will be returned.</param>
		/// <returns>The value of the current object.</returns>
		string GetCellValue(string colname);

		/// <summary>
		/// Updates the content of the row with the given <see cref="TreeListViewNodeEffects"/>.
		/// </summary>
		/// <param name="effect">Effect to use.</param>
		void UpdateEffect(TreeListViewNodeEffects effect);
	}

	/// <summary>
	/// Interface for visualizing a node of a <see cref="GroupingList"/>.
	/// </summary>
	public interface IGroupingListVisualizer
	{
		/// <summary>
		/// <see cref="Form"/> to be displayed while editing.
		/// </summary>
		Form Form 
		{
			get;
			set;
		}

		/// <summary>
		/// Represented instance.
		/// </summary>
		object Tag
		{
			get;
		}

		/// <summary>
		/// Retrieves the values for settings a row with the same head.
		/// </summary>
		/// <param name="colname">For this column the value will be returned.</param>
		/// <returns>The value of the current object.</returns>
		string GetCellValue(string colname);
	}
	#endregion
}
