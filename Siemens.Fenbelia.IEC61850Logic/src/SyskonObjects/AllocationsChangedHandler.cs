using System.Collections.Specialized;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Handler für Allocation.AllocationsChanged: Namen der geänderten Quell- und Zielobjekte (null: unbekannt, alle)
	/// </summary>
	public delegate void AllocationsChangedHandler(StringCollection sourceNames, StringCollection destNames);
}
