/*
 * Checks that, with dialogs off and reporting on, MessageBox.Show writes its message as three
 * Trace lines: a section header, the message tagged by its kind, and a closing line. A
 * TextWriterTraceListener captures them. The finally block restores both static flags and removes
 * the listener so later tests are unaffected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using MessageBox = Siemens.Fenbelia.IEC61850Msg.MessageBox;

namespace IEC61850.Tests.Reporter
{
	public class SharedReporterPageTests
	{
		[Fact]
		public void ReportedMessageBoxSectionReachesTheTrace()
		{
			StringWriter output = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(output);
			Trace.Listeners.Add(listener);
			MessageBox.Dialog = false;
			MessageBox.Report = true;
			try
			{
				MessageBox.Show("UpdateStartup.RecoveryFailed", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				MessageBox.Report = false;
				MessageBox.Dialog = true;
				Trace.Listeners.Remove(listener);
			}
			// Flushed before reading so that no buffered text is missing from the StringWriter.
			listener.Flush();
			string[] lines = output.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
			Assert.Equal("Report: === Restore station ===", lines[0]);
			// the icon decides the kind of the message
			Assert.Equal("Report: [Error] The changes made since the last save could not be restored.", lines[1]);
			Assert.Equal("Report: === ===", lines[2]);
		}
	}
}
