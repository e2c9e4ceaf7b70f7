/*
 * Turns native SCL nodes into typed managed wrappers and gives each wrapper class typed members
 * for its attributes, child elements, text and references. CreateWrapper picks the wrapper type
 * from a numeric class id and reinterprets the native pointer as the matching native struct, so
 * the id must describe the node it comes with. Every typed member then forwards to the generic
 * accessors of the Scl base, keyed by a SclNameIdNet attribute id or a SclClassIdNet class id, and
 * narrows the result with an as-cast. These members hold no fields, so each read or write goes
 * back to the node. SclDOI.DO chains three lookups: the parent, the parent's resolved type, then a
 * DO by name.
 */
using Siemens.Garlalin.Scl;

namespace Siemens.Garlalin.SclNET
{
	/// <summary>
	/// Typed members of the element wrappers, over the generic half: attribute = get_Value/set_Value,
	/// list = children of that class, CreateX = CreateSclContainer, get_X(id) = get_ChildById,
	/// single child = first child of that class, RefX = the resolved reference, Content = text.
	/// </summary>
	public partial class Scl
	{
		/// <summary>Typed wrapper for a node of the class.</summary>
		static unsafe Scl CreateWrapper(int classId, CScl* p)
		{
			// The class id alone decides the wrapper type. Nothing here inspects the native node,
			// so a wrong id reinterprets the pointer as the wrong native struct.
			switch (classId)
			{
				// Ids 0 and 1 both give the plain container wrapper, the same result the fallback
				// after the switch produces.
				case 0: return new SclContainer((CSclContainer*)p);
				case 1: return new SclContainer((CSclContainer*)p);
				case 2: return new SclFile((CSclFile*)p);
				case 3: return new SclRemark((CSclRemark*)p);
				case 4: return new SclValue((CSclValue*)p);
				// There is no case for id 5, so a node with that id takes the fallback below and
				// is wrapped as a plain SclContainer.
				case 6: return new SclRef((CSclRef*)p);
				case 7: return new Scl_xml((CScl_xml*)p);
				case 8: return new SclAccessControl((CSclAccessControl*)p);
				case 9: return new SclAccessPoint((CSclAccessPoint*)p);
				case 10: return new SclAddress((CSclAddress*)p);
				case 11: return new SclAssociation((CSclAssociation*)p);
				case 12: return new SclAuthentication((CSclAuthentication*)p);
				case 13: return new SclBDA((CSclBDA*)p);
				case 14: return new SclBay((CSclBay*)p);
				case 15: return new SclBitRate((CSclBitRate*)p);
				case 16: return new SclClientLN((CSclClientLN*)p);
				case 17: return new SclCommunication((CSclCommunication*)p);
				case 18: return new SclConductingEquipment((CSclConductingEquipment*)p);
				case 19: return new SclConfDataSet((CSclConfDataSet*)p);
				case 20: return new SclConfLNs((CSclConfLNs*)p);
				case 21: return new SclConfLogControl((CSclConfLogControl*)p);
				case 22: return new SclConfReportControl((CSclConfReportControl*)p);
				case 23: return new SclConfSG((CSclConfSG*)p);
				case 24: return new SclConnectedAP((CSclConnectedAP*)p);
				case 25: return new SclConnectivityNode((CSclConnectivityNode*)p);
				case 26: return new SclDA((CSclDA*)p);
				case 27: return new SclDABase((CSclDABase*)p);
				case 28: return new SclDAI((CSclDAI*)p);
				case 29: return new SclDAType((CSclDAType*)p);
				case 30: return new SclDIBase((CSclDIBase*)p);
				case 31: return new SclDO((CSclDO*)p);
				case 32: return new SclDOBase((CSclDOBase*)p);
				case 33: return new SclDOI((CSclDOI*)p);
				case 34: return new SclDOType((CSclDOType*)p);
				case 35: return new SclDataObjectDirectory((CSclDataObjectDirectory*)p);
				case 36: return new SclDataSet((CSclDataSet*)p);
				case 37: return new SclDataSetDirectory((CSclDataSetDirectory*)p);
				case 38: return new SclDataTypeTemplates((CSclDataTypeTemplates*)p);
				case 39: return new SclDynAssociation((CSclDynAssociation*)p);
				case 40: return new SclDynDataSet((CSclDynDataSet*)p);
				case 41: return new SclEnumType((CSclEnumType*)p);
				case 42: return new SclEnumVal((CSclEnumVal*)p);
				case 43: return new SclExtRef((CSclExtRef*)p);
				case 44: return new SclFCDA((CSclFCDA*)p);
				case 45: return new SclFileHandling((CSclFileHandling*)p);
				case 46: return new SclFunction((CSclFunction*)p);
				case 47: return new SclGOOSE((CSclGOOSE*)p);
				case 48: return new SclGSE((CSclGSE*)p);
				case 49: return new SclGSEControl((CSclGSEControl*)p);
				case 50: return new SclGSEDir((CSclGSEDir*)p);
				case 51: return new SclGSESettings((CSclGSESettings*)p);
				case 52: return new SclGSSE((CSclGSSE*)p);
				case 53: return new SclGeneralEquipment((CSclGeneralEquipment*)p);
				case 54: return new SclGetCBValues((CSclGetCBValues*)p);
				case 55: return new SclGetDataObjectDefinition((CSclGetDataObjectDefinition*)p);
				case 56: return new SclGetDataSetValue((CSclGetDataSetValue*)p);
				case 57: return new SclGetDirectory((CSclGetDirectory*)p);
				case 58: return new SclHeader((CSclHeader*)p);
				case 59: return new SclHistory((CSclHistory*)p);
				case 60: return new SclHitem((CSclHitem*)p);
				case 61: return new SclIED((CSclIED*)p);
				case 62: return new SclIEDName((CSclIEDName*)p);
				case 63: return new SclInputs((CSclInputs*)p);
				case 64: return new SclLDevice((CSclLDevice*)p);
				case 65: return new SclLN((CSclLN*)p);
				case 66: return new SclLN0((CSclLN0*)p);
				case 67: return new SclLNBase((CSclLNBase*)p);
				case 68: return new SclLNode((CSclLNode*)p);
				case 69: return new SclLNodeType((CSclLNodeType*)p);
				case 70: return new SclLog((CSclLog*)p);
				case 71: return new SclLogControl((CSclLogControl*)p);
				case 72: return new SclLogSettings((CSclLogSettings*)p);
				case 73: return new SclMaxTime((CSclMaxTime*)p);
				case 74: return new SclMinTime((CSclMinTime*)p);
				case 75: return new SclOptFields((CSclOptFields*)p);
				case 76: return new SclP((CSclP*)p);
				case 77: return new SclPhysConn((CSclPhysConn*)p);
				case 78: return new SclPowerTransformer((CSclPowerTransformer*)p);
				case 79: return new SclPrivate((CSclPrivate*)p);
				case 80: return new SclReadWrite((CSclReadWrite*)p);
				case 81: return new SclReportControl((CSclReportControl*)p);
				case 82: return new SclReportSettings((CSclReportSettings*)p);
				case 83: return new SclRptEnabled((CSclRptEnabled*)p);
				// Id 84 gives the SclSCL wrapper, whose typed members further down reach Header,
				// Communication, DataTypeTemplates, the IEDs and the Substations.
				case 84: return new SclSCL((CSclSCL*)p);
				case 85: return new SclSCLControl((CSclSCLControl*)p);
				case 86: return new SclSDI((CSclSDI*)p);
				case 87: return new SclSDO((CSclSDO*)p);
				case 88: return new SclSGEdit((CSclSGEdit*)p);
				case 89: return new SclSMV((CSclSMV*)p);
				case 90: return new SclSMVSettings((CSclSMVSettings*)p);
				case 91: return new SclSampledValueControl((CSclSampledValueControl*)p);
				case 92: return new SclServer((CSclServer*)p);
				case 93: return new SclServices((CSclServices*)p);
				case 94: return new SclSetDataSetValue((CSclSetDataSetValue*)p);
				case 95: return new SclSettingControl((CSclSettingControl*)p);
				case 96: return new SclSettingGroups((CSclSettingGroups*)p);
				case 97: return new SclSmpRate((CSclSmpRate*)p);
				case 98: return new SclSmvOpts((CSclSmvOpts*)p);
				case 99: return new SclSubEquipment((CSclSubEquipment*)p);
				case 100: return new SclSubFunction((CSclSubFunction*)p);
				case 101: return new SclSubNetwork((CSclSubNetwork*)p);
				case 102: return new SclSubstation((CSclSubstation*)p);
				case 103: return new SclTapChanger((CSclTapChanger*)p);
				case 104: return new SclTerminal((CSclTerminal*)p);
				case 105: return new SclText((CSclText*)p);
				case 106: return new SclTimerActivatedControl((CSclTimerActivatedControl*)p);
				case 107: return new SclTransformerWinding((CSclTransformerWinding*)p);
				case 108: return new SclTrgOps((CSclTrgOps*)p);
				case 109: return new SclVal((CSclVal*)p);
				case 110: return new SclVoltage((CSclVoltage*)p);
				case 111: return new SclVoltageLevel((CSclVoltageLevel*)p);
				// Ids 112 to 123 are twelve consecutive cases, each mapping to a wrapper whose
				// name ends in Ref.
				case 112: return new SclAPRef((CSclAPRef*)p);
				case 113: return new SclConNodeRef((CSclConNodeRef*)p);
				case 114: return new SclDATypeRef((CSclDATypeRef*)p);
				case 115: return new SclDOTypeRef((CSclDOTypeRef*)p);
				case 116: return new SclDataSetRef((CSclDataSetRef*)p);
				case 117: return new SclEnumTypeRef((CSclEnumTypeRef*)p);
				case 118: return new SclFCDA_LNRef((CSclFCDA_LNRef*)p);
				case 119: return new SclGSEControlRef((CSclGSEControlRef*)p);
				case 120: return new SclIEDRef((CSclIEDRef*)p);
				case 121: return new SclLNRef((CSclLNRef*)p);
				case 122: return new SclLNodeTypeRef((CSclLNodeTypeRef*)p);
				case 123: return new SclSampledValueControlRef((CSclSampledValueControlRef*)p);
			}
			// Any id without a case ends here, such as 5, a negative id or one above 123. Every
			// path constructs a new wrapper, so the method never returns null and every node gets
			// at least the generic container members.
			return new SclContainer((CSclContainer*)p);
		}
	}

