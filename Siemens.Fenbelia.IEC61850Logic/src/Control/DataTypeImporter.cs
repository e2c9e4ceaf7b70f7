/*
 * Copies the EnumType, DAType, DOType and LNodeType definitions of an ICD data type section into
 * the data type section of the SCD held by SclObjectFinder. The SCD section is created if missing.
 * The ids already in the SCD are then gathered per class. Each ICD type is renamed in place until
 * its id is free within its class, and it is registered so that later ICD types are checked
 * against it too. After that, every collected type is copied into the SCD, and Complete runs on
 * the copies only once all of them exist. PackTypes is a separate static step that works only on
 * the SCD's file.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Siemens.EVDAVIO;

using Siemens.Garlalin.SclNET;

using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Control
{
	/// <summary>
	/// Imports the data type templates of an ICD file into the SCD.
	/// </summary>
	public class DataTypeImporter
	{

		private static TraceSwitch s_traceSwitch = new TraceSwitch(
			"FENBELIA_IEC61850Logic_DataTypeImporter",
			"Alle Traces den DatenTypen Import betreffend.");
		
		/// <summary>
		/// Sets the order in which ICD types are collected and created in the SCD: all EnumTypes
		/// first, then DATypes, DOTypes and finally LNodeTypes.
		/// </summary>
		private static SclClassIdNet[] s_clsIds = new SclClassIdNet[4] 
			{  
				SclClassIdNet.EnumType, 
				SclClassIdNet.DAType, 
				SclClassIdNet.DOType, 
				SclClassIdNet.LNodeType
			};


		/// <summary>
		/// Stringlists containig the Names of allready exitsting typs in the scdSCL
		/// </summary>
		private StringCollection m_existingLNodeTypeNames = new StringCollection();
		/// <summary>
		/// Each collection holds the ids of one class only, so one id used by, for example, a
		/// DOType and a DAType is not a clash; the lists start from the SCD and grow with every ICD
		/// type as it is registered.
		/// </summary>
		private StringCollection m_existingDOTypeNames = new StringCollection();
		private StringCollection m_existingDATypeNames = new StringCollection();
		private StringCollection m_existingEnumTypeNames = new StringCollection();


		private ArrayList m_types2Rename = new ArrayList();




		public DataTypeImporter()
		{
		}


		/// <summary>
		/// Returns false when the ICD has no data type section or no SCD is loaded; otherwise it
		/// ensures the SCD section, reads the existing ids, renames and collects, copies, then
		/// completes.
		/// </summary>
		public bool ImportIcdDataTypes(SclSCL icdRoot)
		{
			if (icdRoot == null || icdRoot.DataTypeTemplates == null || SclObjectFinder.ScdScl == null )
				return false;

			// check all toplevels in scd 
			if( !CheckScdDataTypeSection() )
				return false;

			// build table of typenames in scd
			if( !BuildScdTypeNameCollections() )
				return false;

			ArrayList importedTypes = new ArrayList();
			ArrayList typeList4Import = new ArrayList();

			foreach (SclClassIdNet classId in s_clsIds)
			{
				foreach (Scl mnmsObject in icdRoot.DataTypeTemplates.Children)
				{
					if (mnmsObject.IsClass(classId))
					{
						SclContainer type = mnmsObject as  SclContainer;
						if (type != null)
						{
							// The ICD type object itself gets the new id, so the copy made later
							// carries the unique id.
							MakeIdUnique(type);
							typeList4Import.Add(type);
							AddTypeName(type);
						}
					}
				}
			}
			// A failed copy returns false at once; containers created before it stay in the SCD
			// and are not completed.
			foreach (SclContainer type in typeList4Import)
			{
				SclContainer sclContainer = ImportType(type);
				if (sclContainer == null )
					return false;

				importedTypes.Add(sclContainer);
			}
			foreach (SclContainer importedType in importedTypes)
			{
				importedType.Complete();
			}
			return true;
		}


		private bool CheckScdDataTypeSection()
		{
			// wenn vorhanden, wird der vorhandene Datatypes entry gefunden
			SclDataTypeTemplates scdDataTypes = SclObjectFinder.ScdScl.DataTypeTemplates;
			// andernfalls wird ein Datatypes entry erzeugt
			if( scdDataTypes == null)
			{
				// ImportType reads SclObjectFinder.ScdScl.DataTypeTemplates directly, so the
				// section must exist before any copy.
				scdDataTypes = SclObjectFinder.ScdScl.CreateDataTypeTemplates(-1);		
				if (scdDataTypes == null)
				{
					//ERROR
					Trace.WriteLineIf(s_traceSwitch.TraceError, "Could not create DataTypeTemplateSection", "IcdImport.ImportAllTypesAsUniqueTypes");
					return false;
				}
			}
			return true;
		}
			

		private SclContainer ImportType(SclContainer type)
		{
			if (type == null)
				return null;

			// An empty container of the same class is added to the SCD first and then filled by
			// Copy; if Copy fails, the empty container is not removed.
			SclContainer newType = 
				SclObjectFinder.ScdScl.DataTypeTemplates.CreateSclContainer(type.ClassId, -1);
			if(newType == null)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError, "Error creating a SclContainer of type:" + type.ClassId, 
					"ImportIcd.ImportTypesAsUnique");
				return null;
			}

			if (newType.Copy(type) != SclErrorNet.Ok)
			{
				Trace.WriteLineIf(s_traceSwitch.TraceError,"Error copying a SclContainer of type:" + type.ClassId, 
					"ImportIcd.ImportTypesAsUnique");
				return null;
			}

			return newType;
		}


		public static void PackTypes()
		{
			// Does nothing unless the SCD root's parent is an SclFile.
			if (SclObjectFinder.ScdScl == null || SclObjectFinder.ScdScl.Parent == null)
				return;
			
			if( !(SclObjectFinder.ScdScl.Parent is SclFile) )
				return;

			SclFile file = (SclFile)SclObjectFinder.ScdScl.Parent;
			file.PackDataTypeTemplates();
		}


		//Helper functions:
		private void MakeIdsUnique()
		{
			foreach (SclContainer type in this.m_types2Rename)
			{
				MakeIdUnique(type);
			}
		}

		private void MakeIdUnique(SclContainer type)
		{
			if (type == null)
				return;

			// The suffix is always added to the original id: if "LLN0" and "LLN0_1" are both
			// LNodeType ids, the loop tries "LLN0_1" and ends at "LLN0_2".
			int nb=0;
			string id = type.get_Value(SclNameIdNet.id);
			while ( DoesIdAllreadyExist(type) )
			{
				nb++;
				type.set_Value(SclNameIdNet.id, id + "_" + nb.ToString());
			}
			AddTypeName(type);
		}

			
		private bool BuildScdTypeNameCollections()
		{
			// Clearing first lets the same instance be reused for another import; an SCD with no
			// data type section leaves every list empty and still returns true.
			m_existingDATypeNames.Clear();
			m_existingDOTypeNames.Clear();
			m_existingEnumTypeNames.Clear();
			m_existingLNodeTypeNames.Clear();
			m_types2Rename.Clear();

			if (SclObjectFinder.ScdScl == null || SclObjectFinder.ScdScl.DataTypeTemplates ==  null)
				return true;
			
			foreach (Scl scl in SclObjectFinder.ScdScl.DataTypeTemplates.Children)
			{
				AddTypeName(scl as SclContainer);
			}
			return true;
		}

	
		private void AddTypeName(SclContainer type)
		{
			if(type == null)
				return;
			
			switch(type.ClassId)
			{
				case SclClassIdNet.LNodeType:
					this.m_existingLNodeTypeNames.Add(type.get_Value(SclNameIdNet.id));
					break;
				case SclClassIdNet.DOType:
					this.m_existingDOTypeNames.Add(type.get_Value(SclNameIdNet.id));
					break;
				case SclClassIdNet.DAType:
					this.m_existingDATypeNames.Add(type.get_Value(SclNameIdNet.id));
					break;
				case SclClassIdNet.EnumType:
					this.m_existingEnumTypeNames.Add(type.get_Value(SclNameIdNet.id));
					break;
			}
		}


		private bool DoesIdAllreadyExist(SclContainer newType)
		{
			if (newType == null)
				return false;
			
			// StringCollection.Contains compares case-sensitively, so "LLN0" and "lln0" do not
			// clash; other classes always return false, which ends the rename loop at once.
			switch(newType.ClassId)
			{
				case SclClassIdNet.LNodeType:
					return this.m_existingLNodeTypeNames.Contains(newType.get_Value(SclNameIdNet.id));
				case SclClassIdNet.DOType:
					return this.m_existingDOTypeNames.Contains(newType.get_Value(SclNameIdNet.id));
				case SclClassIdNet.DAType:
					return this.m_existingDATypeNames.Contains(newType.get_Value(SclNameIdNet.id));
				case SclClassIdNet.EnumType:
					return this.m_existingEnumTypeNames.Contains(newType.get_Value(SclNameIdNet.id));
			}
			return false;
		}
	}
}
