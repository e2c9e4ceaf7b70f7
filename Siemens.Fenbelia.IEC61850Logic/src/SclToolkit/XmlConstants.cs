using System.Collections;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Konstanten für das Schreiben von SCL-Elementen
	/// </summary>
	public class XmlConstants
	{
		private static readonly Hashtable s_xsiTypes = CreateXsiTypes();

		/// <summary>
		/// xsi:type der P-Elemente einer Adresse zu ihrem Attribut type (Schlüssel: type, Wert: xsi:type)
		/// </summary>
		public static Hashtable XsiTypes
		{
			get { return s_xsiTypes; }
		}

		private static Hashtable CreateXsiTypes()
		{
			string[] types = { "IP", "IP-SUBNET", "IP-GATEWAY", "OSI-NSAP", "OSI-TSEL", "OSI-SSEL", "OSI-PSEL",
								 "OSI-AP-Title", "OSI-AP-Invoke", "OSI-AE-Qualifier", "OSI-AE-Invoke",
								 "MAC-Address", "APPID", "VLAN-PRIORITY", "VLAN-ID" };
			Hashtable table = new Hashtable();
			foreach (string type in types)
				table.Add(type, "tP_" + type);
			return table;
		}

		private XmlConstants() {}
	}
}
