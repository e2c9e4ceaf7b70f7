using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;

using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit 
{
	/// <summary>
    /// MulticastAddrTools are responsible for calculating and finding multicast addresses based on the IEC61850 related
    /// SCL-Structures like '<see cref="SclGSE">GSE</see>', '<see cref="SclP">P</see>' etc.
	/// </summary>
	public class MulticastAddrTools 
	{		
		// Summary:
		//      Trace-Switch des SCLToolkit Zweigs
		private static readonly Siemens.EVDAVIO.TraceSwitch s_traceSwitch = new Siemens.EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_MulticastAddrHelper", "Traces Multicast Address Hilfsmethoden");

		/// <summary>
		/// Private Standardkonstruktor, verhindert die Erstellung einer Instanz.
		/// </summary>
		private MulticastAddrTools() {}

		#region Multicast Address methods
		/// <summary>
		/// Sucht für die zugrundeliegende GSE Instanz eine noch nicht verwendete Multicastadresse auf Basis des
		/// Wertes des AppIdKonstrukts. 
		/// Ablauf:
		/// 1.) Berechne anhand der AppID (modulo 64) alle möglichen Multicastadressen.
		/// 2.) Suche alle vergebenen MAC Adressen im Netz.
		/// 3.) falls eine Multicastadresse gefunden wird die noch nicht im Netz benutzt wird, dann liefere diese
		///     zurück.
		/// 4.) wenn keine unbenutzte Multicastadresse gefunden wurde, dann liefere den Leerstring zurück.
		/// </summary>
		/// <param name="p_gse">Beliebige IEC 61850-GSE Instanz die für die Berechnung einer eindeutigen Multicastadresse 
		/// benutzt werden kann.</param>
		/// <param name="gseAppId">AppId der GSE Instanz.</param>
		/// <returns>falls ein unbenutzte Multicastadresse im Netz existiert dann wird diese zurückgeliefert. Falls keine
		/// unbenutzte Adresse im Netz vorhanden sein sollte dann wird der Leerstring "" zurückgeliefert.</returns>
		public static string CreateUniqueMultiCastAdr(SclGSE p_gse, GSEAppId gseAppId)
		{
			// berechne anhand der AppID alle möglichen Multicastadressen
			StringCollection neededMulticastAddresses = GetAllMulticastAddressesForAppId(gseAppId);
			// The method called here never returns null; an invalid AppId gives an empty list, and
			// the result is then String.Empty.
			if (neededMulticastAddresses == null)
				return String.Empty;

			// im Netz schon benutzte Adressen suchen
			SclSubNetwork subnet = p_gse.Parent.Parent as SclSubNetwork;
			StringCollection existingMacAddresses = FindExistingMacAddresses(subnet);

			// prüfen ob alle oder ein Teil der berechneten Multicastadressen im Netz vorhanden sind
			// hier wird jetzt z.B. geprüft ob die Verdoppelung der AppID auch schon eingebaut wurde,
			// oder erst wenn der Wert 64 überschritten wird.
			string retVal = String.Empty;
			// The candidates are tried in the order they were computed, and the first one not
			// already used is returned.
			foreach (string newMulticastAddress in neededMulticastAddresses)
			{
				// The comparison is exact text. Existing addresses have already been put into
				// dashed uppercase form, so the candidates must use the same form to match.
				if (!existingMacAddresses.Contains(newMulticastAddress))
				{
					// unbenutzte Multicast-Adresse im Netz gefunden
					retVal = newMulticastAddress;
					break;
				}
			}
			if (retVal == String.Empty)
			{
				Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceWarning,
					"Es kann keine neue eindeutige MulticastAdresse im Subnetz" + subnet.name + "vergeben werden");
			}

			return retVal;
		}

		/// <summary>
		/// Methode zum Ermitteln aller MACs im Subnetzwerk
		/// </summary>
		/// <param name="subnet">Scl-Baumknoten des jeweiligen Subnetzes</param>
		/// <returns>Liste mit allen vergebenen MAC-Adresse in einem Subnetz (String-Collection)</returns>
		public static StringCollection FindExistingMacAddresses(SclSubNetwork subnet)
        {
            Hashtable tmp = new Hashtable();
            return FindExistingMacAddresses(subnet, ref tmp);
		}

        /// <summary>
        /// Findet alle bisher vergebenen Multicastadressen im Subnetz und liefert diese als
        /// Liste (StringCollection) zurück.
        /// Als Nebeneffekt wird die übergebene Hashtable gefüllt.
        /// Der Schlüssel der Hashtable ist die Multicastadresse und der Wert davon ist eine ArrayList welche
        /// alle SclGSEs enthält die diese Multicastadresse benutzen.
        /// </summary>
        /// <param name="subnet">Das Subnetz</param>
        /// <param name="multicastAddr2GSEs">Hashtable Multicastadresse -> Liste der SclGSEs</param>
        /// <returns>StringCollection mit allen Multicast-Adressen</returns>
        public static StringCollection FindExistingMacAddresses(SclSubNetwork subnet, ref Hashtable multicastAddr2GSEs) 
        {
            StringCollection existingMACs = new StringCollection();
            // A null subnet gives an empty list and leaves the hashtable untouched.
            if (subnet == null)
                return existingMACs;

            // alle p.types="MAC-Address" im Subnetz holen
            ArrayList mcAddrPTypesInSubnet = GetAllAddrPTypesInSubnet(subnet);

            // MACs umformatieren und in StringCollection sammeln
            foreach (SclP pTypeMACAddress in mcAddrPTypesInSubnet) 
            {
                string mcAddr = pTypeMACAddress.Content;
                // Addresses that cannot be put into dashed form are left out of both the list and
                // the hashtable.
                if (CorrectMulticastFormat(ref mcAddr))
                {
                    // Duplicate addresses are kept in the list; the hashtable groups every GSE
                    // under its shared address.
                    existingMACs.Add(mcAddr);
                    // Hashtable aktualisieren
                    AddAddress2GSEListHashtable(mcAddr, pTypeMACAddress.get_Parent(SclClassIdNet.GSE) as SclGSE, ref multicastAddr2GSEs);
                };				
            };

            return existingMACs;
        }

		/// <summary>
		/// Berechnung aller Multicastadresse für einen bestimmten APP-Ids anhand des CRC-32R-Algorithmus
		/// (siehe auch in FenbeLia4.5 Wurzeln -> CRC-Klasse und dort die GetCRC-Routine).
        /// Den algorithmischen Hintergrund können Sie im Berechnungsdokument der Multicastadressen nachlesen.
        /// Eine korrekte Berechnung ist auch von dem Parameter Reihenfolge der Eingabedaten (erst Multicast dann AppId oder umgekehrt)
        /// abhängig. Der Standard legt dies nicht eindeutig fest.
        /// Prinzipiell werden 64 verschiedene Multicastadressen möglich, davon aber nur im Schnitt maximal 47 wirklich verwendbar da
        /// der Wertebereich von 11-74 laut Standard festgelegt ist (=64) und und im Einzelfall für bestimmte AppIDs ganze Bereiche
        /// plötzlich unzulässig werden können.
        /// Die Rückgabe der Methode ist von folgender Form:
        /// "aaa-aaa-aaaa"
        /// </summary>
        /// <param name="gseAppID">Instanz der AppId gegen die die Multicastadresse testet.</param>
        /// <returns>Alle gültigen Multicast Adressen welche für eine AppId valide sind.</returns>
		public static StringCollection GetAllMulticastAddressesForAppId(GSEAppId gseAppID)
		{			
			// falsche/wrong Eingabeparameter
			if (gseAppID == null || 
				gseAppID.GSEAppIdAsHexadecimalString == String.Empty || 
				gseAppID.GSEAppIdAsInt == -1)
				return new StringCollection();

			// int-Wert des GSEAppId§s
			int intAppID = gseAppID.GSEAppIdAsInt;

			// modulo Berechnung da die erlaubten Multicastadressen
			// im Bereich "010CCD010000" bis "010CCD01003F" liegen (=64m)
			intAppID %= 64;

			// base Multicastadresse
			byte[] multicastBase = new byte[]{0x01,0x0c,0xcd,0x01,0x00,0x00};
			// berechne die verschiedenen 64 möglichen Hex-Multicastadressen
            return CRC32R.GetCRC(multicastBase, intAppID);	
		}

		/// <summary>
		/// Prüft ob die Multicastadresse zu dem errechneten AppId-Wert passt.
		/// Dies ist basierend auf den GSE-SCL-Instanzen.
		/// </summary>
		/// <param name="gse">Instanz einer GSE gegen die geteset werden soll.</param>
		/// <returns>true falls Multicastadresse plausibel ist oder alle nötigen Daten Vorhanden sind.
		/// false falls die Multicastadresse nicht der AppId entspricht oder alle nötigen Daten vorhanden
		/// sind, aber die Multicastaddr nicht zur AppId passt.</returns>
		public static bool DoesMulticastAddrMatchAppId(SclGSE gse)
		{
			// falsche Parameter
			if (gse == null || gse.Address == null)
				return false;
		
			// Prüfen ob alle Werte vorhanden sind
			GSEAppId gseAppId = new GSEAppId(SubnetworkTools.GetP(gse.Address, "APPID"));
			// -1 marks an AppId that is missing or cannot be read.
			if (gseAppId.GSEAppIdAsInt == -1)
				return false;
			// MAC vorhanden ?
			string mac = SubnetworkTools.GetP(gse.Address, "MAC-Address");
			if (mac == String.Empty)
				return false;	
		
			// berechne anhand der AppID alle möglichen Multicastadressen
			StringCollection neededMulticastAddresses = GetAllMulticastAddressesForAppId(gseAppId);
			if (neededMulticastAddresses == null)
				return false;
		
			// A textual match, so the stored MAC only matches if it is written in the same format
			// as the computed candidates.
			return neededMulticastAddresses.Contains(mac);
		}
		#endregion

		#region Hilfsmethoden
		// Summary:
		//     Liefert eine Liste mit allen enthaltenen SclP in einem SclSubnetwork. Zweck: Auslesen der Multicastadressen
		// Rückgabewerte:
		//    alle SclPs mit Type = MAC-Address aus GSEs, deren Address nicht null ist
		private static ArrayList GetAllAddrPTypesInSubnet(SclSubNetwork subnet)
		{
			ArrayList subnetArr = new ArrayList();

			foreach (SclConnectedAP connectedAP in subnet.ConnectedAPs)
			{
				subnetArr.AddRange(GetAllAddrPTypesInConnectedAP(connectedAP));
			}
			return subnetArr;
		}


		// Summary:
		//     Liefert eine Liste mit allen enthaltenen SclPs in einem SclConnectedAP
		//     Zweck: Auslesen der Multicastadressen.
		// Rückgabewerte:
		//    alle SclPs mit Type = MAC-Address aus GSEs, deren Address nicht null ist
		private static ArrayList GetAllAddrPTypesInConnectedAP(SclConnectedAP connAp)
		{
            ArrayList sclPTypes = new ArrayList();

			if (connAp == null) 
                return sclPTypes;

			foreach (SclGSE gse in connAp.GSEs)
			{
                if (gse.Address == null)
                    continue;
				foreach (SclP p in gse.Address.Ps)
				{
					if (p.type == "MAC-Address")
						sclPTypes.Add(p);
				}
			}
			return sclPTypes;
		}

		// Summary:
		//     Fügt die GSE in die Liste der Hashtable unter der angegebenen Adresse ein;
		//     existiert für die Adresse noch kein Eintrag, wird eine neue Liste angelegt.
		private static void AddAddress2GSEListHashtable(string address, SclGSE gse, ref Hashtable address2GSEList)
        {
            if (address2GSEList.ContainsKey(address))
            {
                // If an existing entry holds something other than an ArrayList, the GSE is
                // silently dropped.
                ArrayList arr = address2GSEList[address] as ArrayList;
                if (arr != null)
                    arr.Add(gse);
            }
            else
            {
                ArrayList arr = new ArrayList();
                arr.Add(gse);
                address2GSEList.Add(address, arr);
            }
		}

		// Summary:
		//     Wandelt eine Multicast-Adresse im Format 01-0C-CD-01-00-70 in ein Byte-Array mit 6 Werten um.
		// Rückgabewerte:
		//    das Byte-Array, oder null falls die Multicast-Adresse nicht umgewandelt werden konnte
		public static byte[] ConvertMulticastToByteFormat(string multicast)
        {
            // Länge == 17 ??
            if (multicast == null || multicast.Length != 17) 
                return null;

            string[] hexconv = multicast.Split('-');
            if (hexconv == null || hexconv.Length != 6)
                return null;

            byte[] res = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                try
                {
                    // AllowHexSpecifier reads plain hex digits without a "0x" prefix; a bad pair
                    // is logged and turns the whole result into null.
                    res[i] = byte.Parse(hexconv[i], NumberStyles.AllowHexSpecifier);
                }
                catch
                {
                    Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError, "Conversion from Hex-String to UInt32 failed");
                    return null;
                }                
            };			
            
            return res;
		}

        // Summary:
        //     Prüft die Multicast-Adresse auf korrekte Formatierung 0-12-CD-01-00-70, liefert das Multicast 
        //     als String in der o.a. Form zurück.
        // Rückgabewerte:
        //    leeren String falls der zurückgelieferte String ungültig ist
        public static string ConvertMulticastToStringFormat(byte[] multicast)
        {
            // Länge == 6 ??
            if (multicast == null || multicast.Length != 6) 
                return String.Empty;

            byte[] hexconv = new byte[6];
            multicast.CopyTo(hexconv, 0);

            string retVal = String.Empty;
            foreach (byte hexvalue in hexconv)
                retVal += String.Format("{0:x2}-", Convert.ToUInt32(hexvalue) );

            // letztes '-' abschneiden
            retVal = retVal.Remove(retVal.Length-1, 1);
            retVal = retVal.ToUpper();
            return retVal;
		}        

		// Summary:
		//     Prüft die Multicast-Adresse auf korrekte Formatierung 0-12-CD-01-00-70, falls Multicast-Adresse
		//     im falschen Format (keine Trennung der Hexwerte, d. h. 01220a4712) formatiert ist, wird diese 
		//     dann von der Funktion in das richtige Format umformatiert.
		// Rückgabewerte:
		//    wahr, falls die Multicast-Adresse in wohldefiniertes Format gebracht werden konnte
		private static bool CorrectMulticastFormat(ref string multicastAddress)
        {
            bool retVal = true;

            // Fall1: schon korrekt formatiert
            if (multicastAddress.IndexOf("-") != -1)
            {
                multicastAddress = multicastAddress.ToUpper();
                return retVal; // true
            }

            // Fall2: falsches Multicast-Format (Adresse ist ohne Trennung von HexZeichen)
            // Beispiel "12220a4712", korrekt wäre aber "12-22-0a-47-12-00"
            for (int index = 2; index < 15; index += 3)
            {
                // A string that is too short for all five dashes returns false, but it keeps the
                // dashes already inserted.
                if (multicastAddress.Length > index)
                    multicastAddress = multicastAddress.Insert(index, "-");
                else
                {
                    retVal = false;
                    break;
                }
            };

            // Großschreibung
            multicastAddress = multicastAddress.ToUpper();

            return retVal;		
		}
		#endregion
	}
}
