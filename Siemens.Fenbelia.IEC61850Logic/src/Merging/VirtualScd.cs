using System;
using System.Collections;
using System.Collections.Specialized;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
	/// <summary>
	/// Virtuelle Kopie der SCD-Datei für das Update von IEDs: Create kopiert die SCD, bevor die geänderten IEDs
	/// entfernt und neu importiert werden. Beim Zurückmergen werden die Elemente der Kopie ("virt") den
	/// Elementen der aktuellen SCD ("orig") zugeordnet bzw. dort neu angelegt.
	/// </summary>
	internal sealed class VirtualScd
	{
		#region constructor
		private VirtualScd() { }
		/// <summary>
		/// Die einzige Instanz
		/// </summary>
		static public readonly VirtualScd Instance = new VirtualScd();
		#endregion

		#region public things
		/// <summary>
		/// SCL-Wurzel der virtuellen Kopie oder null, solange keine angelegt wurde
		/// </summary>
		public SclSCL ScdSCL
		{
			get { return m_scdScl; }
		}

		/// <summary>
		/// Legt die virtuelle Kopie der aktuellen SCD-Datei an (eine frühere Kopie wird verworfen).
		/// </summary>
		public bool Create()
		{
			if (m_virtFile != null)
			{
				m_virtFile.Dispose();
			}
			m_virtFile = null;
			m_scdScl = null;

			if (SclObjectFinder.ScdScl == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Keine SCD-Datei geladen", "VirtualScd.Create");
				return false;
			}

			SclFile file = new SclFile();
			SclSCL scl = file.CreateSclContainer(SclClassIdNet.SCL, -1) as SclSCL;
			if (scl == null || scl.Copy(SclObjectFinder.ScdScl) != SclErrorNet.Ok)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "SCD-Datei konnte nicht kopiert werden", "VirtualScd.Create");
				return false;
			}
			// Referenzen der Kopie innerhalb der Kopie auflösen
			scl.Complete();

			m_virtFile = file;
			m_scdScl = scl;
			return true;
		}

		/// <summary>
		/// Element der aktuellen SCD mit demselben Pfad wie das Element der Kopie, oder null
		/// </summary>
		public SclContainer FindEquivalentInOrigScd(Scl virt)
		{
			if (virt == null)
				return null;
			return SclObjectFinder.ResolveIdStructArray(virt.IdStructArray);
		}

		/// <summary>
		/// Element der Kopie, das dem Element der aktuellen SCD entspricht, oder null
		/// </summary>
		public SclContainer FindEquivalentInVirtScd(Scl orig)
		{
			if (orig == null || m_scdScl == null || m_scdScl.Parent == null)
				return null;

			SclExtRef origExtRef = orig as SclExtRef;
			if (origExtRef != null)
			{
				// ExtRefs haben keine Id: gleiche Daten unter dem entsprechenden Inputs-Abschnitt suchen
				SclInputs virtInputs = FindEquivalentInVirtScd(origExtRef.Parent) as SclInputs;
				return FindExtRef(virtInputs, origExtRef);
			}
			return m_scdScl.Parent.GetChildByIdStructArray(orig.IdStructArray);
		}

		/// <summary>
		/// IEDName der aktuellen SCD mit demselben Inhalt (IED-Namen) unter dem entsprechenden Element, oder null.
		/// Verglichen wird der Inhalt, weil die Referenz eines IEDName auf ein neu importiertes IED erst nach
		/// Complete wieder aufgelöst ist.
		/// </summary>
		public SclIEDName FindEquivalentIEDNameInOrigScd(SclIEDName virt)
		{
			if (virt == null)
				return null;
			SclContainer origParent = FindEquivalentInOrigScd(virt.Parent);
			SclContainer origIED = FindEquivalentInOrigScd(virt.RefIED);
			if (origParent == null || origIED == null)
				return null;

			foreach (Scl child in origParent.Children)
			{
				SclIEDName origIEDName = child as SclIEDName;
				if (origIEDName != null && origIEDName.Value == virt.Value)
					return origIEDName;
			}
			return null;
		}

		/// <summary>
		/// IEDNames unter dem entsprechenden Element der aktuellen SCD, die auf kein IED mehr verweisen;
		/// null, wenn es das Element dort nicht gibt
		/// </summary>
		public ArrayList FindInvalidNamesAtOrigParent(SclIEDName virt)
		{
			if (virt == null)
				return null;
			SclContainer origParent = FindEquivalentInOrigScd(virt.Parent);
			if (origParent == null)
				return null;

			ArrayList invalids = new ArrayList();
			foreach (Scl child in origParent.Children)
			{
				SclIEDName origIEDName = child as SclIEDName;
				if (origIEDName == null)
					continue;
				origIEDName.Complete();
				if (origIEDName.RefIED == null)
					invalids.Add(origIEDName);
			}
			return invalids;
		}

		/// <summary>
		/// FCDA mit denselben Daten im entsprechenden Datensatz der aktuellen SCD, oder null
		/// </summary>
		public SclFCDA FindEquivalentFCDAInOrigScd(SclFCDA virt)
		{
			if (virt == null)
				return null;
			SclDataSet origDataSet = FindEquivalentInOrigScd(virt.Parent) as SclDataSet;
			if (origDataSet == null)
				return null;

			foreach (SclFCDA origFCDA in origDataSet.FCDAs)
			{
				if (origFCDA.ldInst == virt.ldInst && origFCDA.prefix == virt.prefix &&
					origFCDA.lnClass == virt.lnClass && origFCDA.lnInst == virt.lnInst &&
					origFCDA.doName == virt.doName && origFCDA.daName == virt.daName &&
					origFCDA.fc == virt.fc)
					return origFCDA;
			}
			return null;
		}

		/// <summary>
		/// ExtRef mit denselben Daten im entsprechenden Inputs-Abschnitt der aktuellen SCD, oder null
		/// </summary>
		public SclExtRef FindEquivalentExtRefInOrigScd(SclExtRef virt)
		{
			if (virt == null)
				return null;
			return FindExtRef(FindEquivalentInOrigScd(virt.Parent) as SclInputs, virt);
		}

		/// <summary>
		/// Private mit demselben Typ und Inhalt unter dem entsprechenden Element der aktuellen SCD, oder null
		/// </summary>
		public SclPrivate FindEquivalentPrivateInOrigScl(SclPrivate virt)
		{
			return PrivateTools.GetEquivalentPrivate(FindEquivalentInOrigScd(virt.Parent), virt);
		}

		/// <summary>
		/// GSE desselben Kontrollblocks am entsprechenden ConnectedAP der aktuellen SCD, oder null
		/// </summary>
		public SclGSE FindEquivalentGSEInOrigScd(SclGSE virt)
		{
			if (virt == null)
				return null;
			SclConnectedAP origConnAP = new NoIdSclElementObj(virt.Parent).FindContainer() as SclConnectedAP;
			if (origConnAP == null)
				return null;

			foreach (SclGSE origGSE in origConnAP.GSEs)
			{
				if (origGSE.cbName == virt.cbName &&
					origGSE.get_Value(SclNameIdNet.ldInst) == virt.get_Value(SclNameIdNet.ldInst))
					return origGSE;
			}
			return null;
		}

		/// <summary>
		/// SMV desselben Kontrollblocks am entsprechenden ConnectedAP der aktuellen SCD, oder null
		/// </summary>
		public SclSMV FindEquivalentSMVInOrigScd(SclSMV virt)
		{
			if (virt == null)
				return null;
			SclConnectedAP origConnAP = new NoIdSclElementObj(virt.Parent).FindContainer() as SclConnectedAP;
			if (origConnAP == null)
				return null;

			foreach (SclSMV origSMV in origConnAP.SMVs)
			{
				if (origSMV.cbName == virt.cbName &&
					origSMV.get_Value(SclNameIdNet.ldInst) == virt.get_Value(SclNameIdNet.ldInst))
					return origSMV;
			}
			return null;
		}

		/// <summary>
		/// Legt unter origParent ein Element der Klasse von virt an und kopiert virt hinein. Die Referenzen
		/// der Kopie sind noch nicht aufgelöst (Complete bzw. Setzen der Referenz macht der Aufrufer).
		/// </summary>
		/// <returns>das neue Element oder null</returns>
		public SclContainer CreateAndCopyFromVirtModel(SclContainer origParent, SclContainer virt)
		{
			if (origParent == null || virt == null)
				return null;

			SclContainer copy = origParent.CreateSclContainer(virt.ClassId, -1);
			if (copy == null)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Element konnte nicht angelegt werden: " + virt.IdNamePath, "VirtualScd.CreateAndCopyFromVirtModel");
				return null;
			}
			if (copy.Copy(virt) != SclErrorNet.Ok)
			{
				Trace.WriteLineIf(s_TraceSwitch.TraceError, "Element konnte nicht kopiert werden: " + virt.IdNamePath, "VirtualScd.CreateAndCopyFromVirtModel");
				origParent.DeleteChild(copy);
				return null;
			}
			return copy;
		}

		/// <summary>
		/// ApplicationInfos zu einem FCDA, einer ExtRef oder einem Private der Kopie
		/// </summary>
		public ArrayList GetVirtApplicationInfos(SclContainer virt)
		{
			return ApplicationBase.GetApplicationInfos(virt);
		}

		/// <summary>
		/// GARLALIN-Texte zu einem FCDA, einer ExtRef oder einem Private der Kopie (leer, wenn es keinen gibt)
		/// </summary>
		public StringCollection GetVirtGarlalinText(SclContainer virt)
		{
			StringCollection texts = new StringCollection();
			string text = TextHelper.GetGarlalinText(virt);
			if (text != null && text != string.Empty)
				texts.Add(text);
			return texts;
		}
		#endregion

		#region private things
		private static SclExtRef FindExtRef(SclInputs inputs, SclExtRef like)
		{
			if (inputs == null)
				return null;

			foreach (SclExtRef extRef in inputs.ExtRefs)
			{
				if (extRef.iedName == like.iedName && extRef.ldInst == like.ldInst &&
					extRef.prefix == like.prefix && extRef.lnClass == like.lnClass &&
					extRef.lnInst == like.lnInst && extRef.doName == like.doName &&
					extRef.daName == like.daName && extRef.intAddr == like.intAddr)
					return extRef;
			}
			return null;
		}
		#endregion

		#region private attributes
		// die Datei mit der Kopie
		private SclFile m_virtFile = null;
		private SclSCL m_scdScl = null;
		#endregion

		#region static fields
		private static TraceSwitch s_TraceSwitch =
			new TraceSwitch("FENBELIA_IEC61850Logic_VirtualScd", "All traces concerning the Merging");
		#endregion
	}
}
