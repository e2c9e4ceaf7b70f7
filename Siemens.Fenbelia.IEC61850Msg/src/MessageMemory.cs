using System;
using System.Collections;
using System.Windows.Forms;

namespace Siemens.Fenbelia.IEC61850Msg
{
	/// <summary>
	///   Answers the user gave to messages marked "do not show again" in the MessageBoxForm;
	///   such messages are not shown again while the program runs, their answer is returned
	/// </summary>
	public sealed class MessageMemory
	{
		private static MessageMemory s_instance = new MessageMemory();
		private Hashtable m_answers = Hashtable.Synchronized(new Hashtable());

		private MessageMemory()
		{
		}

		public static MessageMemory Instance
		{
			get { return s_instance; }
		}

		public bool IsSilent(string key)
		{
			return m_answers.ContainsKey(key);
		}

		public DialogResult GetMessageAnswer(string key)
		{
			return (DialogResult)m_answers[key];
		}

		internal void SetMessageAnswer(string key, DialogResult answer)
		{
			m_answers[key] = answer;
		}
	}
}
