using System;
using System.Resources;
using System.Reflection;

namespace Siemens.Fenbelia.IEC61850Msg
{
	/// <summary>
	///   Texts of the resource table MessageTable, read as MessageBox reads them: "key.Text" and
	///   "key.Title"
	/// </summary>
	public sealed class MessageTable
	{
		private static ResourceManager s_ResMgr =
			new ResourceManager("Siemens.Fenbelia.IEC61850Msg.MessageTable",
			Assembly.GetExecutingAssembly());

		private MessageTable()
		{
		}

		/// <summary>
		///   The text of key, formatted with args when there are any. A key without ".Text" gives
		///   "Unknown.Text" formatted with the key, as MessageBox does.
		/// </summary>
		public static string GetText(string key, params object[] args)
		{
			string text = s_ResMgr.GetString(key + ".Text");
			if (text == null)
				return String.Format(s_ResMgr.GetString("Unknown.Text"), key);

			if (args != null && args.Length > 0)
				text = String.Format(text, args);
			return text.Replace("\\n", "\r\n");
		}

		/// <summary>
		///   The title of key; an empty string when the key has no ".Title"
		/// </summary>
		public static string GetTitle(string key)
		{
			string title = s_ResMgr.GetString(key + ".Title");
			if (title == null)
				title = String.Empty;
			return title;
		}
	}
}
