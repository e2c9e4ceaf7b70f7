/*
 * Changes which element an SCL element refers to, as an undoable command: an LNode to an LNBase,
 * or a Terminal to a ConnectivityNode. Initialize stores the paths of the item and the new target.
 * Execute resolves both, records the path of the current target and sets the new one. Undo
 * resolves the item and the recorded old target and sets that target back, or clears the reference
 * child when no old target resolves. Elements are held only as id paths and resolved again at each
 * step. The item path is refreshed after each step because the item's path can change with its
 * reference.
 */
using System;

using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Change any SCL References.
	/// Movement is currently only for LNodes - LNBase and Terminal - ConnectivityNode cases.
	/// </summary>
	[Serializable]
    public class ChangeSclReference : Siemens.EVDAVIO.CommandHandling.Command
    {
        SclIdStructNet[] m_itemPath = null;
        /// <summary>
        /// Stays null if Execute found no earlier target, or if the item was neither an LNode nor a
        /// Terminal.
        /// </summary>
        SclIdStructNet[] m_oldReferencePath = null;
        SclIdStructNet[] m_newReferencePath = null;
        SclNameIdNet m_ReferenceNameId = 0;
        /// <summary>
        /// Standard Konstruktor
        /// </summary>
        public ChangeSclReference()
            : base()

        {
            m_IsUndoable = true;
        }
        /// <summary>
        /// Initializes the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="referenceTarget">The reference target.</param>
        /// <param name="ReferenceNameId">The reference name id.</param>
        /// <returns></returns>
        public bool Initialize(SclContainer item, SclContainer referenceTarget, SclNameIdNet ReferenceNameId)
        {
            // Returns false without storing anything when either side is null.
            if (item == null || referenceTarget == null)
                return false;

            this.m_itemPath = item.IdStructArray;
            this.m_newReferencePath = referenceTarget.IdStructArray;
            m_ReferenceNameId = ReferenceNameId;
            base.NameStringId = "Commands.ChangeSclReference";
            return true;
        }
        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override bool Execute()
        {
            SclContainer sclContainer = SclObjectFinder.ResolveIdStructArray(m_itemPath);
            SclContainer refTargetContainer = SclObjectFinder.ResolveIdStructArray(m_newReferencePath);

            // Fails without any change when either stored path no longer resolves.
            if (sclContainer == null || refTargetContainer == null)
                return false;

            // The item's class id picks the pair of types. For any other class, or when a cast
            // fails, nothing is changed, but the command still counts as executed and the event is
            // raised.
            switch (sclContainer.ClassId)
            {
                case SclClassIdNet.LNode:
                    {
                        SclLNBase refLNBase = refTargetContainer as SclLNBase;
                        SclLNode lNode = sclContainer as SclLNode;
                        if (lNode != null && refLNBase != null)
                        {
                            // The old target is recorded only when one exists. A first assignment
                            // therefore leaves the old path null, and Undo clears the reference
                            // instead of restoring one.
                            if (lNode.RefLNBase != null)
                            {
                                m_oldReferencePath = lNode.RefLNBase.IdStructArray;
                            }
                            lNode.RefLNBase = refLNBase;
                        }
                        break;
                    }
                case SclClassIdNet.Terminal:
                    {
                        SclTerminal terminal = sclContainer as SclTerminal;
                        SclConnectivityNode refConNode = refTargetContainer as SclConnectivityNode;
                        if (terminal != null && refConNode != null)
                        {
                            if (terminal.RefConnectivityNode != null)
                            {
                                m_oldReferencePath = terminal.RefConnectivityNode.IdStructArray;
                            }
                            terminal.RefConnectivityNode = refConNode;
                        }
                        break;
                    }
            }
            // an LNode is identified by its reference attributes, so its path changes with the reference
            m_itemPath = sclContainer.IdStructArray;
            m_IsExecuted = true;

            BasicTools.RaiseItemChangedEvent(sclContainer);

            return true;
        }
        /// <summary>
        /// Undoes this instance.
        /// </summary>
        public override bool Undo()
        {
            // Undo fails only when the item itself can't be resolved; an old target that doesn't
            // resolve leads to clearing the reference.
            SclContainer sclContainer = SclObjectFinder.ResolveIdStructArray(m_itemPath);
            SclContainer oldRefTargetContainer = SclObjectFinder.ResolveIdStructArray(m_oldReferencePath);

            if (sclContainer == null)
                return false;

            switch (sclContainer.ClassId)
            {
                case SclClassIdNet.LNode:
                    {
                        SclLNBase refLNBase = oldRefTargetContainer as SclLNBase;
                        SclLNode lNode = sclContainer as SclLNode;
                        if (lNode != null && refLNBase != null)
                        {
                            lNode.RefLNBase = refLNBase;
                        }
                        // With no old LNBase to go back to, the target of the LNRef child is set
                        // to null, so the node is left without a target rather than still pointing
                        // at the new one.
                        if (lNode != null && refLNBase == null)
                        {
                            SclRef refLN = sclContainer.get_ChildByNameId(SclNameIdNet.LNRef) as SclRef;
                            if (refLN != null)
                            {
                                refLN.RefSclContainer = null;
                            }
                        }
                        break;
                    }
                case SclClassIdNet.Terminal:
                    {
                        SclTerminal terminal = sclContainer as SclTerminal;
                        SclConnectivityNode refConNode = oldRefTargetContainer as SclConnectivityNode;
                        if (terminal != null && refConNode != null)
                        {
                            terminal.RefConnectivityNode = refConNode;
                        }
                        if (terminal != null && refConNode == null)
                        {
                            // The terminal's reference child is its connectivity node reference.
                            SclRef refCon = sclContainer.get_ChildByNameId(SclNameIdNet.ConNodeRef) as SclRef;
                            if (refCon != null)
                            {
                                refCon.RefSclContainer = null;
                            }
                        }
                        break;
                    }
            }
            // Refreshed again so that a following Execute (redo) resolves the item under the path
            // it has once the old reference is back.
            m_itemPath = sclContainer.IdStructArray;
            m_IsExecuted = false;

            // Raised regardless of ChangeSclItemProperty.RaiseEventAllowed, unlike the property
            // command.
            BasicTools.RaiseItemChangedEvent(sclContainer);

            return true;
        }
    }
}
