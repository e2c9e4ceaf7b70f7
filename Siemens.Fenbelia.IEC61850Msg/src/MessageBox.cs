/*
 * Shows localized messages looked up by a resource key, sending each one to trace output, a shared
 * report page and a modal dialog according to static switches. Each Show overload stores its
 * format arguments and has LoadStrings fill the shared text, title and help fields from the
 * MessageTable resources. It then writes trace and report entries before deciding on a dialog. A
 * key that MessageMemory marks silent returns its remembered answer instead of opening the form,
 * and when Off is set or Dialog is cleared the call returns OK. The Get methods read raw resource
 * strings with no formatting or fallback.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using Siemens.Fenbelia.IEC61850SharedReporterPage;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Msg
{
	public sealed class MessageBox
	{
        private const int ColumnWidth = 300;

		private static ResourceManager s_ResMgr = 
			new ResourceManager("Siemens.Fenbelia.IEC61850Msg.MessageTable", 
			Assembly.GetExecutingAssembly());
		/// <summary>
		/// Output switches; by default only dialogs are shown.
		/// </summary>
		private static bool s_off = false;
		private static bool s_dialog = true;
		private static bool s_trace = false;
		private static bool s_report = false;
		/// <summary>
		/// Arguments and strings from the most recent call; every Show and Get method overwrites
		/// them, so they describe only the last message.
		/// </summary>
		private static Object[] s_args = null;
		private static string s_text;
		private static string s_title;
		private static string s_help;

        private const string ReportKey = "Common";

		private static System.Windows.Forms.Form m_parentForm = null;
		public static System.Windows.Forms.Form ParentForm
		{
			get
			{
				return m_parentForm;
			}
			set
			{
				m_parentForm = value;
			}
		}

		/// <summary>
		/// Off wins over the three output switches: setting it true clears them, and turning any of
		/// them on clears Off. Setting Off back to false restores none of them, so Dialog must be
		/// set again before dialogs reappear.
		/// </summary>
		public static bool Off
		{
			get
			{
				return s_off;
			}
			set
			{
				s_off = value;

				if (value)
				{
					s_dialog = false;
					s_report = false;
					s_trace = false;
				}
			}
		}
		public static bool Dialog
		{
			get
			{
				return s_dialog;
			}
			set
			{
				s_dialog = value;

				if (value)
					s_off = false;
			}
		}
		public static bool Report
		{
			get
			{
				return s_report;
			}
			set
			{
				s_report = value;

				if (value)
					s_off = false;
			}
		}
		public static bool Trace
		{
			get
			{
				return s_trace;
			}
			set
			{
				s_trace = value;

				if (value)
					s_off = false;
			}
		}

		/// <summary>
		/// Switches both culture properties of the calling thread and rebuilds the resource manager
		/// so later lookups use the new language; an empty string leaves everything unchanged.
		/// </summary>
		public static string CultureInfo
		{
			set
			{
				if (value == String.Empty)
					return;

				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(value, false);
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(value, false);
				s_ResMgr = new ResourceManager("Siemens.Fenbelia.IEC61850Msg.MessageTable", Assembly.GetExecutingAssembly());
			}
		}

		/// <summary>
		/// Fills s_text, s_title and s_help for resKey using s_args, which must be set first by the
		/// calling Show overload.
		/// </summary>
		private static void LoadStrings(string resKey)
		{
			s_text = s_ResMgr.GetString(resKey + ".Text");
			// A missing text falls back to the Unknown entry with the key as its only format
			// argument; the caller's arguments and the line-break replacement are not applied
			// then.
			if (s_text == null)
			{
				s_text  = s_ResMgr.GetString("Unknown.Text");
				s_text  = String.Format(s_text, resKey);
			}
			else
			{
				// Formatting runs only when there is at least one argument, so a null or empty
				// array leaves braces in the text as they are. Resources store line breaks as a
				// backslash followed by n; for example "Saved {0}.\nDone" with args {3} becomes
				// "Saved 3." and "Done" on two lines.
				if (s_args != null && s_args.Length > 0)
					s_text = String.Format(s_text, s_args);
				s_text = s_text.Replace("\\n", "\r\n");
			}
			s_title = s_ResMgr.GetString(resKey + ".Title");
			if (s_title == null)
			{
				s_title = s_ResMgr.GetString("Unknown.Title");
				s_title = String.Format(s_title, resKey);
			}
			// Help is optional and may stay null when passed on to the form.
			s_help	= s_ResMgr.GetString(resKey + ".Help");
			if (s_help != null)
				s_help  = s_help.Replace("\\n", "\r\n");
		}

		/// <summary>
		/// Private constructor: this class does not need to be instantiated
		/// </summary>
		private MessageBox()
		{
		}

		/// <summary>
		/// The null binds to the params array, so the text is shown without String.Format.
		/// </summary>
		public static System.Windows.Forms.DialogResult Show(string resKey)
		{
			return Show(resKey, null);
		}

		public static DialogResult Show(string resKey, System.Windows.Forms.MessageBoxButtons buttons)
		{
			return Show(resKey, buttons, null);
		}

		public static DialogResult Show(string resKey, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
		{
			return Show(resKey, buttons, icon, null);
		}

		public static DialogResult Show(string resKey,
			System.Windows.Forms.MessageBoxButtons buttons,
			System.Windows.Forms.MessageBoxIcon icon,
			DefaultButton defaultButton)
		{
			return Show(resKey, buttons, icon, defaultButton, null);
		}

		/// <summary>
		/// Order is trace, report, then either a remembered answer or a dialog owned by ParentForm.
		/// The other args overloads repeat these steps and differ only in what they hand to the
		/// form.
		/// </summary>
		public static DialogResult Show(string resKey, params Object[] args)
		{
			if (!Off)
			{
				s_args = args;
				LoadStrings(resKey);

				if (Trace)
					Siemens.EVDAVIO.Trace.WriteLine(s_text, s_title);

				if (Report)
				{
					SharedReporterPage.BeginSection(s_title);
					SharedReporterPage.AddMessage(s_text,0 , FenbeliaMessageType.Status);
					SharedReporterPage.EndSection(String.Empty , FenbeliaMessageType.Status );
				}

				// Trace and report entries are written before this check, so a message answered
				// from memory still leaves a log record.
				if (MessageMemory.Instance.IsSilent(resKey))
				{
					// answer is already defined <= no dialog needs to be shown
					return MessageMemory.Instance.GetMessageAnswer(resKey);
				} 
				else 
				{
					// no answer defined <= dialog needs to be shown

					if (Dialog)
						{
							MessageBoxForm msg = new MessageBoxForm(resKey, s_text, s_title, s_help);
							return msg.ShowDialog(m_parentForm);
						}
				}

			}
			// Reached when Off is set, or when Dialog is false and no answer is remembered.
			return DialogResult.OK;
		}

		public static DialogResult Show(string resKey,
			System.Windows.Forms.MessageBoxButtons buttons,
			params Object[] args)
		{
			if (!Off)
			{
				s_args = args;
				LoadStrings(resKey);

				if (Trace)
					Siemens.EVDAVIO.Trace.WriteLine(s_text, s_title);

				if (Report)
				{
					SharedReporterPage.BeginSection(s_title);
					SharedReporterPage.AddMessage(s_text,0 , FenbeliaMessageType.Status);
					SharedReporterPage.EndSection(String.Empty , FenbeliaMessageType.Status );
				}

				if (MessageMemory.Instance.IsSilent(resKey))
				{
					// answer is already defined <= no dialog needs to be shown
					return MessageMemory.Instance.GetMessageAnswer(resKey);
				} 
				else 
				{
					// no answer defined <= dialog needs to be shown

					if (Dialog)
						{
							MessageBoxForm msg = new MessageBoxForm(resKey, s_text, s_title, s_help, buttons);
							return msg.ShowDialog(m_parentForm);
						}
				}
			}
			return DialogResult.OK;
		}

		public static DialogResult Show(string resKey,
			System.Windows.Forms.MessageBoxButtons buttons,
			System.Windows.Forms.MessageBoxIcon icon,
			params Object[] args)
		{
			if (!Off)
			{
				s_args = args;
				LoadStrings(resKey);

				if (Trace)
					Siemens.EVDAVIO.Trace.WriteLine(s_text, s_title);

				if (Report)
				{
                    // Only this overload maps the icon to the report's message type; the others
                    // always report Status.
                    FenbeliaMessageType type = SharedReporterPage.GetFenbeliaMessageTypeFromIcon(icon);

					SharedReporterPage.BeginSection(s_title);	
					SharedReporterPage.AddMessage(s_text,0 , type);
					SharedReporterPage.EndSection(String.Empty , FenbeliaMessageType.Status );
				}

				if (MessageMemory.Instance.IsSilent(resKey))
				{
					// answer is already defined <= no dialog needs to be shown
					return MessageMemory.Instance.GetMessageAnswer(resKey);
				} 
				else 
				{
					// no answer defined <= dialog needs to be shown

					if (Dialog)
						{
							MessageBoxForm msg = new MessageBoxForm(resKey, s_text, s_title, s_help, buttons, icon);
							return msg.ShowDialog(m_parentForm);
						}
				}
			}
			return System.Windows.Forms.DialogResult.OK;
		}

		public static DialogResult Show(string resKey,
			System.Windows.Forms.MessageBoxButtons buttons,
			System.Windows.Forms.MessageBoxIcon icon,
			DefaultButton defaultButton,
			params Object[] args)
		{
			if (!Off)
			{
				s_args = args;
				LoadStrings(resKey);

				if (Trace)
					Siemens.EVDAVIO.Trace.WriteLine(s_text, s_title);

				if (Report)
				{
					SharedReporterPage.BeginSection(s_title);
					SharedReporterPage.AddMessage(s_text,0 , FenbeliaMessageType.Status);
					SharedReporterPage.EndSection(String.Empty , FenbeliaMessageType.Status );
				}

				if (MessageMemory.Instance.IsSilent(resKey))
				{
					// answer is already defined <= no dialog needs to be shown
					return MessageMemory.Instance.GetMessageAnswer(resKey);
				} 
				else 
				{
					// no answer defined <= dialog needs to be shown
			
					if (Dialog)
						{
							MessageBoxForm msg = new MessageBoxForm(resKey, s_text, s_title, s_help, buttons, icon, defaultButton);
							return msg.ShowDialog(m_parentForm);
						}
				}
			}
			return System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Unlike LoadStrings, a missing key yields an empty string, with no formatting and no
		/// line-break replacement; the shared text field is still overwritten.
		/// </summary>
		public static string GetText(string resKey)
		{
			s_text = s_ResMgr.GetString(resKey + ".Text");
			if (s_text == null)
				s_text = String.Empty;
			return s_text;
		}

		public static string GetTitle(string resKey)
		{
			s_title  = s_ResMgr.GetString(resKey + ".Title");
			if (s_title == null)
				s_title = String.Empty;
			return s_title;
		}

		/// <summary>
		/// Returns an empty string rather than null when the key has no help entry.
		/// </summary>
		public static string GetHelp(string resKey)
		{
			s_help  = s_ResMgr.GetString(resKey + ".Help");
			if (s_help == null)
				s_help = String.Empty;
			return s_help;
		}
}
}
