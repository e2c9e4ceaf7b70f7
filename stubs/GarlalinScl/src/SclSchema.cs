// Stands in for the native Garlalin SCL core (C++): class and attribute names, element ids,
// reference kinds with their key attributes, and the schema order of child elements.
using System;
using System.Collections.Generic;

namespace Siemens.Garlalin.Scl
{
	public static partial class SclCore
	{
		/// <summary>Class ids 0..123 and attribute ids 124..230 (same numbers as SclClassIdNet / SclNameIdNet).</summary>
		public static readonly string[] Names = (
			"NONE CONTAINER FILE REMARK VALUE EMPTY_TAG REF _xml AccessControl AccessPoint Address Association Authentication " +
			"BDA Bay BitRate ClientLN Communication ConductingEquipment ConfDataSet ConfLNs ConfLogControl ConfReportControl ConfSG " +
			"ConnectedAP ConnectivityNode DA DABase DAI DAType DIBase DO DOBase DOI DOType DataObjectDirectory DataSet DataSetDirectory " +
			"DataTypeTemplates DynAssociation DynDataSet EnumType EnumVal ExtRef FCDA FileHandling Function GOOSE GSE GSEControl GSEDir " +
			"GSESettings GSSE GeneralEquipment GetCBValues GetDataObjectDefinition GetDataSetValue GetDirectory Header History Hitem IED " +
			"IEDName Inputs LDevice LN LN0 LNBase LNode LNodeType Log LogControl LogSettings MaxTime MinTime OptFields P PhysConn " +
			"PowerTransformer Private ReadWrite ReportControl ReportSettings RptEnabled SCL SCLControl SDI SDO SGEdit SMV SMVSettings " +
			"SampledValueControl Server Services SetDataSetValue SettingControl SettingGroups SmpRate SmvOpts SubEquipment SubFunction " +
			"SubNetwork Substation TapChanger Terminal Text TimerActivatedControl TransformerWinding TrgOps Val Voltage VoltageLevel " +
			"APRef ConNodeRef DATypeRef DOTypeRef DataSetRef EnumTypeRef FCDA_LNRef GSEControlRef IEDRef LNRef LNodeTypeRef " +
			"SampledValueControlRef accessControl actSG apName appID associationID bType bayName bufOvfl bufTime buffered cNodeName " +
			"cbName cdc certificate client clock confRev configRef configVersion connectivityNode count daName datSet dataLabel dataRef " +
			"dataSet dchg desc doName dupd encoding entryID fc fixLnInst fixPrefix id iedName iedType inst intAddr intgPd ix kind ldInst " +
			"ldName lnClass lnInst lnType logEna logName manufacturer max maxAttributes modify multicast multiplier name nameStructure " +
			"nofASDU none numOfSGs optFields ord password pathName period phase prefix qchg reasonCode refreshTime revision router rptID " +
			"sAddr sGroup sampleRate sampleSynchronized security segmentation seqNum smpRate smvID source strong substationName svID " +
			"timeStamp timeout toolID transient trgOps type unit valKind version _virtual voltageLevelName weak what when who why xmlns " +
			"Xmlns_xsi Xsi_schemaLocation Xsi_type").Split(' ');

		/// <summary>Names as written in XML.</summary>
		public static readonly string[] XmlNames = Array.ConvertAll(Names, s =>
			s == "_virtual" ? "virtual" : s == "Xmlns_xsi" ? "xmlns:xsi" : s == "Xsi_schemaLocation" ? "xsi:schemaLocation" :
			s == "Xsi_type" ? "xsi:type" : s == "_xml" ? "xml" : s);

		static readonly Dictionary<string, int> s_ElementIds = new Dictionary<string, int>();
		static readonly Dictionary<string, int> s_AttrIds = new Dictionary<string, int>();

