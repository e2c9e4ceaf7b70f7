/*
 * Sets up, frees and walks the raw storage of vectors whose elements are 4-byte pointers to Scl
 * objects, with one identical set of helpers per element type. Each vector struct keeps three
 * 32-bit addresses at byte offsets 4, 8 and 12: the start of its buffer, a second address that
 * begins equal to the start, and the end of the allocated space. An allocate helper zeroes those
 * three and, for a nonzero capacity, fills them from one @new call; the matching release helper
 * passes the start address to delete and zeroes them again. The release helpers read offset 4 as a
 * buffer address, so it must hold either zero or an address from @new. Iterators are one 32-bit
 * address at offset 0: a constructor stores an element address, the const default stores zero,
 * dereference returns the address, and equality compares addresses.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC;


internal partial class Module
{
	/// <summary>
	/// delete is bound to native code through the unmanaged, PreserveSig implementation flags; each
	/// release helper below passes it the start address read from offset 4.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool are(std.au* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		// A zero capacity allocates nothing and returns false, with all three fields already zero.
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// 1073741823 is the largest count whose byte size still fits in a uint (1073741823 * 4
			// = 4294967292); larger counts are handed to bcv with the vector before the size is
			// computed.
			if (1073741823U < _Capacity)
			{
				bcv(q);
			}
			// Each element is one 4-byte address, so the byte size is the count times 4.
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Frees the buffer whose address sits at offset 4 and then clears all three address fields. A
	/// zero start address skips delete, so a vector that was never allocated, or was already
	/// released, frees nothing on a second call.
	/// </summary>
	public static unsafe void arf(std.au* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	/// <summary>
	/// Returns q unchanged; _Al is never read.
	/// </summary>
	[SpecialName]
	public static unsafe std.fo* arg(std.fo* q, [In] std.dn* _Al)
	{
		return q;
	}

	/// <summary>
	/// Returns q with its contents untouched.
	/// </summary>
	[SpecialName]
	public static unsafe std.dn* arh(std.dn* q)
	{
		return q;
	}

	/// <summary>
	/// Builds an iterator by storing _Ptr as the 32-bit value at offset 0 of q, the same slot that
	/// arj reads and ark compares.
	/// </summary>
	[SpecialName]
	public static unsafe std.au.iterator* abv(std.au.iterator* q, [In] Siemens.Garlalin.Scl.CSclHitem** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	/// <summary>
	/// Default const iterator: the stored address becomes zero, so it compares equal only to
	/// another iterator that also holds zero.
	/// </summary>
	[SpecialName]
	public static unsafe std.au.const_iterator* ari(std.au.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	/// <summary>
	/// Dereference returns the stored address as a pointer to an element slot; for an iterator made
	/// by ari the result is a null pointer.
	/// </summary>
	public static unsafe Siemens.Garlalin.Scl.CSclHitem** arj(std.au.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclHitem**)((void*)(*(int*)q));
	}

	/// <summary>
	/// Two iterators are equal exactly when their stored addresses match; which vector they came
	/// from is not checked.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ark(std.au.const_iterator* q, std.au.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Same allocation rule as are, for the CSclAccessPoint pointer vector. Example: _Capacity 10
	/// gives 40 bytes, so offset 12 ends 40 bytes past offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool arl(std.av* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// Counts above 1073741823 are handed to bda before the size is computed, as bcv is for
			// the CSclHitem vector.
			if (1073741823U < _Capacity)
			{
				bda(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Mirrors arf: delete runs only for a nonzero start address, then all three fields become
	/// zero.
	/// </summary>
	public static unsafe void arm(std.av* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fp* arn(std.fp* q, [In] std.dp* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dp* aro(std.dp* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclAccessPoint slot address in the iterator's 32-bit field, the value that arq
	/// returns and arr compares.
	/// </summary>
	[SpecialName]
	public static unsafe std.av.iterator* ace(std.av.iterator* q, [In] Siemens.Garlalin.Scl.CSclAccessPoint** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.av.const_iterator* arp(std.av.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	/// <summary>
	/// Returns the stored address, which is zero for an iterator made by arp.
	/// </summary>
	public static unsafe Siemens.Garlalin.Scl.CSclAccessPoint** arq(std.av.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclAccessPoint**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool arr(std.av.const_iterator* q, std.av.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclExtRef vector; on zero capacity the fields stay zero and the result
	/// is false, so a later art call frees nothing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ars(std.aw* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bdf receives every count from 1073741824 upward, the counts whose byte size would
			// not fit in a uint.
			if (1073741823U < _Capacity)
			{
				bdf(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Frees the CSclExtRef buffer at offset 4 when one is present; the fields end zeroed in both
	/// cases.
	/// </summary>
	public static unsafe void art(std.aw* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fq* aru(std.fq* q, [In] std.dq* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dq* arv(std.dq* q)
	{
		return q;
	}

	/// <summary>
	/// Iterator over CSclExtRef slots; only the slot address is kept, with no link to the owning
	/// vector.
	/// </summary>
	[SpecialName]
	public static unsafe std.aw.iterator* acn(std.aw.iterator* q, [In] Siemens.Garlalin.Scl.CSclExtRef** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.aw.const_iterator* arw(std.aw.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclExtRef** arx(std.aw.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclExtRef**)((void*)(*(int*)q));
	}

	/// <summary>
	/// Compares addresses only, so iterators from two different CSclExtRef vectors are unequal
	/// unless their addresses coincide.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ary(std.aw.const_iterator* q, std.aw.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool arz(std.ax* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bdk receives the vector when the count exceeds 1073741823.
			if (1073741823U < _Capacity)
			{
				bdk(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Same release order as the others: read the start, free it if nonzero, then clear all three
	/// fields.
	/// </summary>
	public static unsafe void asa(std.ax* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fr* asb(std.fr* q, [In] std.dr* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dr* asc(std.dr* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclLNBase slot address; ase reads it back and asf compares it.
	/// </summary>
	[SpecialName]
	public static unsafe std.ax.iterator* acw(std.ax.iterator* q, [In] Siemens.Garlalin.Scl.CSclLNBase** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.ax.const_iterator* asd(std.ax.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclLNBase** ase(std.ax.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclLNBase**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool asf(std.ax.const_iterator* q, std.ax.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclGSEControl vector; nothing is written into the new block itself, only
	/// its bounds are recorded.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool asg(std.ay* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bdp receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bdp(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Frees only the pointer block; the CSclGSEControl objects its slots may refer to are not
	/// passed to delete here.
	/// </summary>
	public static unsafe void ash(std.ay* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fs* asi(std.fs* q, [In] std.ds* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.ds* asj(std.ds* q)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.ay.iterator* adg(std.ay.iterator* q, [In] Siemens.Garlalin.Scl.CSclGSEControl** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	/// <summary>
	/// Default CSclGSEControl const iterator holding address zero.
	/// </summary>
	[SpecialName]
	public static unsafe std.ay.const_iterator* ask(std.ay.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclGSEControl** asl(std.ay.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclGSEControl**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool asm(std.ay.const_iterator* q, std.ay.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclSampledValueControl vector. Example: _Capacity 256 yields 1024 bytes,
	/// so offset 12 is the start plus 1024.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool asn(std.az* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bdu receives the vector when the count is above 1073741823.
			if (1073741823U < _Capacity)
			{
				bdu(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for this vector; a repeated call finds a zero start and skips delete.
	/// </summary>
	public static unsafe void aso(std.az* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.ft* asp(std.ft* q, [In] std.dt* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dt* asq(std.dt* q)
	{
		return q;
	}

	/// <summary>
	/// Iterator over CSclSampledValueControl slots, read back by ass.
	/// </summary>
	[SpecialName]
	public static unsafe std.az.iterator* adp(std.az.iterator* q, [In] Siemens.Garlalin.Scl.CSclSampledValueControl** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.az.const_iterator* asr(std.az.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclSampledValueControl** ass(std.az.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclSampledValueControl**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ast(std.az.const_iterator* q, std.az.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclDO vector; after success the span from offset 4 to 8 is empty and the
	/// span from 4 to 12 covers the whole block.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool asu(std.ba* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bdz receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bdz(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Frees the CSclDO block, if any, and zeroes the three fields.
	/// </summary>
	public static unsafe void asv(std.ba* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fu* asw(std.fu* q, [In] std.du* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.du* asx(std.du* q)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.ba.iterator* ady(std.ba.iterator* q, [In] Siemens.Garlalin.Scl.CSclDO** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.ba.const_iterator* asy(std.ba.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	/// <summary>
	/// Returns the stored CSclDO slot address without checking it against any vector's bounds.
	/// </summary>
	public static unsafe Siemens.Garlalin.Scl.CSclDO** asz(std.ba.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclDO**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ata(std.ba.const_iterator* q, std.ba.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclTransformerWinding vector, with the same zero-first, false-on-zero
	/// rule.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool atb(std.bb* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bee receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bee(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the CSclTransformerWinding vector.
	/// </summary>
	public static unsafe void atc(std.bb* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fv* atd(std.fv* q, [In] std.dv* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dv* ate(std.dv* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclTransformerWinding slot address for atg and ath.
	/// </summary>
	[SpecialName]
	public static unsafe std.bb.iterator* aeh(std.bb.iterator* q, [In] Siemens.Garlalin.Scl.CSclTransformerWinding** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.bb.const_iterator* atf(std.bb.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclTransformerWinding** atg(std.bb.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclTransformerWinding**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ath(std.bb.const_iterator* q, std.bb.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclClientLN vector. Example: _Capacity 1073741823 itself passes the
	/// check and gives 4294967292 bytes, the largest size this path computes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ati(std.bc* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bej receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bej(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the CSclClientLN vector.
	/// </summary>
	public static unsafe void atj(std.bc* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fw* atk(std.fw* q, [In] std.dw* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dw* atl(std.dw* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclClientLN slot address; atn reads it and ato compares it.
	/// </summary>
	[SpecialName]
	public static unsafe std.bc.iterator* aeq(std.bc.iterator* q, [In] Siemens.Garlalin.Scl.CSclClientLN** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.bc.const_iterator* atm(std.bc.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclClientLN** atn(std.bc.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclClientLN**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ato(std.bc.const_iterator* q, std.bc.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclSubstation vector, returning false with empty fields on zero
	/// capacity.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool atp(std.bd* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// beo receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				beo(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the CSclSubstation vector.
	/// </summary>
	public static unsafe void atq(std.bd* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fx* atr(std.fx* q, [In] std.dx* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dx* ats(std.dx* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclSubstation slot address.
	/// </summary>
	[SpecialName]
	public static unsafe std.bd.iterator* aez(std.bd.iterator* q, [In] Siemens.Garlalin.Scl.CSclSubstation** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.bd.const_iterator* att(std.bd.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclSubstation** atu(std.bd.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclSubstation**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool atv(std.bd.const_iterator* q, std.bd.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclIED vector. Example: _Capacity 5 gives 20 bytes between offsets 4 and
	/// 12.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool atw(std.be* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bet receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bet(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the CSclIED vector.
	/// </summary>
	public static unsafe void atx(std.be* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fy* aty(std.fy* q, [In] std.dy* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dy* atz(std.dy* q)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.be.iterator* afi(std.be.iterator* q, [In] Siemens.Garlalin.Scl.CSclIED** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.be.const_iterator* aua(std.be.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	/// <summary>
	/// Returns the stored CSclIED slot address; zero for an iterator made by aua.
	/// </summary>
	public static unsafe Siemens.Garlalin.Scl.CSclIED** aub(std.be.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclIED**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool auc(std.be.const_iterator* q, std.be.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclSmpRate vector.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool aud(std.bf* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bey receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bey(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the CSclSmpRate vector.
	/// </summary>
	public static unsafe void aue(std.bf* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.fz* auf(std.fz* q, [In] std.dz* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.dz* aug(std.dz* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclSmpRate slot address.
	/// </summary>
	[SpecialName]
	public static unsafe std.bf.iterator* afr(std.bf.iterator* q, [In] Siemens.Garlalin.Scl.CSclSmpRate** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.bf.const_iterator* auh(std.bf.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclSmpRate** aui(std.bf.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclSmpRate**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool auj(std.bf.const_iterator* q, std.bf.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclLDevice vector. Example: _Capacity 2 gives 8 bytes, offset 12 at the
	/// start plus 8.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool auk(std.bg* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bfd receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bfd(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the CSclLDevice vector.
	/// </summary>
	public static unsafe void aul(std.bg* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.ga* aum(std.ga* q, [In] std.ea* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.ea* aun(std.ea* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclLDevice slot address for aup and auq.
	/// </summary>
	[SpecialName]
	public static unsafe std.bg.iterator* aga(std.bg.iterator* q, [In] Siemens.Garlalin.Scl.CSclLDevice** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.bg.const_iterator* auo(std.bg.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclLDevice** aup(std.bg.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclLDevice**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool auq(std.bg.const_iterator* q, std.bg.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclAssociation vector.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool aur(std.bh* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bfi receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bfi(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the CSclAssociation vector.
	/// </summary>
	public static unsafe void aus(std.bh* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.gb* aut(std.gb* q, [In] std.eb* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.eb* auu(std.eb* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclAssociation slot address.
	/// </summary>
	[SpecialName]
	public static unsafe std.bh.iterator* agj(std.bh.iterator* q, [In] Siemens.Garlalin.Scl.CSclAssociation** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	[SpecialName]
	public static unsafe std.bh.const_iterator* auv(std.bh.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}

	public static unsafe Siemens.Garlalin.Scl.CSclAssociation** auw(std.bh.const_iterator* q)
	{
		return (Siemens.Garlalin.Scl.CSclAssociation**)((void*)(*(int*)q));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool aux(std.bh.const_iterator* q, std.bh.const_iterator* _Right)
	{
		return *(int*)q == *(int*)_Right;
	}

	/// <summary>
	/// Allocation for the CSclConnectedAP vector, with the same rules as the others.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool auy(std.bi* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// bfn receives counts above 1073741823.
			if (1073741823U < _Capacity)
			{
				bfn(q);
			}
			uint num = _Capacity * 4U;
			int num2 = @new(num);
			*(int*)((byte*)q + 4) = num2;
			*(int*)((byte*)q + 8) = num2;
			*(int*)((byte*)q + 12) = (int)num + num2;
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the CSclConnectedAP vector.
	/// </summary>
	public static unsafe void auz(std.bi* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public static unsafe std.gc* ava(std.gc* q, [In] std.ec* _Al)
	{
		return q;
	}

	[SpecialName]
	public static unsafe std.ec* avb(std.ec* q)
	{
		return q;
	}

	/// <summary>
	/// Stores a CSclConnectedAP slot address in the iterator's 32-bit field.
	/// </summary>
	[SpecialName]
	public static unsafe std.bi.iterator* ags(std.bi.iterator* q, [In] Siemens.Garlalin.Scl.CSclConnectedAP** _Ptr)
	{
		*(int*)q = (int)((UIntPtr)((void*)_Ptr));
		return q;
	}

	/// <summary>
	/// Default CSclConnectedAP const iterator with address zero.
	/// </summary>
	[SpecialName]
	public static unsafe std.bi.const_iterator* avc(std.bi.const_iterator* q)
	{
		*(int*)q = 0;
		return q;
	}
}
