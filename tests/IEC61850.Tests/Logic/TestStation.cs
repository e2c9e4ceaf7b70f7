using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Garlalin.SclNET;
using Siemens.Garlalin.XmlParserNET;
using Xunit;

namespace IEC61850.Tests.Logic
{
	/// <summary>Test data copied into a fresh folder, and an SCD loaded as the station through SclFileManager.</summary>
	public static class TestStation
	{
		public static string DataDir
		{
			get
			{
				DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				while (!Directory.Exists(Path.Combine(d.FullName, "data")))
					d = d.Parent;
				return Path.Combine(d.FullName, "data");
			}
		}

		/// <summary>Copies data files (paths relative to data/) into a new folder; returns that folder.</summary>
		public static string CopyToTemp(params string[] files)
		{
			string dir = Path.Combine(Path.GetTempPath(), "iec" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			foreach (string file in files)
				File.Copy(Path.Combine(DataDir, file), Path.Combine(dir, Path.GetFileName(file)));
			return dir;
		}

		/// <summary>Loads a copy of the SCD as the station; the command stacks start empty.</summary>
		public static SclSCL Load(string scd)
		{
			string dir = CopyToTemp(scd);
			Assert.True(SclFileManager.Instance.LoadScd(Path.Combine(dir, Path.GetFileName(scd)), false), SclFileManager.Instance.ErrorMessage);
			CommandManager.Instance.ClearCurrentStacks();
			return SclFileManager.Instance.ScdRoot;
		}

		/// <summary>The SCL as XML, attributes in name order (undo may recreate them in another order).</summary>
		public static string SortedXml(SclContainer scl)
		{
			XmlNamespaceManager ns = new XmlNamespaceManager(new NameTable());
			ns.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			XElement e;
			using (XmlReader r = XmlReader.Create(new StringReader(scl.WriteToString(0, FileFormatNet.Utf8, false)), null, new XmlParserContext(null, ns, null, XmlSpace.None)))
				e = XElement.Load(r);
			foreach (XElement x in e.DescendantsAndSelf())
				x.ReplaceAttributes(x.Attributes().OrderBy(a => a.Name.ToString()).ToArray());
			return e.ToString();
		}
	}
}
