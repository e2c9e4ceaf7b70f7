/*
 * Wraps a native CXmlParser pointer behind IDisposable. Dispose passes it to Module.cda, frees it,
 * clears the field and suppresses finalization, so a second call finds the field null and does
 * nothing. __dtor suppresses finalization and then runs Dispose.
 */
namespace Siemens.Garlalin.XmlParserNET {
    public class XmlParser : System.IDisposable {
        internal unsafe global::Siemens.Garlalin.XmlParser.CXmlParser* m_pXmlParser;

        public virtual unsafe void Dispose() {
            if (this.m_pXmlParser != null) {
                global::Siemens.Garlalin.XmlParser.CXmlParser* q = this.m_pXmlParser;
                if (q != null) {
                    Module.cda(q);
                    Module.delete(q);
                }
                this.m_pXmlParser = null;
                System.GC.SuppressFinalize(this);
            }
        }

        public void __dtor() {
            System.GC.SuppressFinalize(this);
            this.Dispose();
        }
    }
}
