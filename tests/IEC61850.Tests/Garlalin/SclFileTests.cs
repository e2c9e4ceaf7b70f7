/*
 * Uses the SCL library classes directly, without the file manager: reading a file, walking and
 * editing its containers, following references, sorting, writing, and reading back with a CRC
 * check. It also copies an IED into a new file, where references resolve only after Complete and a
 * duplicate type is packed away. Further tests cover a malformed file, whose text reaches the
 * static TextEventHandler, and SCL sections written to strings and read back. Data finds the test
 * files and Load reads one and returns its SCL root.
 */
using System;
using System.IO;
using Siemens.Garlalin.SclNET;
using Siemens.Garlalin.XmlParserNET;
using Xunit;

namespace IEC61850.Tests.Garlalin
{
	public class SclFileTests
	{
		internal static string Data(string name)
		{
			// Walks from the test binary folder up through its parents until data/Garlalin/name
			// exists there. It throws FileNotFoundException once it passes the root, where Parent
			// is null.
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "data", "Garlalin", name);
				if (File.Exists(p)) return p;
			}
			throw new FileNotFoundException(name);
		}

		internal static SclSCL Load(string name, out SclFile file)
		{
			file = new SclFile();
			// The read must succeed before the first SCL child is returned.
			Assert.Equal(SclErrorNet.Ok, file.Read(Data(name)));
			return file.get_ChildByInstanceIndex(SclClassIdNet.SCL, 0) as SclSCL;
		}

		[Fact]
		public void ReadNavigateEditWriteReadBack()
		{
			SclFile file;
			SclSCL scl = Load("Station.scd", out file);
			SclContainer ied = scl.get_ChildById(SclClassIdNet.IED, "E1") as SclContainer;
			SclContainer ap = ied.get_ChildByInstanceIndex(SclClassIdNet.AccessPoint, 0) as SclContainer;
			SclContainer ld = ((SclContainer)ap.get_ChildByNameId(SclNameIdNet.Server)).get_ChildById(SclClassIdNet.LDevice, "CTRL") as SclContainer;
			SclContainer ln0 = ld[SclClassIdNet.LDevice].get_ChildByInstanceIndex(SclClassIdNet.LNBase, 0) as SclContainer;
			Assert.Equal(SclClassIdNet.LN0, ln0.ClassId);
			Assert.Same(ied, ln0.get_Parent(SclClassIdNet.IED));
			// Looking up ln0 by its id path from the file root gives back the same container.
			Assert.Same(ln0, scl.Parent.GetChildByIdStructArray(ln0.IdStructArray));

			ied.set_Value(SclNameIdNet.desc, "edited");
			SclContainer ds = ln0.CreateSclContainer(SclClassIdNet.DataSet, 0);
			ds.set_Value(SclNameIdNet.name, "DS2");
			SclContainer ln = ld.get_ChildById(SclClassIdNet.LN, "CSWI1") as SclContainer;
			Assert.Equal(SclErrorNet.Ok, ld.DeleteChild(ln));
			// The deleted LN object stays in use but reports IsDeleted.
			Assert.True(ln.IsDeleted);

			// the GSEControl's data set reference resolves and is listed at the data set
			SclContainer gc = ln0.get_ChildById(SclClassIdNet.GSEControl, "GC1") as SclContainer;
			SclRef dsRef = gc.get_ChildByNameId(SclNameIdNet.DataSetRef) as SclRef;
			SclContainer ds1 = ln0.get_ChildById(SclClassIdNet.DataSet, "DS1") as SclContainer;
			Assert.Same(ds1, dsRef.RefSclContainer);
			Assert.Contains(dsRef, ds1.RefList);
			// the FCDA pointed at the deleted LN
			Assert.Null(((SclFCDA)ds1.get_ChildByInstanceIndex(SclClassIdNet.FCDA, 0)).RefLNBase);

			string path = Path.GetTempFileName();
			try
			{
				// Sorting happens before Write, so the order checked below is the order written to
				// disk.
				file.Sort(true);
				Assert.Equal(SclErrorNet.Ok, file.Write(path, true));
				// sorted: attribute values first, the new DataSet (created at 0) before DS1
				Assert.Equal(SclClassIdNet.VALUE, ln0.Children[0].ClassId);
				Assert.Equal(ds1.Index - 1, ds.Index);
				SclFile back = new SclFile();
				Assert.Equal(SclErrorNet.Ok, back.Read(path));
				// With -1 the CRC covers the whole file, so the edited file and the one read back
				// must match in full.
				Assert.Equal(file.GetCRC32(-1), back.GetCRC32(-1));
				SclIED ied2 = ((SclSCL)back.get_ChildByInstanceIndex(SclClassIdNet.SCL, 0)).IEDs[0];
				Assert.Equal("edited", ied2.desc);
				// The private text holds markup characters and is read back unchanged.
				Assert.Equal("a <b> & c", ied2.Privates[0].Content);
				back.Dispose();
				// Disposing the file marks its containers as deleted, including ied2.
				Assert.True(ied2.IsDeleted);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void CopyIedIntoOtherFileResolvesOnComplete()
		{
			SclFile icd;
			SclSCL src = Load("Station.scd", out icd);
			SclFile scd = new SclFile();
			SclSCL dst = scd.CreateSclContainer(SclClassIdNet.SCL) as SclSCL;
			dst.CreateDataTypeTemplates(-1).Copy(src.DataTypeTemplates);
			SclIED ied = dst.CreateIED(-1);
			Assert.Equal(SclErrorNet.Ok, ied.Copy(src.IEDs[0]));
			SclLNBase ln = ied.AccessPoints[0].Server.LDevices[0].LN0;
			// After Copy the LN's type reference is not resolved yet; Complete resolves it against
			// the destination file's templates.
			Assert.Null(ln.RefLNodeType);
			dst.Complete();
			Assert.Same(dst.DataTypeTemplates.LNodeTypes[0], ln.RefLNodeType);
			Assert.Equal("Mod", ln.RefLNodeType.DOs[0].name);
			Assert.Single(src.DataTypeTemplates.LNodeTypes[0].RefList);	// references stay within their file

			// a second copy of a type under a new id, as the ICD import makes them, is packed away
			SclLNodeType dup = dst.DataTypeTemplates.CreateSclContainer(SclClassIdNet.LNodeType) as SclLNodeType;
			dup.Copy(src.DataTypeTemplates.LNodeTypes[0]);
			dup.set_Value(SclNameIdNet.id, "LLN0_T_1");
			// Assigning the reference also rewrites the lnType attribute to the duplicate's id.
			ln.RefLNodeType = dup;
			Assert.Equal("LLN0_T_1", ln.get_Value(SclNameIdNet.lnType));
			scd.PackDataTypeTemplates();
			Assert.True(dup.IsDeleted);
			// Packing deletes the duplicate type and points the LN back at "LLN0_T".
			Assert.Equal("LLN0_T", ln.get_Value(SclNameIdNet.lnType));
		}

		[Fact]
		public void MalformedFileReportsThroughTextEventHandler()
		{
			string text = string.Empty;
			// The handler is static, so finally resets it to null and other tests are not
			// affected.
			Scl.TextEventHandler = t => text += t;
			try
			{
				SclFile file = new SclFile();
				Assert.Equal(SclErrorNet.XmlParser, file.Read(Data("Malformed.scd")));
				Assert.NotEqual(string.Empty, text);
				// After the parser error the file has no SCL root.
				Assert.Null(file.get_ChildByInstanceIndex(SclClassIdNet.SCL, 0));
			}
			finally
			{
				Scl.TextEventHandler = null;
			}
		}

		[Fact]
		public void SectionStoredAsTextReadsBackAsScl()
		{
			SclFile file;
			SclSCL scl = Load("Station.scd", out file);
			string xml = scl.Substations[0].WriteToString(0, FileFormatNet.Utf8, true);
			SclFile tmp = new SclFile();
			Assert.Equal(SclErrorNet.Ok, tmp.ReadFromString(xml, FileFormatNet.Utf8));
			// The substation is written with true and read into a new file, whose first child is
			// an SCL root that holds it.
			SclSCL tmpScl = tmp.Children[0] as SclSCL;
			Assert.Equal("B1", tmpScl.Substations[0].VoltageLevels[0].Bays[0].name);

			string line = scl.Communication.WriteToString(0, FileFormatNet.Utf8, false);
			Assert.DoesNotContain("\n", line);
			SclSCL holder = new SclFile().CreateSclContainer(SclClassIdNet.SCL) as SclSCL;
			// A section written with false is one line, and it is read into an existing SCL
			// container; the P content shows it was parsed.
			holder.ReadFromString(line, FileFormatNet.Utf8);
			Assert.Equal("10.0.0.1", holder.Communication.SubNetworks[0].ConnectedAPs[0].Address.Ps[0].Content);
		}
	}
}
