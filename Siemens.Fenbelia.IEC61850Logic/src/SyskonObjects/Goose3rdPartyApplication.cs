/*
 * Presents one SclGSE from a subnetwork's connected access point as a GOOSE application. Every
 * value is read live from that GSE: its Address P elements, its MinTime and MaxTime, and the data
 * set of its referenced GSEControl. All setters do nothing. Once the GSE is flagged deleted,
 * members return empty strings, -1 or null. The profile is found by matching the GSE's times and
 * VLAN values against the configured presets.
 */
using System;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using System.Collections;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Summary description for Goose3rdPartyApplication.
	/// </summary>
	public class Goose3rdPartyApplication : GooseApplicationBase
	{
		private SclGSE m_Gse = null;

		/// <summary>
		/// trace switch
		/// </summary>
		static TraceSwitch TraceSwitch = new TraceSwitch("FENBELIA_IEC61850TraceSwitch", "Test");
		private string m_Name = string.Empty;
		public Goose3rdPartyApplication(SclGSE gse)
		{
			// m_Gse is assigned only here, so after construction deletion is detected through
			// IsDeleted rather than through null.
			if(gse == null)
				throw new ArgumentNullException("gse", "Nullreferenz weist auf schweren Schmu hin!");
			
			m_Gse = gse;
			// The name is computed once from the referenced GSEControl and cached in m_Name.
			m_Name = ApplicationBase.Create3rdPartyApplicationName(m_Gse.RefGSEControl);
		}

		public override string Name
		{
			get{ return Deleted ? string.Empty : m_Name;} 
			set{ }// not available
		}

		public override string Description { get { return string.Empty;} set {}} // none available
		public override string Text { get { return string.Empty;} set { }} 
		public override string ProfileUIText
		{
			get
			{
				if (Deleted)
					return string.Empty;
				// Recomputed on each read by comparing the GSE's times and VLAN P values with
				// every preset; no matching preset yields an empty string.
				GOOSEProfile currentProfile = GOOSEProfileTools.GetCurrentGOOSEProfile(m_Gse);
				//Das aktuelle Profil kann nicht gefunden werden
				if (currentProfile == null)
					return string.Empty;
				return GOOSEProfileTools.GetUITextByProfileName(currentProfile.Name);
			}
		}

		public override string ProfileName
		{
			get
			{
				if (Deleted)
					return string.Empty;
				GOOSEProfile currentProfile = GOOSEProfileTools.GetCurrentGOOSEProfile(m_Gse);
				if (currentProfile == null)
					return string.Empty;
				return currentProfile.Name;
			}
			set{}
		}
		
		#region Overrides of ApplicationBase
		public override SclSubNetwork Subnetwork 
		{
			get 
			{
				if(Deleted || m_Gse == null || m_Gse.Parent == null)
					return null;
				// The GSE's parent is a ConnectedAP, and its parent is the SubNetwork; the as-cast
				// yields null for any other parent.
				return m_Gse.Parent.Parent as SclSubNetwork;
			}
		}
		#endregion
		public override GSEAppId GSEAppId  {
			get 
			{
				if (Deleted || m_Gse == null || m_Gse.Address == null)
					return new GSEAppId();

				// The hex APPID text from the GSE address is handed unchanged to GSEAppId.
				string content = SubnetworkTools.GetP(m_Gse.Address, "APPID"); 
				return new GSEAppId(content);
			}
			set{ }// not available
		}

		public override int MaxTime {
			get {
				// DataSets has zero or one entry, so a length other than 1 means the control block
				// has no data set, and -1 is returned.
				if (Deleted || DataSets == null || DataSets.Length != 1)
					return -1;

				if (m_Gse == null || m_Gse.MaxTime == null)
					return -1;

				int returnValue = -1;

				try
				{
					// int.Parse throws on text such as "abc" or on values beyond int range; the
					// catch turns those cases into -1.
					returnValue = int.Parse(m_Gse.MaxTime.Content);
				}
				catch
				{
					return -1;
				}

				return returnValue;
			}
		}

		public override int MinTime {
			get {
				if (Deleted || DataSets == null || DataSets.Length != 1)
					return -1;

				if (m_Gse == null || m_Gse.MinTime == null)
					return -1;

				int returnValue = -1;

				try
				{
					returnValue = int.Parse(m_Gse.MinTime.Content);
				}
				catch
				{
					return -1;
				}

				return returnValue;
			}
		}

		public override string VLANId {
			get {
				if (Deleted || DataSets == null || DataSets.Length != 1)
					return string.Empty;

				if (m_Gse == null || m_Gse.Address == null)
					return string.Empty;

				// The first VLAN-ID P is returned; an address without one gives an empty string.
				foreach(SclP p in m_Gse.Address.Ps)
				{
					if (p.type == "VLAN-ID")
						return p.Content;
				}
				return string.Empty;
			}
		}

		public override string VLANPriority {
			get {
				if (Deleted || DataSets == null || DataSets.Length != 1)
					return string.Empty;

				if (m_Gse == null || m_Gse.Address == null)
					return string.Empty;

				foreach(SclP p in m_Gse.Address.Ps)
				{
					if (p.type == "VLAN-PRIORITY")
						return p.Content;
				}
				return string.Empty;
			}
		}

		public override bool IsSiemensApplication {get{return false;}}
		public override ApplicationType AppType {get{return ApplicationType.Goose3rdPartyApplication;}}

		public override SclDataSet[] DataSets
		{
			get 
			{ 
				ArrayList ans = new ArrayList();
				
				// At most one data set is added, which is why MaxTime and the other getters test
				// for exactly one.
				if(!Deleted && m_Gse != null && m_Gse.RefGSEControl != null && m_Gse.RefGSEControl.RefDataSet != null)
					ans.Add(m_Gse.RefGSEControl.RefDataSet);
				return  (SclDataSet[])ans.ToArray(typeof(SclDataSet));
			}
		}
		private bool Deleted
		{
			get
			{
				return m_Gse == null || m_Gse.IsDeleted;
			}
		}

		#region methods of GooseApplicationBase
		public override PublishResultCode IsControlBlockCreationAllowed(SclLNBase sourceLn)
		{
			// Creating control blocks is always refused for this application type.
			return PublishResultCode.CreationDeniedAlienApp;
		}
		#endregion
	}
}
