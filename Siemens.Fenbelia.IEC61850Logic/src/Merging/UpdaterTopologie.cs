/*
 * Keeps the Substation section consistent through a merge. The constructor takes the station name
 * from the project file when it is valid. SaveData renames an existing substation, or creates one
 * if none exists. It then walks the whole tree and stores, for every LNode that has an LNBase
 * reference, a NormIdLNBaseRef keyed by the node's id path and instance index. RestoreData walks
 * the tree again and sets that stored reference on any LNode that has lost its own. SaveData has
 * to be called first on the same instance.
 */
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Control;

namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
  internal class UpdaterTopologie : IUpdate
  {
    #region Class Member
    /// <summary>
    /// Stays empty when the project file is not valid, and is then written as the substation name.
    /// </summary>
    private string m_StationName;
    private string m_StationDesc;
    /// <summary>
    /// Maps each LNode's id path plus instance index to its normalized LNBase reference.
    /// </summary>
    private System.Collections.Hashtable m_Values = new System.Collections.Hashtable();
    #endregion

    public UpdaterTopologie()
    {
      m_StationName = string.Empty;

      if (SclFileManager.Instance.ProjectFile.IsValid)
        m_StationName = SclFileManager.Instance.ProjectFile.IEC61850StationInfo.Name;

      m_StationDesc = string.Empty;
    }

    #region Interface
    /// <summary>
    /// Returns true only when a substation already existed; creating a new one returns false and
    /// records no LNodes.
    /// </summary>
    public bool SaveData()
    {
      SclSubstation substation = SclObjectFinder.GetSubstation();
      if (substation == null)
      {
        if (SclFileManager.Instance.ScdRoot == null)
          return false;

        SclContainer container = SclFileManager.Instance.ScdRoot.CreateSclContainer(SclClassIdNet.Substation, -1);
        if (container != null)
        {
          container.set_Value(SclNameIdNet.name, m_StationName);
          container.set_Value(SclNameIdNet.desc, m_StationDesc);
        }
      }
      else
      {
        // The project's station name overwrites the existing name, even when that name is empty.
        substation.name = m_StationName;
        AddLNodes(substation);

        return true;
      }

      return false;
    }

    public bool RestoreData()
    {
      SclSubstation substation = SclObjectFinder.GetSubstation();
      if (substation != null)
      {
        RestoreReference(substation);
        return true;
      }

      return false;
    }
    #endregion

    /// <summary>
    /// Recurses depth first into every container child, so LNodes at any depth are found, not only
    /// direct children.
    /// </summary>
    private void AddLNodes(SclContainer topologyItem)
    {
      foreach (Scl node in topologyItem.Children)
      {
        SclContainer lNode = node as SclContainer;
        if (lNode == null)
          continue;

        if (lNode.IsClass(SclClassIdNet.LNode))
        {
          SclLNode lNodeArtificial = lNode as SclLNode;
          if (lNodeArtificial.RefLNBase != null)
          {
            string lNodeString = lNodeArtificial.IdNamePath + lNodeArtificial.InstanceIndex.ToString();
            // If two LNodes produce the same key, the first one keeps the entry.
            if (!m_Values.ContainsKey(lNodeString))
              m_Values.Add(lNodeString, new NormIdLNBaseRef(lNodeArtificial.RefLNBase));
          }
        }

        AddLNodes(lNode);
      }
    }

    private void RestoreReference(SclContainer topologyItem)
    {
      foreach (Scl node in topologyItem.Children)
      {
        SclContainer lNode = node as SclContainer;
        if (lNode == null)
          continue;

        if (lNode.IsClass(SclClassIdNet.LNode))
        {
          SclLNode lNodeArtificial = lNode as SclLNode;
          // Only references that were lost are restored; existing ones stay.
          if (lNodeArtificial.RefLNBase == null)
          {
            string lNodeString = lNodeArtificial.IdNamePath + lNodeArtificial.InstanceIndex.ToString();
            if (m_Values.ContainsKey(lNodeString))
            {
              // The stored normalized reference resolves its LNBase again; when that yields null,
              // the LNode stays without a reference.
              NormIdLNBaseRef normLNBase = (NormIdLNBaseRef)m_Values[lNodeString];
              if (normLNBase != null)
              {
                SclLNBase refToLNDef = normLNBase.LNBase;
                if (refToLNDef != null)
                  lNodeArtificial.RefLNBase = refToLNDef;
              }
            }
          }
        }

        RestoreReference(lNode);
      }
    }
  }
}
