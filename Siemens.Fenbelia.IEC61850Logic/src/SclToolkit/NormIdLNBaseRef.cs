using System;
using System.Text;
using Siemens.EVDAVIO;
using Siemens.Garlalin.SclNET;

namespace Siemens.Fenbelia.IEC61850Logic.SclToolkit
{
    /// <summary>
    /// A refernce to a <see cref="SclLNBase"/>-Object which is supposed to survive an
    /// SCL-NET-Object creation from SCT but will loose it's referential integrity because
    /// of the changed ids of the relevant <see cref="SclIdStructNet"/>-Objects
    /// This must be used if the object has to live over a save of the SCT file
    /// </summary>
    [Serializable]
    internal class NormIdLNBaseRef
    {
        #region Static Fields
        /// <summary>
        /// Trace output is written only when this switch enables info tracing.
        /// </summary>
        Siemens.EVDAVIO.TraceSwitch s_traceSwitch = new Siemens.EVDAVIO.TraceSwitch("FENBELIA_IEC61850Logic_NormIdLNBaseRef",
            "Alle Traces im Zusammenhang NormIdLNBaseRef Objekten.");
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns the name of the IED the referenced object belongs to
        /// </summary>
        public string IEDName
        {
            get
            {
                return IED_Name;
            }
        }

        /// <summary>
        /// Returns the <see cref="SclLNBase"/>-Object or null if there is no corresponding Object
        /// </summary>
        public SclLNBase LNBase
        {
            get
            {
                // The reference is resolved again on every read, so it follows the current SCD
                // tree rather than the one that existed when it was stored.
                SclLNBase lnBase = Retrieve();
                if (lnBase == null)
                    Trace.WriteLineIf(s_traceSwitch.TraceInfo,
                        "Die Referenz ist nicht mehr gültig: " + traceName,
                        "NormIdLNBase.get_LNBase");
                return lnBase;
            }
            set
            {
                Store(value);
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Creates a new <see cref="NormIdLNBaseRef"/>.<para/>
        /// By calling this constructor and setting the LNBase property, the object will contain a reference
        /// to the scl object
        /// </summary>
        public NormIdLNBaseRef()
        {
        }
        /// <summary>
        /// Creates a new <see cref="NormIdLNBaseRef"/> from given <see cref="SclLNBase"/>
        /// </summary>
        /// <param name="ln">Scl object to refer to</param>
        public NormIdLNBaseRef(SclLNBase ln)
        {
            Store(ln);
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Refreshes the field to the new given <see cref="SclLNBase"/>
        /// </summary>
        /// <param name="ln">Scl object to refer to</param>
        private bool Store(SclLNBase ln)
        {
            if (ln == null)
                return false;
            traceName = ln.IdNamePath;
            // LLN0 is stored with a fixed class "LLN0" and empty prefix and inst, because Retrieve
            // finds it by name id rather than by its composed id.
            if (ln.IsClass(SclClassIdNet.LN0))
            {
                isLN0 = true;
                LN_Inst = string.Empty;
                LN_LNClass = "LLN0";
                LN_Prefix = string.Empty;
            }
            else
            {
                isLN0 = false;
                LN_Inst = ((SclLN)ln).inst;
                LN_LNClass = ((SclLN)ln).lnClass;
                LN_Prefix = ((SclLN)ln).prefix;
            }

            // A logical node sits either directly under an LDevice or directly under an access
            // point. The walk up the tree below depends on exactly this layout.
            SclContainer nL_Device = ln.Parent;

            // Under an LDevice, the path is LN, LDevice, Server, AccessPoint, IED. The LDevice
            // inst is kept so that Retrieve can walk back down through the Server.
            if (nL_Device.IsClass(SclClassIdNet.LDevice))
            {
                hasLDevicePath = true;
                LDevice_Inst = nL_Device.Id;
                // This climbs two levels, from the LDevice past the Server to the AccessPoint.
                nL_Device = nL_Device.Parent.Parent; // LDevice == Server ==> AccessPoint
            }
            else
            {
                hasLDevicePath = false;
                LDevice_Inst = string.Empty;
            }
            // At this point nL_Device is the access point in both branches.
            AccessPoint_Name = nL_Device.Id;
            nL_Device = nL_Device.Parent;    // Accesspoint == IED
            IED_Name = nL_Device.Id;
            // A null logical node returns false and leaves every field unchanged.
            return true;
        }

        /// <summary>
        /// Re-Plugs the reference
        /// </summary>
        /// <returns>The wanted <see cref="SclLNBase"/>-Object or null if not valid anymore</returns>
        private SclLNBase Retrieve()
        {
            if (SclObjectFinder.ScdScl == null)
                return null;
            // The lookup walks down by names in the same order Store recorded them. Any missing
            // level makes the result null.
            SclContainer cont = SclObjectFinder.ScdScl.get_ChildById(SclClassIdNet.IED, IED_Name) as SclContainer;
            if (cont == null)
                return null;
            cont = cont.get_ChildById(SclClassIdNet.AccessPoint, AccessPoint_Name) as SclContainer;
            if (cont == null)
                return null;
            // This step must match the branch taken in Store, otherwise the LDevice level is
            // skipped or looked for where it does not exist.
            if (hasLDevicePath)
            {
                cont = cont.get_ChildByNameId(SclNameIdNet.Server) as SclContainer;
                if (cont == null)
                    return null;
                cont = cont.get_ChildById(SclClassIdNet.LDevice, LDevice_Inst) as SclContainer;
                if (cont == null)
                    return null;
            }
            if (isLN0)
                return cont.get_ChildByNameId(SclNameIdNet.LN0) as SclLNBase;
            else
                return cont.get_ChildById(SclClassIdNet.LN, LN_Prefix + LN_LNClass + LN_Inst) as SclLNBase;
        }

        /// <summary>
        /// Returns a string representation of this object<para/>
        /// </summary>
        /// <returns>The string <see cref="LDevice_Inst"/> + '\' + <see cref="LN_Prefix"/> + <see cref="LN_LNClass"/> + <see cref="LN_Inst"/></returns>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new StringBuilder();
            sb.Append(LDevice_Inst);
            // The backslash and LN part are left out only when prefix, class and inst are all
            // empty. LLN0 always prints, because its class is "LLN0".
            if (LN_Prefix != string.Empty || LN_LNClass != string.Empty || LN_Inst != string.Empty)
            {
                sb.Append(@"\");
                sb.Append(LN_Prefix);
                sb.Append(LN_LNClass);
                sb.Append(LN_Inst);
            }
            return sb.ToString();
        }
        #endregion
        #region Private Fields
        private bool isLN0 = false;
        private string LN_Inst = string.Empty;
        private string LN_LNClass = string.Empty;
        private string LN_Prefix = string.Empty;
        private bool hasLDevicePath = false;
        private string LDevice_Inst = string.Empty;
        private string IED_Name = string.Empty;
        private string AccessPoint_Name = string.Empty;
        private string traceName = string.Empty;
        #endregion
    }
}
