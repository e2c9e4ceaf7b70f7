using System;
using System.Windows.Forms;
using Siemens.Fenbelia.IEC61850Msg;
using Xunit;
using MessageBox = Siemens.Fenbelia.IEC61850Msg.MessageBox;

namespace IEC61850.Tests.Msg
{
	/// <summary>The message box dialog (needs a display: Xvfb).</summary>
	public class MessageBoxDialogTests
	{
		/// <summary>Presses Enter in the next dialog that opens, after ticking "do not show again" when asked.</summary>
		static void AnswerNextDialog(bool dontShowAgain)
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					MessageBoxForm box = f as MessageBoxForm;
					if (box == null)
						continue;
					timer.Stop();
					foreach (Control c in box.Controls)
						if (c is CheckBox)
							((CheckBox)c).Checked = dontShowAgain;
					((Button)box.AcceptButton).PerformClick();
					return;
				}
			};
			timer.Start();
		}

		[Fact]
		public void DefaultButtonAnswersAndRememberedAnswerSkipsTheDialog()
		{
			MessageBox.Dialog = true;
			AnswerNextDialog(true);
			// Button2 of Yes/No is No
			Assert.Equal(DialogResult.No, MessageBox.Show("FileReadOnly.QuestionOverwrite", MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning, DefaultButton.Button2, "a.scd"));
			Assert.True(MessageMemory.Instance.IsSilent("FileReadOnly.QuestionOverwrite"));
			// no dialog opens now (nothing would answer it)
			Assert.Equal(DialogResult.No, MessageBox.Show("FileReadOnly.QuestionOverwrite", MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning, DefaultButton.Button2, "b.scd"));
		}
	}
}