	public partial class SclDOI
	{
		/// <summary>The DO of the LN's type that this instance fills.</summary>
		public SclDO DO
		{
			// Returns null when this DOI's parent is not an SclLNBase or when that parent's
			// reference does not resolve to an SclLNodeType. Otherwise it returns whatever get_DO
			// finds, which can itself be null.
			get
			{
				// The as-cast turns a missing parent, or a parent wrapped as any other class, into
				// null instead of throwing.
				SclLNBase ln = Parent as SclLNBase;
				// RefLNodeType resolves the reference through SclCore on every read, so a
				// reference changed on the LN shows up on the next call to DO.
				SclLNodeType type = ln == null ? null : ln.RefLNodeType;
				// Example: a DOI named Pos under an LN whose reference resolves to an LNodeType
				// yields that type's DO child found by get_ChildById with the DO class id and the
				// id Pos.
				return type == null ? null : type.get_DO(name);
			}
		}
	}

	public partial class SclAccessPoint
	{
		/// <summary>
		/// Each string property calls get_Value or set_Value with its SclNameIdNet constant on
		/// every access. Nothing is cached in the wrapper, and an absent attribute reads as
		/// whatever get_Value returns for it.
		/// </summary>
		public string clock { get { return get_Value(SclNameIdNet.clock); } set { set_Value(SclNameIdNet.clock, value); } }
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		public string router { get { return get_Value(SclNameIdNet.router); } set { set_Value(SclNameIdNet.router, value); } }
		/// <summary>
		/// Server is the first child of the Server class. The as-cast gives null if that child's
		/// wrapper is of some other class.
		/// </summary>
		public SclServer Server { get { return FirstOf(SclClassIdNet.Server) as SclServer; } }
		/// <summary>
		/// LNs and LNCount query the same LN class id, one through ChildrenOf and one through
		/// CountOf.
		/// </summary>
		public SclLN[] LNs { get { return ChildrenOf<SclLN>(SclClassIdNet.LN); } }
		public int LNCount { get { return CountOf(SclClassIdNet.LN); } }
		/// <summary>
		/// A child found under that id whose wrapper is not an SclLN comes back as null because of
		/// the as-cast.
		/// </summary>
		public SclLN get_LN(string id) { return get_ChildById(SclClassIdNet.LN, id) as SclLN; }
	}

