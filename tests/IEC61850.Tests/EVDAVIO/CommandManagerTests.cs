/*
 * Checks that a composite command run through the shared CommandManager executes its parts in
 * order and is undone and redone as one step. The test commands append to and remove from the
 * static ListState.Items list, and Undo always removes the last item, so undoing is only right in
 * reverse order. The test resets that list and clears the manager's stacks first, because both
 * outlive a single test.
 */
using System;
using System.Collections;
using Siemens.EVDAVIO.CommandHandling;
using Xunit;

namespace IEC61850.Tests.EVDAVIO
{
	public class CommandManagerTests
	{
		/// <summary>The data the test commands change.</summary>
		class ListState
		{
			/// <summary>
			/// Static so that commands constructed independently all act on one list; the test
			/// assigns a fresh list before it runs.
			/// </summary>
			public static ArrayList Items = new ArrayList();
		}

		[Serializable]
		class AddItem : Command
		{
			string m_item;
			public AddItem(string item) { m_item = item; m_IsUndoable = true; }
			public override bool Execute() { ListState.Items.Add(m_item); return true; }
			/// <summary>
			/// Removes the last item rather than m_item, so it relies on being undone in the
			/// reverse order of Execute.
			/// </summary>
			public override bool Undo() { ListState.Items.RemoveAt(ListState.Items.Count - 1); return true; }
		}

		[Serializable]
		class AddTwice : CompositeCommand
		{
			public AddTwice(string item)
			{
				m_IsUndoable = true;
				AddItem add = new AddItem(item);
				// the same sub-command on both, as DeleteApplication does
				m_commands.Add(add);
				// The result "x", "a", "a2" shows that the sub-command added to m_commands runs
				// before the one passed to EnqueueCommand.
				EnqueueCommand(new AddItem(item + "2"));
			}
		}

		[Fact]
		public void CompositeRunsInOrderAndUndoesOnce()
		{
			ListState.Items = new ArrayList(new string[] { "x" });
			CommandManager.Instance.ClearCurrentStacks();

			Assert.True(CommandManager.Instance.Execute(new AddTwice("a")));
			Assert.Equal(new object[] { "x", "a", "a2" }, ListState.Items.ToArray());

			Assert.True(CommandManager.Instance.Undo());
			// A single Undo removes both "a2" and "a", which shows the composite is undone as one
			// unit.
			Assert.Equal(new object[] { "x" }, ListState.Items.ToArray());
			// The stacks were cleared and only one command ran, so there is nothing left to undo.
			Assert.False(CommandManager.Instance.Undo());

			Assert.True(CommandManager.Instance.Redo());
			Assert.Equal(new object[] { "x", "a", "a2" }, ListState.Items.ToArray());
		}
	}
}
