/*
 * Wraps an array of LConnection objects that together describe one signal allocation from a source
 * FCDA to a destination, plus an optional DA group name and a completeness flag. Most single-value
 * properties read only the first connection, while the list properties and the validity checks
 * walk every connection. Display names and texts are built on first access by the private Create
 * methods and then kept in cache fields. A static AllocationsChanged event lets callers broadcast
 * which source and destination names were affected.
 */
using System;
using System.Collections;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using System.Collections.Specialized;
using Siemens.Fenbelia.IEC61850Logic.Commands;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	public class Allocation
	{
		private static readonly TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_Allocation", "Traces der Klasse Allocation");

		//ein Eintrag von m_LConns muss definiert sein
		private LConnection[] m_LConns = null;
	    private string m_DAGroupname = String.Empty;

        #region cache fields
        /// <summary>
        /// A null cache field means the value has not been built yet; once set, it is never cleared
        /// in this class, so later changes to the connections are not reflected.
        /// </summary>
        private string m_CachedSourceName = null;
        private string m_CachedSourceText = null;
	    private string m_CachedDestinationName = null;
	    private string m_CachedDestinationText = null;
        #endregion

	    /// <summary>
	    /// When false, CreateSourceName and CreateDestinationName append an asterisk to mark the
	    /// text reference as incomplete.
	    /// </summary>
	    private bool m_Complete = false;
	    private string m_CachedSourceNameWithoutDAGroup = null;

	    public static event AllocationsChangedHandler AllocationsChanged;

        /// <summary>
        /// Subscribers are invoked only if at least one is attached; the null check keeps an empty
        /// event from throwing.
        /// </summary>
        public static void RaiseAllocationsChanged(StringCollection sourceNames, StringCollection destNames)
		{
			if( AllocationsChanged != null)
				AllocationsChanged( sourceNames, destNames);
		}
		
		/// <summary>
		/// Shared instance with no connections: all Has properties are false, and names and texts
		/// are empty strings.
		/// </summary>
		public static readonly Allocation None = new Allocation();

		public Allocation()
		{
		}

		internal Allocation( LConnection[] lConns, bool complete)
		{
			m_LConns = lConns;
			m_Complete = complete;
		}
		
		internal Allocation( LConnection[] lConns, string DAGroupName, bool complete)
		{
			m_LConns = lConns;
            m_DAGroupname = DAGroupName;
            m_Complete = complete;
		}

		/// <summary>
		/// ArrayList.ToArray(typeof(LConnection)) throws InvalidCastException if the list holds
		/// anything other than LConnection.
		/// </summary>
		internal Allocation( ArrayList lConnList, bool complete)
		{
			m_LConns = (LConnection[])lConnList.ToArray(typeof(LConnection));
			m_Complete = complete;
		}
		
		internal Allocation( ArrayList lConnList, string DAGroupName, bool complete)
		{
			m_LConns = (LConnection[])lConnList.ToArray(typeof(LConnection));
			m_DAGroupname = DAGroupName;
            m_Complete = complete;
		}

		public bool HasLConnections
		{
			get
			{
				return m_LConns != null && m_LConns.Length > 0;
			}
		}

		/// <summary>
		/// Only the first connection decides whether the allocation has a source; the same applies
		/// to HasDestination.
		/// </summary>
		public bool HasSource
		{
			get
			{
				if (!HasLConnections)
					return false;

				return m_LConns[0].FCDA != null;
			}
		}

		public bool HasSourceOnly // no destination
		{
			get
			{
				return HasSource && !HasDestination;
			}
		}

		public bool HasDestination
		{
			get
			{
				if (!HasLConnections)
					return false;

				return m_LConns[0].Destination != null;
			}
		}

		public bool HasDestinationOnly // no source
		{
			get
			{
				return HasDestination && !HasSource;
			}
		}

		public string SourceIEDName
		{
			get
			{
				if (!HasLConnections)
					return null;
				
				return m_LConns[0].SourceIEDName;
			}
		}

		public string DestinationIEDName
		{
			get
			{
				if (!HasLConnections)
					return null;
				
				return m_LConns[0].DestinationIEDName;
			}
		}

		public SclLNBase SourceLNBase
		{
			get
			{
				if (!HasLConnections)
					return null;
				
				return m_LConns[0].SourceLNBase;
			}
		}

		public string SourceDOName
		{
			get 
			{
				if (!HasLConnections)
					return null;

				return m_LConns[0].SourceDOName;
			}
		}

		public SclLNBase DestinationLNBase
		{
			get
			{
				if (!HasLConnections)
					return null;
				
				return m_LConns[0].DestinationLNBase;
			}
		}

		public string DestinationDOName
		{
			get
			{
				if (!HasLConnections)
					return null;
				
				return m_LConns[0].DestinationDONameIFAvail;
			}
		}

		/// <summary>
		/// A non-empty virtual DA group from any connection takes precedence over the group name
		/// given to the constructor.
		/// </summary>
		public string DAGroupName
		{
			get 
			{
			    if (VirtualDAGroup != string.Empty)
				    return VirtualDAGroup;
			    
                return m_DAGroupname;
			}
		}
		
		public bool Complete
		{
			get
			{
				return m_Complete;
			}
		}

		/// <summary>
		/// True when there is nothing to delete. False when the FCDA has no IED ancestor or the IED
		/// does not allow its data set to be reconfigured.
		/// </summary>
		public bool SourceDeletable
		{
			get
			{
				if (!HasLConnections)
					return true;
				
				if (m_LConns[0].FCDA == null)
					return true;

				// fcdaWithAccessRights kann nicht gelöscht werden, wenn die Rechte für das Gerät nicht vorliegen
				SclIED ied = m_LConns[0].FCDA.get_Parent(SclClassIdNet.IED) as SclIED;
				if (ied == null)
					return false;

				// fcdaWithAccessRights kann nicht gelöscht werden, wenn bereits ein Rücklesedatensatz angelegt wurde
				if (!IEDTools.IsDataSetReConfigurationAllowed(ied))
					return false;

				return true;
			}
		}

		/// <summary>
		/// Returns null when there is a source and a non-empty DA group. Otherwise it returns one
		/// entry per connection, which is an empty list when there are no connections.
		/// </summary>
		public ArrayList SourceDaList
		{
			get
			{
				if (HasSource && m_DAGroupname != String.Empty && m_DAGroupname != null)
					return null;

				ArrayList theList = new ArrayList();

				if (LConnections != null)
					foreach (LConnection lConn in LConnections)
						theList.Add( SclObjectFinder.GetSourceAllocObject( lConn.FCDA));

				return theList;
			}
		}

		/// <summary>
		/// DO destinations yield one entry per connection, and an LN destination yields the LN
		/// container itself. LN0, LDevice, Server and any other class leave the list null.
		/// </summary>
		public ArrayList DestinationDaList
		{
			get
			{
				SclContainer destObject = DestinationObject;

				if (destObject == null)
					return null;

				ArrayList theList = null;

				switch (destObject.ClassId)
				{
					case SclClassIdNet.DO:

						theList = new ArrayList();

						foreach (LConnection lConn in LConnections)
							theList.Add( SclObjectFinder.GetDestinationAllocObject( lConn.Destination));

						break;

					case SclClassIdNet.LN:

						theList = new ArrayList();

						theList.Add( destObject);

						break;

					case SclClassIdNet.LN0:
						
						break;
					
					case SclClassIdNet.LDevice:
						
						break;
					
					case SclClassIdNet.Server:
						
						break;
				}

				return theList;
			}
		}

		public ArrayList DestinationDAFCDictionayEntries
		{
			get 
			{
				ArrayList entries = new ArrayList();
				
				// DestinationDaList is rebuilt on each read, so the property is evaluated twice
				// here. Items that are not AllocObject instances are skipped.
				if (DestinationDaList == null)
					return entries;
			
				foreach (object o in DestinationDaList)
				{
					AllocObject ao = o as AllocObject;
					if (ao == null)
						continue;

					entries.Add( new DictionaryEntry( ao.DaName, ao.FcName));
				}
				
				return entries;
			}
		}

		public ArrayList SourceDAFCDictionaryEntries
		{
			get 
			{
				ArrayList entries = new ArrayList();
				
				if (SourceDaList == null)
					return entries;
			
				// The foreach casts each item to AllocObject, so null items are skipped by the
				// check below; an item of another type would throw InvalidCastException.
				foreach (AllocObject ao in SourceDaList)
				{
					if (ao == null)
						continue;

					entries.Add( new DictionaryEntry( ao.DaName, ao.FcName));
				}
				
				return entries;
			}
		}

		/// <summary>
		/// True only for exactly one connection whose destination is a Private element and whose
		/// second field, after parsing into two parts, is empty.
		/// </summary>
		public bool IsDestLnOnly
		{
			get
			{
				return m_LConns != null && m_LConns.Length == 1 && m_LConns[0].Destination != null &&
					m_LConns[0].Destination.ClassId == SclClassIdNet.Private && PrivateTools.Parse( (SclPrivate)m_LConns[0].Destination, 2)[1] == String.Empty;
			}
		}

		/// <summary>
		/// The cached name includes the DA group suffix. SourceNameWithoutDAGroup caches the
		/// variant without it separately.
		/// </summary>
		public string SourceName
		{
			get
			{
				if (m_CachedSourceName == null)
					m_CachedSourceName = CreateSourceName( true);
					
				return m_CachedSourceName;
			}
		}

		public string SourceNameWithoutDAGroup
		{
			get
			{
				if (m_CachedSourceNameWithoutDAGroup == null)
					m_CachedSourceNameWithoutDAGroup = CreateSourceName( false);
				
                return m_CachedSourceNameWithoutDAGroup;
			}
		}

		public string SourceText
		{
			get
			{
				if (m_CachedSourceText == null)
					m_CachedSourceText = CreateSourceText();
					
				return m_CachedSourceText;
			}
		}

		/// <summary>
		/// Returns the DO of the alloc object resolved from the first connection's FCDA, or null if
		/// none is resolved.
		/// </summary>
		public SclContainer SourceObject
		{
			get
			{
				if (!HasLConnections)
					return null;
				
				AllocObject result = SclObjectFinder.GetSourceAllocObject( m_LConns[0].FCDA);
				
				return result == null ? null : result.DO;
			}
		}

		public string DestinationName
		{
			get
			{
			    if (m_CachedDestinationName == null)
				    m_CachedDestinationName = CreateDestinationName();

				return m_CachedDestinationName;
			}
		}

        /// <summary>
        /// Ack++ Validity of the destination of the allocation has to be GARLALIN
        /// </summary>
		public bool IsDestinationGarlalin
		{
			get
			{
				if (!HasDestination)
					return false;

				SclContainer destCont = m_LConns[0].Destination;
					
				if (destCont == null)
					return false;
				
                // The `as` cast yields null when the destination has no IED ancestor, and that
                // null is passed on to IEDTools.IsSiemensDevice.
                SclIED ownerIed = destCont.get_Parent(SclClassIdNet.IED) as SclIED;

                return IEDTools.IsSiemensDevice(ownerIed);
			}
		}

		/// <summary>
		/// Ack++ Validity of the source of the allocation has to be GARLALIN
		/// </summary>
		public bool IsSourceGarlalin
		{
			get
			{
				if (!HasSource)
					return false;

				SclContainer srcCont = m_LConns[0].SourceLNBase;

				if (srcCont == null)
					return false;

				SclIED ownerIed = srcCont.get_Parent( SclClassIdNet.IED) as SclIED;

				return IEDTools.IsSiemensDevice(ownerIed);
			}
		}

        /// <summary>
        /// signal source is garlalin and DO name is null
        /// </summary>
		public bool IsGarlalinSourceIncomplete
		{
			get
			{
				// m_LConns is safe to index here because IsSourceGarlalin already required a
				// source.
				return IsSourceGarlalin && m_LConns[0].SourceDOName == null;
			}
		}

		/// <summary>
		/// signal destination is garlalin and destination has a null DO name
		/// </summary>
		public bool IsGarlalinDestinationIncomplete(ApplicationBase app)
		{
			// Report applications and a null application are never reported as incomplete.
			if( app == null || app is ReportApplicationBase)
				return false;

			if (IsDestinationGarlalin)
			{
				// A single connection without a destination DA is enough to make the whole
				// allocation incomplete.
				foreach (LConnection lConn in m_LConns)
				{
					if (lConn.GetDestinationDA() == null)
						return true;
				}
			}
			return false;
		}

		public string DestinationText
		{
			get
			{
				if (m_CachedDestinationText == null)
					m_CachedDestinationText = CreateDestinationText();
				
				return m_CachedDestinationText;
			}
		}

		public SclContainer DestinationObject
		{
			get
			{
				if (!HasLConnections)
					return null;
				
				return m_LConns[0].GetDestinationObject();
			}
		}

		public SclValueIdNet SourceCdcVal
		{
			get 
			{
				string cdc = string.Empty;
				
				// The DA group name serves as the CDC string when present; otherwise the CDC is
				// read from the source DO.
				if (DAGroupName != string.Empty)
					cdc = DAGroupName;
				else
					cdc = SclObjectFinder.GetCDC( SourceObject as SclDO);
				
				return SclLinkInfos.GetValueId( cdc);
			}
		}

		public SclValueIdNet DestinationCdcVal
		{
			get
			{
				return SclLinkInfos.GetValueId( SclObjectFinder.GetCDC( DestinationObject as SclDO));
			}
		}

		internal LConnection[] LConnections
		{
			get
			{
				return m_LConns;
			}
		}

		/// <summary>
		/// Returns the first non-empty VirtDAGroup in connection order. For example, groups "",
		/// "X", "Y" yield "X".
		/// </summary>
		public string VirtualDAGroup
		{
			get
			{
				if (LConnections == null)
					return string.Empty;
					
				foreach (LConnection lConn in LConnections)
					if (lConn.VirtDAGroup != string.Empty)
						return lConn.VirtDAGroup;

				return string.Empty;
			}
		}

		/// <summary>
		/// True only when the first connection's FCDA has an empty daName.
		/// </summary>
		public bool SourceWithoutDAName
		{
			get
			{
				if (!HasSource)
					return false;

				if (LConnections == null || LConnections.Length < 1)
					return false;

				if (LConnections[0].FCDA == null)
					return false;

				return (LConnections[0].FCDA.daName == string.Empty);
			}
		}

        /// <summary>
        /// The loop ORs over every connection rather than stopping at the first hit. If any address
        /// is invalid, all connections are cleared. For example, with three connections and one
        /// invalid address, all three are cleared and the method returns true.
        /// </summary>
        public bool CheckGarlalinIntAddrAndClearIfInvalid()
        {
            if (!IsDestinationGarlalin)
                return false;

            bool ret = false;
            foreach (LConnection lc in m_LConns)
                ret |= lc.IsIntAddrInvalid();

            if (ret == false)
                return false;

            foreach (LConnection lc in m_LConns)
                lc.ClearIntAddr();

            return true;
        }

		/// <summary>
		/// Uses the cached names, so the result reflects the connections as they were on first
		/// access.
		/// </summary>
		public override string ToString()
		{
			return SourceName + " => " + DestinationName;
		}

    	/// <summary>
    	/// Builds the DO path without SDO from the first connection, optionally adds the GUI DA
    	/// group suffix, and removes the access point part when the source's access point is
    	/// single. The asterisk for incomplete allocations is appended last.
    	/// </summary>
    	private string CreateSourceName(bool withDaGroup)
    	{
    	    if (!HasSource)
    	        return string.Empty;

    	    string result = m_LConns[0].GetFCDATextRef().DoPathWithoutSdo();

    	    if (withDaGroup)
    	        result += TextHelper.GetGuiDaGroupNameWithSeparator(m_DAGroupname);

            if (SourceLNBase != null)
            {
                SclAccessPoint ap = SourceLNBase.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;

                if (ap != null && AccessPointTools.IsSingle(ap))
                    result = TextHelper.RemoveAPFromTextRef( result);
            }
			
			//if text refernce is incomplete add asterisk
	        if (!m_Complete)
				result = result + "*";

			return result;

		}

		/// <summary>
		/// For a Garlalin source, the FCDA text is followed by the DA group text when a group name
		/// (virtual or stored) exists.
		/// </summary>
		private string CreateSourceText()
		{
			// not siemens or no source -> empty
			if (!HasSource || !IsSourceGarlalin)
				return string.Empty;
			
			string result = TextHelper.GetGarlalinText( m_LConns[0].FCDA);

			if (DAGroupName != string.Empty)
				result += TextHelper.GetGarlalinTextForDaGroupWithSeparator( DAGroupName, SourceLNBase);

			return result;
		}

		/// <summary>
		/// Uses the full DO path, unlike the source name. It has no DA group suffix but follows the
		/// same access point and asterisk rules.
		/// </summary>
		private string CreateDestinationName()
		{
			if (!HasDestination)
				return string.Empty;
			
			string result = m_LConns[0].GetDestinationTextRef().DoPath();

            if (DestinationLNBase != null)
            {
                SclAccessPoint ap = DestinationLNBase.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;

                if (ap != null && AccessPointTools.IsSingle(ap))
                    result = TextHelper.RemoveAPFromTextRef( result);
            }

			//if text refernce is incomplete add asterisk
			if (!m_Complete)
				result = result + "*";
				
			return result;
		}

		/// <summary>
		/// Returns an empty string unless the destination exists and belongs to an IED that
		/// IsDestinationGarlalin accepts.
		/// </summary>
		private string CreateDestinationText()
		{
			// not siemens or no destination -> empty
			if (!HasDestination || !IsDestinationGarlalin)
				return string.Empty;

			SclContainer destCont = m_LConns[0].Destination;

			return TextHelper.GetDestinationGarlalinText( destCont);
		}
	}
}
