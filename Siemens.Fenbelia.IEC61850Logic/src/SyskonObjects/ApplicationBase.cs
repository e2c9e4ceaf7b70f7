using System;
using System.Collections;
using System.Collections.Specialized;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Helper class for better encapsulation
	/// </summary>
	public abstract class ApplicationBase
	{
		/// <summary>
		/// Joins the parts of an application name built by Create3rdPartyApplicationName, which
		/// writes the same "." literal rather than this constant.
		/// </summary>
		public const string OtherApplicationNameSeparator = ".";
		protected SclPrivate m_Priv = null;
		/// <summary>
		/// Standard constructor
		/// </summary>
		protected ApplicationBase()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="priv"></param>
		protected ApplicationBase(SclPrivate priv)
		{
			m_Priv = priv;
		}

		#region public Methods
		/// <summary>
		/// Generates a string for displaying in the explorer based on the available Name, Description and Text properties
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Any part that is null is concatenated as an empty string, so the result still shows
			// both " - " separators.
			return Name + " - " + Description + " - " + Text;
		}

		/// <summary>
		/// Access to the SubnetworkName
		/// </summary>
		public string SubnetworkName
		{
			get
			{
				// Applications without a subnetwork (the report list returned for a null subnet)
				// give an empty name instead of throwing.
				if (null == Subnetwork)
				{
					return String.Empty;
				}
				return Subnetwork.name;
			}
		}

		/// <summary>
		/// Getter to find out, whether application is a GOOSE application, without having to cast the instance
		/// </summary>
		public bool IsGOOSE
		{
			get
			{
				// A zero AppType also counts as GOOSE, so an application whose type was never set
				// is treated as GOOSE.
				return AppType == 0 || AppType == ApplicationType.GooseSiemensApplication;
			}
		}

		/// <summary>
		/// Getter to find out, if the application is a Report, without having to cast the instance
		/// </summary>
		public bool IsReport
		{
			get
			{
				return AppType == ApplicationType.Report3rdPartyApplication || AppType == ApplicationType.ReportSiemensApplication;
			}
		}

		/// <summary>
		/// Collects all non-deletable allocations, i.e. those with an existing source and pseudo-source
		/// </summary>
		public ArrayList NonDeletableAllocs
		{
			get
			{
				ArrayList tmp = new ArrayList();
				foreach (Allocation alloc in Allocations)
				{
					// An allocation is kept only if it has a source and that source may not be
					// deleted; those without a source are always left out.
					if ((!alloc.SourceDeletable)
						&& alloc.HasSource)
					{
						tmp.Add(alloc);
					}
				}

				return tmp;
			}
		}

		internal LConnection[] NormLConnections
		{
			get
			{
				// Each data set contributes its own connections, tagged with this application's
				// name and subnetwork name; the subnetwork name is empty when there is no
				// subnetwork.
				ArrayList result = new ArrayList();

				SclDataSet[] dataSets = DataSets;
				string appName = Name;
				string subnetName = Subnetwork == null ? string.Empty : Subnetwork.name;
				foreach (SclDataSet dataSet in dataSets)
				{
					result.AddRange(DataSetTools.GetLConnections(dataSet, appName, subnetName));
				}

				return (LConnection[]) result.ToArray(typeof(LConnection));
			}
		}

		internal LConnection[] NormLConnectionsSubnetIndependent
		{
			get
			{
				// Same as NormLConnections, but passes null as the subnetwork name, so matching
				// does not depend on the subnetwork.
				ArrayList result = new ArrayList();

				SclDataSet[] dataSets = DataSets;
				string appName = Name;
				foreach (SclDataSet dataSet in dataSets)
				{
					result.AddRange(DataSetTools.GetLConnections(dataSet, appName, null));
				}

				return (LConnection[]) result.ToArray(typeof(LConnection));
			}
		}
		/// <summary>
		/// Collection of all LConnections
		/// </summary>
		internal LConnection[] LConnections
		{
			get
			{
				ArrayList result = new ArrayList();

				// Norm connections come first and private connections follow, and callers get them
				// in that order.
				result.AddRange(NormLConnections);
				result.AddRange(PrivateLConnections);

				return (LConnection[]) result.ToArray(typeof(LConnection));
			}
		}
		/// <summary>
		/// Collection of all LConnections
		/// </summary>
		internal LConnection[] LConnectionsSubnetworkIndependent
		{
			get
			{
				ArrayList result = new ArrayList();

				// Only the norm part ignores the subnetwork; the private connections are still the
				// ones matched by application and subnetwork name.
				result.AddRange(NormLConnectionsSubnetIndependent);
				result.AddRange(PrivateLConnections);

				return (LConnection[]) result.ToArray(typeof(LConnection));
			}
		}
		/// <summary>
		/// Allocations associated with this application
		/// </summary>
		public Allocation[] Allocations
		{
			get
			{
				return AllocTools.GetAllocations(this);
			}
		}
		#endregion Public Methods

		/// <summary>
		/// Returns the (internal) IED Container
		/// </summary>
		/// <returns></returns>
		public SclContainer GetRepresentationElement()
		{
			return m_Priv;
		}
		/// <summary>
		/// Renames the content of the destination private objects in all LConnections
		/// </summary>
		/// <param name="newName">The name the content element is to be given</param>
		/// <param name="index">The index of the content element to rename</param>
		/// <returns></returns>
		public bool RenameDestinationPrivatesContent(string newName, int index)
		{
			// Only positions 0 and 3 of the private content are renamed here; any other index
			// changes nothing and returns false.
			switch (index)
			{
				case 0: //SourceAP
				case 3: //SourceApplicationName
					// Only connections whose destination is a private are rewritten; connections
					// ending in an ExtRef are skipped.
					foreach (LConnection conn in PrivateLConnections)
					{
						if ((conn.Destination is SclPrivate) == false)
						{
							continue;
						}
						SclPrivate priv = (SclPrivate) conn.Destination;
						string[] split = PrivateTools.Split(priv.Content);
						// Assumes the split content has more than index entries; content that is
						// too short makes this throw.
						split[index] = newName;
						priv.Content = PrivateTools.ComposeContent(split);
					}
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Renames the content of ExtRef with the corresponding indices
		/// </summary>
		/// <param name="newName">The name the content element is to be given</param>
		/// <param name="index">The index of the content element to rename</param>
		/// <returns></returns>
		public bool RenameExtRefPrivatesContent(string newName, int index)
		{
			switch (index)
			{
				// Only positions 1 and 2 apply to the private that belongs to an ExtRef; any other
				// index returns false.
				case 2: //Ln Data
				case 1: //Name of AP on subscriber side
					foreach (LConnection conn in NormLConnections)
					{
						// Only destinations that are ExtRefs are handled, because only those have
						// a corresponding private to rewrite.
						if (conn.Destination == null || conn.Destination.ClassId != SclClassIdNet.ExtRef)
						{
							continue;
						}
						SclPrivate priv = SclObjectFinder.GetCorrespondingPrivateForExtRef((SclExtRef) conn.Destination, null, null);
						if (priv != null)
						{
							string[] split = PrivateTools.Split(priv.Content);
							split[index] = newName;
							priv.Content = PrivateTools.ComposeContent(split);
						}
					}
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// Looks, whether drag&drop is to be allowed.
		/// </summary>
		/// <param name="alloc">The source to the destination, where the allocation is to be dragged to</param>
		/// <returns></returns>
		public bool IsDropAllowed(Allocation alloc)
		{
			// An allocation with no source creates a new entry with a null source path, so it can
			// always be dropped.
			if (!alloc.HasSource)
			{
				return true; //normalfall, anlegen eines skos mit sourcepath == null
			}
			if (IsSiemensApplication)
			{
				return true;
			}

			SclDataSet sourceDataSet = null;
			// Only the first connection of the allocation and the first data set of this
			// application are compared.
			if (alloc.LConnections.Length > 0 && alloc.LConnections[0].FCDA != null)
			{
				sourceDataSet = alloc.LConnections[0].FCDA.Parent as SclDataSet;
			}
			SclDataSet destinationDataSet = null;
			if (DataSets.Length > 0)
			{
				destinationDataSet = DataSets[0];
			}
			// Two null data sets compare as equal, so a drop is allowed when neither side has a
			// data set.
			return sourceDataSet == destinationDataSet; //cross-app allocation not allowed, apart from some infact 3rd party app types
		}
		/// <summary>
		/// Returns all sending APNames for this application.
		/// </summary>
		public ArrayList SiemensSendingAccessPointsNames
		{
			get
			{
				// Each access point name is listed only once, in the order its first data set is
				// found.
				ArrayList apNames = new ArrayList();
				foreach(SclDataSet dataSet in DataSets)
				{	
					SclAccessPoint ap = AccessPointTools.GetParentAccessPoint(dataSet);
					string apName = AccessPointTools.GetNormText(ap);
					if(!apNames.Contains(apName))
					{
						apNames.Add(apName);
					}
				}
				return apNames;
			}
		}

		#region ProtectedMethods
		/// <summary>
		/// Creates the private lconnections from given LNs
		/// </summary>
		/// <param name="lnList">Arraylist of SclLNBase</param>
		/// <returns>Arraylist of LConnection</returns>
		protected ArrayList GetPrivateLConnections(ArrayList lnList)
		{
			ArrayList tmp = new ArrayList();
			// A null list yields an empty list rather than null.
			if (lnList == null)
				return tmp;

			string appName = Name;
			string subnetName = Subnetwork == null ? string.Empty : Subnetwork.name;
			foreach (SclLNBase nextLN in lnList)
			{
				foreach (SclPrivate nextPrivate in nextLN.Privates)
				{
					// Only the LN privates that belong to this application by name and subnetwork
					// become connections; these connections have no FCDA.
					if (PrivateMatchesApplicationSubnetName(nextPrivate, appName, subnetName))
					{
						tmp.Add(new LConnection(null, nextPrivate));
					}
				}
			}
			return tmp;
		}
		
		private bool PrivateMatchesApplicationSubnetName(SclPrivate priv, string appName, string subnetName)
		{
			if (priv.type != "Siemens-Application-IntAdr")
			{
				return false;
			}
			// The private content is parsed into 4 fields: field 0 is the application name and
			// field 3 is the subnetwork name.
			string[] contents = PrivateTools.Parse(priv, 4);
			return contents[0] == appName && contents[3] == subnetName;
		}

		/// <summary>
		/// Static method to retrieve all Siemens applications from a container
		/// </summary>
		/// <param name="cont">container to parse for siemens applications</param>
		/// <returns>array of Application objects</returns>
		protected static ApplicationBase[] CollectSiemensApplications(SclContainer cont)
		{
			ArrayList apps = new ArrayList();
			if (cont == null)
			{
				// Returns null for a null container; otherwise returns an array, which may be
				// empty.
				return null;
			}
			foreach (Scl scl in cont.Children)
			{
				if (scl.ClassId == SclClassIdNet.Private && ((SclPrivate) scl).type == "Siemens-Application")
				{
					SclPrivate priv = (SclPrivate) scl;
					string[] splitted = PrivateTools.Parse(priv, 5);
					// Privates that do not have exactly 5 content fields are skipped silently.
					if (splitted.Length == 5) //check whether certain number of contents is present
					{
						apps.Add(new GooseSiemensApplication(priv));
					}
				}
			}
			return (ApplicationBase[]) apps.ToArray(typeof(ApplicationBase));
		}

		/// <summary>
		/// Changes the specified index's element in the length array to the given value
		/// </summary>
		/// <param name="newString"></param>
		/// <param name="index"></param>
		protected void SetPrivateStringValueByPosition(string newString, int index)
		{
			// A negative index is ignored. An index that is too large for the split content throws
			// an exception.
			if (index < 0)
			{
				return;
			}
			string[] splitted = PrivateTools.Split(m_Priv.Content);
			splitted[index] = newString;
			m_Priv.Content = PrivateTools.ComposeContent(splitted);
		}

		#endregion ProtectedMethods
		#region Static methods
		/// <summary>
		/// Does this subnetwork have any application?
		/// </summary>
		/// <param name="subnet">The subnetwork to check</param>
		/// <returns>true, if it does, false otherwise</returns>
		public static bool HasApplications(SclSubNetwork subnet)
		{
			if (subnet == null)
			{
				return false;
			}

			bool hasApplication = false;
			//check whether there is a siemens application private
			foreach (SclPrivate priv in subnet.Privates)
			{
				if (priv.type == "Siemens-Application")
				{
					hasApplication = true;
					break;
				}
			}
			//check whether there are some GSEs, i.e. GooseSiemensApplications
			if (!hasApplication)
			{
				SclConnectedAP[] conAPs = subnet.ConnectedAPs;
				foreach (SclConnectedAP ap in conAPs)
				{
					if (ap.GSECount > 0)
					{
						hasApplication = true;
						break;
					}
				}
			}
			return hasApplication;
		}

		/// <summary>
		/// Looks, wether the new application name is unique for this application
		/// </summary>
		/// <param name="subnet">The subnet of the application to name</param>
		/// <param name="currentApplication">The application in question</param>
		/// <param name="newApplicationName">The new application name</param>
		/// <returns>True, if name is unique, false otherwise</returns>
		public static bool IsApplicationNameUnique(SclSubNetwork subnet, ApplicationBase currentApplication, string newApplicationName)
		{
			// Only an exactly empty name is rejected here; whitespace is left for other checks. A
			// null name gets past this test.
			if (newApplicationName == string.Empty)
			{
				return false;
			}

			ArrayList names = new ArrayList();
			foreach (ApplicationBase otherAppl in GetApplications(subnet))
			{
				// Every application that shares the current name is skipped, so keeping your own
				// name still counts as unique.
				if (currentApplication.Name == otherAppl.Name)
					continue; //same name as oneself is allowed!
				
				names.Add(otherAppl.Name);
			}
			return !names.Contains(newApplicationName);
		}
		/// <summary>
		/// Get a list of all available gooseApplications
		/// </summary>
		/// <returns>List of all Applications</returns>
		public static ArrayList GetApplications()
		{
			ArrayList gooseApps = new ArrayList();
			// Report applications are listed first, followed by the GOOSE applications of each
			// subnetwork in turn.
			gooseApps.AddRange(ReportApplicationBase.GetApplications());
			SclSubNetwork[] subNets = SubnetworkTools.GetAllSubnetworks();
			foreach (SclSubNetwork subnet in subNets)
			{
				gooseApps.AddRange(GooseApplicationBase.GetApplications(subnet));
			}
			return gooseApps;
		}
		/// <summary>
		/// Get a list of all available gooseApplications for the selected subnetwork
		/// </summary>
		/// <param name="subnet">subnet from which apps should be returned</param>
		/// <returns>List of all Applications of the specified subnetwork</returns>
		public static ArrayList GetApplications(SclSubNetwork subnet)
		{
			// A null subnet means report applications, which are not tied to a subnetwork.
			if (null == subnet)
				return ReportApplicationBase.GetApplications();
			return GooseApplicationBase.GetApplications(subnet);
		}

		/// <summary>
		/// Return a ApplicationBase object according to the name (SubsystemName, GooseControlName, AppID) of the demanded application
		/// </summary>
		/// <param name="subnet">The subnet of the application to name</param>
		/// <param name="demandedAppName">Search name</param>
		/// <returns>ApplicationBase with the searched name</returns>
		public static ApplicationBase GetApplicationByName(SclSubNetwork subnet, string demandedAppName)
		{
			foreach (ApplicationBase appl in GetApplications(subnet))
			{
				// If several applications share a name, the first match in list order is returned.
				if (appl.Name == demandedAppName)
				{
					return appl;
				}
			}
			return null;
		}

		/// <summary>
		/// Creates the to be internal name for the gooseCB created from 3rd party via datasets
		/// </summary>
		/// <param name="gseControl">gseControl in the gooseMessage</param>
		/// <returns>Application Name</returns>
		public static string Create3rdPartyApplicationName(SclGSEControl gseControl)
		{
			if (gseControl == null || gseControl.RefDataSet == null)
			{
				// A control block with no referenced data set gives an empty name instead of
				// throwing.
				return string.Empty;
			}
			return Create3rdPartyApplicationName(gseControl.RefDataSet, gseControl.name);
		}

		/// <summary>
		/// Creates the to be internal name for the reportCB created from 3rd party via datasets
		/// </summary>
		/// <param name="reportControl">The reportControl in the gooseMessage</param>
		/// <returns>Application Name</returns>
		public static string Create3rdPartyApplicationName(SclReportControl reportControl)
		{
			if (reportControl == null || reportControl.RefDataSet == null)
			{
				return string.Empty;
			}
			return Create3rdPartyApplicationName(reportControl.RefDataSet, reportControl.name);
		}

		/// <summary>
		/// Creates the to be internal name for the application created from 3rd party via datasets
		/// </summary>
		/// <param name="dataSet"></param>
		/// <returns>Application Name</returns>
		public static string Create3rdPartyApplicationName(SclDataSet dataSet, string cbName)
		{
			if (dataSet == null || cbName == null)
			{
				throw new ArgumentNullException("All parameters must be non-null!");
			}
			SclLNBase ln = dataSet.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
			if (ln == null)
			{
				throw new InvalidOperationException("LNBase not found!");
			}
			SclLDevice ld = dataSet.get_Parent(SclClassIdNet.LDevice) as SclLDevice;
			if (ld == null)
			{
				throw new InvalidOperationException("LDevice not found!");
			}
			SclAccessPoint ap = ld.get_Parent(SclClassIdNet.AccessPoint) as SclAccessPoint;
			if (ap == null)
			{
				throw new InvalidOperationException("AccessPoint not found!");
			}
			// The access point's parent is cast directly to an IED, so any other parent throws
			// InvalidCastException.
			SclIED ied = (SclIED) ap.Parent;
			string ret = ied.name;
			// The access point name is added only when the IED has more than one access point.
			// Example: IED "E1", LD "L", LN "LLN0", CB "G", DS "D" gives "E1.L.LLN0.G.D".
			if (ied.AccessPointCount > 1)
			{
				ret = ret + "." + ap.name;
			}
			ret = ret + "." + ld.inst + "." + ln.Id;
			// An empty control block name leaves out that part, so two dots in a row never appear.
			if (cbName != string.Empty)
			{
				ret = ret + "." + cbName;
			}
			ret = ret + "." + dataSet.name;
			return ret;
		}

		/// <summary>
		/// Parents all ApplicationInfos for a given virtual container
		/// </summary>
		/// <param name="virtContainer">ExtRef, FCDA or private reference on which</param>
		/// <returns></returns>
		public static ArrayList GetApplicationInfos(SclContainer virtContainer)
		{
			if (null == virtContainer)
			{
				return new ArrayList();
			}
			// The overload is chosen by the runtime class because the caller gets a general
			// container; any other class gives an empty list.
			if (virtContainer.IsClass(SclClassIdNet.ExtRef))
			{
				return GetApplicationInfos(virtContainer as SclExtRef);
			}
			if (virtContainer.IsClass(SclClassIdNet.FCDA))
			{
				return GetApplicationInfos(virtContainer as SclFCDA);
			}
			if (virtContainer.IsClass(SclClassIdNet.Private) && (((SclPrivate) virtContainer).type == "Siemens-Application-IntAdr"))
			{
				return GetApplicationInfos(virtContainer as SclPrivate);
			}
			return new ArrayList();
		}

		private static ArrayList GetApplicationInfos(SclExtRef extRef)
		{
			ArrayList infos = new ArrayList();
			if (null == extRef)
			{
				return infos;
			}
			SclLNBase ln = extRef.RefLNBase;
			if (null == ln)
			{
				return infos;
			}
			StringCollection applInfo = SclObjectFinder.GetApplicationNameForExtRef(extRef);
			// When exactly 3 fields are given, they are read as name, subnetwork and type.
			// Otherwise the info is found by following the FCDAs that point to the ExtRef's LN.
			if (applInfo != null && applInfo.Count == 3)
			{
				ApplicationType appType = ApplicationType.UnknownApplication;
				try
				{
					// Matches the enum name without regard to case. A type text that cannot be
					// parsed leaves the type as UnknownApplication.
					appType = (ApplicationType) Enum.Parse(typeof (ApplicationType), applInfo[2], true);
				}
				catch
				{
				}
				ApplicationInfo info = new ApplicationInfo(applInfo[0], appType, applInfo[1]);
				infos.Add(info);
			}
			else
			{
				ArrayList alloc = SclObjectFinder.GetReferencingContainersByType(ln, SclClassIdNet.FCDA);
				foreach (SclFCDA fcda in alloc)
				{
					// Only FCDAs with the same DO and DA names as the ExtRef count toward its
					// applications.
					if (fcda.doName != extRef.doName || fcda.daName != extRef.daName)
					{
						continue;
					}
					ArrayList newRes = GetApplicationInfos(fcda);
					infos.AddRange(newRes);
				}
			}
			return infos;
		}

		private static ArrayList GetApplicationInfos(SclPrivate priv)
		{
			ArrayList infos = new ArrayList();
			if (null == priv)
			{
				return infos;
			}
			// Only fields 0 (name) and 2 (type) are used. The subnetwork is taken from the LN that
			// holds the private, not from its content.
			string[] splitted = PrivateTools.Parse(priv, 3);
			string subnetName = string.Empty;
			SclLNBase ln = priv.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
			if (null != ln)
			{
				SclSubNetwork subnetwork = SubnetworkTools.GetSubnetworkOfLN(ln);
				if (null != subnetwork)
				{
					subnetName = subnetwork.name;
				}
			}
			ApplicationType appType = ApplicationType.UnknownApplication;
			try
			{
				appType = (ApplicationType) Enum.Parse(typeof (ApplicationType), splitted[2], true);
			}
			catch
			{
			}
			ApplicationInfo info = new ApplicationInfo(splitted[0], appType, subnetName);
			infos.Add(info);
			return infos; //will normally only yield 1 result, as a priv is bound to exactly one application!
		}
		
		/// <summary>
		/// Collects the application infos of all control blocks referencing the data set of the given FCDA
		/// </summary>
		/// <param name="fcda">FCDA in question</param>
		/// <returns></returns>
		private static ArrayList GetApplicationInfos(SclFCDA fcda)
		{
			ArrayList infos = new ArrayList();
			if (null == fcda)
			{
				return infos;
			}
			#region GOOSEs

			SclDataSet dataSet = fcda.Parent as SclDataSet;
			if (null == dataSet)
			{
				return infos;
			}

			StringCollection infoString = new StringCollection();
			StringCollection names = new StringCollection();

			ArrayList gseControls = SclObjectFinder.GetReferencingContainersByType(dataSet, SclClassIdNet.GSEControl);
			ArrayList privates = DataSetTools.FindMatchingPrivateGSEs(dataSet);
			foreach (SclPrivate pri in privates)
			{
				// Field 1 of a matching private is the name of the GSE control block and field 0
				// is the application name, so a block listed there is a Siemens application.
				string[] trimmed = PrivateTools.Parse(pri, 2);
				infoString.Add(trimmed[1]);
				names.Add(trimmed[0]);
			}

			foreach (SclGSEControl gseCtrl in gseControls)
			{
				string subnetName = string.Empty;
				SclLNBase ln = gseCtrl.get_Parent(SclClassIdNet.LNBase) as SclLNBase;
				if (null != ln)
				{
					SclSubNetwork subnetwork = SubnetworkTools.GetSubnetworkOfLN(ln);
					if (null != subnetwork)
					{
						subnetName = subnetwork.name;
					}
				}
				if (infoString.Contains(gseCtrl.name))
				{
					// When several privates list the same block name, the first one wins.
					int index = infoString.IndexOf(gseCtrl.name);
					string name = string.Empty;
					if (names.Count > index)
					{
						name = names[index];
					}
					ApplicationInfo info = new ApplicationInfo(name, ApplicationType.GooseSiemensApplication, subnetName);
					infos.Add(info);
				}
				else
				{
					// A GSE control block with no matching private gets a name built from the 3rd
					// party naming scheme, but its type is still GooseSiemensApplication.
					string applicationName = Create3rdPartyApplicationName(dataSet, gseCtrl.name);
					ApplicationInfo info = new ApplicationInfo(applicationName, ApplicationType.GooseSiemensApplication, subnetName);
					infos.Add(info);
				}
			}
			#endregion GOOSEs
			#region Reports
			ArrayList reportControls = SclObjectFinder.GetReferencingContainersByType(dataSet, SclClassIdNet.ReportControl);
			ArrayList rn_privates = DataSetTools.FindMatchingPrivateReportCtrls(dataSet);
			StringCollection rn_infoString = new StringCollection();
			StringCollection rn_names = new StringCollection();
			foreach (SclPrivate pri in rn_privates)
			{
				// For report privates, field 3 holds the control block name and field 0 holds the
				// application name.
				string[] trimmed = PrivateTools.Parse(pri, 4);
				rn_infoString.Add(trimmed[3]);
				rn_names.Add(trimmed[0]);
			}
			foreach (SclReportControl rCtrl in reportControls)
			{
				if (rn_infoString.Contains(rCtrl.name))
				{
					int index = rn_infoString.IndexOf(rCtrl.name);
					string name = string.Empty;
					if (rn_names.Count > index)
					{
						name = rn_names[index];
					}
					// Report, sampled value and log infos are always given an empty subnetwork.
					ApplicationInfo info = new ApplicationInfo(name, ApplicationType.ReportSiemensApplication, string.Empty);
					infos.Add(info);
				}
				else
				{
					string applicationName = Create3rdPartyApplicationName(dataSet, rCtrl.name);
					ApplicationInfo info = new ApplicationInfo(applicationName, ApplicationType.Report3rdPartyApplication, string.Empty);
					infos.Add(info);
				}
			}
			#endregion Reports
			#region DigSampVals
			// Sampled value and log controls never have Siemens privates, so their names are
			// always built from the 3rd party naming scheme.
			ArrayList dsvCtrls = SclObjectFinder.GetReferencingContainersByType(dataSet,SclClassIdNet.SampledValueControl);
			foreach (SclSampledValueControl ctrl in dsvCtrls)
			{
				string applicationName = Create3rdPartyApplicationName(dataSet, ctrl.name);
				ApplicationInfo info = new ApplicationInfo(applicationName, ApplicationType.SampledValue3rdPartyApplication, string.Empty);
				infos.Add(info);
			}
			#endregion DigSampVals
			#region LogControls
			ArrayList logCtrls = SclObjectFinder.GetReferencingContainersByType(dataSet, SclClassIdNet.LogControl);
			foreach (SclLogControl ctrl in logCtrls)
			{
				string applicationName = Create3rdPartyApplicationName(dataSet, ctrl.name);
				ApplicationInfo info = new ApplicationInfo(applicationName, ApplicationType.Log3rdPartyApplication, string.Empty);
				infos.Add(info);
			}
			#endregion LogControls

			return infos;
		}
		#endregion Static methods

		#region public Properties
		/// <summary>
		/// Name of the application
		/// </summary>
		public abstract string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Description of the application (not PSRelation of the AccessPoint)
		/// </summary>
		public abstract string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Text of the application
		/// </summary>
		public abstract string Text
		{
			get;
			set;
		}

		/// <summary>
		/// Get this application's profile name. May contain a path to Profile.xml!
		/// </summary>
		public abstract string ProfileName
		{
			get;
			set;
		}
		/// <summary>
		/// Human readable profile name description.
		/// </summary>
		public abstract string ProfileUIText
		{
			get;
		}

		/// <summary>
		/// Returns the applications data sets.
		/// </summary>
		public abstract SclDataSet[] DataSets
		{
			get;
		}
		/// <summary>
		/// Returns the applications subnetwork.
		/// </summary>
		public abstract SclSubNetwork Subnetwork
		{
			get;
		}

		/// <summary>
		/// Getter to find out, whether application is a SiAppl
		/// </summary>
		public abstract bool IsSiemensApplication
		{
			get;
		}
		/// <summary>
		/// Getter to find out, whether application is Report or GOOSE
		/// </summary>
		public abstract ApplicationType AppType
		{
			get;
		}

		/// <summary>
		/// Returns the (possibly empty) set of LConnections of privates within the subnetwork independent part of the S4.AP.LDevice
		/// </summary>
		public abstract System.Collections.ArrayList PrivateLConnections
		{
			get;
		}
		#endregion Properties

		public abstract SclContainer GetCorrespondingParentElement();
		/// <summary>
		/// Create a new control block where all data set entries are valid
		/// </summary>
		/// <returns>command which creates the control block and the data set</returns>
		public abstract CreateDataSetControlBlock GetCreateControlBlockAndDataSetCommand();
		/// <summary>
		/// Check if application is already configured and data set position invalid, risk of configuration loss
		/// </summary>
		/// <param name="dataSet">The dataset to check the position of</param>
		/// <param name="sourceObjectLnBase">A logical node within the dataset</param>
		/// <returns>True, if data set position is valid, false otherwise</returns>
		public abstract bool IsDataSetPositionValid(SclDataSet dataSet, SclLNBase sourceObjectLnBase);
		/// <summary>
		/// Change property value of the private content element
		/// Do not parse values - the profile validator will find the errors
		/// Schemata or profiles with constraints involve cross-content restrictions, which may NOT
		/// be checked in this method
		/// </summary>
		/// <param name="newValue">new value (no parsing, may be any profile value)</param>
		/// <param name="pos">pos in array, LSB-to-MSB count</param>
		public abstract string ChangeProperty(string newValue, int pos);
		/// <summary>
		/// Checks if control block creation is allowed - has to be overwritten in every application
		/// i.e. GOOSE or reporting application
		/// </summary>
		/// <returns>result code</returns>
		public abstract PublishResultCode IsControlBlockCreationAllowed(SclLNBase sourceLn);
	}
}
