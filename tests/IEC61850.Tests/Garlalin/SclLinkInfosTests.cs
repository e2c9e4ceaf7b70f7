using System.Linq;
using Siemens.Garlalin.SclNET;
using Xunit;

namespace IEC61850.Tests.Garlalin
{
	public class SclLinkInfosTests
	{
		static string[] Keys(SclDALinkNet[] links)
		{
			// CreateAllocationDestination keys a target by DA name followed by FC
			return links.Select(l => SclLinkInfos.GetValue(l.TargetDA) + SclLinkInfos.GetValue(l.TargetFC)).ToArray();
		}

		[Fact]
		public void SeqSplitsIntoGroupsThatFitTheirTargetCdcs()
		{
			// the cdc text of a DO type gives the id; a CDC with DA groups has no links of its own
			SclValueIdNet seq = SclLinkInfos.GetValueId("SEQ");
			Assert.True(SclLinkInfos.HasDAGroups(seq));
			Assert.Empty(SclLinkInfos.GetDALinks(seq));
			SclValueIdNet[] groups = SclLinkInfos.GetDAGroups(seq);

			// group names are stored in allocations and looked up again by name
			Assert.Equal("MV_C1", SclLinkInfos.GetValue(groups[0]));
			Assert.Equal(groups[0], SclLinkInfos.GetValueId("MV_C1"));

			// source DAs are matched as suffixes of DO.DA names, so they are dotted paths
			SclDALinkNet[] c1 = SclLinkInfos.GetDALinks(groups[0]);
			Assert.Equal(new[] { "c1.cVal.mag.f", "c1.q", "c1.t" }, c1.Select(l => SclLinkInfos.GetValue(l.SourceDA)));
			Assert.Equal(new[] { "mag.fMX", "qMX", "tMX" }, Keys(c1));
			Assert.Equal(SclValueIdNet.MV, SclLinkInfos.GetTargetCDC(groups[0]));

			// seqT has one link into the ctlVal of an INC, whose q and t come from elsewhere
			SclValueIdNet seqT = groups.Last();
			Assert.Equal(SclValueIdNet.INC_SeqT, seqT);
			Assert.Equal(new[] { "ctlValCO" }, Keys(SclLinkInfos.GetDALinks(seqT)));
			SclValueIdNet inc = SclLinkInfos.GetTargetCDC(seqT);
			Assert.Equal(SclLinkInfos.GetValueId("INC"), inc);
			Assert.False(SclLinkInfos.HasDAGroups(inc));
			Assert.Equal(new[] { "ctlValCO", "qST", "tST" },
				SclLinkInfos.GetMaxTargetFCDA(inc).Select(f => SclLinkInfos.GetValue(f.DA) + SclLinkInfos.GetValue(f.FC)));
		}
	}
}
