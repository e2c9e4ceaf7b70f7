namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Art des Kindes, dessen Anzahl sich geändert hat (siehe <see cref="ChildCountChangedEventArgs"/>)
	/// </summary>
	public enum ChildCountChangedEventType
	{
		None,
		UnknownAction,
		UnknownElement,
		SclSubNetwork,
		SclConnectedAP,
		TopologyElement,
		GOOSEAppSiemens,
		GOOSEApp3rdParty,
		InfoReportAppSiemens,
		InfoReportApp3rdParty
	}
}
