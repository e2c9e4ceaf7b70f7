using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;

using Siemens.Fenbelia.IEC61850Logic.SclToolkit;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;
using Siemens.EVDAVIO.CommandHandling;
using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.Commands
{
    // Summary:
    //     Das Kommando zum verschieben eines SclConnectedAPs in ein anderes Subnetz
    [Serializable]
    public class MoveConnectedAP : CompositeCommand
    {   
        #region ctor

        // Summary:
        //     Erstellt eine neue Instanz des Kommandos <see cref="Siemens.Fenbelia.IEC61850Logic.Commands.MoveConnectedAP" />.
        public MoveConnectedAP()
        {
            m_ConnectedAP = null;
            m_DestSubnetwork = null;

            NameStringId = "Commands.MoveConnectedAP";

            m_IsUndoable = true;

            // Trace
            Siemens.EVDAVIO.Trace.WriteLineIf(s_traceSwitch.TraceVerbose, "Das Kommando 'MoveConnectedAP' wurde erstellt.", "MoveConnectedAP.MoveConnectedAP()");
        }	
        #endregion

        #region Variables

        // Summary:
        //      Trace-Switch des Kommandos 'MoveConnectedAP'
        private static readonly Siemens.EVDAVIO.TraceSwitch s_traceSwitch = new Siemens.EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_MoveConnectedAP", "Traces vom Kommando MoveConnectedAP");
        // Summary:
        //      Struktur für die Identifikation des zu verschiebenden SclConnectedAP.
        private SclIdStructNet[] m_ConnectedAP;
        // Summay:
        //      Struktur für die Identifikation des Ziel-Subnetzes.
        private SclIdStructNet[] m_DestSubnetwork;
        #endregion

        public bool Initialize(SclConnectedAP connAp, SclSubNetwork subnet)
        {
            if (connAp == null || subnet == null)
                return false;

            m_ConnectedAP = connAp.IdStructArray;
            m_DestSubnetwork = subnet.IdStructArray;

            return true;
        }

        #region Überschriebene Methoden

        // Summary:
        //     Führt das aktuelle Command aus.
        // Rückgabewerte:
        //    true - wenn das Command erfolgreich ausgeführt werden konnte.
        //    false - andernfalls oder im Fehlerfall.
        public override bool Execute()
        {
            // The stack is cleared first so that a repeated Execute, as Redo does, never keeps
            // sub-commands from an earlier run.
            m_commandStack.Clear();

            // Both objects are resolved from the stored id paths rather than held as references,
            // so the command still works after undo/redo has recreated them.
            SclConnectedAP destConnAP = SclObjectFinder.ResolveIdStructArray(m_ConnectedAP) as SclConnectedAP;
            SclSubNetwork destSubnet = SclObjectFinder.ResolveIdStructArray(m_DestSubnetwork) as SclSubNetwork;
            
            if (destConnAP == null || destSubnet == null)
                return false;

            // Only a ConnectedAP that sits directly under a subnetwork can be moved; anything else
            // fails without changing the model.
            SclSubNetwork sourceSubnet = destConnAP.Parent as SclSubNetwork;
            if (sourceSubnet == null)
                return false;

            // ermitteln welche Anwendungen in die Ziel-Subnetz verschoben werden müssen
            StringCollection appNames = GetNecessaryApplicationNamesBySubnet(sourceSubnet, destConnAP);

            // alle ermittelten Anwendungen, die im Zielsubnetz nicht existieren nacherstellen
            if (!CreateApplicationsInDestinationSubnet(appNames, sourceSubnet, destSubnet))
                return false;

            // Inhaltsänderung der Gooseanwendungen im Zielsubnetz
            if (!RenameSubnetStringInDestinationPrivates(appNames, sourceSubnet, destSubnet))
                return UndoExecutedSubCommands();

            // ExtRef Inhaltsänderung der IEDs im Subnetz
            if (!RenameExtRefPrivatesSubnetString(destConnAP, sourceSubnet.name, destSubnet.name))
                return UndoExecutedSubCommands();

            // Commands erstellen, initialiseren und ausführen
            MoveSclItem cmd = new MoveSclItem();
            // Marked as a leaf so it counts as part of this composite command rather than as a
            // separate entry.
            cmd.IsLeaf = true;
            // The move itself comes last, so that all private renames above still find the
            // ConnectedAP under the source subnetwork.
            if (!cmd.Initialize(destConnAP, destSubnet) || !cmd.Execute())
                return UndoExecutedSubCommands();

            // falls der execute geklappt hat, das Kommando auf den Stack legen.
            m_commandStack.Push(cmd);

            m_IsExecuted = true;
            return true;
        }

        // Summary:
        //     Wiederholt ein vorher rückgängig gemachtes Command.
        //
        //Rückgabewerte:
        //    true - wenn das Command erfolgreich ausgeführt werden konnte.
        //    false - andernfalls oder im Fehlerfall.
        public override bool Redo()
        {
            // vereinfachter Redo, da das Command als nicht ausführbar im Baum markiert wird.
            return Execute();
        }
        #endregion

        // Summary:
        //     Macht alle bereits ausgeführten Unterkommandos rückgängig und liefert false.
        private bool UndoExecutedSubCommands()
        {
            Undo();
            m_IsExecuted = false;
            return false;
        }

        /// <summary>
        /// Erstellt für alle benötigten Anwendungsnamen identische Anwendungen im Zielsubnetz,
        /// sofern hier keine Anwendungen mit diesem Namen existieren
        /// </summary>
        /// <param name="necessaryApplicationNames">StringCollection mit den Anwendungsnamen</param>
        /// <param name="sourceSubnet">Ursprungssubnetz</param>
        /// <param name="destSubnet">Zielsubnetz</param>
        /// <returns>true wenn erfolgreich</returns>
        private bool CreateApplicationsInDestinationSubnet(StringCollection necessaryApplicationNames,
                                                           SclSubNetwork sourceSubnet,
                                                           SclSubNetwork destSubnet)
        {
        
            // An empty name list returns true and creates nothing.
            if (sourceSubnet == null || destSubnet == null)
                return false;

            if (necessaryApplicationNames.Count == 0)
                return true; 

            foreach (SclPrivate objPrivate in sourceSubnet.Privates)
            {
                // Only privates of type "Siemens-Application" describe applications; all other
                // privates are skipped.
                if (objPrivate.type != "Siemens-Application")
                    continue;

                // The content is split into five fields: field 0 is the application name, and
                // fields 1, 3 and 4 are passed on to the new application.
                string[] content = PrivateTools.Parse(objPrivate, 5);

                // An application that already exists in the destination under the same name is
                // reused and never duplicated.
                if (ApplicationBase.GetApplicationByName(destSubnet, content[0]) == null)
                {
                    // ist die im Subnetz vorhandene Anwendung notwendig und existiert im Zielsubnetz nicht?
                    if (necessaryApplicationNames.Contains(content[0]))
                    {
                        CreateGooseApplication cmd = new CreateGooseApplication();
                        cmd.IsLeaf = true;
                        // If creation fails, the loop goes on and the method still returns true;
                        // only commands that succeeded are put on the stack.
                        if (cmd.Initialize(destSubnet, content[0], content[1], content[3], content[4]) && cmd.Execute())
                            m_commandStack.Push(cmd);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sucht alle Anwendungen ier im Subnetz in denen für diese Subnetz interessanten Verbindungen vorhanden sind.
        /// Diese Anwendungen werden benötigt um in der Zielsubnetz auch die identischen Anwendungen für die dort verschobenen IEDs
        /// nacherstellen zu können.
        /// </summary>
        /// <param name="subnet">Subnetz</param>
        /// <param name="connAp">Die im Zielsubnetz hinzugekommene IED</param>
        /// <returns>StringCollection der Anwendungsnamen</returns>
        private StringCollection GetNecessaryApplicationNamesBySubnet(SclSubNetwork subnet, SclConnectedAP connAp)
        {
            StringCollection names = new StringCollection();
            if (subnet == null || connAp == null)
                return names;

            ArrayList applications = ApplicationBase.GetApplications(subnet);
      
            foreach (ApplicationBase app in applications)
            {
                foreach (LConnection lConn in app.LConnections)
                {
                    // An application counts as needed if the IED is either the source or the
                    // destination of any one of its connections.
                    if (lConn.SourceIEDName == connAp.iedName || lConn.DestinationIEDName == connAp.iedName)
                    {
                        names.Add(app.Name);
                        // The break stops the name from being added more than once for the same
                        // application.
                        break;
                    }
                }
            }

            return names;
        }

        // Summary:
        //     Verändert den String im Inhalt (Content) der Gooseprivates welche die Anwendungsnamen in dem SourceSubnetz
        //     beinhalten auf den String im Zielsubnetz.
        // Rückgabewerte:
        //    true - wenn die String erfolgreich ausgeführt werden konnte.
        //    false - andernfalls oder im Fehlerfall.
        private bool RenameSubnetStringInDestinationPrivates(StringCollection appNames, SclSubNetwork sourceSubnet, SclSubNetwork destSubnet)
        {
            
            foreach (string name in appNames)
            {
                GooseApplicationBase app = ApplicationBase.GetApplicationByName(sourceSubnet, name) as GooseApplicationBase;

                // Applications that are not GOOSE applications, or that are not found, are skipped
                // without error.
                if (app == null )
                    continue;
                    foreach (LConnection lConn in app.LConnections)
                    {
                        // nur Private aus dem Zielprotokoll der Verbindung betrachten.
                        if (lConn.Destination == null || lConn.Destination.ClassId != SclClassIdNet.Private)
                            continue;
                        // nur Verbindungen des verschobenen IEDs betrachten.
                        string iedName = (SclObjectFinder.ResolveIdStructArray(m_ConnectedAP) as SclConnectedAP).iedName;
                        if (lConn.SourceIEDName != iedName && lConn.DestinationIEDName != iedName)
                            continue;
                        // Inhaltsänderung durchführen
                        ChangePrivateContent cmd = new ChangePrivateContent();
                        // Field 3 of the destination private is set to the destination subnetwork
                        // name. The first failure stops the loop and returns false.
                        if (!cmd.Initialize(lConn.Destination as SclPrivate, destSubnet.name, 3) || !cmd.Execute())
                            return false;

                        m_commandStack.Push(cmd);
                    }	
            }
            m_IsExecuted = true ;
            return true;
        }

        /// <summary>
        /// Setzt bei allen ViedExtRef und ExtRef Objekten den Inhalt auf den neuen Namen des Zielsubnetzes
        /// </summary>
        /// <param name="connAP">ConnectedAP des neuen SubnetzUmgebung</param>
        /// <param name="sourceSubnetName">Name des Quellsubnetzes</param>
        /// <param name="destSubnetName">Name des Zielsubnetzes</param>
        /// <returns>true wenn erfolgreich</returns>
        private bool RenameExtRefPrivatesSubnetString(SclConnectedAP connAP,
                                                      string sourceSubnetName,	
                                                      string destSubnetName)
        {
            // An empty destination name gives false, so no ExtRef is ever set to an empty
            // subnetwork.
            if (connAP == null || connAP.RefAccessPoint == null || destSubnetName == string.Empty)
                return false;

            foreach (SclLNBase ln in SclObjectFinder.GetAllLNs(connAP.RefAccessPoint))
            {
                if (ln.Inputs == null || ln.Inputs.PrivateCount == 0)
                    continue;

                foreach (SclPrivate priv in ln.Inputs.Privates)
                {
                    if(priv.type != "Siemens-ExtRef-Application")
                        continue;

                    string[] content = PrivateTools.Parse(priv, 3);
                    // Only ExtRef privates whose field 2 names the source subnetwork are changed;
                    // references to other subnetworks keep their value.
                    if (content[2] != sourceSubnetName)
                        continue;

                    ChangePrivateContent cmd = new ChangePrivateContent();
                    // Field 2 is overwritten with the destination subnetwork name.
                    if (!cmd.Initialize(priv, destSubnetName, 2) || !cmd.Execute())
                        return false;

                    m_commandStack.Push(cmd);
                }

            }

            return true;
        }
		
    }
}
