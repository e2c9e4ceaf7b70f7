/*
 * Changes one property of a named GOOSE application on a subnetwork as an undoable command.
 * Initialize stores the subnetwork as an id path, along with the application name, new value and
 * position. Execute resolves that path, finds the application by name, applies ChangeProperty and
 * keeps the returned old value. Undo finds the application again and writes that old value back at
 * the same position. The private helpers rename an application inside the Siemens privates of a
 * connected AP and of its LNs.
 */
using System;

using Siemens.Garlalin.SclNET;

using Siemens.EVDAVIO.CommandHandling;

using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Summary description for ChangeGooseApplicationProperty.
	/// </summary>
	[Serializable]
	public class ChangeGooseApplicationProperty : Command
	{
		public ChangeGooseApplicationProperty()
		{
			this.NameStringId = "Commands.ChangeGooseApplicationProperty";
            m_IsUndoable = true;
		}

		/// <summary>
		/// The subnetwork is kept as an id path and resolved again in each Execute and Undo, not
		/// held as an object reference.
		/// </summary>
		private SclIdStructNet[] m_SubnetPath = null;
		private string m_ApplicationName = string.Empty;
		/// <summary>
		/// This is the name read back after the change, so Undo can still find the application if
		/// the edit renamed it.
		/// </summary>
		private string m_CurrentApplicationName = string.Empty;
		private string m_NewValue = string.Empty;
		private string m_OldValue = string.Empty;
		/// <summary>
		/// The position selects which property ChangeProperty edits, and both Execute and Undo pass
		/// it unchanged.
		/// </summary>
		private int m_Pos = 0;

		public bool Initialize(SclSubNetwork subnetwork, string applicationName, string newValue, int pos)
		{
			// A null subnetwork leaves the path null, so Execute passes a null subnetwork to
			// GetApplicationByName.
			if (subnetwork != null)
			{
				m_SubnetPath = subnetwork.IdStructArray;
			}
			m_ApplicationName = applicationName;
			m_NewValue = newValue;
			m_Pos = pos;
			return true;
		}
		public bool Initialize(ApplicationBase app, string newValue, int pos)
		{
			return Initialize(app.Subnetwork, app.Name, newValue, pos);
		}

		public override bool Execute()
		{
			// Get the subnetwork from our internal subnetwork path
			SclSubNetwork subnetwork = null;
			if (m_SubnetPath != null)
			{
				subnetwork = SclObjectFinder.ResolveIdStructArray(m_SubnetPath) as SclSubNetwork;
			}
			// Get the application by name
			ApplicationBase application = ApplicationBase.GetApplicationByName(subnetwork, m_ApplicationName);
			if (application == null)
			{
				return false;
			}

			// Change application property
			m_OldValue = application.ChangeProperty(m_NewValue, m_Pos);
			m_CurrentApplicationName = application.Name;

			// Raise Event
			SclToolkit.BasicTools.RaiseItemChangedEvent(subnetwork);
            m_IsExecuted = true;
			return true;
		}

		public override bool Undo()
		{
			// Get the subnetwork from our internal subnetwork path
			SclSubNetwork subnetwork = null;
			if (m_SubnetPath != null)
			{
				subnetwork = SclObjectFinder.ResolveIdStructArray(m_SubnetPath) as SclSubNetwork;
			}
			// Get the application by name
			ApplicationBase application = ApplicationBase.GetApplicationByName(subnetwork, m_CurrentApplicationName);
			if (application == null)
			{
				return false;
			}

			application.ChangeProperty(m_OldValue, m_Pos);

			m_CurrentApplicationName = application.Name;

			// Raise Event
			SclToolkit.BasicTools.RaiseItemChangedEvent(subnetwork);
            m_IsExecuted = false;
			return true;
		}

		private bool ChangeGooseApplicationName(SclConnectedAP connAP, string newName, string oldName)
		{
			if(connAP == null)
			{
				return false;
			}   
			foreach(SclPrivate sclPr in connAP.Privates)
			{
				if(sclPr.type == "Siemens-Application-GSEControl")
				{
					// Field 0 of the parsed content is compared with the old name and is the only
					// field replaced.
					string[] args = SclToolkit.PrivateTools.Parse(sclPr, 1);
					if(args[0] == oldName)
					{
						SclToolkit.PrivateTools.ChangeContent(sclPr, 0, newName);
					}
				}
			}

			// The same rename is then applied to the IntAdr privates of every LN under the
			// referenced access point.
			this.ChangeAppNameInDestinationPrivates(connAP, oldName, newName);

			return true;
		}

		private void ChangeAppNameInDestinationPrivates(SclConnectedAP connAP, string oldAppName, string newAppName )
		{
			SclAccessPoint ap = connAP.RefAccessPoint;
			if(ap == null)
			{
				// Without an access point, no LN private is renamed, and the caller still reports
				// true.
				return;
			}
			foreach(SclLNBase lnI in SclObjectFinder.GetAllLNs(ap))
			{
				foreach(SclPrivate privI in lnI.Privates)
				{
					if(privI.type == "Siemens-Application-IntAdr")
					{
						string[] args = PrivateTools.Parse(privI, 1);
						if(args[0] == oldAppName)
						{
							PrivateTools.ChangeContent(privI, 0, newAppName);
						}
					}
				}
			}
		}
	}
}
