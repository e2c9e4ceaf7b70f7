/*
 * Computes a CRC over six-byte MAC addresses with a table-driven, low-bit-first algorithm and uses
 * the top six bits of the result as a group number from 0 to 63. GetCRC walks upward from a start
 * address. CalcAddr skips addresses whose group number differs, and AddrInc steps one address at a
 * time. Up to 1020 matches are collected as dash-separated hex strings. The lookup table is built
 * once, in a static field, before any CRC is computed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Siemens.EVDAVIO;


namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
    [CLSCompliant(false)]
    partial class CRC32R
    {
        private CRC32R(){}

        /// <summary>
        /// Berechnet die ersten 1020 MAC-Addressen für eine Multicast-Gruppe
        /// </summary>
        /// <param name="p_StartMacAddr">Startaddresse in Byte-Schreibweise</param>
        /// <param name="p_GroupNr">Gruppentyp</param>
        public static StringCollection GetCRC(byte[] p_StartMacAddr, int p_GroupNr)
        {
            StringCollection collection = new StringCollection();
            bool end = false;
            byte[] nextAddr = new byte[p_StartMacAddr.Length];
            p_StartMacAddr.CopyTo(nextAddr, 0);

            // Stops after 1020 entries, or when the address passes the highest value and AddrInc
            // sets it to null.
            while (!end && collection.Count < 1020)
            {
                // CalcAddr increments nextAddr in place until it matches, so the returned array is
                // the same buffer. The caller's start array is untouched because it was copied
                // above.
                nextAddr = CalcAddr(nextAddr, p_GroupNr);
                if (nextAddr == null)
                    end = true;
                else
                {
                    byte[] bAddr = new byte[nextAddr.Length];
                    nextAddr.CopyTo(bAddr, 0);
                    string sAddr = string.Empty;
                    // Each byte becomes two hex digits and a dash; the trailing dash is then
                    // removed and letters are upper-cased. For example, bytes 01 0a ff 00 10 2b
                    // give 01-0A-FF-00-10-2B.
                    foreach (byte b in bAddr)
                        sAddr += String.Format("{0:x2}-", System.Convert.ToUInt32(b));
                    sAddr = sAddr.Remove(sAddr.Length - 1, 1);
                    sAddr = sAddr.ToUpper();
                    collection.Add(sAddr);
                }
                // Steps past the address just added; otherwise the next CalcAddr call would return
                // it again.
                AddrInc(ref nextAddr);
                if (nextAddr == null)
                    end = true;
            }
            return collection;
        }

        public static uint CalcBitmask(byte[] p_MacAddr)
        {
            // Any other input yields UInt32.MaxValue, which lies outside the 0 to 63 range of real
            // results.
            if (p_MacAddr == null || p_MacAddr.Length != 6)
                return UInt32.MaxValue;

            uint ulCrc = CalcCRC32(ref p_MacAddr);

            ulCrc = ulCrc >> 26;

            // After the shift the value has six bits. Masking with 0xF0 keeps bits 4 and 5 (0, 16,
            // 32 or 48), so the unsigned subtraction cannot wrap. Example: 37 (0x25) gives 48 - 32
            // + 5 = 21. CalcAddr applies the same mapping.
            return (48 - (ulCrc & 0xF0) + (ulCrc & 0x0F));
        }

        /// <summary>
        /// Berechnet die nächstgrößere MAC-Adresse der Beginnt der gewünschten Multicast-Gruppe
        /// </summary>
        /// <param name="p_MacAddr">MAC-Addresse in Byte-Schreibweise</param>
        /// <param name="p_GroupNr">Gruppentyp</param>
        static byte[] CalcAddr(byte[] p_MacAddr, int p_GroupNr)
        {
            while (p_MacAddr != null)
            {
                uint ulCrc = CalcCRC32(ref p_MacAddr);

                ulCrc = ulCrc >> 26;

                if (48 - (ulCrc & 0xF0) + (ulCrc & 0x0F) == p_GroupNr)
                    return p_MacAddr;
                else
                    AddrInc(ref p_MacAddr);
            }
            return null;
        }

        /// <summary>
        /// Erhöht die MAC-Adresse um eins (letztes Byte zuerst, mit Übertrag); nach der höchsten Adresse wird sie null
        /// </summary>
        /// <param name="addr">MAC-Addresse in Byte-Schreibweise</param>
        static void AddrInc(ref byte[] addr)
        {
            if (addr == null)
                return;
            // A byte at 0xFF wraps to 0 and carries into the byte on its left, so ..05-FF becomes
            // ..06-00. The array is changed in place.
            for (int i = addr.Length - 1; i >= 0; i--)
            {
                if (addr[i] < 0xFF)
                {
                    addr[i]++;
                    return;
                }
                addr[i] = 0;
            }
            addr = null;
        }

        protected static uint[] BuildCRC32Table(uint ulPolynomial)
        {
            uint ulCrc;
            uint[] CRC32Tab = new uint[256];

            for (int i = 0; i < 256; i++)
            {
                ulCrc = (uint)i;
                // Eight shift steps per table index, folding in the polynomial whenever the low
                // bit is set.
                for (int j = 8; j > 0; j--)
                {
                    if ((ulCrc & 1) == 1)
                        ulCrc = (ulCrc >> 1) ^ ulPolynomial;
                    else
                        ulCrc >>= 1;
                }
                CRC32Tab[i] = ulCrc;
            }
            return CRC32Tab;
        }
        /// <summary>
        /// As a static initializer, the table exists before CalcCRC32 first reads it.
        /// </summary>
        private static uint[] m_CRC32Tab = BuildCRC32Table(0xEDB88320u);

        /// <summary>
        /// Berechne die CRC32 einer MAC-Addresse
        /// </summary>
        /// <param name="r_buffer">MAC-Addresse in Byte-Schreibweise</param>
        /// <returns>Gibt CRC32 zurück</returns>
        public static uint CalcCRC32(ref byte[] r_buffer)
        {
            uint ulCrc = UInt32.MaxValue;
            // Only the first six bytes are read, whatever the array length; a shorter array throws
            // IndexOutOfRangeException. The register is returned without a final inversion.
            for (int i = 0; i < 6; i++)
            {
                ulong j = (ulCrc & 0xFF) ^ r_buffer[i];
                ulCrc >>= 8;
                ulCrc ^= m_CRC32Tab[j];
            }
            return ulCrc;
        }
    }//end class CRC32R
}//end namespace Siemens.Fenbelia.IEC61850Logic.Helpers
