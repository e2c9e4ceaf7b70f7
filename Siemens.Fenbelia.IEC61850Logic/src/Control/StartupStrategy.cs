namespace Siemens.Fenbelia.IEC61850Logic.Control
{
	/// <summary>
	/// Base class for startup strategies.
	/// </summary>
	public abstract class StartupStrategy
	{
		public abstract bool Execute();
		/// <summary>
		/// Derived strategies set these flags in Execute; they stay Success until one is set.
		/// </summary>
		protected StartupError m_errorFlags = StartupError.Success;

		/// <summary>
		/// Return startup relevant errors
		/// </summary>
		public StartupError ErrorFlags
		{
			get
			{
				return m_errorFlags;
			}
		}
	}

}
