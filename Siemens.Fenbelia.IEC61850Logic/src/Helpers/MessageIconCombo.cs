using System;
using Siemens.Fenbelia.IEC61850SharedReporterPage;

namespace Siemens.Fenbelia.IEC61850Logic.Helpers
{
    /// <summary>
    /// Pairs a message text with its message type and word-wrap setting; only the text is read-only
    /// after construction.
    /// </summary>
    public class MessageIconCombo
    {
        #region Quick&Dirty!!! Don't copy!!!
        /// <summary>
        /// Has no setter, so the text can only be supplied through the constructor.
        /// </summary>
        public string Message
        {
            get { return m_message; }
        }
        private string m_message = string.Empty;

        /// <summary>
        /// Gets or sets the type of the message.
        /// </summary>
        /// <value>The type of the message.</value>
        public FenbeliaMessageType MessageType
        {
            get { return m_messageType; }
            set { m_messageType = value; }
        }
        /// <summary>
        /// Defaults to Info, but the only constructor always overwrites it.
        /// </summary>
        private FenbeliaMessageType m_messageType = FenbeliaMessageType.Information;

        /// <summary>
        /// Gets or sets a value indicating whether [word wrap].
        /// </summary>
        /// <value><c>true</c> if [word wrap]; otherwise, <c>false</c>.</value>
        public bool WordWrap
        {
            get { return m_wordWrap; }
            set { m_wordWrap = value; }
        }
        /// <summary>
        /// Defaults to true, but the only constructor always overwrites it.
        /// </summary>
        private bool m_wordWrap = true;
        #endregion

        //####################################################################################################################################################################################
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageIconCombo"/> class.
        /// </summary>
        /// <param name="pMessage">The message.</param>
        /// <param name="pMessageType">Type of the message.</param>
        /// <param name="pWordWrap">if set to <c>true</c> [word wrap].</param>
        public MessageIconCombo(string pMessage, FenbeliaMessageType pMessageType, bool pWordWrap)
        {
            // Stored as given; a null text is not replaced by the empty-string default.
            m_message = pMessage;
            m_messageType = pMessageType;
            m_wordWrap = pWordWrap;
        }

        //####################################################################################################################################################################################



    }
}
