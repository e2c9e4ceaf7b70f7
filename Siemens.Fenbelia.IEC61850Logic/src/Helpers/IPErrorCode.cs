namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
	/// <summary>
	/// Ergebnis der Prüfungen und Berechnungen von IP-Adressen und Subnetzmasken in <see cref="IPControlling"/>.
	/// Der Name wird als Textschlüssel "IPErrorCode." + Name verwendet.
	/// </summary>
	public enum IPErrorCode
	{
		/// <summary>kein Fehler, die Adresse ist gültig</summary>
		None = 0,
		IPEmpty,
		IPInvalidChars,
		IPOutOfRange,
		IPInvalidParts,
		IPNoIPsRequired,
		InvalidStartAdresse,
		IPNoMoreIPsInSubnet,
		SubnetmaskEmpty,
		SubnetmaskInvalidChars,
		SubnetmaskOutOfRange
	}
}
