namespace Siemens.Fenbelia.IEC61850Logic.Control {
	/// <summary>
	/// Interface to implement to get auto-launched
	/// by the bootstrapper on startup
	/// </summary>
	public interface IStartup {
		/// <summary>
		/// Executes something in the startup to ensure the IEC61850 dlls
		/// are loaded. Returns true on success or false otherwise.
		/// </summary>
		/// <returns></returns>
		bool Execute();
	}
}
