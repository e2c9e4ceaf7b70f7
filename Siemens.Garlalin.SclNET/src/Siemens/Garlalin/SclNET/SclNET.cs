/*
 * Wraps native SCL objects, reached through unsafe pointers, in a managed class tree that
 * parallels the native pointer types. Each wrapper keeps one CScl* in m_pScl. Subclass
 * constructors cast their typed pointer up the chain to that field, and each subclass's pScl
 * property casts it back down to its own native type. A static table keyed by native address holds
 * weak references to wrappers: AddInstance registers a wrapper, and LookupInstance finds it again
 * from a native pointer without keeping it alive. Equality and hashing follow the native address,
 * and one static text event handler is shared by all wrappers.
 */
using System;
using System.Collections;
using Siemens.Garlalin.Scl;
namespace Siemens.Garlalin.SclNET
{
	public partial class Scl
	{
		/// <summary>
		/// The one native pointer used by the whole hierarchy. It is typed as CScl* here and
		/// reinterpreted by each subclass's pScl property; a null value is what IsDeleted reports
		/// as deleted.
		/// </summary>
		unsafe internal CScl* m_pScl;
		/// <summary>
		/// Maps a boxed IntPtr of a native address to a WeakReference of its wrapper. Because the
		/// entries are weak, a wrapper can be collected while it is still listed, leaving a stale
		/// entry until LookupInstance meets it. Being static, this is one table for all Scl
		/// subtypes.
		/// </summary>
		internal static Hashtable s_Instances;
		unsafe static internal Scl LookupInstance(CScl* pScl)
		{
			// IntPtr compares by address value, so this freshly boxed key matches the entry
			// AddInstance stored for the same pointer.
			IntPtr pKey = new IntPtr(pScl);
			Object objKey = pKey;
			// The Hashtable indexer yields null for an absent key, and the as cast turns any value
			// that is not a WeakReference into null, so both cases return null below.
			WeakReference pAbstractScl = s_Instances[objKey] as WeakReference;
			if (pAbstractScl == null)
				return null;
			// Target is null once the wrapper has been garbage collected.
			Scl pScl1 = pAbstractScl.Target as Scl;
			// Removes the stale entry of a collected wrapper so that a new wrapper can be
			// registered for the same address. Example: the wrapper for address A is collected;
			// LookupInstance(A) removes A's entry and returns null, and a later AddInstance for a
			// new wrapper at A then succeeds.
			if (pScl1 == null)
				s_Instances.Remove(objKey);
			return pScl1;
		}

		/// <summary>
		/// Registers a wrapper under its current native address, so the wrapper must already hold
		/// its pointer. Hashtable.Add throws ArgumentException when the address is already a key.
		/// That includes an entry whose wrapper was collected but not yet removed, so callers
		/// should run LookupInstance for the address first.
		/// </summary>
		static internal void AddInstance(Scl pScl)
		{
			// A weak reference, so the table does not keep the wrapper alive.
			WeakReference pAbstractScl = new WeakReference(pScl);
			IntPtr pKey;
			unsafe
			{
				pKey = new IntPtr(pScl.m_pScl);
			}
			s_Instances.Add(pKey, pAbstractScl);
		}

		/// <summary>
		/// Only stores the pointer. The new wrapper is not placed in s_Instances until AddInstance
		/// is called for it.
		/// </summary>
		unsafe public Scl(CScl *apScl)
		{
			m_pScl = apScl;
		}

		unsafe public override Boolean Equals(Object obj)
		{
			if (obj == null)
				return false;
			// IsAssignableFrom passes when obj has this wrapper's runtime type or a subtype of it.
			// Example: an SclContainer compared with an SclRef holding the same pointer returns
			// true, but the SclRef compared back with that SclContainer returns false. An SclDA
			// never equals an SclBDA, because both derive from SclDABase and neither derives from
			// the other.
			if (this.GetType().IsAssignableFrom(obj.GetType()))
			{
				Scl pScl = (Scl) obj;
				// Identity is the native address. Two distinct wrappers of the same object are
				// equal, and so are two deleted wrappers (null pointer) of compatible types.
				return this.m_pScl == pScl.m_pScl;
			}
			else
				return false;
		}

