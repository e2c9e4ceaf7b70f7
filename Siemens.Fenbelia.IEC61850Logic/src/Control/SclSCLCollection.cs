/*
 * Read-only view over a Hashtable of SclFile objects that hands out each file's root SCL element
 * by key; the table passed in is kept itself, not copied, so later changes to it show through.
 */
using System;
using System.Collections;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
  public class SclSCLCollection : ICollection
  {
    private readonly Hashtable m_sclFiles;

    public SclSCL this[string key] {
      get {
        if (!m_sclFiles.ContainsKey(key))
          return null;

        SclFile sclFile = (SclFile)m_sclFiles[key];
        // Takes the first SCL child (instance index 0); an unknown key gives null.
        return (SclSCL)sclFile.get_ChildByInstanceIndex(SclClassIdNet.SCL, 0);
      }
    }

    internal SclSCLCollection(Hashtable sclFiles) {
      m_sclFiles = sclFiles;
    }
    #region ICollection Members

    public int Count {
      get { return m_sclFiles.Count; }
    }

    /// <summary>
    /// Enumeration and CopyTo pass the table through, so they yield DictionaryEntry items holding
    /// SclFile values, not SclSCL.
    /// </summary>
    public IEnumerator GetEnumerator() {
      return m_sclFiles.GetEnumerator();
    }

    public object SyncRoot {
      get { return m_sclFiles.SyncRoot; }
    }

    public bool IsSynchronized {
      get { return m_sclFiles.IsSynchronized; }
    }

    public void CopyTo(Array target, int size){
      m_sclFiles.CopyTo(target, size);
    }

    #endregion
  }
}
