using System.IO;
using Siemens.Garlalin.SclNET;
using Xunit;

namespace IEC61850.Tests.Garlalin
{
	public class SclTypedMemberTests
	{
		[Fact]
		public void ReferencesFollowAndSetKeyAttributes()
		{
			SclFile file;
			SclSCL scl = SclFileTests.Load("Station.scd", out file);
			SclConnectedAP cap = scl.Communication.SubNetworks[0].ConnectedAPs[0];
			SclIED ied = scl.IEDs[0];
			Assert.Same(ied.AccessPoints[0], cap.RefAccessPoint);
			SclFCDA fcda = ied.AccessPoints[0].Server.get_LDevice("CTRL").LN0.DataSets[0].FCDAs[0];
			Assert.Equal("CSWI_T", fcda.RefLNBase.RefLNodeType.Id);
			Assert.Equal("DS1", cap.GSEs[0].RefGSEControl.RefDataSet.name);

			// a second access point; the ConnectedAP is pointed at it and the IED renamed
			SclAccessPoint ap2 = ied.CreateSclContainer(SclClassIdNet.AccessPoint) as SclAccessPoint;
			ap2.name = "S2";
			cap.RefAccessPoint = ap2;
			ied.name = "E2";
			Assert.Equal("S2", cap.apName);
			Assert.Equal("E2", cap.iedName);

			string path = Path.GetTempFileName();
			try
			{
				file.Write(path, true);
				SclFile back = new SclFile();
				back.Read(path);
				SclSCL scl2 = back.get_ChildByInstanceIndex(SclClassIdNet.SCL, 0) as SclSCL;
				Assert.Same(scl2.IEDs[0].AccessPoints[1], scl2.Communication.SubNetworks[0].ConnectedAPs[0].RefAccessPoint);
				Assert.NotNull(scl2.Substations[0].VoltageLevels[0].Bays[0].get_ChildById(SclClassIdNet.LNode, "E2CTRLCSWI1"));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