		// class ids used by the rules below
		const int AccessPoint = 9, Bay = 14, ClientLN = 16, ConnectedAP = 24, ConnectivityNode = 25, DA = 26, BDA = 13,
			DAType = 29, DO = 31, DOType = 34, DataSet = 36, DataTypeTemplates = 38, EnumType = 41, ExtRef = 43, FCDA = 44,
			GSE = 48, GSEControl = 49, IED = 61, IEDName = 62, LDevice = 64, LN = 65, LN0 = 66, LNode = 68, LNodeType = 69,
			LogControl = 71, Private = 79, ReportControl = 81, SCL = 84, SDO = 87, SMV = 89, SampledValueControl = 91,
			Server = 92, Substation = 102, Terminal = 104, Text = 105, VoltageLevel = 111;
		const int APRef = 112, ConNodeRef = 113, DATypeRef = 114, DOTypeRef = 115, DataSetRef = 116, EnumTypeRef = 117,
			FCDA_LNRef = 118, GSEControlRef = 119, IEDRef = 120, LNRef = 121, LNodeTypeRef = 122, SampledValueControlRef = 123;
		// attribute ids
		const int apName = 126, bType = 129, bayName = 130, cNodeName = 134, cbName = 135, connectivityNode = 143,
			datSet = 146, id = 159, iedName = 160, inst = 162, ldInst = 167, lnClass = 169, lnInst = 170, lnType = 171,
			name = 180, ord = 186, prefix = 191, revision = 195, substationName = 209, type = 216, version = 219,
			voltageLevelName = 221;

		static SclCore()
		{
			for (int i = FirstContainer; i <= LastContainer; i++)
				s_ElementIds[Names[i]] = i;
			for (int i = LastRef + 1; i < Names.Length; i++)
				s_AttrIds[XmlNames[i]] = i;
			InitOrder();
		}

		public static int ElementId(string xmlName)
		{
			int cls;
			return s_ElementIds.TryGetValue(xmlName, out cls) ? cls : CONTAINER;
		}

		public static int AttrId(string xmlName)
		{
			int nameId;
			return s_AttrIds.TryGetValue(xmlName, out nameId) ? nameId : NONE;
		}

		#region ids
		static readonly Dictionary<int, int[]> s_IdAttrs = new Dictionary<int, int[]>
		{
			{ LDevice, new[] { inst } },
			{ LN, new[] { prefix, lnClass, inst } }, { LN0, new[] { prefix, lnClass, inst } },
			{ LNodeType, new[] { id } }, { DOType, new[] { id } }, { DAType, new[] { id } }, { EnumType, new[] { id } },
			{ ConnectedAP, new[] { iedName, apName } }, { GSE, new[] { ldInst, cbName } }, { SMV, new[] { ldInst, cbName } },
			{ LNode, new[] { iedName, ldInst, prefix, lnClass, lnInst } },
			{ Private, new[] { type } }, { 76 /*P*/, new[] { type } }, { 42 /*EnumVal*/, new[] { ord } },
			{ 60 /*Hitem*/, new[] { version, revision } },
		};
		static readonly int[] s_NamedClasses = { AccessPoint, BDA, Bay, 18, ConnectivityNode, DA, 28, DO, 33, DataSet, 46, 53,
			GSEControl, IED, 70, LogControl, 78, ReportControl, 86, SDO, SampledValueControl, 95, 99, 100, 101, Substation,
			103, Terminal, 107, VoltageLevel };

		static int[] IdAttrs(int cls)
		{
			int[] attrs;
			if (s_IdAttrs.TryGetValue(cls, out attrs)) return attrs;
			return Array.IndexOf(s_NamedClasses, cls) >= 0 ? new[] { name } : null;
		}

		public static bool HasId(SclNode n)
		{
			return IdAttrs(n.ClassId) != null;
		}

		/// <summary>Identifying key among same-class siblings: the id attributes joined (LN: prefix+lnClass+inst).</summary>
		public static string Id(SclNode n)
		{
			int[] attrs = IdAttrs(n.ClassId);
			if (attrs == null) return string.Empty;
			string s = string.Empty;
			foreach (int a in attrs)
				s += GetValue(n, a);
			return s;
		}
		#endregion

