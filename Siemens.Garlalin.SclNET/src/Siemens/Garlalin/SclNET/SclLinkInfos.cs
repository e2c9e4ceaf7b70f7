using System;
using System.Collections;
using System.IO;
using System.Xml;
using V = Siemens.Garlalin.SclNET.SclValueIdNet;

namespace Siemens.Garlalin.SclNET
{
	/// <summary>
	/// Links between the common data classes of IEC 61850-7-3: which data attributes of a source
	/// data object go to which FC/DA of a target data object, the DA groups a composite CDC is split
	/// into, the target CDC and the FC/DA list a target data object must offer.
	/// A DA group is named after its target CDC and its part of the source, e.g. SPC_PhsA (phsA of
	/// an ACT or ACD into an SPC) or MV_AngPhsA (the angle of phsA of a WYE into an MV).
	/// </summary>
	public partial class SclLinkInfos
	{
		#region Tables

		/// <summary>
		/// One row per source CDC or DA group: source, target CDC, then triples of source DA, target
		/// FC and target DA. Source DAs are paths below the source data object, target DAs paths below
		/// the target data object (ValueId names, '_' standing for '.'). A controllable target takes
		/// the value in ctlVal (FC CO) and quality and time in q and t (FC ST); an MV takes all three
		/// under MX.
		/// </summary>
		private static readonly V[][] s_LinkRows = new V[][]
		{
			// single point, double point and integer values into SPC, DPC and INC, measured values
			// into MV (7-3: SPS, DPS, INS, SPC, DPC, INC, BSC valWTr.posVal, BCR actVal, MV)
			new V[] { V.SPS, V.SPC,	V.stVal, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.DPS, V.DPC,	V.stVal, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.INS, V.INC,	V.stVal, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC, V.SPC,	V.stVal, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.DPC, V.DPC,	V.stVal, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.INC, V.INC,	V.stVal, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.BSC, V.INC,	V.valWTr_posVal, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.BCR, V.INC,	V.actVal, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.MV, V.MV,	V.mag_f, V.MX, V.mag_f, V.q, V.MX, V.q, V.t, V.MX, V.t },

			// DA groups of ACT and ACD (7-3: general, dirGeneral, phsA, dirPhsA, ..., neut, dirNeut, q, t)
			new V[] { V.SPC_General, V.SPC,	V.general, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_DirGeneral, V.SPC,	V.dirGeneral, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_PhsA, V.SPC,	V.phsA, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_DirPhsA, V.SPC,	V.dirPhsA, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_PhsB, V.SPC,	V.phsB, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_DirPhsB, V.SPC,	V.dirPhsB, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_PhsC, V.SPC,	V.phsC, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_DirPhsC, V.SPC,	V.dirPhsC, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_Neut, V.SPC,	V.neut, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },
			new V[] { V.SPC_DirNeut, V.SPC,	V.dirNeut, V.CO, V.ctlVal, V.q, V.ST, V.q, V.t, V.ST, V.t },

			// DA groups of WYE, DEL and SEQ (7-3: CMV parts phsA..res, phsAB..phsCA, c1..c3 with cVal, q, t;
			// SEQ also seqT, which has no q and t of its own)
			new V[] { V.MV_PhsA, V.MV,	V.phsA_cVal_mag_f, V.MX, V.mag_f, V.phsA_q, V.MX, V.q, V.phsA_t, V.MX, V.t },
			new V[] { V.MV_PhsB, V.MV,	V.phsB_cVal_mag_f, V.MX, V.mag_f, V.phsB_q, V.MX, V.q, V.phsB_t, V.MX, V.t },
			new V[] { V.MV_PhsC, V.MV,	V.phsC_cVal_mag_f, V.MX, V.mag_f, V.phsC_q, V.MX, V.q, V.phsC_t, V.MX, V.t },
			new V[] { V.MV_Neut, V.MV,	V.neut_cVal_mag_f, V.MX, V.mag_f, V.neut_q, V.MX, V.q, V.neut_t, V.MX, V.t },
			new V[] { V.MV_Net, V.MV,	V.net_cVal_mag_f, V.MX, V.mag_f, V.net_q, V.MX, V.q, V.net_t, V.MX, V.t },
			new V[] { V.MV_Res, V.MV,	V.res_cVal_mag_f, V.MX, V.mag_f, V.res_q, V.MX, V.q, V.res_t, V.MX, V.t },
			new V[] { V.MV_PhsAB, V.MV,	V.phsAB_cVal_mag_f, V.MX, V.mag_f, V.phsAB_q, V.MX, V.q, V.phsAB_t, V.MX, V.t },
			new V[] { V.MV_PhsBC, V.MV,	V.phsBC_cVal_mag_f, V.MX, V.mag_f, V.phsBC_q, V.MX, V.q, V.phsBC_t, V.MX, V.t },
			new V[] { V.MV_PhsCA, V.MV,	V.phsCA_cVal_mag_f, V.MX, V.mag_f, V.phsCA_q, V.MX, V.q, V.phsCA_t, V.MX, V.t },
			new V[] { V.MV_C1, V.MV,	V.c1_cVal_mag_f, V.MX, V.mag_f, V.c1_q, V.MX, V.q, V.c1_t, V.MX, V.t },
			new V[] { V.MV_C2, V.MV,	V.c2_cVal_mag_f, V.MX, V.mag_f, V.c2_q, V.MX, V.q, V.c2_t, V.MX, V.t },
			new V[] { V.MV_C3, V.MV,	V.c3_cVal_mag_f, V.MX, V.mag_f, V.c3_q, V.MX, V.q, V.c3_t, V.MX, V.t },
			new V[] { V.MV_AngPhsA, V.MV,	V.phsA_cVal_ang_f, V.MX, V.mag_f, V.phsA_q, V.MX, V.q, V.phsA_t, V.MX, V.t },
			new V[] { V.MV_AngPhsB, V.MV,	V.phsB_cVal_ang_f, V.MX, V.mag_f, V.phsB_q, V.MX, V.q, V.phsB_t, V.MX, V.t },
			new V[] { V.MV_AngPhsC, V.MV,	V.phsC_cVal_ang_f, V.MX, V.mag_f, V.phsC_q, V.MX, V.q, V.phsC_t, V.MX, V.t },
			new V[] { V.MV_AngNeut, V.MV,	V.neut_cVal_ang_f, V.MX, V.mag_f, V.neut_q, V.MX, V.q, V.neut_t, V.MX, V.t },
			new V[] { V.MV_AngNet, V.MV,	V.net_cVal_ang_f, V.MX, V.mag_f, V.net_q, V.MX, V.q, V.net_t, V.MX, V.t },
			new V[] { V.MV_AngRes, V.MV,	V.res_cVal_ang_f, V.MX, V.mag_f, V.res_q, V.MX, V.q, V.res_t, V.MX, V.t },
			new V[] { V.MV_AngPhsAB, V.MV,	V.phsAB_cVal_ang_f, V.MX, V.mag_f, V.phsAB_q, V.MX, V.q, V.phsAB_t, V.MX, V.t },
			new V[] { V.MV_AngPhsBC, V.MV,	V.phsBC_cVal_ang_f, V.MX, V.mag_f, V.phsBC_q, V.MX, V.q, V.phsBC_t, V.MX, V.t },
			new V[] { V.MV_AngPhsCA, V.MV,	V.phsCA_cVal_ang_f, V.MX, V.mag_f, V.phsCA_q, V.MX, V.q, V.phsCA_t, V.MX, V.t },
			new V[] { V.MV_AngC1, V.MV,	V.c1_cVal_ang_f, V.MX, V.mag_f, V.c1_q, V.MX, V.q, V.c1_t, V.MX, V.t },
			new V[] { V.MV_AngC2, V.MV,	V.c2_cVal_ang_f, V.MX, V.mag_f, V.c2_q, V.MX, V.q, V.c2_t, V.MX, V.t },
			new V[] { V.MV_AngC3, V.MV,	V.c3_cVal_ang_f, V.MX, V.mag_f, V.c3_q, V.MX, V.q, V.c3_t, V.MX, V.t },
			new V[] { V.INC_SeqT, V.INC,	V.seqT, V.CO, V.ctlVal },

			// DA groups of CMV (7-3: cVal, q, t)
			new V[] { V.MV_Mag, V.MV,	V.cVal_mag_f, V.MX, V.mag_f, V.q, V.MX, V.q, V.t, V.MX, V.t },
			new V[] { V.MV_Ang, V.MV,	V.cVal_ang_f, V.MX, V.mag_f, V.q, V.MX, V.q, V.t, V.MX, V.t },
		};

