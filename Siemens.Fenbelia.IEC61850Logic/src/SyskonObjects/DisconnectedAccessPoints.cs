/*
 * Gathers the access points of the loaded SCD root that nothing references and presents them as
 * one entry, with a display name taken from the message table.
 */
using System.Collections;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Msg;
using Siemens.Fenbelia.IEC61850Logic.Control;
namespace Siemens.Fenbelia.IEC61850Logic.SyskonObjects
{
    /// <summary>
    /// Access points that are not connected to any subnetwork.
    /// </summary>
    public class DisconnectedAccessPoints
    {
        public DisconnectedAccessPoints()
        {
        }
        public ArrayList AccessPointList
        {
            get
            {
                // The list is rebuilt on every read and is empty when no root is loaded. An access
                // point is added only when its RefList is empty.
                ArrayList apList = new ArrayList();
                SclSCL sclRoot = SclFileManager.Instance.ScdRoot;
                if (sclRoot == null)
                    return apList;
                foreach (SclIED scliied in sclRoot.IEDs)
                {
                    foreach (SclAccessPoint scap in scliied.AccessPoints)
                    {
                        if (scap.RefList.Length == 0)
                        {
                            apList.Add(scap);
                        }
                    }
                }
                return apList;
            }
        }
        public string Name
        {
            get
            {
                // Falls back to a fixed English name when the message table returns an empty
                // string for this key.
                string unassigned = MessageTable.GetTitle("Network.DefaultSubnetName");
                if (unassigned == string.Empty)
                {
                    unassigned = "Default Subnet";
                }
                return unassigned;
            }
        }
        public override string ToString()
        {
            return "MockMock";
        }
    }
}
