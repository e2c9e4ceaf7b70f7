using System;
using System.Collections;
using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
	/// <summary>
	/// Zusammengesetztes Kommando zum Löschen einer Allokation.
	/// </summary>
	/// <remarks>
	/// Dieses Kommando löscht das übergebene <see cref="Allocation"/>-Objekt aus der Anwendung. Dies geschieht durch Aufruf 
	/// anderer Kommandos.
	/// </remarks>
	[Serializable]
	public class DeleteAllocation : CompositeCommand
	{
		#region member variables
		/// <summary>
		/// Named trace switch that controls the verbose constructor message; it is shared by every
		/// instance.
		/// </summary>
		private static readonly TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850Logic_DeleteAllocation", "Traces vom Kommando DeleteAllocation");
		/// <summary>
		/// Static, so one flag covers all DeleteAllocation instances. DeleteAllocations clears it
		/// while it runs many child commands and sets it again afterwards, so the changed event is
		/// raised once instead of once per allocation.
		/// </summary>
		private static bool s_raiseEventAllowed = true;

		/// <summary>
		/// The three lists hold IdStruct paths rather than live objects, because the command is
		/// serializable and the objects are looked up again from the paths on each Execute and
		/// Redo.
		/// </summary>
		private ArrayList m_DeleteSourceStructList;
		private ArrayList m_DeleteDestinationStructList;
		private ArrayList m_MutateExtRefStructList;
		private string m_SourceObjectName;
		private string m_DestObjectName;
		private string m_ApplicationName;
		private string m_SubnetName;
		private string m_ApplicationType;
		/// <summary>
		/// Maps each IED name to its update flag from before Execute, so Undo can put back the
		/// exact earlier value instead of clearing it.
		/// </summary>
		private Hashtable m_PreviousUpdateFlags;
		private ArrayList m_IEDs2Update;
		/// <summary>
		/// Path of the first data set that lost an FCDA. Undo uses only this one to reset the
		/// modified flag.
		/// </summary>
		private SclIdStructNet[] m_DataSetPath = null;
		private bool m_DataSetModifiedFlagHasBeenSet = false;
		private bool m_DataSetDeleted = false;
		#endregion

		#region properties
		/// <summary>
		/// Wird gesetzt, wenn beim Löschen einer Allokation das entsprechende Event geworfen werden soll (Default).
		/// </summary>
		public static bool RaiseEventAllowed
		{
			set{s_raiseEventAllowed = value;}
		}
		#endregion

		#region constructors
		/// <summary>
		/// Konstruktor. Setzt die Membervariablen auf ihre Anfangswerte, legt die leeren Listen an
		/// und setzt IsUndoable auf <see langword="true"/>.
		/// </summary>
		public DeleteAllocation()
		{
			m_DeleteSourceStructList = new ArrayList();
			m_DeleteDestinationStructList = new ArrayList();
			m_MutateExtRefStructList = new ArrayList();
			m_SourceObjectName = string.Empty;
			m_DestObjectName = string.Empty;
			m_ApplicationName = string.Empty;
			m_SubnetName = string.Empty;
			m_ApplicationType = string.Empty;
			m_PreviousUpdateFlags = new Hashtable();
			m_IEDs2Update = new ArrayList();
			
			NameStringId = "Commands.DeleteAllocation";
			m_IsUndoable = true;

			Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das Kommando 'DeleteAllocation' wurde erstellt.", "DeleteAllocation.DeleteAllocation");
		}
		#endregion

		#region public methods
		/// <summary>
		/// Die Methode Initialize führt die Initialisierung des Kommandos aus.
		/// </summary>
		/// <param name="alloc">Objektinstanz einer SyskonObjects.Allocation Instanz, die gelöscht werden soll.</param>
		/// <param name="application">Die Anwendung.</param>
		/// <param name="deleteSource">Schalter wird die FCDA Seite im DataSet geloescht.</param>
		/// <param name="deleteDestination">Schalter wird die ExtRef oder Private Seite im LD Node geloescht.</param>
		/// <param name="overrideDeleteSource">Uebersteuert den Schalter lDeleteSource local kurz vorher.</param>
		/// <returns><see langword="true"/> bei Erfolg, andernfalls <see langword="false"/>.</returns>
		/// <remarks>
		/// <para>	
		/// <b>DeleteAllocation::Initialize</b> durchläuft die LConnections von <paramref name="alloc"/> und merkt sich die IdStructs
		/// der Quell- und/oder Zielknoten entsprechend <paramref name="deleteSource"/> und <paramref name="deleteDestination"/>.
		/// Wird nur die Quelle gelöscht, werden die Ziel-ExtRefs zu Privates umgewandelt.
		/// Es werden keine Sicherheitsprüfungen bezüglich eines Löschvorgangs der Objekte vorgenommen.
		/// </para> 
		/// </remarks>
		public bool Initialize(Allocation alloc, ApplicationBase application, bool deleteSource, bool deleteDestination, bool overrideDeleteSource)
		{
            // Becomes true only when at least one connection supplied something to delete or
            // mutate. A false result tells the caller there is nothing to run.
            bool lFound = false; // nur wenn lFound = true liefern wir true zurueck; sonst koennen wir die Funktion auch
                             // ohne Anlegen der PrivtesOrdner usw. beenden
			if (alloc == null || application == null)
				return false;
            

            // Once a destination ExtRef with an empty intAddr has been turned into a private,
            // later destinations of the same allocation are deleted instead of being turned into
            // privates as well.
            bool removeAsLast = false;

			if (alloc.LConnections == null || alloc.LConnections.Length <= 0)
				return false;
            
            foreach (LConnection conn in alloc.LConnections)
            {
                // Source-only deletion: the subscriber side is kept and turned into a private
                // instead of being removed.
                if (deleteSource && conn.FCDA != null && (deleteDestination == false) && conn.Destination != null)
                {
                    // With overrideDeleteSource the FCDA stays because another allocation still
                    // needs it, but the destination is still handled.
                    if (overrideDeleteSource == false) m_DeleteSourceStructList.Add(conn.FCDA.IdStructArray);

                    if (removeAsLast == true) m_DeleteDestinationStructList.Add(conn.Destination.IdStructArray);
                    else
                    {
                        m_MutateExtRefStructList.Add(conn.Destination.IdStructArray);
                        // Only the cast result is tested; this branch assumes that Destination is
                        // always an SclExtRef.
                        if (((SclExtRef)conn.Destination).intAddr == string.Empty) removeAsLast = true;
                    }
                    lFound = true;
                }
                else
                {
                    // Destination and source are handled separately here, so with both switches
                    // set one connection adds to both lists.
                    if (deleteDestination && conn.Destination != null)
                    {
                        m_DeleteDestinationStructList.Add(conn.Destination.IdStructArray);
                        lFound = true;
                    }

                    if (deleteSource && conn.FCDA != null && (overrideDeleteSource == false))
                    {
                        m_DeleteSourceStructList.Add(conn.FCDA.IdStructArray);
                        lFound = true;
                    }
                }
            }

			m_SourceObjectName = alloc.SourceName;
			m_DestObjectName = alloc.DestinationName;
			m_ApplicationName = application.Name;
			// The application type is kept as a string so the command stays serializable, and it
			// is passed to MutateExtRefToPrivate.
			m_ApplicationType = application.AppType.ToString();
            if (application.Subnetwork != null)
            {
                m_SubnetName = application.Subnetwork.name;
            }

			return lFound;
		}

		public bool IsDataSetDeleted()
		{
			return m_DataSetDeleted;
		}
		#endregion

		#region overrides from Command

		public override bool Execute()
		{
			// Redo calls Execute again, so the child commands from an earlier run must be dropped
			// first.
			m_commandStack.Clear();

			ArrayList 
				sourceList = new ArrayList(),
				destinationList = new ArrayList(),
                mutationList = new ArrayList();
			
			// Objects are resolved again from their paths on every run, because the instances from
			// an earlier run may no longer exist after Undo.
			ReconstructObjects(ref sourceList, ref destinationList, ref mutationList);
			
            // Destinations are handled before sources, so that HasSubscribedExtRefs in
            // ProcessSourceObjects no longer counts the subscribers removed here and the FCDA can
            // be recognised as unused.
            if(!ProcessDestObjects(ref destinationList, m_ApplicationName, m_SubnetName))
                return false;

            if (!ProcessMutations(ref mutationList))
                return false;

            // A failure returns without m_IsExecuted, and the children already run stay on the
            // command stack.
            if(!ProcessSourceObjects(ref sourceList, m_ApplicationName, m_SubnetName))
                return false;

            foreach (string iedName in m_IEDs2Update)
            {
                // A second Execute on the same instance (redo) stores the flag again.
                m_PreviousUpdateFlags[iedName] = SclFileManager.Instance.ProjectFile.GetIedNeedUpdateFlag(iedName);
                SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(iedName, true);
            }
	
			m_IsExecuted = true;
            if (s_raiseEventAllowed) Allocation.RaiseAllocationsChanged(null, null);

			return true;
		}

		public override bool Undo()
		{
			// The base undo runs the child commands in reverse, so the SCL content is restored
			// before the update flags and the data set flag are reset.
			if (!base.Undo()) return false;

			foreach (DictionaryEntry pair in m_PreviousUpdateFlags)
				SclFileManager.Instance.ProjectFile.SetIedNeedUpdateFlag(pair.Key as string, (bool)pair.Value);

			// Only the data set stored in m_DataSetPath is reset, even when FCDAs were taken from
			// more than one data set.
			if (m_DataSetModifiedFlagHasBeenSet)
			{
				SclDataSet sclDs = SclObjectFinder.ResolveIdStructArray(m_DataSetPath) as SclDataSet;
				if (sclDs == null) return false;

				DataSetTools.UnsetModifiedFlag(sclDs);
			}

			return true;
		}

		public override bool Redo()
		{
			return Execute();
		}
		#endregion

		#region private methods
		/// <summary>
		/// Private Hilfsfunktion zur Rekonstruktion von SCL-Objektinstanzen anhand von XML IDs.
		/// </summary>
		/// <param name="fcdaList">Erforderlicher Ausgabeparameter für die zu löschenden FCDAs.</param>
		/// <param name="destinationList">Erforderlicher Ausgabeparameter. Interne Zugriffe auf NULL Referenzen werden verhindert.</param>
		/// <param name="mutationList">Erforderlicher Ausgabeparameter. Interne Zugriffe auf NULL Referenzen werden verhindert.</param>
		/// <remarks>
		/// Die Methode iteriert in drei Schleifen über die Collections der IdStructs in den Membervariablen m_DeleteDestinationStructList,
		/// m_MutateExtRefStructList und m_DeleteSourceStructList, erzeugt mit Hilfe des Resolvers die SCL-Objektinstanzen aus den entsprechenden XML IDs und schreibt diese in die ArrayLists,
		/// welche als Argument an die Funktion übergeben werden.
		/// </remarks>
		private void ReconstructObjects(ref ArrayList fcdaList, ref ArrayList destinationList, ref ArrayList mutationList)
		{
			SclContainer destObject = null;
            SclExtRef extRef = null;
			SclFCDA fcda = null;

			// Paths that resolve to null are skipped without a message; duplicates are left out so
			// no item is deleted twice.
			foreach(SclIdStructNet[] structArray in m_DeleteDestinationStructList)
			{
				if (structArray != null)
				{
					destObject = SclObjectFinder.ResolveIdStructArray(structArray);
					if (destObject != null && destinationList.Contains(destObject) == false)
						destinationList.Add(destObject);
				}
			}

            foreach(SclIdStructNet[] structArray in m_MutateExtRefStructList)
            {
                if(structArray != null)
                {
                    extRef = SclObjectFinder.ResolveIdStructArray(structArray) as SclExtRef;
                    if(extRef != null && mutationList.Contains(extRef) == false)
                        mutationList.Add(extRef);
                }
            }

			foreach (SclIdStructNet[] structArray in m_DeleteSourceStructList)
			{
				if (structArray != null)
				{
					fcda = SclObjectFinder.ResolveIdStructArray(structArray) as SclFCDA;
					if (fcda != null && fcdaList.Contains(fcda) == false) 
						fcdaList.Add(fcda);
				}
			}
		}

		private bool ProcessSourceObjects(ref ArrayList fcdaList, string appName, string subnetName)
		{
			SclDataSet parentDataSet = null;
			string iedName = string.Empty;

			ArrayList lLastFCDAs = new ArrayList();
			// An FCDA is removed only when no ExtRef in this application and subnet still
			// subscribes to it and at most one allocation uses it through DA groups.
			foreach (SclFCDA fcda in fcdaList)
			{
				if((fcda != null) && (!SclObjectFinder.HasSubscribedExtRefs(fcda, appName, subnetName)) && !IsUsedByDAGroups(fcda, false))                    
					lLastFCDAs.Add(fcda);
			}

            foreach (SclFCDA fcda in lLastFCDAs)
            {
                parentDataSet = fcda.Parent as SclDataSet;
                // An FCDA outside a data set ends the whole run with false. Earlier deletions stay
                // on the stack for Undo.
                if (parentDataSet == null) return false;
                if (m_DataSetPath == null)
                {
                    m_DataSetPath = parentDataSet.IdStructArray;
                }

                // The IED name is read before the delete, because the data set might be removed
                // afterwards.
                iedName = SclToolkit.IEDTools.GetParentIedName(parentDataSet);
                if (DeleteItem(fcda) == false) return false;
                if (parentDataSet != null)
		            m_DataSetModifiedFlagHasBeenSet = DataSetTools.SetModifiedFlag(parentDataSet);

                if (m_IEDs2Update.Contains(iedName) == false) m_IEDs2Update.Add(iedName);

                // A data set that is now empty is removed as a whole by its own undoable command.
                if (parentDataSet.FCDACount == 0)
                {
                    DeleteDataSet ds = new DeleteDataSet();
                    ds.IsLeaf = true;
                    if (ds.Initialize(parentDataSet) == false) return false;

                    if (ds.Execute() == false) return false;

                    m_DataSetDeleted = true;
                    m_commandStack.Push(ds);
                    m_commands.Add(ds);
                }
            }

            return true;
		}

		private bool ProcessDestObjects(ref ArrayList destinationList, string appName, string subnetName)
		{
			SclInputs inputs;
			SclPrivate priv;
			string iedName;

			foreach (SclContainer destObject in destinationList)
			{
				inputs = null;
				priv = null;
				// Only an ExtRef has a parent Inputs node and a matching private. Other containers
				// are deleted on their own.
				if (destObject.ClassId == SclClassIdNet.ExtRef)
				{
					inputs = destObject.Parent as SclInputs;
					// The matching private is looked up before the ExtRef is deleted, while the
					// link can still be resolved.
					priv = SclObjectFinder.GetCorrespondingPrivateForExtRef(destObject as SclExtRef, appName, subnetName);
				}

				// Read before the delete, because the parent chain is gone afterwards.
				iedName = SclToolkit.IEDTools.GetParentIedName(destObject);
				if (DeleteItem(destObject) == false) return false;

				if (priv != null && DeleteItem(priv) == false) return false;

				// The Inputs node is removed only after its last ExtRef is gone. With inputs null
				// nothing happens.
				if (CheckAndRemoveInputs(inputs) == false) return false;

				if (iedName != string.Empty && !m_IEDs2Update.Contains(iedName))
					m_IEDs2Update.Add(iedName);
			}
			return true;
		}
		
		private bool ProcessMutations(ref ArrayList mutationList)
		{
			string iedName;
			
			MutateExtRefToPrivate mer2PrivCmd;

            foreach(SclExtRef extRef in mutationList)
            {
                iedName = SclToolkit.IEDTools.GetParentIedName(extRef);

                mer2PrivCmd = new MutateExtRefToPrivate();
                mer2PrivCmd.IsLeaf = true;
                // The application name, type and subnet go into the new private so it stays linked
                // to this application.
                if (mer2PrivCmd.Initialize(extRef, m_ApplicationName, m_ApplicationType, m_SubnetName) == false) return false;

                if (mer2PrivCmd.Execute() == false) return false;

                m_commandStack.Push(mer2PrivCmd);
                m_commands.Add(mer2PrivCmd);

                if (!m_IEDs2Update.Contains(iedName))
					m_IEDs2Update.Add(iedName);
            }
            return true;
		}

		/// <summary>
		/// Löscht den Inputs-Knoten, wenn er keine ExtRefs mehr enthält.
		/// </summary>
		/// <param name="inputs">Der zu prüfende Inputs-Knoten.</param>
		/// <returns><see langword="false"/>, wenn das Löschen fehlschlägt, andernfalls <see langword="true"/>.</returns>
		private bool CheckAndRemoveInputs(SclInputs inputs)
		{
			// The check runs after the ExtRef has been deleted, so a count of 0 means this was the
			// last one.
			if (inputs != null && inputs.ExtRefCount == 0)
			{
				if(DeleteItem(inputs) == false) return false;
			}
			return true;
		}

		/// <summary>
		/// Private Funktion zum rekursiven Löschen eines SCL-Elements.
		/// </summary>
		/// <param name="cont">Das zu löschende Element.</param>
		/// <returns><see langword="true"/> bei Erfolg, andernfalls <see langword="false"/>.</returns>
		/// <remarks>  
		/// Die Funktion löscht den übergebenen SclContainer-Knoten rekursiv über ein <see cref="RecursiveRemoveSclItem"/>-Kommando
		/// und legt dieses auf den Kommandostack.
		/// </remarks>
		/// <seealso cref="SclContainer"/>
		/// <seealso cref="RecursiveRemoveSclItem"/>
		private bool DeleteItem(SclContainer cont)
		{
			// A null container counts as failure, so callers must test for null first (as with
			// priv).
			if (cont == null) return false;

			RecursiveRemoveSclItem rmSclItemCmd = new RecursiveRemoveSclItem();
			rmSclItemCmd.IsLeaf = true;
			// Each removal is its own leaf command, pushed only after it succeeded, so Undo
			// reverses only what really happened.
			if (rmSclItemCmd.Initialize(cont) == false) return false;

			if (rmSclItemCmd.Execute() == false) return false;

			m_commandStack.Push(rmSclItemCmd);
			m_commands.Add(rmSclItemCmd);

			return true;
		}

		/// <summary>
		/// Gibt zurück, ob ein FCDA über DA-Gruppen von mehr als einer Allokation genutzt wird.
		/// </summary>
		public static bool IsUsedByDAGroups(SclFCDA fcda, bool expandVirtDAs)
		{
			if (fcda == null) return false;

            // A CDC without DA groups cannot share an FCDA across allocations, so the count is
            // skipped.
            if (!SclLinkInfos.HasDAGroups(SclToolkit.SclObjectFinder.GetCDC(fcda)))
                return false;

			SclDataSet dataSet = fcda.Parent as SclDataSet;
			if (dataSet == null) return false;
			
			int referenceCount = 0;
			// Allocations are rebuilt from every source LConnection of the data set. Each one that
			// contains this FCDA counts once, so 2 or more means it is shared and must stay.
			ArrayList allocList = AllocTools.RebuildAllocationsByLConnections(DataSetTools.GetSourceLConnections(dataSet, expandVirtDAs), false);
            foreach (Allocation alloc in allocList)
            {

                foreach (LConnection conn in alloc.LConnections)
                {
                    if (conn.FCDA == fcda)
                    {
                        referenceCount++;
                        break;
                    }
                }
            }

            if(referenceCount > 1)
                System.Diagnostics.Trace.Write("0");

			return referenceCount > 1;
		}
		#endregion
	}
}
