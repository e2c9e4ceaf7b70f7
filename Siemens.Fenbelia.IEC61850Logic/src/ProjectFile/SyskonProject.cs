/*
 * Describes the XML layout of a project file for XmlSerializer. The root element holds one station
 * record, a list of IED records each with its own IP settings, and a shutdown flag. The root sits
 * in its own namespace, while every child element is written unqualified. The IED array is written
 * as repeated IED elements with no wrapping element, so the default empty array writes none. A
 * bool or date that has a companion ...Specified field marked XmlIgnore is written only when that
 * companion is true, and the serializer sets the companion when it reads the element; every such
 * companion starts false.
 */
using System;
using System.Xml.Serialization;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.ProjectFile
{
    // REMARK: 
    // If this page class is changed, look from time to time if the xsd file is still compatible with the xml file that is serialized from objects of this class.
    // NOTE: Don't forget the G3, too..

    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="Siemens.Fenbelia.Syskon", IsNullable=false)]
    public class SyskonProject {
        /// <remarks/>
        [System.Xml.Serialization.XmlNamespaceDeclarationsAttribute()]
        public System.Xml.Serialization.XmlSerializerNamespaces xmlns=new System.Xml.Serialization.XmlSerializerNamespaces();

        /// <summary>
        /// Written as the xsi:schemaLocation attribute on the root element. Its value pairs a
        /// namespace name with a schema file name, separated by a space, so a validating reader can
        /// locate the schema beside the file. If the namespace in the root attribute changes, the
        /// first half of this value must change with it, or the hint names the wrong namespace. The
        /// xmlns field above holds namespace declarations, and any prefix added to it is declared
        /// on the root element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("schemaLocation", Namespace="http://www.w3.org/2001/XMLSchema-instance")]
        public string schemaLocation="Siemens.Fenbelia.Syskon SyskonProjectFileSchema.xsd";

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StationInfo IEC61850Station=new StationInfo();

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("IED", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IedInfo[] IED=new IedInfo[0];

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool GracefullyShutdown=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool GracefullyShutdownSpecified=false;
    }

    /// <remarks/>
    public class StationInfo{
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManagerObjectType ObjectType=ManagerObjectType.NotSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HierName;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ObjectName;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ObjectID;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Path;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime Date;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool DateSpecified=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool SCDImportPossible=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool SCDImportPossibleSpecified=false;

    }

    /// <remarks/>
    public class IedInfo {
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name=string.Empty;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HierName=string.Empty;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IedId=string.Empty;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ObjectName=string.Empty;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string ObjectID=string.Empty;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ManagerObjectType ObjectType=ManagerObjectType.NotSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Path=string.Empty;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime Date;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool DateSpecified=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool ExplicitUserImport=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool ExplicitUserImportSpecified=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool NeedUpdate=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool NeedUpdateSpecified=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool NeedReimport=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool NeedReimportSpecified=false;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IPInfo IPInfo=new IPInfo();
    }

    /// <remarks/>
    public class IPInfo {
        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IPAddress=string.Empty;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SubnetMask=string.Empty;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string StandardGateway=string.Empty;
    }
}
