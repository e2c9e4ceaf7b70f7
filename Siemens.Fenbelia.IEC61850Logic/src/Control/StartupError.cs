using System;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
	/// <summary>
	/// Fehler, die eine Startup-Strategie beim Ausführen feststellt. Die Strategien setzen sie mit |=,
	/// der Aufrufer prüft jeden einzeln über (flags &amp; F) == F.
	/// </summary>
	[Flags]
	public enum StartupError
	{
		/// <summary>keine Fehler</summary>
		Success = 0,
		/// <summary>sonstiger Fehler (Projektdatei, SCD-Datei, Kopieren, ...)</summary>
		UnknownError = 1,
		/// <summary>die Station ist nicht aktuell</summary>
		StationNotUpToDate = 2,
		/// <summary>in der SCD-Datei gibt es Geräte, die das Projekt nicht kennt, darunter GARLALIN-Geräte</summary>
		UnknownGARLALINDevices = 4,
		/// <summary>in der SCD-Datei gibt es Fremdgeräte, die das Projekt nicht kennt</summary>
		Unknown3rdPartyDevices = 8
	}
}
