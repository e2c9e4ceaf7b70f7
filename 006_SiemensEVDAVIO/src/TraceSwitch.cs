using System;

namespace Siemens.EVDAVIO
{
	/// <summary>
	///   Switch of a trace area; its level comes from the switches of the application's
	///   configuration file, as with System.Diagnostics.TraceSwitch
	/// </summary>
	public class TraceSwitch : System.Diagnostics.TraceSwitch
	{
		public TraceSwitch(string displayName, string description)
			: base(displayName, description)
		{
		}
	}
}
