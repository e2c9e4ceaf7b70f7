using System;
using System.Linq;

namespace Siemens.Garlalin.SclNET {
    /// <summary>
    /// Delegate for method used to pass text Messages from SclNET to User Front-end
    /// </summary>
    /// <param name="Text">Text message</param>
    public delegate void TextEventHandler(string Text);
}
