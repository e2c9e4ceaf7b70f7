using System;
using System.Collections;
using System.IO;
using Siemens.EVDAVIO.CommandHandling;
using Xunit;

namespace IEC61850.Tests.EVDAVIO
{
	public class CommandManagerTests
	{
		/// <summary>The data the test commands change; saved and loaded as one line of text.</summary>
		class ListState : IProvideDataState
		{
			public static ArrayList Items = new ArrayList();

			public bool SaveDataState(string path)
			{
				File.WriteAllText(path, string.Join(",", (string[])Items.ToArray(typeof(string))));
				return true;
			}

			public bool LoadDataState(string path)
			{
				string text = File.ReadAllText(path);
				Items = new ArrayList(text.Length == 0 ? new string[0] : text.Split(','));
				return true;
			}
		}

		[Serializable]
		class AddItem : Command
		{
			string m_item;
			public AddItem(string item) { m_item = item; }
			public override bool Execute() { ListState.Items.Add(m_item); return true; }
			public override bool Undo() { ListState.Items.RemoveAt(ListState.Items.Count - 1); return true; }
		}

		[Serializable]
		class AddTwice : CompositeCommand
		{
			public AddTwice(string item)
			{
				AddItem add = new AddItem(item);
				// the same sub-command on both, as DeleteApplication does
				m_commands.Add(add);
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
			Assert.Equal(new object[] { "x" }, ListState.Items.ToArray());
			Assert.False(CommandManager.Instance.Undo());

			Assert.True(CommandManager.Instance.Redo());
			Assert.Equal(new object[] { "x", "a", "a2" }, ListState.Items.ToArray());
		}

		[Fact]
		public void LogIsReplayedIntoFreshState()
		{
			string log = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".kpc");
			ListState state = new ListState();
			ListState.Items = new ArrayList(new string[] { "start" });
			CommandManager.Instance.StartSerializing(state, log);
			CommandManager.Instance.Execute(new AddItem("b"));
			CommandManager.Instance.Execute(new AddTwice("c"));
			CommandManager.Instance.Undo();
			CommandManager.Instance.Execute(new AddItem("d"));
			object[] expected = ListState.Items.ToArray();

			ListState.Items = new ArrayList();
			Assert.True(CommandManager.Instance.SerializationFileExists(log));
			Assert.True(CommandManager.Instance.DeserializeAndExecuteCommandQueue(state, log));
			Assert.Equal(new object[] { "start", "b", "d" }, expected);
			Assert.Equal(expected, ListState.Items.ToArray());

			CommandManager.Instance.DeleteSerializationFile();
			Assert.False(File.Exists(log));
			Assert.False(File.Exists(log + ".kpd"));
		}
	}
}
