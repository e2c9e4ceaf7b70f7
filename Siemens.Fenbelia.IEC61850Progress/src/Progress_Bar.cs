using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Fenbelia.IEC61850Progress
{
	/// <summary>
	///   Progress dialog: ShowDialog runs the IRunThread objects one after the other on a worker
	///   thread and shows their steps. The dialog ends by itself when the work is done (OK, or
	///   Cancel when the user cancelled) or when the work throws (Abort, after OnExceptionInThread).
	/// </summary>
	public class Progress_Bar : Form
	{
		#region variables
		private object[] m_runners;
		private ManualResetEvent m_stop = new ManualResetEvent(false);
		private bool m_cancelled = false;
		private Label m_text;
		private ProgressBar m_progress;
		private Button m_cancel;
		#endregion variables

		/// <summary>
		///   Raised in the GUI thread when the work throws; the dialog then ends with Abort
		/// </summary>
		public event ExceptionEventHandler OnExceptionInThread;

		#region constructor
		/// <summary>
		///   runners: the IRunThread objects, given one by one or as one object[]
		/// </summary>
		public Progress_Bar(string title, params object[] runners)
		{
			m_runners = runners;

			int steps = 0;
			foreach (IRunThread runner in m_runners)
				steps += runner.GetSteps();

			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 110);

			m_text = new Label();
			m_text.SetBounds(12, 12, 376, 20);

			m_progress = new ProgressBar();
			m_progress.SetBounds(12, 40, 376, 20);
			m_progress.Minimum = 0;
			m_progress.Maximum = steps;

			m_cancel = new Button();
			m_cancel.SetBounds(313, 72, 75, 25);
			m_cancel.Text = "Cancel";
			m_cancel.Click += new EventHandler(OnCancel);

			Controls.Add(m_text);
			Controls.Add(m_progress);
			Controls.Add(m_cancel);
		}
		#endregion constructor

		#region methods
		/// <summary>
		///   Shows text; with step set the bar moves on by one step
		/// </summary>
		public void NextStep(string text, bool step)
		{
			if (InvokeRequired)
			{
				Invoke(new Delegate_NextStep(NextStep), text, step);
				return;
			}
			m_text.Text = text;
			if (step && m_progress.Value < m_progress.Maximum)
				m_progress.Value++;
		}

		/// <summary>
		///   Adds steps that the work reports beyond GetSteps
		/// </summary>
		public void AddSteps(int steps)
		{
			if (InvokeRequired)
			{
				Invoke(new Action<int>(AddSteps), steps);
				return;
			}
			m_progress.Maximum += steps;
		}

		public void DisableCancel(bool disable)
		{
			m_cancel.Enabled = !disable;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Thread worker = new Thread(new ThreadStart(Work));
			worker.IsBackground = true;
			worker.Start();
		}

		private void OnCancel(object sender, EventArgs e)
		{
			// the work sees the stop event and ends; the dialog ends with it
			m_cancelled = true;
			m_cancel.Enabled = false;
			m_stop.Set();
		}

		/// <summary>
		///   Worker thread
		/// </summary>
		private void Work()
		{
			try
			{
				foreach (IRunThread runner in m_runners)
				{
					if (m_cancelled)
						break;
					runner.Run(this, m_stop);
				}
			}
			catch (Exception e)
			{
				BeginInvoke(new ExceptionEventHandler(EndWithException), this, e);
				return;
			}
			BeginInvoke(new MethodInvoker(EndWork));
		}

		private void EndWork()
		{
			DialogResult = m_cancelled ? DialogResult.Cancel : DialogResult.OK;
		}

		private void EndWithException(object sender, Exception e)
		{
			if (OnExceptionInThread != null)
				OnExceptionInThread(sender, e);
			DialogResult = DialogResult.Abort;
		}
		#endregion methods
	}
}