	public partial class SclAddress
	{
		/// <summary>
		/// Ps returns an SclP array typed by the generic argument, and PCount counts the same P
		/// class id through CountOf.
		/// </summary>
		public SclP[] Ps { get { return ChildrenOf<SclP>(SclClassIdNet.P); } }
		public int PCount { get { return CountOf(SclClassIdNet.P); } }
		/// <summary>
		/// pos is handed unchanged to CreateSclContainer. The result is the new child as SclP, or
		/// null if the created wrapper has another class.
		/// </summary>
		public SclP CreateP(int pos) { return CreateSclContainer(SclClassIdNet.P, pos) as SclP; }
	}

	public partial class SclBay
	{
		/// <summary>
		/// Only the name attribute is typed for a bay. Other attributes stay reachable through
		/// get_Value with their name id.
		/// </summary>
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
	}

	public partial class SclBitRate
	{
		public string multiplier { get { return get_Value(SclNameIdNet.multiplier); } set { set_Value(SclNameIdNet.multiplier, value); } }
		public string unit { get { return get_Value(SclNameIdNet.unit); } set { set_Value(SclNameIdNet.unit, value); } }
		/// <summary>
		/// Content forwards to the inherited Value, so the two names reach the same text. That text
		/// is held apart from the multiplier and unit attributes.
		/// </summary>
		public string Content { get { return Value; } set { Value = value; } }
	}

