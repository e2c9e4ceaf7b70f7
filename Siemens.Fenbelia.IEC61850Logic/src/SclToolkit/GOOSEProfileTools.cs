using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Garlalin.SclNET;
using System.Collections.Specialized;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Msg;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Diese Klasse enthält Methoden für die GOOSE Profile.
	/// </summary>
	public class GOOSEProfileTools
    {
		/// <summary>
		/// Bitte nur die statischen Methoden benutzen.
		/// </summary>
		protected GOOSEProfileTools()
		{
		}

		/// <summary>
		/// Gibt eine StringCollection mit allen Profilen zurück.
		/// </summary>
		/// <returns>Liste aller Profile</returns>
		public static StringCollection GetAllProfileUITexts()
		{
			StringCollection returnValue = new StringCollection();

			// One entry per preset profile, in preset order. A profile without a resource key
			// shows its plain name.
			foreach (GOOSEProfile profile in ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles)
			{
				returnValue.Add(GetUITextByProfileName(profile.Name));
			}
			return returnValue;
		}

		/// <summary>
		/// Liefert den Anzeige Text, anhand des Namen eines Profils.
		/// </summary>
		/// <param name="profileName">Name des Profils</param>
		/// <returns>UI Text des Profils</returns>
		public static string GetUITextByProfileName(string profileName)
		{
			string ressourceKey = string.Empty;

			foreach (GOOSEProfile profile in ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles)
			{
				if (profile.Name == profileName)
				{
					ressourceKey = profile.RessourceKey;
					// A non-empty resource key is looked up under the prefix
					// "ApplicationProfile.". With an empty key the profile name is used as the
					// display text.
					if (ressourceKey != string.Empty)
						return MessageTable.GetText("ApplicationProfile." + ressourceKey);
					return profile.Name;
				}
			}
			// An unknown profile name gives an empty string, not null.
			return string.Empty;
		}

		/// <summary>
		/// Ermittelt anhand einer GSE und der Settings MaxTime, MinTime, VLAN ID und VLAN Priority
		/// das passende Profil. Es wird null zurück gegeben, wenn die Settings nicht passen.
		/// </summary>
		/// <param name="gse">GSE aus dem Publisher</param>
		/// <returns>aktuelles Profil des Publishers</returns>
		public static GOOSEProfile GetCurrentGOOSEProfile(SclGSE gse)
		{
			// All three elements are needed. A GSE without timing or address never matches a
			// profile.
			if (gse == null || gse.MinTime == null || gse.MaxTime == null || gse.Address == null)
				return null;

			int minTime = TextHelper.GetSafeIntFromString(gse.MaxTime.Content);
			int maxTime = TextHelper.GetSafeIntFromString(gse.MinTime.Content);

			string vlanId = string.Empty;
			string vlanPriority = string.Empty;
			// If an entry repeats, the last VLAN-ID or VLAN-PRIORITY entry wins. A missing entry
			// stays an empty string and only matches a profile with an empty VLAN value.
			foreach(SclP p in gse.Address.Ps)
			{
				if (p.type == "VLAN-ID")
					vlanId = p.Content;
				if (p.type == "VLAN-PRIORITY")
					vlanPriority = p.Content;
			}
			// The first preset that matches on all four values is returned, so the preset order
			// decides between identical profiles.
			foreach (GOOSEProfile profile in ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles)
			{
				if (profile.MaxTime == minTime && profile.MinTime == maxTime &&
					profile.VLANId == vlanId && profile.VLANPriority == vlanPriority)
				   return profile;
			}
			return null;
		}

		/// <summary>
		/// Liefert das Profil für einen gegebenen Namen.
		/// </summary>
		/// <param name="name">angeforderter Profilname</param>
		/// <returns>Profil</returns>
		public static GOOSEProfile GetProfileByName(string name)
		{
			// Exact, case-sensitive name match. The first hit wins.
			foreach (GOOSEProfile profile in ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles)
			{
				if (profile.Name == name)
					return profile;
			}
			return null;
		}
	}
}
