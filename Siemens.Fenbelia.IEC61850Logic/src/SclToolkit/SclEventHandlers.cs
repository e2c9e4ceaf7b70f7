using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Handler für BasicTools.SclChildCountChanged: ein Kind wurde angelegt oder entfernt
	/// </summary>
	public delegate void SclChildCountChangedHandler(ChildCountChangedEventArgs e);

	/// <summary>
	/// Handler für BasicTools.SclItemChanged: ein Element wurde geändert
	/// </summary>
	public delegate void SclItemChangedHandler(SclContainer changed);

	/// <summary>
	/// Handler für BasicTools.SclItemMoved: ein Element wurde von oldParent nach newParent verschoben
	/// </summary>
	public delegate void SclItemMovedHandler(SclContainer oldParent, SclContainer newParent);
}
