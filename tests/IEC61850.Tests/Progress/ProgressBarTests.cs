/*
 * Runs a Work object through the Progress_Bar dialog in three setups: finishing, throwing, and
 * waiting for cancel. Each test checks the DialogResult that ShowDialog returns and, where
 * relevant, the step count or the caught exception. Work calls back into the dialog through
 * pb.Invoke. Each ShowDialog runs under a Watchdog, so a dialog that never closes ends after 20
 * seconds instead of hanging the run.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Siemens.Fenbelia.IEC61850Progress;
using Xunit;

namespace IEC61850.Tests.Progress
{
	/// <summary>Progress_Bar runs its IRunThread on a worker thread (needs a display: Xvfb).</summary>
	public class ProgressBarTests
	{
		class Work : IRunThread
		{
			public int Steps;
			public bool Throw;
			public bool WaitForStop;

			public void Run(Progress_Bar pb, ManualResetEvent stop)
			{
				// The argument is WaitForStop == false, so it is true in every test except the
				// cancel test.
				pb.Invoke(pb.DisableCancel, new object[] { WaitForStop == false });
				pb.Invoke(pb.NextStep, new object[] { "step 1", true });
				Steps++;
				if (Throw)
					throw new InvalidOperationException("broken");
				if (WaitForStop)
					stop.WaitOne(10000, false);
				pb.Invoke(new Delegate_NextStep(pb.NextStep), "step 2", true);
				Steps++;
			}

			public int GetSteps()
			{
				return 2;
			}
		}

		/// <summary>Ends a dialog that did not end by itself, so that a failing test does not hang.</summary>
		static System.Threading.Timer Watchdog(Form dlg)
		{
			// Fires once after 20000 ms. The callback runs on a pool thread, so Close is posted
			// with BeginInvoke to the dialog's own thread.
			return new System.Threading.Timer(delegate { dlg.BeginInvoke(new MethodInvoker(dlg.Close)); }, null, 20000, Timeout.Infinite);
		}

		[Fact]
		public void RunsTheWorkToItsEnd()
		{
			Work work = new Work();
			Progress_Bar pb = new Progress_Bar("title", work);
			using (Watchdog(pb))
				Assert.Equal(DialogResult.OK, pb.ShowDialog());
			Assert.Equal(2, work.Steps);
		}

		[Fact]
		public void ExceptionInWorkGoesToOnExceptionInThreadAndAborts()
		{
			Exception caught = null;
			Progress_Bar pb = new Progress_Bar("title", new object[] { new Work { Throw = true } });
			pb.OnExceptionInThread += new ExceptionEventHandler(delegate (object sender, Exception e) { caught = e; });
			using (Watchdog(pb))
				Assert.Equal(DialogResult.Abort, pb.ShowDialog());
			Assert.Equal("broken", caught.Message);
		}

		[Fact]
		public void CancelSetsTheStopEventAndEndsWithCancel()
		{
			Work work = new Work { WaitForStop = true };
			Progress_Bar pb = new Progress_Bar("title", work);
			pb.Shown += delegate
			{
				System.Windows.Forms.Timer click = new System.Windows.Forms.Timer();
				click.Interval = 300;
				click.Tick += delegate
				{
					click.Stop();
					foreach (Control c in pb.Controls)
						if (c is Button)
							((Button)c).PerformClick();
				};
				click.Start();
			};
			using (Watchdog(pb))
				Assert.Equal(DialogResult.Cancel, pb.ShowDialog());
		}
	}
}
