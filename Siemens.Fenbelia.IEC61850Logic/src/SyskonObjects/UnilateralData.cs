using System;
using System.Collections;
using System.Text;
using Siemens.Garlalin.SclNET;             // SCL interface
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Provides all data necessary to build an unilateral allocation, consiting of the Data for source and destination.
	/// </summary>
	[Serializable]
	internal class AllocationData 
	{
		public AllocationSourceData source=null;
		public AllocationDestinationData destination=null;

		/// <summary>
		/// Constructur for registering the Data of an existing allocation object.
		/// </summary>
		/// <param name="alloc">The allocation to be registered.</param>
		public AllocationData(Allocation alloc) 
		{			
			destination = new AllocationDestinationData(alloc);
			source = new AllocationSourceData(alloc);
		}

		/// <summary>
		/// Constructur for registering the Data of an existing allocation object.
		/// </summary>
		/// <param name="alloc">The allocation to be registered.</param>
		/// <param name="sourceIsNotToBeDeleted">True if the source must not be deleted.</param>
		public AllocationData(Allocation alloc, bool sourceIsNotToBeDeleted) 
		{			
			destination = new AllocationDestinationData(alloc);
			source = new AllocationSourceData(alloc);
			source.SourceIsNotToBeDeleted = sourceIsNotToBeDeleted;
		}

		/// <summary>
		/// Constructur for registering already collected source and destination data.
		/// </summary>
		/// <param name="allocSourceData">The source data.</param>
		/// <param name="allocDestinationData">The destination data.</param>
		public AllocationData(AllocationSourceData allocSourceData, AllocationDestinationData allocDestinationData) 
		{			
			destination = allocDestinationData;
			source = allocSourceData;
		}		
		
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>Returns a String that represents the current object.</returns>
		public override string ToString() 
		{
			return source.ToString()+destination.ToString();
		}

		/// <summary>
		/// Treats both lists as unordered sets of DictionaryEntry values: equal when both are null,
		/// or when they have the same count and every entry of al1 is found in al2. An entry that
		/// is null or not a DictionaryEntry makes the lists unequal. Duplicates are not counted, so
		/// [a,a,b] and [a,b,b] compare as equal.
		/// </summary>
		public static bool CompareDictionaryEntriesList(ArrayList al1, ArrayList al2)
		{
			if(al1==null && al2==null)
				return true;
			if(al1==null && al2!=null)
				return false;
			if(al1!=null && al2==null)
				return false;
			
			// A count mismatch ends the check early; the Contains scan below is quadratic in the
			// list length.
			if(al1.Count!=al2.Count)
				return false;

			foreach(object obj in al1)
			{
				if(obj==null)
					return false;

				if(obj.GetType()!=typeof(DictionaryEntry))
					return false;

				// ArrayList.Contains uses Equals, so a DictionaryEntry matches only when both its
				// key and its value are equal.
				if(!al2.Contains(obj))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the first allocation in list order whose present ends match allocData, or null
		/// when none matches or the list is empty. An end the item lacks counts as a match unless
		/// the matching check flag is set and allocData names a non-empty IED for that end.
		/// </summary>
		public static Allocation FindAllocationByAllocationData(AllocationData allocData, ArrayList allocations, bool checkSource, bool checkDestination)
		{
			foreach(Allocation item in allocations)
			{
				bool subSource = true;
				bool subDest = true; 
			
				if (item.HasSource)
				{
					// A source in the item with no source data, or with no LN reference, never
					// matches; this also keeps LnRef.LNBase from being read through null.
					if(allocData.source == null ||
						allocData.source.LnRef == null ||
						item.SourceIEDName != allocData.source.IEDName ||
						item.SourceLNBase != allocData.source.LnRef.LNBase ||
						item.SourceDOName != allocData.source.DOName ||
						!CompareDictionaryEntriesList(item.SourceDAFCDictionaryEntries, allocData.source.DAFCDictionaryEntries) ||
						item.DAGroupName != allocData.source.DAGroupName)
						subSource = false;
				}

				if (item.HasDestination)
				{
					// The destination side does not compare DAGroupName, because only the source
					// data carries it.
					if(allocData.destination == null ||
						allocData.destination.LNRef == null ||
						item.DestinationIEDName != allocData.destination.IEDName ||
						item.DestinationLNBase != allocData.destination.LNRef.LNBase ||
						item.DestinationDOName != allocData.destination.DOName ||
						!CompareDictionaryEntriesList(item.DestinationDAFCDictionayEntries, allocData.destination.DAFCNamesDictionaryEntries))
						subDest = false;
				}

				// With checkDestination set, an item without a destination does not match data
				// that names a destination IED. A null IEDName is not empty and so blocks the
				// match as well.
				if(checkDestination &&
					!item.HasDestination &&
					allocData.destination != null &&
					allocData.destination.IEDName != string.Empty)
						subDest = false;

				if(checkSource &&
					!item.HasSource &&
					allocData.source != null &&
					allocData.source.IEDName != string.Empty)
					subSource = false;

				// The item is returned only when both sides still match; the first such item wins,
				// so the list order decides between duplicates.
				if (subSource == true)
					if (subDest == true)
						return item;
			}

			return null;
		}

	}

	/// <summary>
	/// This object holds all necessary information to define some alloc destionation.
	/// To get this information an allocation can be used.
	/// </summary>
	[Serializable]
	internal class AllocationDestinationData 
	{

		private SclToolkit.NormIdLNBaseRef m_lnref;
		private string m_DOName;
		private string m_IEDName;
		private System.Collections.ArrayList m_DAFCNamesDictionaryEntries;
		private string m_GarlalinText;
		private int  m_lnCrc32;
		private Garlalin.SclNET.SclValueIdNet m_cdc = default(Garlalin.SclNET.SclValueIdNet);

		private const string ToStringSeparator = "\\";


		// Getter-Methoden der m_-Datenelemente von AllocationDestinationData ///////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// get the destination lnref. 
		/// </summary>
		public Siemens.Fenbelia.IEC61850Logic.SclToolkit.NormIdLNBaseRef LNRef
		{
			get
			{
				return m_lnref;
			}
			set
			{
				m_lnref = value;
			}
		}

		/// <summary>
		/// get the destination DOName. 
		/// </summary>
		public string DOName
		{
			get
			{
				return m_DOName;
			}
			set
			{
				m_DOName = value;
			}
		}
		
		/// <summary>
		/// get the destination IEDName. 
		/// </summary>
		public string IEDName
		{
			get
			{
				return m_IEDName;
			}
			set
			{
				m_IEDName = value;
			}
		}
		
		/// <summary>
		/// get the destination DAFCNamesDictionaryEntries. 
		/// </summary>
		public System.Collections.ArrayList DAFCNamesDictionaryEntries
		{
			get
			{
				return m_DAFCNamesDictionaryEntries;
			}
			set
			{
				m_DAFCNamesDictionaryEntries = value;
			}
		}
		
		/// <summary>
		/// get the destination GarlalinText. 
		/// </summary>
		public string GarlalinText
		{
			get
			{
				return m_GarlalinText;
			}
			set
			{
				m_GarlalinText = value;
			}
		}
		/// <summary>
		/// get the destination Crc32 for LN-Base. 
		/// </summary>
		public int LnCrc32
		{
			get
			{
				return m_lnCrc32;
			}
			set
			{
				m_lnCrc32 = value;
			}

		}

		/// <summary>
		/// get the CDC-Type for LN-Base. 
		/// </summary>
		public Garlalin.SclNET.SclValueIdNet CDC
		{
			get
			{
				return m_cdc;
			}
			set
			{
				m_cdc = value;
			}

		}

		#region "Constructors"
		
		/// <summary>
		/// Creates an instance from Data that define the destination path.
		/// </summary>
		/// <param name="IEDName">The IED name.</param>		
		/// <param name="lnref">The destination LNBase.</param>		
		/// <param name="DOName">The destination DOName.</param>
		/// <param name="DAFCDictionaryEntries">The list that holds the DA/FC dictionary entries.</param>
		/// <param name="garlalinText">The text attribute of the GARLALIN 4/5 object.</param>
		[Obsolete]
		public AllocationDestinationData(string IEDName, Siemens.Fenbelia.IEC61850Logic.SclToolkit.NormIdLNBaseRef lnref, string DOName,
			System.Collections.ArrayList DAFCDictionaryEntries, string garlalinText)
		{
			
			m_IEDName = IEDName;
			m_lnref = lnref;
			m_DOName = DOName;
			m_DAFCNamesDictionaryEntries = DAFCDictionaryEntries;
			m_GarlalinText = garlalinText;
		}

		/// <summary>
		/// Creates an instance from an Allocation.
		/// </summary>
		/// <param name="alloc">The allocation from wich to receive the data.</param>
		public AllocationDestinationData(Allocation alloc)
		{
			
			// If not allocation is given leave empty.
			if (alloc == null)
			{
				return;
			}
			// The DA/FC list is shared with the allocation, so changes made on either side are
			// visible to both.
			m_IEDName = alloc.DestinationIEDName;
			m_lnref = new SclToolkit.NormIdLNBaseRef(alloc.DestinationLNBase);
			m_DOName = alloc.DestinationDOName;
			m_DAFCNamesDictionaryEntries  = alloc.DestinationDAFCDictionayEntries;
			m_GarlalinText = alloc.DestinationText;

			m_cdc = alloc.DestinationCdcVal;

			// LnCrc32 stays 0 when the allocation has no destination LN base, whereas the source
			// side keeps -1 in that case.
			if (alloc.DestinationLNBase != null)
			{
				m_lnCrc32 = alloc.DestinationLNBase.GetCRC32();
			}

		}
		#endregion		

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>Returns a String that represents the current object.</returns>
		public override string ToString()
		{
			System.Text.StringBuilder tmpString=new System.Text.StringBuilder();

			if(IEDName!=string.Empty && IEDName!=null)
				tmpString.Append(IEDName);

			// LNRef is never null when this instance was built from an allocation. After the
			// null-allocation constructor it is null, and this call would throw.
			if(LNRef.ToString()!=string.Empty)
			{
				tmpString.Append(ToStringSeparator);
				tmpString.Append(LNRef.ToString());
			}

			// Empty parts are skipped without a separator, so "IED\LN\DO" loses a segment rather
			// than getting an empty one.
			if(DOName!=string.Empty && m_DOName !=null)
			{
				tmpString.Append(ToStringSeparator);
				tmpString.Append(DOName);
			}

			if(m_GarlalinText!=string.Empty && m_GarlalinText!=null)
			{
				tmpString.Append("( ");
				tmpString.Append(GarlalinText);
				tmpString.Append(" )");
			}

			return tmpString.ToString();
		}
	}

	/// <summary>
	/// This object holds all necessary information to define some alloc source.
	/// To get this information an allocation can be used.
	/// </summary>
	[Serializable]
	internal class AllocationSourceData 
	{
		private string m_IEDName = string.Empty;
		private Siemens.Fenbelia.IEC61850Logic.SclToolkit.NormIdLNBaseRef m_lnref = null;
		private string m_DOName = string.Empty;
		private string m_DAGroupName = string.Empty;
		private System.Collections.ArrayList m_DAFCDictionaryEntries = null;
		private string m_GarlalinText = string.Empty;
		/// <summary>
		/// -1 marks a source whose LN base is unknown; it stays -1 when the allocation has no
		/// source LN base.
		/// </summary>
		private int  m_lnCrc32 = -1;
		private System.Collections.ArrayList m_extrefIdStructNetArrays = new System.Collections.ArrayList();

		private Garlalin.SclNET.SclValueIdNet m_cdc = default(Garlalin.SclNET.SclValueIdNet);
		private bool m_sourceWithoutDaName = false;
		private bool m_sourceWasNotDeletable = false;
		private bool m_sourceIsNotToBeDeleted = false;
		private const string ToStringSeparator="\\";

		// Getter-Methoden der m_-Datenelemente von AllocationSourceData ///////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Get the SourceIEDName. 
		/// </summary>
		public string IEDName
		{
			get
			{
				return m_IEDName;
			}
			set
			{
				m_IEDName = value;
			}
		}

		/// <summary>
		/// get the SourceLNBaseRef.
		/// </summary>
		public Siemens.Fenbelia.IEC61850Logic.SclToolkit.NormIdLNBaseRef LnRef
		{
			get
			{
				return m_lnref;
			}
			set
			{
				m_lnref = value;
			}
		}

		/// <summary>
		/// Get the DOName. 
		/// </summary>
		public string DOName
		{
			get
			{
				return m_DOName;
			}
			set
			{
				m_DOName = value;
			}
		}
		
		/// <summary>
		/// Get the DAGroupName. 
		/// </summary>
		public string DAGroupName
		{
			get
			{
				return m_DAGroupName;
			}
			set
			{
				m_DAGroupName = value;
			}
		}
		
		/// <summary>
		/// get the DAFCDictionaryEntries. 
		/// </summary>
		public System.Collections.ArrayList  DAFCDictionaryEntries
		{
			get
			{
				return m_DAFCDictionaryEntries;
			}
			set
			{
				m_DAFCDictionaryEntries = value;
			}
		}
		
		/// <summary>
		/// Get the GarlalinText. 
		/// </summary>
		public string GarlalinText
		{
			get
			{
				return m_GarlalinText;
			}
			set
			{
				m_GarlalinText = value;
			}
		}
		/// <summary>
		/// get the source Crc32 for LN-Base. 
		/// </summary>
		public int LnCrc32
		{
			get
			{
				return m_lnCrc32;
			}
			set
			{
				m_lnCrc32 = value;
			}

		}

		public System.Collections.ArrayList ExtrefIdStructNetArrays
		{
			get
			{
				return m_extrefIdStructNetArrays;
			}
			set
			{
				m_extrefIdStructNetArrays = value;
			}

		}

		/// <summary>
		/// get the CDC-Type for LN-Base. 
		/// </summary>
		public Garlalin.SclNET.SclValueIdNet CDC
		{
			get
			{
				return m_cdc;
			}
			set
			{
				m_cdc = value;
			}

		}


		/// <summary>
		/// get whether the source has no DA name. 
		/// </summary>
		public bool SourceWithoutDaName
		{
			get
			{
				return m_sourceWithoutDaName;
			}
		}

		public bool SourceWasNotDeletable
		{
			get
			{
				return m_sourceWasNotDeletable;
			}
			set
			{
				m_sourceWasNotDeletable = value;
			}

		}

		public bool SourceIsNotToBeDeleted
		{
			get
			{
				return m_sourceIsNotToBeDeleted;
			}
			set
			{
				m_sourceIsNotToBeDeleted = value;
			}

		}

		#region "Constructors"
		/// <summary>
		/// Creates an instance from an Allocation.
		/// </summary>
		/// <param name="alloc">The allocation from wich to receive the data.</param>
		public AllocationSourceData(Allocation alloc)
		{
			// If not allocation is given leave empty.
			if (alloc == null)
			{
				return;
			}
			m_IEDName = alloc.SourceIEDName;
			m_lnref = new SclToolkit.NormIdLNBaseRef(alloc.SourceLNBase);
			m_DOName = alloc.SourceDOName;
			m_DAGroupName = alloc.DAGroupName;
			m_DAFCDictionaryEntries  = alloc.SourceDAFCDictionaryEntries;
			m_GarlalinText = alloc.SourceText;
			m_cdc = alloc.SourceCdcVal;
			
			m_sourceWithoutDaName = alloc.SourceWithoutDAName;
			
			// Records the deletability the allocation had at capture time. SourceIsNotToBeDeleted
			// is a separate flag that only the caller sets.
			m_sourceWasNotDeletable = !alloc.SourceDeletable;

			if (alloc.SourceLNBase != null)
			{
				m_lnCrc32 = alloc.SourceLNBase.GetCRC32();
			}
		}
		#endregion

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>Returns a String that represents the current object.</returns>
		public override string ToString()
		{
			System.Text.StringBuilder tmpString=new System.Text.StringBuilder();

			if(IEDName!=string.Empty && IEDName!=null)
				tmpString.Append(IEDName);

			// Throws when LnRef is null, which is the case after construction from a null
			// allocation.
			if(LnRef.ToString()!=string.Empty)
			{
				tmpString.Append(ToStringSeparator);
				tmpString.Append(LnRef.ToString());
			}

			if(DOName!=string.Empty && DOName!=null)
			{
				tmpString.Append(ToStringSeparator);
				tmpString.Append(DOName);
			}

			if(DAGroupName!=string.Empty && DAGroupName!=null)
			{
				tmpString.Append(ToStringSeparator);
				tmpString.Append(DAGroupName);
			}

			if(m_GarlalinText!=string.Empty && m_GarlalinText!=null)
			{
				tmpString.Append("( ");
				tmpString.Append(GarlalinText);
				tmpString.Append(" )");
			}

			return tmpString.ToString();
		}
	}
}
