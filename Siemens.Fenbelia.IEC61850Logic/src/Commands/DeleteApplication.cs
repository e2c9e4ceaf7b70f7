using System;

using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Kommando zum Löschen einer GOOSE-Anwendung
	/// </summary>
	[Serializable]
	public class DeleteApplication : CompositeCommand
	{
		#region member variables
		/// <summary>
		/// The application name.
		/// </summary>
		private string m_ApplicationName;
		/// <summary>
		/// The subnet.
		/// </summary>
		private SclIdStructNet[] m_Subnet;
		/// <summary>
		/// The parent element path.
		/// </summary>
		private SclIdStructNet[] m_ParentElementPath;
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DeleteApplication"/> class.
		/// </summary>
		public DeleteApplication()
		{
			m_ApplicationName = string.Empty;
			m_Subnet = null;
			m_ParentElementPath = null;

			m_IsUndoable = true;
			NameStringId = "Commands.DeleteGooseApplication";
		}
		#endregion

		#region Datenelement-Methoden
		/// <summary>
		/// Die Methode Initialize fuehrt die Initialisierung des Kommandos aus.
		/// </summary>
		/// <param name="subnet">The subnet.</param>
		/// <param name="applicationName">Name of the application.</param>
		/// <returns>
		/// <see langword="true"/> bei Erfolg, andernfalls <see langword="false"/>.
		/// </returns>
		public bool Initialize(SclSubNetwork subnet, string applicationName)
		{
			
			return Initialize(ApplicationBase.GetApplicationByName(subnet, applicationName));
		}
		/// <summary>
		/// Die Methode Initialize fuehrt die Initialisierung des Kommandos aus.
		/// </summary>
		/// <param name="application">The application.</param>
		/// <returns>
		/// <see langword="true"/> bei Erfolg, andernfalls <see langword="false"/>.
		/// </returns>
		public bool Initialize(ApplicationBase application)
		{
			if (application == null) return false;

			m_ApplicationName = application.Name;
			SclSubNetwork subnet = application.Subnetwork;
			if (subnet != null) m_Subnet = subnet.IdStructArray;
			
			return true;
		}
		#endregion

		#region overrides from CompositeCommand

		/// <summary>
		/// This method deletes all allocations of the given application and removes its representation element from the project.
		/// All executed commands are pushed to the command stack.
		/// </summary>
        /// <returns>
        ///   <see langword="true"/> if everything goes well, <see langword="false"/> otherwise.
        /// </returns>
        /// <remarks>
        ///		<para>Error cases leading to break the execution of this command:</para>
        ///		<list type="number">
        ///		  <item>
        ///			<description>The application could not be resolved from the subnet.</description>
        ///		  </item>
        ///		  <item>
        ///			<description>Command to delete the allocations could not be initialized or failed.</description>
        ///		  </item>
        ///		  <item>
        ///			<description>Command to remove the representation element failed.</description>
        ///		  </item>
        ///		</list>
        /// </remarks>
		public override bool Execute()
		{
			m_commandStack.Clear();
			SclSubNetwork subnet = SclObjectFinder.ResolveIdStructArray(m_Subnet) as SclSubNetwork;
			ApplicationBase application = ApplicationBase.GetApplicationByName(subnet, m_ApplicationName);
			if (application == null) return false;

			DeleteAllocations deleteAllocationsCommand = new DeleteAllocations();
			deleteAllocationsCommand.IsLeaf = true;
			// Every allocation is deleted with both source and destination, so nothing is turned
			// into a private.
			if (deleteAllocationsCommand.Initialize(application.Allocations, application, true, true) == false) return false;

			if (deleteAllocationsCommand.Execute() == false) return false;

			m_commandStack.Push(deleteAllocationsCommand);
			m_commands.Add(deleteAllocationsCommand);


            SclContainer representationElement = application.GetRepresentationElement();
            SclContainer correspondingParentElem = application.GetCorrespondingParentElement();

			// The path is kept so Undo and Redo can find the parent element again to raise their
			// events.
			if (correspondingParentElem != null)
				m_ParentElementPath = correspondingParentElem.IdStructArray;

			if (representationElement != null)
			{
				RemoveSclItem rmCommand = new RemoveSclItem();
				// The result of Initialize is not checked; only a failed Execute stops the
				// command.
				rmCommand.Initialize(representationElement);
				rmCommand.IsLeaf = true;
				if (rmCommand.Execute() == false) return false;

				m_commandStack.Push(rmCommand);
				m_commands.Add(rmCommand);
			}

			// Tells listeners that the IED or subnet has one child application less.
			RaiseEvent(correspondingParentElem, true);
			
			m_IsExecuted = true;
			return true;
		}
		/// <summary>
        /// Makes the changes since the last call of Execute() undone. 
		/// </summary>
		/// <returns><see langword="true"/> bei Erfolg, andernfalls <see langword="false"/></returns>
		public override bool Undo()
		{	
			if (base.Undo() == false) return false;

			SclContainer parentElem = SclObjectFinder.ResolveIdStructArray(m_ParentElementPath);
			if (parentElem != null)
				RaiseEvent(parentElem, false);

			m_IsExecuted = false;
			return true;
		}
		/// <summary>
        /// Repeat last execute.
		/// </summary>
		/// <returns><see langword="true"/> bei Erfolg, andernfalls <see langword="false"/></returns>
		public override bool Redo()
		{
			if (base.Redo() == false) return false;

			SclContainer parentElem = SclObjectFinder.ResolveIdStructArray(m_ParentElementPath);
			// Raised with isDeleted true, the same as Execute.
			if (parentElem != null)
				RaiseEvent(parentElem, true);

			m_IsExecuted = true;
			return true;
		}
		#endregion
		#region member functions
		/// <summary>
		/// Raises the event.
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <param name="isDeleted">if set to <c>true</c> [is deleted].</param>
		public static void RaiseEvent(SclContainer parentElement, bool isDeleted)
		{
			if (parentElement == null) return;
			else if (parentElement.ClassId == SclClassIdNet.IED)
				BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(parentElement, ApplicationType.ReportSiemensApplication, isDeleted));
			else if (parentElement.ClassId == SclClassIdNet.SubNetwork)
				BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(parentElement, ApplicationType.GooseSiemensApplication, isDeleted));
		}
		#endregion
	}
}
