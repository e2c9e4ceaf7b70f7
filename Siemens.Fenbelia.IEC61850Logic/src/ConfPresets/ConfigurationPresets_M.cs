/*
 * Holds configuration presets that XmlSerializer reads from an XML file: header texts and flags,
 * schema paths and namespace settings for validation, and a root ConfPreset type whose shape is
 * defined elsewhere. ConfPresetManager builds its single instance during type initialization and
 * loads ConfPresets.xml from the application startup folder. When that file cannot be opened or
 * deserialized, it falls back to a ConfPreset built from its own defaults. After a successful
 * load, the subnet auto-address start address is validated and replaced with a fixed default if
 * invalid. Callers read the result through Instance.Preset.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.EVDAVIO;


namespace Siemens.Fenbelia.IEC61850Logic.ConfPresets
{
    /// <summary>
    /// Every field has an initializer, so a value missing from the XML keeps its default after
    /// deserialization. The Unqualified form reads and writes the child elements without a
    /// namespace prefix.
    /// </summary>
    public class HeaderPresets
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NameStructure = "IEDName";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HItemWho_FenbeliaUserRegistryEntry_Prefix = "Licenced FENBELIA user: ";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HItemWhy_FenbeliaAutomatic = "Automatic Fenbelia IEC61850 Configurator Startup";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HItemWhy_FenbeliaUserAction = "Fenbelia IEC61850 Configurator User Action";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HItem_ToolName ="Siemens Fenbelia IEC61850 Configurator, Fenbelia Version: ";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HItemWho_Configs HItemWho_Config = new HItemWho_Configs();
    }

    public class HItemWho_Configs
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShowFENBELIALicenseInfo = true;       // show Fenbelia License Info 
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShowMachineName = false;           // show Machine Name
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ShowMachineLogin = false;          // show machine login
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UserDefText = "";         // show user defined text
    }

    public class ValidationPresets
    {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RelativeSCLSchemaPath = "SCL.xsd";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RelativeSCDSchemaPath = "SCL_Substation.xsd";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RelativeICDSchemaPath = "SCL_IED.xsd";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ValidationDuringConf = true;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ValidationScdExport = true;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ValidationScdImport = true;
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ScdXmlnsEntry = "http://www.iec.ch/61850/2003/SCL";
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ScdXmlnsXsiEntry = "http://www.w3.org/2001/XMLSchema-instance";
        /// <summary>
        /// Naming the element here makes XmlSerializer write the array as repeated
        /// ScdXsiSchemaLocationEntry elements directly inside ValidationPresets, with no wrapping
        /// array element.
        /// </summary>
        [XmlElement("ScdXsiSchemaLocationEntry", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] ScdXsiSchemaLocationEntries = new string[] {"http://www.iec.ch/61850/2003/SCL S:\\SiproIEC\\SCLLIB\\product\\XMLSchema\\SCL.xsd"};
    }

    ///////////////////////////////////
    //singleton
    ///////////////////////////////////
    public class ConfPresetManager
    {
        /// <summary>
        /// The constructor is private, so Instance is the only object of this class. It runs once
        /// during type initialization and leaves m_preset non-null whether or not the file loads.
        /// </summary>
        private ConfPresetManager() 
        {
            // The file is looked up next to the executable, not in the current working directory.
            m_path = (Application.StartupPath + "\\ConfPresets.xml");

            Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Einzige Instanz von ConfigurationPresetManager angelegt.", "ConfPresetManager.ConfPresetManager");
            if( !LoadConfigurationPresets() )
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Die Konfigurationsdatei: ConfPreset.xml konnte nicht gelesen werden." +
                                "Es werden die fest codierten Standardwerte verwendet.", "ConfPresetManager.ConfPresetManager.");
                m_preset = new ConfPreset();
            }
        }

        //////////////////////
        //member
        //////////////////////
        private static TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_ConfPresetManager", "Alle Traces im Zusammenhang mit dem ConfPresetManager");
        /// <summary>
        /// Static fields are initialized in textual order, so this line must stay after
        /// s_traceSwitch. If it moved above, the constructor's trace calls would run against a null
        /// switch.
        /// </summary>
        public static readonly ConfPresetManager Instance = new ConfPresetManager();
        private string m_path = string.Empty;
        private ConfPreset m_preset = null;

        //////////////////////
        //Properties
        //////////////////////
        public ConfPreset Preset
        {
            get{return m_preset;}
        }

        //////////////////////
        //Methods
        //////////////////////
        private bool LoadConfigurationPresets()
        {
            // Cleared first so that every failure path leaves m_preset null, and the constructor
            // then substitutes defaults.
            m_preset = null;
            StreamReader reader = null;

            // A missing or unopenable file ends here with false, before any serializer is built.
            try
            {
                reader = new StreamReader (m_path);
            }
            catch(Exception exc)
            {
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Exception aufgetreten:" + exc.ToString() + exc.Message + exc.StackTrace, "ConfPresetManager.ReadProjectfile");
                return false;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(ConfPreset));
            try
            {   
                m_preset = (ConfPreset)serializer.Deserialize(reader);
            }
            catch(Exception exc)
            {   
                m_preset = null;
                Trace.WriteLineIf(s_traceSwitch.TraceError, "Exception aufgetreten:" + exc.ToString() + exc.Message + exc.StackTrace, "ConfPresetManager.ReadProjectfile");
                return false;
            }
            finally
            {
                // Runs on both success and failure, so the file handle is released even when the
                // XML is malformed.
                reader.Close();
            }

            Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Die Konfigurations-Voreinstellungen aus der Datei \"ConfPresets.xml\" wurden erfolgreich eingelesen", "ConfPresetManager.ReadProjectfile");

            //check values
            string addr = m_preset.CommunicationPresets.SubnetworkPreset.AutoAddressStartAddress;
            // ValidateIP reports problems as an IPErrorCode and returns the address through addr,
            // overwriting the value read from the file.
            IPErrorCode iPErrorCode = Siemens.Fenbelia.IEC61850Logic.Helpers.IPControlling.ValidateIP (addr, string.Empty, out addr);
            // Only an address with no error is kept; any other code replaces it with the fixed
            // fallback. Defaults created in the constructor never pass through this check.
            m_preset.CommunicationPresets.SubnetworkPreset.AutoAddressStartAddress = (iPErrorCode == IPErrorCode.None) ? addr : "172.16.0.1";

            return true;
        }
    }//end class ConfPresetManager
}//end namespace Siemens.Fenbelia.IEC61850Logic.ConfPresets
