// Stands in for the native Garlalin SCL core (C++): the element tree behind the SclNET wrappers.
// Every node lives in a table under a small integer handle; a wrapper's CScl* holds that handle
// and is never dereferenced.
using System;
using System.Collections.Generic;

namespace Siemens.Garlalin.Scl
{
	/// <summary>
	/// One node of the tree: file, xml declaration, element, attribute value, remark or reference.
	/// </summary>
	public sealed class SclNode
	{
		public readonly int Handle;
		public int ClassId;
		public int NameId;
		/// <summary>Tag or attribute name as written; the path for a file.</summary>
		public string Name;
		/// <summary>
		/// Attribute value, remark text or the text content of an element. An SCL element keeps its
		/// text as a value child named after the element, so that it is listed among its children
		/// (as the values are) and set_Value with the element's own NameId writes it.
		/// </summary>
		public string Value
		{
			get
			{
				if (!HoldsText) return m_Value;
				SclNode t = SclCore.TextNode(this);
				return t == null ? null : t.m_Value;
			}
			set
			{
				if (HoldsText) SclCore.SetText(this, value);
				else m_Value = value;
			}
		}
		string m_Value;
		bool HoldsText { get { return ClassId >= SclCore.FirstContainer && ClassId <= SclCore.LastContainer; } }
		public SclNode Parent;
		public readonly List<SclNode> Children = new List<SclNode>();
		/// <summary>Reference node: the element it links to (null = unresolved).</summary>
		public SclNode Target;
		/// <summary>Element: the reference nodes linked to it, in link order.</summary>
		public readonly List<SclNode> Referrers = new List<SclNode>();
		/// <summary>File: output encoding, 1 = Ansi, 2 = Utf8, 3 = Utf16.</summary>
		public int FileFormat = 2;

		internal SclNode(int handle, int classId, int nameId, string name)
		{
			Handle = handle;
			ClassId = classId;
			NameId = nameId;
			Name = name;
		}

		public bool IsElement { get { return SclCore.IsContainerClass(ClassId); } }
		public bool IsRef { get { return ClassId >= SclCore.FirstRef && ClassId <= SclCore.LastRef; } }
	}

	/// <summary>
	/// Node table, tree operations, references, ids, sorting and checksum.
	/// </summary>
	public static partial class SclCore
	{
		public const int NONE = 0, CONTAINER = 1, FILE = 2, REMARK = 3, VALUE = 4, REF = 6, XML = 7;
		public const int FirstContainer = 8, LastContainer = 111, FirstRef = 112, LastRef = 123, IedManufacturers = 126;

		// error codes (same numbers as the wrapper's SclErrorNet)
		public const int ErrOk = 0, ErrIO = 1, ErrXmlParser = 2, ErrIdRef = 3,
			ErrWrongClassMode = 10, ErrDataNotFound = 11;

		static readonly Dictionary<int, SclNode> s_Nodes = new Dictionary<int, SclNode>();
		static int s_NextHandle;

		/// <summary>Called with the handle of every node taken out of the table.</summary>
		public static Action<int> Released;

		public static SclNode Get(int handle)
		{
			SclNode n;
			lock (s_Nodes)
				return s_Nodes.TryGetValue(handle, out n) ? n : null;
		}

		static SclNode NewNode(int classId, int nameId, string name)
		{
			lock (s_Nodes)
			{
				SclNode n = new SclNode(++s_NextHandle, classId, nameId, name);
				s_Nodes.Add(n.Handle, n);
				return n;
			}
		}

		public static SclNode CreateFile()
		{
			return NewNode(FILE, NONE, string.Empty);
		}

		public static bool IsContainerClass(int cls)
		{
			return cls == CONTAINER || cls == XML || (cls >= FirstContainer && cls <= LastContainer);
		}

		static void Insert(SclNode parent, SclNode child, int pos)
		{
			child.Parent = parent;
			if (pos < 0 || pos > parent.Children.Count)
				parent.Children.Add(child);
			else
				parent.Children.Insert(pos, child);
		}

		/// <summary>
		/// Creates an element (or the xml declaration) in parent at pos (-1 = last). For a reference
		/// class the element's reference node of that class is returned, created if missing.
		/// </summary>
		public static SclNode CreateChild(SclNode parent, int cls, int pos)
		{
			if (parent == null || !(parent.ClassId == FILE || parent.IsElement))
				return null;
			if (cls >= FirstRef && cls <= LastRef)
			{
				if (parent.ClassId == FILE) return null;
				foreach (SclNode c in parent.Children)
					if (c.ClassId == cls) return c;
				SclNode r = NewNode(cls, cls, Names[cls]);
				Insert(parent, r, pos);
				return r;
			}
			if (cls == IedManufacturers && parent.ClassId == SCL)
			{
				// the core's in-memory cache of IED manufacturers below SCL; not part of the file
				SclNode m = NewNode(cls, NONE, "IedManufacturers");
				Insert(parent, m, pos);
				return m;
			}
			if (cls != XML && (cls < FirstContainer || cls > LastContainer))
				return null;
			SclNode n = NewNode(cls, cls, cls == XML ? "xml" : Names[cls]);
			Insert(parent, n, pos);
			return n;
		}

