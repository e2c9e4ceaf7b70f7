/*
 * Wraps each native element type of the configuration model in a managed class that holds the
 * element's native pointer. Each constructor casts its typed pointer to the native type its
 * managed base class takes and passes it up, so the pointer ends in the shared m_pScl field. Each
 * internal pScl property casts m_pScl back to the typed native pointer. The managed inheritance
 * follows the native one: logical nodes sit on SclLNBase, SDI on SclDIBase, SDO on SclDOBase,
 * references on SclRef, remarks and values directly on Scl, and the rest on SclContainer.
 */
using Siemens.Garlalin.Scl;

namespace Siemens.Garlalin.SclNET
{
	public partial class SclInputs : SclContainer
	{
		/// <summary>
		/// Pointer casts in unsafe C# are not checked at run time. This typed view is valid only
		/// while m_pScl still holds the CSclInputs* that was passed to the constructor below.
		/// </summary>
		internal unsafe CSclInputs* pScl
		{
			get { return (CSclInputs*)m_pScl; }
		}

		/// <summary>
		/// The wrapper adds no state of its own; the base constructor stores the pointer. This
		/// constructor does not check the pointer for null.
		/// </summary>
		public unsafe SclInputs(CSclInputs* pSclInputs) : base((CSclContainer*)pSclInputs)
		{
		}
	}

	public partial class SclLDevice : SclContainer
	{
		internal unsafe CSclLDevice* pScl
		{
			get { return (CSclLDevice*)m_pScl; }
		}

		/// <summary>
		/// The cast reinterprets the address without adjusting it. It relies on the CSclContainer
		/// part lying at the start of a CSclLDevice; every upcast in these constructors rests on
		/// the same layout.
		/// </summary>
		public unsafe SclLDevice(CSclLDevice* pSclLDevice) : base((CSclContainer*)pSclLDevice)
		{
		}
	}

	public partial class SclLNBase : SclContainer
	{
		internal unsafe CSclLNBase* pScl
		{
			get { return (CSclLNBase*)m_pScl; }
		}

		/// <summary>
		/// SclLN and SclLN0 both pass their pointers through this constructor. For either one,
		/// m_pScl holds the logical node viewed as a CSclLNBase* and then as a CSclContainer*.
		/// </summary>
		public unsafe SclLNBase(CSclLNBase* pSclLNBase) : base((CSclContainer*)pSclLNBase)
		{
		}
	}

	public partial class SclLN : SclLNBase
	{
		/// <summary>
		/// Hides SclLNBase.pScl rather than overriding it. The typed pointer a caller gets depends
		/// on the static type of the reference: CSclLN* through SclLN, and CSclLNBase* through
		/// SclLNBase.
		/// </summary>
		internal unsafe CSclLN* pScl
		{
			get { return (CSclLN*)m_pScl; }
		}

		/// <summary>
		/// Casts to CSclLNBase* because the base constructor called here is SclLNBase's. That
		/// constructor casts again to CSclContainer*, so the address passes through two
		/// reinterpretations unchanged.
		/// </summary>
		public unsafe SclLN(CSclLN* pSclLN) : base((CSclLNBase*)pSclLN)
		{
		}
	}

	public partial class SclLN0 : SclLNBase
	{
		internal unsafe CSclLN0* pScl
		{
			get { return (CSclLN0*)m_pScl; }
		}

		/// <summary>
		/// Takes the same SclLNBase path as SclLN, so an SclLN0 can be given to code that accepts
		/// an SclLNBase.
		/// </summary>
		public unsafe SclLN0(CSclLN0* pSclLN0) : base((CSclLNBase*)pSclLN0)
		{
		}
	}

	public partial class SclLNRef : SclRef
	{
		internal unsafe CSclLNRef* pScl
		{
			get { return (CSclLNRef*)m_pScl; }
		}

		/// <summary>
		/// Reference wrappers pass a CSclRef* to SclRef, not a CSclContainer* to SclContainer. A
		/// reference's pointer therefore reaches m_pScl through the SclRef constructor.
		/// </summary>
		public unsafe SclLNRef(CSclLNRef* pSclLNRef) : base((CSclRef*)pSclLNRef)
		{
		}
	}

	public partial class SclLNode : SclContainer
	{
		internal unsafe CSclLNode* pScl
		{
			get { return (CSclLNode*)m_pScl; }
		}

		public unsafe SclLNode(CSclLNode* pSclLNode) : base((CSclContainer*)pSclLNode)
		{
		}
	}

