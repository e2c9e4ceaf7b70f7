using System;
using System.Xml.Serialization;

namespace Siemens.Fenbelia.IEC61850Logic.ConfPresets
{
    /// <summary>
    /// Settings presets for the EVDAVIO_Syskon_IEC61850Configurator plugin
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "Siemens.Fenbelia.Syskon.ConfPresets", IsNullable = false)]
    public class ConfPreset
    {
        /// <summary>
        /// Collects the namespace prefixes written on the root element when serialising.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();

        /// <summary>
        /// Written as the xsi:schemaLocation attribute, pairing the namespace with the schema file
        /// name.
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string schemaLocation = "Siemens.Fenbelia.Syskon.ConfPresets ConfPresets.xsd";

        /// <summary>
        /// SCL Communication element related default presets
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CommunicationPreset CommunicationPresets = new CommunicationPreset();

        /// <summary>
        /// SCL Header element related default presets
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HeaderPresets HeaderPreset = new HeaderPresets();

        /// <summary>
        /// Validation related default presets
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ValidationPresets ValidationPreset = new ValidationPresets();
    }

    /// <summary>
    /// SCL Communication element related default presets
    /// </summary>
    public class CommunicationPreset
    {
        /// <summary>
        /// SCL Subnetwork element settings presets
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SubnetworkPresets SubnetworkPreset = new SubnetworkPresets();

        /// <summary>
        /// SCL ReportControlBlock element settings presets
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportPresets ReportPreset = new ReportPresets();

        /// <summary>
        /// SCL GOOSEControlBlock element settings presets
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GOOSEPresets GOOSEPreset = new GOOSEPresets();
    }

    /// <summary>
    /// SCL GOOSEControlBlock element settings presets
    /// </summary>
    public class GOOSEPresets
    {
        /// <summary>
        /// Upper limit for data set entries per GOOSE control block.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int MaxFCDA = 23;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int AppIdMin = 0;
        /// <summary>
        /// Default range of application ids, 0 to 63 inclusive.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int AppIdMax = 63;

        /// <summary>
        /// GOOSE profile list definition (e.g. "crd300"
        /// </summary>
        [XmlElement("GOOSEProfile", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GOOSEProfile[] GOOSEProfiles = new GOOSEProfile[] { };
    }

    /// <summary>
    /// GOOSE profile list item (e.g. "crd300"
    /// </summary>
    public class GOOSEProfile
    {
        /// <summary>
        /// GOOSE profile name
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name = String.Empty;

        /// <summary>
        /// Language file ressource access key
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RessourceKey = String.Empty;

        /// <summary>
        /// Default maximum cyclic GOOSE publication time
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int MaxTime = 10000;

        /// <summary>
        /// Default minimum change driven subsequent GOOSE publications
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int MinTime = 1;

        /// <summary>
        /// Default profile related VLAN ID
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VLANId = "001";

        /// <summary>
        /// Default profile related VLAN priority
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VLANPriority = String.Empty;
    }

    /// <summary>
    /// SCL ReportControlBlock element settings presets
    /// </summary>
    public class ReportPresets
    {
        /// <summary>
        /// Upper limit for data set entries per report control block.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int MaxFCDA = 100;
    }

    /// <summary>
    /// SCL Subnetwork element settings presets
    /// </summary>
    public class SubnetworkPresets
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SubnetworkMask = "255.255.255.0";
        /// <summary>
        /// Written with the fixed Mb/s multiplier used in ChangeSclItemProperty, so 100 means 100
        /// Mb/s.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Bitrate = 100;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Type = "8-MMS";
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PrivateAddressType = "IP";
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AutoAddressStartAddress = "172.16.0.1";
    }
}
