namespace Siemens.Garlalin.XmlParserNET {
    /// <summary>
    /// Marshal enum to .Net for use with C-Sharp programs.
    /// </summary>
    public enum FileFormatNet : int {
        /// <summary>
        /// No member is zero, so default(FileFormatNet) is a value with no name.
        /// </summary>
        Utf16 = 3,
        Utf8 = 2,
        Ansi = 1,
    }
}
