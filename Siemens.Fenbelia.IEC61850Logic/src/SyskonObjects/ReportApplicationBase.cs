/*
 * Base for report applications, each of which groups report control blocks. GetApplications builds
 * the full list: first one private-backed application per application private in the communication
 * section. It then adds one Report3rdPartyApplication for every report control found in the LNs of
 * connected access points that no private-backed application claims. The base supplies shared
 * behavior: properties changed by position, data sets valid only within the source LN's logical
 * device, and the substation as parent element. Report3rdPartyApplication wraps one existing
 * control block and ignores every setter.
 */
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	public abstract class ReportApplicationBase : ApplicationBase
	{
		#region private members, properties

		/// <summary>
		/// Each subclass returns the SclReportControl objects it covers. GetApplications uses them
		/// to tell claimed blocks from unclaimed ones.
		/// </summary>
		internal abstract System.Collections.ArrayList ReportControls
		{
			get;
		}

		#region BufferedState
		/// <summary>
		/// enumeration for purposes of ReportApplication.GetBufferedState()
		/// </summary>
		public enum BufferedState
		{
			True,
			False,
			Mixed
		}
		public abstract BufferedState GetBufferedState();
		#endregion

		#endregion

		#region ctors
		protected ReportApplicationBase() { }
		public ReportApplicationBase( SclPrivate priv ) : base( priv ) { }
		#endregion

		#region public static methods
		/// <summary>
		/// returns a list of existing ReportApplications in the scl Communication Section
		/// </summary>
		public static System.Collections.ArrayList GetApplications()
		{
			SclCommunication comm = SclObjectFinder.GetCommunicationSection();
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			System.Collections.ArrayList handledReportControls = new System.Collections.ArrayList();
			// Private-backed applications are read only when the section exists and has privates;
			// the third-party scan below runs in any case.
			if( null != comm && comm.PrivateCount > 0 )
			{
				ReportSiemensApplication app;
				foreach( SclPrivate priv in comm.Privates )
				{
					if( priv.type != "Siemens-Application" )
						continue;
					app = new ReportSiemensApplication( priv );
					result.Add( app );
					// Blocks claimed here are skipped below, so no block gets both kinds of
					// application.
					handledReportControls.AddRange( app.ReportControls );
				}
			}
			// alien report control blocks are not stored as privates within communication section
			// 3rd party report control blocks are represented by a FenbeLia application also
			// 3rd party applications cannot be added/removed
			foreach( SclSubNetwork subnetwork in SubnetworkTools.GetAllSubnetworks() )
			{
				foreach( SclConnectedAP conAp in subnetwork.ConnectedAPs )
				{
					foreach( SclLNBase lnBase in SclObjectFinder.GetAllLNs( conAp.RefAccessPoint ) )
					{
						foreach( SclReportControl ctrl in lnBase.ReportControls )
						{
							// Example: one private-backed app claims block A, and an LN holds A
							// and B. The result is that app plus one third-party app for B.
							if( false == handledReportControls.Contains( ctrl ) )
								result.Add( new Report3rdPartyApplication( ctrl ) );
						}
					}
				}
			}
			return result;
		}
		#endregion

		#region overrides
		public override SclSubNetwork Subnetwork { get { return null; } }

		public override CreateDataSetControlBlock GetCreateControlBlockAndDataSetCommand()
		{
			return new CreateDataSetReportControl();
		}

		public override System.Collections.ArrayList PrivateLConnections
		{
			get
			{
				//get Privates from communication section		
				System.Collections.ArrayList result = new System.Collections.ArrayList();
				// Gathers private connections from the LNs of every subnetwork through the base's
				// GetPrivateLConnections.
				foreach( SclSubNetwork subnetwork in SubnetworkTools.GetAllSubnetworks() )
				{
					result.AddRange( GetPrivateLConnections( SclObjectFinder.GetAllLNs( subnetwork ) ) );
				}
				return result;
			}
		}

		public override SclContainer GetCorrespondingParentElement()
		{
			return SclObjectFinder.GetSubstation();
		}

		/// <summary>
		/// pos picks the field: 0 Name, 1 Description, 2 Text, 3 ProfileName. The old value is
		/// returned. Any other pos changes nothing and returns an empty string.
		/// </summary>
		public override string ChangeProperty( string newValue, int pos )
		{
			string result = string.Empty;
			switch( pos )
			{
				case 0:
					result = Name;
					Name = newValue;
					break;
				case 1:
					result = Description;
					Description = newValue;
					break;
				case 2:
					result = Text;
					Text = newValue;
					break;
				case 3:
					result = ProfileName;
					ProfileName = newValue;
					break;
			}
			return result;
		}

		public override bool IsDataSetPositionValid( SclDataSet dataSet, SclLNBase sourceObjectLnBase )
		{
			if( null == dataSet || null == sourceObjectLnBase )
			{
				return false;
			}
			// Valid only when both sit under the same LDevice. Example: a data set in one LDevice
			// is rejected for an LN in another.
			SclLDevice sourceObjectLDevice = sourceObjectLnBase.get_Parent( SclClassIdNet.LDevice ) as SclLDevice;
			SclLDevice dataSetLDevice = dataSet.get_Parent( SclClassIdNet.LDevice ) as SclLDevice;
			return sourceObjectLDevice == dataSetLDevice;
		}

		public bool DefaultBufferedSetting
		{
			get
			{
				// Mixed and False both give false.
				if ( GetBufferedState() == BufferedState.True )
					return true;

				return false;
			}
		}

		/// <summary>
		/// Only private-backed applications are checked. A block matches when its LN has the same
		/// IdNamePath and its buffered text is exactly "true" or "false" as requested. An
		/// application is added once per matching block, so it can appear more than once.
		/// </summary>
		public ReportSiemensApplication[] GetAlternativeReportApplications( SclLNBase lnBase, bool buffered )
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			//ReportApplication
			if( null != lnBase )
			{
				foreach( ReportApplicationBase app in GetApplications() )
				{
					if( app.IsSiemensApplication )
					{
						foreach( SclReportControl ctrl in app.ReportControls )
						{
							//Report-Block gehört zur gesuchten LN
							if( ((SclLNBase)ctrl.Parent).IdNamePath == lnBase.IdNamePath )
							{
								//check buffered property
								if( ctrl.buffered == ( buffered ? "true" : "false" ) )
									result.Add( app );
							}
						}
					}
				}
			}
			// The typed ToArray yields a typed array; with no match or a null lnBase it is empty,
			// not null.
			return result.ToArray( typeof( ReportSiemensApplication ) ) as ReportSiemensApplication[];
		}
		#endregion
	}
	/// <summary>
	/// represents a report control which was not published with FENBELIA
	/// </summary>
	public class Report3rdPartyApplication : ReportApplicationBase
	{
		#region private members, properties
		private SclReportControl m_ReportControl = null;
		private string m_Name = string.Empty;
		#endregion

		#region ctors
		/// <summary>
		/// The name is computed once here and stays fixed, since the Name setter ignores values.
		/// </summary>
		public Report3rdPartyApplication( SclReportControl reportControl )
		{
			if( null == reportControl )
			{
				throw new System.ArgumentNullException( "reportControl", "Nullreferenz weist auf schweren Schmu hin!" );
			}
			m_ReportControl = reportControl;
			m_Name = Create3rdPartyApplicationName( m_ReportControl );
		}
		#endregion

		#region overrides
		public override string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				// not permitted
			}
		}

		public override string Description
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// not permitted
			}
		}

		public override string Text
		{
			get
			{
				return string.Empty;
			}
			set
			{
				// not permitted
			}
		}

		public override string ProfileUIText
		{
			get
			{
				return "<no Profile defined!>";
			}
		}

		public override string ProfileName
		{
			get
			{
				return "<no Profile defined!>";
			}
			set
			{
				// not permitted
			}
		}
		/// <summary>
		/// At most one data set: the one this block references.
		/// </summary>
		public override SclDataSet[] DataSets
		{
			get
			{
				System.Collections.ArrayList result = new System.Collections.ArrayList();
				if( null != m_ReportControl && null != m_ReportControl.RefDataSet )
				{
					result.Add( m_ReportControl.RefDataSet );
				}
				return (SclDataSet[])result.ToArray( typeof( SclDataSet ) );
			}
		}
		internal override System.Collections.ArrayList ReportControls
		{
			get
			{
				System.Collections.ArrayList result = new System.Collections.ArrayList();
				if( null != m_ReportControl )
				{
					result.Add( m_ReportControl );
				}
				return result;
			}
		}

		public override PublishResultCode IsControlBlockCreationAllowed( SclLNBase sourceLn )
		{
			// CreateDataSetReportControl relies on a ReportApplication to be meant for a newly generated control block
			// alien RCBs are not instantiated for that purpose
			return PublishResultCode.CreationDeniedAlienApp;
		}

		public override bool IsSiemensApplication
		{
			get
			{
				return false;
			}
		}

		public override ApplicationType AppType
		{
			get
			{
				return ApplicationType.Report3rdPartyApplication;
			}
		}

		/// <summary>
		/// Only the exact text "true" gives True. Null, "false" or any other text gives False, so
		/// Mixed never occurs here.
		/// </summary>
		public override ReportApplicationBase.BufferedState GetBufferedState()
		{
			if( null != m_ReportControl.buffered
				&& "true" == m_ReportControl.buffered )
			{
				return ReportApplicationBase.BufferedState.True;
			}
			else
				return ReportApplicationBase.BufferedState.False;
		}
		#endregion
	}
}