		/// <summary>
		/// One row per composite CDC: the CDC, then its DA groups in the order of the CDC's data
		/// attributes in IEC 61850-7-3.
		/// </summary>
		private static readonly V[][] s_GroupRows = new V[][]
		{
			new V[] { V.ACT, V.SPC_General, V.SPC_PhsA, V.SPC_PhsB, V.SPC_PhsC, V.SPC_Neut },
			new V[] { V.ACD, V.SPC_General, V.SPC_DirGeneral, V.SPC_PhsA, V.SPC_DirPhsA, V.SPC_PhsB, V.SPC_DirPhsB,
						V.SPC_PhsC, V.SPC_DirPhsC, V.SPC_Neut, V.SPC_DirNeut },
			new V[] { V.WYE, V.MV_PhsA, V.MV_PhsB, V.MV_PhsC, V.MV_Neut, V.MV_Net, V.MV_Res,
						V.MV_AngPhsA, V.MV_AngPhsB, V.MV_AngPhsC, V.MV_AngNeut, V.MV_AngNet, V.MV_AngRes },
			new V[] { V.DEL, V.MV_PhsAB, V.MV_PhsBC, V.MV_PhsCA, V.MV_AngPhsAB, V.MV_AngPhsBC, V.MV_AngPhsCA },
			new V[] { V.SEQ, V.MV_C1, V.MV_C2, V.MV_C3, V.MV_AngC1, V.MV_AngC2, V.MV_AngC3, V.INC_SeqT },
			new V[] { V.CMV, V.MV_Mag, V.MV_Ang },
		};

