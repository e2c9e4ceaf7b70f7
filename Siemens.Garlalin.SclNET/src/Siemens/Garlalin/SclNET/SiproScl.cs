/*
 * Defines an exception for SCL errors that carries an SclErrorNet code beside the usual message
 * and inner exception, plus a serializable record of class id, name id, string id and count.
 * Constructors that take no error code set it to SclErrorNet.Other, and Error only reads it back.
 */
namespace Siemens.Garlalin.SclNET {
    public class SclException : System.ApplicationException {
        /// <summary>
        /// Assigned only in the constructors and read through Error.
        /// </summary>
        private global::Siemens.Garlalin.SclNET.SclErrorNet m_SclError;

        public SclException(string message, System.Exception innerException) : base(message, innerException) {
            this.m_SclError = global::Siemens.Garlalin.SclNET.SclErrorNet.Other;
        }

        public SclException(string message) : base(message) {
            this.m_SclError = global::Siemens.Garlalin.SclNET.SclErrorNet.Other;
        }

        public SclException(global::Siemens.Garlalin.SclNET.SclErrorNet error, string s, System.Exception innerException) : base(s, innerException) {
            this.m_SclError = error;
        }

        public SclException(global::Siemens.Garlalin.SclNET.SclErrorNet error, string s) : base(s) {
            this.m_SclError = error;
        }

        public SclException() {
            this.m_SclError = global::Siemens.Garlalin.SclNET.SclErrorNet.Other;
        }

        protected SclException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
            this.m_SclError = global::Siemens.Garlalin.SclNET.SclErrorNet.Other;
        }

        public global::Siemens.Garlalin.SclNET.SclErrorNet Error => this.m_SclError;
    }

    [System.Serializable]
    [Microsoft.VisualC.MiscellaneousBits(1)]
    public class SclIdStructNet {
        public global::Siemens.Garlalin.SclNET.SclClassIdNet ClassId;

        public global::Siemens.Garlalin.SclNET.SclNameIdNet NameId;

        public string Id;

        public int Count;

        public override string ToString() {
            // Joins the four fields with commas in declared order, so an Id of "x" and a Count of
            // 2 end the text with ",x,2". A null Id leaves an empty segment.
            return this.ClassId.ToString() + "," + this.NameId.ToString() + "," + this.Id + "," + this.Count.ToString();
        }

        public SclIdStructNet() {
        }
    }
}
