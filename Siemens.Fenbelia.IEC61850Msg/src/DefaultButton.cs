using System;

namespace Siemens.Fenbelia.IEC61850Msg
{
	/// <summary>
	///   Button of a message box that is focused when it opens; Standard is the first one
	/// </summary>
	public enum DefaultButton
	{
		Standard,
		Button2
	}
}
