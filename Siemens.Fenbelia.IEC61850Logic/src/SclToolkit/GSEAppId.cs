using System;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using System.Windows.Forms;
using Siemens.Fenbelia.IEC61850Logic.Helpers;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
  /// <summary> 
  /// Represents an AppId of a GOOSE
  /// </summary> 
  [Serializable()]
  public class GSEAppId
  {
    /// <summary>
    /// Getter and setter for the GSE app id as hexadecimal string
    /// </summary>
    public string GSEAppIdAsHexadecimalString
    {
      get
      {
        // Always four hex digits with leading zeros, e.g. 255 gives "00FF" and 16383 gives "3FFF";
        // -1 gives an empty string.
        return ConvertFromIntToStringHexadecimal(m_gseAppId);
      }
      set
      {
        int newAppId = ConvertFromStringHexadecimalToInt(value);
        // An unparsable or out-of-range string leaves the id at -1, the invalid marker, instead of
        // throwing; the getters then return an empty string.
        m_gseAppId = CheckAppId(newAppId) ? newAppId : -1;
      }
    }

    /// <summary>
    /// Getter and setter for the GSE app id as decimal string
    /// </summary>
    public string GSEAppIdAsDecimalString
    {
      get
      {
        return ConvertFromIntToStringDecimal(m_gseAppId);
      }
      set
      {
        int newAppId = ConvertFromStringDecimalToInt(value);
        // Same rule as the hex setter: anything outside 0..16383 is stored as -1.
        m_gseAppId = CheckAppId(newAppId) ? newAppId : -1;
      }
    }

    /// <summary>
    /// Getter and setter for the GSE app id as an integer
    /// </summary>
    public int GSEAppIdAsInt
    {
      get { return m_gseAppId; }
      // Out-of-range values are stored as -1 rather than rejected, so callers must read the value
      // back to detect failure.
      set { m_gseAppId = CheckAppId(value) ? value : -1; }
    }

    /// <summary>
    /// Ctor
    /// </summary>
    public GSEAppId()
    {
    }

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="gseAppId">Input as hexadecimal string</param>
    public GSEAppId(string gseAppId)
    {
      // Strings passed to this constructor are read as hexadecimal, not decimal.
      GSEAppIdAsHexadecimalString = gseAppId;
    }

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="appId">Input as int</param>
    public GSEAppId(int appId)
    {
      GSEAppIdAsInt = appId;
    }

    /// <summary>
    /// Converts the stored GSE AppId (decimal) to string
    /// </summary>
    /// <param name="gseAppId"></param>
    /// <returns></returns>
    private static string ConvertFromIntToStringDecimal(int gseAppId)
    {
      if (!CheckAppId(gseAppId))
      {
        return string.Empty;
      }

      string val = gseAppId.ToString();

      // Pads to four digits, e.g. 42 gives "0042"; five-digit values such as 16383 are not
      // shortened.
      return val.PadLeft(4, '0');
    }

    /// <summary>
    /// Converts the stored GSE AppId (hexadecimal) to string
    /// </summary>
    /// <param name="gseAppId"></param>
    /// <returns></returns>
    private static string ConvertFromIntToStringHexadecimal(int gseAppId)
    {
      if (!CheckAppId(gseAppId))
      {
        return string.Empty;
      }

      // "X4" yields upper-case digits padded to four places, e.g. 10 gives "000A".
      string val = gseAppId.ToString("X4");
      val = val.Trim();
      return val;
    }

    /// <summary>
    /// Converts the string representation of GSE AppId (decimal) to int
    /// </summary>
    /// <param name="gseAppId"></param>
    /// <returns></returns>
    private static int ConvertFromStringDecimalToInt(string gseAppId)
    {
      int ret = -1;
      try
      {
        // Parse failures, including null input, are caught and leave -1, which CheckAppId later
        // rejects.
        ret = int.Parse(gseAppId);
      }
      catch
      {
        // Appid conversion error
        Trace.WriteLineIf(s_traceSwitch.TraceError, "Conversion of GSE AppId not possible: " + gseAppId);
      }

      return ret;
    }

    /// <summary>
    /// Converts the string representation of GSE AppId (hexadecimal) to int
    /// </summary>
    /// <param name="gseAppId"></param>
    /// <returns></returns>
    private static int ConvertFromStringHexadecimalToInt(string gseAppId)
    {
      int ret = -1;
      try
      {
        // HexNumber rejects a "0x" prefix, so "0x10" fails and maps to -1.
        ret = int.Parse(gseAppId, System.Globalization.NumberStyles.HexNumber);
      }
      catch
      {
        // Appid conversion error
        Trace.WriteLineIf(s_traceSwitch.TraceError, "Conversion of GSE AppId not possible: " + gseAppId);
      }

      return ret;
    }

    /// <summary>
    /// Returns true if the GSE appid is valid
    /// GSE AppId min = 0
    /// GSE AppId max = 16383
    /// </summary>
    /// <param name="appId">Input as int</param>
    /// <returns></returns>
    private static bool CheckAppId(int appId)
    {
      // The range is 0 to 16383, the largest value that fits in 14 bits; -1 falls outside it and
      // serves as the unset marker.
      return ((appId <= AppIdMax) && (appId >= 0));
    }

    #region Constants

    /// <summary>
    /// The Min value for m_appId
    /// </summary>
    public const int AppIdMin = 0;

    /// <summary>
    /// The Max value for m_appId
    /// </summary>
    public const int AppIdMax = 16383;

    #endregion

    #region Members

    /// <summary>
    /// -1 means no valid id; a default-constructed instance prints as an empty string.
    /// </summary>
    private int m_gseAppId = -1;

    #endregion

    #region ToString override

    /// <summary>
    /// Returns the the AppId as hexadecimal string.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return this.GSEAppIdAsHexadecimalString;
    }

    #endregion

    #region Equals override

    /// <summary>
    /// Returns true if the given instance of GSEAppId object compares equal to the current instance.
    /// </summary>
    /// <param name="obj">obj: The instance of the Object to compare to the current instance.</param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
      GSEAppId compareObj = obj as GSEAppId;
      if (compareObj == null)
      {
        return false;
      }

      // Two invalid instances compare equal because both hold -1.
      return (compareObj.m_gseAppId == m_gseAppId);
    }

    #endregion

    #region GetHashCode

    /// <summary>
    /// Returns a hash code of the current instance.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      // The stored value is unique within the valid range, so it doubles as the hash; it stays
      // consistent with Equals.
      return m_gseAppId;
    }

    #endregion

    #region Debug

    private static TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850TraceSwitch", "GSEAppId");

    #endregion
  }
}
