using System;
using Siemens.Garlalin.SclNET;
using Siemens.Garlalin.Scl;

namespace Siemens.Garlalin.SclNET
{
   /// <summary>
   /// Element kinds of the configuration model. Every value is written out, so adding or moving a
   /// member cannot renumber the others. The groups run 0 to 7 for general XML items, 8 to 111 for
   /// containers and 112 to 123 for references, with no gaps.
   /// 124 to 126 stand after the references: added later, outside these groups.
   /// </summary>
   public enum SclClassIdNet
   {
	//General Xml classes
		NONE					=0,		//UNDEFINED
		CONTAINER				=1,		//SCL container class for all container classses
		FILE					=2,		//SCL file
		REMARK					=3,		//SCL File remark
		VALUE					=4,		//Scl Value
		EMPTY_TAG				=5,		//empty START_TAG - END_TAG
		REF						=6,		//SCL reference class
		_xml					=7,		//SCL xml container, only for internal purpose

//SCL container classes

		AccessControl			=8,		//Scl AccessControl
		AccessPoint				=9,		//Scl AccessPoint
		Address					=10,	//Scl Address
		Association				=11,	//Scl Association
		Authentication			=12,	//Scl Authentication
		BDA						=13,	//Scl BDA ( Binary Data Attribute)
		Bay						=14,	//Scl Bay
		BitRate					=15,	//Scl BitRate
		ClientLN				=16,	//Scl ClientLN
		Communication			=17,	//Scl Communication
		ConductingEquipment		=18,	//Scl ConductingEquipment
		ConfDataSet				=19,	//Scl ConfDataSet
		ConfLNs					=20,	//Scl ConfLNs
		ConfLogControl			=21,	//Scl ConfLOgControl
		ConfReportControl		=22,	//Scl ConfReportControl
		ConfSG					=23,	//Scl ConfSG
		ConnectedAP				=24,	//Scl ConnectedAP
		ConnectivityNode		=25,	//Scl ConnectivityNode
		DA						=26,	//Scl DA
		DABase					=27,	//Scl DABase
		DAI						=28,	//Scl DAI
		DAType					=29,	//Scl DATYPE
		DIBase					=30,	//Scl DIBase
		DO						=31,	//Scl DO
		DOBase					=32,	//Scl DOBase
		DOI						=33,	//Scl DOI
		DOType					=34,	//scl DOType
		DataObjectDirectory		=35,	//Scl DataObjectDirectory
		DataSet					=36,	//Scl DataSet
		DataSetDirectory		=37,	//Scl DataSetDirectory
		DataTypeTemplates		=38,	//Scl DataTypeTemplate
		DynAssociation			=39,	//Scl DynAssociation
		DynDataSet				=40,	//Scl DynDataSet
		EnumType				=41,	//Scl EnumType
		EnumVal					=42,	//Scl EnumVal
		ExtRef					=43,	//Scl ExtRef
		FCDA					=44,	//Scl FCDA
		FileHandling			=45,	//Scl FileHandling
		Function				=46,	//Scl Function
		GOOSE					=47,	//Scl GOOSE
		GSE						=48,	//Scl GSE
		GSEControl				=49,	//Scl GSEControl
		GSEDir					=50,	//Scl GSEDir
		GSESettings				=51,	//Scl GSESettings
		GSSE					=52,	//SCL GSSE
		GeneralEquipment		=53,	//Scl GeneralEquipment
		GetCBValues				=54,	//SCL GetCBValue
		GetDataObjectDefinition	=55,	//SCL GetDataObjectDefinition;
		GetDataSetValue			=56,	//Scl GetDataSetValue
		GetDirectory			=57,	//Scl GetDirectory
		Header					=58,	//Scl Header
		History					=59,	//Scl History
		Hitem					=60,	//Scl Hitem
		IED						=61,	//Scl IED
		IEDName					=62,	//Scl IEDName
		Inputs					=63,	//Scl Inputs
		LDevice					=64,	//Scl LDevice
		LN						=65,	//Scl LN
		LN0						=66,	//Scl LN0
		LNBase					=67,	//Scl LNBase
		LNode					=68,	//Scl LNode
		LNodeType				=69,	//Scl LNodeType
		Log						=70,	//Scl Log
		LogControl				=71,	//Scl LogControl
		LogSettings				=72,	//Scl LogSettings
		MaxTime					=73,	//Scl MaxTime
		MinTime					=74,	//Scl MinTime
		OptFields				=75,	//Scl OptFields
		P						=76,	//Scl P
		PhysConn				=77,	//Scl PhysConn
		PowerTransformer		=78,	//Scl PowerTransformer
		Private					=79,	//Scl Private
		ReadWrite				=80,	//Scl ReadWrite
		ReportControl			=81,	//Scl ReportControl
		ReportSettings			=82,	//Scl ReportSettings
		RptEnabled				=83,	//Scl RptEnabled
		SCL						=84,	//Scl class
		SCLControl				=85,	//Scl SCLControl
		SDI						=86,	//Scl SDI
		SDO						=87,	//Scl SDO
		SGEdit					=88,	//Scl SGEdit
		SMV						=89,	//Scl SmpValues
		SMVSettings				=90,	//Scl SMVSettings
		SampledValueControl		=91,	//Scl SampledValueControl
		Server					=92,	//Scl Server
		Services				=93,	//Scl Services
		SetDataSetValue			=94,	//Scl SetDataSetValue
		/// <summary>
		/// References begin right after VoltageLevel at 111, so a new container kind cannot take
		/// 112 without shifting every reference value.
		/// </summary>
		SettingControl			=95,	//Scl SettingControl
		SettingGroups			=96,	//Scl SettingGroups
		SmpRate					=97,	//Scl SmpRate
		SmvOpts					=98,	//Scl SmvOpts
		SubEquipment			=99,	//Scl SubEquipment
		SubFunction				=100,	//Scl SubFunction
		SubNetwork				=101,	//Scl SubNetwork
		Substation				=102,	//Scl Substation
		TapChanger				=103,	//Scl TapChanger
		Terminal				=104,	//Scl Terminal
		Text					=105,	//Scl Text
		TimerActivatedControl	=106,	//Scl TimerActivatedControl
		TransformerWinding		=107,	//Scl TransformerWinding
		TrgOps					=108,	//Scl TrgOps
		Val						=109,	//Scl Val
		Voltage					=110,	//Scl Voltage
		VoltageLevel			=111,	//Scl VoltageLevel

//SCL reference classses
		APRef					=112,	//Scl APRef
		ConNodeRef				=113,	//Scl ConNodeRef
		DATypeRef				=114,	//Scl DATypeRef
		DOTypeRef				=115,	//Scl DOTypeRef
		DataSetRef				=116,	//Scl DataSetRef
		EnumTypeRef				=117,	//Scl EnumTypeRef
		FCDA_LNRef				=118,	//Scl FCDA_LNRef
		GSEControlRef			=119,	//Scl GSEControlRef
		IEDRef					=120,	//Scl IEDRef
		LNRef					=121,	//Scl LNRef
		LNodeTypeRef			=122,	//Scl LNodeTypeRef
		SampledValueControlRef	=123,	//Scl SampledValueControlRef
		NeutralPoint			=124,	//Scl NeutralPoint
		PowerSystemResource		=125,	//Scl PowerSystemResource
		IedManufacturers		=126,	//IedManufacturers
	}