		/// <summary>Adds an attribute value; name is used when nameId is NONE.</summary>
		public static SclNode CreateValue(SclNode parent, int nameId, string name, int pos)
		{
			if (parent == null || !parent.IsElement)
				return null;
			if (nameId == NONE && name != null)
				nameId = AttrId(name);
			SclNode v = NewNode(VALUE, nameId, nameId == NONE ? name : XmlNames[nameId]);
			v.Value = string.Empty;
			Insert(parent, v, pos);
			return v;
		}

		public static SclNode CreateRemark(SclNode parent, string text, int pos)
		{
			SclNode r = NewNode(REMARK, NONE, string.Empty);
			r.Value = text;
			Insert(parent, r, pos);
			return r;
		}

		/// <summary>First child with this NameId; a reference NameId finds any reference child.</summary>
		public static SclNode ChildByNameId(SclNode n, int nameId)
		{
			bool anyRef = nameId >= FirstRef && nameId <= LastRef;
			foreach (SclNode c in n.Children)
				if (c.NameId == nameId || (anyRef && c.IsRef))
					return c;
			return null;
		}

		public static SclNode RefChild(SclNode n)
		{
			foreach (SclNode c in n.Children)
				if (c.IsRef) return c;
			return null;
		}

		static SclNode ValueNode(SclNode n, int nameId)
		{
			foreach (SclNode c in n.Children)
				if (c.ClassId == VALUE && c.NameId == nameId) return c;
			return null;
		}

		/// <summary>The value child that holds an SCL element's text (null without text).</summary>
		internal static SclNode TextNode(SclNode n)
		{
			return n.ClassId >= FirstContainer && n.ClassId <= LastContainer ? ValueNode(n, n.ClassId) : null;
		}

		internal static void SetText(SclNode n, string value)
		{
			SclNode t = TextNode(n);
			if (value == null)
			{
				if (t != null) { n.Children.Remove(t); Free(t); }
				return;
			}
			if (t == null)
			{
				t = NewNode(VALUE, n.ClassId, n.Name);
				Insert(n, t, -1);
			}
			t.Value = value;
		}

		/// <summary>Attribute value without reference bookkeeping (null when absent).</summary>
		public static string Attr(SclNode n, int nameId)
		{
			SclNode v = ValueNode(n, nameId);
			return v == null ? null : v.Value;
		}

		/// <summary>Sets (or with null removes) an attribute without reference bookkeeping.</summary>
		static void SetAttr(SclNode n, int nameId, string value)
		{
			if (nameId == NONE) return;
			SclNode v = ValueNode(n, nameId);
			if (value == null)
			{
				if (v != null) { n.Children.Remove(v); Free(v); }
				return;
			}
			if (v == null) v = CreateValue(n, nameId, null, -1);
			v.Value = value;
		}

		/// <summary>
		/// Value of an attribute (absent: its schema default, else string.Empty); an element NameId
		/// gives that child element's text, the node's own NameId its own text. Key attributes of a
		/// linked reference are taken from the target.
		/// </summary>
		public static string GetValue(SclNode n, int nameId)
		{
			if (nameId >= FirstContainer && nameId <= LastContainer)
			{
				SclNode e = nameId == n.NameId ? n : ChildByNameId(n, nameId);
				return e == null ? null : e.Value ?? string.Empty;
			}
			SclNode r = RefChild(n);
			if (r != null && r.Target != null && Array.IndexOf(KeysOf(r.ClassId), nameId) >= 0)
				WriteKeys(n, r);
			return Attr(n, nameId) ?? DefaultOf(n, nameId);
		}

		/// <summary>
		/// Sets an attribute (null removes it) or, for an element NameId, the child element's text.
		/// Changing a key attribute of a referencing element resolves its reference anew.
		/// </summary>
		public static void SetValue(SclNode n, int nameId, string value)
		{
			if (nameId >= FirstContainer && nameId <= LastContainer)
			{
				if (nameId == n.NameId) { n.Value = value; return; }
				SclNode e = ChildByNameId(n, nameId) ?? CreateChild(n, nameId, -1);
				if (e != null) e.Value = value;
				return;
			}
			int refCls = RefClassOf(n);
			bool key = refCls != NONE && Array.IndexOf(KeysOf(refCls), nameId) >= 0;
			SclNode r = key ? RefChild(n) : null;
			if (r != null && r.Target != null)
				WriteKeys(n, r);
			SetAttr(n, nameId, value);
			if (key)
				Resolve(n);
		}

