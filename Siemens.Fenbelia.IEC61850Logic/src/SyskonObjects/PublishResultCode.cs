namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Ergebnis der Prüfung, ob für eine Quelle ein Datensatz und/oder Kontrollblock angelegt werden darf
	/// </summary>
	public enum PublishResultCode
	{
		CreationAllowed = 0,
		InvalidArguments,
		CreationDeniedAlienApp,
		DataSetMaxNumberReached,
		DataSetConfigurationNotAllowed,
		GooseMaxNumberReached,
		GooseConfigurationNotAllowed,
		ReportMaxNumberReached,
		ReportMaxNumberBufferedReached,
		ReportConfigurationNotAllowed,
		NoUniqueMulticastAddr
	}
}