	/// <exclude />
	public enum SclErrorNet
	{
		Ok					=0,	//no error detected
		IO					=1 ,//...Windows based error, errno contains the error value. use ::sprintf to get the error message
		XmlParser			=2 ,//...Xml Parser error
		IdRef				=3 ,//...Id not found error, this occurs when for instance a reference can not be resolved because an element can not be located by its id
		Value				=4 ,//...Value not allowed
		ValueFormat			=5 ,//...Value has wrong format
		ValueSet			=6 ,//...Value is preset, query to value will result in this.
		WrongType			=7 ,//...Value given is of wrong type
		OperationNotAllowed	=8 ,//...Operation not allowed, eg. to much subelement in a certain SCL element context
		MemLength			=9 ,//...Not enough memory
		WrongClassMode		=10,//...Wrong class, assignment to for example a reference is not allowed
		DataNotFound		=11,//...Data not found, eg. when trying to access not existing SCL file name
		DataEndReached		=12,//...No data found, this is not used to specifiy an error but more for returning codes while searching
		Trace				=13,//...This is no error its a message used for Tracing
		Other				=14 //...Others error

	}

	/// <exclude />
	public class SclChildInfoNet
	{
		public SclClassIdNet ClassId;
		public SclNameIdNet NameId;
		public Boolean Siemens;
		public int Min;
		public int Max;
	}

	/// <exclude />
	[Serializable]
	public class SclDALinkNet
	{
		/// <summary>
		/// The class is [Serializable], so any field added here must be of a serializable type, or
		/// serializing an instance throws.
		/// </summary>
		public SclValueIdNet SourceDA;
		public SclValueIdNet TargetFC;
		public SclValueIdNet TargetDA;
	}

	/// <exclude />
	[Serializable]
	public class SclFCDANet
	{
		/// <summary>
		/// Marked [Serializable] as well, so the same rule holds for any field added here.
		/// </summary>
		public SclValueIdNet FC;
		public SclValueIdNet DA;
	}

	public partial class SclLinkInfos
	{
	}

	/// <exclude />
	public class SclSchemaInfo
	{
		private static SclSchemaInfo m_instance;
		unsafe private CSclSchemaInfo* m_pScl;
		
		/// <summary>
		/// Internal, so only code in this assembly can create an instance. The native pointer is
		/// taken from Module.GetSchemaInfo once, here.
		/// </summary>
		internal unsafe SclSchemaInfo()
		{
			 m_pScl = Module.GetSchemaInfo();             
		}
	}

    /// <exclude />
	public class SclTextRefNet
	{
		/// <summary>
		/// Sid is signed 16-bit (-32768 to 32767) while Nr is unsigned (0 to 65535), so a value
		/// copied between them can change meaning; Nr 40000, for example, does not fit in Sid.
		/// </summary>
		public System.Int16			Sid;
		public System.UInt16		Nr;
	}

	/// <exclude />
	public partial class SclSipText
	{
		unsafe private CSclSipText *m_pSclSipText;
	}

}
