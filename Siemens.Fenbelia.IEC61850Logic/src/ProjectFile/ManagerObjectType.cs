namespace Siemens.Fenbelia.IEC61850Logic.ProjectFile
{
	/// <summary>
	/// Art des Objekts, das eine Projektdatei beschreibt (wird mit dem Namen in die Projektdatei geschrieben)
	/// </summary>
	public enum ManagerObjectType
	{
		NotSpecified,
		Station
	}
}