		/// <summary>
		/// Hash is taken from the native address so it agrees with Equals. IntPtr.GetHashCode
		/// folds the full address, so it works for addresses beyond 32 bits in a 64-bit process.
		/// </summary>
		unsafe public override int GetHashCode()
		{
			// A null pointer becomes IntPtr.Zero, so all deleted wrappers share one hash, which
			// matches Equals treating them as equal.
			IntPtr pKey = new IntPtr(m_pScl);
			return pKey.GetHashCode();
		}

		public override String ToString()
		{
			// String formatting of any wrapper shows its IdNamePath value.
			return IdNamePath;
		}

		/// <summary>
		/// Reads only the field and makes no native call, so it can be checked before using the
		/// pointer.
		/// </summary>
		unsafe public Boolean IsDeleted
		{
			get
			{
				return m_pScl == null;
			}
		}
		/// <summary>
		/// Static, so one handler serves every wrapper in the process. It is internal so that code
		/// in the assembly can read it without going through the property.
		/// </summary>
		internal static TextEventHandler m_pTextEventHandler;
		static public TextEventHandler TextEventHandler 
		{
			get
			{
				return m_pTextEventHandler;
			}
			set
			{
				// Assignment replaces the stored handler rather than adding to it, and null is
				// stored as given.
				m_pTextEventHandler = value;
			}
		}
	}

	public partial class SclContainer : Scl
	{
		public const int InsertLast = -1;
		/// <summary>
		/// The pointer is reinterpreted as CScl* for the base field. C# pointer casts keep the
		/// address unchanged, so a subclass pointer passed down this chain reaches m_pScl as the
		/// same address.
		/// </summary>
		unsafe internal SclContainer(CSclContainer* pSclContainer) :
			base((CScl*)pSclContainer)
		{}

		/// <summary>
		/// The property is not virtual, so the cast that runs depends on the static type of the
		/// reference: an SclContainer reference gives this CSclContainer* view, and a subclass
		/// reference gives its own narrower one. There is no type check, so the result is right
		/// only if the constructor received a pointer of that type.
		/// </summary>
		internal new unsafe CSclContainer* pScl
		{
			get
			{
				// When IsDeleted is true, this returns a null CSclContainer*.
				return (CSclContainer*)m_pScl;
			}
		}
	}