	public partial class SclLNodeType : SclContainer
	{
		internal unsafe CSclLNodeType* pScl
		{
			get { return (CSclLNodeType*)m_pScl; }
		}

		public unsafe SclLNodeType(CSclLNodeType* pSclLNodeType) : base((CSclContainer*)pSclLNodeType)
		{
		}
	}

	public partial class SclLNodeTypeRef : SclRef
	{
		internal unsafe CSclLNodeTypeRef* pScl
		{
			get { return (CSclLNodeTypeRef*)m_pScl; }
		}

		/// <summary>
		/// Follows the same SclRef path as SclLNRef. pScl above is the only place the pointer is
		/// seen as a CSclLNodeTypeRef*.
		/// </summary>
		public unsafe SclLNodeTypeRef(CSclLNodeTypeRef* pSclLNodeTypeRef) : base((CSclRef*)pSclLNodeTypeRef)
		{
		}
	}

	public partial class SclLog : SclContainer
	{
		internal unsafe CSclLog* pScl
		{
			get { return (CSclLog*)m_pScl; }
		}

		public unsafe SclLog(CSclLog* pSclLog) : base((CSclContainer*)pSclLog)
		{
		}
	}

	public partial class SclLogControl : SclContainer
	{
		internal unsafe CSclLogControl* pScl
		{
			get { return (CSclLogControl*)m_pScl; }
		}

		public unsafe SclLogControl(CSclLogControl* pSclLogControl) : base((CSclContainer*)pSclLogControl)
		{
		}
	}

	public partial class SclLogSettings : SclContainer
	{
		internal unsafe CSclLogSettings* pScl
		{
			get { return (CSclLogSettings*)m_pScl; }
		}

		public unsafe SclLogSettings(CSclLogSettings* pSclLogSettings) : base((CSclContainer*)pSclLogSettings)
		{
		}
	}

	public partial class SclMaxTime : SclContainer
	{
		internal unsafe CSclMaxTime* pScl
		{
			get { return (CSclMaxTime*)m_pScl; }
		}

		public unsafe SclMaxTime(CSclMaxTime* pSclMaxTime) : base((CSclContainer*)pSclMaxTime)
		{
		}
	}

	public partial class SclMinTime : SclContainer
	{
		internal unsafe CSclMinTime* pScl
		{
			get { return (CSclMinTime*)m_pScl; }
		}

		public unsafe SclMinTime(CSclMinTime* pSclMinTime) : base((CSclContainer*)pSclMinTime)
		{
		}
	}

	public partial class SclOptFields : SclContainer
	{
		internal unsafe CSclOptFields* pScl
		{
			get { return (CSclOptFields*)m_pScl; }
		}

		public unsafe SclOptFields(CSclOptFields* pSclOptFields) : base((CSclContainer*)pSclOptFields)
		{
		}
	}

	public partial class SclP : SclContainer
	{
		internal unsafe CSclP* pScl
		{
			get { return (CSclP*)m_pScl; }
		}

		/// <summary>
		/// Only the pointer is kept. Two wrappers built over the same CSclP* are two managed
		/// objects that share one native element.
		/// </summary>
		public unsafe SclP(CSclP* pSclP) : base((CSclContainer*)pSclP)
		{
		}
	}

	public partial class SclPhysConn : SclContainer
	{
		internal unsafe CSclPhysConn* pScl
		{
			get { return (CSclPhysConn*)m_pScl; }
		}

		public unsafe SclPhysConn(CSclPhysConn* pSclPhysConn) : base((CSclContainer*)pSclPhysConn)
		{
		}
	}

	public partial class SclPowerTransformer : SclContainer
	{
		internal unsafe CSclPowerTransformer* pScl
		{
			get { return (CSclPowerTransformer*)m_pScl; }
		}

		public unsafe SclPowerTransformer(CSclPowerTransformer* pSclPowerTransformer) : base((CSclContainer*)pSclPowerTransformer)
		{
		}
	}

	public partial class SclPrivate : SclContainer
	{
		internal unsafe CSclPrivate* pScl
		{
			get { return (CSclPrivate*)m_pScl; }
		}

		public unsafe SclPrivate(CSclPrivate* pSclPrivate) : base((CSclContainer*)pSclPrivate)
		{
		}
	}

	public partial class SclReadWrite : SclContainer
	{
		internal unsafe CSclReadWrite* pScl
		{
			get { return (CSclReadWrite*)m_pScl; }
		}

