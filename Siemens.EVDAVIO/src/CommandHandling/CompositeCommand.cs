using System;
using System.Collections;

namespace Siemens.EVDAVIO.CommandHandling
{
	/// <summary>
	///   A command made of other commands: m_commands holds them in the order they run,
	///   m_commandStack the ones that have run, so that Undo unwinds them in reverse order,
	///   each once. Redo runs Execute again.
	/// </summary>
	[Serializable]
	public class CompositeCommand : Command
	{
		protected ArrayList m_commands = new ArrayList();
		protected Stack m_commandStack = new Stack();

		protected void EnqueueCommand(Command command)
		{
			m_commands.Add(command);
		}

		/// <summary>
		///   Runs the queued commands in order; when one fails, those run so far are undone
		/// </summary>
		public override bool Execute()
		{
			m_commandStack.Clear();
			foreach (Command command in m_commands)
			{
				// a command that has already run on its own is not run again
				if (!command.ExecutionPermission)
					continue;
				if (!command.Execute())
				{
					UndoStack();
					return false;
				}
				m_commandStack.Push(command);
			}
			m_IsExecuted = true;
			return true;
		}

		public override bool Undo()
		{
			if (!UndoStack())
				return false;
			m_IsExecuted = false;
			return true;
		}

		private bool UndoStack()
		{
			while (m_commandStack.Count > 0)
			{
				Command command = (Command)m_commandStack.Pop();
				if (!command.Undo())
					return false;
			}
			return true;
		}
	}
}
