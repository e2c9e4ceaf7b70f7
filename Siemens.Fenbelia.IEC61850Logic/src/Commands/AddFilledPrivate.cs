/*
 * Sets type and content on a Private under a container, with undo support. Initialize either
 * prepares an AddSclItem sub-command that will create a new Private, or stores the path of the
 * first existing Private of that type. Execute writes the new type and content and saves the old
 * values. Undo writes the old values back and, for a created Private, also undoes its creation.
 */
using System;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	[Serializable]
	internal class AddFilledPrivate : Command
	{
		#region Constructors

		public AddFilledPrivate()
		{
			NameStringId = "Commands.AddFilledPrivate";
		}

		#endregion

		#region Properties

		public SclPrivate NewPrivate
		{
			get
			{
				return m_newPrivate;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Initialize() used by command SetBayTypeAtDevice
		/// </summary>
		public bool Initialize(SclContainer parent, string type, string content, bool overwrite)
        {
            #region preconditions
            if (parent == null)
            {
               return false;
            }

			#endregion
            
			m_IsUndoable = true;

			SclPrivate priv = FindFirstTypeOccurence(parent, type);
			// With overwrite false, a new Private is always added, even when one of that type
			// already exists.
			if (priv == null || !overwrite)
			{
				AddSclItem addPrivateCmd = new AddSclItem();
				if (!addPrivateCmd.Initialize(parent, SclClassIdNet.Private))
				{
					Trace.WriteLineIf(s_traceSwitch.TraceError, "Private Element konnte unterhalb eines Ieds nicht anlegen.", "ImportIcd.SetIedIdPrivate");
					return false;
				}

				m_addPrivateCmd = addPrivateCmd;
				
			}
			else
			{
				m_privatePath = priv.IdStructArray;
			}

			m_type = type;
			m_content = content;

            return true;
        }

		public override bool Execute()
		{
			SclPrivate priv;
			if (m_addPrivateCmd != null)
			{
				bool ok  = m_addPrivateCmd.Execute ();
				if (!ok)
				{
					return false;
				}
				priv = m_addPrivateCmd.NewSclElement as SclPrivate;
			}
			else
			{
				priv = SclObjectFinder.ResolveIdStructArray (m_privatePath) as SclPrivate;
			}

			if (priv == null)
			{
				return false;
			}
			
			// The old values are captured on every Execute, so a Redo saves them again before
			// overwriting.
			m_oldType = priv.type;
			priv.type = m_type;
			m_oldContent = priv.Content;
			priv.Content = m_content;
			
			// A newly created Private has a path only after AddSclItem has run, so Undo can
			// resolve it only from this point on.
			if (m_addPrivateCmd != null)
			{
				m_privatePath = priv.IdStructArray;
			}
			
			BasicTools.RaiseItemChangedEvent( priv );
			
			m_newPrivate = priv;

			m_IsExecuted = true;
			return true;
		}

		public override bool Undo()
		{
	
			SclPrivate priv = SclObjectFinder.ResolveIdStructArray (m_privatePath) as SclPrivate;
			if (priv == null)
			{
				return false;
			}

			priv.type = m_oldType;
			priv.Content = m_oldContent;
			m_privatePath = priv.IdStructArray;

			BasicTools.RaiseItemChangedEvent( priv );

			// For a created Private, the AddSclItem undo removes it after its fields have been
			// reset, and its result becomes the result of this Undo.
			if (m_addPrivateCmd != null)
			{
				return m_addPrivateCmd.Undo ();
			}

			m_newPrivate = null;

			m_IsExecuted = false;

			return true;
		}

		public override bool Redo()
		{
            return Execute();
		}

		/// <summary>
		/// Checks direct children only and returns the first Private whose type matches, or null if
		/// there is none.
		/// </summary>
		private SclPrivate FindFirstTypeOccurence (SclContainer parent, string type)
		{
			foreach (Scl child in parent.Children)
			{
				if (child.IsClass (SclClassIdNet.Private) && ((SclPrivate) child).type == type)
				{
					return (SclPrivate) child;
				}
			}
			return null;
		}
		#endregion

		#region data
		private TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_AddSclItem", "Alle Traces im Zusammenhang mit dem Befehl AddSclItem");

		private SclIdStructNet[] m_privatePath = null;

		private string m_type = string.Empty;
		private string m_content = string.Empty;
		private string m_oldContent = string.Empty;
		private string m_oldType = string.Empty;

		private AddSclItem m_addPrivateCmd = null;

		/// <summary>
		/// Not serialized; only the path in m_privatePath survives serialization.
		/// </summary>
		[NonSerialized]
		private SclPrivate m_newPrivate = null;

		#endregion
	}
}
