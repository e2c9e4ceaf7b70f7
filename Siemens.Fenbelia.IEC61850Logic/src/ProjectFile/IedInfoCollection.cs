using System;
using System.Collections.Specialized;
using System.Collections;

namespace Siemens.Fenbelia.IEC61850Logic.ProjectFile
{
	/// <summary>
	/// Strongly typed collection of IedInfo objects
	/// </summary>
	public class IedInfoCollection : ICollection
	{
    /// <summary>
    /// Stores IedInfo objects in insertion order; nothing here prevents two entries with the same
    /// name.
    /// </summary>
    private ArrayList m_IedInfos = new ArrayList();

		internal IedInfoCollection(IedInfo[] projectIeds)
		{
      // Copy project informations
      if (projectIeds != null)
      {
        // A null array yields an empty collection.
        m_IedInfos.AddRange(projectIeds);
      }
		}

    #region ICollection Members

    /// <summary>
    /// See 'ICollection' interface for detailed information
    /// </summary>
    /// <param name="arr"></param>
    /// <param name="i">index</param>
    public void CopyTo(Array arr, int i)
    {
      m_IedInfos.CopyTo(arr, i);
    }

    /// <summary>
    /// See 'ICollection' interface for detailed information
    /// </summary>
    public Boolean IsSynchronized
    {
      get
      {
        return m_IedInfos.IsSynchronized;
      }
    }

    /// <summary>
    /// See 'ICollection' interface for detailed information
    /// </summary>
    public int Count
    {
      get { return m_IedInfos.Count; }
    }

    /// <summary>
    /// See 'ICollection' interface for detailed information
    /// </summary>
    public Object SyncRoot
    {
      get
      {
        return m_IedInfos.SyncRoot;
      }
    }

    #endregion

    #region IEnumerable Members

    /// <summary>
    /// See 'IEnumerable' interface for detailed information
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetEnumerator()
    {
      return m_IedInfos.GetEnumerator();
    }

    #endregion


    /// <summary>
    /// Returns an array of 'IedInfo' objects within the 'IedInfoCollection'
    /// </summary>
    /// <returns>An array of 'IedInfo' objects</returns>
    public Object[] ToArray()
    {
      // Returns a plain object array; use ToArray(typeof(IedInfo)) for a typed array.
      return m_IedInfos.ToArray();
    }

    /// <summary>
    /// Returns an 'Array' of a specific Type within the 'IedInfoCollection'
    /// </summary>
    /// <param name="typ">The type of the 'Array'</param>
    /// <returns>An 'Array' of a specific type</returns>
    public Array ToArray(Type typ)
    {
      return m_IedInfos.ToArray(typ);
    }

    #region Overloads of Add

    /// <summary>
    /// Adds an 'IedInfo' object to the 'IedInfoCollection'
    /// </summary>
    /// <param name="i">The 'IedInfo' object to add</param>
    /// <returns>The index where the 'IedInfo' object is inserted</returns>
    public int Add(IedInfo i)
    {
      // No duplicate check is done; a second IedInfo with the same name is appended after the
      // first.
      return m_IedInfos.Add(i);
    }

    #region Overloads of Remove

    /// <summary>
    /// Removes a 'IedInfo' with the specified iedName from the 'IedInfoCollection'
    /// </summary>
    /// <param name="iedName">The iedname of the 'IedInfo' to remove</param>
    /// <returns>Retruns true if remove was succesfull. False otherwise</returns>
    public bool RemoveIedByName(string iedName)
    {
      // Removes only the first match, so duplicate names leave later entries in place.
      IedInfo i = GetInfoByName(iedName);

      if (i != null)
      {
        m_IedInfos.Remove(i);
        return true;
      }
      return false;
    }

    #endregion

    #region Overloads of Get

    /// <summary>
    /// Gets an 'IedInfo' object by its name.
    /// Returns null of no specified 'IedInfo' object was found.
    /// </summary>
    /// <param name="iedName">Name of the IED</param>
    /// <returns>T
    /// he 'IedInfo' object of name iedName</returns>
    public IedInfo GetInfoByName(string iedName)
    {
      // Linear search with a case-sensitive comparison; returns the first match.
      foreach (IedInfo i in m_IedInfos)
      {
        if (i.Name == iedName)
        {
          return i;

        }
      }
      return null;
    }

    #endregion

    #endregion

    /// <summary>
    /// Gets the keys of all the 'IedInfo' objects within the 'IedInfoCollection' as 'StringCollection'
    /// </summary>
    public StringCollection Keys
    {
      get
      {
        StringCollection sl = new StringCollection();

        foreach (IedInfo i in m_IedInfos)
        {
          // Duplicate names appear more than once in the result.
          sl.Add(i.Name);
        }

        return sl;

      }
    }

    #region Index Property

    /// <summary>
    /// Index property. Gets an 'IedInfo' object by its name. Returns null if no specified 'IedInfo' object was found.
    /// </summary>
    public IedInfo this[string key]
    {
      get
      {
        IedInfo retVal = null;

        retVal = GetInfoByName(key);
        
        return retVal;

      }
    }

    /// <summary>
    /// Index property. Gets an 'IedInfo' object by its index. Returns null if no specified 'IedInfo' object was found.
    /// </summary>
    public IedInfo this[int index]
    {
      get
      {
        // Out-of-range indexes return null instead of throwing, unlike the underlying ArrayList.
        if (0 <= index && index < this.Count)
        {
          return (IedInfo)(m_IedInfos[index]);
        }
        else
              return null;

      }
    }

    #endregion
  }
}