		#region references
		/// <summary>Reference class of a referencing element (NONE for others).</summary>
		public static int RefClassOf(SclNode owner, SclNode target = null)
		{
			switch (owner.ClassId)
			{
				case ConnectedAP: return APRef;
				case ExtRef: case LNode: case ClientLN: return LNRef;
				case FCDA: return FCDA_LNRef;
				case ReportControl: case GSEControl: case LogControl: case SampledValueControl: return DataSetRef;
				case GSE: return GSEControlRef;
				case SMV: return SampledValueControlRef;
				case LN: case LN0: return LNodeTypeRef;
				case DO: case SDO: return DOTypeRef;
				case DA: case BDA:
					if (target != null) return target.ClassId == EnumType ? EnumTypeRef : DATypeRef;
					string bt = Attr(owner, bType);
					return bt == "Struct" ? DATypeRef : bt == "Enum" ? EnumTypeRef : NONE;
				case IEDName: return IEDRef;
				case Terminal: return ConNodeRef;
			}
			return NONE;
		}

		static readonly int[][] s_Keys =
		{
			new[] { iedName, apName }, new[] { connectivityNode, substationName, voltageLevelName, bayName, cNodeName },
			new[] { type, bType }, new[] { type, bType }, new[] { datSet }, new[] { type, bType },
			new[] { ldInst, prefix, lnClass, lnInst }, new[] { ldInst, cbName }, new int[0],
			new[] { iedName, ldInst, prefix, lnClass, lnInst }, new[] { lnType }, new[] { ldInst, cbName },
		};

		/// <summary>Key attributes of a reference class (APRef .. SampledValueControlRef).</summary>
		static int[] KeysOf(int refCls)
		{
			return refCls >= FirstRef && refCls <= LastRef ? s_Keys[refCls - FirstRef] : s_Keys[8];
		}

		static string N(string s) { return s ?? string.Empty; }

		static SclNode Ancestor(SclNode n, int cls)
		{
			for (n = n.Parent; n != null; n = n.Parent)
				if (n.ClassId == cls) return n;
			return null;
		}

		static IEnumerable<SclNode> ChildrenOf(SclNode n, int cls)
		{
			if (n != null)
				foreach (SclNode c in n.Children)
					if (c.ClassId == cls) yield return c;
		}

		static SclNode Named(SclNode parent, int cls, int attr, string value)
		{
			foreach (SclNode c in ChildrenOf(parent, cls))
				if (N(Attr(c, attr)) == N(value)) return c;
			return null;
		}

		/// <summary>Topmost SCL element above n, else the SCL child of the tree's top, else the top.</summary>
		static SclNode RootScl(SclNode n)
		{
			SclNode top = n, scl = null;
			for (SclNode p = n; p != null; p = p.Parent)
			{
				if (p.ClassId == SCL) scl = p;
				top = p;
			}
			if (scl != null) return scl;
			foreach (SclNode c in ChildrenOf(top, SCL)) return c;
			return top;
		}

		static SclNode IedByName(SclNode from, string iedNameValue)
		{
			return string.IsNullOrEmpty(iedNameValue) ? null : Named(RootScl(from), IED, name, iedNameValue);
		}

		static IEnumerable<SclNode> LDevices(SclNode ied, string ldInstValue)
		{
			foreach (SclNode ap in ChildrenOf(ied, AccessPoint))
				foreach (SclNode srv in ChildrenOf(ap, Server))
					foreach (SclNode ld in ChildrenOf(srv, LDevice))
						if (N(Attr(ld, inst)) == N(ldInstValue)) yield return ld;
		}

		static SclNode FindLN(SclNode ied, SclNode keys)
		{
			foreach (SclNode ld in LDevices(ied, Attr(keys, ldInst)))
				foreach (SclNode ln in ld.Children)
					if ((ln.ClassId == LN || ln.ClassId == LN0) && N(Attr(ln, prefix)) == N(Attr(keys, prefix))
						&& N(Attr(ln, lnClass)) == N(Attr(keys, lnClass)) && N(Attr(ln, inst)) == N(Attr(keys, lnInst)))
						return ln;
			return null;
		}

		static SclNode FindControl(SclNode owner, int cls)
		{
			SclNode cap = owner.Parent;
			if (cap == null) return null;
			SclNode ap = GetRef(cap);
			SclNode ied = ap != null ? ap.Parent : IedByName(cap, Attr(cap, iedName));
			foreach (SclNode ld in LDevices(ied, Attr(owner, ldInst)))
				foreach (SclNode ln0 in ChildrenOf(ld, LN0))
				{
					SclNode cb = Named(ln0, cls, name, Attr(owner, cbName));
					if (cb != null) return cb;
				}
			return null;
		}

