using System;
using Siemens.Garlalin.SclNET;
using Siemens.Fenbelia.IEC61850Logic.SclToolkit;

namespace Siemens.Fenbelia.IEC61850Logic.Merging
{
    /// <summary>
    /// Wraps an SCL element that has no id of its own, so that its place can be found again after
    /// the SCD tree has been rebuilt. It holds only values taken from the container, never the
    /// container itself.
    /// </summary>
    internal class NoIdSclElementObj
    {

        /// <summary>
        /// Creates a new instance.
        /// If the given container cannot be saved, the Object will be invalid (all components are
        /// references to object that do not exist anymore)
        /// </summary>
        /// <param name="cont">The SclContainer to encapsulate</param>
        public NoIdSclElementObj(SclContainer cont)
        {
            // With a null container the fields keep their defaults: class id Invalid, a null
            // IdStructArray and an empty Id.
            if (cont == null)
                return;
            m_classId = cont.ClassId;
            m_idStructArray = cont.IdStructArray;
            // The id is built now, while the container still exists, because later lookups depend
            // only on this string.
            m_id = GetIdString(cont);
        }

        /// <summary>
        /// The class id of the encapsulated object
        /// </summary>
        public SclClassIdNet ClassId
        {
            get
            {
                return this.m_classId;
            }
        }

        /// <summary>
        /// The IdStructArray of the encapsulated object
        /// </summary>
        public SclIdStructNet[] IdStructArray
        {
            get
            {
                return this.m_idStructArray;
            }
        }

        /// <summary>
        /// A string that unambiguously identifies the object within the scope of  
        /// two <see cref="SclClassIdNet"/> objects
        /// </summary>
        public string Id
        {
            get
            {
                return this.m_id;
            }
        }

        /// <summary>
        /// Creates a String composed of the containers Id's which belong to it's unique ID.
        /// </summary>
        /// <param name="cont">The container from which the string shall be created</param>
        /// <returns>The id string</returns>
        public string GetIdString(SclContainer cont)
        {
            string idOfCont = string.Empty;

            if (cont == null)
            {
                return idOfCont;
            }
            else
            {
                SclClassIdNet cId = cont.ClassId;
                // Only connected access points get an id string. Every other class id gives an
                // empty string.
                switch (cId)
                {
                    case SclClassIdNet.ConnectedAP:
                        SclConnectedAP cAP = cont as SclConnectedAP;
                        // The id is the IED name and the access point name joined by a slash, for
                        // example "IED1" and "AP1" give "IED1/AP1". FindConnectedAP splits on this
                        // same slash.
                        idOfCont = cAP.iedName + '/' + cAP.apName;
                        break;
                }
                return idOfCont;
            }
        }


        /// <summary>
        /// Finds the container of the original scd that corresponds to this object
        /// </summary>
        /// <returns>The found Container or null if there is no corresponding container</returns>
        public SclContainer FindContainer()
        {
            if (SclObjectFinder.ScdScl == null)
                return null;
            // Only connected access points can be resolved. Any other class id always returns
            // null.
            switch (m_classId)
            {
                case SclClassIdNet.ConnectedAP:
                    return FindConnectedAP(m_id);
            }
            return null;
        }


        /// <summary>
        /// Finds a <see cref="SclConnectedAP"/> node in the SCD file
        /// </summary>
        /// <param name="id">The id string composed of iedName / apName</param>
        /// <returns>The wanted <see cref="SclConnectedAP"/> or null if not found</returns>
        static private SclConnectedAP FindConnectedAP(string id)
        {
            if (SclObjectFinder.ScdScl == null ||
                SclObjectFinder.ScdScl.Communication == null)
                return null;
            foreach (SclSubNetwork subNet in SclObjectFinder.ScdScl.Communication.SubNetworks)
            {
                foreach (SclConnectedAP ap in subNet.ConnectedAPs)
                {
                    // The id must split into exactly two parts. A missing slash or an extra slash
                    // stops the whole search and returns null.
                    string[] split = id.Split('/');
                    if (split.Length != 2)
                        return null;
                    // The first access point in any subnetwork whose IED name and access point
                    // name both match is returned.
                    if (ap.iedName == split[0] && ap.apName == split[1])
                        return ap;
                }
            }
            return null;
        }

        #region Private Fields

        SclClassIdNet m_classId = SclClassIdNet.NONE;
        SclIdStructNet[] m_idStructArray = null;
        string m_id = string.Empty;
        #endregion

    }
}
