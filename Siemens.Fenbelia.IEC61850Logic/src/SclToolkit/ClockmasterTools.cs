using System;
using System.Collections;

using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
    /// <summary>
    /// Summary description for ClockmasterTools.
    /// </summary>
    public class ClockmasterTools
    {
        private ClockmasterTools()
        {
        }

        /// <summary>
        /// Get the SclConnectedAP to the given normName
        /// </summary>
        /// <param name="apNormName"></param>
        /// <returns></returns>
        public static SclConnectedAP GetConnectedAPByAccessPointNormName(string apNormName)
        {
            // A name without "/" is taken as a bare IED name with an empty access point name, for
            // example "IED1" matches IED1 with no name check on its access point.
            string iedName = apNormName;
            string apName = string.Empty;
            string[] names = apNormName.Split(new char[] { '/' });
            if (names.Length > 1)
            {
                iedName = names[0];
                apName = names[1];
            }

            foreach (SclIED ied in SclObjectFinder.ScdScl.IEDs)
            {
                if ((ied.name != iedName) || (ied.AccessPoints == null))
                    continue;
                // An IED with a single access point returns it at once, ignoring the access point
                // part of the name.
                if (ied.AccessPoints.Length == 1)
                {
                    SclConnectedAP conApRet = SclObjectFinder.GetFirstReferencingContainerByType(ied.AccessPoints[0], SclClassIdNet.ConnectedAP) as SclConnectedAP;
                    return conApRet;
                }
                foreach (SclAccessPoint ap in ied.AccessPoints)
                {
                    if (ap.name != apName)
                        continue;
                    SclConnectedAP conAp = SclObjectFinder.GetFirstReferencingContainerByType(ap, SclClassIdNet.ConnectedAP) as SclConnectedAP;
                    // Returns on the first matching access point, even if it has no connected AP
                    // and the result is null.
                    return conAp;
                }
            }
            return null;
        }

        /// <summary>
        /// Get a ArrayList of SclAccessPoints with clock=true
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetAllClockAccessPoints()
        {
            ArrayList accessPoints = new ArrayList();
            foreach (SclIED ied in SclObjectFinder.ScdScl.IEDs)
            {
                if (ied.AccessPoints == null)
                    continue;
                foreach (SclAccessPoint ap in ied.AccessPoints)
                {
                    // Case-insensitive compare against "True", so "true" and "TRUE" both count as
                    // clock masters.
                    if (ap.clock != null && ap.clock.ToUpper() == bool.TrueString.ToUpper())
                        accessPoints.Add(ap);
                }
            }
            return accessPoints;
        }

        /// <summary>
        /// Get a ArrayList of SclConnectedAPs to the SclAccessPoint with clock=true
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetAllClockConnectedAccessPoints()
        {
            // Access points that are not connected to any subnetwork are dropped, so this list can
            // be shorter than the clock list.
            ArrayList accessPoints = GetAllClockAccessPoints();
            ArrayList conAPs = new ArrayList();
            foreach (SclAccessPoint ap in accessPoints)
            {
                SclConnectedAP conAP = SclObjectFinder.GetFirstReferencingContainerByType(ap, SclClassIdNet.ConnectedAP) as SclConnectedAP;
                if (conAP != null)
                    conAPs.Add(conAP);
            }
            return conAPs;
        }

        /// <summary>
        /// Get the SclConnectedAP to which the primary Garlalin clockmaster is connected
        /// </summary>
        public static SclConnectedAP GetPrimaryGARLALINClockmasterConnAP()
        {
            SclAccessPoint ap = GetPrimaryGARLALINClockmaster();
            if (ap == null)
                return null;
            SclConnectedAP conAP = SclObjectFinder.GetFirstReferencingContainerByType(ap, SclClassIdNet.ConnectedAP) as SclConnectedAP;
            return conAP;
        }

        /// <summary>
        /// Get the SclConnectedAP to which the secondary Garlalin clockmaster is connected
        /// </summary>
        public static SclConnectedAP GetSecondaryGARLALINClockmasterConnAP()
        {
            SclAccessPoint ap = GetSecondaryGARLALINClockmaster();
            if (ap == null)
                return null;
            SclConnectedAP conAP = SclObjectFinder.GetFirstReferencingContainerByType(ap, SclClassIdNet.ConnectedAP) as SclConnectedAP;
            return conAP;
        }

        /// <summary>
        /// Get the SclAccessPoint of the primary Garlalin Clockmaster
        /// </summary>
        public static SclAccessPoint GetPrimaryGARLALINClockmaster()
        {
            return GetGARLALINClockmaster(0);
        }

        /// <summary>
        /// Get the SclAccessPoint of the secondary Garlalin Clockmaster
        /// </summary>
        public static SclAccessPoint GetSecondaryGARLALINClockmaster()
        {
            return GetGARLALINClockmaster(1);
        }

        private static SclAccessPoint GetGARLALINClockmaster(int nr)
        {
            ArrayList clockmasters = GetAllClockConnectedAccessPoints();
            // Returns null when fewer than nr + 1 connected clock masters exist: the secondary (nr
            // 1) needs at least two.
            if (clockmasters.Count - 1 < nr)
                return null;

            string nrContent;
            foreach (SclConnectedAP conAP in clockmasters)
            {
                // A "Siemens-SNTP" private whose content equals nr takes precedence, so "0" marks
                // the primary and "1" the secondary.
                nrContent = PrivateTools.GetPrivateContentByType(conAP.Privates, "Siemens-SNTP");
                if (nrContent == nr.ToString())
                {
                    return conAP.RefAccessPoint;
                }
            }

            // Without a matching private the position in the list decides, which depends on IED
            // and access point order in the file.
            SclConnectedAP conClockmaster = clockmasters[nr] as SclConnectedAP;
            if (conClockmaster != null)
                return conClockmaster.RefAccessPoint;

            return null;
        }

        /// <summary>
        /// Test, if connAP has the private element with type="Siemens-SNTP". 
        /// </summary>
        /// <returns>the numeric content of the private; -1 if the private does not exist or is not a number</returns>
        public static int HasSiemensSNTPPrivate(SclConnectedAP connAP)
        {
            if (connAP == null || connAP.PrivateCount == 0)
                return -1;
            SclPrivate priv = PrivateTools.GetPrivateByType(connAP.Privates, "Siemens-SNTP");
            if (priv == null)
                return -1;
            int nr = -1;
            try
            {
                // Content that is not a number leaves nr at -1 because the parse exception is
                // swallowed.
                nr = Int32.Parse(priv.Content);
            }
            catch { }
            return nr;
        }

        /// <summary>
        /// Collects the update flags for connAP.
        /// <br>If connAP is the primary or secondary clockmaster, all elements of every subnet are flagged too.</br>
        /// </summary>
        /// <returns></returns>
        public static Hashtable SetUpdateFlagsInclClockmasterParaChanged(SclConnectedAP connAP)
        {
            Hashtable updates = new Hashtable();
            if (connAP == null || connAP.RefAccessPoint == null || SclObjectFinder.ScdScl == null || SclObjectFinder.ScdScl.Communication == null)
                return updates;

            AccessPointTools.SetUpdate(connAP, ref updates);
            // Non-clock access points only flag themselves.
            if (!AccessPointTools.IsClock(connAP.RefAccessPoint))
                return updates;

            // Changing a primary or secondary clock master touches every subnet, since their
            // settings concern all devices.
            if (
                (GetPrimaryGARLALINClockmaster() == connAP.RefAccessPoint) ||
                (GetSecondaryGARLALINClockmaster() == connAP.RefAccessPoint))
            {
                foreach (SclSubNetwork subNet in SclObjectFinder.ScdScl.Communication.SubNetworks)
                    AccessPointTools.SetUpdateAllInSubnet(connAP, subNet, ref updates);
            }
            return updates;
        }
    }
}
