/*
 * Builds a fixed-size dialog in the constructor by placing its controls top-down with a running y
 * position: an optional icon, the text, optional grey help, a do-not-show-again check box and a
 * right-aligned row of buttons. The shorter constructors chain to the full one with OK, no icon
 * and the first button as default. When the form closes with the box ticked, its DialogResult is
 * stored in MessageMemory under the message key.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Fenbelia.IEC61850Msg
{
	/// <summary>
	///   The dialog of MessageBox.Show: text, help, icon and buttons. A tick at "do not show
	///   again" keeps the answer in MessageMemory under the message key.
	/// </summary>
	public class MessageBoxForm : Form
	{
		#region constants
		private const int TextWidth = 360;
		private const int Margin12 = 12;
		private const int ButtonWidth = 75;
		private const int ButtonHeight = 25;
		#endregion constants

		#region variables
		private string m_key;
		private CheckBox m_dontShowAgain;
		#endregion variables

		#region constructors
		public MessageBoxForm(string key, string text, string title, string help)
			: this(key, text, title, help, MessageBoxButtons.OK)
		{
		}

		public MessageBoxForm(string key, string text, string title, string help, MessageBoxButtons buttons)
			: this(key, text, title, help, buttons, MessageBoxIcon.None)
		{
		}

		public MessageBoxForm(string key, string text, string title, string help, MessageBoxButtons buttons, MessageBoxIcon icon)
			: this(key, text, title, help, buttons, icon, DefaultButton.Standard)
		{
		}

		public MessageBoxForm(string key, string text, string title, string help, MessageBoxButtons buttons, MessageBoxIcon icon, DefaultButton defaultButton)
		{
			m_key = key;

			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			// x is the left edge of the text column; with an icon it moves past the 32-pixel
			// picture, from 12 to 56.
			int x = Margin12;
			Icon shownIcon = GetIcon(icon);
			if (shownIcon != null)
			{
				PictureBox picture = new PictureBox();
				picture.SetBounds(Margin12, Margin12, 32, 32);
				picture.Image = shownIcon.ToBitmap();
				Controls.Add(picture);
				x += 32 + Margin12;
			}

			int y = Margin12;
			y = AddLabel(text, x, y, SystemColors.ControlText);
			if (help != null && help.Length > 0)
				y = AddLabel(help, x, y + Margin12, SystemColors.GrayText);

			m_dontShowAgain = new CheckBox();
			m_dontShowAgain.Text = "Do not show this message again";
			m_dontShowAgain.SetBounds(x, y + Margin12, TextWidth, 20);
			Controls.Add(m_dontShowAgain);
			// y now stands below the check box (one margin, its 20-pixel height and another
			// margin), where the button row starts.
			y += Margin12 + 20 + Margin12;

			ArrayList results = GetResults(buttons);
			int width = x + TextWidth + Margin12;
			// Buttons are right-aligned with 6-pixel gaps: without an icon, width is 12+360+12=384
			// and three buttons give left 384-12-243+6=135, so they sit at 135, 216 and 297 and
			// the last ends at 372, one margin from the edge.
			int left = width - Margin12 - results.Count * (ButtonWidth + 6) + 6;
			Button[] shown = new Button[results.Count];
			for (int i = 0; i < results.Count; i++)
			{
				DialogResult result = (DialogResult)results[i];
				Button button = new Button();
				// The caption is the enum name, such as Yes or Cancel.
				button.Text = result.ToString();
				button.DialogResult = result;
				button.SetBounds(left + i * (ButtonWidth + 6), y, ButtonWidth, ButtonHeight);
				Controls.Add(button);
				shown[i] = button;

				// Escape maps to the Cancel button, or to the only button; YesNo and
				// AbortRetryIgnore get none.
				if (result == DialogResult.Cancel || (results.Count == 1))
					CancelButton = button;
			}
			ClientSize = new Size(width, y + ButtonHeight + Margin12);

			// Button2 falls back to the first button when only one is shown.
			int defaultIndex = (defaultButton == DefaultButton.Button2 && shown.Length > 1) ? 1 : 0;
			AcceptButton = shown[defaultIndex];
			ActiveControl = shown[defaultIndex];
		}
		#endregion constructors

		#region methods
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (m_dontShowAgain.Checked)
				MessageMemory.Instance.SetMessageAnswer(m_key, DialogResult);
		}

		private int AddLabel(string text, int x, int y, Color color)
		{
			Label label = new Label();
			label.Text = text;
			label.ForeColor = color;
			// Height 0 with WordBreak measures the text wrapped at the 360-pixel column; 4 pixels
			// are added to the label height and to the returned y.
			Size size = TextRenderer.MeasureText(text, Font, new Size(TextWidth, 0), TextFormatFlags.WordBreak);
			label.SetBounds(x, y, TextWidth, size.Height + 4);
			Controls.Add(label);
			return y + size.Height + 4;
		}

		private static Icon GetIcon(MessageBoxIcon icon)
		{
			// Hand/Stop, Exclamation and Asterisk have the same values as Error, Warning and
			// Information
			switch (icon)
			{
				case MessageBoxIcon.Error:
					return SystemIcons.Error;
				case MessageBoxIcon.Warning:
					return SystemIcons.Warning;
				case MessageBoxIcon.Information:
					return SystemIcons.Information;
				case MessageBoxIcon.Question:
					return SystemIcons.Question;
				default:
					return null;
			}
		}

		private static ArrayList GetResults(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel:
					return new ArrayList(new object[] { DialogResult.OK, DialogResult.Cancel });
				case MessageBoxButtons.AbortRetryIgnore:
					return new ArrayList(new object[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore });
				case MessageBoxButtons.YesNoCancel:
					return new ArrayList(new object[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel });
				case MessageBoxButtons.YesNo:
					return new ArrayList(new object[] { DialogResult.Yes, DialogResult.No });
				case MessageBoxButtons.RetryCancel:
					return new ArrayList(new object[] { DialogResult.Retry, DialogResult.Cancel });
				// OK and any value not listed give a single OK button.
				default:
					return new ArrayList(new object[] { DialogResult.OK });
			}
		}
		#endregion methods
	}
}
