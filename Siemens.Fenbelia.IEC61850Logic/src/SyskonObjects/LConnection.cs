/*
 * Represents one link from a source FCDA to a destination ExtRef or Private, optionally tagged
 * with a DA group, and derives names, subnetworks and text references for both ends. Source-side
 * values come directly from the FCDA and its parents. Destination-side values are resolved through
 * SclObjectFinder, IntAdr and the parent chain, and GetDestinationObject caches the resolved
 * object after its first lookup. Either end may be null, and many members then return an empty
 * string, null or TextRef.Empty. ClearIntAddr writes to the destination's SCL data.
 */
using System;
using System.Text;
using Siemens.Garlalin.SclNET;
using System.Collections.Specialized;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.Merging;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using System.Windows.Forms;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
    internal class LConnection
    {
        #region Members
        private SclFCDA m_FCDA = null;
        private SclContainer m_Destination = null;
        /// <summary>
        /// Filled by the first GetDestinationObject call that finds it null and reused afterwards;
        /// a lookup that returned null is retried on the next call.
        /// </summary>
        private AllocObject m_DestinationAllocObjectCache = null;

        // DA-Gruppe für Kommunikation über GOOSE (in Verbindung mit ExtRef/Private)
        private string m_virtDAGroup = string.Empty;
        #endregion

        #region Constructors
        protected LConnection()
        {
            // disable default constructor
        }

        //Constructor
        public LConnection(SclFCDA sourceObj, SclContainer destination, string virtDaGroup)
            : this(sourceObj, destination)
        {
            // Runs after the two-argument constructor, so the destination type is validated before
            // the group is stored.
            m_virtDAGroup = virtDaGroup;
        }

        /// <summary>
        /// A null destination is accepted and leaves m_Destination null. Any other object must be
        /// an ExtRef or Private, or ArgumentException is thrown. The FCDA is stored without checks.
        /// </summary>
        public LConnection(SclFCDA sourceObj, SclContainer destination)
        {
            m_FCDA = sourceObj;
            if (destination != null)
            {
                switch (destination.ClassId)
                {
                    case SclClassIdNet.ExtRef:
                    case SclClassIdNet.Private:
                        m_Destination = destination;
                        break;
                    default:
                        throw new ArgumentException("Parameter must be of type SclExtRef or SclPrivate.", "destination");
                }
            }
        }
        #endregion

        #region Properties

        public SclFCDA FCDA
        {
            get { return m_FCDA; }
        }

        public SclContainer Destination
        {
            get { return m_Destination; }
        }

        public string SourceIEDName
        {
            get
            {
                if (m_FCDA == null)
                {
                    return string.Empty;
                }
                SclIED iedSrc = m_FCDA.get_Parent(SclClassIdNet.IED) as SclIED;
                if (iedSrc != null)
                {
                    return iedSrc.name;
                }
                return string.Empty;
            }
        }

        public string DestinationIEDName
        {
            get
            {
                if (m_Destination == null)
                {
                    return string.Empty;
                }
                SclIED iedDst = m_Destination.get_Parent(SclClassIdNet.IED) as SclIED;
                if (iedDst != null)
                {
                    return iedDst.name;
                }
                return string.Empty;
            }
        }

        public SclLNBase SourceLNBase
        {
            get
            {
                if (m_FCDA == null)
                {
                    return null;
                }
                return m_FCDA.RefLNBase;
            }
        }

        public string SourceDOName
        {
            get
            {
                if (m_FCDA == null)
                {
                    return null;
                }
                return m_FCDA.doName;
            }
        }

        public SclLNBase DestinationLNBase
        {
            get
            {
                return GetDestinationLNBase();
            }
        }

        /// <summary>
        /// Null both when nothing resolves and when the destination resolves only to an LN.
        /// </summary>
        public string DestinationDONameIFAvail
        {
            get
            {
                SclDO doDestination = GetDestinationObject() as SclDO;
                if (doDestination == null)
                {
                    return null;
                }
                return doDestination.name;
            }
        }

        public String VirtDAGroup
        {
            get { return m_virtDAGroup; }
            set { m_virtDAGroup = value; }
        }
        #endregion

        /// <summary>
        /// Returns the DO on the destination IED, if there is no DO reference the LN is returned.
        /// </summary>
        /// <returns>null if m_Destination == null, SclDO reference or SclLNBase reference.</returns>
        public SclContainer GetDestinationObject()
        {
            if (m_Destination == null)
            {
                return null;
            }

            if (m_DestinationAllocObjectCache == null)
            {
                m_DestinationAllocObjectCache = SclObjectFinder.GetDestinationAllocObject(m_Destination);
            }
            if (m_DestinationAllocObjectCache == null || m_DestinationAllocObjectCache.LNBase == null)
            {
                return null;
            }

            if (m_DestinationAllocObjectCache.DO == null)
            {
                return m_DestinationAllocObjectCache.LNBase;
            }

            return m_DestinationAllocObjectCache.DO;
        }

        public SclDA GetDestinationDA()
        {
            return SclObjectFinder.GetDestinationDA(m_Destination);
        }

        public SclLNBase GetDestinationLNBase()
        {
            return SclObjectFinder.GetDestinationLNBase(m_Destination);
        }

        /// <summary>
        /// A connection missing either end counts as valid. Otherwise the subnetwork names are
        /// compared as strings, so two ends that both lack a subnetwork yield two empty strings and
        /// also count as valid.
        /// </summary>
        public bool IsNetworkValid()
        {
            if (m_FCDA == null || m_Destination == null)
            {
                return true;
            }
            return GetSubnetworkOfFCDA() == GetSubnetworkOfDestination();
        }

        public static bool IsMemberOfDAGroup(SclFCDA fcda)
        {
            return SclLinkInfos.HasDAGroups(SclObjectFinder.GetCDC(fcda));
        }

        public string GetSubnetworkOfFCDA()
        {
            if (m_FCDA == null)
            {
                return string.Empty;
            }

            // The FCDA's LN is found through the LN0 class id, the destination's through LNBase;
            // both then go through GetSubnetworkOfLN.
            SclLNBase lnClass = m_FCDA.get_Parent(SclClassIdNet.LN0) as SclLNBase;
            SclSubNetwork subNet = SubnetworkTools.GetSubnetworkOfLN(lnClass);
            if (subNet == null)
            {
                return string.Empty;
            }
            return subNet.name;
        }
        public string GetSubnetworkOfDestination()
        {
            if (m_Destination == null)
            {
                return string.Empty;
            }

            SclLNBase lnClass = m_Destination.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
            SclSubNetwork subNet = SubnetworkTools.GetSubnetworkOfLN(lnClass);
            if (subNet == null)
            {
                return string.Empty;
            }
            return subNet.name;
        }

        public TextRef GetFCDATextRef()
        {
            if (m_FCDA == null)
            {
                return TextRef.Empty;
            }

            SclAccessPoint ap = AccessPointTools.GetParentAccessPoint(m_FCDA);
            if (ap == null)
            {
                return TextRef.Empty;
            }

            TextRef result = new TextRef(true);
            // Casts the access point's parent to SclIED, which throws InvalidCastException if the
            // parent is anything else.
            result.IED = ((SclIED)ap.Parent).name;
            result.AP = ap.name;
            result.LDevice = m_FCDA.ldInst;
            // Prefix, class and instance are joined without separators: an empty prefix, class
            // XCBR and instance 1 give XCBR1.
            result.LN = m_FCDA.prefix + m_FCDA.lnClass + m_FCDA.lnInst;
            result.DO = m_FCDA.doName;
            result.DA = m_FCDA.daName;
            return result;
        }

        /// <summary>
        /// First tries the destination's internal address: if one can be extracted and is
        /// non-empty, its LD, LN, DO and DA fill the reference. Otherwise only the LD name and the
        /// LN id of the parent LN are set, and DO and DA keep whatever new TextRef(false) gives
        /// them.
        /// </summary>
        public static TextRef GetDestinationTextRef(SclContainer destination)
        {
            if (destination == null)
            {
                return TextRef.Empty;
            }

            SclAccessPoint ap = destination.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
            if (ap == null)
            {
                return TextRef.Empty;
            }

            TextRef result = new TextRef(false);
            result.IED = ((SclIED)ap.Parent).name;
            result.AP = ap.name;

            // try to parse Nirvana link
            IntAdr destIntAdr = new IntAdr();
            if (destIntAdr.ExtractFrom(destination) == true && !destIntAdr.IsEmpty)
            {
                result.LDevice = destIntAdr.LDevice;
                result.LN = destIntAdr.LN;
                result.DO = destIntAdr.DO;
                result.DA = destIntAdr.DA;
                return result;
            }

            SclLNBase lnClassDestination = destination.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
            SclLDevice ldDest = lnClassDestination.Parent as SclLDevice;
            if (ldDest != null)
            {
                result.LDevice = TextHelper.GetLDeviceName(ldDest);
            }

            result.LN = lnClassDestination.Id;
            return result;
        }

        public TextRef GetDestinationTextRef()
        {
            return GetDestinationTextRef(m_Destination);
        }

        /// <summary>
        /// Key of the form sourceDoPath|destinationDoPath, built from the two text references.
        /// </summary>
        public string GetDoKey()
        {
            return GetFCDATextRef().DoPath() + "|" + this.GetDestinationTextRef().DoPath();
        }

        /// <summary>
        /// Adds the source IED name when it is non-empty and the destination IED name when it is
        /// non-null, so one IED can appear twice.
        /// </summary>
        public StringCollection GetConnectedIEDs()
        {
            StringCollection result = new StringCollection();
            if (m_FCDA != null)
            {
                string srcIedName = IEDTools.GetParentIedName(m_FCDA);
                if (srcIedName != string.Empty)
                {
                    result.Add(srcIedName);
                }
            }

            if (m_Destination != null)
            {
                string destIedName = IEDTools.GetParentIedName(m_Destination);
                if (destIedName != null)
                {
                    result.Add(destIedName);
                }
            }
            return result;
        }

        /// <summary>
        /// A missing destination counts as not invalid. An empty or invalid internal address is
        /// invalid. When the destination object cannot be resolved the result is false; otherwise
        /// it is true exactly when the resolution found no DA.
        /// </summary>
        public bool IsIntAddrInvalid()
        {
            if (m_Destination == null)
            {
                return false;
            }

            IntAdr destIntAdr = new IntAdr(m_Destination);
            if (destIntAdr.IsEmpty == true)
            {
                return true; //empty intAddr is invalid for destination
            }

            if (destIntAdr.IsValid == false)
            {
                return true;
            }

            AllocObject aggregate = SclObjectFinder.GetDestinationAllocObject(m_Destination);
            if (aggregate == null)
            {
                return false;
            }
            return aggregate.DA == null;
        }

        /// <summary>
        /// Blanks the internal address in place: for an ExtRef the intAddr attribute, for a Private
        /// the second of four parsed content fields, after which the content is recomposed.
        /// </summary>
        public void ClearIntAddr()
        {
            if (m_Destination == null)
            {
                return;
            }

            if (m_Destination is SclExtRef)
            {
                ((SclExtRef)m_Destination).intAddr = string.Empty;
            }
            else
            {
                // The constructors admit only ExtRef and Private destinations, so this cast holds.
                SclPrivate sclPriv = (SclPrivate)m_Destination;
                string[] parsed = PrivateTools.Parse(sclPriv, 4);
                parsed[1] = string.Empty;
                sclPriv.Content = PrivateTools.ComposeContent(parsed);
            }
        }
    
        #region Object Overrides

        /// <summary>
        /// Formats as source -&gt; destination; a missing end leaves its side blank but keeps the
        /// arrow.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (m_FCDA != null)
            {
                sb.Append(GetFCDATextRef().ToString());
            }

            sb.Append(" -> ");
            if (m_Destination != null)
            {
                sb.Append(this.GetDestinationTextRef().ToString());
            }
            return sb.ToString();
        }

        #endregion
    }
}
