using System;
using System.Threading;

namespace Siemens.Fenbelia.IEC61850Progress
{
	/// <summary>
	///   Work that a Progress_Bar runs on its worker thread
	/// </summary>
	public interface IRunThread
	{
		/// <summary>
		///   Does the work. Runs on the worker thread, so calls on pb go through pb.Invoke;
		///   stop is set when the user cancels.
		/// </summary>
		void Run(Progress_Bar pb, ManualResetEvent stop);

		/// <summary>
		///   Number of steps (NextStep calls) that Run reports
		/// </summary>
		int GetSteps();
	}

	public delegate void Delegate_NextStep(string text, bool step);

	public delegate void Delegate_DisableCancel(bool disable);

	public delegate void ExceptionEventHandler(object sender, Exception e);
}
