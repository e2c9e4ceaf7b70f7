/*
 * Merges a substation section, stored as SCL text inside an IED's Private, into the loaded SCD.
 * The Private is parsed into a separate SclFile and deleted from the IED. Each voltage level of
 * the parsed substation is then matched by Id against the SCD's first substation: a missing
 * voltage level is copied in whole, and for an existing one only its missing bays are copied.
 */
using Siemens.Garlalin.SclNET;
using Siemens.Garlalin.XmlParserNET;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
	/// <summary>
	/// Summary description for SubstationSectionImportTools.
	/// </summary>
	public class SubstationSectionImportTools
	{
		public SubstationSectionImportTools()
		{
		}

		/// <summary>
		/// Returns false for a null IED or when creating or copying a voltage level or bay fails.
		/// Returns true when there is no such Private, or after the merge. The Private is already
		/// deleted when a failure happens, so a failed call leaves the SCD partly updated.
		/// </summary>
		public static bool ImportFromPrivateSubstationSection(SclIED ied)
		{	
			if(ied == null) return false;

			SclPrivate priv = PrivateTools.GetPrivateByType(ied.Privates,"Siemens-IED-Substation");
			if(priv == null)
				return true; // no error, but nothing to do!

			SclFile file = new SclFile();
			file.ReadFromString(priv.Content, FileFormatNet.Ansi);

			// Because the Private is deleted right after parsing, a second call on the same IED
			// finds none and returns true.
			priv.Parent.DeleteChild(priv);

			foreach(Scl s in file.Children)
			{
				SclSCL scl = s as SclSCL;
				// Only SCL roots with exactly one substation are merged; any other root in the
				// parsed text is skipped.
				if(scl != null && scl.SubstationCount  == 1)
				{
					// Let's import...
					SclSubstation subSation = scl.Substations[0];
					// The merge target is always the SCD's first substation.
					SclSubstation subSationScd = SclObjectFinder.ScdScl.Substations[0];	// Für SubSubstations muß erstmal die Funktion von SCLProcess funktionieren				

					// 1. PowerTransformers und Functions
					foreach(SclPowerTransformer powerT in subSation.PowerTransformers)
					{
						SclPowerTransformer powerTscd = subSationScd.get_ChildById(SclClassIdNet.PowerTransformer, powerT.Id) as SclPowerTransformer;
					}


					foreach(SclFunction func in subSation.Functions)
					{
						SclFunction funcScd = subSationScd.get_ChildById(SclClassIdNet.Function, func.Id) as SclFunction;
					}

					// GeneralEquipment
					foreach(SclGeneralEquipment equipment in subSation.GeneralEquipments)
					{
						SclFunction funcScd = subSationScd.get_ChildById(SclClassIdNet.Function, equipment.Id) as SclFunction;
					}

					// 2. Privates
					foreach(SclPrivate prv in subSation.Privates)
					{					
						SclPrivate prvScd = subSationScd.get_ChildById(SclClassIdNet.Private, prv.Id) as SclPrivate;
					}

					// 3. VoltageLevel
					foreach(SclVoltageLevel voltage in subSation.VoltageLevels)
					{
						SclVoltageLevel voltageScd = subSationScd.get_ChildById(SclClassIdNet.VoltageLevel, voltage.Id) as SclVoltageLevel;
						if(voltageScd == null)
						{
							voltageScd = subSationScd.CreateVoltageLevel(-1);
							if(voltageScd == null)
								return false;
							if(voltageScd.Copy(voltage) != SclErrorNet.Ok)
								return false;
							// A copied voltage level still named TEMPLATE gets a name unique among
							// its siblings, so repeated imports of the same template do not clash.
							if(voltageScd.name == "TEMPLATE")
								voltageScd.name = SclNaming.CreateUniqueChildName(subSationScd, SclClassIdNet.VoltageLevel);
						}
						else
						{
							// When the voltage level already exists, its own attributes are left
							// as they are, and only bays missing by Id are added.
							foreach(SclBay subSetion in voltage.Bays)
							{
								SclBay bayScd = voltageScd.get_ChildById(SclClassIdNet.Bay, subSetion.Id) as SclBay;
								if(bayScd == null)
								{
									bayScd = voltageScd.CreateBay(-1);
									if(bayScd == null)
										return false;
									if(bayScd.Copy(subSetion) != SclErrorNet.Ok)
										return false;
									// Bays are renamed in the same way, with names unique within
									// their voltage level.
									if(bayScd.name == "TEMPLATE")
										bayScd.name = SclNaming.CreateUniqueChildName(voltageScd, SclClassIdNet.Bay);
								}
							}
						}
					}
				}
			}
			return true;
		}
	}
}
