using System;
using System.Collections;
using Siemens.Garlalin.Scl;
using Siemens.Garlalin.XmlParserNET;

namespace Siemens.Garlalin.SclNET
{
	/// <summary>
	/// The generic half of the wrapper: members shared by all elements, over the node the pointer
	/// (a handle into the SCL core's node table) stands for.
	/// </summary>
	public partial class Scl
	{
		static Scl()
		{
			s_Instances = new Hashtable();
			SclCore.Released = OnReleased;
		}

		/// <summary>The core took the element out of its table: the wrapper now reports IsDeleted.</summary>
		unsafe static void OnReleased(int handle)
		{
			Object objKey = new IntPtr(handle);
			WeakReference pAbstractScl = s_Instances[objKey] as WeakReference;
			if (pAbstractScl == null)
				return;
			Scl pScl = pAbstractScl.Target as Scl;
			if (pScl != null)
				pScl.m_pScl = null;
			s_Instances.Remove(objKey);
		}

		internal unsafe SclNode NodeOrNull
		{
			get { return m_pScl == null ? null : SclCore.Get((int)m_pScl); }
		}

		internal SclNode Node
		{
			get
			{
				SclNode n = NodeOrNull;
				if (n == null)
					throw new SclException(SclErrorNet.DataNotFound, "The SCL element has been deleted.");
				return n;
			}
		}

		/// <summary>The one wrapper of a node: the registered one, else a new typed wrapper.</summary>
		internal static unsafe Scl Wrap(SclNode n)
		{
			if (n == null)
				return null;
			CScl* p = (CScl*)n.Handle;
			Scl pScl = LookupInstance(p);
			if (pScl == null)
			{
				pScl = CreateWrapper(n.ClassId, p);
				AddInstance(pScl);
			}
			return pScl;
		}

		/// <summary>Passes the core's error text to the TextEventHandler (an empty text ends the message).</summary>
		internal static SclErrorNet Report(int rc, string message)
		{
			TextEventHandler handler = m_pTextEventHandler;
			if (rc != SclCore.ErrOk && message != null && handler != null)
			{
				handler(message);
				handler(string.Empty);
			}
			return (SclErrorNet)rc;
		}

		public SclClassIdNet ClassId
		{
			get { return (SclClassIdNet)Node.ClassId; }
		}

		public SclNameIdNet NameId
		{
			get { return (SclNameIdNet)Node.NameId; }
		}

		/// <summary>Tag or attribute name; the path of a file.</summary>
		public string SclName
		{
			get { return Node.Name; }
			set
			{
				SclNode n = Node;
				n.Name = value;
				if (n.ClassId == SclCore.VALUE)
					n.NameId = SclCore.AttrId(value);
			}
		}

		/// <summary>Attribute value, remark text or text content of an element.</summary>
		public string Value
		{
			get { return Node.Value ?? string.Empty; }
			set { Node.Value = value; }
		}

		public SclContainer Parent
		{
			get { return Wrap(Node.Parent) as SclContainer; }
		}

		/// <summary>Nearest ancestor of the class (in the sense of IsClass).</summary>
		public SclContainer get_Parent(SclClassIdNet classId)
		{
			for (SclNode p = Node.Parent; p != null; p = p.Parent)
				if (IsClass(p.ClassId, classId))
					return Wrap(p) as SclContainer;
			return null;
		}

		public SclFile File
		{
			get
			{
				SclNode n = Node;
				while (n.Parent != null)
					n = n.Parent;
				return Wrap(n) as SclFile;
			}
		}

		public bool IsClass(SclClassIdNet classId)
		{
			return IsClass(Node.ClassId, classId);
		}

