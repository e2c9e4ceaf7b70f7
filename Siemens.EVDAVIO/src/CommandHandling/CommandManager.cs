using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Siemens.EVDAVIO.CommandHandling
{
	/// <summary>
	///   Runs the commands and keeps their undo and redo stacks. While serializing, the data
	///   state is saved to "&lt;log&gt;.kpd" and every command that runs is appended to the log
	///   file (not those a running command runs itself), so that after a crash the state can be
	///   loaded and the log replayed.
	/// </summary>
	public sealed class CommandManager
	{
		#region Fields

		private static readonly TraceSwitch s_traceSwitch = new TraceSwitch("CommandManager", "Ausführung und Protokoll der Kommandos");
		private static readonly CommandManager s_instance = new CommandManager();

		private const string c_undoEntry = "Undo";
		private const string c_redoEntry = "Redo";

		private Stack m_undoStack = new Stack();
		private Stack m_redoStack = new Stack();
		private string m_serializationFile = null;
		private bool m_replaying = false;
		private int m_running = 0;

		#endregion

		private CommandManager()
		{
		}

		public static CommandManager Instance
		{
			get { return s_instance; }
		}

		#region Execute, Undo, Redo

		/// <summary>
		///   Runs the command; an undoable one goes onto the undo stack and the redo stack is
		///   cleared
		/// </summary>
		public bool Execute(Command command)
		{
			if (command == null)
				return false;

			// a command run by a running command is not logged: the outer one runs it again on replay
			byte[] entry = m_running == 0 ? Serialize(command) : null;
			bool success;
			m_running++;
			try
			{
				success = command.Execute();
			}
			finally
			{
				m_running--;
			}
			if (!success)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceWarning, "Kommando fehlgeschlagen: " + command.NameStringId, "CommandManager.Execute");
				return false;
			}
			if (command.IsUndoable)
			{
				m_undoStack.Push(command);
				m_redoStack.Clear();
			}
			AppendToLog(entry);
			return true;
		}

		public bool Undo()
		{
			if (m_undoStack.Count == 0)
				return false;
			Command command = (Command)m_undoStack.Peek();
			if (!command.Undo())
				return false;
			m_redoStack.Push(m_undoStack.Pop());
			AppendToLog(Serialize(c_undoEntry));
			return true;
		}

		public bool Redo()
		{
			if (m_redoStack.Count == 0)
				return false;
			Command command = (Command)m_redoStack.Peek();
			if (!command.Redo())
				return false;
			m_undoStack.Push(m_redoStack.Pop());
			AppendToLog(Serialize(c_redoEntry));
			return true;
		}

		public void ClearCurrentStacks()
		{
			m_undoStack.Clear();
			m_redoStack.Clear();
		}

		#endregion

		#region Serialization

		/// <summary>
		///   Saves the data state next to the log file and starts a new, empty log
		/// </summary>
		public void StartSerializing(IProvideDataState state, string file)
		{
			m_serializationFile = null;
			if (state == null || file == null || file == string.Empty)
				return;
			try
			{
				if (!state.SaveDataState(file + ".kpd"))
				{
					Trace.WriteLineIf(s_traceSwitch.TraceError, "Datenstand konnte nicht gesichert werden: " + file + ".kpd", "CommandManager.StartSerializing");
					return;
				}
				File.WriteAllBytes(file, new byte[0]);
				m_serializationFile = file;
			}
			catch (Exception e)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, e.Message, "CommandManager.StartSerializing");
			}
		}

		public bool SerializationFileExists(string file)
		{
			return File.Exists(file);
		}

		/// <summary>
		///   Deletes the current log and its data state, and stops logging
		/// </summary>
		public void DeleteSerializationFile()
		{
			if (m_serializationFile == null)
				return;
			try
			{
				File.Delete(m_serializationFile);
				File.Delete(m_serializationFile + ".kpd");
			}
			catch (Exception e)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, e.Message, "CommandManager.DeleteSerializationFile");
			}
			m_serializationFile = null;
		}

		/// <summary>
		///   Loads the data state saved when the log was started and runs the logged commands,
		///   undos and redos again, in their order
		/// </summary>
		public bool DeserializeAndExecuteCommandQueue(IProvideDataState state, string file)
		{
			if (state == null || !File.Exists(file) || !state.LoadDataState(file + ".kpd"))
				return false;

			ClearCurrentStacks();
			m_replaying = true;
			try
			{
				BinaryFormatter formatter = new BinaryFormatter();
				using (FileStream stream = File.OpenRead(file))
				{
					while (stream.Position < stream.Length)
					{
						object entry = formatter.Deserialize(stream);
						bool success;
						if (entry is Command)
							success = Execute((Command)entry);
						else if (c_undoEntry.Equals(entry))
							success = Undo();
						else
							success = Redo();
						if (!success)
							return false;
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, e.Message, "CommandManager.DeserializeAndExecuteCommandQueue");
				return false;
			}
			finally
			{
				m_replaying = false;
			}
		}

		private byte[] Serialize(object entry)
		{
			if (m_serializationFile == null || m_replaying)
				return null;
			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					new BinaryFormatter().Serialize(stream, entry);
					return stream.ToArray();
				}
			}
			catch (SerializationException e)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, e.Message, "CommandManager.Serialize");
				return null;
			}
		}

		private void AppendToLog(byte[] entry)
		{
			if (entry == null || m_serializationFile == null)
				return;
			using (FileStream stream = new FileStream(m_serializationFile, FileMode.Append, FileAccess.Write))
				stream.Write(entry, 0, entry.Length);
		}

		#endregion
	}
}
