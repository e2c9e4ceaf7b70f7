using System;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.Helpers;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
  /// <summary>
  /// Provides useful tools for dealing with IEDs
  /// </summary>
  public class IEDTools
  {
    #region Constructor

    /// <summary>
    /// Default Ctor
    /// </summary>
    private IEDTools()
    {
    }

    #endregion

    #region Operations

    /// <summary>
    /// Returns true if all AccessPoints of the given IED are valid. False otherwise
    /// </summary>
    /// <param name="ied"></param>
    /// <returns></returns>
    public static bool AllAccessPointNamesValid(SclIED ied)
    {
      // A null IED, or one without access points, counts as valid.
      if ((ied == null) || (ied.AccessPointCount < 1))
      {
        return true;
      }
      foreach (SclAccessPoint ap in ied.AccessPoints)
      {
        if ((ap.name == null) || (ap.name == string.Empty))
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Returns the name of the IED on wihch this container works.
    /// If no name is found the return value is string.Empty
    /// </summary>
    /// <param name="container"></param>
    /// <returns></returns>
    public static string GetParentIedName(SclContainer container)
    {
      if (container != null)
      {
        SclIED ied = container.get_Parent(SclClassIdNet.IED) as SclIED;
        if (ied != null)
        {
          return ied.name;
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// Returns null if the container has no valid parent ied. Otherwise the IED will be returned.
    /// </summary>
    /// <param name="container"></param>
    /// <returns></returns>
    public static SclIED GetParentIed(SclContainer container)
    {
      if (container != null)
      {
        SclIED ied = container.get_Parent(SclClassIdNet.IED) as SclIED;
        if (ied != null)
        {
          return ied;
        }
      }
      return null;
    }


    /// <summary>
    /// Returns true if the manufacturer attribute contains 'Siemens'. False otherwise
    /// </summary>
    /// <param name="ied"></param>
    /// <returns></returns>
    public static bool IsSiemensDevice(SclIED ied)
    {
      if ((ied == null) || (ied.manufacturer == null) || (ied.manufacturer == string.Empty))
      {
        return false;
      }
      // The manufacturer is upper-cased and compared with the upper-case constant, so any letter
      // case matches as a substring.
      return (ied.manufacturer.ToUpper().IndexOf(IEDTools.GarlalinManufacturer) > -1);
    }

    /// <summary>
    /// Returns true if the given ied is GOOSE capable. False otherwise.
    /// In case of client == true than the check is whether the ied supports GOOSE subscriber capabilities
    /// otherwise the opposite check will be made.
    /// </summary>
    /// <param name="ied"></param>
    /// <param name="isServer"></param>
    /// <returns></returns>
    public static bool IsGooseCapable(SclIED ied, bool isServer)
    {
      if ((ied == null) || (ied.Services == null) || (ied.Services.GOOSE == null))
      {
        return false;
      }
      // The client check passes unless the attribute reads "false" in any letter case; a null
      // client attribute passes.
      if (!isServer)
      {
        if ((ied.Services.GOOSE.client != null) && (ied.Services.GOOSE.client.ToUpper() == bool.FalseString.ToUpper()))
        {
          return false;
        }
        return true;
      }
      else
      {
        Int32 iMax = 0;
        if ((ied.Services.GOOSE.max == null) || (ied.Services.GOOSE.max == string.Empty))
        {
          return false;
        }
        else
        {
          // A server counts as GOOSE capable only when max is a positive integer.
          iMax = TextHelper.GetSafeIntFromString(ied.Services.GOOSE.max);

          return (iMax > 0);
        }
      }
    }

    /// <summary>
    /// Returns true if the given ied is Report capable. False otherwise
    /// In case of client == true than the check is whether the ied supports Report subscriber capabilities
    /// otherwise the opposite check will be made.
    /// </summary>
    /// <param name="ied"></param>
    /// <param name="isServer"></param>
    /// <returns></returns>
    public static bool IsReportCapable(SclIED ied, bool isServer)
    {
      if (ied == null)
      {
        return false;
      }
      if (!isServer)
      {
        // Client capability is inferred from the type: any type not containing "GARLALIN" counts
        // as a report client. A null type throws.
        string type = ied.type.ToUpper();
        return (type.IndexOf(IEDTools.GarlalinType.ToUpper()) == -1);
      }
      else
      {
        // A server is report capable only when ConfReportControl/max is a positive integer.
        if ((ied.Services == null) || (ied.Services.ConfReportControl == null) || (ied.Services.ConfReportControl.max == null) || (ied.Services.ConfReportControl.max == string.Empty))
        {
          return false;
        }
        else
        {
          return (TextHelper.GetSafeIntFromString(ied.Services.ConfReportControl.max) > 0);
        }
      }
    }

    /// <summary>
    /// Returns true if the modify attribute of ConfDataSet is not set to false.
    /// False otherwise
    /// </summary>
    /// <param name="ied"></param>
    /// <returns></returns>
    public static bool IsDataSetReConfigurationAllowed(SclIED ied)
    {
      if (ied == null)
      {
        return false;
      }
      if (
        (ied.Services != null) &&
        (ied.Services.ConfDataSet != null) &&
        (ied.Services.ConfDataSet.modify != null) &&
        (ied.Services.ConfDataSet.modify.ToUpper() == bool.FalseString.ToUpper()))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Returns 0 if the IED is not ReportCapable.
    /// Otherwise the value will be returned.
    /// </summary>
    /// <param name="ied"></param>
    /// <returns></returns>
    public static Int32 GetMaxReportControlBlockCount(SclIED ied)
    {
      if (!IsReportCapable(ied, true))
      {
        return 0;
      }
      // IsReportCapable has already checked that Services, ConfReportControl and max exist.
      Int32 iMax = TextHelper.GetSafeIntFromString(ied.Services.ConfReportControl.max);
      return iMax;
    }

    /// <summary>
    /// Returns 0 if the IED is not GooseCapable.
    /// Otherwise the value will be returned.
    /// </summary>
    /// <param name="ied"></param>
    /// <returns></returns>
    public static Int32 GetMaxGooseControlBlockCount(SclIED ied)
    {
      if (!IsGooseCapable(ied, true))
      {
        return 0;
      }
      Int32 iMax = TextHelper.GetSafeIntFromString(ied.Services.GOOSE.max);
      return iMax;
    }

    /// <summary>
    /// Gets the maximum number of Fcdas for the given ied.
    /// If no maxAttribute attribute is found the static field DefaultMaxFcdaCount will be returned.
    /// </summary>
    /// <param name="ied"></param>
    /// <param name="goose">if true it must be GooseCapable; otherwise it must be ReportCapable</param>
    /// <returns></returns>
    public static Int32 GetMaxFCDACount(SclIED ied, bool goose)
    {
      if (ied == null)
      {
        return 0;
      }
      // The GOOSE check only matters when goose is true, and the report check only when it is
      // false.
      if (!IsGooseCapable(ied, true))
      {
        if (goose)
        {
          return 0;
        }
      }
      if (!IsReportCapable(ied, true))
      {
        if (!goose)
        {
          return 0;
        }
      }
      // An IED without a ConfDataSet element gets the default count as well.
      if ((ied.Services.ConfDataSet == null) || (ied.Services.ConfDataSet.maxAttributes == null) || (ied.Services.ConfDataSet.maxAttributes == string.Empty))
      {
        // A missing maxAttributes falls back to 60.
        return IEDTools.DefaultMaxFcdaCount;
      }
      return TextHelper.GetSafeIntFromString(ied.Services.ConfDataSet.maxAttributes);
    }

    /// <summary>
    /// Gets the ICD language string of the given ied.
    /// If no Private section is found string.Empty will be returnd.
    /// If no language is found string.Empty will be returnd.
    /// </summary>
    /// <param name="ied"></param>
    /// <returns></returns>
    public static string GetICDLanguageString(SclIED ied)
    {
      if (ied == null)
      {
        return string.Empty;
      }
      // Reads the Private element of the type "Siemens-ICD-Language"; a missing one gives an empty
      // string.
      string language = PrivateTools.GetPrivateContentByType(ied.Privates, "Siemens-ICD-Language");
      if (language == null)
      {
        return string.Empty;
      }
      return language;
    }

    /// <summary>
    /// Gets the IED within the ScdScl with the given name. Null if no IED or no parameter exists.
    /// </summary>
    /// <param name="iedName"></param>
    /// <returns></returns>
    public static SclIED GetIEDByName(string iedName)
    {
      if (SclObjectFinder.ScdScl == null)
      {
        return null;
      }
      foreach (SclIED i in SclObjectFinder.ScdScl.IEDs)
      {
        // Case-sensitive match; returns the first IED with that name.
        if (i.name == iedName)
        {
          return i;
        }
      }
      return null;
    }
    
    #endregion

    #region Members

    const int DefaultMaxFcdaCount = 60;
    public const string GarlalinManufacturer = "SIEMENS";
    public const string GarlalinType = "Garlalin";

    #endregion

  }
}
