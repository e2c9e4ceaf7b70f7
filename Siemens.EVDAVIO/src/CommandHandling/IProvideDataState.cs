using System;

namespace Siemens.EVDAVIO.CommandHandling
{
	/// <summary>
	///   The data the commands work on: saved when a command log starts, and loaded again
	///   before the log is replayed
	/// </summary>
	public interface IProvideDataState
	{
		bool SaveDataState(string path);
		bool LoadDataState(string path);
	}
}
