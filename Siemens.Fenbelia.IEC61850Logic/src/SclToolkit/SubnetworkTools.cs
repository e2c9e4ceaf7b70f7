using System;
using System.Collections;
using System.Windows.Forms;

using Siemens.Garlalin.SclNET;
using Siemens.EVDAVIO;

using Siemens.Fenbelia.IEC61850Logic.Helpers;
using Siemens.Fenbelia.IEC61850Logic.Commands;
using Siemens.Fenbelia.IEC61850Logic.ProjectFile;
using Siemens.Fenbelia.IEC61850Logic.Control;
using Siemens.Fenbelia.IEC61850Logic.ConfPresets;
using Siemens.Fenbelia.IEC61850Logic.SyskonObjects;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
    public class SubnetworkTools
    {
        private static TraceSwitch s_traceSwitch = new TraceSwitch("FENBELIA_IEC61850TraceSwitch","Test");

        private static string[] m_addressNotAllowed = new string[] { "0.0.0.0", "255.255.255.255", "127.0.0.1" };

        public static SclSubNetwork[] GetAllSubnetworks()
        {
            ArrayList lstSubnets = new ArrayList();

            SclSCL scdRoot = SclFileManager.Instance.ScdRoot;
            if(scdRoot == null)
            {
                return ( SclSubNetwork[] ) lstSubnets.ToArray( typeof( SclSubNetwork ) );

            }
            
            if( scdRoot.Communication != null )
            {
                lstSubnets.AddRange( scdRoot.Communication.SubNetworks );
            }
            else
            {
                Trace.WriteLine("Keine Communication Section vorhanden!");
            }

            return ( SclSubNetwork[] ) lstSubnets.ToArray( typeof( SclSubNetwork ) );
        }


        public static SclSubNetwork GetSubnetByName(string name)
        {
            foreach (SclSubNetwork subnet in GetAllSubnetworks())
            {
                if (subnet.name == name)
                {
                    return subnet;
                }
            }
            return null;
        }


        /// <summary>
        /// Entferne alle &lt;P type="IP"&gt; Elemente, die keinen Inhalt haben
        /// </summary>
        /// <returns></returns>
        public static bool RemoveEmptyIPAddresses()
        {
            SclSubNetwork[] subnets = GetAllSubnetworks();
            if (subnets == null)
            {
                return false;
            }

            ArrayList delAddress = new ArrayList();
            foreach (SclSubNetwork subnet in subnets)
            {
                if (subnet == null)
                {
                    continue;
                }
                foreach (SclConnectedAP connAP in subnet.ConnectedAPs)
                {
                    // An Address element is created when it is missing, so the loop over Ps always
                    // has a container to read. This changes the document even when nothing is
                    // deleted.
                    if (connAP.Address == null)
                    {
                        connAP.CreateAddress(-1);
                    }
                    foreach (SclP sclP in connAP.Address.Ps)
                    {
                        if (sclP.type == "IP")
                        {
                            if (sclP.Content == null || sclP.Content == string.Empty)
                            {
                                delAddress.Add(sclP);
                            }
                        }
                    }
                }
            }
            // Deletion happens after all the loops, because removing children while enumerating Ps
            // would change the collection being iterated. The method stops at the first failed
            // delete, so earlier deletions stay applied.
            foreach (SclP sclP in delAddress)
            {
                if (sclP.Parent.DeleteChild(sclP) != SclErrorNet.Ok)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Suche alle "IP"-Adressen im SCD-File und überprüfe Mehrdeutigkeit und leere Adressen
        /// </summary>
        /// <param name="ambigousAddresses">liste mit doppelten Adressen</param>
        /// <param name="emptyAdressExists">Flag, ob es leere Adressen gibt</param>
        /// <returns>true; wenn keine Fehler beim Auslesen passiert sind</returns>
        public static bool FindAmbiguousAndEmptyIPAddresses(out ArrayList ambigousAddresses, out bool emptyAddressExists)
        {
            ambigousAddresses = new ArrayList();
            emptyAddressExists = false;
            SclSubNetwork[] subnets = GetAllSubnetworks();
            if (subnets == null)
            {
                return false;
            }

            ArrayList lstIpAddress = new ArrayList();
            foreach (SclSubNetwork subnet in subnets)
            {
                if (subnet == null)
                {
                    continue;
                }

                for (int connAPCount = 0; connAPCount < subnet.ConnectedAPCount; connAPCount++)
                {
                    // Reading the address also writes to the document. An access point without an
                    // Address element gets an empty one created here.
                    if (subnet.ConnectedAPs[connAPCount].Address == null)
                    {
                        subnet.ConnectedAPs[connAPCount].CreateAddress(-1);
                    }

                    bool ipAdrExists = false;
                    for (int pCount = 0; pCount < subnet.ConnectedAPs[connAPCount].Address.PCount; pCount++)
                    {
                        // Only the first "IP" entry of each access point is collected; any further
                        // "IP" entries are ignored by the break below.
                        if (subnet.ConnectedAPs[connAPCount].Address.Ps[pCount].type == "IP")
                        {
                            lstIpAddress.Add(subnet.ConnectedAPs[connAPCount].Address.Ps[pCount].Content ?? string.Empty);
                            ipAdrExists = true;
                            break;
                        }
                    }

                    // Wenn es keinen "IP"-Eintrag gibt, dann werden diese speziellen Leereinträge an die Liste angehängt,
                    // damit die Anzahl der Elemente in der Liste und im Scd-File identisch ist!
                    if (!ipAdrExists)
                    {
                        lstIpAddress.Add(string.Empty);
                    }
                }
            }
            lstIpAddress.Sort();

            bool ambigousEntryExists = false;
            // Sorting groups identical addresses next to each other, so one pass over neighbours
            // finds duplicates. Empty strings sort first, so access points without an IP entry are
            // checked before any real address.
            emptyAddressExists = lstIpAddress.Count > 0 && lstIpAddress[0].Equals(string.Empty);
            for (int i = 0; i < lstIpAddress.Count - 1; i++)
            {
                if (lstIpAddress[i].Equals(string.Empty))
                {
                    emptyAddressExists = true;
                }
                else if (lstIpAddress[i].Equals(lstIpAddress[i + 1]) && !ambigousEntryExists)
                {
                    ambigousAddresses.Add(lstIpAddress[i]);
                    ambigousEntryExists = true;
                }
                else
                {
                    ambigousEntryExists = false;
                }
            }

            return true;
        }


        private SubnetworkTools()
        {
        }

        /// <summary>
        /// Den Privat-Eintrag "Siemens-Subnetwork-Description" auslesen
        /// </summary>
        /// <param name="subnet"></param>
        /// <returns></returns>
        public static string GetDescription(SclSubNetwork subnet)
        {
            if( subnet == null )
            {
                return string.Empty;
            }
            return PrivateTools.GetPrivateContentByType(subnet.Privates, "Siemens-Subnetwork-Description");
        }



        /// <summary>
        /// prüfen obdas Gateway in allen den Subnetwork zugeordneten Access-Points gleich eingestellt ist
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork</param>
        /// <returns>true wenn ja, ansonsten false</returns>
        public static bool IsStandardGatewayEqualInAllAccessPoints(SclSubNetwork subnet)
        {
            return SubnetworkTools.IsStandardGatewayEqualInAllAccessPoints(subnet, null);
        }

        /// <summary>
        /// prüfen obdas Gateway in allen den Subnetwork zugeordneten Access-Points gleich eingestellt ist. Falls ein newConnAP zu prüfen ist, so wird es übergeben
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork</param>
        /// <param name="newConnectedAP">das SCL-SclConnectedAP, das nicht im Subnet-Element enthalten ist, sondern überprüft werden soll</param>
        /// <returns>true wenn ja, ansonsten false</returns>
        public static bool IsStandardGatewayEqualInAllAccessPoints(SclSubNetwork subnet, SclConnectedAP newConnAP)
        {
            if( subnet == null )
            {
                return false;
            }
            // Here "equal" means that no reference value has been taken yet. The first access
            // point other than newConnAP supplies the reference gateway, and every later one must
            // match it exactly as a string.
            bool equal = true;
            string refStandardGateway = string.Empty;
            foreach (SclConnectedAP connAP in subnet.ConnectedAPs)
            {
                // newConnAP is left out of the comparison by reference. With a null argument every
                // access point is compared. A subnet with zero or one access point counts as
                // equal.
                if (connAP != newConnAP)
                {
                    if( equal )
                    {
                        equal = false;
                        refStandardGateway = AccessPointTools.GetStandardGateway(connAP);
                    }
                    else
                    {
                        if (refStandardGateway != AccessPointTools.GetStandardGateway(connAP))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// auslesen des Gateways, das den Subnetwork-Element zugeordneten Access-Points, falls diese Vorhanden sind. Wenn nicht ein leerer string ("") zurück geliefert
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork</param>
        /// <returns>siehe oben</returns>
        public static string GetFirstStandardGateway(SclSubNetwork subnet)
        {
            if( subnet == null )
            {
                return string.Empty;
            }
            if( subnet.ConnectedAPCount < 1 )
            {
                return string.Empty;
            }
            return AccessPointTools.GetStandardGateway(subnet.ConnectedAPs[0]);
        }

        /// <summary>
        /// im Gegensatz zu GetFirstStandardGateway() wird hier ein destilliertes Gateway als String zurück geliefert. Die Funktion geht sämtliche Eintragungen durch und schaut nach
        /// </summary>
        /// <param name="subnet"></param>
        /// <returns></returns>
        public static string GetFirstValidStandardGatway(SclSubNetwork subnet)
        {
            if( subnet == null )
            {
                return string.Empty;
            }
            string firstValidGateway = string.Empty;
            foreach (SclConnectedAP connAP in subnet.ConnectedAPs)
            {
                // If no access point has a non-empty gateway, the value returned is whatever the
                // last access point gave, which may be null. It is empty only when there are no
                // access points.
                firstValidGateway = AccessPointTools.GetStandardGateway(connAP);
                if(firstValidGateway != null && firstValidGateway != string.Empty)
                {   // Gateway gefunden
                    break;
                }
            }
            return firstValidGateway;
        }

        /// <summary>
        /// AUslesen des Gateways, das als Vorgeschlagenes Gateway bei der Dialogeingabe verwendet wird
        /// Es wird als Privat-Eintrag abgelegt, da die anderen Schnittstellen dies nicht unterstützen
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork Element</param>
        /// <returns>siehe oben</returns>
        public static string GetDefaultStandardGateway(SclSubNetwork subnet)
        {
            if( subnet == null )
            {
                return string.Empty;
            }
            return PrivateTools.GetPrivateContentByType(subnet.Privates, "Siemens-Standard-Gateway");
        }


        /// <summary>
        /// prüfen obdas Subnetmask in allen den Subnetwork zugeordneten Access-Points gleich eingestellt ist
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork</param>
        /// <returns>true wenn ja, ansonsten false</returns>
        public static bool IsSubnetmaskEqualInAllAccessPoints(SclSubNetwork subnet)
        {
            return SubnetworkTools.IsSubnetmaskEqualInAllAccessPoints(subnet, null);
        }

        /// <summary>
        /// prüfen obdas Gateway in allen den Subnetwork zugeordneten Access-Points gleich eingestellt ist. Falls ein newAccessPoint zu prüfen ist, so wird es übergeben
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork</param>
        /// <param name="newAccessPoint">Falls ein AccessPoint-Element noch nicht im Subnetwork-Element enthalten ist, sondern geprüft werden soll</param>
        /// <returns>true wenn ja, ansonsten false</returns>
        public static bool IsSubnetmaskEqualInAllAccessPoints(SclSubNetwork subnet, SclConnectedAP newConnectedAP)
        {
            if( subnet == null )
            {
                return false;
            }
            // This works like the gateway check: the first access point that is not excluded sets
            // the reference mask, and any later mismatch returns false at once.
            string refSubnetMask = string.Empty;
            bool equal = true;
            foreach (SclConnectedAP connAP in subnet.ConnectedAPs)
            {
                if (connAP != newConnectedAP)
                {
                    if( equal )
                    {
                        equal = false;
                        refSubnetMask = AccessPointTools.GetSubnetmask(connAP);
                    }
                    else
                    {
                        if (refSubnetMask != AccessPointTools.GetSubnetmask(connAP))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// auslesen des Subnetmask, das den Subnetwork-Element zugeordneten Access-Points, falls diese Vorhanden sind. Wenn nicht ein leerer string ("") zurück geliefert
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork</param>
        /// <returns>siehe oben</returns>
        public static string GetFirstSubnetmask(SclSubNetwork subnet)
        {
            if( subnet == null )
            {
                return string.Empty;
            }
            if( subnet.ConnectedAPCount < 1 )
            {
                return string.Empty;
            }
            return AccessPointTools.GetSubnetmask(subnet.ConnectedAPs[0]);
        }
        /// <summary>
        /// im Gegensatz zu GetFirstSubnetmask() wird hier ein destillierte Subnetmask als String zurück geliefert. Die Funktion geht sämtliche Eintragungen durch und schaut nach
        /// </summary>
        /// <param name="subnet"></param>
        /// <returns></returns>
        public static string GetFirstValidSubnetmask(SclSubNetwork subnet)
        {
            if( subnet == null )
            {
                return string.Empty;
            }
            string subnetMask = string.Empty;
            foreach (SclConnectedAP connAP in subnet.ConnectedAPs)
            {
                // If none matches, the result is the value from the last access point, which may
                // be null. It is empty only when the subnet has no access points.
                subnetMask = AccessPointTools.GetSubnetmask(connAP);
                if(subnetMask != null && subnetMask != string.Empty)
                {   // Subnetmask gefunden
                    break;
                }
            }
            return subnetMask;
        }
        /// <summary>
        /// AUslesen des Subnetmasks, das als Vorgeschlagenen Subnetmask bei der Dialogeingabe verwendet wird
        /// Es wird als Privat-Eintrag abgelegt, da die anderen Schnittstellen dies nicht unterstützen
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork Element</param>
        /// <returns>siehe oben</returns>
        public static string GetDefaultSubnetMask(SclSubNetwork subnet)
        {
            if( subnet == null )
            {
                return string.Empty;
            }
            return PrivateTools.GetPrivateContentByType(subnet.Privates, "Siemens-Default-Subnet-Mask");
        }

        /// <summary>
        /// auslesen der Startadresse, die für die Autoxxxxxdressierung verwendet wird
        /// die Adresse ist im Subnetwork als Privat-Eintrag eingetragen, da es auch schon fertige SCL-Files gibt : siehe syskon-Dokumentation
        /// </summary>
        /// <param name="subnet">das SCL-SubNetwork</param>
        /// <returns>die Adresse als string</returns>
        public static string GetStartAddressForAutoAddressing(SclSubNetwork subnet)
        {
            if( subnet == null )
            {
                return string.Empty;
            }
            return PrivateTools.GetPrivateContentByType(subnet.Privates, "Siemens-Start-Address");
        }

        public static bool CheckUniqueSubnetName(SclSubNetwork subnet, string newValue)
        {
            if (subnet == null)
            {
                return false;
            }

            foreach (SclSubNetwork netConfigSubNet in GetAllSubnetworks())
            {
                // The subnet being renamed is recognised by its current name, so other subnets
                // that share that name are skipped. Keeping the current name always passes the
                // check.
                if (netConfigSubNet.name != subnet.name)
                {
                    if (netConfigSubNet.name == newValue)
                    {
                        Trace.WriteLine("Der Name des Subnetzes ist nicht eindeutig innerhalb der IEC61850-Station.\n");
                        return false;
                    }
                }
            }
            return true;
        }

        public static string GetP(SclContainer parent, string type)
        {
            if (parent == null)
            {
                return string.Empty;
            }
            foreach (Scl children in parent.Children)
            {
                if (children.IsClass(SclClassIdNet.P) && ((SclP)children).type == type)
                {
                    return ((SclP)children).Content;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Get das Subnetz in dem sich das LN0 befindet; oder null falls ein Fehler auftritt.
        /// </summary>
        /// <param name="ln"></param>
        /// <returns></returns>
        public static SclSubNetwork GetSubnetworkOfLN(SclLNBase ln)
        {
            if (ln == null)
            {
                return null;
            }
            SclAccessPoint accPoint = AccessPointTools.GetParentAccessPoint(ln);
            if (accPoint == null)
            {
                return null;
            }
            SclConnectedAP connAP = null;
            // The connected access point is found through the back-reference from the access
            // point. The first reference whose class id is APRef is taken, and its parent is cast
            // to a ConnectedAP.
            foreach (SclRef refx in accPoint.RefList)
            {
                if (refx.ClassId == SclClassIdNet.APRef)
                {
                    connAP = (SclConnectedAP)refx.Parent;
                    break;
                }
            }
            if (connAP == null)
            {
                return null;
            }

            return (connAP.Parent as SclSubNetwork);
        }

        /// <summary>
        /// in der IedInfo findet man die letztmalig bestätigten IP-Einstellungen
        /// hat sich in der IEC-Konfiguration etwas an IP oder an der Subnetzmaske geändert,
        /// so soll dies als Befehl in der Migrationsdatei an ACM geschrieben werden
        /// #32817 Diese Methode liefert IedInfo objektorientiert verpackt.
        /// Nebeneffekt: Die Liste enthält ggf. mehr Infos als vorher der Befehl.
        /// </summary>
        /// <param name="connAP">das ConnectedAP in dem die Änderung enthalten ist</param>
        /// <returns>wenn keine Änderung; dann size o, ansonsten Liste Typ: "IedCommand"</returns>
        public static ArrayList CreateChangeIPInfoCmds(SclConnectedAP connAP)
        {
            ArrayList ipCmds = new ArrayList();
            if (connAP == null || connAP.RefAccessPoint == null || ProjectFileManager.Instance.AllIedInfos == null)
            {
                return ipCmds;
            }
            SclIED refIed = IEDTools.GetParentIed(connAP.RefAccessPoint);
            if (!ProjectFileManager.Instance.AllIedInfos.Keys.Contains(refIed.name))
            {   // ied name nicht gefunden
                return ipCmds;
            }
            IedInfo refIedInfo = ProjectFileManager.Instance.AllIedInfos[refIed.name];
            if (refIedInfo.IPInfo == null)
            {
                return ipCmds;
            }
            if (refIedInfo.IPInfo.IPAddress == null || refIedInfo.IPInfo.IPAddress == string.Empty || refIedInfo.IPInfo.IPAddress == "0.0.0.0")
            {
                return ipCmds;
            }
            if (refIedInfo.IPInfo.IPAddress == AccessPointTools.GetIPAddress(connAP))
            {
                if (refIedInfo.IPInfo.StandardGateway == AccessPointTools.GetStandardGateway(connAP) ||
                    (refIedInfo.IPInfo.StandardGateway == "0.0.0.0" && AccessPointTools.GetStandardGateway(connAP) == string.Empty))
                {
                    if (refIedInfo.IPInfo.SubnetMask == AccessPointTools.GetSubnetmask(connAP))
                    {   // nix geändert
                        return ipCmds;
                    }
                }
            }
            // ipecke
            if (refIedInfo.IPInfo.IPAddress != null && refIedInfo.IPInfo.IPAddress != string.Empty)
            {
                ChangeNetworkPs c = new ChangeNetworkPs();
                if (c.Initialize(connAP.Address, refIedInfo.IPInfo.IPAddress, "IP"))
                {
                    ipCmds.Add(c);
                }
            }
            // subnetz
            if (refIedInfo.IPInfo.SubnetMask != null && refIedInfo.IPInfo.SubnetMask != string.Empty)
            {
                ChangeNetworkPs c = new ChangeNetworkPs();
                if (c.Initialize(connAP.Address, refIedInfo.IPInfo.SubnetMask, "IP-SUBNET"))
                {
                    ipCmds.Add(c);
                }
            }
            // gate
            if (refIedInfo.IPInfo.StandardGateway != null && refIedInfo.IPInfo.StandardGateway != string.Empty)
            {
                ChangeNetworkPs c = new ChangeNetworkPs();
                if (c.Initialize(connAP.Address, refIedInfo.IPInfo.StandardGateway, "IP-GATEWAY"))
                {
                    ipCmds.Add(c);
                }
            }
            return ipCmds;
        }

        /// <summary>
        /// Alle Access-Points eines Subnetzes holen
        /// </summary>
        /// <param name="subnet">das SCL-Subnetwork-Element</param>
        /// <returns>Alle Access-Points bzw. eine leere Liste</returns>
        public static ArrayList GetAllAccessPoints(SclSubNetwork subnet)
        {
            ArrayList acccessPoints = new ArrayList();
            if( subnet == null )
            {
                return acccessPoints;
            }
            foreach (SclConnectedAP connAP in subnet.ConnectedAPs)
            {
                acccessPoints.Add(connAP.RefAccessPoint);
            }
            return acccessPoints;
        }

        #region Zugord. PrivateApp

        /// <summary>
        /// Raus kommt der privat-bereich einer Applikation, in dem auch die Multicastadresse usw. steht
        /// </summary>
        /// <param name="subnet"></param>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        public static SclPrivate FindMatchingPrivateApplication(SclSubNetwork subnet, string applicationName)
        {
            if (subnet == null || applicationName == string.Empty)
            {
                return null;
            }
            foreach (SclPrivate privat in subnet.Privates)
            {
                if (privat.type == "Siemens-Application")
                {
                    // Field 0 of the parsed private content is the application name. Only the
                    // first matching "Siemens-Application" private is returned.
                    string[] items = PrivateTools.Parse(privat, 5);
                    string nameOfPrivateApplication = items[0];
                    if (applicationName == nameOfPrivateApplication)
                    {
                        Trace.WriteLineIf(s_traceSwitch.TraceInfo, string.Format("Privat-Bereich der Gruppe {0} gefunden", applicationName));
                        return privat;
                    }
                }
            }
            return null;
        }

        #endregion

        #region GSE

        /// <summary>
        /// Baut eine eindeutige AppID und übergiebt diese.
        /// </summary>
        /// <returns></returns>
        public static GSEAppId CreateUniqueGSEAppId(SclSubNetwork subnet)
        {
            ArrayList existingGSEAppIds = GetExistingGSEAppIds(subnet);
            int appIdMin, appIdMax;
            // The range from the SCD private entry is used first, and the conf presets are used
            // only if that fails. If both fail, a default GSEAppId is returned instead of null.
            if (!(GetAppIdRangeFromScd(out appIdMin, out appIdMax)))
            {
                if (!(GetAppIdRangeFromConfPresets(out appIdMin, out appIdMax)))
                {
                    return new GSEAppId();
                }
            }

            int result = appIdMin;
            // This takes the lowest free id from appIdMin upward. For example, with min 3 and
            // existing ids 3 and 4, the result is 5. The existing ids are not limited to the
            // range, so the search can run past appIdMax. That case is caught below.
            while (existingGSEAppIds.Contains(new GSEAppId(result)))
            {
                result++;
            }
            // Running past the maximum means every id in the range is already used. A message box
            // is shown and a default GSEAppId is returned.
            if (result > appIdMax)
            {
                IEC61850Msg.MessageBox.Show("Rangierung.CreateUniqueAppIdFailed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Trace.WriteLineIf(s_traceSwitch.TraceInfo, "Es konnte keine eindeutige AppID im Subnetz erzeugt werden");
                return new GSEAppId();
            }
            return new GSEAppId(result);
        }

        /// <summary>
        /// Extrahiert alle AppIds innerhalb des Subnetzes.
        /// </summary>
        /// <param name="subnet"></param>
        /// <returns></returns>
        private static ArrayList GetExistingGSEAppIds(SclSubNetwork subnet)
        {
            ArrayList existingGSEAppIds = new ArrayList();
            if (subnet == null)
            {
                return existingGSEAppIds;
            }
            foreach (GooseApplicationBase application in GooseApplicationBase.GetApplications(subnet))
            {
                existingGSEAppIds.Add(application.GSEAppId);
            }
            return existingGSEAppIds;
        }

        /// <summary>
        /// testet Ob die appID im Subnet global noch eindeutig ist
        /// try test if the AppId is (still) unique within the Subnetwork
        /// </summary>
        /// <param name="gseAppId">to test AppID</param>
        /// <param name="subnet">subnetwork to test</param>
        /// <param name="appName">application name</param>
        /// <returns>true: not unique AppID; false: unique AppId</returns>
        public static bool IsGSEAppIdUsed(GSEAppId gseAppId, SclSubNetwork subnet, out string appName)
        {
            appName = string.Empty;
            if (subnet == null)
            {
                return false;
            }
            foreach (GooseApplicationBase application in GooseApplicationBase.GetApplications(subnet))
            {
                // The comparison uses the integer value, so ids written differently as strings but
                // with the same number still count as used.
                if (application.GSEAppId.GSEAppIdAsInt == gseAppId.GSEAppIdAsInt)
                {
                    appName = application.Name;
                    return true;
                }
            }
            return false;
        }

        private static char AppIdRangeSeparator = ',';

        /// <summary>
        /// Extracts the AppId Range from the app-Id presets file.
        /// </summary>
        /// <param name="appIdMin"></param>
        /// <param name="appIdMax"></param>
        /// <returns>False if not accessible</returns>
        public static bool GetAppIdRangeFromConfPresets(out int appIdMin, out int appIdMax)
        {
            if (ConfPresetManager.Instance != null &&
                ConfPresetManager.Instance.Preset != null &&
                ConfPresetManager.Instance.Preset.CommunicationPresets != null &&
                ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset != null)
            {
                appIdMin = ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.AppIdMin;
                appIdMax = ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.AppIdMax;
                return true;
            }
            appIdMin = 0;
            appIdMax = 0;
            return false;
        }
        /// <summary>
        /// Extracts the AppId Range from the scd-file.
        /// </summary>
        /// <param name="appIdMin"></param>
        /// <param name="appIdMax"></param>
        /// <returns>False if not accessible</returns>
        [Obsolete]
        private static bool GetAppIdRangeFromScd(out int appIdMin, out int appIdMax)
        {
            string app_id_range = PrivateTools.GetPrivateContentByType(SclObjectFinder.ScdScl.Communication.Privates,
                                                                           "Siemens-AppId-Range");

            // The content has the form "min,max". For example, "10,20" gives min 10 and max 20.
            // The text on each side is converted by GetSafeIntFromString.
            int idx = app_id_range.IndexOf(AppIdRangeSeparator);

            if (app_id_range == string.Empty || app_id_range.IndexOf(AppIdRangeSeparator) == -1)
            {
                appIdMin = 0;
                appIdMax = 0;
                return false;
            }

            appIdMin = TextHelper.GetSafeIntFromString(app_id_range.Substring(0, idx));
            appIdMax = TextHelper.GetSafeIntFromString(app_id_range.Substring(idx+1));

            return true;
        }

        /// <summary>
        /// Erzeugt ein SclGSE und übergibt es. Returns null on failure.
        /// </summary>
        /// <returns></returns>
        public static SclGSE CreateGSE(SclLN0 ln0, string applicationName, SclGSEControl gseControl, bool initByDefaultProfile, out bool noUniqueMulticastAddrForAppId)
        {
            noUniqueMulticastAddrForAppId = false;
            if (ln0 == null || gseControl == null)
            {
                return null;
            }
            SclConnectedAP connAP = SclObjectFinder.GetConnectedApForLn(ln0);
            if (connAP == null)
            {   // Fehler
                return null;
            }

            // The GSE is created first and deleted again if initialising it fails, so a failed
            // call leaves no partial GSE under the ConnectedAP.
            SclGSE gse = connAP.CreateGSE(-1);
            if (gse == null)
            {   // Fehler
                return null;
            }
            bool result = true;
            if (initByDefaultProfile)
            {
                result = InitializeGSEByDefaultProfile(gse, gseControl, ln0, out noUniqueMulticastAddrForAppId);
            }
            else
            {
                result = InitializeGSEByApp(gse, applicationName, gseControl, ln0, out noUniqueMulticastAddrForAppId);
            }
            if (!result)
            {   // löschen
                connAP.DeleteChild(gse);
                return null;
            }
            return gse;
        }

        /// <summary>
        /// initialisiert ein GSE-SCL-Element
        /// wird benötigt für die Methode InitializeGSEByApp und InitializeGSEByDefaultProfile
        /// </summary>
        /// <param name="gse">das GSE-Element</param>
        /// <param name="gseControl">das Element, auf dass die GSE zeigen soll</param>
        /// <param name="ln0">das LN0, von dem aus zukünftig die GSE zu erreichen sein soll</param>
        /// <returns></returns>
        private static bool InitializeGSE(SclGSE gse, string VLANId, string VLANPriority, int pMinTime, int pMaxTime, GSEAppId appId, SclGSEControl gseControl, SclLN0 ln0, out bool noUniqueMulticastAddrForAppId)
        {
            noUniqueMulticastAddrForAppId = false;
            if (gse == null || appId == null || gseControl == null || ln0 == null || VLANId == null || VLANPriority == null)
            {   // fehler
                return false;
            }
            // Any failure after this point returns false with a partly filled GSE. CreateGSE then
            // removes the whole element.
            SclAddress gseAddress = gse.CreateAddress(-1);
            if (gseAddress == null)
            {   // Fehler
                return false;
            }
            SclP vlanId = gseAddress.CreateP(-1);
            if (vlanId == null)
            {  // Fehler
                return false;
            }
            vlanId.type = "VLAN-ID";
            vlanId.set_Value(SclNameIdNet.Xsi_type, "tP_VLAN-ID");
            vlanId.Content = VLANId;
            SclP vlanPrio = gseAddress.CreateP(-1);
            if (vlanPrio == null)
            {  // Fehler
                return false;
            }
            vlanPrio.type = "VLAN-PRIORITY";
            vlanPrio.set_Value(SclNameIdNet.Xsi_type, "tP_VLAN-PRIORITY");
            vlanPrio.Content = VLANPriority;

            SclP macAddress = gseAddress.CreateP(-1);
            if (macAddress == null)
            {  // Fehler
                return false;
            }
            macAddress.type = "MAC-Address";
            macAddress.set_Value(SclNameIdNet.Xsi_type, "tP_MAC-Address");
            // An empty multicast address means no unique address was available for this AppId. The
            // out flag lets the caller tell this case apart from other failures.
            macAddress.Content = MulticastAddrTools.CreateUniqueMultiCastAdr(gse, appId);
            if (macAddress.Content == string.Empty)
            {
                noUniqueMulticastAddrForAppId = true;
                return false;
            }

            SclP appID = gseAddress.CreateP(-1);
            if (appID == null)
            {  // Fehler
                return false;
            }
            appID.type = "APPID";
            appID.set_Value(SclNameIdNet.Xsi_type, "tP_APPID");
            appID.Content = appId.GSEAppIdAsHexadecimalString;
            if (appID.Content == string.Empty)
            {   // Fehler
                return false;
            }

            SclMaxTime maxTime = gse.CreateMaxTime(-1);  // Sicherheitshalber einbauen
            if (maxTime == null)
            {   // Fehler
                return false;
            }
            // The times are written in milliseconds: unit "s" with multiplier "m". For example,
            // pMaxTime 2000 is written as 2000 ms.
            maxTime.Content = pMaxTime.ToString();
            maxTime.unit = "s";
            maxTime.multiplier = "m";

            SclMinTime minTime = gse.CreateMinTime(-1);
            if (minTime == null)
            {   // Fehler
                return false;
            }
            minTime.Content = pMinTime.ToString();
            minTime.unit = "s";
            minTime.multiplier = "m";

            // The GSE is linked to its control block only after every address and timing child has
            // been created successfully.
            gse.RefGSEControl = gseControl;

            Trace.WriteLineIf(s_traceSwitch.TraceInfo, "GSE erfolgreich erzeugt und initialisisert");
            return true;
        }

        /// <summary>
        /// initialisiert ein GSE-SCL-Element anhand einer 'Application' aus der IedInfo.xml (siehe Set)
        /// </summary>
        /// <param name="gse">das GSE-Element</param>
        /// <param name="applicationName">Name der Application</param>
        /// <param name="gseControl">das Element, auf dass die GSE zeigen soll</param>
        /// <param name="ln0">das LN0, von dem aus zukünftig die GSE zu erreichen sein soll</param>
        /// <returns></returns>
        private static bool InitializeGSEByApp(SclGSE gse, string applicationName, SclGSEControl gseControl, SclLN0 ln0, out bool noUniqueMulticastAddrForAppId)
        {
            noUniqueMulticastAddrForAppId = false;
            SclSubNetwork subnet = SubnetworkTools.GetSubnetworkOfLN(ln0);
            if (subnet == null)
            {   // Fehler
                return false;
            }

            // If the name does not match an application, or the application is not a GOOSE
            // application, the call fails.
            GooseApplicationBase application = ApplicationBase.GetApplicationByName(subnet, applicationName) as GooseApplicationBase;
            if (application == null)
            {   // Fehler
                return false;
            }

            return InitializeGSE(gse, application.VLANId, application.VLANPriority, application.MinTime, application.MaxTime, application.GSEAppId, gseControl, ln0, out noUniqueMulticastAddrForAppId);
        }

        /// <summary>
        /// Subnetwork default VLAN settings
        /// </summary>
        /// <param name="gse"></param>
        /// <param name="gseControl"></param>
        /// <param name="ln0"></param>
        /// <param name="noUniqueMulticastAddrForAppId"></param>
        /// <returns></returns>
        private static bool InitializeGSEByDefaultProfile(SclGSE gse, SclGSEControl gseControl, SclLN0 ln0, out bool noUniqueMulticastAddrForAppId)
        {
            noUniqueMulticastAddrForAppId = false;
            SclSubNetwork subnet = SubnetworkTools.GetSubnetworkOfLN(ln0);
            if (subnet == null)
            {   // Fehler
                return false;
            }

            GOOSEProfile profile = GetDefaultProfile();
            if (profile == null)
            {
                return false;
            }
            // A default GSEAppId, rather than null, comes back when no unique id can be made. It
            // is passed on to InitializeGSE.
            GSEAppId gseAppId = CreateUniqueGSEAppId(subnet);
            if (gseAppId == null)
            {   // Fehler
                return false;
            }
            return InitializeGSE(gse, profile.VLANId, profile.VLANPriority, profile.MinTime, profile.MaxTime, gseAppId, gseControl, ln0, out noUniqueMulticastAddrForAppId);
        }

        /// <summary>
        /// gets the first available default Profile
        /// </summary>
        /// <returns></returns>
        private static GOOSEProfile GetDefaultProfile()
        {
            // first profile is default
            if (ConfPresetManager.Instance != null &&
                ConfPresetManager.Instance.Preset != null &&
                ConfPresetManager.Instance.Preset.CommunicationPresets != null &&
                ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset != null &&
                ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles != null &&
                ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles.Length >= 1)
            {
                return ConfPresetManager.Instance.Preset.CommunicationPresets.GOOSEPreset.GOOSEProfiles[0];
            }
            return new GOOSEProfile();
        }

        #endregion
    }
}