		static SclNode FindType(SclNode owner, int cls, int attr)
		{
			string key = Attr(owner, attr);
			foreach (SclNode dtt in ChildrenOf(RootScl(owner), DataTypeTemplates))
			{
				SclNode t = Named(dtt, cls, id, key);
				if (t != null && !string.IsNullOrEmpty(key)) return t;
			}
			return null;
		}

		static string CNodePath(SclNode cn)
		{
			string path = N(Attr(cn, name));
			for (SclNode p = cn.Parent; p != null && p.ClassId != SCL; p = p.Parent)
				path = N(Attr(p, name)) + "/" + path;
			return path;
		}

		static SclNode FindCNode(SclNode owner)
		{
			string path = Attr(owner, connectivityNode);
			if (string.IsNullOrEmpty(path)) return null;
			foreach (SclNode e in Subtree(RootScl(owner)))
				if (e.ClassId == ConnectivityNode && CNodePath(e) == path) return e;
			return null;
		}

		/// <summary>Finds the target named by the key attributes (same file only).</summary>
		static SclNode FindTarget(SclNode owner, int refCls)
		{
			switch (refCls)
			{
				case APRef: return Named(IedByName(owner, Attr(owner, iedName)), AccessPoint, name, Attr(owner, apName));
				case LNRef: return FindLN(IedByName(owner, Attr(owner, iedName)), owner);
				case FCDA_LNRef: return FindLN(Ancestor(owner, IED), owner);
				case DataSetRef:
					string ds = Attr(owner, datSet);
					return string.IsNullOrEmpty(ds) ? null : Named(owner.Parent, DataSet, name, ds);
				case GSEControlRef: return FindControl(owner, GSEControl);
				case SampledValueControlRef: return FindControl(owner, SampledValueControl);
				case LNodeTypeRef: return FindType(owner, LNodeType, lnType);
				case DOTypeRef: return FindType(owner, DOType, type);
				case DATypeRef: return FindType(owner, DAType, type);
				case EnumTypeRef: return FindType(owner, EnumType, type);
				case IEDRef: return IedByName(owner, N(owner.Value).Trim());
				case ConNodeRef: return FindCNode(owner);
			}
			return null;
		}

		/// <summary>Links the element's reference from its key attributes; returns the target or null.</summary>
		static SclNode Resolve(SclNode owner)
		{
			int cls = RefClassOf(owner);
			SclNode target = cls == NONE ? null : FindTarget(owner, cls);
			SclNode r = RefChild(owner);
			if (r != null && (target == null || r.ClassId == cls))
				Link(r, target);
			else if (target != null)
			{
				if (r != null) { owner.Children.Remove(r); Free(r); }
				r = NewNode(cls, cls, Names[cls]);
				Insert(owner, r, IndexAfterValues(owner));
				Link(r, target);
			}
			return target;
		}

		static int IndexAfterValues(SclNode n)
		{
			int i = 0;
			while (i < n.Children.Count && n.Children[i].ClassId == VALUE) i++;
			return i;
		}

		/// <summary>Only writes a key that differs, so a read file writes back unchanged.</summary>
		static void Key(SclNode owner, int attr, string value)
		{
			if (N(Attr(owner, attr)) != N(value))
				SetAttr(owner, attr, value);
		}

		static void WriteLNKeys(SclNode owner, SclNode ln, bool withIed)
		{
			if (withIed)
			{
				SclNode ied = Ancestor(ln, IED);
				Key(owner, iedName, ied == null ? null : Attr(ied, name));
			}
			SclNode ld = Ancestor(ln, LDevice);
			Key(owner, ldInst, ld == null ? null : Attr(ld, inst));
			Key(owner, prefix, Attr(ln, prefix));
			Key(owner, lnClass, Attr(ln, lnClass));
			Key(owner, lnInst, Attr(ln, inst));
		}