	public partial class Scl_xml : SclContainer
	{
		unsafe internal new CScl_xml* pScl
		{
			get
			{
				// Assumes the pointer given to the constructor below really was a CScl_xml*.
				return (CScl_xml*)m_pScl;
			}
		}
		/// <summary>
		/// Public, unlike SclContainer's internal constructor, so code outside the assembly can
		/// wrap a native pointer directly. The pointer is cast to CSclContainer* and passed on.
		/// </summary>
		unsafe public Scl_xml(CScl_xml* pScl_xml) :
			base((CSclContainer*)pScl_xml)
		{}
	}
	public partial class SclRef : SclContainer
	{
		unsafe internal new CSclRef* pScl
		{
			get
			{
				return (CSclRef*)m_pScl;
			}
		}
		/// <summary>
		/// Base constructor for the reference wrappers that follow, such as SclAPRef and SclIEDRef,
		/// which pass their pointers through here as CSclRef*.
		/// </summary>
		unsafe public SclRef(CSclRef* pSclRef) :
			base((CSclContainer*)pSclRef)
		{}
	}
	public partial class SclAPRef :SclRef
	{
		unsafe internal new CSclAPRef* pScl
		{
			get
			{
				return (CSclAPRef*)m_pScl;
			}
		}
		/// <summary>
		/// The pointer passes through two levels: CSclAPRef* to CSclRef*, then CSclContainer*, then
		/// CScl*, and the same address ends up in m_pScl.
		/// </summary>
		unsafe public SclAPRef(CSclAPRef* pSclAPRef) :
			base((CSclRef*)pSclAPRef)
		{}
	}
	public partial class SclAccessControl : SclContainer
	{
		unsafe internal new CSclAccessControl* pScl
		{
			get
			{
				return (CSclAccessControl*)m_pScl;
			}
		}
		unsafe public SclAccessControl(CSclAccessControl* pSclAccessControl) :
			base((CSclContainer*)pSclAccessControl)
		{}
	}
	public partial class SclAccessPoint : SclContainer
	{
		unsafe internal new CSclAccessPoint* pScl
		{
			get
			{
				return (CSclAccessPoint*)m_pScl;
			}
		}
		unsafe public SclAccessPoint(CSclAccessPoint* pSclAccessPoint) :
			base((CSclContainer*)pSclAccessPoint)
		{}
	}
	public partial class SclAddress : SclContainer
	{
		unsafe internal new CSclAddress* pScl
		{
			get
			{
				return (CSclAddress*)m_pScl;
			}
		}
		unsafe public SclAddress(CSclAddress* pSclAddress) :
			base((CSclContainer*)pSclAddress)
		{}
	}
	public partial class SclAssociation : SclContainer
	{
		unsafe internal new CSclAssociation* pScl
		{
			get
			{
				return (CSclAssociation*)m_pScl;
			}
		}
		unsafe public SclAssociation(CSclAssociation* pSclAssociation) :
			base((CSclContainer*)pSclAssociation)
		{}
	}
	public partial class SclAuthentication : SclContainer
	{
		unsafe internal new CSclAuthentication* pScl
		{
			get
			{
				return (CSclAuthentication*)m_pScl;
			}
		}
		unsafe public SclAuthentication(CSclAuthentication* pSclAuthentication) :
			base((CSclContainer*)pSclAuthentication)
		{}
	}
	public partial class SclDABase : SclContainer
	{
		unsafe internal new CSclDABase* pScl
		{
			get
			{
				return (CSclDABase*)m_pScl;
			}
		}
		/// <summary>
		/// Shared base of SclDA and SclBDA. Holding either of them through an SclDABase reference
		/// gives the CSclDABase* view of the same address.
		/// </summary>
		unsafe public SclDABase(CSclDABase* pSclDABase) :
			base((CSclContainer*)pSclDABase)
		{}
	}
	public partial class SclBDA : SclDABase
	{
		unsafe internal new CSclBDA* pScl
		{
			get
			{
				return (CSclBDA*)m_pScl;
			}
		}
		/// <summary>
		/// Goes through SclDABase's constructor before reaching SclContainer.
		/// </summary>
		unsafe public SclBDA(CSclBDA* pSclBDA) :
			base((CSclDABase*)pSclBDA)
		{}
	}
	public partial class SclBay : SclContainer
	{
		unsafe internal new CSclBay* pScl
		{
			get
			{
				return (CSclBay*)m_pScl;
			}
		}
		unsafe public SclBay(CSclBay* pSclBay) :
			base((CSclContainer*)pSclBay)
		{}
	}
	public partial class SclBitRate : SclContainer
	{
		unsafe internal new CSclBitRate* pScl
		{
			get
			{
				return (CSclBitRate*)m_pScl;
			}
		}
		unsafe public SclBitRate(CSclBitRate* pSclBitRate) :
			base((CSclContainer*)pSclBitRate)
		{}
	}
	public partial class SclClientLN : SclContainer
	{
		unsafe internal new CSclClientLN* pScl
		{
			get
			{
				return (CSclClientLN*)m_pScl;
			}
		}
		unsafe public SclClientLN(CSclClientLN* pSclClientLN) :
			base((CSclContainer*)pSclClientLN)
		{}
	}
	public partial class SclCommunication : SclContainer
	{
		unsafe internal new CSclCommunication* pScl
		{
			get
			{
				return (CSclCommunication*)m_pScl;
			}
		}
		unsafe public SclCommunication(CSclCommunication* pSclCommunication) :
			base((CSclContainer*)pSclCommunication)
		{}
	}
	public partial class SclConNodeRef : SclRef
	{
		unsafe internal new CSclConNodeRef* pScl
		{
			get
			{
				return (CSclConNodeRef*)m_pScl;
			}
		}
		unsafe public SclConNodeRef(CSclConNodeRef* pSclConNodeRef) :
			base((CSclRef*)pSclConNodeRef)
		{}
	}
	public partial class SclConductingEquipment : SclContainer
	{
		unsafe internal new CSclConductingEquipment* pScl
		{
			get
			{
				return (CSclConductingEquipment*)m_pScl;
			}
		}
		unsafe public SclConductingEquipment(CSclConductingEquipment* pSclConductingEquipment) :
			base((CSclContainer*)pSclConductingEquipment)
		{}
	}
	public partial class SclConfDataSet : SclContainer
	{
		unsafe internal new CSclConfDataSet* pScl
		{
			get
			{
				return (CSclConfDataSet*)m_pScl;
			}
		}
		unsafe public SclConfDataSet(CSclConfDataSet* pSclConfDataSet) :
			base((CSclContainer*)pSclConfDataSet)
		{}
	}
	public partial class SclConfLNs : SclContainer
	{
		unsafe internal new CSclConfLNs* pScl
		{
			get
			{
				return (CSclConfLNs*)m_pScl;
			}
		}
		unsafe public SclConfLNs(CSclConfLNs* pSclConfLNs) :
			base((CSclContainer*)pSclConfLNs)
		{}
	}
	public partial class SclConfLogControl : SclContainer
	{
		unsafe internal new CSclConfLogControl* pScl
		{
			get
			{
				return (CSclConfLogControl*)m_pScl;
			}
		}
		unsafe public SclConfLogControl(CSclConfLogControl* pSclConfLogControl) :
			base((CSclContainer*)pSclConfLogControl)
		{}
	}
	public partial class SclConfReportControl : SclContainer
	{
		unsafe internal new CSclConfReportControl* pScl
		{
			get
			{
				return (CSclConfReportControl*)m_pScl;
			}
		}
		unsafe public SclConfReportControl(CSclConfReportControl* pSclConfReportControl) :
			base((CSclContainer*)pSclConfReportControl)
		{}
	}
	public partial class SclConfSG : SclContainer
	{
		unsafe internal new CSclConfSG* pScl
		{
			get
			{
				return (CSclConfSG*)m_pScl;
			}
		}
		unsafe public SclConfSG(CSclConfSG* pSclConfSG) :
			base((CSclContainer*)pSclConfSG)
		{}
	}
	public partial class SclConnectedAP : SclContainer
	{
		unsafe internal new CSclConnectedAP* pScl
		{
			get
			{
				return (CSclConnectedAP*)m_pScl;
			}
		}
		unsafe public SclConnectedAP(CSclConnectedAP* pSclConnectedAP) :
			base((CSclContainer*)pSclConnectedAP)
		{}
	}
	public partial class SclConnectivityNode : SclContainer
	{
		unsafe internal new CSclConnectivityNode* pScl
		{
			get
			{
				return (CSclConnectivityNode*)m_pScl;
			}
		}
		unsafe public SclConnectivityNode(CSclConnectivityNode* pSclConnectivityNode) :
			base((CSclContainer*)pSclConnectivityNode)
		{}
	}
	public partial class SclDA : SclDABase
	{
		/// <summary>
		/// Through an SclDA reference pScl gives CSclDA*, and through an SclDABase reference it
		/// gives CSclDABase*; both point to the same address.
		/// </summary>
		unsafe internal new CSclDA* pScl
		{
			get
			{
				return (CSclDA*)m_pScl;
			}
		}
		unsafe public SclDA(CSclDA* pSclDA) :
			base((CSclDABase*)pSclDA)
		{}
	}
	public partial class SclDAI : SclContainer
	{
		unsafe internal new CSclDAI* pScl
		{
			get
			{
				return (CSclDAI*)m_pScl;
			}
		}
		unsafe public SclDAI(CSclDAI* pSclDAI) :
			base((CSclContainer*)pSclDAI)
		{}
	}
	public partial class SclDAType :SclContainer
	{
		unsafe internal new CSclDAType* pScl
		{
			get
			{
				return (CSclDAType*)m_pScl;
			}
		}
		unsafe public SclDAType(CSclDAType* pSclDAType) :
			base((CSclContainer*)pSclDAType)
		{}
	}
	public partial class SclDATypeRef : SclRef
	{
		unsafe internal new CSclDATypeRef* pScl
		{
			get
			{
				return (CSclDATypeRef*)m_pScl;
			}
		}
		unsafe public SclDATypeRef(CSclDATypeRef* pSclDATypeRef) :
			base((CSclRef*)pSclDATypeRef)
		{}
	}
	public partial class SclDO :SclDOBase
	{
		/// <summary>
		/// Derives from SclDOBase, which is declared just below. C# allows a base class to be
		/// declared later in the namespace.
		/// </summary>
		unsafe internal new CSclDO* pScl
		{
			get
			{
				return (CSclDO*)m_pScl;
			}
		}
		unsafe public SclDO(CSclDO* pSclDO) :
			base((CSclDOBase*)pSclDO)
		{}
	}
	public partial class SclDOBase :SclContainer
	{
		unsafe internal new CSclDOBase* pScl
		{
			get
			{
				return (CSclDOBase*)m_pScl;
			}
		}
		unsafe public SclDOBase(CSclDOBase* pSclDOBase) :
			base((CSclContainer*)pSclDOBase)
		{}
	}
	public partial class SclDOI :SclDIBase
	{
		/// <summary>
		/// Its base SclDIBase follows this class, in the same way SclDO precedes SclDOBase.
		/// </summary>
		unsafe internal new CSclDOI* pScl
		{
			get
			{
				return (CSclDOI*)m_pScl;
			}
		}
		unsafe public SclDOI(CSclDOI* pSclDOI) :
			base((CSclDIBase*)pSclDOI)
		{}
	}
	public partial class SclDIBase :SclContainer
	{
		unsafe internal new CSclDIBase* pScl
		{
			get
			{
				return (CSclDIBase*)m_pScl;
			}
		}
		unsafe public SclDIBase(CSclDIBase* pSclDIBase) :
			base((CSclContainer*)pSclDIBase)
		{}
	}
	public partial class SclDOType :SclContainer
	{
		unsafe internal new CSclDOType* pScl
		{
			get
			{
				return (CSclDOType*)m_pScl;
			}
		}
		unsafe public SclDOType(CSclDOType* pSclDOType) :
			base((CSclContainer*)pSclDOType)
		{}
	}
	public partial class SclDOTypeRef :SclRef
	{
		unsafe internal new CSclDOTypeRef* pScl
		{
			get
			{
				return (CSclDOTypeRef*)m_pScl;
			}
		}
		unsafe public SclDOTypeRef(CSclDOTypeRef* pSclDOTypeRef) :
			base((CSclRef*)pSclDOTypeRef)
		{}
	}
	public partial class SclDataObjectDirectory : SclContainer
	{
		unsafe internal new CSclDataObjectDirectory* pScl
		{
			get
			{
				return (CSclDataObjectDirectory*)m_pScl;
			}
		}
		unsafe public SclDataObjectDirectory(CSclDataObjectDirectory* pSclDataObjectDirectory) :
			base((CSclContainer*)pSclDataObjectDirectory)
		{}
	}
	public partial class SclDataSet : SclContainer
	{
		unsafe internal new CSclDataSet* pScl
		{
			get
			{
				return (CSclDataSet*)m_pScl;
			}
		}
		unsafe public SclDataSet(CSclDataSet* pSclDataSet) :
			base((CSclContainer*)pSclDataSet)
		{}
	}
	public partial class SclDataSetDirectory : SclContainer
	{
		unsafe internal new CSclDataSetDirectory* pScl
		{
			get
			{
				return (CSclDataSetDirectory*)m_pScl;
			}
		}
		unsafe public SclDataSetDirectory(CSclDataSetDirectory* pSclDataSetDirectory) :
			base((CSclContainer*)pSclDataSetDirectory)
		{}
	}
	public partial class SclDataSetRef : SclRef
	{
		/// <summary>
		/// A separate SclRef subtype, not a subtype of SclDataSet. An SclDataSet and an
		/// SclDataSetRef holding the same pointer are therefore unequal in both directions.
		/// </summary>
		unsafe internal new CSclDataSetRef* pScl
		{
			get
			{
				return (CSclDataSetRef*)m_pScl;
			}
		}
		unsafe public SclDataSetRef(CSclDataSetRef* pSclDataSetRef) :
			base((CSclRef*)pSclDataSetRef)
		{}
	}
	public partial class SclDataTypeTemplates : SclContainer
	{
		unsafe internal new CSclDataTypeTemplates* pScl
		{
			get
			{
				return (CSclDataTypeTemplates*)m_pScl;
			}
		}
		unsafe public SclDataTypeTemplates(CSclDataTypeTemplates* pSclDataTypeTemplates) :
			base((CSclContainer*)pSclDataTypeTemplates)
		{}
	}
	public partial class SclDynAssociation : SclContainer
	{
		unsafe internal new CSclDynAssociation* pScl
		{
			get
			{
				return (CSclDynAssociation*)m_pScl;
			}
		}
		unsafe public SclDynAssociation(CSclDynAssociation* pSclDynAssociation) :
			base((CSclContainer*)pSclDynAssociation)
		{}
	}
	public partial class SclDynDataSet : SclContainer
	{
		unsafe internal new CSclDynDataSet* pScl
		{
			get
			{
				return (CSclDynDataSet*)m_pScl;
			}
		}
		unsafe public SclDynDataSet(CSclDynDataSet* pSclDynDataSet) :
			base((CSclContainer*)pSclDynDataSet)
		{}
	}
	public partial class SclEnumType : SclContainer
	{
		unsafe internal new CSclEnumType* pScl
		{
			get
			{
				return (CSclEnumType*)m_pScl;
			}
		}
		unsafe public SclEnumType(CSclEnumType* pSclEnumType) :
			base((CSclContainer*)pSclEnumType)
		{}
	}
	public partial class SclEnumTypeRef : SclRef
	{
		unsafe internal new CSclEnumTypeRef* pScl
		{
			get
			{
				return (CSclEnumTypeRef*)m_pScl;
			}
		}
		unsafe public SclEnumTypeRef(CSclEnumTypeRef* pSclEnumTypeRef) :
			base((CSclRef*)pSclEnumTypeRef)
		{}
	}
	public partial class SclEnumVal : SclContainer
	{
		unsafe internal new CSclEnumVal* pScl
		{
			get
			{
				return (CSclEnumVal*)m_pScl;
			}
		}
		unsafe public SclEnumVal(CSclEnumVal* pSclEnumVal) :
			base((CSclContainer*)pSclEnumVal)
		{}
	}
	public partial class SclExtRef : SclContainer
	{
		/// <summary>
		/// Derives directly from SclContainer, not from SclRef. Type tests such as "is SclRef", and
		/// the type check in Equals, do not treat it as one of the reference wrappers.
		/// </summary>
		unsafe internal new CSclExtRef* pScl
		{
			get
			{
				return (CSclExtRef*)m_pScl;
			}
		}
		unsafe public SclExtRef(CSclExtRef* pSclExtRef) :
			base((CSclContainer*)pSclExtRef)
		{}
	}
	public partial class SclFCDA : SclContainer
	{
		unsafe internal new CSclFCDA* pScl
		{
			get
			{
				return (CSclFCDA*)m_pScl;
			}
		}
		unsafe public SclFCDA(CSclFCDA* pSclFCDA) :
			base((CSclContainer*)pSclFCDA)
		{}
	}
	public partial class SclFCDA_LNRef : SclRef
	{
		unsafe internal new CSclFCDA_LNRef* pScl
		{
			get
			{
				return (CSclFCDA_LNRef*)m_pScl;
			}
		}
		unsafe public SclFCDA_LNRef(CSclFCDA_LNRef* pSclFCDA_LNRef) :
			base((CSclRef*)pSclFCDA_LNRef)
		{}
	}
	public partial class SclFileHandling : SclContainer
	{
		unsafe internal new CSclFileHandling* pScl
		{
			get
			{
				return (CSclFileHandling*)m_pScl;
			}
		}
		unsafe public SclFileHandling(CSclFileHandling* pSclFileHandling) :
			base((CSclContainer*)pSclFileHandling)
		{}
	}
	public partial class SclFunction : SclContainer
	{
		unsafe internal new CSclFunction* pScl
		{
			get
			{
				return (CSclFunction*)m_pScl;
			}
		}
		unsafe public SclFunction(CSclFunction* pSclFunction) :
			base((CSclContainer*)pSclFunction)
		{}
	}
	public partial class SclGOOSE : SclContainer
	{
		unsafe internal new CSclGOOSE* pScl
		{
			get
			{
				return (CSclGOOSE*)m_pScl;
			}
		}
		unsafe public SclGOOSE(CSclGOOSE* pSclGOOSE) :
			base((CSclContainer*)pSclGOOSE)
		{}
	}
	public partial class SclGSE : SclContainer
	{
		unsafe internal new CSclGSE* pScl
		{
			get
			{
				return (CSclGSE*)m_pScl;
			}
		}
		unsafe public SclGSE(CSclGSE* pSclGSE) :
			base((CSclContainer*)pSclGSE)
		{}
	}
	public partial class SclGSEControl : SclContainer
	{
		unsafe internal new CSclGSEControl* pScl
		{
			get
			{
				return (CSclGSEControl*)m_pScl;
			}
		}
		unsafe public SclGSEControl(CSclGSEControl* pSclGSEControl) :
			base((CSclContainer*)pSclGSEControl)
		{}
	}
	public partial class SclGSEControlRef : SclRef
	{
		unsafe internal new CSclGSEControlRef* pScl
		{
			get
			{
				return (CSclGSEControlRef*)m_pScl;
			}
		}
		unsafe public SclGSEControlRef(CSclGSEControlRef* pSclGSEControlRef) :
			base((CSclRef*)pSclGSEControlRef)
		{}
	}
	public partial class SclGSEDir : SclContainer
	{
		unsafe internal new CSclGSEDir* pScl
		{
			get
			{
				return (CSclGSEDir*)m_pScl;
			}
		}
		unsafe public SclGSEDir(CSclGSEDir* pSclGSEDir) :
			base((CSclContainer*)pSclGSEDir)
		{}
	}
	public partial class SclGSESettings : SclContainer
	{
		unsafe internal new CSclGSESettings* pScl
		{
			get
			{
				return (CSclGSESettings*)m_pScl;
			}
		}
		unsafe public SclGSESettings(CSclGSESettings* pSclGSESettings) :
			base((CSclContainer*)pSclGSESettings)
		{}
	}
	public partial class SclGSSE : SclContainer
	{
		unsafe internal new CSclGSSE* pScl
		{
			get
			{
				return (CSclGSSE*)m_pScl;
			}
		}
		unsafe public SclGSSE(CSclGSSE* pSclGSSE) :
			base((CSclContainer*)pSclGSSE)
		{}
	}
	public partial class SclGeneralEquipment : SclContainer
	{
		unsafe internal new CSclGeneralEquipment* pScl
		{
			get
			{
				return (CSclGeneralEquipment*)m_pScl;
			}
		}
		unsafe public SclGeneralEquipment(CSclGeneralEquipment* pSclGeneralEquipment) :
			base((CSclContainer*)pSclGeneralEquipment)
		{}
	}
	public partial class SclGetCBValues : SclContainer
	{
		unsafe internal new CSclGetCBValues* pScl
		{
			get
			{
				return (CSclGetCBValues*)m_pScl;
			}
		}
		unsafe public SclGetCBValues(CSclGetCBValues* pSclGetCBValues) :
			base((CSclContainer*)pSclGetCBValues)
		{}
	}
	public partial class SclGetDataObjectDefinition : SclContainer
	{
		unsafe internal new CSclGetDataObjectDefinition* pScl
		{
			get
			{
				return (CSclGetDataObjectDefinition*)m_pScl;
			}
		}
		unsafe public SclGetDataObjectDefinition(CSclGetDataObjectDefinition* pSclGetDataObjectDefinition) :
			base((CSclContainer*)pSclGetDataObjectDefinition)
		{}
	}
	public partial class SclGetDataSetValue : SclContainer
	{
		unsafe internal new CSclGetDataSetValue* pScl
		{
			get
			{
				return (CSclGetDataSetValue*)m_pScl;
			}
		}
		unsafe public SclGetDataSetValue(CSclGetDataSetValue* pSclGetDataSetValue) :
			base((CSclContainer*)pSclGetDataSetValue)
		{}
	}
	public partial class SclGetDirectory : SclContainer
	{
		unsafe internal new CSclGetDirectory* pScl
		{
			get
			{
				return (CSclGetDirectory*)m_pScl;
			}
		}
		unsafe public SclGetDirectory(CSclGetDirectory* pSclGetDirectory) :
			base((CSclContainer*)pSclGetDirectory)
		{}
	}
	public partial class SclHeader : SclContainer
	{
		unsafe internal new CSclHeader* pScl
		{
			get
			{
				return (CSclHeader*)m_pScl;
			}
		}
		unsafe public SclHeader(CSclHeader* pSclHeader) :
			base((CSclContainer*)pSclHeader)
		{}
	}
	public partial class SclHistory : SclContainer
	{
		unsafe internal new CSclHistory* pScl
		{
			get
			{
				return (CSclHistory*)m_pScl;
			}
		}
		unsafe public SclHistory(CSclHistory* pSclHistory) :
			base((CSclContainer*)pSclHistory)
		{}
	}
	public partial class SclHitem : SclContainer
	{
		unsafe internal new CSclHitem* pScl
		{
			get
			{
				return (CSclHitem*)m_pScl;
			}
		}
		unsafe public SclHitem(CSclHitem* pSclHitem) :
			base((CSclContainer*)pSclHitem)
		{}
	}
	public partial class SclIED : SclContainer
	{
		unsafe internal new CSclIED* pScl
		{
			get
			{
				return (CSclIED*)m_pScl;
			}
		}
		/// <summary>
		/// Like SclIEDRef below, this constructor only stores the pointer through the base chain;
		/// it does no lookup or registration.
		/// </summary>
		unsafe public SclIED(CSclIED* pSclIED) :
			base((CSclContainer*)pSclIED)
		{}
	}
	public partial class SclIEDName : SclContainer
	{
		unsafe internal new CSclIEDName* pScl
		{
			get
			{
				return (CSclIEDName*)m_pScl;
			}
		}
		unsafe public SclIEDName(CSclIEDName* pSclIEDName) :
			base((CSclContainer*)pSclIEDName)
		{}
	}
	public partial class SclIEDRef : SclRef
	{
		unsafe internal new CSclIEDRef* pScl
		{
			get
			{
				return (CSclIEDRef*)m_pScl;
			}
		}
		/// <summary>
		/// As with every wrapper here, the object can be found by LookupInstance only after
		/// AddInstance has registered it under its pointer.
		/// </summary>
		unsafe public SclIEDRef(CSclIEDRef* pSclIEDRef) :
			base((CSclRef*)pSclIEDRef)
		{}
	}
}
