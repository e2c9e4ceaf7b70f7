using System;

namespace Siemens.EVDAVIO.CommandHandling
{
	/// <summary>
	///   Base of all undoable commands. A command is set up by its Initialize method and run
	///   by the CommandManager; it is serialized into the command log before it runs.
	/// </summary>
	[Serializable]
	public class Command
	{
		#region Fields

		protected bool m_IsUndoable = false;
		protected bool m_IsExecuted = false;
		private string m_NameStringId = string.Empty;
		private string m_ErrorMessage = string.Empty;
		private bool m_IsLeaf = false;
		private bool m_ExecutionPermission = true;

		#endregion

		#region Properties

		/// <summary>
		///   Resource key of the command's name, e.g. "Commands.AddSubNetwork"
		/// </summary>
		public string NameStringId
		{
			get { return m_NameStringId; }
			set { m_NameStringId = value; }
		}

		/// <summary>
		///   Resource key of the error of the last run, empty when there was none
		/// </summary>
		public string ErrorMessage
		{
			get { return m_ErrorMessage; }
			set { m_ErrorMessage = value; }
		}

		/// <summary>
		///   true when the command runs as a part of another command
		/// </summary>
		public bool IsLeaf
		{
			get { return m_IsLeaf; }
			set { m_IsLeaf = value; }
		}

		/// <summary>
		///   false while the command has already run on its own and a composite holding it
		///   must not run it again
		/// </summary>
		public bool ExecutionPermission
		{
			get { return m_ExecutionPermission; }
			set { m_ExecutionPermission = value; }
		}

		public bool IsUndoable
		{
			get { return m_IsUndoable; }
		}

		#endregion

		#region Virtual methods

		public virtual bool Initialize()
		{
			return true;
		}

		public virtual bool Execute()
		{
			return false;
		}

		public virtual bool Undo()
		{
			return false;
		}

		/// <summary>
		///   Repeats an undone command; by default it runs again
		/// </summary>
		public virtual bool Redo()
		{
			return Execute();
		}

		#endregion
	}
}