		public unsafe SclReadWrite(CSclReadWrite* pSclReadWrite) : base((CSclContainer*)pSclReadWrite)
		{
		}
	}

	public partial class SclReportControl : SclContainer
	{
		internal unsafe CSclReportControl* pScl
		{
			get { return (CSclReportControl*)m_pScl; }
		}

		public unsafe SclReportControl(CSclReportControl* pSclReportControl) : base((CSclContainer*)pSclReportControl)
		{
		}
	}

	public partial class SclReportSettings : SclContainer
	{
		internal unsafe CSclReportSettings* pScl
		{
			get { return (CSclReportSettings*)m_pScl; }
		}

		public unsafe SclReportSettings(CSclReportSettings* pSclReportSettings) : base((CSclContainer*)pSclReportSettings)
		{
		}
	}

	public partial class SclRptEnabled : SclContainer
	{
		internal unsafe CSclRptEnabled* pScl
		{
			get { return (CSclRptEnabled*)m_pScl; }
		}

		public unsafe SclRptEnabled(CSclRptEnabled* pSclRptEnabled) : base((CSclContainer*)pSclRptEnabled)
		{
		}
	}

	public partial class SclSCL : SclContainer
	{
		/// <summary>
		/// Hides the base class's pScl. Code that holds this object as an SclContainer sees the
		/// same address typed as CSclContainer*.
		/// </summary>
		internal unsafe CSclSCL* pScl
		{
			get { return (CSclSCL*)m_pScl; }
		}

		public unsafe SclSCL(CSclSCL* pSclSCL) : base((CSclContainer*)pSclSCL)
		{
		}
	}

	public partial class SclSCLControl : SclContainer
	{
		internal unsafe CSclSCLControl* pScl
		{
			get { return (CSclSCLControl*)m_pScl; }
		}

		public unsafe SclSCLControl(CSclSCLControl* pSclSCLControl) : base((CSclContainer*)pSclSCLControl)
		{
		}
	}

	public partial class SclSDI : SclDIBase
	{
		internal unsafe CSclSDI* pScl
		{
			get { return (CSclSDI*)m_pScl; }
		}

		/// <summary>
		/// SDI sits on SclDIBase, so the pointer is cast to CSclDIBase* here. The SclDIBase
		/// constructor then carries it on toward m_pScl.
		/// </summary>
		public unsafe SclSDI(CSclSDI* pSclSDI) : base((CSclDIBase*)pSclSDI)
		{
		}
	}

	public partial class SclSDO : SclDOBase
	{
		internal unsafe CSclSDO* pScl
		{
			get { return (CSclSDO*)m_pScl; }
		}

		/// <summary>
		/// Same two-step pattern as SclSDI, this time through SclDOBase with a CSclDOBase*.
		/// </summary>
		public unsafe SclSDO(CSclSDO* pSclSDO) : base((CSclDOBase*)pSclSDO)
		{
		}
	}

	public partial class SclSGEdit : SclContainer
	{
		internal unsafe CSclSGEdit* pScl
		{
			get { return (CSclSGEdit*)m_pScl; }
		}

		public unsafe SclSGEdit(CSclSGEdit* pSclSGEdit) : base((CSclContainer*)pSclSGEdit)
		{
		}
	}

	public partial class SclSMV : SclContainer
	{
		internal unsafe CSclSMV* pScl
		{
			get { return (CSclSMV*)m_pScl; }
		}

		public unsafe SclSMV(CSclSMV* pSclSMV) : base((CSclContainer*)pSclSMV)
		{
		}
	}

	public partial class SclSMVSettings : SclContainer
	{
		internal unsafe CSclSMVSettings* pScl
		{
			get { return (CSclSMVSettings*)m_pScl; }
		}

		public unsafe SclSMVSettings(CSclSMVSettings* pSclSMVSettings) : base((CSclContainer*)pSclSMVSettings)
		{
		}
	}

	public partial class SclSampledValueControl : SclContainer
	{
		internal unsafe CSclSampledValueControl* pScl
		{
			get { return (CSclSampledValueControl*)m_pScl; }
		}

		public unsafe SclSampledValueControl(CSclSampledValueControl* pSclSampledValueControl) : base((CSclContainer*)pSclSampledValueControl)
		{
		}
	}

