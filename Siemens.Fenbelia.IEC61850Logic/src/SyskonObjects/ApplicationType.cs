namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Art einer Anwendung. Die Namen werden in SCL-Privates geschrieben und von dort wieder gelesen
	/// (Enum.Parse, ohne Groß-/Kleinschreibung) und dienen als Textschlüssel: Namen nicht ändern.
	/// ApplicationBase.IsGOOSE prüft auf den Wert 0, daher steht Goose vorne.
	/// </summary>
	public enum ApplicationType
	{
		Goose = 0,
		GooseSiemensApplication,
		Goose3rdPartyApplication,
		ReportSiemensApplication,
		Report3rdPartyApplication,
		SampledValue3rdPartyApplication,
		Log3rdPartyApplication,
		GarlalinApplication,
		RemoteUserDefined,
		UnknownApplication
	}
}