	public partial class SclClientLN
	{
		/// <summary>
		/// Reading resolves the node's reference through SclCore.GetRef and wraps the target, and a
		/// target that is not an SclLNBase reads as null. Writing null passes a null node to
		/// SclCore.SetRef instead of dereferencing the argument.
		/// </summary>
		public SclLNBase RefLNBase { get { return Wrap(SclCore.GetRef(Node)) as SclLNBase; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclCommunication
	{
		/// <summary>
		/// SubNetworks and SubNetworkCount query the same SubNetwork class id.
		/// </summary>
		public SclSubNetwork[] SubNetworks { get { return ChildrenOf<SclSubNetwork>(SclClassIdNet.SubNetwork); } }
		public int SubNetworkCount { get { return CountOf(SclClassIdNet.SubNetwork); } }
		/// <summary>
		/// pos goes unchanged to CreateSclContainer together with the SubNetwork class id.
		/// </summary>
		public SclSubNetwork CreateSubNetwork(int pos) { return CreateSclContainer(SclClassIdNet.SubNetwork, pos) as SclSubNetwork; }
	}

	public partial class SclConfDataSet
	{
		/// <summary>
		/// max, maxAttributes and modify stay strings. No number or boolean parsing happens here,
		/// so callers convert and check them.
		/// </summary>
		public string max { get { return get_Value(SclNameIdNet.max); } set { set_Value(SclNameIdNet.max, value); } }
		public string maxAttributes { get { return get_Value(SclNameIdNet.maxAttributes); } set { set_Value(SclNameIdNet.maxAttributes, value); } }
		public string modify { get { return get_Value(SclNameIdNet.modify); } set { set_Value(SclNameIdNet.modify, value); } }
	}

	public partial class SclConfReportControl
	{
		/// <summary>
		/// Same string handling as the max on SclConfDataSet: it is read and written as raw text.
		/// </summary>
		public string max { get { return get_Value(SclNameIdNet.max); } set { set_Value(SclNameIdNet.max, value); } }
	}

	public partial class SclConnectedAP
	{
		/// <summary>
		/// apName and iedName are plain attributes. The resolved access point is read separately
		/// through RefAccessPoint, which goes through SclCore rather than get_Value.
		/// </summary>
		public string apName { get { return get_Value(SclNameIdNet.apName); } set { set_Value(SclNameIdNet.apName, value); } }
		public string iedName { get { return get_Value(SclNameIdNet.iedName); } set { set_Value(SclNameIdNet.iedName, value); } }
		/// <summary>
		/// Address is the first Address child or null. It is null when no such child exists and
		/// also when the child is wrapped as a different class.
		/// </summary>
		public SclAddress Address { get { return FirstOf(SclClassIdNet.Address) as SclAddress; } }
		public SclGSE[] GSEs { get { return ChildrenOf<SclGSE>(SclClassIdNet.GSE); } }
		public SclSMV[] SMVs { get { return ChildrenOf<SclSMV>(SclClassIdNet.SMV); } }
		public int GSECount { get { return CountOf(SclClassIdNet.GSE); } }
		/// <summary>
		/// CreateAddress, CreateGSE and CreateSMV differ only in the class id handed to
		/// CreateSclContainer and in the type of the as-cast.
		/// </summary>
		public SclAddress CreateAddress(int pos) { return CreateSclContainer(SclClassIdNet.Address, pos) as SclAddress; }
		public SclGSE CreateGSE(int pos) { return CreateSclContainer(SclClassIdNet.GSE, pos) as SclGSE; }
		public SclSMV CreateSMV(int pos) { return CreateSclContainer(SclClassIdNet.SMV, pos) as SclSMV; }
		/// <summary>
		/// The getter re-resolves through SclCore.GetRef each time. A reference to a node that is
		/// not an SclAccessPoint reads as null.
		/// </summary>
		public SclAccessPoint RefAccessPoint { get { return Wrap(SclCore.GetRef(Node)) as SclAccessPoint; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclDA
	{
		/// <summary>
		/// fc is kept as raw text, with no check against any fixed set of values here.
		/// </summary>
		public string fc { get { return get_Value(SclNameIdNet.fc); } set { set_Value(SclNameIdNet.fc, value); } }
	}

	public partial class SclDABase
	{
		/// <summary>
		/// name is the id that lookups such as get_BDA or get_DA take when they search a parent for
		/// this child.
		/// </summary>
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		/// <summary>
		/// Resolves to an SclDAType or to null. The setter forwards the target's Node, or null when
		/// value is null.
		/// </summary>
		public SclDAType RefDAType { get { return Wrap(SclCore.GetRef(Node)) as SclDAType; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclDAType
	{
		/// <summary>
		/// get_BDA searches the BDA class only and casts the hit to SclBDA.
		/// </summary>
		public SclBDA get_BDA(string id) { return get_ChildById(SclClassIdNet.BDA, id) as SclBDA; }
	}

	public partial class SclDIBase
	{
		/// <summary>
		/// desc and name are read and written directly on the node, with no caching in the wrapper.
		/// </summary>
		public string desc { get { return get_Value(SclNameIdNet.desc); } set { set_Value(SclNameIdNet.desc, value); } }
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
	}

	public partial class SclDOBase
	{
		public string desc { get { return get_Value(SclNameIdNet.desc); } set { set_Value(SclNameIdNet.desc, value); } }
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		/// <summary>
		/// RefDOType works like the other Ref members: SclCore resolves the target, Wrap builds its
		/// wrapper, and the as-cast drops targets of other classes to null.
		/// </summary>
		public SclDOType RefDOType { get { return Wrap(SclCore.GetRef(Node)) as SclDOType; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclDOType
	{
		/// <summary>
		/// cdc is stored as text, and no check against the DA or SDO children happens here.
		/// </summary>
		public string cdc { get { return get_Value(SclNameIdNet.cdc); } set { set_Value(SclNameIdNet.cdc, value); } }
		public SclDA[] DAs { get { return ChildrenOf<SclDA>(SclClassIdNet.DA); } }
		public SclSDO[] SDOs { get { return ChildrenOf<SclSDO>(SclClassIdNet.SDO); } }
		public int DACount { get { return CountOf(SclClassIdNet.DA); } }
		public int SDOCount { get { return CountOf(SclClassIdNet.SDO); } }
		/// <summary>
		/// get_DA and get_SDO pass different class ids to get_ChildById, and each casts its result
		/// to its own wrapper type.
		/// </summary>
		public SclDA get_DA(string id) { return get_ChildById(SclClassIdNet.DA, id) as SclDA; }
		public SclSDO get_SDO(string id) { return get_ChildById(SclClassIdNet.SDO, id) as SclSDO; }
	}

	public partial class SclDataSet
	{
		/// <summary>
		/// GSEControl, LogControl, ReportControl and SampledValueControl reach a data set through
		/// their RefDataSet members rather than through this name.
		/// </summary>
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		public SclFCDA[] FCDAs { get { return ChildrenOf<SclFCDA>(SclClassIdNet.FCDA); } }
		public int FCDACount { get { return CountOf(SclClassIdNet.FCDA); } }
		/// <summary>
		/// The new FCDA is created at pos through CreateSclContainer. Its attributes are then set
		/// through the string properties of SclFCDA.
		/// </summary>
		public SclFCDA CreateFCDA(int pos) { return CreateSclContainer(SclClassIdNet.FCDA, pos) as SclFCDA; }
	}

	public partial class SclDataTypeTemplates
	{
		/// <summary>
		/// Each array comes from ChildrenOf with the matching class id. A template section without
		/// children of a class gives whatever ChildrenOf returns for none.
		/// </summary>
		public SclDAType[] DATypes { get { return ChildrenOf<SclDAType>(SclClassIdNet.DAType); } }
		public SclDOType[] DOTypes { get { return ChildrenOf<SclDOType>(SclClassIdNet.DOType); } }
		public SclEnumType[] EnumTypes { get { return ChildrenOf<SclEnumType>(SclClassIdNet.EnumType); } }
		public SclLNodeType[] LNodeTypes { get { return ChildrenOf<SclLNodeType>(SclClassIdNet.LNodeType); } }
		/// <summary>
		/// The four counts mirror the four arrays above and use CountOf with the same class ids.
		/// </summary>
		public int DATypeCount { get { return CountOf(SclClassIdNet.DAType); } }
		public int DOTypeCount { get { return CountOf(SclClassIdNet.DOType); } }
		public int EnumTypeCount { get { return CountOf(SclClassIdNet.EnumType); } }
		public int LNodeTypeCount { get { return CountOf(SclClassIdNet.LNodeType); } }
	}

	public partial class SclExtRef
	{
		/// <summary>
		/// These attributes are read and written one at a time through get_Value and set_Value.
		/// RefLNBase below is a separate path that goes through SclCore.
		/// </summary>
		public string daName { get { return get_Value(SclNameIdNet.daName); } set { set_Value(SclNameIdNet.daName, value); } }
		public string doName { get { return get_Value(SclNameIdNet.doName); } set { set_Value(SclNameIdNet.doName, value); } }
		public string iedName { get { return get_Value(SclNameIdNet.iedName); } set { set_Value(SclNameIdNet.iedName, value); } }
		public string intAddr { get { return get_Value(SclNameIdNet.intAddr); } set { set_Value(SclNameIdNet.intAddr, value); } }
		public string ldInst { get { return get_Value(SclNameIdNet.ldInst); } set { set_Value(SclNameIdNet.ldInst, value); } }
		public string lnClass { get { return get_Value(SclNameIdNet.lnClass); } set { set_Value(SclNameIdNet.lnClass, value); } }
		public string lnInst { get { return get_Value(SclNameIdNet.lnInst); } set { set_Value(SclNameIdNet.lnInst, value); } }
		public string prefix { get { return get_Value(SclNameIdNet.prefix); } set { set_Value(SclNameIdNet.prefix, value); } }
		/// <summary>
		/// Reading yields the resolved logical node, or null when the target is not an SclLNBase.
		/// Writing passes value.Node, or null for a null value.
		/// </summary>
		public SclLNBase RefLNBase { get { return Wrap(SclCore.GetRef(Node)) as SclLNBase; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclFCDA
	{
		/// <summary>
		/// The FCDA attributes follow the same pattern as those of SclExtRef, plus fc. All of them
		/// are raw strings.
		/// </summary>
		public string daName { get { return get_Value(SclNameIdNet.daName); } set { set_Value(SclNameIdNet.daName, value); } }
		public string doName { get { return get_Value(SclNameIdNet.doName); } set { set_Value(SclNameIdNet.doName, value); } }
		public string fc { get { return get_Value(SclNameIdNet.fc); } set { set_Value(SclNameIdNet.fc, value); } }
		public string ldInst { get { return get_Value(SclNameIdNet.ldInst); } set { set_Value(SclNameIdNet.ldInst, value); } }
		public string lnClass { get { return get_Value(SclNameIdNet.lnClass); } set { set_Value(SclNameIdNet.lnClass, value); } }
		public string lnInst { get { return get_Value(SclNameIdNet.lnInst); } set { set_Value(SclNameIdNet.lnInst, value); } }
		public string prefix { get { return get_Value(SclNameIdNet.prefix); } set { set_Value(SclNameIdNet.prefix, value); } }
		/// <summary>
		/// RefLNBase on an FCDA resolves through SclCore exactly as the other Ref members do.
		/// </summary>
		public SclLNBase RefLNBase { get { return Wrap(SclCore.GetRef(Node)) as SclLNBase; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclGOOSE
	{
		/// <summary>
		/// client and max are plain strings with no parsing here.
		/// </summary>
		public string client { get { return get_Value(SclNameIdNet.client); } set { set_Value(SclNameIdNet.client, value); } }
		public string max { get { return get_Value(SclNameIdNet.max); } set { set_Value(SclNameIdNet.max, value); } }
	}

	public partial class SclGSE
	{
		/// <summary>
		/// cbName is an attribute, while RefGSEControl below is the resolved control block.
		/// </summary>
		public string cbName { get { return get_Value(SclNameIdNet.cbName); } set { set_Value(SclNameIdNet.cbName, value); } }
		/// <summary>
		/// Address, MaxTime and MinTime each return only the first child of their class. Later
		/// children of the same class are reachable only through the generic API.
		/// </summary>
		public SclAddress Address { get { return FirstOf(SclClassIdNet.Address) as SclAddress; } }
		public SclMaxTime MaxTime { get { return FirstOf(SclClassIdNet.MaxTime) as SclMaxTime; } }
		public SclMinTime MinTime { get { return FirstOf(SclClassIdNet.MinTime) as SclMinTime; } }
		/// <summary>
		/// Each factory passes pos unchanged together with its class id.
		/// </summary>
		public SclAddress CreateAddress(int pos) { return CreateSclContainer(SclClassIdNet.Address, pos) as SclAddress; }
		public SclMaxTime CreateMaxTime(int pos) { return CreateSclContainer(SclClassIdNet.MaxTime, pos) as SclMaxTime; }
		public SclMinTime CreateMinTime(int pos) { return CreateSclContainer(SclClassIdNet.MinTime, pos) as SclMinTime; }
		/// <summary>
		/// The getter yields null when the resolved target is not an SclGSEControl. The setter
		/// accepts null.
		/// </summary>
		public SclGSEControl RefGSEControl { get { return Wrap(SclCore.GetRef(Node)) as SclGSEControl; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclGSEControl
	{
		/// <summary>
		/// appID, confRev and name are strings and are not converted to numbers here.
		/// </summary>
		public string appID { get { return get_Value(SclNameIdNet.appID); } set { set_Value(SclNameIdNet.appID, value); } }
		public string confRev { get { return get_Value(SclNameIdNet.confRev); } set { set_Value(SclNameIdNet.confRev, value); } }
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		/// <summary>
		/// The resolved data set is read through SclCore each time and cast to SclDataSet.
		/// </summary>
		public SclDataSet RefDataSet { get { return Wrap(SclCore.GetRef(Node)) as SclDataSet; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclHeader
	{
		/// <summary>
		/// The header's five attributes are independent strings with no format checks here.
		/// </summary>
		public string id { get { return get_Value(SclNameIdNet.id); } set { set_Value(SclNameIdNet.id, value); } }
		public string nameStructure { get { return get_Value(SclNameIdNet.nameStructure); } set { set_Value(SclNameIdNet.nameStructure, value); } }
		public string revision { get { return get_Value(SclNameIdNet.revision); } set { set_Value(SclNameIdNet.revision, value); } }
		public string toolID { get { return get_Value(SclNameIdNet.toolID); } set { set_Value(SclNameIdNet.toolID, value); } }
		public string version { get { return get_Value(SclNameIdNet.version); } set { set_Value(SclNameIdNet.version, value); } }
		/// <summary>
		/// History returns the first History child or null. CreateHistory below adds one at pos.
		/// </summary>
		public SclHistory History { get { return FirstOf(SclClassIdNet.History) as SclHistory; } }
		public SclHistory CreateHistory(int pos) { return CreateSclContainer(SclClassIdNet.History, pos) as SclHistory; }
	}

	public partial class SclHistory
	{
		/// <summary>
		/// Creates a Hitem child through CreateSclContainer with the given pos and casts it to
		/// SclHitem.
		/// </summary>
		public SclHitem CreateHitem(int pos) { return CreateSclContainer(SclClassIdNet.Hitem, pos) as SclHitem; }
	}

	public partial class SclHitem
	{
		/// <summary>
		/// revision, version, what, when, who and why are kept as text. In particular, when is not
		/// parsed as a date here.
		/// </summary>
		public string revision { get { return get_Value(SclNameIdNet.revision); } set { set_Value(SclNameIdNet.revision, value); } }
		public string version { get { return get_Value(SclNameIdNet.version); } set { set_Value(SclNameIdNet.version, value); } }
		public string what { get { return get_Value(SclNameIdNet.what); } set { set_Value(SclNameIdNet.what, value); } }
		public string when { get { return get_Value(SclNameIdNet.when); } set { set_Value(SclNameIdNet.when, value); } }
		public string who { get { return get_Value(SclNameIdNet.who); } set { set_Value(SclNameIdNet.who, value); } }
		public string why { get { return get_Value(SclNameIdNet.why); } set { set_Value(SclNameIdNet.why, value); } }
	}

	public partial class SclIED
	{
		/// <summary>
		/// desc, manufacturer, name and type are raw attribute strings.
		/// </summary>
		public string desc { get { return get_Value(SclNameIdNet.desc); } set { set_Value(SclNameIdNet.desc, value); } }
		public string manufacturer { get { return get_Value(SclNameIdNet.manufacturer); } set { set_Value(SclNameIdNet.manufacturer, value); } }
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		public string type { get { return get_Value(SclNameIdNet.type); } set { set_Value(SclNameIdNet.type, value); } }
		/// <summary>
		/// Services is the first Services child, or null when there is none or when it is wrapped
		/// as another class.
		/// </summary>
		public SclServices Services { get { return FirstOf(SclClassIdNet.Services) as SclServices; } }
		/// <summary>
		/// AccessPoints and AccessPointCount query the same AccessPoint class id.
		/// </summary>
		public SclAccessPoint[] AccessPoints { get { return ChildrenOf<SclAccessPoint>(SclClassIdNet.AccessPoint); } }
		public int AccessPointCount { get { return CountOf(SclClassIdNet.AccessPoint); } }
	}

	public partial class SclIEDName
	{
		/// <summary>
		/// The reference resolves to the IED node through SclCore. A target of any other class
		/// reads as null.
		/// </summary>
		public SclIED RefIED { get { return Wrap(SclCore.GetRef(Node)) as SclIED; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclInputs
	{
		/// <summary>
		/// ExtRefs lists the ExtRef children, and CreateExtRef adds one at pos.
		/// </summary>
		public SclExtRef[] ExtRefs { get { return ChildrenOf<SclExtRef>(SclClassIdNet.ExtRef); } }
		public int ExtRefCount { get { return CountOf(SclClassIdNet.ExtRef); } }
		public SclExtRef CreateExtRef(int pos) { return CreateSclContainer(SclClassIdNet.ExtRef, pos) as SclExtRef; }
	}

	public partial class SclLDevice
	{
		/// <summary>
		/// desc and inst are read and written straight on the node.
		/// </summary>
		public string desc { get { return get_Value(SclNameIdNet.desc); } set { set_Value(SclNameIdNet.desc, value); } }
		public string inst { get { return get_Value(SclNameIdNet.inst); } set { set_Value(SclNameIdNet.inst, value); } }
		/// <summary>
		/// LN0 returns only the first LN0 child.
		/// </summary>
		public SclLN0 LN0 { get { return FirstOf(SclClassIdNet.LN0) as SclLN0; } }
		/// <summary>
		/// LNBases and LNs use different class ids, LNBase and LN, so their lengths and counts can
		/// differ.
		/// </summary>
		public SclLNBase[] LNBases { get { return ChildrenOf<SclLNBase>(SclClassIdNet.LNBase); } }
		public SclLN[] LNs { get { return ChildrenOf<SclLN>(SclClassIdNet.LN); } }
		public int LNBaseCount { get { return CountOf(SclClassIdNet.LNBase); } }
		public int LNCount { get { return CountOf(SclClassIdNet.LN); } }
		/// <summary>
		/// The lookup covers the LN class id. An LN0 is reached through the LN0 property instead.
		/// </summary>
		public SclLN get_LN(string id) { return get_ChildById(SclClassIdNet.LN, id) as SclLN; }
	}

	public partial class SclLN
	{
		/// <summary>
		/// prefix is typed on SclLN. desc, inst and lnClass come from SclLNBase.
		/// </summary>
		public string prefix { get { return get_Value(SclNameIdNet.prefix); } set { set_Value(SclNameIdNet.prefix, value); } }
	}

	public partial class SclLN0
	{
		/// <summary>
		/// GSEControls and SampledValueControls return the control blocks by class. GSEControlCount
		/// counts the GSEControl class.
		/// </summary>
		public SclGSEControl[] GSEControls { get { return ChildrenOf<SclGSEControl>(SclClassIdNet.GSEControl); } }
		public SclSampledValueControl[] SampledValueControls { get { return ChildrenOf<SclSampledValueControl>(SclClassIdNet.SampledValueControl); } }
		public int GSEControlCount { get { return CountOf(SclClassIdNet.GSEControl); } }
		/// <summary>
		/// The new GSEControl is created at pos and cast to SclGSEControl.
		/// </summary>
		public SclGSEControl CreateGSEControl(int pos) { return CreateSclContainer(SclClassIdNet.GSEControl, pos) as SclGSEControl; }
	}

	public partial class SclLNBase
	{
		/// <summary>
		/// These string attributes are shared by every wrapper that derives from SclLNBase.
		/// </summary>
		public string desc { get { return get_Value(SclNameIdNet.desc); } set { set_Value(SclNameIdNet.desc, value); } }
		public string inst { get { return get_Value(SclNameIdNet.inst); } set { set_Value(SclNameIdNet.inst, value); } }
		public string lnClass { get { return get_Value(SclNameIdNet.lnClass); } set { set_Value(SclNameIdNet.lnClass, value); } }
		/// <summary>
		/// Inputs is the first Inputs child or null. CreateInputs below creates one at a given pos.
		/// </summary>
		public SclInputs Inputs { get { return FirstOf(SclClassIdNet.Inputs) as SclInputs; } }
		public SclDataSet[] DataSets { get { return ChildrenOf<SclDataSet>(SclClassIdNet.DataSet); } }
		public SclLogControl[] LogControls { get { return ChildrenOf<SclLogControl>(SclClassIdNet.LogControl); } }
		public SclReportControl[] ReportControls { get { return ChildrenOf<SclReportControl>(SclClassIdNet.ReportControl); } }
		public int DataSetCount { get { return CountOf(SclClassIdNet.DataSet); } }
		public int ReportControlCount { get { return CountOf(SclClassIdNet.ReportControl); } }
		/// <summary>
		/// The three factories differ only in the class id and the target type of the as-cast.
		/// </summary>
		public SclDataSet CreateDataSet(int pos) { return CreateSclContainer(SclClassIdNet.DataSet, pos) as SclDataSet; }
		public SclInputs CreateInputs(int pos) { return CreateSclContainer(SclClassIdNet.Inputs, pos) as SclInputs; }
		public SclReportControl CreateReportControl(int pos) { return CreateSclContainer(SclClassIdNet.ReportControl, pos) as SclReportControl; }
		/// <summary>
		/// Finds a DOI child by id. That DOI's DO member then walks back up to this LN and across
		/// to its resolved type.
		/// </summary>
		public SclDOI get_DOI(string id) { return get_ChildById(SclClassIdNet.DOI, id) as SclDOI; }
		public SclReportControl get_ReportControl(string id) { return get_ChildById(SclClassIdNet.ReportControl, id) as SclReportControl; }
		/// <summary>
		/// SclDOI.DO reads this reference for the DOI's parent, so setting it changes which type
		/// the DOIs under this LN search for their DO.
		/// </summary>
		public SclLNodeType RefLNodeType { get { return Wrap(SclCore.GetRef(Node)) as SclLNodeType; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclLNode
	{
		/// <summary>
		/// Resolved through SclCore, and null when the target is not an SclLNBase.
		/// </summary>
		public SclLNBase RefLNBase { get { return Wrap(SclCore.GetRef(Node)) as SclLNBase; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclLNodeType
	{
		/// <summary>
		/// DOs lists the DO children of this type.
		/// </summary>
		public SclDO[] DOs { get { return ChildrenOf<SclDO>(SclClassIdNet.DO); } }
		/// <summary>
		/// This is the last step of SclDOI.DO: the DOI's name is the id looked up here.
		/// </summary>
		public SclDO get_DO(string id) { return get_ChildById(SclClassIdNet.DO, id) as SclDO; }
	}

	public partial class SclLogControl
	{
		/// <summary>
		/// name is a plain attribute. RefDataSet below gives the resolved data set.
		/// </summary>
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		/// <summary>
		/// The getter re-resolves through SclCore each call, and the setter forwards null for a
		/// null value.
		/// </summary>
		public SclDataSet RefDataSet { get { return Wrap(SclCore.GetRef(Node)) as SclDataSet; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclMaxTime
	{
		/// <summary>
		/// multiplier and unit are attributes, while the number itself is element text reached
		/// through Content.
		/// </summary>
		public string multiplier { get { return get_Value(SclNameIdNet.multiplier); } set { set_Value(SclNameIdNet.multiplier, value); } }
		public string unit { get { return get_Value(SclNameIdNet.unit); } set { set_Value(SclNameIdNet.unit, value); } }
		/// <summary>
		/// Content and the inherited Value read and write the same text.
		/// </summary>
		public string Content { get { return Value; } set { Value = value; } }
	}

	public partial class SclMinTime
	{
		/// <summary>
		/// Same layout as SclMaxTime: two attributes and text through Content.
		/// </summary>
		public string multiplier { get { return get_Value(SclNameIdNet.multiplier); } set { set_Value(SclNameIdNet.multiplier, value); } }
		public string unit { get { return get_Value(SclNameIdNet.unit); } set { set_Value(SclNameIdNet.unit, value); } }
		public string Content { get { return Value; } set { Value = value; } }
	}

	public partial class SclOptFields
	{
		/// <summary>
		/// bufOvfl, dataRef, reasonCode and seqNum are read and written as strings, with no boolean
		/// conversion here.
		/// </summary>
		public string bufOvfl { get { return get_Value(SclNameIdNet.bufOvfl); } set { set_Value(SclNameIdNet.bufOvfl, value); } }
		public string dataRef { get { return get_Value(SclNameIdNet.dataRef); } set { set_Value(SclNameIdNet.dataRef, value); } }
		public string reasonCode { get { return get_Value(SclNameIdNet.reasonCode); } set { set_Value(SclNameIdNet.reasonCode, value); } }
		public string seqNum { get { return get_Value(SclNameIdNet.seqNum); } set { set_Value(SclNameIdNet.seqNum, value); } }
	}

	public partial class SclP
	{
		/// <summary>
		/// type is an attribute, while Content reaches the element text through Value.
		/// </summary>
		public string type { get { return get_Value(SclNameIdNet.type); } set { set_Value(SclNameIdNet.type, value); } }
		public string Content { get { return Value; } set { Value = value; } }
	}

	public partial class SclPrivate
	{
		/// <summary>
		/// type and Content follow the same pattern as on SclP.
		/// </summary>
		public string type { get { return get_Value(SclNameIdNet.type); } set { set_Value(SclNameIdNet.type, value); } }
		public string Content { get { return Value; } set { Value = value; } }
	}

	public partial class SclReportControl
	{
		/// <summary>
		/// bufTime, buffered, confRev, name and rptID are all raw strings.
		/// </summary>
		public string bufTime { get { return get_Value(SclNameIdNet.bufTime); } set { set_Value(SclNameIdNet.bufTime, value); } }
		public string buffered { get { return get_Value(SclNameIdNet.buffered); } set { set_Value(SclNameIdNet.buffered, value); } }
		public string confRev { get { return get_Value(SclNameIdNet.confRev); } set { set_Value(SclNameIdNet.confRev, value); } }
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		public string rptID { get { return get_Value(SclNameIdNet.rptID); } set { set_Value(SclNameIdNet.rptID, value); } }
		/// <summary>
		/// OptFields, RptEnabled and TrgOps each get a factory that takes pos.
		/// </summary>
		public SclOptFields CreateOptFields(int pos) { return CreateSclContainer(SclClassIdNet.OptFields, pos) as SclOptFields; }
		public SclRptEnabled CreateRptEnabled(int pos) { return CreateSclContainer(SclClassIdNet.RptEnabled, pos) as SclRptEnabled; }
		public SclTrgOps CreateTrgOps(int pos) { return CreateSclContainer(SclClassIdNet.TrgOps, pos) as SclTrgOps; }
		/// <summary>
		/// The resolved data set comes through SclCore and the as-cast to SclDataSet.
		/// </summary>
		public SclDataSet RefDataSet { get { return Wrap(SclCore.GetRef(Node)) as SclDataSet; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclRptEnabled
	{
		/// <summary>
		/// max is kept as text and is not converted to a number here.
		/// </summary>
		public string max { get { return get_Value(SclNameIdNet.max); } set { set_Value(SclNameIdNet.max, value); } }
	}

	public partial class SclSCL
	{
		/// <summary>
		/// Communication, DataTypeTemplates and Header each return only the first child of their
		/// class, or null.
		/// </summary>
		public SclCommunication Communication { get { return FirstOf(SclClassIdNet.Communication) as SclCommunication; } }
		public SclDataTypeTemplates DataTypeTemplates { get { return FirstOf(SclClassIdNet.DataTypeTemplates) as SclDataTypeTemplates; } }
		public SclHeader Header { get { return FirstOf(SclClassIdNet.Header) as SclHeader; } }
		/// <summary>
		/// IEDs and Substations return arrays, and IEDCount and SubstationCount count the same
		/// class ids.
		/// </summary>
		public SclIED[] IEDs { get { return ChildrenOf<SclIED>(SclClassIdNet.IED); } }
		public SclSubstation[] Substations { get { return ChildrenOf<SclSubstation>(SclClassIdNet.Substation); } }
		public int IEDCount { get { return CountOf(SclClassIdNet.IED); } }
		public int SubstationCount { get { return CountOf(SclClassIdNet.Substation); } }
		/// <summary>
		/// Each factory passes pos unchanged and casts the new node to its typed wrapper.
		/// </summary>
		public SclCommunication CreateCommunication(int pos) { return CreateSclContainer(SclClassIdNet.Communication, pos) as SclCommunication; }
		public SclDataTypeTemplates CreateDataTypeTemplates(int pos) { return CreateSclContainer(SclClassIdNet.DataTypeTemplates, pos) as SclDataTypeTemplates; }
		public SclHeader CreateHeader(int pos) { return CreateSclContainer(SclClassIdNet.Header, pos) as SclHeader; }
		public SclIED CreateIED(int pos) { return CreateSclContainer(SclClassIdNet.IED, pos) as SclIED; }
	}

	public partial class SclSMV
	{
		/// <summary>
		/// cbName is an attribute, while RefSampledValueControl is the resolved control block.
		/// </summary>
		public string cbName { get { return get_Value(SclNameIdNet.cbName); } set { set_Value(SclNameIdNet.cbName, value); } }
		/// <summary>
		/// A resolved target that is not an SclSampledValueControl reads as null.
		/// </summary>
		public SclSampledValueControl RefSampledValueControl { get { return Wrap(SclCore.GetRef(Node)) as SclSampledValueControl; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclSampledValueControl
	{
		/// <summary>
		/// name is a raw string attribute of the sampled value control.
		/// </summary>
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		/// <summary>
		/// Same resolution pattern as the other RefDataSet members.
		/// </summary>
		public SclDataSet RefDataSet { get { return Wrap(SclCore.GetRef(Node)) as SclDataSet; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclServer
	{
		/// <summary>
		/// LDevices and LDeviceCount query the LDevice class id.
		/// </summary>
		public SclLDevice[] LDevices { get { return ChildrenOf<SclLDevice>(SclClassIdNet.LDevice); } }
		public int LDeviceCount { get { return CountOf(SclClassIdNet.LDevice); } }
		/// <summary>
		/// Finds an LDevice child by id and casts it to SclLDevice.
		/// </summary>
		public SclLDevice get_LDevice(string id) { return get_ChildById(SclClassIdNet.LDevice, id) as SclLDevice; }
	}

	public partial class SclServices
	{
		/// <summary>
		/// Each of the three returns the first child of its class, or null when none exists or when
		/// the wrapper class differs.
		/// </summary>
		public SclConfDataSet ConfDataSet { get { return FirstOf(SclClassIdNet.ConfDataSet) as SclConfDataSet; } }
		public SclConfReportControl ConfReportControl { get { return FirstOf(SclClassIdNet.ConfReportControl) as SclConfReportControl; } }
		public SclGOOSE GOOSE { get { return FirstOf(SclClassIdNet.GOOSE) as SclGOOSE; } }
	}

	public partial class SclSubNetwork
	{
		/// <summary>
		/// name and type are plain string attributes.
		/// </summary>
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		public string type { get { return get_Value(SclNameIdNet.type); } set { set_Value(SclNameIdNet.type, value); } }
		/// <summary>
		/// ConnectedAPs and ConnectedAPCount query the same ConnectedAP class id.
		/// </summary>
		public SclConnectedAP[] ConnectedAPs { get { return ChildrenOf<SclConnectedAP>(SclClassIdNet.ConnectedAP); } }
		public int ConnectedAPCount { get { return CountOf(SclClassIdNet.ConnectedAP); } }
		/// <summary>
		/// Both factories hand pos unchanged to CreateSclContainer.
		/// </summary>
		public SclBitRate CreateBitRate(int pos) { return CreateSclContainer(SclClassIdNet.BitRate, pos) as SclBitRate; }
		public SclConnectedAP CreateConnectedAP(int pos) { return CreateSclContainer(SclClassIdNet.ConnectedAP, pos) as SclConnectedAP; }
	}

	public partial class SclSubstation
	{
		/// <summary>
		/// name is an attribute. The four arrays below list the children of each class.
		/// </summary>
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		public SclFunction[] Functions { get { return ChildrenOf<SclFunction>(SclClassIdNet.Function); } }
		public SclGeneralEquipment[] GeneralEquipments { get { return ChildrenOf<SclGeneralEquipment>(SclClassIdNet.GeneralEquipment); } }
		public SclPowerTransformer[] PowerTransformers { get { return ChildrenOf<SclPowerTransformer>(SclClassIdNet.PowerTransformer); } }
		public SclVoltageLevel[] VoltageLevels { get { return ChildrenOf<SclVoltageLevel>(SclClassIdNet.VoltageLevel); } }
		/// <summary>
		/// The new voltage level is created at pos and cast to SclVoltageLevel.
		/// </summary>
		public SclVoltageLevel CreateVoltageLevel(int pos) { return CreateSclContainer(SclClassIdNet.VoltageLevel, pos) as SclVoltageLevel; }
	}

	public partial class SclTerminal
	{
		/// <summary>
		/// The getter resolves the connectivity node through SclCore. Setting null passes a null
		/// node to SetRef.
		/// </summary>
		public SclConnectivityNode RefConnectivityNode { get { return Wrap(SclCore.GetRef(Node)) as SclConnectivityNode; } set { SclCore.SetRef(Node, value == null ? null : value.Node); } }
	}

	public partial class SclText
	{
		/// <summary>
		/// Content is another name for the inherited Value.
		/// </summary>
		public string Content { get { return Value; } set { Value = value; } }
	}

	public partial class SclTrgOps
	{
		/// <summary>
		/// dchg and qchg are read and written as strings.
		/// </summary>
		public string dchg { get { return get_Value(SclNameIdNet.dchg); } set { set_Value(SclNameIdNet.dchg, value); } }
		public string qchg { get { return get_Value(SclNameIdNet.qchg); } set { set_Value(SclNameIdNet.qchg, value); } }
	}

	public partial class SclVoltage
	{
		/// <summary>
		/// unit is an attribute, while Content reaches the element text.
		/// </summary>
		public string unit { get { return get_Value(SclNameIdNet.unit); } set { set_Value(SclNameIdNet.unit, value); } }
		public string Content { get { return Value; } set { Value = value; } }
	}

	public partial class SclVoltageLevel
	{
		/// <summary>
		/// name is an attribute. Bays lists the Bay children, and CreateBay adds one at pos.
		/// </summary>
		public string name { get { return get_Value(SclNameIdNet.name); } set { set_Value(SclNameIdNet.name, value); } }
		public SclBay[] Bays { get { return ChildrenOf<SclBay>(SclClassIdNet.Bay); } }
		public SclBay CreateBay(int pos) { return CreateSclContainer(SclClassIdNet.Bay, pos) as SclBay; }
	}
}
