namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Anzahl der Felder in den Privates eines ConnectedAP (für PrivateTools.Parse)
	/// </summary>
	public class ConnectedAPConstruct
	{
		/// <summary>"Siemens-Application-ReportControl": Anwendung;LDevice-inst;LN;Kontrollblock</summary>
		public const int RepCtrl = 4;
		/// <summary>"Siemens-Application-GSEControl": Anwendung;Kontrollblock</summary>
		public const int GseCtrl = 2;

		private ConnectedAPConstruct() {}
	}
}
