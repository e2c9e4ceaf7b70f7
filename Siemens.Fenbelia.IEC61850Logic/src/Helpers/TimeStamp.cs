using System;
using System.Collections;
using System.Globalization;

namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
	/// <summary>
	///   Represents a non editable TimeStamp in the format 
	///   DDMMYYHHMMSSMS .
	/// </summary>
	public class TimeStamp : IComparer
    {
        /// <summary>
        /// The TimeStampFormat
        /// </summary>
        private const string TimeStampFormat = "ddMMyyHHmmssfff";


        public TimeStamp()
		{
		}


        /// <summary>
        /// Returns a new Timestamp formatted as "ddMMyyHHmmssfff"
        /// </summary>
        /// <returns>Returns a new Timestamp formatted as "ddMMyyHHmmssfff"</returns>
        public static string CreateTimestamp()
        {
            DateTime dt = DateTime.Now;
            // The invariant culture keeps the digits independent of the user's locale. "HH" is the
            // 24-hour clock, so 14:05 and 02:05 give different strings.
            string time = dt.ToString(TimeStampFormat, DateTimeFormatInfo.InvariantInfo);
            return time;
        }

        #region IComparer Members

        /// <summary>
        /// compares two Timestamps in the format "ddMMyyHHmmssfff"
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            // Non-string, null or unparsable values count as DateTime.MinValue. They sort before
            // every valid stamp and compare equal to each other.
            string strX = x as string;
            string strY = y as string;
            DateTime dtX = DateTime.MinValue;
            DateTime dtY = DateTime.MinValue;
            if (strX != null)
            {
                try
                {
                    // Parsing must use the same format as CreateTimestamp. A two-digit year "yy"
                    // is mapped to a full year by the culture's calendar rules.
                    dtX = DateTime.ParseExact(strX, TimeStampFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault);
                }
                catch
                {
                }
            }
            if (strY != null)
            {
                try
                {
                    dtY = DateTime.ParseExact(strY, TimeStampFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo, DateTimeStyles.NoCurrentDateDefault);

                }
                catch
                {
                }
            }
            return dtX.CompareTo(dtY);
        }
        #endregion
    }
}
