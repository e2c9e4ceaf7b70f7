/*
 * Adds, as an undoable command, a private to a logical node that records an application's name,
 * type and subnet together with an IntAdr text. Initialize captures these values and the LN's id
 * path. Execute resolves the LN from that path, creates the private with a fixed type string and
 * composed content, and keeps its path. Undo resolves that private again and deletes it.
 */
using System;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    [Serializable]
    internal class CreateLConnectionPrivate : Command
    {
        private string m_ApplicationName = string.Empty;
        private string m_ApplicationTypeName = string.Empty;
        private string m_IntAdr = string.Empty;
        private string m_SubnetName = string.Empty;
        /// <summary>
        /// The LN is held as an id path and resolved only in Execute.
        /// </summary>
        private SclIdStructNet[] m_LnBasePath = null;
        private SclIdStructNet[] m_PrivatePath = null;

        [NonSerialized]
        private SclPrivate m_Private = null;
        public SclPrivate NewPrivate { get { return m_Private; } }

        public CreateLConnectionPrivate()
        {
            m_IsUndoable = true;
            base.NameStringId = "Commands.CreateLConnectionPrivate";
        }        

        /// <summary>
        /// Derives IntAdr from the destination via TextHelper; a destination without an LN fails
        /// here.
        /// </summary>
        public bool Initialize(AllocObject destObj, ApplicationBase application)
        {
            if (destObj == null || destObj.LNBase == null || application == null)
            {
                return false;
            }
            return this.Initialize(destObj.LNBase, TextHelper.CreateIntAdr(destObj), application);
        }

        /// <summary>
        /// The subnet stays empty if the application has no subnetwork; IntAdr is stored without
        /// any check.
        /// </summary>
        public bool Initialize(SclLNBase lnBase, string IntAdr, ApplicationBase application)
        {
            if (lnBase == null || application == null)
            {
                return false;
            }

            m_ApplicationName = application.Name;
            m_ApplicationTypeName = application.AppType.ToString();
            if (application.Subnetwork != null)
            {
                m_SubnetName = application.Subnetwork.name;
            }
            m_IntAdr = IntAdr;
            m_LnBasePath = lnBase.IdStructArray;
            return true;
        }

        public override bool Execute()
        {
            SclLNBase lnBase = SclObjectFinder.ResolveIdStructArray(m_LnBasePath) as SclLNBase;
            if (lnBase == null) { return false; }

            SclPrivate sclPrivate = lnBase.CreatePrivate(-1);
            if (sclPrivate == null) { return false; }

            sclPrivate.type = "Siemens-Application-IntAdr";
            // Content holds four fields in this order: application name, IntAdr, application type,
            // subnet name.
            sclPrivate.Content = PrivateTools.ComposeContent(new string[] { m_ApplicationName, m_IntAdr, m_ApplicationTypeName, m_SubnetName });
            
            m_PrivatePath = sclPrivate.IdStructArray;
            m_Private = sclPrivate;

            m_IsExecuted = true;
            return true;
        }

        public override bool Undo()
        {
            SclPrivate sclprivate = SclObjectFinder.ResolveIdStructArray(m_PrivatePath) as SclPrivate;
            // Fails if the private can no longer be resolved or its parent refuses the delete;
            // m_IsExecuted then stays true.
            if (sclprivate == null || sclprivate.Parent.DeleteChild(sclprivate) != SclErrorNet.Ok)
            {
                return false;
            }

            m_IsExecuted = false;
            return true;
        }
    }
}
