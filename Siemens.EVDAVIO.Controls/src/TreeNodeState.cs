namespace Siemens.EVDAVIO.Controls
{
	/// <remarks>
	/// Defines the states of a <see cref="TreeListViewNode"/> and the images used to display them.
	/// States ending with L denote the last node of a collection, states ending with T any other node.
	/// </remarks>
	public sealed class TreeNodeState
	{
		/// <summary>
		/// Constant for no values.
		/// </summary>
		public const int None = -1;

		/// <summary>
		/// Specifies an image for a last node with no child nodes.
		/// </summary>
		public const int NoChildrenL = 0;

		/// <summary>
		/// Specifies an image for a node with no child nodes which is not the last one.
		/// </summary>
		public const int NoChildrenT = 1;

		/// <summary>
		/// Specifies an image for an opened last node with child nodes.
		/// </summary>
		public const int OpenedL = 2;

		/// <summary>
		/// Specifies an image for an opened node with child nodes which is not the last one.
		/// </summary>
		public const int OpenedT = 3;

		/// <summary>
		/// Specifies an image for a closed last node with child nodes.
		/// </summary>
		public const int ClosedL = 4;

		/// <summary>
		/// Specifies an image for a closed node with child nodes which is not the last one.
		/// </summary>
		public const int ClosedT = 5;

		/// <summary>
		/// Specifies an empty image.
		/// </summary>
		public const int Blank = 6;

		/// <summary>
		/// Specifies an image for a bend.
		/// </summary>
		public const int Line = 7;

		/// <summary>
		/// Specifies an image for a ascending sorting.
		/// </summary>
		public const int ArrowAsc = 8;

		/// <summary>
		/// Specifies an image for a descending sorting.
		/// </summary>
		public const int ArrowDesc = 9;

		/// <summary>
		/// Constructor deactivated.
		/// </summary>
		private TreeNodeState()
		{}

		/// <summary>
		/// Changes the state of an node.
		/// </summary>
		/// <param name="state">The current state.</param>
		/// <returns>The new state of the node.</returns>
		public static int ChangeExpandState(int state)
		{
			// This toggles between Opened and Closed and keeps the L/T position. NoChildren and
			// the other values pass through unchanged.
			if (state == ClosedL)
			{
				return(OpenedL);
			}
			if (state == OpenedL)
			{
				return(ClosedL);
			}
			if (state == ClosedT)
			{
				return(OpenedT);
			}
			if (state == OpenedT)
			{
				return(ClosedT);
			}
			return(state);
		}

		/// <summary>
		/// Changes the state of an node.
		/// </summary>
		/// <param name="state">The current state.</param>
		/// <returns>The new state of the node.</returns>
		public static int ChangeLastElementState(int state)
		{
			// This swaps L and T while keeping the child and expand state. Applying it twice
			// returns the original state.
			if (state == ClosedL)
			{
				return(ClosedT);
			}
			if (state == NoChildrenL)
			{
				return(NoChildrenT);
			}
			if (state == OpenedL)
			{
				return(OpenedT);
			}
			if (state == ClosedT)
			{
				return(ClosedL);
			}
			if (state == NoChildrenT)
			{
				return(NoChildrenL);
			}
			if (state == OpenedT)
			{
				return(OpenedL);
			}
			return(state);
		}

		/// <summary>
		/// Collapses the current state of an node.
		/// </summary>
		/// <param name="state">The current state.</param>
		/// <returns>The new state of the node.</returns>
		public static int Collapse(int state)
		{
			if (state == OpenedL)
			{
				return(ClosedL);
			}
			if (state == OpenedT)
			{
				return(ClosedT);
			}
			return(state);
		}

		/// <summary>
		/// Expands the current state of an node.
		/// </summary>
		/// <param name="state">The current state.</param>
		/// <returns>The new state of the node.</returns>
		public static int Expand(int state)
		{
			if (state == ClosedL)
			{
				return(OpenedL);
			}
			if (state == ClosedT)
			{
				return(OpenedT);
			}
			return(state);
		}

		/// <summary>
		/// Changes the state of the node to have a children.
		/// </summary>
		/// <param name="state">The current state.</param>
		/// <returns>The new state of the node.</returns>
		public static int ChangeHaveChildState(int state)
		{
			// This is a toggle rather than a one-way set: NoChildren goes to Closed, and Opened or
			// Closed goes back to NoChildren, which drops the expanded state.
			if (state == NoChildrenL)
			{
				return(ClosedL);
			}
			if (state == NoChildrenT)
			{
				return(ClosedT);
			}
			if (state == OpenedL)
			{
				return(NoChildrenL);
			}
			if (state == OpenedT)
			{
				return(NoChildrenT);
			}
			if (state == ClosedL)
			{
				return(NoChildrenL);
			}
			if (state == ClosedT)
			{
				return(NoChildrenT);
			}
			return(state);
		}

		/// <summary>
		/// Changes the state of the node to have unloaded children.
		/// </summary>
		/// <param name="state">The current state.</param>
		/// <returns>The new state of the node.</returns>
		public static int ChangeUnloadedChildState(int state)
		{
			// The mapping is the same as ChangeHaveChildState, so a node with both loaded and
			// unloaded children can be toggled twice.
			if (state == NoChildrenL)
			{
				return(ClosedL);
			}
			if (state == NoChildrenT)
			{
				return(ClosedT);
			}
			if (state == OpenedL)
			{
				return(NoChildrenL);
			}
			if (state == OpenedT)
			{
				return(NoChildrenT);
			}
			if (state == ClosedL)
			{
				return(NoChildrenL);
			}
			if (state == ClosedT)
			{
				return(NoChildrenT);
			}
			return(state);
		}
	}
}
