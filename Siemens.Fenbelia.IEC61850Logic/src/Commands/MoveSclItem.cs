using System;
using System.Collections;

using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Objekt auf beliebigem Level verschieben
    /// </summary>
    [Serializable()]
    public class MoveSclItem : Command
    {
        private SclIdStructNet[]    m_originalElementPath = null;
        private SclIdStructNet[]    m_targetParentPath = null;      
        private SclIdStructNet[]    m_originalParentPath = null;
        /// <summary>
        /// This field is not read or written anywhere in this class.
        /// </summary>
        private Hashtable           m_Values = new Hashtable();
        private SclIdStructNet[]    m_newChildPath = null;
        private string              m_oldName = String.Empty;
        private int                 m_oldIndex = -1;        
	
        #region ctor

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public MoveSclItem()
        {
            m_IsUndoable = true;
        }
        #endregion
		
        /// <summary>
        /// Set-Methode
        /// </summary>
        /// <param name="elementToMove">Das zu verschiebende Objekt</param>
        /// <param name="sclTo">Neues wird unter diesen Parent gelegt</param>
        /// <returns>true wenn erfolgreich</returns>
        public bool Initialize(SclContainer elementToMove, SclContainer sclTo)
        {
            if (elementToMove == null || sclTo == null)
                return false;

            m_originalElementPath = elementToMove.IdStructArray;
            m_targetParentPath = sclTo.IdStructArray;
            // The old position is stored so that Undo can put the element back at the same index.
            m_oldIndex = elementToMove.Index;
            if (m_originalElementPath == null ||
                m_targetParentPath == null)
                return false;

            NameStringId = "Commands.MoveSclItem";

            return true;
        }

        #region Methoden

        /// <summary>
        /// Eine SCL-Element wird verschoben
        /// </summary>
        /// <returns>True = executed / False = Error</returns>
        public override bool Execute()
        {
            SclContainer destContainer = SclObjectFinder.ResolveIdStructArray(m_targetParentPath);
            SclContainer sourceContainer = SclObjectFinder.ResolveIdStructArray(m_originalElementPath);

            if (destContainer == null || sourceContainer == null )
                return false;

            // neues Objekt generieren.
            SclContainer newContainer = destContainer.CreateSclContainer(sourceContainer.ClassId, -1);
            if (newContainer == null)
                return false;

            // eindeutigen neuen Objektnamen vorher auslesen, falls Anwendung zu erstellen ist
            string newValue =
                SclNaming.CreateUniqueChildNameForCopy(destContainer, sourceContainer.Id);

            m_oldName = sourceContainer.get_Value(SclNameIdNet.name);

            // alle Daten des zu verschiebenden Objektes in neu erzeugtes Objekt kopieren 
            if (newContainer.Copy(sourceContainer) != 0)
            {
                // The half-made copy is removed again, so a failed copy leaves the target
                // unchanged.
                destContainer.DeleteChild(newContainer);
                return false;
            }

            // namensänderung durchführen...
            if (newContainer.ClassId != SclClassIdNet.ConnectedAP)
            {
                Scl nameScl = newContainer.get_ChildByNameId(SclNameIdNet.name);
                if (nameScl != null)
                    nameScl.Value = newValue;
            }

            // zu löschendes Objekt auf dem alten Place aushängen
            SclContainer oldParent = sourceContainer.Parent;
            // If this fails, the copy has already been added to the target and the source is still
            // in place.
            if (oldParent == null)
                return false;

            // aushängen - beim Destruktor wird der Parent NULL gesetzt. Das ist der Grund,
            // warum vorher der Parent geholt wird
            oldParent.DeleteChild(sourceContainer);

            // merken welcher Parent hatte das zu löschende Objekt als sein Child
            m_originalParentPath = oldParent.IdStructArray;
            // This checks the element path, not the parent path that was just set.
            if (m_originalElementPath == null)
                return false;

            // das neue Object(!) merken
            m_newChildPath = newContainer.IdStructArray;
            if (m_newChildPath == null)
                return false;

            // Event feuern
            if (newContainer.IsClass(SclClassIdNet.ConnectedAP))
            {
                BasicTools.RaiseChildMovedEvent(oldParent, newContainer.Parent);
            }
            else
            {
                BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(oldParent, newContainer.ClassId, null));
                BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(destContainer, newContainer.ClassId, newContainer));
            }

            m_IsExecuted = true;
            return true;
        }

        /// <summary>
        /// Method to undo the execution
        /// </summary>
        /// <returns>true if the command has been undone successfully, false otherwise.</returns>
        public override bool Undo()
        {
            // das jetzt gültige Object
            SclContainer SclToBeDeleted = SclObjectFinder.ResolveIdStructArray(m_newChildPath);
            // der Parent des Objektes vor dem Verschieben
            SclContainer oldParentLeaf = SclObjectFinder.ResolveIdStructArray(m_originalParentPath);
            if (oldParentLeaf == null || SclToBeDeleted == null)
                return false;

            // neues Objekt generieren
            int nIndex = (m_oldIndex < oldParentLeaf.ChildCount) ? m_oldIndex : -1;
            SclContainer containerToRecreate = oldParentLeaf.CreateSclContainer(SclToBeDeleted.ClassId, nIndex);
            if (containerToRecreate == null)
                return false;

            string newValue = m_oldName;
            if (newValue == null)
                return false;

            // wieder reinkopieren.
            if (containerToRecreate.Copy(SclToBeDeleted) != 0)
            {
                oldParentLeaf.DeleteChild(containerToRecreate);
                return false;
            }

            SclContainer newParent = SclToBeDeleted.Parent;
            if (newParent == null)
                return false;

            // namensänderung durchführen...
            if (containerToRecreate.ClassId != SclClassIdNet.ConnectedAP)
            {
                Scl nameScl = containerToRecreate.get_ChildByNameId(SclNameIdNet.name);
                if (nameScl != null)
                    nameScl.Value = newValue;
            }

            // zu löschendes Scl-Objekt aushängen
            newParent.DeleteChild(SclToBeDeleted);

            // das neue Object(!) merken
            m_originalElementPath = containerToRecreate.IdStructArray;

            if (containerToRecreate.IsClass(SclClassIdNet.ConnectedAP))
            {
                BasicTools.RaiseChildMovedEvent(newParent, containerToRecreate.Parent);
            }
            else
            {
                BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(newParent, containerToRecreate.ClassId, null));
                BasicTools.RaiseChildCountChangedEvent(new ChildCountChangedEventArgs(oldParentLeaf, containerToRecreate.ClassId, containerToRecreate));
            }

            m_IsExecuted = false;
            return true;
        }

        #endregion Methoden
    }
}
