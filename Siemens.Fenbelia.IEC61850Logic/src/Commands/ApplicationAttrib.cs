namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Positionen der Eigenschaften einer GOOSE-Anwendung für ChangeGooseApplicationProperty
	/// (siehe GooseApplicationBase.ChangeProperty)
	/// </summary>
	public class ApplicationAttrib
	{
		/// <summary>Profilname</summary>
		public const int PROFILE = 4;

		private ApplicationAttrib() {}
	}
}
