using System;
using System.Collections;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	using Siemens.Garlalin.SclNET; // .NET wrapper for C# //

	/// <summary>
	/// This object represents an Allocation object but provides less functionality. It holds information about a signal or data point
	/// that is wired within logic. 
	/// This information consists of an LNBase reference and accessible via stored IdStructNetArrays. 
	/// 
	/// </summary>
	[Serializable]
	public class AllocObject : System.ICloneable
	{
		/// <summary>
		/// Joins DO, SDO, DA and BDA names, and is also the separator in ToString.
		/// </summary>
		public const string Separator=".";

		/// <summary>
		/// Only the LN reference and the IdStruct paths are stored, not the SCL objects themselves;
		/// every getter resolves its object again through SclObjectFinder, so it may return null
		/// once the path no longer resolves.
		/// </summary>
		private NormIdLNBaseRef m_Ln = null;
		private Siemens.Garlalin.SclNET.SclIdStructNet[] m_DaPath = null;
		private Siemens.Garlalin.SclNET.SclIdStructNet[] m_DoPath = null;
		private ArrayList m_SdoList = new ArrayList();
		private ArrayList m_BdaList = new ArrayList();
		private string m_FcName = string.Empty;

		/// <summary>
		/// Creates an empty AllocObject instance. Use properties to set actual value.
		/// </summary>
		public AllocObject()
		{
		}

		public AllocObject(SclLNBase lnBase, SclDO Do, SclDA Da)
		{
			LNBase=lnBase;
			DO=Do;
			DA=Da;
		}

		/// <summary>
		/// Gets or sets the LN (Instance of SclLNBase) from which to receive information about the signal.
		/// </summary>
		public SclLNBase LNBase
		{
			set
			{
				// A null assignment is ignored, so the previous LN is kept; the DO, DA and FcName
				// setters behave the same way.
				if(value!=null)
					m_Ln=new NormIdLNBaseRef(value);

			}
			get
			{
				if(m_Ln!=null)
					return (m_Ln.LNBase);
				else
					return null;
			}
		}
		
		/// <summary>
		/// Gets or sets the DO (Instance of SclDO) in which the signal can be found. Retrieves the object by means of stored IdStructNetArrays.
		/// Will return null if DO was not set, or can't be resolved.
		/// </summary>
		public SclDO DO
		{
			set
			{
				if(value != null)
					m_DoPath = value.IdStructArray;
			}
			get
			{				 
				return SclObjectFinder.ResolveIdStructArray(m_DoPath) as SclDO;
			}
		}

		/// <summary>
		/// Gets or sets the signal itself which is realized with SclIDA or SclBDA. Uses the stored
		/// IdStructNet structure to get the instance in case localised attributes were set before.
		/// </summary>
		public SclDA DA
		{
			set
			{
				if (value == null)
				{
					return;
				}
				m_DaPath = value.IdStructArray;
			}
			get
			{
				return SclObjectFinder.ResolveIdStructArray(m_DaPath) as SclDA;				
			}
		}

		/// <summary>
		/// This appends a new SDO to the SDO list. Do this only if the SDO
		/// is part of the DO/DA object hierachy!
		/// </summary>
		/// <param Name="sdo">
		/// The SDO object to append. 
		/// </param>
		/// <returns>
		/// True if the SDO could be appended false otherweise.
		/// </returns>
		public bool AppendSDO(SclSDO sdo)
		{
			if (sdo != null)
			{
				m_SdoList.Add(sdo.IdStructArray);
				return true;
			}
			return false;
		}

		/// <summary>
		/// This appends a new BDA to the BDA list. Do this only if the BDA
		/// is part of the DO/DA object hierachy!
		/// </summary>
		/// <param Name="bda">
		/// The BDA object to append
		/// </param>
		/// <returns>
		/// True if the BDA could be appended false otherweise.
		/// </returns>
		public bool AppendBDA(SclBDA bda)
		{
			if (bda != null)
			{
				m_BdaList.Add(bda.IdStructArray);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets an ArrayList of all SDOs.
		/// </summary>
		public ArrayList SDOs
		{
			get
			{
				ArrayList retLst = new ArrayList();
				foreach(SclIdStructNet[] item in m_SdoList)
				{
					SclSDO sdo = SclObjectFinder.ResolveIdStructArray(item) as SclSDO;
					if (sdo != null)
					{
						retLst.Add(sdo);
					}					
				}
				return retLst;
			}
		}

		/// <summary>
		/// Gets an ArrayList of all BDAs
		/// </summary>
		public ArrayList BDAs
		{
			get
			{
				ArrayList retLst = new ArrayList();
				foreach(SclIdStructNet[] item in m_BdaList)
				{
					SclBDA bda = SclObjectFinder.ResolveIdStructArray(item) as SclBDA;
					if (bda != null)
					{
						retLst.Add(bda);
					}
				}
				return retLst;
			}
		}

		/// <summary>
		/// Gets the 'complete name' of the DO, i.e. connected at by its SDOs name. The individual names are connected by a "."
		/// </summary>
		public string DoName
		{
			get
			{	
				if (m_DoPath == null)
				{
					return string.Empty;
				}
				// Throws when the stored path no longer resolves to an SclDO. SDOs that fail to
				// resolve are left out, which shortens the name.
				string doName = DO.name;
				foreach(SclSDO item in this.SDOs)
				{					
					doName+= (Separator + item.name);					
				}
				return doName;
			}
		}

		/// <summary>
		/// Gets the 'complete name' of the DA, i.e. connected at by its BDAs name. The individual names are connected by a "."
		/// </summary>
		public string DaName
		{
			get
			{
				if (m_DaPath == null)
				{
					return string.Empty;
				}
				string daName = DA.name;
				foreach(SclBDA item in this.BDAs)
				{					
					daName+= (Separator + item.name);					
				}
				return daName;
			}
		}		

		/// <summary>
		/// Set the FCName. This is necessary because there is not always an function constraint directly available. 
		/// If FCName is set it will be used with DA and DO to retrieve an FCDA object. (Mixed usage of DAI FCDAs.)
		/// </summary>
		public string FcName
		{
			set
			{
				// An empty value is ignored, so once set, FcName cannot be cleared back to falling
				// back on DA.fc.
				if(value != string.Empty)
				{
					m_FcName = value;
				}				
			}
			get
			{
				// Without an explicit FC, the FC of the resolved DA is used.
				if (m_FcName == string.Empty)
				{
					if (m_DaPath != null)
					{
						return DA.fc;
					}
					return string.Empty;
				}
				return m_FcName;
			}
		}

		/// <summary>
		/// Gets the concatenated SDO.DA names, i.e. the localised name of the allocated data point.
		/// </summary>
		public string FullDoDaName
		{
			get
			{
				return GetFullDoDaName(this.DoName,this.DaName);
			}			
		}

		/// <summary>
		/// Concatenates the DO name with the DaName to return the complete name.
		/// </summary>
		/// <param name="fcda">The FCDA to get Data from.</param>
		/// <returns></returns>
		public static string GetFullDoDaName(SclFCDA fcda)
		{
			if (fcda == null)
			{
				return string.Empty;
			}
			return GetFullDoDaName(fcda.doName, fcda.daName);
		}

		/// <summary>
		/// Concatenates a DOName with the DaName to return the complete name.
		/// </summary>
		/// <param name="doName">Data point name (individual object name, no sub objects)</param>
		/// <param name="daName">Data attribute name (individual object name, no sub objects)</param>
		/// <returns></returns>
		public static string GetFullDoDaName(string doName, string daName)
		{
			if(doName==null || daName==null)
				return string.Empty;

			return (doName + Separator + daName);			
		}
		
		/// <summary>
		/// Compares the SCL object id structure with DoName and DaName.
		/// </summary>
		/// <param Name="fcda">The FCDA object to match against.</param>
		/// <returns>True on succesful match.</returns>
		public bool Matches(SclFCDA fcda)
		{			
			if (fcda == null)
			{
				return false;
			}			
			// Throws when no LN was ever set. The LN objects are compared by reference.
			if (m_Ln.LNBase != fcda.RefLNBase || FcName != fcda.fc)
			{
				return false;
			}
			// An FCDA without a DA name selects the whole DO; for example, doName "Pos" matches
			// "Pos.stVal" but not "PosA.stVal".
			if (fcda.daName == string.Empty)
			{
				return FullDoDaName.StartsWith(fcda.doName + Separator);
			}
			return this.DoName == fcda.doName && this.DaName == fcda.daName;
		}

		/// <summary>
		/// Determine whether the specified type is equal to this instance.
		/// </summary>
		/// <param Name="obj">The type object to compare with the current instance.</param>
		/// <returns>true if the param objects are equal; otherwise, false.</returns>
		public override bool Equals (object obj)
		{			
			if (obj is AllocObject)
			{
				AllocObject other = (AllocObject)obj;
				return (DaName == other.DaName && DoName == other.DoName && FcName == other.FcName && m_Ln.LNBase == other.LNBase);
			}
			else
			{
				// Equals throws instead of returning false for a null argument or one of another
				// type, so mixed-type collections will throw here.
				throw new System.ArgumentException("Argument must be of type AllocObject");
			}
		}

		/// <summary>
		/// Checks only if DoName and LnNase are the same. Used for same destination IEDName check.
		/// </summary>
		/// <param name="ao"></param>
		/// <returns></returns>
		public bool EqualsDO (AllocObject ao)
		{
			return(DoName == ao.DoName && m_Ln.LNBase == ao.LNBase);
		}

		/// <summary>
		/// Returns a string representatin of this instance.
		/// </summary>
		/// <returns>String representaion in the form LNBase.DoName.DaName.FcName</returns>
		public override string ToString ()
		{			 
			// Throws when no LN was set. The hash code depends on this string, so it changes
			// whenever the stored paths resolve differently.
			return (m_Ln.LNBase.Id + Separator + DoName + Separator + DaName + Separator + FcName);
		}

		/// <summary>
		/// Return the hash code. Hash of the string representation is used.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}

		#region ICloneable Members

		public object Clone()
		{
			AllocObject newAllocObject = new AllocObject();
			newAllocObject.LNBase =this.LNBase;
			newAllocObject.DO =this.DO;
			foreach(SclSDO item in this.SDOs)
			{
				newAllocObject.AppendSDO(item);
			}
			// FcName is copied before DA. An unset FC therefore freezes the DA's current fc as an
			// explicit value in the clone.
			newAllocObject.FcName = this.FcName;
			newAllocObject.DA = this.DA;
			foreach(SclBDA item in this.BDAs)
			{
				newAllocObject.AppendBDA(item);
			}
			return newAllocObject;
		}	
	
		#endregion
	}
}