		/// <summary>Exact class or one of the groups CONTAINER, REF, LNBase, DOBase, DABase, DIBase.</summary>
		internal static bool IsClass(int cls, SclClassIdNet classId)
		{
			switch (classId)
			{
				case SclClassIdNet.CONTAINER: return SclCore.IsContainerClass(cls);
				case SclClassIdNet.REF: return cls == SclCore.REF || (cls >= SclCore.FirstRef && cls <= SclCore.LastRef);
				case SclClassIdNet.LNBase: return cls == (int)SclClassIdNet.LN || cls == (int)SclClassIdNet.LN0 || cls == (int)classId;
				case SclClassIdNet.DOBase: return cls == (int)SclClassIdNet.DO || cls == (int)SclClassIdNet.SDO || cls == (int)classId;
				case SclClassIdNet.DABase: return cls == (int)SclClassIdNet.DA || cls == (int)SclClassIdNet.BDA || cls == (int)classId;
				case SclClassIdNet.DIBase: return cls == (int)SclClassIdNet.DOI || cls == (int)SclClassIdNet.SDI || cls == (int)classId;
			}
			return cls == (int)classId;
		}

		/// <summary>Position in the parent's Children (-1 without parent).</summary>
		public int Index
		{
			get
			{
				SclNode n = Node;
				return n.Parent == null ? -1 : n.Parent.Children.IndexOf(n);
			}
		}

		/// <summary>Position among the siblings of the same class.</summary>
		public int InstanceIndex
		{
			get
			{
				SclNode n = Node;
				int index = 0;
				if (n.Parent != null)
					foreach (SclNode c in n.Parent.Children)
					{
						if (c == n) break;
						if (c.ClassId == n.ClassId) index++;
					}
				return index;
			}
		}

		/// <summary>Printable path from the root, e.g. /SCL/IED[E1]/AccessPoint[S1]/Server; a file gives its path.</summary>
		public string IdNamePath
		{
			get
			{
				SclNode n = NodeOrNull;
				if (n == null) return string.Empty;
				if (n.ClassId == SclCore.FILE) return n.Name;
				string path = string.Empty;
				for (; n != null && n.ClassId != SclCore.FILE; n = n.Parent)
				{
					string id = SclCore.Id(n);
					path = "/" + (n.ClassId == SclCore.VALUE ? "@" : "") + n.Name + (id.Length > 0 ? "[" + id + "]" : "") + path;
				}
				return path;
			}
		}

		/// <summary>Path of {ClassId, NameId, Id, Count} from the top element (below the file) to this one.</summary>
		public SclIdStructNet[] IdStructArray
		{
			get
			{
				ArrayList path = new ArrayList();
				for (SclNode n = Node; n != null && n.ClassId != SclCore.FILE; n = n.Parent)
				{
					SclIdStructNet s = new SclIdStructNet();
					s.ClassId = (SclClassIdNet)n.ClassId;
					s.NameId = (SclNameIdNet)n.NameId;
					s.Id = SclCore.Id(n);
					if (n.Parent != null)
						foreach (SclNode c in n.Parent.Children)
						{
							if (c == n) break;
							if (c.ClassId == n.ClassId && c.NameId == n.NameId && SclCore.Id(c) == s.Id) s.Count++;
						}
					path.Insert(0, s);
				}
				return (SclIdStructNet[])path.ToArray(typeof(SclIdStructNet));
			}
		}

		/// <summary>CRC32 of the content down to depth levels (-1 = all).</summary>
		public int GetCRC32(int depth = -1)
		{
			return SclCore.Crc32(Node, depth);
		}

		/// <summary>Releases an element tree that has no parent (a file); wrappers of its elements report IsDeleted.</summary>
		protected virtual void Dispose(bool disposing)
		{
			SclNode n = NodeOrNull;
			if (n != null && n.Parent == null)
				SclCore.Free(n);
		}
	}

	public partial class SclContainer
	{
		public int ChildCount
		{
			get { return Node.Children.Count; }
		}

		/// <summary>All child nodes: attribute values, references, remarks and elements.</summary>
		public Scl[] Children
		{
			get { return Wrap(Node.Children, typeof(Scl)); }
		}

