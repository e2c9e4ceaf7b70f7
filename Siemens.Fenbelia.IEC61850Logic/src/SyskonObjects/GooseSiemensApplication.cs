using System;
using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using System.Collections;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Summary description for GooseSiemensApplication.
	/// </summary>
	public class GooseSiemensApplication : GooseApplicationBase
	{
		/// <summary>
		/// trace switch
		/// </summary>
		static TraceSwitch TraceSwitch = new TraceSwitch("FENBELIA_IEC61850TraceSwitch", "Test");

		/// <summary>
		/// Erstellt eine neue GooseApplication im Private Element des gegebenen SubNetwork Elements
		/// und liefert dieses Private Element zurück.
		/// Wenn der übergebene Parameter null ist, wird null zurückgegeben.
		/// </summary>
		/// <param name="subnet">SubNetwork Element</param>
		/// <param name="name">Name der GooseApplication</param>
		/// <param name="comment">Kommentar</param>
		/// <param name="text">Text</param>
		/// <param name="profile">Profil</param>
		/// <returns>zugehörige Private-Element</returns>
		public static SclPrivate CreateGooseSiemensApplication(SclSubNetwork subnet, 
			string name, string comment, string text, string profile)
		{
			// Every failure returns null before anything is written, except the final step. An
			// empty APPID means no free APPID is left.
			if (subnet == null)
				return null;

			GSEAppId appId = SubnetworkTools.CreateUniqueGSEAppId(subnet);
			if (appId.GSEAppIdAsHexadecimalString == string.Empty)
				return null;

			// The Private is created before the name is checked, so a later failure would still
			// leave it in the subnet. Here nothing fails after it is created.
			SclPrivate newPrivate = subnet.CreatePrivate(-1);
			if (newPrivate == null)
				return null;
			
			// Only an empty string triggers a generated name. null is passed through unchanged.
			if(name == string.Empty)
				name = GooseSiemensApplication.CreateUniqueApplicationName(subnet);

			newPrivate.type = "Siemens-Application";
			// The field order here has to match the positions read back by Parse(m_Priv, 5): name,
			// comment, APPID, text, profile.
			newPrivate.Content = PrivateTools.ComposeContent(name, comment, 
				appId.GSEAppIdAsHexadecimalString, text, profile);
			return newPrivate;
		}

		public GooseSiemensApplication(SclPrivate priv): base(priv)
		{
		}

		public override string Name
		{
			get
			{
				if (m_Priv.IsDeleted)
					return string.Empty;

				return PrivateTools.Parse(m_Priv, 5)[0];
			}
			set
			{
				// The old name has to be read before position 0 is overwritten, because after that
				// Name already returns the new value.
				string oldName = this.Name;
				
				// The references in destination and ExtRef Privates are renamed first, then the
				// name itself, then the GSEControl links. If this order changes, old names are
				// lost.
				RenameDestinationPrivatesContent(value, 0);
				RenameExtRefPrivatesContent(value, 1);
				SetPrivateStringValueByPosition(value, 0);

				RenamePrivateGSEContent(oldName, value);
			}
		}

		public override string Description
		{
			get{ return PrivateTools.Parse(m_Priv, 5)[1];}
			set{ SetPrivateStringValueByPosition(value, 1);}
		}

		public override GSEAppId GSEAppId 
		{
			get
			{
				GSEAppId id = new GSEAppId(PrivateTools.Parse(m_Priv, 5)[2]);
				return id;
			}
			set{ SetPrivateStringValueByPosition(value.GSEAppIdAsHexadecimalString, 2);}
		}

		public override string Text
		{
			get{return PrivateTools.Parse(m_Priv, 5)[3];}
			set{SetPrivateStringValueByPosition(value, 3);}
		}
		public override string ProfileUIText
		{
			get
			{
				return GOOSEProfileTools.GetUITextByProfileName(ProfileName);
			}
		}

		public override string ProfileName
		{
			get{
				// The stored profile name is only returned while the actual settings of the linked
				// GSEs still match that preset. Otherwise the result is an empty string, which
				// means a user-defined setting.
				string profile = PrivateTools.Parse(m_Priv,5)[4];
				foreach (GOOSEProfile gooseProfile in ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles)
				{
					if (gooseProfile.Name == profile)
					{
						// Wenn keine DataSets vorhanden sind, müssen keine Einstellungen erfolgen
						if (DataSets.Length == 0)
							return gooseProfile.Name;
						
						// irgendein Wert im Profil stimmt nicht mit den eingestellten Werten überein
						if(gooseProfile.MinTime != this.MinTime ||
							gooseProfile.MaxTime != this.MaxTime ||
							gooseProfile.VLANId != this.VLANId ||
							gooseProfile.VLANPriority != this.VLANPriority)
							return string.Empty;
						return gooseProfile.Name;
					}
				}
				return string.Empty;
			}
			set
			{
				SetPrivateStringValueByPosition(value, 4);
			}
		}
		private void RenamePrivateGSEContent(string oldValue, string newValue)
		{
			// Only GSEControl Privates whose first field equals the old name are rewritten. The
			// second field, the control block name, is kept.
			foreach(SclConnectedAP con in this.Subnetwork.ConnectedAPs)
			{
				if (con == null)
					continue;
				foreach(SclPrivate priv in con.Privates)
				{
					if (priv == null || priv.type != "Siemens-Application-GSEControl")
						continue;

					string[] privBase = PrivateTools.Parse(priv,2);
					// Parse is assumed to return at least two fields, and shorter content would
					// throw here.
					if (oldValue == privBase[0])
						priv.Content = PrivateTools.ComposeContent(newValue, privBase[1]);
				}
			}
		}

		public override int MaxTime 
		{
			get 
			{ 
				return GetFirstMaxTime();
			}			
		}

		private int GetFirstMaxTime()
		{
			// Without data sets, the profile default is used. With data sets, every matching GSE
			// must have the same MaxTime, or the result is -1. Example: GSEs with 1000 and 1000
			// give 1000, while 1000 and 2000 give -1.
			int ans = -1;
			// In unsinnigen Konstellationen (kein DataSet in der Application vorhanden, 
			// kommt der Default Wert im zugehörigen Profil zu tragen. Wenn dies erfolgt
            // (nachfolgendes if...) beende die Methode an dieser Stelle.
			if (DataSets.Length == 0)
			{
				// ProfileName itself reads DataSets and MaxTime. This branch only runs when there
				// are no data sets, so the two do not call each other endlessly.
				GOOSEProfile profil = GOOSEProfileTools.GetProfileByName(ProfileName);
				if (profil != null)
					return profil.MaxTime;
				return ans;
			}
			
			bool firstTime= true;

			foreach(SclDataSet ds in DataSets)
			{
				ArrayList gses = DataSetTools.FindMatchingGSEs(ds);
				foreach(SclGSE gse in gses)
				{
					// A single GSE without MaxTime makes the whole result undeterminable.
					if (gse.MaxTime == null)
						return -1;
					if(!firstTime)
					{
						if (ans != TextHelper.GetSafeIntFromString(gse.MaxTime.Content))
							return -1;
					}
					firstTime = false;
					ans = TextHelper.GetSafeIntFromString(gse.MaxTime.Content);
				}
			}
			return ans;
		}

		public override int MinTime 
		{
			get 
			{ 
				return GetFirstMinTime();
			}			
		}
		
		/// <summary>
		/// Works like GetFirstMaxTime, but for MinTime: the profile default without data sets, -1
		/// on a missing or differing value.
		/// </summary>
		private int GetFirstMinTime()
		{
			int ans = -1;
			// In unsinnigen Konstellationen (kein DataSet in der Application vorhanden, 
            // kommt der Default Wert im zugehörigen Profil zu tragen. Wenn dies erfolgt
            // (nachfolgendes if...) beende die Methode an dieser Stelle.
			if (DataSets.Length == 0)
			{
				GOOSEProfile profil = GOOSEProfileTools.GetProfileByName(ProfileName);
				if (profil != null)
					return profil.MinTime;
				return ans;
			}
			
			bool firstTime= true;

			foreach(SclDataSet ds in DataSets)
			{
				ArrayList gses = DataSetTools.FindMatchingGSEs(ds);
				foreach(SclGSE gse in gses)
				{
					if (gse.MinTime == null)
						return -1;
					if(!firstTime)
					{
						if (ans != TextHelper.GetSafeIntFromString(gse.MinTime.Content))
							return -1;
					}
					firstTime = false;
					ans = TextHelper.GetSafeIntFromString(gse.MinTime.Content);
				}
			}
			return ans;
		}

		public override string VLANId
		{
			get
			{
				return GetFirstVLANId();
			}
		}

		/// <summary>
		/// A GSE without a VLAN-ID counts as an empty string. This still has to agree with the
		/// others: "" next to "5" gives an empty string.
		/// </summary>
		private string GetFirstVLANId()
		{
			string ans = string.Empty;
			// In unsinnigen Konstellationen (kein DataSet in der Application vorhanden, 
			// kommt der Default Wert im zugehörigen Profil zu tragen. Wenn dies erfolgt
			// (nachfolgendes if...) beende die Methode an dieser Stelle.
			if (DataSets.Length == 0)
			{
				GOOSEProfile profil = GOOSEProfileTools.GetProfileByName(ProfileName);
				if (profil != null)
					return profil.VLANId;
				return ans;
			}
			
			bool firstTime= true;

			foreach(SclDataSet ds in DataSets)
			{
				ArrayList gses = DataSetTools.FindMatchingGSEs(ds);
				foreach(SclGSE gse in gses)
				{
					if(gse == null || gse.Address == null)
						return string.Empty;
					string currentValue  = string.Empty;
					foreach(SclP p in gse.Address.Ps)
					{
						if (p.type == "VLAN-ID")
							currentValue = p.Content;
					}

					// wenn ein Wert in vorangegangen SclGse's vorlag, dann muß dieser Wert überein stimmen
					// ansonsten wird string.Empty zurück gegeben
					if(!firstTime)
					{
						if (ans != currentValue) 
							return string.Empty;
					}
					firstTime = false;
					ans = currentValue;
				}
			}
			return ans;
		}

		public override string VLANPriority
		{
			get
			{
				return GetFirstVLANPriority();
			}
		}

		/// <summary>
		/// Works like GetFirstVLANId, but for the VLAN-PRIORITY entry.
		/// </summary>
		private string GetFirstVLANPriority()
		{
			string ans = string.Empty;

			// In unsinnigen Konstellationen (kein DataSet in der Application vorhanden, 
            // kommt der Default Wert im zugehörigen Profil zu tragen. Wenn dies erfolgt
            // (nachfolgendes if...) beende die Methode an dieser Stelle.

			if (DataSets.Length == 0)
			{
				GOOSEProfile profil = GOOSEProfileTools.GetProfileByName(ProfileName);
				if (profil != null)
					return profil.VLANPriority;
				return ans;
			}
			
			bool firstTime= true;

			foreach(SclDataSet ds in DataSets)
			{
				ArrayList gses = DataSetTools.FindMatchingGSEs(ds);
				foreach(SclGSE gse in gses)
				{
					if(gse == null || gse.Address == null)
						return string.Empty;
					string currentValue  = string.Empty;
					foreach(SclP p in gse.Address.Ps)
					{
						if (p.type == "VLAN-PRIORITY")
							currentValue = p.Content;
					}

					// wenn ein Wert in vorangegangen SclGse's vorlag, dann muß dieser Wert überein stimmen
					// ansonsten wird string.Empty zurück gegeben
					if(!firstTime)
					{
						if (ans != currentValue) 
							return string.Empty;
					}
					firstTime = false;
					ans = currentValue;
				}
			}
			return ans;
		}

		#region Overrides from ApplicationBase
		
		public override SclSubNetwork Subnetwork
		{
			// A Siemens application lives as a Private directly under the SubNetwork element.
			get{ return m_Priv.Parent as SclSubNetwork;}
		}

		public override bool IsSiemensApplication {get{return true;}}
		/// <summary>
		/// Ermittelt alle SclDataSets an denen diese Application noch hängt.
		/// </summary>
		/// <returns>Array mit den gefundenen SclDataSets</returns>
		public override SclDataSet[] DataSets
		{
			get
			{ 
				// A data set referenced by several GSEControl links is added more than once. The
				// timing getters then check the same GSEs several times, which does not change
				// their result.
				ArrayList ans = new ArrayList();
				
				// Alle Goosen im Subnetwork suchen
				foreach(SclConnectedAP con in this.Subnetwork.ConnectedAPs)
				{
					foreach(SclPrivate privGse in con.Privates)
					{
						if (privGse.type != "Siemens-Application-GSEControl")
							continue;

						string[] privGseSplit = PrivateTools.Parse(privGse,2);
						// The link is made by the application name in field 0, so renaming must
						// also update these Privates, as the Name setter does.
						if(privGseSplit[0] != Name)
							continue;

						// wenn ein SclGse gefunden wurde, welches das aktuelle SclDataSet referenziert
						// und das dazugehörige SclDataSet, falls noch nicht gefunden, in die Liste 
						// hinzufügen

						foreach(SclGSE gse in con.GSEs)
						{
							// ist die eingetragene GSECB
							if (gse.cbName == privGseSplit[1] && gse.RefGSEControl != null &&gse.RefGSEControl.RefDataSet != null)
								 ans.Add(gse.RefGSEControl.RefDataSet);
						}
					}
				}
				return  (SclDataSet[])ans.ToArray(typeof(SclDataSet));
			}
		}
		public override ApplicationType AppType
		{
			get{ return ApplicationType.GooseSiemensApplication;}
		}

		#region methods of GooseApplicationBase
		public override PublishResultCode IsControlBlockCreationAllowed(SclLNBase sourceLn)
		{
			if (sourceLn == null)
				return PublishResultCode.InvalidArguments;
			SclIED ied = sourceLn.get_Parent(SclClassIdNet.IED) as SclIED;
			if (!IEDTools.IsGooseCapable(ied, true))
				return PublishResultCode.GooseConfigurationNotAllowed;
			int numberOfGSEControlBlocks = IEDTools.GetMaxGooseControlBlockCount(ied);
			// A limit of 0 means the IED allows no GOOSE control blocks at all.
			if (numberOfGSEControlBlocks == 0)
				return PublishResultCode.GooseMaxNumberReached;
			// The existing control blocks of all LN0s across all access points are counted against
			// the limit. The new block is allowed only while the count is below the limit.
			if (GetGSEContolCount(ied)>= numberOfGSEControlBlocks)
				return PublishResultCode.GooseMaxNumberReached;
			return PublishResultCode.CreationAllowed;
		}

		private int GetGSEContolCount(SclIED ied)
		{
			if (ied == null)
				return 0;
			int ans = 0;
			foreach(SclAccessPoint ap in ied.AccessPoints)
			{
				if (ap.Server != null)
				{
					foreach(SclLDevice lDevice in ap.Server.LDevices)
					{
						if (lDevice.LN0 != null)
							ans += lDevice.LN0.GSEControlCount;
					}
				}
			}
			return ans;
		}
		#endregion
		#endregion
	}
}