		/// <summary>Removes child and its subtree; linked references of the removed elements drop to null.</summary>
		public static int Delete(SclNode parent, SclNode child)
		{
			if (parent == null || child == null || child.Parent != parent || !parent.Children.Remove(child))
				return ErrDataNotFound;
			Free(child);
			return ErrOk;
		}

		/// <summary>Takes a subtree out of the table (file dispose, delete).</summary>
		public static void Free(SclNode n)
		{
			foreach (SclNode c in n.Children.ToArray())
				Free(c);
			Link(n, null);
			foreach (SclNode r in n.Referrers.ToArray())
				r.Target = null;
			n.Referrers.Clear();
			n.Parent = null;
			lock (s_Nodes)
				s_Nodes.Remove(n.Handle);
			if (Released != null)
				Released(n.Handle);
		}

		static void Link(SclNode r, SclNode target)
		{
			if (r.Target != null)
				r.Target.Referrers.Remove(r);
			r.Target = target;
			if (target != null)
				target.Referrers.Add(r);
		}

		/// <summary>
		/// Deep copy of src's values, text and children into dst (also across files). A copy inside
		/// the same file links its references at once; in another file they resolve on Complete.
		/// </summary>
		public static int Copy(SclNode dst, SclNode src)
		{
			if (dst == null || src == null || !dst.IsElement)
				return ErrWrongClassMode;
			if (src.ClassId == VALUE)
			{
				SclNode v = ValueNode(dst, src.NameId);
				if (v == null || src.NameId == NONE) v = CreateValue(dst, src.NameId, src.Name, -1);
				v.Value = src.Value;
				return ErrOk;
			}
			if (!src.IsElement && src.ClassId != FILE)
				return ErrWrongClassMode;
			SyncRefs(src);
			CopyInto(dst, src);
			if (Top(dst) == Top(src))
				Complete(dst);
			return ErrOk;
		}

		static SclNode Top(SclNode n)
		{
			while (n.Parent != null) n = n.Parent;
			return n;
		}

		static void CopyInto(SclNode dst, SclNode src)
		{
			if (src.ClassId != FILE) dst.Value = src.Value;
			var seen = new HashSet<SclNode>();
			foreach (SclNode c in src.Children)
			{
				if (c.ClassId == VALUE)
				{
					SclNode v = c.NameId == NONE ? null : ValueNode(dst, c.NameId);
					if (v == null || seen.Contains(v)) v = CreateValue(dst, c.NameId, c.Name, -1);
					seen.Add(v);
					v.Value = c.Value;
				}
				else if (c.ClassId == REMARK)
					CreateRemark(dst, c.Value, -1);
				else if (c.IsElement)
				{
					SclNode e = NewNode(c.ClassId, c.NameId, c.Name);
					Insert(dst, e, -1);
					CopyInto(e, c);
				}
			}
		}

		public static IEnumerable<SclNode> Subtree(SclNode n)
		{
			yield return n;
			foreach (SclNode c in n.Children.ToArray())
				foreach (SclNode d in Subtree(c))
					yield return d;
		}

		/// <summary>Resolves every reference in the subtree from its key attributes.</summary>
		public static int Complete(SclNode n)
		{
			int rc = ErrOk;
			foreach (SclNode e in Subtree(n))
			{
				if (!e.IsElement || RefClassOf(e) == NONE) continue;
				SclNode r = RefChild(e);
				if (r != null && r.Target != null)
					WriteKeys(e, r);	// linked already: the link stays, its keys are brought up to date
				else if (Resolve(e) == null)
					rc = ErrIdRef;
			}
			return rc;
		}

		/// <summary>Writes the key attributes of all linked references in the subtree from their targets.</summary>
		public static void SyncRefs(SclNode n)
		{
			foreach (SclNode e in Subtree(n))
				if (e.IsRef && e.Target != null && e.Parent != null)
					WriteKeys(e.Parent, e);
		}

		/// <summary>The element a referencing element links to (null when unresolved).</summary>
		public static SclNode GetRef(SclNode owner)
		{
			SclNode r = RefChild(owner);
			return r == null ? null : r.Target;
		}

		/// <summary>Links owner to target and writes its key attributes; null unlinks.</summary>
		public static void SetRef(SclNode owner, SclNode target)
		{
			SclNode r = RefChild(owner);
			if (target == null)
			{
				if (r != null) Link(r, null);
				return;
			}
			int cls = RefClassOf(owner, target);
			if (r != null && r.ClassId != cls)
			{
				owner.Children.Remove(r);
				Free(r);
				r = null;
			}
			if (r == null) r = CreateChild(owner, cls, -1);
			SetRefNode(r, target);
		}

		/// <summary>Links a reference node and writes the owner's key attributes.</summary>
		public static void SetRefNode(SclNode r, SclNode target)
		{
			Link(r, target);
			if (target != null && r.Parent != null)
				WriteKeys(r.Parent, r);
		}
	}
}
