/*
 * Adds a history entry with the given text and automatic flag to the header through HeaderTools.
 * Undo removes the entry again by resolving the path stored during Execute.
 */
using System;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	[Serializable]
	internal class AddHitem : Command
	{
		#region Constructors

		public AddHitem()
		{
			m_IsUndoable = true;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Initialize() used by command AddHitem
		/// </summary>
		public bool Initialize(string what, bool automatic)
		{
            #region preconditions
            if (what == null)
            {
                return false;
            }
            #endregion

			m_what = what;
			m_automatic = automatic;

            NameStringId = "Commands.AddHitem";
			
            return true;
		}

		public override bool Execute()
		{
			// Without a header no entry can be added, so Execute fails and stores no path.
			if (HeaderTools.Header == null)
			{
				return false;
			}

			SclHitem hitem = HeaderTools.AddHistoryEntry (m_what, m_automatic);
			if (hitem == null)
			{
				return false;
			}

			// Undo needs this path to find the entry again.
			m_hitemPath = hitem.IdStructArray;
			return true;
		}

		/// <summary>
		/// Deletes the entry from its parent.
		/// </summary>
		public override bool Undo()
		{
			SclHitem hitem = (SclHitem) SclObjectFinder.ResolveIdStructArray (m_hitemPath);
			hitem.Parent.DeleteChild (hitem);
			return true;
		}

		#endregion

		#region data

 		private string m_what = null;
 		/// <summary>
 		/// Stays true until Initialize sets it.
 		/// </summary>
 		private bool m_automatic = true;
 		private SclIdStructNet[] m_hitemPath = null;
		#endregion
	}
}
