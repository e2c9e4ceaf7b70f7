/*
 * Reads user details and several installation paths once from the local-machine registry and
 * exposes them through one shared instance. The private constructor performs the read when the
 * static Instance field is initialized. Each value stays an empty string when its key or value is
 * absent. IsValid is true whenever the read finished without an exception, even if none of the
 * keys existed.
 */
using System;
using Microsoft.Win32;

namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
	/// <summary>
	/// Reads user information and installation paths from the registry.
	/// </summary>
	public class FenbeliaRegReader
	{
		public static readonly FenbeliaRegReader Instance = new FenbeliaRegReader();

		public string Name { get { return m_name; } }
		public string Company { get { return m_company; } }
		public string Serial { get { return m_serial; } }
		public string Version { get { return m_version; } }
		public bool IsValid { get { return m_isValid; } }
		public string SysKonPath { get { return m_sysKonPath; } }
		public string XMLValidatorPath { get { return m_XMLValidatorPath; } }
		public string XMLSchemaPath { get { return m_XMLSchemaPath; } }
		public string Step7Path { get { return m_step7Path; } }
		/// <summary>
		/// Joins the tool directory and the relative catalog path with a backslash; if both are
		/// empty, the result is a lone backslash.
		/// </summary>
		public string GeratypsPath { get { return m_step7Path + @"\" + m_geratypsPathRelative; } }
	 
		#region private
		private string m_name = string.Empty;
		private string m_company = string.Empty;
		private string m_serial = string.Empty;
		private string m_version = string.Empty;
		private bool m_isValid = false;
		private string m_sysKonPath = string.Empty;
		private string m_XMLValidatorPath = string.Empty;
		private string m_XMLSchemaPath = string.Empty;
		private string m_step7Path = string.Empty;
		private string m_geratypsPathRelative = string.Empty;
	
		private FenbeliaRegReader()
		{
			ReadFenbeliaReg();
		}

		private void ReadFenbeliaReg()
		{
			try
			{
				// OpenSubKey returns null for a missing key, so that block is skipped instead of
				// failing. The cast to string throws if a value has another type, and control then
				// goes to the catch.
				RegistryKey sn = Registry.LocalMachine.OpenSubKey(@"Software\Siemens\Fenbelia4\Userinfo");
				if (sn != null)
				{
					string res;
					res = (string)sn.GetValue("Name");
					if (res != null) m_name = res;
					res = (string)sn.GetValue("Company");
					if (res != null) m_company = res;
					res = (string)sn.GetValue("Serialnumber");
					if (res != null) m_serial = res;
					res = (string)sn.GetValue("Version");
					if (res != null) m_version = res;
				}

				RegistryKey paths = Registry.LocalMachine.OpenSubKey(@"Software\Siemens\Fenbelia4\Programme");
				if (paths != null)
				{
					string res;
					res = (string)paths.GetValue("SysKon");
					if (res != null) m_sysKonPath = res;
					res = (string)paths.GetValue("XMLValidator");
					if (res != null) m_XMLValidatorPath = res;
					res = (string)paths.GetValue("XMLSchema");
					if (res != null) m_XMLSchemaPath = res;
				}

				RegistryKey stepPath = Registry.LocalMachine.OpenSubKey(@"Software\Siemens\STEP7\2.0\General\Paths");
				if (stepPath != null)
				{
					string res;
					res = (string)stepPath.GetValue("Step7_Dir");
					if (res != null) m_step7Path = res;
				}

				RegistryKey geratypsPath = Registry.LocalMachine.OpenSubKey(@"Software\Siemens\Fenbelia4\Geraetekatalog\Allgemein");
				if (geratypsPath != null)
				{
					string res = (string) geratypsPath.GetValue("Pfad");
					if (res != null) m_geratypsPathRelative = res;
				}

				// Reached only after all four keys were read. An exception in any block leaves the
				// fields already read in place but sets IsValid to false.
				m_isValid = true;
			}
			catch (Exception ex)
			{
				Siemens.EVDAVIO.Trace.WriteLine("Zugriff auf die Registry nicht möglich, Ausnahme aufgetreten: " + ex.ToString() + ex.Message + ex.StackTrace, "FenbeliaRegReader.ReadFenbeliaReg");
				m_isValid = false;
			}
		}
		#endregion
	}
}