		/// <summary>Writes the owner's key attributes from the target's position.</summary>
		static void WriteKeys(SclNode owner, SclNode r)
		{
			SclNode t = r.Target;
			switch (r.ClassId)
			{
				case APRef:
					SclNode ied = Ancestor(t, IED);
					Key(owner, iedName, ied == null ? null : Attr(ied, name));
					Key(owner, apName, Attr(t, name));
					break;
				case LNRef: WriteLNKeys(owner, t, true); break;
				case FCDA_LNRef: WriteLNKeys(owner, t, false); break;
				case DataSetRef: Key(owner, datSet, Attr(t, name)); break;
				case GSEControlRef:
				case SampledValueControlRef:
					SclNode ld = Ancestor(t, LDevice);
					Key(owner, ldInst, ld == null ? null : Attr(ld, inst));
					Key(owner, cbName, Attr(t, name));
					break;
				case LNodeTypeRef: Key(owner, lnType, Attr(t, id)); break;
				case DOTypeRef: Key(owner, type, Attr(t, id)); break;
				case DATypeRef:
				case EnumTypeRef:
					Key(owner, type, Attr(t, id));
					if (owner.ClassId != DO && owner.ClassId != SDO)
						Key(owner, bType, r.ClassId == EnumTypeRef ? "Enum" : "Struct");
					break;
				case IEDRef: if (N(owner.Value).Trim() != N(Attr(t, name))) owner.Value = Attr(t, name); break;
				case ConNodeRef:
					Key(owner, connectivityNode, CNodePath(t));
					Key(owner, cNodeName, Attr(t, name));
					SclNode bay = Ancestor(t, Bay), vl = Ancestor(t, VoltageLevel), ss = Ancestor(t, Substation);
					Key(owner, bayName, bay == null ? null : Attr(bay, name));
					Key(owner, voltageLevelName, vl == null ? null : Attr(vl, name));
					Key(owner, substationName, ss == null ? null : Attr(ss, name));
					break;
			}
		}
		#endregion

		#region defaults
		/// <summary>Schema defaults (IEC 61850-6) of the optional attributes that the callers read, "Element.attribute".</summary>
		static readonly Dictionary<string, string> s_Defaults = new Dictionary<string, string>
		{
			{ "AccessPoint.clock", "false" }, { "AccessPoint.router", "false" }, { "ConfDataSet.modify", "true" },
			{ "ReportControl.buffered", "false" },
		};

		/// <summary>What an absent attribute reads as: the schema's default, else the empty string.</summary>
		static string DefaultOf(SclNode n, int nameId)
		{
			string value;
			if (n.ClassId < Names.Length && nameId < XmlNames.Length
				&& s_Defaults.TryGetValue(Names[n.ClassId] + "." + XmlNames[nameId], out value))
				return value;
			return string.Empty;
		}
		#endregion

		#region schema order
		// child element order per class (after Text and Private); classes of one choice share a rank
		static readonly Dictionary<int, int[][]> s_Order = new Dictionary<int, int[][]>();
		static void Order(int cls, params int[][] ranks) { s_Order[cls] = ranks; }
		static int[] R(params int[] c) { return c; }

