using System.Collections;
using System.Resources;

using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;


namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    /// <summary>
    /// Updates the FenbeliaTool of the header and keeps the values for undo.
    /// </summary>
	class UpdateHeader : Command
	{
        /// <summary>
        /// Maps each header value child's name id to its value before the update. Undo writes these
        /// values back.
        /// </summary>
        Hashtable m_valueChilds = new Hashtable();

        /// <summary>
        /// Constructor
        /// </summary>
        public UpdateHeader()
        {
            NameStringId = "Commands.UpdateHeader";
            m_IsUndoable = true;
        }

        /// <summary>
        /// Init the Command
        /// </summary>
        /// <returns>true</returns>
        public bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Executes the Command
        /// </summary>
        /// <returns>success</returns>
        public override bool Execute()
		{
            // get old values for undo
            foreach (Scl sclChild in HeaderTools.Header.Children)
            {
                if (sclChild.IsClass(SclClassIdNet.VALUE))
                {
                    m_valueChilds[sclChild.NameId] = sclChild.Value;
                }
            }

            // update FENBELIA-Tool for each child
            return HeaderTools.UpdateHeader();
		}

        /// <summary>
        /// Undoes the Command if possible
        /// </summary>
        /// <returns>success</returns>
        public override bool Undo()
		{
			bool retVal = true;

            // Restores only the values captured in Execute. Undo reports true without checking
            // each write.
            foreach (SclNameIdNet sclChild in m_valueChilds.Keys)
            {
                HeaderTools.Header.set_Value(sclChild, (string)m_valueChilds[sclChild]);
            }
            
			return retVal;
		}
	}
}
