/*
 * Manages raw 32-bit memory layouts for sequences of pointers to Scl model objects such as
 * sub-equipment, GSE, SMV, data attributes, type definitions and IED names, with one repeated
 * block of helpers per element type. An iterator is a single pointer-sized slot: one helper writes
 * an element-slot address into it, one clears it to null, one reads it back, and one compares two
 * iterators by address. Storage objects keep three 32-bit fields at byte offsets 4, 8 and 12. The
 * reserve helpers clear these fields, allocate capacity*4 bytes through Module.@new, point the
 * first two fields at the buffer and the third one past its end. The release helpers pass the
 * buffer to the extern delete and clear the fields again. Reserve overwrites the fields without
 * reading them, so an object that holds a buffer needs a release before it is reserved again.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal partial class Module
{
	/// <summary>
	/// Extern native routine with no managed body. Each release helper in this class passes it the
	/// buffer address read from byte offset 4, and only when that address is nonzero.
	/// SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on each call.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	public unsafe static extern void delete(void* p0);

	/// <summary>
	/// Returns q unchanged and ignores _Al. No field is written, so the caller gets back exactly
	/// what q already held.
	/// </summary>
	[SpecialName]
	public unsafe static ey* anf(ey* q, cy* _Al)
	{
		return q;
	}

	/// <summary>
	/// Pass-through: returns q with no reads or writes.
	/// </summary>
	[SpecialName]
	public unsafe static cy* ang(cy* q)
	{
		return q;
	}

	/// <summary>
	/// Writes the element-slot address _Ptr into the first pointer-sized slot of q and returns q so
	/// it can be used in the same expression. ani reads that slot back and anj compares it.
	/// </summary>
	[SpecialName]
	public unsafe static ae.iterator* wq(ae.iterator* q, Siemens.Garlalin.Scl.CSclSubEquipment** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	/// <summary>
	/// Clears the slot of q to null, giving an iterator that refers to no element. Two iterators
	/// cleared this way compare equal under anj.
	/// </summary>
	[SpecialName]
	public unsafe static ae.const_iterator* anh(ae.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Returns the address stored in the slot of q. For an iterator cleared by anh this is null,
	/// and the value is not checked.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclSubEquipment** ani(ae.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclSubEquipment***)(void*)q;
	}

	/// <summary>
	/// True only when both slots hold the same address. The elements they point to are never
	/// compared. The result is marshalled as a one-byte boolean.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool anj(ae.const_iterator* q, ae.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Prepares the af storage at q for _Capacity pointer elements of 4 bytes each. Offsets 4, 8
	/// and 12 are cleared first, so the object reads as empty until the new values are stored.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool ank(af* q, uint _Capacity)
	{
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
		bool result;
		// A zero capacity allocates nothing. The three fields stay 0 and the result is false,
		// which tells the caller that no buffer exists.
		if (_Capacity == 0U)
		{
			result = false;
		}
		else
		{
			// 1073741823 is the largest count whose byte size still fits in 32 bits: 1073741823*4
			// = 4294967292, while 1073741824*4 would wrap to 0. Larger counts are handed to
			// Module.bad before the multiplication.
			if (1073741823U < _Capacity)
			{
				Module.bad(q);
			}
			// Byte size of the buffer. For example, _Capacity 5 gives 20.
			uint num = _Capacity * 4U;
			// After allocation, offsets 4 and 8 both get the buffer start, which marks the storage
			// as empty, and offset 12 gets start + num, one past the last slot. For a buffer at
			// 4096 with num 20, the fields hold 4096, 4096 and 4116. The sum is computed in 64
			// bits and truncated to 32.
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Releases the af storage. The address at offset 4 goes to delete only if it is nonzero, and
	/// then all three fields are cleared. A second call finds 0 and deletes nothing, as does a call
	/// after a reserve that returned false.
	/// </summary>
	public unsafe static void anl(af* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	/// <summary>
	/// Returns q as given. _Al is not read.
	/// </summary>
	[SpecialName]
	public unsafe static ez* anm(ez* q, cz* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static cz* ann(cz* q)
	{
		return q;
	}

	/// <summary>
	/// Points the af iterator at the CSclGSE pointer slot _Ptr by writing that address into its
	/// first slot.
	/// </summary>
	[SpecialName]
	public unsafe static af.iterator* wz(af.iterator* q, Siemens.Garlalin.Scl.CSclGSE** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static af.const_iterator* ano(af.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Yields the stored slot address, which is a pointer to a CSclGSE pointer rather than the
	/// element itself.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclGSE** anp(af.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclGSE***)(void*)q;
	}

	/// <summary>
	/// Compares two af const iterators by slot address only.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool anq(af.const_iterator* q, af.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Runs the same reserve sequence as ank on the ag layout. For example, a capacity of 1 gives a
	/// 4-byte buffer, and offset 12 lands four bytes past offsets 4 and 8. Counts above 1073741823
	/// are handed to Module.bai.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool anr(ag* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bai(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Frees and clears the ag storage. The fields are zeroed whether or not a buffer was present.
	/// </summary>
	public unsafe static void ans(ag* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fa* ant(fa* q, da* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static da* anu(da* q)
	{
		return q;
	}

	/// <summary>
	/// Stores _Ptr in the ag iterator slot. No bounds check is made against any storage.
	/// </summary>
	[SpecialName]
	public unsafe static ag.iterator* xi(ag.iterator* q, Siemens.Garlalin.Scl.CSclSMV** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static ag.const_iterator* anv(ag.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	public unsafe static Siemens.Garlalin.Scl.CSclSMV** anw(ag.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclSMV***)(void*)q;
	}

	/// <summary>
	/// Address equality for two ag const iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool anx(ag.const_iterator* q, ag.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the ah layout. With _Capacity 256 the buffer is 1024 bytes, so offset 12 ends up
	/// 1024 above offsets 4 and 8. Counts past 1073741823 reach Module.ban.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool any(ah* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.ban(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the ah layout. Only the value at offset 4 decides whether delete runs.
	/// </summary>
	public unsafe static void anz(ah* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	/// <summary>
	/// Returns q unchanged, like the other helpers that take _Al.
	/// </summary>
	[SpecialName]
	public unsafe static fb* aoa(fb* q, db* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static db* aob(db* q)
	{
		return q;
	}

	/// <summary>
	/// Writes the CSclPhysConn slot address into the ah iterator.
	/// </summary>
	[SpecialName]
	public unsafe static ah.iterator* xr(ah.iterator* q, Siemens.Garlalin.Scl.CSclPhysConn** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static ah.const_iterator* aoc(ah.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Returns the stored CSclPhysConn slot address without checking for null.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclPhysConn** aod(ah.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclPhysConn***)(void*)q;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aoe(ah.const_iterator* q, ah.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the ai layout. A zero capacity returns false with all three fields at 0, and
	/// oversized counts go to Module.bas.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aof(ai* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bas(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the ai layout. Offsets 4, 8 and 12 are left at 0, so a later reserve starts from
	/// an empty object.
	/// </summary>
	public unsafe static void aog(ai* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fd* aoh(fd* q, dc* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static dc* aoi(dc* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the ai iterator to the CSclBDA slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static ai.iterator* ya(ai.iterator* q, Siemens.Garlalin.Scl.CSclBDA** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	/// <summary>
	/// Null iterator for ai. aol reports it equal to any other null ai iterator.
	/// </summary>
	[SpecialName]
	public unsafe static ai.const_iterator* aoj(ai.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	public unsafe static Siemens.Garlalin.Scl.CSclBDA** aok(ai.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclBDA***)(void*)q;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aol(ai.const_iterator* q, ai.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the aj layout. For example, _Capacity 10 gives num 40, so offset 12 = buffer
	/// start + 40. The limit call is Module.bax.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aom(aj* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bax(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the aj layout: delete on a nonzero buffer address, then the fields are reset.
	/// </summary>
	public unsafe static void aon(aj* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fe* aoo(fe* q, dd* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static dd* aop(dd* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the aj iterator to the CSclSDO slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static aj.iterator* yj(aj.iterator* q, Siemens.Garlalin.Scl.CSclSDO** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static aj.const_iterator* aoq(aj.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Reads the CSclSDO slot address back from the aj iterator.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclSDO** aor(aj.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclSDO***)(void*)q;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aos(aj.const_iterator* q, aj.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the ak layout, with Module.bbc for counts above 1073741823. Below that limit,
	/// the 32-bit multiplication cannot wrap.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aot(ak* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bbc(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the ak layout. Clearing happens even when offset 4 was already 0.
	/// </summary>
	public unsafe static void aou(ak* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static ff* aov(ff* q, de* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static de* aow(de* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the ak iterator to the CSclDA slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static ak.iterator* ys(ak.iterator* q, Siemens.Garlalin.Scl.CSclDA** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static ak.const_iterator* aox(ak.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	public unsafe static Siemens.Garlalin.Scl.CSclDA** aoy(ak.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclDA***)(void*)q;
	}

	/// <summary>
	/// Two ak iterators match only when their addresses are identical.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aoz(ak.const_iterator* q, ak.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the al layout. A true result always leaves offsets 4 and 8 equal, because no
	/// element is written. The limit call is Module.bbh.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool apa(al* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bbh(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the al layout. A repeat call deletes nothing because offset 4 is already 0.
	/// </summary>
	public unsafe static void apb(al* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fg* apc(fg* q, df* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static df* apd(df* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the al iterator to the CSclFCDA slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static al.iterator* zb(al.iterator* q, Siemens.Garlalin.Scl.CSclFCDA** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static al.const_iterator* ape(al.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Returns the CSclFCDA slot address held by the al iterator.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclFCDA** apf(al.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclFCDA***)(void*)q;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool apg(al.const_iterator* q, al.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the am layout, with Module.bbm as the limit call. For example, _Capacity 2
	/// yields an 8-byte buffer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aph(am* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bbm(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the am layout.
	/// </summary>
	public unsafe static void api(am* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fh* apj(fh* q, dg* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static dg* apk(dg* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the am iterator to the CSclLNodeType slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static am.iterator* zk(am.iterator* q, Siemens.Garlalin.Scl.CSclLNodeType** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static am.const_iterator* apl(am.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	public unsafe static Siemens.Garlalin.Scl.CSclLNodeType** apm(am.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclLNodeType***)(void*)q;
	}

	/// <summary>
	/// Address comparison of two am const iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool apn(am.const_iterator* q, am.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the an layout, with Module.bbr as the limit call. For example, _Capacity 3 gives
	/// a 12-byte buffer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool apo(an* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bbr(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the an layout.
	/// </summary>
	public unsafe static void app(an* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fi* apq(fi* q, dh* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static dh* apr(dh* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the an iterator to the CSclDOType slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static an.iterator* zt(an.iterator* q, Siemens.Garlalin.Scl.CSclDOType** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static an.const_iterator* aps(an.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Returns the stored CSclDOType slot address, which is null after aps.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclDOType** apt(an.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclDOType***)(void*)q;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool apu(an.const_iterator* q, an.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the ao layout. Oversized counts go to Module.bbw before any allocation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool apv(ao* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bbw(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the ao layout.
	/// </summary>
	public unsafe static void apw(ao* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fj* apx(fj* q, di* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static di* apy(di* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the ao iterator to the CSclDAType slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static ao.iterator* aac(ao.iterator* q, Siemens.Garlalin.Scl.CSclDAType** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static ao.const_iterator* apz(ao.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	public unsafe static Siemens.Garlalin.Scl.CSclDAType** aqa(ao.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclDAType***)(void*)q;
	}

	/// <summary>
	/// Address comparison of two ao const iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aqb(ao.const_iterator* q, ao.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the ap layout, with Module.bcb as the limit call. For example, _Capacity 4 gives
	/// num 16.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aqc(ap* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bcb(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the ap layout.
	/// </summary>
	public unsafe static void aqd(ap* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fk* aqe(fk* q, dj* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static dj* aqf(dj* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the ap iterator to the CSclEnumType slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static ap.iterator* aal(ap.iterator* q, Siemens.Garlalin.Scl.CSclEnumType** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static ap.const_iterator* aqg(ap.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Returns the CSclEnumType slot address held by the ap iterator.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclEnumType** aqh(ap.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclEnumType***)(void*)q;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aqi(ap.const_iterator* q, ap.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the aq layout, with Module.bcg as the limit call.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aqj(aq* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bcg(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the aq layout.
	/// </summary>
	public unsafe static void aqk(aq* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fl* aql(fl* q, dk* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static dk* aqm(dk* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the aq iterator to the CSclEnumVal slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static aq.iterator* aau(aq.iterator* q, Siemens.Garlalin.Scl.CSclEnumVal** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static aq.const_iterator* aqn(aq.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	public unsafe static Siemens.Garlalin.Scl.CSclEnumVal** aqo(aq.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclEnumVal***)(void*)q;
	}

	/// <summary>
	/// Address comparison of two aq const iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aqp(aq.const_iterator* q, aq.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the ar layout, with Module.bcl as the limit call. For example, _Capacity 8 gives
	/// 32 bytes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aqq(ar* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bcl(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the ar layout.
	/// </summary>
	public unsafe static void aqr(ar* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fm* aqs(fm* q, dl* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static dl* aqt(dl* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the ar iterator to the CSclSubFunction slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static ar.iterator* abd(ar.iterator* q, Siemens.Garlalin.Scl.CSclSubFunction** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	[SpecialName]
	public unsafe static ar.const_iterator* aqu(ar.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Returns the CSclSubFunction slot address held by the ar iterator.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclSubFunction** aqv(ar.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclSubFunction***)(void*)q;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aqw(ar.const_iterator* q, ar.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}

	/// <summary>
	/// Reserve for the at layout, with Module.bcq as the limit call. For example, _Capacity 6 gives
	/// num 24, and offset 12 lands 24 bytes past the start.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool aqx(at* q, uint _Capacity)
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
			if (1073741823U < _Capacity)
			{
				Module.bcq(q);
			}
			uint num = _Capacity * 4U;
			sbyte* pointer = (sbyte*)Module.@new(num);
			*(int*)((byte*)q + 4) = (int)pointer;
			*(int*)((byte*)q + 8) = (int)pointer;
			*(int*)((byte*)q + 12) = (int)((long)((ulong)num) + (long)((ulong)((uint)pointer)));
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Release for the at layout.
	/// </summary>
	public unsafe static void aqy(at* q)
	{
		uint num = (uint)(*(int*)((byte*)q + 4));
		if (num != 0U)
		{
			Module.delete((void*)num);
		}
		*(int*)((byte*)q + 4) = 0;
		*(int*)((byte*)q + 8) = 0;
		*(int*)((byte*)q + 12) = 0;
	}

	[SpecialName]
	public unsafe static fn* aqz(fn* q, dm* _Al)
	{
		return q;
	}

	[SpecialName]
	public unsafe static dm* ara(dm* q)
	{
		return q;
	}

	/// <summary>
	/// Sets the at iterator to the CSclIEDName slot _Ptr.
	/// </summary>
	[SpecialName]
	public unsafe static at.iterator* abm(at.iterator* q, Siemens.Garlalin.Scl.CSclIEDName** _Ptr)
	{
		*(sbyte**)(void*)q = (sbyte*)_Ptr;
		return q;
	}

	/// <summary>
	/// Null iterator for at. It refers to no element.
	/// </summary>
	[SpecialName]
	public unsafe static at.const_iterator* arb(at.const_iterator* q)
	{
		*(sbyte**)(void*)q = null;
		return q;
	}

	/// <summary>
	/// Returns the CSclIEDName slot address held by the at iterator.
	/// </summary>
	public unsafe static Siemens.Garlalin.Scl.CSclIEDName** arc(at.const_iterator* q)
	{
		return *(Siemens.Garlalin.Scl.CSclIEDName***)(void*)q;
	}

	/// <summary>
	/// True only when both at iterators hold the same address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static bool ard(at.const_iterator* q, at.const_iterator* _Right)
	{
		return *(sbyte**)(void*)q == *(sbyte**)(void*)_Right;
	}
}
