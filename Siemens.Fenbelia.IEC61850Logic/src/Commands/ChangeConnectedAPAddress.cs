using System;
using System.Diagnostics;
using System.Collections;

using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Command to change the address of the parent connectedAP.
	/// </summary>
	[Serializable()]
	public class ChangeConnectedAPAddress : Command
	{
		/// <summary>
		/// This switch is per instance, unlike the static one in ChangeClockmaster.
		/// </summary>
		private EVDAVIO.TraceSwitch s_traceSwitch = new EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_ChangeConnectedAPAddress","Alle Traces im Zusammenhang mit dem Befehl ChangeConnectedAPAddress");

		SclIdStructNet[] m_parentPath = null;
		string m_newValue = String.Empty;
		string m_oldValue = String.Empty;
		string m_addrType = String.Empty;
		SclIdStructNet[] m_newAddrElementPath = null; 

		Hashtable m_previousUpdateFlags = null;

		/// <summary>
		/// Initializes member data.
		/// </summary>
		public ChangeConnectedAPAddress()
		{
			m_IsUndoable = true;
		}

		/// <summary>
		/// Initializes the command to be properly executed later.
		/// </summary>
		/// <param name="parent">The parent container whose address will be changed</param>
		/// <param name="newValue">The new value</param>
		/// <param name="addrType">The scl type of the element to be changed (e.g. ip, ip-subnet, ip-gateway; for a defined list see EnumNames.SclConnectedAPAddrNames)</param>
		/// <returns>Whether the command could be initialized properly.</returns>
		public bool Initialize(SclContainer parent, string newValue, string addrType)
		{
			if (parent == null)
			{
				return false;
			}
			m_parentPath = parent.IdStructArray;
			// parent was already checked above, so this second check never triggers.
			if (parent == null)
			{
				return false;
			}


			m_newValue = newValue;
			m_addrType = addrType;

			this.NameStringId = "Commands.ChangeConnectedAPAddress";
			return true;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <returns>Whether the execution was successful.</returns>
		public override bool Execute()
		{
			// The parent is resolved through its path, so it is found again after the model has
			// been rebuilt between commands.
			SclContainer parent = SclObjectFinder.ResolveIdStructArray(m_parentPath);
			if (parent == null)
			{
				return false;
			}

			bool retVal = false;
			bool childExists = false;
			SclP sclAddrElement = null;
			foreach (Scl cont in parent.Children)
			{	
				if (cont == null)
				{
					return false;
				}
				if (cont.IsClass(SclClassIdNet.P)) 
				{
					sclAddrElement = (SclP)cont;
					if (sclAddrElement == null)
					{
						return false;
					}

					if (sclAddrElement.type == m_addrType)
					{
						// Every P child of matching type is overwritten, but only the last old
						// content is kept. Undo then writes that one value back into all of them.
						m_oldValue = sclAddrElement.Content;
						sclAddrElement.Content = m_newValue;

						childExists = true;
						retVal = true;
					}
				}
			}

			if (!childExists)
			{
				// If no P of this type exists, one is created. Its path is remembered so Undo
				// deletes it rather than only restoring content.
				sclAddrElement = (SclP)parent.CreateSclContainer(SclClassIdNet.P, -1);
				if (sclAddrElement == null)
				{
					return false;
				}
				sclAddrElement.type = m_addrType;
				sclAddrElement.Content = m_newValue;
				retVal = true;

				m_newAddrElementPath = sclAddrElement.IdStructArray;
				if (m_newAddrElementPath == null)
				{
					return false;
				}

			}

			BasicTools.RaiseItemChangedEvent(parent);

			// The previous update flags are captured here so Undo can restore them through
			// RestorePreviousUpdateState.
			m_previousUpdateFlags = ClockmasterTools.SetUpdateFlagsInclClockmasterParaChanged(parent.Parent as SclConnectedAP);

            m_IsExecuted = true;
			return retVal;
		}

		/// <summary>
		/// Undoes the command.
		/// </summary>
		/// <returns>Whether undo was successful.</returns>
		public override bool Undo()
		{
			SclContainer parent = SclObjectFinder.ResolveIdStructArray(m_parentPath);
			if (parent == null) 
			{ 
				EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError,"Rückgängig fehlgeschlagen von: Erzeugung eines Kinds. Referenz auf Vater nicht wiedergefunden", "ChangeConnectedAPAddress"); 
				return false;
			}

			foreach (Scl cont in parent.Children)
			{
				if (cont.IsClass(SclClassIdNet.P)) 
				{
					SclP sclAddrElement = (SclP)cont;
					if (sclAddrElement == null)
					{
						return false;
					}

					if (sclAddrElement.type == m_addrType)
					{
						// For a created element this first sets the content back to the empty
						// m_oldValue, and the element is then deleted below.
						sclAddrElement.Content = m_oldValue;
					}
				}
			}

			// A non-null path means Execute created the element. It is reset on a later Execute
			// only if a child already exists.
			if (m_newAddrElementPath != null)
			{
				SclContainer sclAddrElement = SclObjectFinder.ResolveIdStructArray(m_newAddrElementPath);
				if (sclAddrElement == null)
				{
					return false;
				}
				SclErrorNet err = parent.DeleteChild(sclAddrElement);
				if (err != SclErrorNet.Ok)
				{
					EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceError,"Rückgängig fehlgeschlagen. Das Kind konnte nicht gelöscht werden", "ChangeConnectedAPAddress");
					return false;
				}
			}

			BasicTools.RaiseItemChangedEvent(parent); 
			AccessPointTools.RestorePreviousUpdateState(m_previousUpdateFlags);
			m_IsExecuted = false;
			return true;
		}
	} // class ChangeConnectedAPAddress
}
