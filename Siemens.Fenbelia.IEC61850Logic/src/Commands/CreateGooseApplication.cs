/*
 * Undoable command that adds an application private entry under a subnetwork and announces the
 * change through a child-count event. Initialize stores the subnetwork path together with the
 * name, comment, text and profile. Execute resolves the path, creates the private, keeps its path
 * and raises the event. Undo deletes that private and raises the event again with the flag set.
 * Redo simply repeats Execute.
 */
using System;

using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;

using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;

using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// CreateGooseApplication ist ein Undo/Redo Befehl, der 
    /// über den Wizard die Attributierung einer neuen Quelle auslöst
    /// Da der Sclname GooseSiemensApplication für eine der 
    /// Wizardschaltflächen erst generiert wird muss die SubNetwork.IdStructArray
    /// komplett erhalten werden.
	/// </summary>
    [Serializable]
    public class CreateGooseApplication : Command
    {
        #region Class Members
        /// <summary>
        /// Id path of the subnetwork, resolved anew in Execute and Undo, since the command holds no
        /// live SCL objects.
        /// </summary>
        SclIdStructNet[] m_subnetPath = null;
		/// <summary>
		/// Path of the private created by the last successful Execute; Undo needs it to find and
		/// delete that entry.
		/// </summary>
		SclIdStructNet[] m_PrivatePath = null;
        string m_Name = string.Empty;
        string m_Comment = string.Empty;
        string m_Text = string.Empty;
        string m_Profile = string.Empty;
		#endregion

		#region Constructors
		/// <summary>
		/// Instances are marked undoable; Initialize must be called before Execute so that the
		/// subnetwork path is set.
		/// </summary>
		public CreateGooseApplication()
		{
			m_IsUndoable = true;
		}
		#endregion

		#region Methods

        #region public bool Initialize()
        // Initialisert über das subnetwork
        public bool Initialize(SclSubNetwork subnetwork)
        {
            if (subnetwork == null)
            {
                return false;
            }

            // IDs holen
            m_subnetPath = subnetwork.IdStructArray;

            NameStringId = "Commands.CreateGooseApplication";

            // The short form passes empty strings, so the profile falls back to the first preset
            // GOOSE profile.
            return Initialize(subnetwork, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        // Initialisert über das subnetwork, Name, Kommentar, Text, Profil der Siemens-Application
        public bool Initialize(
            SclSubNetwork subnetwork,
            string applicationName,
            string comment,
            string text,
            string profile)
        {
            if (subnetwork == null)
            {
                return false;
            }

            // IDs holen
            m_subnetPath = subnetwork.IdStructArray;
            m_Name = applicationName;
            m_Comment = comment;
            m_Text = text;
            m_Profile = profile;

            // An empty profile is replaced by the first GOOSE profile of the current preset; with
            // no profiles defined it stays empty.
            if (m_Profile == string.Empty)
            {
                if (ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles.Length >= 1)
                {
                    m_Profile = ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles[0].Name;
                }
            }
            NameStringId = "Commands.CreateGooseApplication";

            return true;
        }
		#endregion

        #region public override bool Execute()
        public override bool Execute()
		{
            SclSubNetwork subnetwork = SclObjectFinder.ResolveIdStructArray(m_subnetPath) as SclSubNetwork;
            if (subnetwork == null)
            {
                return false;
            }

            // create private
            SclPrivate priv = GooseSiemensApplication.CreateGooseSiemensApplication(subnetwork, m_Name, m_Comment, m_Text, m_Profile);
            // On failure no path is stored and no event is raised.
            if (priv == null)
            {
                return false;
            }

            // ID merken
            m_PrivatePath = priv.IdStructArray;

            // raise event
            SclToolkit.BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(subnetwork, 
                ApplicationType.GooseSiemensApplication, false));

            m_IsExecuted = true;

            return true;
        }
        #endregion
            
        #region public override bool Undo()
        public override bool Undo()
        {
            SclPrivate priv = SclObjectFinder.ResolveIdStructArray(m_PrivatePath) as SclPrivate;
            if (priv == null)
            {
                return false;
            }
            // The private is deleted first. If the subnetwork no longer resolves afterwards, Undo
            // returns false even though the entry is already gone.
            if (priv.Parent.DeleteChild(priv) != SclErrorNet.Ok)
            {
                return false;
            }

            // raise event
            SclContainer subnetwork =  SclObjectFinder.ResolveIdStructArray(m_subnetPath);
            if (subnetwork == null)
            {
                return false;
            }

            // Same event as in Execute but with the last argument true, raised only after the
            // private has been deleted.
            SclToolkit.BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(subnetwork,
                ApplicationType.GooseSiemensApplication, true));

            m_IsExecuted = false;

            return true;
        }
        #endregion
        #region public override bool Redo()
        /// <summary>
        /// Redo creates a new private and overwrites m_PrivatePath with that private's path.
        /// </summary>
        public override bool Redo()
        {
            return Execute();
        }
        #endregion
		#endregion
	}
}
