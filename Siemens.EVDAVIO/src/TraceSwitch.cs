using System;
using System.Runtime.Serialization;

namespace Siemens.EVDAVIO
{
	/// <summary>
	///   Switch of a trace area; its level comes from the switches of the application's
	///   configuration file, as with System.Diagnostics.TraceSwitch. Commands hold switches and
	///   are written to the command log, so a switch is serialized by its names.
	/// </summary>
	[Serializable]
	public class TraceSwitch : System.Diagnostics.TraceSwitch, ISerializable
	{
		public TraceSwitch(string displayName, string description)
			: base(displayName, description)
		{
		}

		protected TraceSwitch(SerializationInfo info, StreamingContext context)
			: this(info.GetString("DisplayName"), info.GetString("Description"))
		{
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("DisplayName", DisplayName);
			info.AddValue("Description", Description);
		}
	}
}
