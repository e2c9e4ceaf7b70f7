using System;

using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
    /// <summary>
    /// Event to report the SCL root children have changed 
    /// </summary>
    public class ChildCountChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the type of the child.
        /// </summary>
        /// <value>The type of the child.</value>
        public ChildCountChangedEventType ChildType
        {
            get { return m_childType; }
        }
        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public SclContainer Parent
        {
            get { return m_parent; }
        }
        /// <summary>
        /// Gets the scl child.
        /// </summary>
        /// <value>The scl child.</value>
        public Scl SclChild
        {
            get { return m_sclChild; }
        }
        /// <summary>
        /// Gets a value indicating whether [was deleted].
        /// </summary>
        /// <value><c>true</c> if [was deleted]; otherwise, <c>false</c>.</value>
        public bool WasDeleted
        {
            get { return m_deleted; }
        }

        /// <summary>
        /// Stays UnknownAction when a null parent is given, because the constructors return before
        /// setting anything.
        /// </summary>
        private ChildCountChangedEventType m_childType = ChildCountChangedEventType.UnknownAction;
        private SclContainer m_parent = null;
        private SclClassIdNet m_childClassId = 0;
        private Scl m_sclChild = null;
        /// <summary>
        /// Defaults to true, so an instance built with a null parent or the empty constructor
        /// reports a deletion.
        /// </summary>
        private bool m_deleted = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildCountChangedEventArgs"/> class.
        /// </summary>
        public ChildCountChangedEventArgs()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ChildCountChangedEventArgs"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="type">The type.</param>
        /// <param name="deleted">if set to <c>true</c> [deleted].</param>
        public ChildCountChangedEventArgs(SclContainer parent, ApplicationType type, bool deleted)
        {
            if (parent == null)
                return;
            switch (type)
            {
                // Only the four application types map to a specific event type; any other type
                // becomes UnknownElement.
                case ApplicationType.Goose3rdPartyApplication:
                    m_childType = ChildCountChangedEventType.GOOSEApp3rdParty;
                    break;
                case ApplicationType.GooseSiemensApplication:
                    m_childType = ChildCountChangedEventType.GOOSEAppSiemens;
                    break;
                case ApplicationType.Report3rdPartyApplication:
                    m_childType = ChildCountChangedEventType.InfoReportApp3rdParty;
                    break;
                case ApplicationType.ReportSiemensApplication:
                    m_childType = ChildCountChangedEventType.InfoReportAppSiemens;
                    break;
                default:
                    m_childType = ChildCountChangedEventType.UnknownElement;
                    break;
            }
            m_deleted = deleted;
            m_parent = parent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildCountChangedEventArgs"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="childClassId">The child class id.</param>
        /// <param name="newChildOrNull">The new child or null.</param>
        public ChildCountChangedEventArgs(SclContainer parent, SclClassIdNet childClassId, Scl newChildOrNull)
        {
            if (parent == null)
                return;

            m_parent = parent;
            m_sclChild = newChildOrNull;
            m_childClassId = childClassId;

            // The event type depends on the parent class; for root and subnetwork parents any
            // other child class leaves the type at UnknownAction.
            switch (parent.ClassId)
            {
                case SclClassIdNet.Communication:
                    {
                        if (m_childClassId == SclClassIdNet.SubNetwork)
                            m_childType = ChildCountChangedEventType.SclSubNetwork;
                        break;
                    }
                case SclClassIdNet.SubNetwork:
                    {
                        if (m_childClassId == SclClassIdNet.ConnectedAP)
                            m_childType = ChildCountChangedEventType.SclConnectedAP;
                        break;
                    }
                // Every topology parent gives TopologyElement, whatever the child class.
                case SclClassIdNet.ConnectivityNode:
                case SclClassIdNet.IED:
                case SclClassIdNet.LNode:
                case SclClassIdNet.NeutralPoint:
                case SclClassIdNet.PowerSystemResource:
                case SclClassIdNet.LN:
                case SclClassIdNet.LNBase:
                case SclClassIdNet.SubEquipment:
                case SclClassIdNet.SubFunction:
                case SclClassIdNet.Substation:
                case SclClassIdNet.Terminal:
                case SclClassIdNet.GeneralEquipment:
                case SclClassIdNet.VoltageLevel:
                    {
                        m_childType = ChildCountChangedEventType.TopologyElement;
                        break;
                    }
                default:
                    m_childType = ChildCountChangedEventType.UnknownAction;
                    break;
            }

            // A null child means the child was removed; a non-null one means it was added.
            if (newChildOrNull == null)
            {
                m_deleted = true;
                return;
            }
            m_deleted = false;
        }
    }
}
