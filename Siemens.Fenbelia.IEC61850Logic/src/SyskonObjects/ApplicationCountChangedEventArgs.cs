using System;
using Siemens.Garlalin.SclNET;
namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// The event arguments of the application count changed event
	/// </summary>
	public class ApplicationCountChangedEventArgs : EventArgs
	{
		/// <summary>
		/// True if the application was deleted
		/// </summary>
		private bool m_deleted =false;
		/// <summary>
		/// All fields stay at false or null when the standard constructor is used.
		/// </summary>
		private ApplicationBase m_application = null;
		private SclSubNetwork m_subnetwork = null;

		/// <summary>
		/// Standard Constructor
		/// </summary>		
		public ApplicationCountChangedEventArgs()
		{

		}
		/// <summary>
		/// Initializes the arguments with given values.
		/// </summary>
		/// <param name="subnetwork">The parent subnetwork of the application</param>
		/// <param name="deleted">True if the application was deleted, false otherwise</param>
		/// <param name="application">The application to which the properties subnetwork, deleted and application are valid</param>
		public ApplicationCountChangedEventArgs(SclSubNetwork subnetwork, bool deleted, ApplicationBase application)
		{
			// No value is checked; a null subnetwork or a null application are both stored as they
			// are.
			m_subnetwork = subnetwork;
			m_deleted = deleted;
			m_application = application;

		}
		/// <summary>
		/// Determines, if the application parameter is set and shows a deleted application (see also constructor)
		/// </summary>
		public bool Deleted
		{
			get
			{
				// Meaningful only when the arguments were set through the three-argument
				// constructor.
				return m_deleted;
			}
		}
		/// <summary>
		/// The just deleted application
		/// </summary>
		public ApplicationBase ApplicationBase
		{
			get
			{
				// It can be null, and it is also filled in when Deleted is false.
				return m_application;
			}
		}
		/// <summary>
		/// The parent subnetwork of the application property
		/// </summary>
		public SclSubNetwork Subnetwork
		{
			get
			{
				return m_subnetwork;
			}
		}
	}
}