		private static readonly Hashtable s_Links = new Hashtable();		// source -> SclDALinkNet[]
		private static readonly Hashtable s_TargetCDCs = new Hashtable();	// source -> target CDC
		private static readonly Hashtable s_MaxTargetFCDAs = new Hashtable();	// target CDC -> SclFCDANet[]
		private static readonly Hashtable s_Groups = new Hashtable();		// CDC -> SclValueIdNet[]
		private static readonly Hashtable s_Texts = new Hashtable();		// value -> text
		private static readonly Hashtable s_Ids = new Hashtable();		// text -> value

		static SclLinkInfos()
		{
			Hashtable daPaths = new Hashtable();
			Hashtable maxFCDAs = new Hashtable();
			foreach (V[] row in s_LinkRows)
			{
				SclDALinkNet[] links = new SclDALinkNet[(row.Length - 2) / 3];
				if (!maxFCDAs.Contains(row[1]))
					maxFCDAs.Add(row[1], new ArrayList());
				ArrayList maxFCDA = (ArrayList)maxFCDAs[row[1]];
				for (int i = 0; i < links.Length; i++)
				{
					links[i] = new SclDALinkNet();
					links[i].SourceDA = row[2 + 3 * i];
					links[i].TargetFC = row[3 + 3 * i];
					links[i].TargetDA = row[4 + 3 * i];
					daPaths[links[i].SourceDA] = true;
					daPaths[links[i].TargetDA] = true;
					// the target FC/DA list holds each FC/DA once, in the order of first use
					bool known = false;
					foreach (SclFCDANet fcda in maxFCDA)
						known |= fcda.FC == links[i].TargetFC && fcda.DA == links[i].TargetDA;
					if (!known)
					{
						SclFCDANet fcda = new SclFCDANet();
						fcda.FC = links[i].TargetFC;
						fcda.DA = links[i].TargetDA;
						maxFCDA.Add(fcda);
					}
				}
				s_Links.Add(row[0], links);
				s_TargetCDCs.Add(row[0], row[1]);
			}
			foreach (DictionaryEntry entry in maxFCDAs)
				s_MaxTargetFCDAs.Add(entry.Key, ((ArrayList)entry.Value).ToArray(typeof(SclFCDANet)));

			foreach (V[] row in s_GroupRows)
			{
				V[] groups = new V[row.Length - 1];
				Array.Copy(row, 1, groups, 0, groups.Length);
				s_Groups.Add(row[0], groups);
			}

			// CDCs, FCs and DA groups are named as they are, DA paths with '.' between their parts
			foreach (V value in Enum.GetValues(typeof(V)))
			{
				string text = value == V.NONE ? string.Empty : value.ToString();
				if (daPaths.Contains(value))
					text = text.Replace('_', '.');
				s_Texts[value] = text;
				s_Ids[text] = value;
			}
		}

