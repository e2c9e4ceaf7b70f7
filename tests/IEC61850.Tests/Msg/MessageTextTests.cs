/*
 * Sends MessageBox output to Trace instead of to a dialog and checks the texts built from the
 * message table. The constructor turns dialogs off and tracing on and adds a listener writing to a
 * StringWriter; Dispose turns the flags back and removes the listener. xUnit creates a new
 * instance for each test, so each test reads only its own output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Siemens.Fenbelia.IEC61850Msg;
using Xunit;
using MessageBox = Siemens.Fenbelia.IEC61850Msg.MessageBox;

namespace IEC61850.Tests.Msg
{
	/// <summary>Message texts through MessageBox (traced, no dialog) and MessageTable.</summary>
	public class MessageTextTests : IDisposable
	{
		StringWriter m_out = new StringWriter();
		TextWriterTraceListener m_listener;

		public MessageTextTests()
		{
			m_listener = new TextWriterTraceListener(m_out);
			Trace.Listeners.Add(m_listener);
			MessageBox.Dialog = false;
			MessageBox.Trace = true;
		}

		public void Dispose()
		{
			MessageBox.Trace = false;
			MessageBox.Dialog = true;
			Trace.Listeners.Remove(m_listener);
		}

		[Fact]
		public void ShowTracesTextAndTitleFromTheTable()
		{
			DialogResult r = MessageBox.Show("ThreadedIcdImport.Failure", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error,
				DefaultButton.Button2, "dev.icd", "bad file");
			// Trace output can be buffered, so it is flushed before the writer is read.
			m_listener.Flush();
			// With no dialog shown, OK is returned even though the buttons are Retry and Cancel.
			Assert.Equal(DialogResult.OK, r);
			// The title and the text are joined by ": ", and the two arguments fill the text, the
			// second one after a line break.
			Assert.Contains("Import ICD: The ICD file 'dev.icd' could not be imported:\r\nbad file", m_out.ToString());
		}

		[Fact]
		public void ShowOfUnknownKeyFallsBackToUnknown()
		{
			// The key is not in the table, so the fallback text names the key, and the extra
			// argument does not appear.
			MessageBox.Show("No.Such.Key", "ignored");
			m_listener.Flush();
			Assert.Contains("Message: No message text for 'No.Such.Key'.", m_out.ToString());
		}
	}
}
