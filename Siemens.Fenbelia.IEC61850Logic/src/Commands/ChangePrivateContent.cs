using System;


using Siemens.EVDAVIO.CommandHandling;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Ändert den Inhalt des Private Skl-Objekts (Einzelzeichen byteweise)
    /// </summary>
    [Serializable]
    public class ChangePrivateContent : CompositeCommand
    {
        public ChangePrivateContent()
        {
            m_PrivatePath = null;
            m_NewText = String.Empty;
            m_OldContent = String.Empty;

            NameStringId = "Commands.ChangePrivateContent";

            m_IsUndoable = true;
        }

        SclIdStructNet[] m_PrivatePath;
        String m_NewText;
        String m_OldContent;
        Int32 m_Pos;

        /// <summary>
        /// Befehl zum Ändern eines Bytes im Inhalt des Privat Objekts (hinten angefügten Commands)
        /// </summary>
        /// <param name="priv">Privates, in der der Inhalt geändert werden soll</param>
        /// <param name="newText">Der neue Wert für die Stelle, wo der alte stand</param>
        /// <param name="pos">Die Stelle, wo geändert werden soll</param>
        /// <param name="forceExpand">Ob der Inhalt auf die passende Länge verändert werden darf</param>
        /// <returns>true bei Erfolg</returns>
        public bool Initialize(SclPrivate priv, string newText, int pos, bool forceExpand)
        {
            if (priv == null || pos < 0)
            {
                return false;
            }

            // Validierung
            // Neuen Text darf nur die Bytes ändern
            string[] splittedContent = PrivateTools.Split(priv.Content);
            // Without forceExpand, pos must be inside the current items. For example, with 4
            // items, pos 4 is rejected, while with forceExpand ChangeContent may lengthen the
            // content.
            if (!forceExpand && pos >= splittedContent.Length)
                return false;

            m_PrivatePath = priv.IdStructArray;
            m_NewText = newText;
            // Undo puts back this full original string, so it works whatever ChangeContent did to
            // the length or spacing.
            m_OldContent = priv.Content;	// Content statt splittedContent, da sonst die Leerzeichen verloren gehen
            m_Pos = pos;

            return true;
        }

        /// <summary>
        /// Befehl zum Ändern eines Bytes im Inhalt des Privat Objekts (hinten angefügten Commands)
        /// </summary>
        /// <param name="priv">Privates, in der der Inhalt geändert werden soll</param>
        /// <param name="newText">Der neue Wert für die Stelle, wo der alte stand</param>
        /// <param name="pos">Die Stelle, wo geändert werden soll (default: false)</param>
        /// <returns>true bei Erfolg</returns>
        public bool Initialize(SclPrivate priv, string newText, int pos)
        {
            return Initialize(priv, newText, pos, false);
        }

        /// <summary>
        /// Führt den Befehl aus
        /// </summary>
        /// <returns>true bei Erfolg</returns>
        public override bool Execute()
        {
            SclPrivate priv = SclObjectFinder.ResolveIdStructArray(m_PrivatePath) as SclPrivate;
            if (priv == null)
            {
                return false;
            }

            // Änderung im SclPrivate durchführen
            PrivateTools.ChangeContent(priv, m_Pos, m_NewText);

            return true;
        }

        /// <summary>
        /// Macht Execute rückgängig
        /// </summary>
        /// <returns>true bei Erfolg</returns>
        public override bool Undo()
        {
            SclPrivate priv = SclObjectFinder.ResolveIdStructArray(m_PrivatePath) as SclPrivate;
            if (priv == null)
            {
                return false;
            }

            // Restores the whole content, not just the single changed position.
            priv.Content = m_OldContent;

            return true;
        }
    }
}
