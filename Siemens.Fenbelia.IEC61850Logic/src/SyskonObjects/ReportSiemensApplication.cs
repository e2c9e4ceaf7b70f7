/*
 * Report application stored as a private in the communication section. Its content holds name,
 * description, text and profile at positions 0 to 3, and a default buffered flag at position 4.
 * Its control blocks are not stored there: GetReportControls scans the privates of every connected
 * access point for report-control links whose first field matches this Name. It then resolves the
 * LDevice, LN and control named in each link. DataSets, the buffered state and renaming all build
 * on that scan, so a rename must also rewrite those links.
 */
using System;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;
namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	public class ReportSiemensApplication : ReportApplicationBase
	{
		#region ctors
		protected ReportSiemensApplication() { }
		public ReportSiemensApplication( SclPrivate priv ) : base( priv ) { }
		#endregion

		#region public properties
		public override string Name
		{
			get
			{
				// A deleted private gives an empty name instead of being parsed.
				if( m_Priv.IsDeleted ) { return string.Empty; }

				return PrivateTools.Parse( m_Priv, 4 )[0];
			}
			set
			{
				// The old name is read first because the links are matched by it. The private
				// itself is rewritten only after every reference has been updated.
				string tmp = Name;
				// update references to this application
				RenameDestinationPrivatesContent( value, 0 );
				RenameExtRefPrivatesContent( value, 1 );
				RenamePrivateControlBlockLinkContent( tmp, value ); // last

				SetPrivateStringValueByPosition( value, 0 );
			}
		}

		public override string Description
		{
			get
			{
				return PrivateTools.Parse( m_Priv, 4 )[1];
			}
			set
			{
				SetPrivateStringValueByPosition( value, 1 );
			}
		}

		public override string Text
		{
			get
			{
				return PrivateTools.Parse( m_Priv, 4 )[2];
			}
			set
			{
				SetPrivateStringValueByPosition( value, 2 );
			}
		}
		public override string ProfileName
		{
			get
			{
				return PrivateTools.Parse( m_Priv, 4 )[3];
			}
			set
			{
				SetPrivateStringValueByPosition( value, 3 );
			}
		}

		public override string ProfileUIText
		{
			get
			{
				return "<no Profile defined!>";
			}
		}

		public override ApplicationType AppType
		{
			get
			{
				return ApplicationType.ReportSiemensApplication;
			}
		}

		public override bool IsSiemensApplication
		{
			get
			{
				return true;
			}
		}

		public override SclDataSet[] DataSets
		{
			get
			{
				return (SclDataSet[])GetDataSets().ToArray( typeof( SclDataSet ) );
			}
		}
		internal override System.Collections.ArrayList ReportControls
		{
			get
			{
				return GetReportControls();
			}
		}
		#endregion

		#region overrides
		/// <summary>
		/// Checks run in order: the argument, the report capability of the LN's IED, a nonzero
		/// maximum, then the IED's current block count. Example: a maximum of 8 with 8 blocks
		/// already in the IED gives ReportMaxNumberReached.
		/// </summary>
		public override PublishResultCode IsControlBlockCreationAllowed( SclLNBase sourceLn )
		{
			if( null == sourceLn )
				return PublishResultCode.InvalidArguments;

			SclIED ied = sourceLn.get_Parent( SclClassIdNet.IED ) as SclIED;
			if( !IEDTools.IsReportCapable( ied, true ) )
				return PublishResultCode.ReportConfigurationNotAllowed;
			int maxRCBs = IEDTools.GetMaxReportControlBlockCount( ied );
			if( maxRCBs == 0 )
				return PublishResultCode.ReportMaxNumberReached;
			if( GetReportControlCount( ied ) >= maxRCBs )
				return PublishResultCode.ReportMaxNumberReached;
			return PublishResultCode.CreationAllowed;
		}

		#endregion

		#region private methods
		private void RenamePrivateControlBlockLinkContent( string oldValue, string newValue )
		{
			// in communication section every ap of every subnetwork has privates refering to applications

			foreach( SclSubNetwork subnetwork in SubnetworkTools.GetAllSubnetworks() )
			{
				foreach( SclConnectedAP conAp in subnetwork.ConnectedAPs )
				{
					if( null != conAp )
					{
						foreach( SclPrivate priv in conAp.Privates )
						{
							if( priv != null && priv.type == @"Siemens-Application-ReportControl" )
							{
								// Only field 0, the application name, is replaced; the other
								// fields are kept when the content is recomposed.
								string[] split = PrivateTools.Split( priv.Content );
								if( split[0] == oldValue )
								{
									split[0] = newValue;
									priv.Content = PrivateTools.ComposeContent( split );
								}
							}
						}
					}
				}
			}
		}

		private System.Collections.ArrayList GetDataSets()
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();

			foreach( SclReportControl ctrl in GetReportControls() )
			{
				if( null != ctrl.RefDataSet )
				{
					result.Add( ctrl.RefDataSet );
				}
			}
			return result;
		}


		private System.Collections.ArrayList GetReportControls()
		{
			System.Collections.ArrayList result = new System.Collections.ArrayList();
			//get Privates from communication section
			foreach( SclSubNetwork subnetwork in SubnetworkTools.GetAllSubnetworks() )
			{
				foreach( SclConnectedAP ap in subnetwork.ConnectedAPs )
				{
					foreach( SclPrivate priv in ap.Privates )
					{
						// find control blocks of this application belonging to this access point
						if( priv.type != @"Siemens-Application-ReportControl"
							|| PrivateTools.Parse( priv, 1 )[0] != this.Name )
							continue;
						string[] split = PrivateTools.Parse( priv, 4 );
						SclLNBase lnBase = null;
						// Field 1 names the LDevice and field 2 the LN. An empty field 1 means the
						// LN is looked up on the access point directly, and LLN0 maps to the
						// LDevice's LN0.
						if( split[1] == string.Empty )
							lnBase = ap.RefAccessPoint.get_LN( split[2] );
						else
						{
							SclLDevice lDevice = ap.RefAccessPoint.Server.get_LDevice( split[1] );
							// Links whose LDevice, LN or control cannot be found are skipped
							// without error.
							if( null == lDevice )
								continue;
							if( split[2] == @"LLN0" )
								lnBase = lDevice.LN0;

							else lnBase = lDevice.get_LN( split[2] );
						}
						if( null != lnBase )
						{
							SclReportControl ctrl = lnBase.get_ReportControl( split[3] );
							if( null != ctrl )
							{
								result.Add( ctrl );
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Counts every report control in the IED's access points, whichever application it belongs
		/// to.
		/// </summary>
		private int GetReportControlCount( SclIED ied )
		{
			int count = 0;
			foreach( SclAccessPoint ap in ied.AccessPoints )
			{
				foreach( SclLNBase lnBase in SclObjectFinder.GetAllLNs( ap ) )
				{
					count += lnBase.ReportControlCount;
				}
			}
			return count;
		}

		#endregion
		public override ReportApplicationBase.BufferedState GetBufferedState()
		{
			// Each access to ReportControls repeats the full scan. With no blocks, the stored
			// default at field 4 decides, compared against bool.TrueString ("True"); otherwise the
			// blocks decide. Example: of 3 blocks, 0 buffered gives False, 3 gives True and 1
			// gives Mixed.
			if( ReportControls.Count == 0 )
			{
				string state = PrivateTools.Parse( m_Priv, 5 )[4];
				if( state == bool.TrueString )
					return ReportApplicationBase.BufferedState.True;
				return ReportApplicationBase.BufferedState.False;
			}
			int rcbCount = ReportControls.Count;
			int bufferedCount = 0;
			foreach( SclReportControl ctrl in ReportControls )
			{
				if( ctrl.buffered == @"true" )
					bufferedCount++;
			}
			if( bufferedCount == 0 )
				return ReportApplicationBase.BufferedState.False;
			if( bufferedCount == rcbCount )
				return ReportApplicationBase.BufferedState.True;
			return ReportApplicationBase.BufferedState.Mixed;
		} // end GetBufferedState()
	}
}
