// Stands in for the native Garlalin SCL core (C++): reading and writing SCL XML, checksum and
// packing of the data type templates.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Siemens.Garlalin.Scl
{
	public static partial class SclCore
	{
		public const string SclNamespace = "http://www.iec.ch/61850/2003/SCL";
		public const int Ansi = 1, Utf8 = 2, Utf16 = 3;
		const int XsiSchemaLocation = 229;

		#region read
		static XmlReaderSettings ReaderSettings()
		{
			XmlReaderSettings s = new XmlReaderSettings();
			s.DtdProcessing = DtdProcessing.Ignore;
			s.XmlResolver = null;
			s.IgnoreProcessingInstructions = true;
			s.ConformanceLevel = ConformanceLevel.Auto;
			return s;
		}

		/// <summary>Reads an SCL file into the (empty) file node and resolves its references.</summary>
		public static int ReadFile(SclNode file, string path, out string message)
		{
			try
			{
				using (XmlReader r = XmlReader.Create(path, ReaderSettings()))
				{
					int rc = Parse(file, r, out message);
					if (rc != ErrOk) return rc;
				}
			}
			catch (IOException e) { message = e.Message; return ErrIO; }
			catch (UnauthorizedAccessException e) { message = e.Message; return ErrIO; }
			file.Name = path;
			foreach (SclNode c in ChildrenOf(file, XML))
				file.FileFormat = FormatOf(Attr(c, AttrId("encoding")));
			Complete(file);
			return ErrOk;
		}

		/// <summary>
		/// Parses XML text into n: into a file as its content; into an element whose tag equals the
		/// text's root the root's attributes and children are merged; otherwise the parsed elements
		/// are appended. References stay unresolved until Complete.
		/// </summary>
		public static int ReadString(SclNode n, string xml, out string message)
		{
			SclNode tmp = NewNode(CONTAINER, NONE, string.Empty);
			try
			{
				int rc;
				using (XmlReader r = XmlReader.Create(new StringReader(xml ?? string.Empty), ReaderSettings()))
					rc = Parse(tmp, r, out message);
				if (rc != ErrOk) return rc;
				foreach (SclNode c in tmp.Children.ToArray())
				{
					tmp.Children.Remove(c);
					if (n.ClassId != FILE && c.ClassId == XML) { Free(c); continue; }
					if (n.ClassId != FILE && c.IsElement && c.Name == n.Name)
					{
						foreach (SclNode g in c.Children.ToArray())
						{
							c.Children.Remove(g);
							if (g.ClassId == VALUE && g.NameId != NONE && ValueNode(n, g.NameId) != null)
							{
								SetAttr(n, g.NameId, g.Value);
								Free(g);
							}
							else Insert(n, g, -1);
						}
						Free(c);
					}
					else Insert(n, c, -1);
				}
				return ErrOk;
			}
			finally
			{
				Free(tmp);
			}
		}

		static int Parse(SclNode into, XmlReader r, out string message)
		{
			message = null;
			var open = new Stack<SclNode>();
			SclNode cur = into;
			var added = new List<SclNode>();
			try
			{
				while (r.Read())
				{
					switch (r.NodeType)
					{
						case XmlNodeType.XmlDeclaration:
							SclNode decl = NewNode(XML, XML, "xml");
							added.Add(decl);
							Insert(into, decl, -1);
							ReadAttributes(r, decl);
							break;
						case XmlNodeType.Element:
							int cls = r.Prefix.Length == 0 && (r.NamespaceURI.Length == 0 || r.NamespaceURI == SclNamespace) ? ElementId(r.LocalName) : CONTAINER;
							SclNode e = NewNode(cls, cls == CONTAINER ? NONE : cls, r.Name);
							if (cur == into) added.Add(e);
							Insert(cur, e, -1);
							ReadAttributes(r, e);
							if (!r.IsEmptyElement)
							{
								open.Push(cur);
								cur = e;
							}
							break;
						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
						case XmlNodeType.Whitespace:
						case XmlNodeType.SignificantWhitespace:
							if (cur != into) cur.Value += r.Value;
							break;
						case XmlNodeType.Comment:
							SclNode rem = CreateRemark(cur, r.Value, -1);
							if (cur == into) added.Add(rem);
							break;
						case XmlNodeType.EndElement:
							if (cur.Value != null && cur.Value.Trim().Length == 0 && cur.Children.Exists(c => c.IsElement))
								cur.Value = null;
							cur = open.Pop();
							break;
					}
				}
				return ErrOk;
			}
			catch (XmlException e)
			{
				message = e.Message;
				foreach (SclNode n in added)
				{
					into.Children.Remove(n);
					Free(n);
				}
				return ErrXmlParser;
			}
		}

		static void ReadAttributes(XmlReader r, SclNode n)
		{
			for (bool more = r.MoveToFirstAttribute(); more; more = r.MoveToNextAttribute())
			{
				int nameId = AttrId(r.Name);
				SclNode v = NewNode(VALUE, nameId, r.Name);
				v.Value = r.Value;
				Insert(n, v, -1);
			}
			r.MoveToElement();
		}

		static int FormatOf(string encoding)
		{
			string e = N(encoding).ToUpperInvariant();
			if (e.StartsWith("UTF-16") || e == "UNICODE") return Utf16;
			if (e.StartsWith("ISO-8859") || e.StartsWith("WINDOWS-") || e == "US-ASCII" || e.StartsWith("LATIN")) return Ansi;
			return Utf8;
		}
		#endregion

		#region write
		/// <summary>Writes the file (xml declaration first, default namespace, no other prefixes added).</summary>
		public static int WriteFile(SclNode file, string path, bool formatted, out string message)
		{
			message = null;
			Encoding enc = file.FileFormat == Utf16 ? new UnicodeEncoding(false, true)
				: file.FileFormat == Ansi ? Encoding.GetEncoding(28591) : new UTF8Encoding(false);
			string encName = file.FileFormat == Utf16 ? "UTF-16" : file.FileFormat == Ansi ? "ISO-8859-1" : "UTF-8";
			try
			{
				using (StreamWriter w = new StreamWriter(path, false, enc))
					w.Write(Serialize(file, formatted, -1, encName));
				return ErrOk;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
			{
				message = e.Message;
				return ErrIO;
			}
		}

		/// <summary>
		/// XML text of n: with sclDocument the subtree is wrapped in an SCL root and indented,
		/// otherwise it is written as it stands on one line.
		/// </summary>
		public static string WriteString(SclNode n, bool sclDocument)
		{
			if (!sclDocument) return Serialize(n, false, -1, null);
			if (n.ClassId == FILE || n.ClassId == SCL) return Serialize(n, true, -1, null);
			StringBuilder sb = new StringBuilder();
			sb.Append("<SCL xmlns=\"").Append(SclNamespace).Append("\">");
			SyncRefs(n);
			WriteNode(sb, n, true, 1, -1);
			sb.Append("\r\n</SCL>");
			return sb.ToString();
		}

		/// <summary>Serialisation of a node; a file gets its xml declaration (encoding name replaced when given).</summary>
		static string Serialize(SclNode n, bool formatted, int depth, string encName)
		{
			SyncRefs(n);
			StringBuilder sb = new StringBuilder();
			if (n.ClassId != FILE)
			{
				WriteNode(sb, n, formatted, 0, depth);
				return sb.ToString();
			}
			foreach (SclNode c in n.Children)
			{
				if (c.ClassId == XML)
				{
					if (sb.Length > 0) continue;
					if (encName == null) continue;
					sb.Append("<?xml");
					foreach (SclNode v in c.Children)
					{
						if (v.ClassId != VALUE) continue;
						string value = v.Name == "encoding" && FormatOf(v.Value) != FormatOf(encName) ? encName : v.Value;
						sb.Append(' ').Append(v.Name).Append("=\"").Append(Escape(value, true)).Append('"');
					}
					sb.Append("?>");
					continue;
				}
				WriteNode(sb, c, formatted, 0, depth);
			}
			if (formatted) sb.Append("\r\n");
			return sb.ToString();
		}

		static void Indent(StringBuilder sb, bool formatted, int level)
		{
			if (formatted && sb.Length > 0)
			{
				sb.Append("\r\n");
				sb.Append('\t', level);
			}
		}

		static void WriteNode(StringBuilder sb, SclNode n, bool formatted, int level, int depth)
		{
			if (n.ClassId == REMARK)
			{
				Indent(sb, formatted, level);
				sb.Append("<!--").Append(n.Value).Append("-->");
				return;
			}
			if (n.ClassId == VALUE)
			{
				sb.Append(n.Name).Append("=\"").Append(Escape(n.Value, true)).Append('"');
				return;
			}
			if (!n.IsElement || n.ClassId == XML) return;
			Indent(sb, formatted, level);
			sb.Append('<').Append(n.Name);
			// several xsi:schemaLocation values form one space separated attribute; of other
			// names given twice the first is written
			var done = new HashSet<string>();
			foreach (SclNode v in n.Children)
			{
				if (v.ClassId != VALUE || v.Value == null || v == TextNode(n) || !done.Add(v.Name)) continue;
				string value = v.Value;
				foreach (SclNode o in n.Children)
					if (o != v && o.ClassId == VALUE && o.NameId == XsiSchemaLocation && o.Name == v.Name && o.Value != null)
						value += " " + o.Value;
				// an xsi attribute where no written element above declares the prefix declares it here
				if (v.Name.StartsWith("xsi:") && !DeclaresXsi(n, level))
					sb.Append(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"");
				sb.Append(' ').Append(v.Name).Append("=\"").Append(Escape(value, true)).Append('"');
			}
			List<SclNode> content = depth == 0 ? new List<SclNode>() : n.Children.FindAll(c => c.ClassId == REMARK || (c.IsElement && c.ClassId != XML));
			if (content.Count == 0 && string.IsNullOrEmpty(n.Value))
			{
				sb.Append("/>");
				return;
			}
			sb.Append('>');
			if (n.Value != null) sb.Append(Escape(n.Value, false));
			foreach (SclNode c in content)
				WriteNode(sb, c, formatted, level + 1, depth - 1);
			if (content.Count > 0) Indent(sb, formatted, level);
			sb.Append("</").Append(n.Name).Append('>');
		}

		static bool DeclaresXsi(SclNode n, int levels)
		{
			for (; n != null && levels >= 0; n = n.Parent, levels--)
				if (n.Children.Exists(v => v.ClassId == VALUE && v.Name == "xmlns:xsi"))
					return true;
			return false;
		}

		static string Escape(string s, bool attribute)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char ch in N(s))
			{
				switch (ch)
				{
					case '&': sb.Append("&amp;"); break;
					case '<': sb.Append("&lt;"); break;
					case '>': sb.Append("&gt;"); break;
					case '"': sb.Append(attribute ? "&quot;" : "\""); break;
					case '\r': sb.Append("&#13;"); break;
					case '\n': sb.Append(attribute ? "&#10;" : "\n"); break;
					case '\t': sb.Append(attribute ? "&#9;" : "\t"); break;
					default: sb.Append(ch); break;
				}
			}
			return sb.ToString();
		}
		#endregion

		#region checksum, packing
		static uint[] s_CrcTable;

		/// <summary>CRC32 of the one-line serialisation of n down to depth levels (-1 = all).</summary>
		public static int Crc32(SclNode n, int depth)
		{
			if (s_CrcTable == null)
			{
				uint[] t = new uint[256];
				for (uint i = 0; i < 256; i++)
				{
					uint c = i;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
					t[i] = c;
				}
				s_CrcTable = t;
			}
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(Serialize(n, false, depth, "UTF-8")))
				crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return unchecked((int)~crc);
		}

		/// <summary>
		/// Merges content-equal data types (all but their id) into the first of them: references
		/// to the others are moved to it and the others removed.
		/// </summary>
		public static void PackDataTypeTemplates(SclNode file)
		{
			SclNode dtt = null;
			foreach (SclNode c in ChildrenOf(RootScl(file), DataTypeTemplates)) dtt = c;
			if (dtt == null) return;
			SyncRefs(file);
			foreach (int cls in new[] { EnumType, DAType, DOType, LNodeType })
			{
				var first = new Dictionary<string, SclNode>();
				foreach (SclNode t in new List<SclNode>(ChildrenOf(dtt, cls)))
				{
					SclNode idNode = ValueNode(t, id);
					string idValue = idNode == null ? null : idNode.Value;
					if (idNode != null) idNode.Value = null;
					string content = Serialize(t, false, -1, null);
					if (idNode != null) idNode.Value = idValue;
					SclNode keep;
					if (!first.TryGetValue(content, out keep))
					{
						first.Add(content, t);
						continue;
					}
					foreach (SclNode r in t.Referrers.ToArray())
						SetRefNode(r, keep);
					Delete(dtt, t);
				}
			}
		}
		#endregion
	}
}
