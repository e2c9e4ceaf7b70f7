using System;
using System.Collections;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// This class is a Command, which pastes a topology element.
    /// </summary>
    [Serializable]
    public class PasteTopologyItem : Command
    {
        /// <summary>
        /// The constructor for the command
        /// </summary>
        public PasteTopologyItem()
        {
            // Marks the command as undoable, so the command manager can call Undo for it.
            m_IsUndoable = true;
        }

        /// <summary>
        /// The initializing function for the paste command
        /// </summary>
        /// <param name="sclFrom">The element which should be copied</param>
        /// <param name="sclTo">The destination which should contain the element</param>
        /// <returns>true, if the initializing was successful</returns>
        public bool Initialize(SclContainer sclFrom, SclContainer sclTo)
        {
            // Paths are stored instead of containers, so Execute and Undo resolve the current
            // objects even if the tree has been recreated in between.
            m_originalElementPath = sclFrom.IdStructArray;
            m_targetParentPath = sclTo.IdStructArray;
            NameStringId = "Commands.PasteTopologyItem";
            return true;
        }

        /// <summary>
        /// The function which executes the command. This function is called by
        /// the command manager.
        /// </summary>
        /// <returns>true, if the command was executed successfully</returns>
        public override bool Execute()
        {
            SclContainer parentCont = SclObjectFinder.ResolveIdStructArray(m_targetParentPath);
            SclContainer childCont = SclObjectFinder.ResolveIdStructArray(m_originalElementPath);

            // Check validity
            if (parentCont == null || childCont == null)
                return false;

            // Create new container as copy of the passed container
            SclContainer newContainer = parentCont.CreateSclContainer(childCont.ClassId, -1);
            if (newContainer == null)
                return false;

            // Create new name / id for container
            string newName = SclNaming.CreateUniqueChildNameForCopy(parentCont, childCont.Id);

            // Copy container
            SclErrorNet error = newContainer.Copy(childCont);
            if (error != SclErrorNet.Ok)
            {
                // A failed copy removes the half-built container, so no partial element stays in
                // the target.
                parentCont.DeleteChild(newContainer);
                return false;
            }

            // Set new name / id
            Scl nameIdChild = newContainer.get_ChildByNameId(SclNameIdNet.name);
            // The copy carries the source's name, so the name is replaced afterwards to avoid a
            // duplicate among siblings.
            if (nameIdChild != null)
                nameIdChild.Value = newName;

            // save id structure of new container
            m_newChildPath = newContainer.IdStructArray;

            // raise events
            BasicTools.RaiseChildCountChangedEvent(
                new ChildCountChangedEventArgs(parentCont, newContainer.ClassId, newContainer));

            m_IsExecuted = true;
            return true;
        }

        /// <summary>
        /// This function does the undo of the command. This function is called
        /// by the command manager.
        /// </summary>
        /// <returns>true, if the command was undone successfully</returns>
        public override bool Undo()
        {
            // get the new container
            SclContainer newContainer = SclObjectFinder.ResolveIdStructArray(m_newChildPath);
            SclContainer targetParent = SclObjectFinder.ResolveIdStructArray(m_targetParentPath);

            // check containers
            if (newContainer == null || targetParent == null)
                return false;

            // The class id is read before the delete, because the event raised afterwards still
            // needs it.
            SclClassIdNet newClassId = newContainer.ClassId;

            // remove new container
            if (targetParent.DeleteChild(newContainer) != SclErrorNet.Ok)
                return false;

            // raise events
            BasicTools.RaiseChildCountChangedEvent(
                new ChildCountChangedEventArgs(targetParent, newClassId, null));

            m_IsExecuted = false;
            return true;
        }

        #region private fields

        private SclIdStructNet[] m_targetParentPath = null;
        private SclIdStructNet[] m_originalElementPath = null;
        private Hashtable m_Values = new Hashtable();
        private SclIdStructNet[] m_newChildPath = null;

        #endregion
    }
}
