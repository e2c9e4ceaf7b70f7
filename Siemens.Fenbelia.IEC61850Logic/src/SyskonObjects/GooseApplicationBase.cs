using System;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Garlalin.SclNET;
using System.Collections;
using System.Collections.Specialized;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Msg;

namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
	/// <summary>
	/// Summary description for GooseApplicationBase.
	/// </summary>
	public abstract class GooseApplicationBase: ApplicationBase
	{
		#region Abstract members
		/// <summary>
		/// Abstract base for GOOSE applications on a subnetwork. Subclasses supply the APPID, the
		/// timing values and the VLAN values; by the subclasses' convention -1 or an empty string
		/// means "not determinable".
		/// </summary>
		public abstract GSEAppId GSEAppId{get;set;}

		public abstract int MinTime{get;}
		
		public abstract int MaxTime{get;}
		
		public abstract string VLANId{get;} 
		public abstract string VLANPriority{get;}
		#endregion
		/// <summary>
		/// Position des Subnetznamens im Inhalt der Ziel-Privates (Anwendung;IntAdr;Anwendungstyp;Subnetz)
		/// </summary>
		public enum DestinationTypePrivateIndexes
		{
			SubnetDestinationType = 3
		}
		/// <summary>
		/// Position des Subnetznamens im Inhalt der ExtRef-Privates (Kennung;Anwendung;Subnetz;Anwendungstyp)
		/// </summary>
		public enum ExtRefTypePrivateIndexes
		{
			SubnetExtRefType = 2
		}
		/// <summary>
		/// Applications without a Private element (third-party ones) use this constructor.
		/// </summary>
		protected GooseApplicationBase() : base(null)
		{
		}
		protected GooseApplicationBase(SclPrivate priv): base (priv)
		{
		}

		public override Siemens.Fenbelia.IEC61850Logic.Commands.CreateDataSetControlBlock GetCreateControlBlockAndDataSetCommand()
		{
			return new Siemens.Fenbelia.IEC61850Logic.Commands.CreateDataSetGseControl();
		}
		#region Read Only private member functions and properties
		/// <summary>
		/// All user LN connections located in private connections with extattributes areas
		/// </summary>
		public override ArrayList PrivateLConnections
		{
			get 
			{
				// Looks at every LN of this application's subnetwork, not only those of one IED.
				return GetPrivateLConnections(SclObjectFinder.GetAllLNs(this.Subnetwork));
			}
		}
		#endregion

		/// <summary>
		/// Returns all GooseSiemensApplications in a pre-defined order. First the
		/// GooseSiemensApplications stored in the Private area of the 
		/// Subnetwork element will be listed. After that, the Goose3rdPartyApplications
		/// of the Subnetwork will be returned sorted by the order they are found in the xml
		/// file.
		/// </summary>
		public static ArrayList GetApplications(SclSubNetwork subnet)
		{
			ArrayList applications = new ArrayList();

			// A null subnet gives null rather than an empty list, so callers must check for it.
			// CreateUniqueApplicationName does not.
			if(subnet == null)
				return null;

			// Siemens applications are always listed first, and third-party ones follow in
			// document order.
			applications.AddRange(ApplicationBase.CollectSiemensApplications(subnet));
			
			foreach (SclConnectedAP conNC in subnet.ConnectedAPs)
			{
				foreach (SclGSE gse in conNC.GSEs)
				{
					// Prüft, ob die betreffende GSEControl schon im Privates Bereich zu finden ist
					// (wurden oben gefunden, also weiter)
					bool found = false;
					foreach (SclPrivate priv in conNC.Privates)
					{
						// A GSE is skipped when a Private of the same ConnectedAP has exactly two
						// fields and its second field equals the GSE's cbName. That GSE already
						// belongs to a Siemens application, so it must not be listed twice.
						string[] content = PrivateTools.Parse(priv,2);
						if (content!=null && content.Length == 2)
							if ((content[1] == gse.cbName))
							{
								found = true;
								break;
							}
					}
					if (!found)
					{
						// A GSE only counts as a third-party application if its control block and
						// that block's data set both resolve.
						if ((gse.RefGSEControl != null) && (gse.RefGSEControl.RefDataSet != null))
						{
							ApplicationBase application = new Goose3rdPartyApplication(gse);
							applications.Add(application);
						}
					}
				}
			}
			return applications;
		}

		#region Common ApplicationBase implementation
		/// <summary>
		/// Subnetwork
		/// </summary>
		public override SclContainer GetCorrespondingParentElement ()
		{
			return this.Subnetwork;
		}
		/// <summary>
		/// Create a valid and unused name base
		/// </summary>
		public static string CreateUniqueApplicationName(SclSubNetwork subnet)
		{
			// Only names that start with the base (case-insensitive) count, and their remaining
			// suffix is collected. Example: with base "GOOSE", the names "GOOSE1" and "goose3"
			// leave "1" and "3", so the result is "GOOSE2".
			string nameBase = MessageTable.GetText("DefaultNameBase.GooseApplication");
			string nameBaseUpper = nameBase.ToUpper();

			ArrayList	appList		= new ArrayList(GetApplications(subnet));
			StringCollection		nameOccas	= new StringCollection();
			
			foreach (ApplicationBase application in appList)
			{
				if(application.Name.ToUpper().StartsWith(nameBaseUpper))
				{
					string name = application.Name;
					// The suffix is compared as plain text, so "01" does not block the number 1.
					nameOccas.Add(name.Remove(0, nameBase.Length));
				}
			}

			int i = 1;
			// Takes the smallest positive number whose decimal text is not yet used. The loop
			// always ends, because the list is finite.
			for(;nameOccas.Contains(i.ToString());i++) { }
			return nameBase + i.ToString();
		}
		/// <summary>
		/// Sets the property at the given position and returns its previous value.
		/// </summary>
		public override string ChangeProperty(string newValue, int pos)
		{
			string oldValue = string.Empty;
			// The positions follow the field order of a Siemens Private: 0 name, 1 description, 2
			// APPID, 3 text, 4 profile. An unknown position changes nothing and returns an empty
			// string.
			switch(pos)
			{
				case 0:
					oldValue = this.Name;
					this.Name = newValue;
					break;
				case 1:
					oldValue = this.Description;
					this.Description = newValue;
					break;
				case 2:
					oldValue = this.GSEAppId.GSEAppIdAsHexadecimalString;
					this.GSEAppId = new GSEAppId(newValue);
					break;
				case 3:
					oldValue = this.Text;
					this.Text = newValue;
					break;
				case 4:
					oldValue = ProfileName;
					this.ProfileName = newValue;
					break;
			}
			return oldValue;
		}
		/// <summary>
		/// Checks if this DataSet may be used in this ControlBlock
		/// </summary>
		/// <param name="dataSet">The current DataSet</param>
		/// <param name="sourceObjectLnBase">LN holding the ControlBlock</param>
		/// <returns>True, if it's valid. False otherwise</returns>
		public override bool IsDataSetPositionValid(SclDataSet dataSet, SclLNBase sourceObjectLnBase) 
		{
			if((dataSet == null)||(sourceObjectLnBase == null))
				return false;
			// Both parents are cast to SclLDevice, so if both are something else they are both
			// null and the check passes.
			SclLDevice lDeviceWithCB = sourceObjectLnBase.Parent as SclLDevice;
			SclLDevice lDeviceWithDS = dataSet.get_Parent(SclClassIdNet.LDevice) as SclLDevice;

			//not valid if DataSet is not in the same LDevice as this ControlBlock is
			if(lDeviceWithCB != lDeviceWithDS)
				return false;

			return true;
		}
		#endregion
		#region Common overrides from object
		public override string ToString()
		{
			return Name + " - " + Description + " - " + this.GSEAppId + " - " + Text;
		}
		#endregion
	}
}
