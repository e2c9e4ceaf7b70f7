namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
	/// <summary>
	/// Teil des Updates einer Station: SaveData merkt sich vor dem Einlesen der geänderten IEDs die Daten,
	/// die erhalten bleiben sollen, RestoreData trägt sie danach wieder ein.
	/// </summary>
	internal interface IUpdate
	{
		bool SaveData();
		bool RestoreData();
	}
}