		#endregion

		/// <summary>
		/// ValueId of a CDC, DA group, FC or DA path text; NONE for an unknown or empty text.
		/// </summary>
		public static SclValueIdNet GetValueId(string value)
		{
			if (value == null || !s_Ids.Contains(value))
				return V.NONE;
			return (V)s_Ids[value];
		}

		/// <summary>
		/// Text of a ValueId: the CDC, DA group or FC name, or the DA path (e.g. "mag.f"); empty for NONE.
		/// </summary>
		public static string GetValue(SclValueIdNet valueId)
		{
			string text = s_Texts[valueId] as string;
			return text == null ? string.Empty : text;
		}

		/// <summary>
		/// Links of a CDC without DA groups or of a DA group; empty for anything else.
		/// </summary>
		public static SclDALinkNet[] GetDALinks(SclValueIdNet cdcOrGroup)
		{
			SclDALinkNet[] links = s_Links[cdcOrGroup] as SclDALinkNet[];
			return links == null ? new SclDALinkNet[0] : links;
		}

		/// <summary>
		/// DA groups of a composite CDC; empty for a CDC without groups.
		/// </summary>
		public static SclValueIdNet[] GetDAGroups(SclValueIdNet cdc)
		{
			V[] groups = s_Groups[cdc] as V[];
			return groups == null ? new V[0] : groups;
		}

		public static bool HasDAGroups(SclValueIdNet cdc)
		{
			return s_Groups.Contains(cdc);
		}

		/// <summary>
		/// CDC of the data object a CDC or DA group is linked to; NONE where there is none.
		/// </summary>
		public static SclValueIdNet GetTargetCDC(SclValueIdNet cdcOrGroup)
		{
			if (!s_TargetCDCs.Contains(cdcOrGroup))
				return V.NONE;
			return (V)s_TargetCDCs[cdcOrGroup];
		}

		/// <summary>
		/// All FC/DA a data object of the given target CDC receives through any link; empty for a CDC
		/// that is no target.
		/// </summary>
		public static SclFCDANet[] GetMaxTargetFCDA(SclValueIdNet targetCdc)
		{
			SclFCDANet[] fcdas = s_MaxTargetFCDAs[targetCdc] as SclFCDANet[];
			return fcdas == null ? new SclFCDANet[0] : fcdas;
		}
	}

	/// <summary>
	/// Texts of the DA groups in one language, read from a file of the form
	/// &lt;SipTexts&gt;&lt;DAGroup name="SPC_PhsA"&gt;Phase A&lt;/DAGroup&gt;...&lt;/SipTexts&gt;
	/// </summary>
	public partial class SclSipText
	{
		private Hashtable m_DAGroupTexts = new Hashtable();

		/// <summary>
		/// Reads the texts; false if the file is missing or no XML.
		/// </summary>
		public bool LoadXMLFile(string path)
		{
			m_DAGroupTexts.Clear();
			if (path == null || !File.Exists(path))
				return false;

			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(path);
			}
			catch (XmlException)
			{
				return false;
			}
			foreach (XmlElement group in doc.DocumentElement.GetElementsByTagName("DAGroup"))
				m_DAGroupTexts[group.GetAttribute("name")] = group.InnerText;
			return true;
		}

		/// <summary>
		/// Text of a DA group; empty if the file has none for it.
		/// </summary>
		public string GetDAGroupSipText(SclValueIdNet group)
		{
			string text = m_DAGroupTexts[SclLinkInfos.GetValue(group)] as string;
			return text == null ? string.Empty : text;
		}
	}
}