		internal static Array WrapAll(System.Collections.Generic.IEnumerable<SclNode> nodes, Type type)
		{
			ArrayList list = new ArrayList();
			foreach (SclNode n in nodes)
				list.Add(Wrap(n));
			return list.ToArray(type);
		}

		static Scl[] Wrap(System.Collections.Generic.IEnumerable<SclNode> nodes, Type type)
		{
			return (Scl[])WrapAll(nodes, type);
		}

		/// <summary>Typed array of the children of one class (IsClass sense).</summary>
		internal T[] ChildrenOf<T>(SclClassIdNet classId) where T : Scl
		{
			return (T[])WrapAll(Node.Children.FindAll(c => IsClass(c.ClassId, classId)), typeof(T));
		}

		internal int CountOf(SclClassIdNet classId)
		{
			return Node.Children.FindAll(c => IsClass(c.ClassId, classId)).Count;
		}

		internal Scl FirstOf(SclClassIdNet classId)
		{
			return get_ChildByInstanceIndex(classId, 0);
		}

		public SclContainer CreateSclContainer(SclClassIdNet classId, int pos = InsertLast)
		{
			return Wrap(SclCore.CreateChild(Node, (int)classId, pos)) as SclContainer;
		}

		public SclValue CreateSclValue(SclNameIdNet nameId, int pos = InsertLast)
		{
			return Wrap(SclCore.CreateValue(Node, (int)nameId, null, pos)) as SclValue;
		}

		/// <summary>An attribute of any name (e.g. xmlns:prefix).</summary>
		public SclValue CreateSclValue(string sclName, int pos)
		{
			return Wrap(SclCore.CreateValue(Node, (int)SclNameIdNet.NONE, sclName, pos)) as SclValue;
		}

		public SclPrivate CreatePrivate(int pos)
		{
			return CreateSclContainer(SclClassIdNet.Private, pos) as SclPrivate;
		}

		public SclText CreateText(int pos)
		{
			return CreateSclContainer(SclClassIdNet.Text, pos) as SclText;
		}

		public SclErrorNet DeleteChild(Scl child)
		{
			SclNode c = child == null ? null : child.NodeOrNull;
			return (SclErrorNet)SclCore.Delete(Node, c);
		}

		/// <summary>Deep copy of source's values and children into this element; its references link at once in the same file, else on Complete.</summary>
		public SclErrorNet Copy(Scl source)
		{
			SclNode src = source == null ? null : source.NodeOrNull;
			if (src == null)
				return SclErrorNet.DataNotFound;
			return (SclErrorNet)SclCore.Copy(Node, src);
		}

		/// <summary>Resolves the references of this element and all below it.</summary>
		public SclErrorNet Complete()
		{
			return (SclErrorNet)SclCore.Complete(Node);
		}

		/// <summary>The references (in this file) that point at this element.</summary>
		public SclRef[] RefList
		{
			get { return (SclRef[])WrapAll(Node.Referrers, typeof(SclRef)); }
		}

		public SclPrivate[] Privates
		{
			get { return ChildrenOf<SclPrivate>(SclClassIdNet.Private); }
		}

		public int PrivateCount
		{
			get { return CountOf(SclClassIdNet.Private); }
		}

		public SclText Text
		{
			get { return FirstOf(SclClassIdNet.Text) as SclText; }
		}

		public bool HasId
		{
			get { return SclCore.HasId(Node); }
		}

		public string Id
		{
			get { return SclCore.Id(Node); }
		}

		public string IdName
		{
			get
			{
				SclNode n = Node;
				return n.Name + "[" + SclCore.Id(n) + "]";
			}
		}

		public string get_Value(SclNameIdNet nameId)
		{
			return SclCore.GetValue(Node, (int)nameId);
		}

		public void set_Value(SclNameIdNet nameId, string value)
		{
			SclCore.SetValue(Node, (int)nameId, value);
		}