	public partial class SclSampledValueControlRef : SclRef
	{
		/// <summary>
		/// The managed type must match the native one. Passing a pointer to any other native class
		/// through a cast at the call site would make this property return a wrongly typed pointer
		/// without any error.
		/// </summary>
		internal unsafe CSclSampledValueControlRef* pScl
		{
			get { return (CSclSampledValueControlRef*)m_pScl; }
		}

		public unsafe SclSampledValueControlRef(CSclSampledValueControlRef* pSclSampledValueControlRef) : base((CSclRef*)pSclSampledValueControlRef)
		{
		}
	}

	public partial class SclServer : SclContainer
	{
		internal unsafe CSclServer* pScl
		{
			get { return (CSclServer*)m_pScl; }
		}

		public unsafe SclServer(CSclServer* pSclServer) : base((CSclContainer*)pSclServer)
		{
		}
	}

	public partial class SclServices : SclContainer
	{
		internal unsafe CSclServices* pScl
		{
			get { return (CSclServices*)m_pScl; }
		}

		public unsafe SclServices(CSclServices* pSclServices) : base((CSclContainer*)pSclServices)
		{
		}
	}

	public partial class SclSetDataSetValue : SclContainer
	{
		internal unsafe CSclSetDataSetValue* pScl
		{
			get { return (CSclSetDataSetValue*)m_pScl; }
		}

		public unsafe SclSetDataSetValue(CSclSetDataSetValue* pSclSetDataSetValue) : base((CSclContainer*)pSclSetDataSetValue)
		{
		}
	}

	public partial class SclSettingControl : SclContainer
	{
		internal unsafe CSclSettingControl* pScl
		{
			get { return (CSclSettingControl*)m_pScl; }
		}

		public unsafe SclSettingControl(CSclSettingControl* pSclSettingControl) : base((CSclContainer*)pSclSettingControl)
		{
		}
	}

	public partial class SclSettingGroups : SclContainer
	{
		internal unsafe CSclSettingGroups* pScl
		{
			get { return (CSclSettingGroups*)m_pScl; }
		}

		public unsafe SclSettingGroups(CSclSettingGroups* pSclSettingGroups) : base((CSclContainer*)pSclSettingGroups)
		{
		}
	}

	public partial class SclSmpRate : SclContainer
	{
		internal unsafe CSclSmpRate* pScl
		{
			get { return (CSclSmpRate*)m_pScl; }
		}

		public unsafe SclSmpRate(CSclSmpRate* pSclSmpRate) : base((CSclContainer*)pSclSmpRate)
		{
		}
	}

	public partial class SclSmvOpts : SclContainer
	{
		internal unsafe CSclSmvOpts* pScl
		{
			get { return (CSclSmvOpts*)m_pScl; }
		}

		public unsafe SclSmvOpts(CSclSmvOpts* pSclSmvOpts) : base((CSclContainer*)pSclSmvOpts)
		{
		}
	}

	public partial class SclSubEquipment : SclContainer
	{
		internal unsafe CSclSubEquipment* pScl
		{
			get { return (CSclSubEquipment*)m_pScl; }
		}

		public unsafe SclSubEquipment(CSclSubEquipment* pSclSubEquipment) : base((CSclContainer*)pSclSubEquipment)
		{
		}
	}

	public partial class SclSubFunction : SclContainer
	{
		internal unsafe CSclSubFunction* pScl
		{
			get { return (CSclSubFunction*)m_pScl; }
		}

		public unsafe SclSubFunction(CSclSubFunction* pSclSubFunction) : base((CSclContainer*)pSclSubFunction)
		{
		}
	}

	public partial class SclSubNetwork : SclContainer
	{
		internal unsafe CSclSubNetwork* pScl
		{
			get { return (CSclSubNetwork*)m_pScl; }
		}

		public unsafe SclSubNetwork(CSclSubNetwork* pSclSubNetwork) : base((CSclContainer*)pSclSubNetwork)
		{
		}
	}

	public partial class SclSubstation : SclContainer
	{
		internal unsafe CSclSubstation* pScl
		{
			get { return (CSclSubstation*)m_pScl; }
		}

		/// <summary>
		/// Same container pattern. The pointer's type decides which wrapper can be built, because
		/// each constructor takes only its own native type.
		/// </summary>
		public unsafe SclSubstation(CSclSubstation* pSclSubstation) : base((CSclContainer*)pSclSubstation)
		{
		}
	}

	public partial class SclTapChanger : SclContainer
	{
		internal unsafe CSclTapChanger* pScl
		{
			get { return (CSclTapChanger*)m_pScl; }
		}

