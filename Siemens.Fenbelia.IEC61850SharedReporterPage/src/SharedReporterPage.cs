using System;
using System.Windows.Forms;

using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850SharedReporterPage
{
	/// <summary>
	///   Report page shared by the programs: sections with messages. The page is written through
	///   the trace, so it lands in the program's trace file, each line under the category "Report".
	/// </summary>
	public static class SharedReporterPage
	{
		#region constants
		private const string Category = "Report";
		private const string Indent = "  ";
		#endregion constants

		#region methods
		/// <summary>
		///   Opens a section with the given title
		/// </summary>
		public static void BeginSection(string title)
		{
			Trace.WriteLine("=== " + title + " ===", Category);
		}

		/// <summary>
		///   Appends a message to the current section, indented by indent steps
		/// </summary>
		public static void AddMessage(string text, int indent, FenbeliaMessageType type)
		{
			string line = String.Empty;
			for (int i = 0; i < indent; i++)
				line += Indent;

			string mark = GetMark(type);
			if (mark.Length > 0)
				line += mark + " ";

			Trace.WriteLine(line + text, Category);
		}

		/// <summary>
		///   Appends a message that must stay on one line; the trace file never wraps lines, so
		///   it is written as AddMessage writes it
		/// </summary>
		public static void AddMessageNoWordWrap(string text, int indent, FenbeliaMessageType type)
		{
			AddMessage(text, indent, type);
		}

		/// <summary>
		///   Appends an empty line
		/// </summary>
		public static void AddLine()
		{
			Trace.WriteLine(String.Empty, Category);
		}

		/// <summary>
		///   Closes the current section; a non-empty text is its closing message
		/// </summary>
		public static void EndSection(string text, FenbeliaMessageType type)
		{
			if (text != null && text.Length > 0)
				AddMessage(text, 0, type);

			Trace.WriteLine("=== ===", Category);
		}

		/// <summary>
		///   The message type that matches the icon of a message box
		/// </summary>
		public static FenbeliaMessageType GetFenbeliaMessageTypeFromIcon(MessageBoxIcon icon)
		{
			// Hand/Stop, Exclamation and Asterisk have the same values as Error, Warning and
			// Information
			switch (icon)
			{
				case MessageBoxIcon.Error:
					return FenbeliaMessageType.Error;
				case MessageBoxIcon.Warning:
					return FenbeliaMessageType.Warning;
				case MessageBoxIcon.Information:
					return FenbeliaMessageType.Information;
				case MessageBoxIcon.Question:
					return FenbeliaMessageType.Message;
				default:
					return FenbeliaMessageType.Status;
			}
		}

		private static string GetMark(FenbeliaMessageType type)
		{
			switch (type)
			{
				case FenbeliaMessageType.Error:
					return "[Error]";
				case FenbeliaMessageType.Warning:
					return "[Warning]";
				case FenbeliaMessageType.Information:
					return "[Info]";
				case FenbeliaMessageType.ImportantInformation:
					return "[Important]";
				case FenbeliaMessageType.ListItem:
					return "*";
				default:
					return String.Empty;
			}
		}
		#endregion methods
	}
}
