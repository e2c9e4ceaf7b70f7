/*
 * DOEntry identifies a data object by IED, access point, logical device instance, LN and DO names.
 * It is filled either directly or by walking up the parents of an SCL logical node. Ordering,
 * equality and hashing use the IED, LdInst, LnName and DoName but never the access point.
 * AllocDAEntry adds a data attribute name, application data, a source/destination flag and a
 * destination address. It renders whichever side it describes as slash-separated ReporterEntry
 * text, and sorts by application type, then application name, then sources before destinations,
 * then that text.
 */
namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
	using System;

	internal class DOEntry : IComparable
	{
		private bool m_singleAp = false;
		private string m_iedName = string.Empty;
		private string m_apName = string.Empty;
		private string m_ldInst = string.Empty;
		private string m_lnName = string.Empty;
		private string m_doName = string.Empty;

		public bool ApIsSingle
		{
			get { return m_singleAp; }
			set {m_singleAp = value;}
		}
		public string IedName
		{
			get { return m_iedName; }
			set {m_iedName = value;}
		}
		public string ApName
		{
			get { return m_apName; }
			set {m_apName = value;}
		}
		public string LdInst
		{
			get { return m_ldInst; }
			set {m_ldInst = value;}
		}
		public string LnName
		{
			get { return m_lnName; }
			set {m_lnName = value;}
		}
		public string DoName
		{
			get { return m_doName; }
			set {m_doName = value;}
		}
		public DOEntry()
		{
		}
		/// <summary>
		/// Creates a new instance of type DOEntry.
		/// </summary>
		/// <param name="p_iedName">IedName</param>
		/// <param name="p_apName">ApName</param>
		/// <param name="p_ldInst">LdInst</param>
		/// <param name="p_lnName">LnName</param>
		/// <param name="p_doName">DoName</param>
		public DOEntry(string p_iedName, string p_apName, string p_ldInst, string p_lnName, string p_doName)
		{
			m_iedName = p_iedName;
			m_apName = p_apName;
			m_ldInst = p_ldInst;
			m_lnName = p_lnName;
			m_doName = p_doName;
		}
		/// <summary>
		/// Creates a new instance of type DOEntry.
		/// </summary>
		/// <param name="lnBase">Scl<BR>
		/// Neaded to get all other values like iedName, apName ....</param>	
		public DOEntry(Siemens.Garlalin.SclNET.SclLNBase lnBase)
		{
			m_singleAp = false;
			m_iedName = string.Empty;
			m_apName = string.Empty;
			m_ldInst = string.Empty;
			m_lnName = string.Empty;
			m_doName = string.Empty;

			if(lnBase == null)
				return;

			// The IED, logical device and access point are looked up among the ancestors of the
			// logical node; if one is missing the constructor returns early.
			Siemens.Garlalin.SclNET.SclIED sclIED = lnBase.get_Parent(Siemens.Garlalin.SclNET.SclClassIdNet.IED) as Siemens.Garlalin.SclNET.SclIED;
			// Without an IED ancestor every field keeps its empty default.
			if(sclIED == null)
				return;
			
			this.m_iedName = sclIED.name;
			if(sclIED.AccessPointCount>1)
				this.m_singleAp = true;

			Siemens.Garlalin.SclNET.SclLDevice sclLDevice = lnBase.get_Parent(Siemens.Garlalin.SclNET.SclClassIdNet.LDevice) as Siemens.Garlalin.SclNET.SclLDevice;
			// From here on an early return leaves IedName set but ApName, LdInst and LnName empty.
			if(sclLDevice == null)
				return;

			Siemens.Garlalin.SclNET.SclAccessPoint sclAccessPoint = lnBase.get_Parent(Siemens.Garlalin.SclNET.SclClassIdNet.AccessPoint) as Siemens.Garlalin.SclNET.SclAccessPoint;
			if(sclAccessPoint == null)
				return;

			// These three are assigned only once the IED, logical device and access point have all
			// been found, so they are either all filled or all empty.
			this.m_apName = sclAccessPoint.name;
			this.m_ldInst = sclLDevice.inst;
			this.m_lnName = lnBase.Id;	

		}

		/// <summary>
		/// Creates a new instance of type DOEntry.
		/// </summary>
		/// <param name="lnBase">Scl<BR>
		/// Neaded to get all other values like iedName, apName ....</param>	
		/// <param name="doName">The DO name.</param>	
		public DOEntry(Siemens.Garlalin.SclNET.SclLNBase lnBase, string doName):
			this(lnBase)
		{
			// The chained constructor runs first, so DoName is set even when the parent lookup
			// returned early.
			this.m_doName = doName;
		}

		/// <summary>
		/// Returns 0 for the same instance, and a positive value for null or a non-DOEntry so those
		/// sort after real entries. Fields are compared in the order IED, LdInst, LnName, DoName,
		/// and the first difference decides.
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			if (obj == this)
				return 0; 
			if(obj == null)
				return 1;

			DOEntry tmp= obj as DOEntry;

			if(tmp == null)
				return 1;

			int result= m_iedName.CompareTo(tmp.IedName);
			if(result!=0)
				return result;

			result =m_ldInst.CompareTo(tmp.LdInst);
			if(result!=0)
				return result;

			result =m_lnName.CompareTo(tmp.LnName);
			if(result!=0)
				return result;
			return m_doName.CompareTo(tmp.DoName);
		}
		public override bool Equals(object obj)
		{
			// Equality follows the ordering, so two entries that differ only in ApName or
			// ApIsSingle are equal.
			return (CompareTo(obj) == 0);
		}

		public override int GetHashCode()
		{
			// Hashes exactly the fields CompareTo uses, so equal entries share a hash. With no
			// separator, "AB"+"C" and "A"+"BC" give the same string.
			string tmp = m_iedName + m_ldInst  + m_lnName + m_doName;
			return tmp.GetHashCode();
		}


	}
	internal class AllocDAEntry : DOEntry , IComparable
	{
		private bool m_isSource = false;
		private string m_daName= string.Empty;
		private string m_applicationName= string.Empty;
		private string m_subnet= string.Empty;
		private Siemens.Fenbelia.IEC61850Logic.SyskonObjects.ApplicationType m_applicationType = Siemens.Fenbelia.IEC61850Logic.SyskonObjects.ApplicationType.UnknownApplication;
		private bool m_destSingleAP = false;
		/// <summary>
		/// Stays null when the constructor gets neither a non-empty intAdr nor a destination LN
		/// with a parent. The Destination* getters then return empty strings.
		/// </summary>
		private Siemens.Fenbelia.IEC61850Logic.SclToolkit.IntAdr m_destObject = null;
		private string m_destIEDName= string.Empty;
		private string m_destAPName= string.Empty;
		private string m_garlalinText= string.Empty;

		public bool IsSource
		{
			get { return m_isSource; }
			set {m_isSource = value;}
		}
		public string DaName
		{
			get { return m_daName; }
			set {m_daName = value;}
		}
		public string ApplicationName
		{
			get { return m_applicationName; }
			set {m_applicationName = value;}
		}
		public string Subnet
		{
			get { return m_subnet; }
			set {m_subnet = value;}
		}
		public Siemens.Fenbelia.IEC61850Logic.SyskonObjects.ApplicationType ApplicationType
		{
			get { return m_applicationType; }
			set {m_applicationType = value;}
		}
		public bool DestinationAPIsSingle
		{
			get { return m_destSingleAP; }
			set {m_destSingleAP = value;}
		}
		public string DestinationDAName
		{
			get {
				if(this.m_destObject!=null)
					return this.m_destObject.DA; 
				return string.Empty;
			}
		}
		public string DestinationDOName
		{
			get {
				if(this.m_destObject!=null)
					return this.m_destObject.DO; 
				return string.Empty;
			}
		}
		public string DestinationLnName
		{
			get {
				if(this.m_destObject!=null)
					return this.m_destObject.LN; 
				return string.Empty;
			}
		}
		public string DestinationLdInst
		{
			get {
				if(this.m_destObject!=null)
					return this.m_destObject.LDevice; 
				return string.Empty;
			}
		}
		public string DestinationIEDName
		{
			get { return m_destIEDName; }
			set {m_destIEDName = value;}
		}
		public string DestinationAPName
		{
			get { return m_destAPName; }
			set {m_destAPName = value;}
		}
		public string GARLALINText
		{
			get { return m_garlalinText; }
			set {m_garlalinText = value;}
		}
		/// <summary>
		/// Builds the source path from the inherited names or the destination path from
		/// m_destObject, then appends the text in brackets. Example: a source with IedName "IED1",
		/// ApIsSingle true, LdInst "LD0", LnName "LLN0", DoName "Mod" and text "x" gives
		/// "IED1/LD0/LLN0/Mod  ( x )".
		/// </summary>
		public string ReporterEntry
		{
			get {
				System.Text.StringBuilder tmp = new System.Text.StringBuilder();
				if(IsSource)
				{
					this.AddWithSeparator(tmp,IedName);
					// The access point name is appended only when ApIsSingle is false.
					if(!ApIsSingle)
						this.AddWithSeparator(tmp,ApName);
					this.AddWithSeparator(tmp,LdInst);
					this.AddWithSeparator(tmp,LnName);
					this.AddWithSeparator(tmp,DoName);
				}
				if(!IsSource)
				{
					// Appended without a separator. If it is empty, the next part also gets no
					// leading slash, because the builder is still empty.
					tmp.Append(DestinationIEDName);
					if(!this.DestinationAPIsSingle)
						this.AddWithSeparator(tmp,DestinationAPName);
					this.AddWithSeparator(tmp,DestinationLdInst);
					this.AddWithSeparator(tmp,DestinationLnName);
					this.AddWithSeparator(tmp,DestinationDOName);
				}

				if(GARLALINText!=string.Empty)
				{
					tmp.Append("  ( " + GARLALINText + " )");
				}

				return tmp.ToString();
				
			}
		}
		/// <summary>
		/// Creates a new instance of type AllocDAEntry.
		/// </summary>
		/// <param name="p_lnBase">LNBase<BR>
		/// LNBase applicable for source and destination</param>
		/// <param name="p_doName">DOName<BR>
		/// With sub DO names, separated by "."</param>
		/// <param name="p_daName">DAName<BR>
		/// With sub DA names, separated by "."</param>
		/// <param name="p_destIEDName">Destination IED Name</param>
		/// <param name="intAdr">Destination intAdr</param>
		/// <param name="p_applicationName">ReporterEntry.ApplicationName</param>
		/// <param name="p_applicationType">ReporterEntry.ApplicationType</param>
		/// <param name="p_subnet">ReporterEntry.Subnet</param>
		/// <param name="p_garlalinText">GARLALIN text</param>
		/// <param name="isSource">True if the entry describes a source</param>
		/// <param name="destLnBase">Destination LNBase, used if intAdr is empty</param>
		public AllocDAEntry(
			Siemens.Garlalin.SclNET.SclLNBase p_lnBase,
			string p_doName, 
			string p_daName, 
			string p_destIEDName,
			string intAdr,
			string p_applicationName, 
			Siemens.Fenbelia.IEC61850Logic.SyskonObjects.ApplicationType p_applicationType, 
			string p_subnet, 
			string p_garlalinText, 
			bool isSource,
			Siemens.Garlalin.SclNET.SclLNBase destLnBase):
			base(p_lnBase, p_doName)
		{
			m_daName = p_daName;
			m_applicationName = p_applicationName;
			m_applicationType = p_applicationType;
			// A non-empty intAdr string takes precedence over destLnBase.
			if(intAdr!=string.Empty)
			{
				m_destObject=new Siemens.Fenbelia.IEC61850Logic.SclToolkit.IntAdr(intAdr);
			}
			else
				if(destLnBase!=null && destLnBase.Parent!=null)
			{
				m_destObject=new Siemens.Fenbelia.IEC61850Logic.SclToolkit.IntAdr(destLnBase.Id);
				// LDevice and LN are overwritten after construction, using the parent's Id and the
				// LN's Id, whatever the constructor parsed.
				m_destObject.LDevice = destLnBase.Parent.Id; 
				m_destObject.LN = destLnBase.Id;
			}
			m_destIEDName = p_destIEDName;
			m_garlalinText = p_garlalinText;
			m_subnet = p_subnet;
			m_isSource = isSource;
		}

		/// <summary>
		/// Adds a slash only when both the builder and the new part are non-empty. Empty parts are
		/// skipped, so the result never has a leading or doubled slash.
		/// </summary>
		private void AddWithSeparator(System.Text.StringBuilder str, string add)
		{
			if(str.Length != 0 && add.Length != 0)
				str.Append("/");

			if(add.Length != 0)
				str.Append(add);
		}
		/// <summary>
		/// Unlike the base class, this also compares DaName, and it uses ordinal ==. IsSource,
		/// application and destination fields are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			AllocDAEntry tmp=obj as AllocDAEntry;
			if(tmp == null)
				return false;

			return ( IedName == tmp.IedName && LdInst == tmp.LdInst && LnName == tmp.LnName && DoName == tmp.DoName && m_daName == tmp.DaName);
		}

		public override int GetHashCode()
		{
			// The base hash covers a subset of the fields Equals compares, so equal entries still
			// hash alike.
			return base.GetHashCode();
		}

		public override int CompareTo(object obj)
		{
			if (obj == this)
				return 0; 
			// A null or a non-AllocDAEntry becomes null here and yields 1, placing such objects
			// after this entry.
			AllocDAEntry tmp= obj as AllocDAEntry;

			if(tmp == null)
				return 1;

			int result= this.ApplicationType.CompareTo(tmp.ApplicationType);
			if(result!=0)
				return result;

			result =ApplicationName.CompareTo(tmp.ApplicationName);
			if(result!=0)
				return result;

			// When both entries describe the same side, their ReporterEntry strings decide the
			// order. Otherwise the source sorts first, e.g. a source against a destination of the
			// same application returns -1.
			if((this.IsSource == true && tmp.IsSource == true)|| (this.IsSource == false && tmp.IsSource == false ))
				return ReporterEntry.CompareTo(tmp.ReporterEntry);

			if(this.IsSource == true)
				return -1;

			return 1;

		}

	}

}