		static void InitOrder()
		{
			const int Address = 10, BitRate = 15, Communication = 17, ConductingEquipment = 18, DAI = 28, DOI = 33,
				Function = 46, GeneralEquipment = 53, Header = 58, History = 59, Hitem = 60, Inputs = 63, Log = 70,
				MaxTime = 73, MinTime = 74, OptFields = 75, P = 76, PhysConn = 77, PowerTransformer = 78, RptEnabled = 83,
				SCLControl = 85, SDI = 86, Services = 93, SettingControl = 95, SmvOpts = 98, SubEquipment = 99,
				SubFunction = 100, SubNetwork = 101, TapChanger = 103, TransformerWinding = 107, TrgOps = 108, Val = 109,
				Voltage = 110, EnumVal = 42, Authentication = 12, Association = 11, AccessControl = 8;
			Order(SCL, R(Header), R(Substation), R(Communication), R(IED), R(DataTypeTemplates));
			Order(Header, R(History)); Order(History, R(Hitem));
			Order(Substation, R(LNode), R(PowerTransformer), R(GeneralEquipment), R(VoltageLevel), R(Function));
			Order(VoltageLevel, R(LNode), R(PowerTransformer), R(GeneralEquipment), R(Voltage), R(Bay), R(Function));
			Order(Bay, R(LNode), R(PowerTransformer), R(GeneralEquipment), R(ConductingEquipment), R(ConnectivityNode), R(Function));
			Order(ConductingEquipment, R(LNode), R(Terminal), R(SubEquipment));
			Order(PowerTransformer, R(LNode), R(TransformerWinding));
			Order(TransformerWinding, R(LNode), R(Terminal), R(TapChanger));
			Order(Function, R(LNode), R(SubFunction), R(GeneralEquipment), R(ConductingEquipment));
			Order(SubFunction, R(LNode), R(GeneralEquipment), R(ConductingEquipment));
			Order(Communication, R(SubNetwork)); Order(SubNetwork, R(BitRate), R(ConnectedAP));
			Order(ConnectedAP, R(Address), R(GSE), R(SMV), R(PhysConn));
			Order(GSE, R(Address), R(MinTime), R(MaxTime)); Order(SMV, R(Address));
			Order(Address, R(P)); Order(PhysConn, R(P));
			Order(IED, R(Services), R(AccessPoint));
			Order(Services, R(11, 39, 96, 57, 55, 35, 56, 94, 37, 19, 40, 80, 106, 22, 54, 21, 82, 72, 51, 90, 50, 47, 52, 45, 20));
			Order(AccessPoint, R(Server), R(LN)); Order(Server, R(Authentication), R(LDevice), R(Association));
			Order(LDevice, R(LN0), R(LN), R(AccessControl));
			Order(LN0, R(DataSet), R(ReportControl), R(LogControl), R(DOI), R(Inputs), R(Log), R(GSEControl),
				R(SampledValueControl), R(SettingControl), R(SCLControl));
			Order(LN, R(DataSet), R(ReportControl), R(LogControl), R(DOI), R(Inputs), R(Log));
			Order(DOI, R(SDI, DAI)); Order(SDI, R(SDI, DAI)); Order(DAI, R(Val));
			Order(DataSet, R(FCDA)); Order(ReportControl, R(TrgOps), R(OptFields), R(RptEnabled));
			Order(RptEnabled, R(ClientLN)); Order(LogControl, R(TrgOps));
			Order(GSEControl, R(IEDName)); Order(SampledValueControl, R(IEDName), R(SmvOpts));
			Order(Inputs, R(ExtRef));
			Order(DataTypeTemplates, R(LNodeType), R(DOType), R(DAType), R(EnumType));
			Order(LNodeType, R(DO)); Order(DOType, R(SDO, DA)); Order(DAType, R(BDA)); Order(EnumType, R(EnumVal));
			Order(DA, R(Val)); Order(BDA, R(Val));
		}

		static int Rank(SclNode parent, SclNode c)
		{
			if (c.ClassId == VALUE) return -3;
			if (c.IsRef) return -2;
			if (c.ClassId == Text) return 0;
			if (c.ClassId == Private) return 1;
			int[][] ranks;
			if (s_Order.TryGetValue(parent.ClassId, out ranks))
				for (int i = 0; i < ranks.Length; i++)
					if (Array.IndexOf(ranks[i], c.ClassId) >= 0) return i + 2;
			return int.MaxValue;
		}

		/// <summary>Reorders the children into schema order (stable; a remark moves with the element after it).</summary>
		public static void Sort(SclNode n, bool recursive)
		{
			if (n.ClassId != FILE)
			{
				// an element unknown to the schema stays behind the element before it
				var keys = new int[n.Children.Count];
				int prev = -1;
				for (int i = 0; i < keys.Length; i++)
				{
					int cls = n.Children[i].ClassId;
					if (cls != REMARK)
						keys[i] = prev = cls == CONTAINER ? Math.Max(prev, -1) : Rank(n, n.Children[i]);
				}
				int next = int.MaxValue;
				for (int i = keys.Length - 1; i >= 0; i--)
					if (n.Children[i].ClassId == REMARK) keys[i] = next;
					else next = keys[i];
				var order = new List<int>();
				for (int i = 0; i < keys.Length; i++) order.Add(i);
				order.Sort((a, b) => keys[a] != keys[b] ? keys[a].CompareTo(keys[b]) : a.CompareTo(b));
				var sorted = order.ConvertAll(i => n.Children[i]);
				n.Children.Clear();
				n.Children.AddRange(sorted);
			}
			if (recursive)
				foreach (SclNode c in n.Children)
					if (c.IsElement) Sort(c, true);
		}
		#endregion
	}
}
