using System;

namespace Siemens.Fenbelia.IEC61850SharedReporterPage
{
	/// <summary>
	///   Kind of a line on the report page; it decides the mark written in front of the line
	/// </summary>
	public enum FenbeliaMessageType
	{
		Normal,
		Blank,
		Status,
		Message,
		Information,
		ImportantInformation,
		Warning,
		Error,
		ListItem,
		ConfigMessageReporter
	}
}
