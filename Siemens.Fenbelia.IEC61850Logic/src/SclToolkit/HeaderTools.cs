using System;
using Siemens.Garlalin.SclNET;
using System.Windows.Forms;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
  /// <summary>
  /// This class contains useful tools to check/ fill/ update the header
  /// </summary>
  class HeaderTools
  {
    #region Constructor

    /// <summary>
    /// Default Ctor
    /// </summary>
    protected HeaderTools()
    {
      
    }

    #endregion

    #region Private members

    /// <summary>
    /// tool name taken from the header preset
    /// </summary>
    static string m_toolName = ConfPresetManager.Instance.Preset.HeaderPreset.HItem_ToolName;

    #endregion

    #region Properties

    /// <summary>
    /// Returns the tool version (get-only)
    /// </summary>
    private static string ToolVersion
    {
      get
      {
        // Concatenated without separators, so the result is the preset name, the version and the
        // product name run together.
        return m_toolName + Application.ProductVersion + Application.ProductName;
      }
    }

    /// <summary>
    /// Gets the header of the SclScd
    /// </summary>
    public static SclHeader Header
    {
      get
      {
        if (SclObjectFinder.ScdScl == null)
        {
          return null;
        }

        return SclObjectFinder.ScdScl.Header;
      }
    }

    #endregion

    #region Operations

    /// <summary>
    /// Inits a complete header.
    /// It should be called whenever a new header object is created
    /// </summary>
    /// <returns></returns>
    public static bool InitializeHeader()
    {
      // Create header
      if (SclObjectFinder.ScdScl.Header == null)
      {
        // Runs before the project validity check, so a header may be created even when the method
        // then returns false.
        SclObjectFinder.ScdScl.CreateHeader(-1);
      }

      if (!ProjectFileManager.Instance.IsValid)
      {
        return false;
      }

      // Set ID of header
      if (ProjectFileManager.Instance.IEC61850StationInfo.HierName != null)
      {
        // A null hierarchy name is replaced by an empty id so the attribute is never null.
        Header.id = ProjectFileManager.Instance.IEC61850StationInfo.HierName;
      }
      else
      {
        Header.id = "";
      }

      // Set name of header
      SclText hText = Header.CreateText(-1);
      // A new text element is created on every call, so repeated initialisation may add more than
      // one.
      if (hText == null)
      {
        return false;
      }
      hText.Content = ProjectFileManager.Instance.IEC61850StationInfo.Name;

      // Version
      Header.version = "1";

      // Revision
      Header.revision = "";

      // ToolId
      Header.toolID = ToolVersion;

      // NameStructure
      Header.nameStructure = ConfPresetManager.Instance.Preset.HeaderPreset.NameStructure;

      // Version starts at "1" and revision at empty; AddHistoryEntry turns the empty revision into
      // "1" on the first entry.
      return true;

    }

    /// <summary>
    /// Checks the header and fills all missed values into the header.
    /// If the header is null nothing is done.
    /// This operation works only if the projectinfo is loaded, i.e. if the fenbelia project is opening and analysing.
    /// </summary>
    /// <returns></returns>
    public static bool UpdateHeader()
    {
      // Unlike InitializeHeader, this method never creates a header; it only fills empty fields of
      // an existing one.
      if (Header == null)
      {
        return false;
      }
      if (!ProjectFileManager.Instance.IsValid)
      {
        return false;
      }
      // Check ID
      if ((Header.id == null) || (Header.id == string.Empty))
      {
        // Only empty values are filled, so ids that were already set are kept.
        Header.id = ProjectFileManager.Instance.IEC61850StationInfo.HierName;
      }

      // Check text / Name
      if ((Header.Text == null) || (Header.get_Value(SclNameIdNet.Text) == string.Empty))
      {
        Header.set_Value(SclNameIdNet.Text, ProjectFileManager.Instance.IEC61850StationInfo.Name);
      }

      // Version
      if ((Header.version == null) || (Header.version == string.Empty))
      {
        Header.version = "1";
      }

      // Revision
      // It should not be touched

      // ToolId
      if ((Header.toolID == null) || (Header.toolID == string.Empty))
      {
        Header.toolID = ToolVersion;
      }

      // NameStructure
      if ((Header.nameStructure == null) || (Header.nameStructure == string.Empty))
      {
        Header.nameStructure = ConfPresetManager.Instance.Preset.HeaderPreset.NameStructure;
      }

      // Revision is deliberately left alone; only AddHistoryEntry advances it.
      return true;
    }

    /// <summary>
    /// Adds a new history entry to the header using the existing version and revision.
    /// Revision will be incremented and set.
    /// If no history entry does exist than the history section of header will be created.
    /// </summary>
    /// <param name="what">the explaintion of the change</param>
    /// <param name="automatic">true if the change was done automatic by a FENBELIA-function</param>
    /// <returns></returns>
    public static SclHitem AddHistoryEntry(string what, bool automatic)
    {
      // Check history
      if ((Header.History == null) && (Header.CreateHistory(-1) == null))
      {
        // Header is dereferenced without a null check, so a header must exist before this is
        // called.
        return null;
      }

      // Add new history entry
      SclHitem hItem = Header.History.CreateHitem(-1);
      if (hItem == null)
      {
        return null;
      }

      // Version
      hItem.version = Header.version;

      // Revision
      hItem.revision = Header.revision;

      // Time
      hItem.when = System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.ToLongTimeString();

      // Who
      string machine = "Not obtainable";
      string user = "Not obtainable";
      try
      {
        user = Environment.UserName;
        machine = Environment.MachineName;
      }
      catch
      {
        // In case of error just return the default values
      }
      // If the registry reader is not valid, the who attribute is never set on the new item.
      string who = string.Empty;

      #region Fill who input depending of fenbelia userregistry entry and fenbelia config

      // Fill who
      if (FenbeliaRegReader.Instance.IsValid)
      {
        who = string.Empty;
        // FENBELIARegistryEntry if wanted
        if (ConfPresetManager.Instance.Preset.HeaderPreset.HItemWho_Config.ShowFENBELIALicenseInfo)
        {
          who += ConfPresetManager.Instance.Preset.HeaderPreset.HItemWho_FenbeliaUserRegistryEntry_Prefix;
          who += FenbeliaRegReader.Instance.Company;
          who += FenbeliaRegReader.Instance.Name;  
        }

        // MachineName and loginname if wanted
        if (ConfPresetManager.Instance.Preset.HeaderPreset.HItemWho_Config.ShowMachineName)
        {
          // Each part is appended without a leading separator, so the order of these blocks
          // decides the text layout.
          who += "  Machine: " + machine;
        }
        if (ConfPresetManager.Instance.Preset.HeaderPreset.HItemWho_Config.ShowMachineLogin)
        {
          who += "  User: " + user;
        }

        // Userdefined string
        who += ConfPresetManager.Instance.Preset.HeaderPreset.HItemWho_Config.UserDefText;
        
        // Sets the who section
        hItem.who = who; 
      }

      #endregion

      // Why
      if (automatic)
      {
        hItem.why = ConfPresetManager.Instance.Preset.HeaderPreset.HItemWhy_FenbeliaAutomatic;
      }
      else
      {
        hItem.why = ConfPresetManager.Instance.Preset.HeaderPreset.HItemWhy_FenbeliaUserAction;
      }
      
      // What
      hItem.what = what;

      // Revision
      // The revision will be incremented
      System.Int32 iRevision;
      // An empty revision becomes "1"; otherwise it is incremented, e.g. "4" becomes "5".
      if (Header.revision == string.Empty)
      {
        Header.revision = "1";
      }
      else
      {
        // A revision that cannot be parsed is treated as 1, so it becomes "2".
        iRevision = 1;
        try
        {
          iRevision = int.Parse(Header.revision);
        }
        catch
        {
          // In case of error just proceed
        }

        // Increment the revision
        iRevision++;

        // Write the string back
        Header.revision = iRevision.ToString();
      }

      // Fill it back to the history item
      hItem.revision = Header.revision;

      // The item first received the old revision and is now overwritten with the incremented one,
      // so the entry records the new revision.
      return hItem;
    }

    #endregion
  }
}