		public unsafe SclTapChanger(CSclTapChanger* pSclTapChanger) : base((CSclContainer*)pSclTapChanger)
		{
		}
	}

	public partial class SclTerminal : SclContainer
	{
		internal unsafe CSclTerminal* pScl
		{
			get { return (CSclTerminal*)m_pScl; }
		}

		public unsafe SclTerminal(CSclTerminal* pSclTerminal) : base((CSclContainer*)pSclTerminal)
		{
		}
	}

	public partial class SclText : SclContainer
	{
		internal unsafe CSclText* pScl
		{
			get { return (CSclText*)m_pScl; }
		}

		public unsafe SclText(CSclText* pSclText) : base((CSclContainer*)pSclText)
		{
		}
	}

	public partial class SclTimerActivatedControl : SclContainer
	{
		internal unsafe CSclTimerActivatedControl* pScl
		{
			get { return (CSclTimerActivatedControl*)m_pScl; }
		}

		public unsafe SclTimerActivatedControl(CSclTimerActivatedControl* pSclTimerActivatedControl) : base((CSclContainer*)pSclTimerActivatedControl)
		{
		}
	}

	public partial class SclTransformerWinding : SclContainer
	{
		internal unsafe CSclTransformerWinding* pScl
		{
			get { return (CSclTransformerWinding*)m_pScl; }
		}

		public unsafe SclTransformerWinding(CSclTransformerWinding* pSclTransformerWinding) : base((CSclContainer*)pSclTransformerWinding)
		{
		}
	}

	public partial class SclTrgOps : SclContainer
	{
		internal unsafe CSclTrgOps* pScl
		{
			get { return (CSclTrgOps*)m_pScl; }
		}

		public unsafe SclTrgOps(CSclTrgOps* pSclTrgOps) : base((CSclContainer*)pSclTrgOps)
		{
		}
	}

	public partial class SclVal : SclContainer
	{
		internal unsafe CSclVal* pScl
		{
			get { return (CSclVal*)m_pScl; }
		}

		public unsafe SclVal(CSclVal* pSclVal) : base((CSclContainer*)pSclVal)
		{
		}
	}

	public partial class SclVoltage : SclContainer
	{
		internal unsafe CSclVoltage* pScl
		{
			get { return (CSclVoltage*)m_pScl; }
		}

		public unsafe SclVoltage(CSclVoltage* pSclVoltage) : base((CSclContainer*)pSclVoltage)
		{
		}
	}

	public partial class SclVoltageLevel : SclContainer
	{
		internal unsafe CSclVoltageLevel* pScl
		{
			get { return (CSclVoltageLevel*)m_pScl; }
		}

		public unsafe SclVoltageLevel(CSclVoltageLevel* pSclVoltageLevel) : base((CSclContainer*)pSclVoltageLevel)
		{
		}
	}

	public partial class SclFile : SclContainer
	{
		internal unsafe CSclFile* pScl
		{
			get { return (CSclFile*)m_pScl; }
		}

		/// <summary>
		/// Gives callers a parameterless entry point that forwards to the inherited Dispose(bool)
		/// with true. SclFile is the only wrapper in this file with this method.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Goes through SclContainer like most wrappers here. The extra Dispose above is all that
		/// sets the file wrapper apart in this file.
		/// </summary>
		public unsafe SclFile(CSclFile* pSclFile) : base((CSclContainer*)pSclFile)
		{
		}
	}

	public partial class SclRemark : Scl
	{
		/// <summary>
		/// SclRemark and SclValue derive from Scl directly. Their m_pScl is set by Scl's
		/// constructor from a CScl*, not through SclContainer.
		/// </summary>
		internal unsafe CSclRemark* pScl
		{
			get { return (CSclRemark*)m_pScl; }
		}

		/// <summary>
		/// Casts to CScl*, the native type that Scl's constructor takes. As with the other casts,
		/// the address is not adjusted.
		/// </summary>
		public unsafe SclRemark(CSclRemark* pSclRemark) : base((CScl*)pSclRemark)
		{
		}
	}

	public partial class SclValue : Scl
	{
		internal unsafe CSclValue* pScl
		{
			get { return (CSclValue*)m_pScl; }
		}

		/// <summary>
		/// Same direct Scl path as SclRemark. The pScl property above depends on m_pScl still
		/// holding this CSclValue*.
		/// </summary>
		public unsafe SclValue(CSclValue* pSclValue) : base((CScl*)pSclValue)
		{
		}
	}
}