		public Scl get_ChildById(SclClassIdNet classId, string id)
		{
			foreach (SclNode c in Node.Children)
				if (IsClass(c.ClassId, classId) && SclCore.HasId(c) && SclCore.Id(c) == id)
					return Wrap(c);
			return null;
		}

		public Scl get_ChildByInstanceIndex(SclClassIdNet classId, int index)
		{
			foreach (SclNode c in Node.Children)
				if (IsClass(c.ClassId, classId) && index-- == 0)
					return Wrap(c);
			return null;
		}

		public Scl get_ChildByNameId(SclNameIdNet nameId)
		{
			return Wrap(SclCore.ChildByNameId(Node, (int)nameId));
		}

		/// <summary>This element or its nearest ancestor of the class.</summary>
		public SclContainer this[SclClassIdNet classId]
		{
			get { return IsClass(classId) ? this : get_Parent(classId); }
		}

		public SclContainer GetChildByIdStructArray(SclIdStructNet[] idStructArray)
		{
			if (idStructArray == null)
				return null;
			SclNode n = Node;
			foreach (SclIdStructNet s in idStructArray)
			{
				SclNode found = null;
				int count = s.Count;
				foreach (SclNode c in n.Children)
					if (c.ClassId == (int)s.ClassId && c.NameId == (int)s.NameId && SclCore.Id(c) == (s.Id ?? string.Empty) && count-- == 0)
					{
						found = c;
						break;
					}
				if (found == null)
					return null;
				n = found;
			}
			return Wrap(n) as SclContainer;
		}

		/// <summary>
		/// Parses XML text into this element (into a file: as its content; a root with this
		/// element's tag is merged into it; other elements are appended).
		/// </summary>
		public SclErrorNet ReadFromString(string xml, FileFormatNet format)
		{
			string message;
			int rc = SclCore.ReadString(Node, xml, out message);
			return Report(rc, message);
		}

		/// <summary>XML text of this element: formatted inside an SCL root, or on one line as it stands.</summary>
		public string WriteToString(int estimatedLength, FileFormatNet format, bool formatted)
		{
			return SclCore.WriteString(Node, formatted);
		}
	}

	public partial class SclRef
	{
		/// <summary>The element referred to (null = unresolved); setting writes the owner's key attributes.</summary>
		public SclContainer RefSclContainer
		{
			get { return Wrap(Node.Target) as SclContainer; }
			set { SclCore.SetRefNode(Node, value == null ? null : value.Node); }
		}
	}

	public partial class SclFile
	{
		public unsafe SclFile() : this((CSclFile*)SclCore.CreateFile().Handle)
		{
			AddInstance(this);
		}

		/// <summary>Output encoding of Write.</summary>
		public FileFormatNet FileFormat
		{
			get { return (FileFormatNet)Node.FileFormat; }
			set { Node.FileFormat = (int)value; }
		}

		/// <summary>Reads an SCL file; parser errors go to the TextEventHandler.</summary>
		public SclErrorNet Read(string path)
		{
			string message;
			int rc = SclCore.ReadFile(Node, path, out message);
			return Report(rc, message);
		}

		/// <summary>Writes the file; a failure goes to the TextEventHandler and throws SclException.</summary>
		public SclErrorNet Write(string path, bool formatted)
		{
			string message;
			int rc = SclCore.WriteFile(Node, path, formatted, out message);
			SclErrorNet error = Report(rc, message);
			if (error != SclErrorNet.Ok)
				throw new SclException(error, message);
			return error;
		}

		/// <summary>Puts the children into schema order (Create* appends at the end).</summary>
		public void Sort(bool recursive)
		{
			SclCore.Sort(Node, recursive);
		}

		/// <summary>Merges data types of equal content and points their references at the one kept.</summary>
		public void PackDataTypeTemplates()
		{
			SclCore.PackDataTypeTemplates(Node);
		}
	}
}
