using System;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Describes an application by its name, type and subnetwork
	/// </summary>
	public class ApplicationInfo
	{
		/// <summary>
		/// Every field starts empty or unknown so that it is never null unless a null is passed in.
		/// </summary>
		private string m_applicationName = string.Empty;
		private ApplicationType m_applicationType = ApplicationType.UnknownApplication;
		private string m_applicationSubnet = string.Empty;

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="appName"></param>
		/// <param name="appType"></param>
		/// <param name="appSubnet"></param>
		public ApplicationInfo(string appName, ApplicationType appType, string appSubnet)
		{
			// The values are stored as given; null or empty names are accepted.
			m_applicationName = appName;
			m_applicationType = appType;
			m_applicationSubnet = appSubnet;
		}

		/// <summary>
		/// Name of the application
		/// </summary>
		public string ApplicationName
		{
			// Read and write. Callers can change an info object after it has been built.
			get
			{
				return m_applicationName;
			}
			set
			{
				m_applicationName = value;
			}
		}

		/// <summary>
		/// Type of the application
		/// </summary>
		public ApplicationType ApplicationType
		{
			get
			{
				return m_applicationType;
			}
			set
			{
				m_applicationType = value;
			}
		}

		/// <summary>
		/// Subnetwork of the app
		/// </summary>
		public string ApplicationSubnet
		{
			get
			{
				return m_applicationSubnet;
			}
			set
			{
				m_applicationSubnet = value;
			}
		}
	}
}
