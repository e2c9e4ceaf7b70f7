/*
 * Sixteen groups of static helpers work on raw blocks whose words at offsets 4 and 8 hold the
 * start and end addresses of a run of 4-byte slots. Each slot holds a pointer to an element of
 * that group's type. The helpers fit together as a loop: take begin and end iterators from those
 * two words, read the current slot, step forward 4 bytes, and stop when the inequality test
 * returns false. The count helper gives the same span as a number. The release helpers pass the
 * start address to the native delete and then zero the words at offsets 4, 8 and 12; offset 0 is
 * never touched and every address is handled as a 32-bit int.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Siemens.Garlalin.Scl;
using std;

internal partial class Module
{
	/// <summary>
	/// Native delete shared by every release helper; each caller passes it the start address read
	/// from offset 4, and only when that address is nonzero.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* pointer);

	/// <summary>
	/// Frees the run whose start address sits at offset 4 of the block, then zeroes offsets 4, 8
	/// and 12, so later count and iterator calls see an empty run rather than freed memory.
	/// </summary>
	public static unsafe void xw(ai* vector)
	{
		// The start address is read before the words are cleared, because clearing first would
		// lose the only reference to the allocation.
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		// A zero start means nothing is allocated, so delete is skipped; a second release on the
		// same block therefore only zeroes the words again.
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator: copies the start address at offset 4 into the caller's iterator word. It
	/// returns the same iterator pointer so the call can feed straight into a comparison.
	/// </summary>
	public static unsafe ai.iterator* xx(ai* vector, ai.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator: copies the end address at offset 8, which lies one slot past the last element,
	/// so it serves only as a stop mark and is never dereferenced.
	/// </summary>
	public static unsafe ai.iterator* xy(ai* vector, ai.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Number of CSclBDA slots, found as the byte distance from start to end divided by the 4-byte
	/// slot size.
	/// </summary>
	public static unsafe uint xz(ai* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		// With no start address the run is empty, and 0 is returned without reading the end word.
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			// Subtraction binds tighter than the shift, so this is (end - start) >> 2; for
			// example, start 0x1000 and end 0x100C give 12 >> 2 = 3 slots.
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	/// <summary>
	/// Default iterator: sets its address word to 0, so it compares equal only to another zeroed
	/// iterator, such as begin or end of an empty block.
	/// </summary>
	[SpecialName]
	public static unsafe ai.iterator* ya(ai.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Dereference: reinterprets the iterator's address as a pointer to one slot; one more
	/// dereference yields the CSclBDA pointer stored there.
	/// </summary>
	public static unsafe CSclBDA** yb(ai.iterator* iter)
	{
		return (CSclBDA**)(*(int*)iter);
	}

	/// <summary>
	/// Advances the address by one 4-byte slot and returns the same iterator; from the last slot it
	/// lands exactly on the end address.
	/// </summary>
	public static unsafe ai.iterator* yc(ai.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality test on two const iterators: it compares only their raw addresses, returning true
	/// while they differ and false once they match, and the U1 marshaling returns it as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool yd(ai.const_iterator* _Left, ai.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Initializer for the block passed as vector: zeroes offsets 4, 8 and 12 and returns the same
	/// pointer, so the count is 0 and begin equals end until the words are filled elsewhere.
	/// </summary>
	[SpecialName]
	public static unsafe aj* ye(aj* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Release for CSclSDO runs: it follows the same order as the first group, reading the start,
	/// calling delete only if it is nonzero, then zeroing all three words.
	/// </summary>
	public static unsafe void yf(aj* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclSDO slots, taken from offset 4; on an initialized but empty block it
	/// is 0.
	/// </summary>
	public static unsafe aj.iterator* yg(aj* vector, aj.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator from offset 8; after the initializer or a release it equals begin, so a loop
	/// runs zero times.
	/// </summary>
	public static unsafe aj.iterator* yh(aj* vector, aj.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclSDO slots; an initialized or released block takes the zero-start branch and
	/// yields 0.
	/// </summary>
	public static unsafe uint yi(aj* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			// Example: start 0x2000 and end 0x2004 give 4 >> 2 = 1 slot.
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe aj.iterator* yj(aj.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the slot address as CSclSDO**, and the caller must keep the iterator between begin
	/// and the last slot before dereferencing.
	/// </summary>
	public static unsafe CSclSDO** yk(aj.iterator* iter)
	{
		return (CSclSDO**)(*(int*)iter);
	}

	/// <summary>
	/// Steps one slot, 4 bytes: an iterator at 0x2000 moves to 0x2004.
	/// </summary>
	public static unsafe aj.iterator* yl(aj.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// True while the two addresses differ; an iterator advanced once from begin 0x2000 equals end
	/// 0x2004 in the one-slot example, ending the loop.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ym(aj.const_iterator* _Left, aj.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Zeroes the three address words of the block holding CSclDA slots and returns it for
	/// chaining.
	/// </summary>
	[SpecialName]
	public static unsafe ak* yn(ak* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Frees the CSclDA slot storage, not the CSclDA objects the slots point to, then zeroes
	/// offsets 4, 8 and 12.
	/// </summary>
	public static unsafe void yo(ak* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclDA slots, copied from offset 4.
	/// </summary>
	public static unsafe ak.iterator* yp(ak* vector, ak.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclDA slots, copied from offset 8.
	/// </summary>
	public static unsafe ak.iterator* yq(ak* vector, ak.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Slot count for CSclDA; start 0x3000 and end 0x3010 give 16 &gt;&gt; 2 = 4.
	/// </summary>
	public static unsafe uint yr(ak* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	/// <summary>
	/// Sets a CSclDA iterator to address 0.
	/// </summary>
	[SpecialName]
	public static unsafe ak.iterator* ys(ak.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Yields the CSclDA slot at the iterator's address.
	/// </summary>
	public static unsafe CSclDA** yt(ak.iterator* iter)
	{
		return (CSclDA**)(*(int*)iter);
	}

	/// <summary>
	/// Moves a CSclDA iterator to the next slot by adding 4.
	/// </summary>
	public static unsafe ak.iterator* yu(ak.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Loop-continue test for CSclDA iterators: true while the addresses differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool yv(ak.const_iterator* _Left, ak.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Zeroes offsets 4, 8 and 12 of the block holding CSclFCDA slots; offset 0 keeps whatever it
	/// held.
	/// </summary>
	[SpecialName]
	public static unsafe al* yw(al* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclFCDA slot storage: delete only when the start is nonzero, then all three words
	/// are set to 0.
	/// </summary>
	public static unsafe void yx(al* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclFCDA slots, from offset 4.
	/// </summary>
	public static unsafe al.iterator* yy(al* vector, al.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclFCDA slots, from offset 8.
	/// </summary>
	public static unsafe al.iterator* yz(al* vector, al.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclFCDA slots, giving 0 when no start address is set.
	/// </summary>
	public static unsafe uint za(al* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe al.iterator* zb(al.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the current CSclFCDA slot as CSclFCDA**.
	/// </summary>
	public static unsafe CSclFCDA** zc(al.iterator* iter)
	{
		return (CSclFCDA**)(*(int*)iter);
	}

	/// <summary>
	/// Advances a CSclFCDA iterator by one 4-byte slot.
	/// </summary>
	public static unsafe al.iterator* zd(al.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// True while two CSclFCDA iterators hold different addresses.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ze(al.const_iterator* _Left, al.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Initializes the block of CSclLNodeType slots to empty by zeroing its three address words.
	/// </summary>
	[SpecialName]
	public static unsafe am* zf(am* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Frees the CSclLNodeType slot run and leaves the block empty, so a repeated call skips
	/// delete.
	/// </summary>
	public static unsafe void zg(am* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclLNodeType slots.
	/// </summary>
	public static unsafe am.iterator* zh(am* vector, am.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclLNodeType slots.
	/// </summary>
	public static unsafe am.iterator* zi(am* vector, am.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclLNodeType slots; an empty run with start and end both 0x4000 would give 0
	/// &gt;&gt; 2 = 0.
	/// </summary>
	public static unsafe uint zj(am* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe am.iterator* zk(am.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Reads the CSclLNodeType slot at the iterator.
	/// </summary>
	public static unsafe CSclLNodeType** zl(am.iterator* iter)
	{
		return (CSclLNodeType**)(*(int*)iter);
	}

	/// <summary>
	/// Steps to the next CSclLNodeType slot.
	/// </summary>
	public static unsafe am.iterator* zm(am.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclLNodeType iterators by address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool zn(am.const_iterator* _Left, am.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclDOType slots by zeroing offsets 4, 8 and 12.
	/// </summary>
	[SpecialName]
	public static unsafe an* zo(an* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclDOType slot storage in the shared read, delete, zero order.
	/// </summary>
	public static unsafe void zp(an* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclDOType slots.
	/// </summary>
	public static unsafe an.iterator* zq(an* vector, an.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclDOType slots.
	/// </summary>
	public static unsafe an.iterator* zr(an* vector, an.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclDOType slots as (end - start) &gt;&gt; 2, or 0 when start is 0.
	/// </summary>
	public static unsafe uint zs(an* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe an.iterator* zt(an.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclDOType slot at the iterator.
	/// </summary>
	public static unsafe CSclDOType** zu(an.iterator* iter)
	{
		return (CSclDOType**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclDOType slot.
	/// </summary>
	public static unsafe an.iterator* zv(an.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclDOType iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool zw(an.const_iterator* _Left, an.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclDAType slots.
	/// </summary>
	[SpecialName]
	public static unsafe ao* zx(ao* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclDAType slot storage, then zeroes the three words.
	/// </summary>
	public static unsafe void zy(ao* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclDAType slots.
	/// </summary>
	public static unsafe ao.iterator* zz(ao* vector, ao.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclDAType slots.
	/// </summary>
	public static unsafe ao.iterator* aaa(ao* vector, ao.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclDAType slots; start 0x5000 and end 0x5008 give 2.
	/// </summary>
	public static unsafe uint aab(ao* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe ao.iterator* aac(ao.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclDAType slot at the iterator.
	/// </summary>
	public static unsafe CSclDAType** aad(ao.iterator* iter)
	{
		return (CSclDAType**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclDAType slot.
	/// </summary>
	public static unsafe ao.iterator* aae(ao.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclDAType iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool aaf(ao.const_iterator* _Left, ao.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclEnumType slots.
	/// </summary>
	[SpecialName]
	public static unsafe ap* aag(ap* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclEnumType slot storage.
	/// </summary>
	public static unsafe void aah(ap* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclEnumType slots.
	/// </summary>
	public static unsafe ap.iterator* aai(ap* vector, ap.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclEnumType slots.
	/// </summary>
	public static unsafe ap.iterator* aaj(ap* vector, ap.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclEnumType slots.
	/// </summary>
	public static unsafe uint aak(ap* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe ap.iterator* aal(ap.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclEnumType slot at the iterator.
	/// </summary>
	public static unsafe CSclEnumType** aam(ap.iterator* iter)
	{
		return (CSclEnumType**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclEnumType slot.
	/// </summary>
	public static unsafe ap.iterator* aan(ap.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclEnumType iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool aao(ap.const_iterator* _Left, ap.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclEnumVal slots.
	/// </summary>
	[SpecialName]
	public static unsafe aq* aap(aq* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclEnumVal slot storage.
	/// </summary>
	public static unsafe void aaq(aq* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclEnumVal slots.
	/// </summary>
	public static unsafe aq.iterator* aar(aq* vector, aq.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclEnumVal slots.
	/// </summary>
	public static unsafe aq.iterator* aas(aq* vector, aq.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclEnumVal slots.
	/// </summary>
	public static unsafe uint aat(aq* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe aq.iterator* aau(aq.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclEnumVal slot at the iterator.
	/// </summary>
	public static unsafe CSclEnumVal** aav(aq.iterator* iter)
	{
		return (CSclEnumVal**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclEnumVal slot.
	/// </summary>
	public static unsafe aq.iterator* aaw(aq.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclEnumVal iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool aax(aq.const_iterator* _Left, aq.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclSubFunction slots.
	/// </summary>
	[SpecialName]
	public static unsafe ar* aay(ar* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclSubFunction slot storage.
	/// </summary>
	public static unsafe void aaz(ar* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclSubFunction slots.
	/// </summary>
	public static unsafe ar.iterator* aba(ar* vector, ar.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclSubFunction slots.
	/// </summary>
	public static unsafe ar.iterator* abb(ar* vector, ar.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclSubFunction slots.
	/// </summary>
	public static unsafe uint abc(ar* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe ar.iterator* abd(ar.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclSubFunction slot at the iterator.
	/// </summary>
	public static unsafe CSclSubFunction** abe(ar.iterator* iter)
	{
		return (CSclSubFunction**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclSubFunction slot.
	/// </summary>
	public static unsafe ar.iterator* abf(ar.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclSubFunction iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool abg(ar.const_iterator* _Left, ar.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclIEDName slots.
	/// </summary>
	[SpecialName]
	public static unsafe at* abh(at* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclIEDName slot storage.
	/// </summary>
	public static unsafe void abi(at* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclIEDName slots.
	/// </summary>
	public static unsafe at.iterator* abj(at* vector, at.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclIEDName slots.
	/// </summary>
	public static unsafe at.iterator* abk(at* vector, at.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclIEDName slots.
	/// </summary>
	public static unsafe uint abl(at* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe at.iterator* abm(at.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclIEDName slot at the iterator.
	/// </summary>
	public static unsafe CSclIEDName** abn(at.iterator* iter)
	{
		return (CSclIEDName**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclIEDName slot.
	/// </summary>
	public static unsafe at.iterator* abo(at.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclIEDName iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool abp(at.const_iterator* _Left, at.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclHitem slots.
	/// </summary>
	[SpecialName]
	public static unsafe au* abq(au* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclHitem slot storage.
	/// </summary>
	public static unsafe void abr(au* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclHitem slots.
	/// </summary>
	public static unsafe au.iterator* abs(au* vector, au.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclHitem slots.
	/// </summary>
	public static unsafe au.iterator* abt(au* vector, au.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclHitem slots.
	/// </summary>
	public static unsafe uint abu(au* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe au.iterator* abv(au.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclHitem slot at the iterator.
	/// </summary>
	public static unsafe CSclHitem** abw(au.iterator* iter)
	{
		return (CSclHitem**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclHitem slot.
	/// </summary>
	public static unsafe au.iterator* abx(au.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclHitem iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool aby(au.const_iterator* _Left, au.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclAccessPoint slots.
	/// </summary>
	[SpecialName]
	public static unsafe av* abz(av* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclAccessPoint slot storage.
	/// </summary>
	public static unsafe void aca(av* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclAccessPoint slots.
	/// </summary>
	public static unsafe av.iterator* acb(av* vector, av.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclAccessPoint slots.
	/// </summary>
	public static unsafe av.iterator* acc(av* vector, av.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclAccessPoint slots.
	/// </summary>
	public static unsafe uint acd(av* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe av.iterator* ace(av.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclAccessPoint slot at the iterator.
	/// </summary>
	public static unsafe CSclAccessPoint** acf(av.iterator* iter)
	{
		return (CSclAccessPoint**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclAccessPoint slot.
	/// </summary>
	public static unsafe av.iterator* acg(av.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclAccessPoint iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ach(av.const_iterator* _Left, av.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclExtRef slots.
	/// </summary>
	[SpecialName]
	public static unsafe aw* aci(aw* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclExtRef slot storage.
	/// </summary>
	public static unsafe void acj(aw* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclExtRef slots.
	/// </summary>
	public static unsafe aw.iterator* ack(aw* vector, aw.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclExtRef slots.
	/// </summary>
	public static unsafe aw.iterator* acl(aw* vector, aw.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclExtRef slots.
	/// </summary>
	public static unsafe uint acm(aw* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe aw.iterator* acn(aw.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclExtRef slot at the iterator.
	/// </summary>
	public static unsafe CSclExtRef** aco(aw.iterator* iter)
	{
		return (CSclExtRef**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclExtRef slot.
	/// </summary>
	public static unsafe aw.iterator* acp(aw.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclExtRef iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool acq(aw.const_iterator* _Left, aw.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclLNBase slots.
	/// </summary>
	[SpecialName]
	public static unsafe ax* acr(ax* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclLNBase slot storage.
	/// </summary>
	public static unsafe void acs(ax* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclLNBase slots.
	/// </summary>
	public static unsafe ax.iterator* act(ax* vector, ax.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclLNBase slots.
	/// </summary>
	public static unsafe ax.iterator* acu(ax* vector, ax.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclLNBase slots.
	/// </summary>
	public static unsafe uint acv(ax* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	[SpecialName]
	public static unsafe ax.iterator* acw(ax.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclLNBase slot at the iterator.
	/// </summary>
	public static unsafe CSclLNBase** acx(ax.iterator* iter)
	{
		return (CSclLNBase**)(*(int*)iter);
	}

	/// <summary>
	/// Advances to the next CSclLNBase slot.
	/// </summary>
	public static unsafe ax.iterator* acy(ax.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}

	/// <summary>
	/// Inequality of CSclLNBase iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool acz(ax.const_iterator* _Left, ax.const_iterator* _Right)
	{
		int result;
		if (*(int*)_Left == *(int*)_Right)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Empties the block of CSclGSEControl slots.
	/// </summary>
	[SpecialName]
	public static unsafe ay* ada(ay* vector)
	{
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases CSclGSEControl slot storage.
	/// </summary>
	public static unsafe void adb(ay* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		if (num != 0u)
		{
			Module.delete((void*)num);
		}
		*(int*)((uint)vector + (uint)4) = 0;
		*(int*)((uint)vector + (uint)8) = 0;
		*(int*)((uint)vector + (uint)12) = 0;
	}

	/// <summary>
	/// Begin iterator for CSclGSEControl slots.
	/// </summary>
	public static unsafe ay.iterator* adc(ay* vector, ay.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)4);
		return iter;
	}

	/// <summary>
	/// End iterator for CSclGSEControl slots.
	/// </summary>
	public static unsafe ay.iterator* ade(ay* vector, ay.iterator* iter)
	{
		*(int*)iter = *(int*)((uint)vector + (uint)8);
		return iter;
	}

	/// <summary>
	/// Counts CSclGSEControl slots; start 0x6000 and end 0x6014 give 20 &gt;&gt; 2 = 5.
	/// </summary>
	public static unsafe uint adf(ay* vector)
	{
		uint num = (uint)(*(int*)((uint)vector + (uint)4));
		int result;
		if (num == 0u)
		{
			result = 0;
		}
		else
		{
			result = (*(int*)((uint)vector + (uint)8) - (int)num >> 2);
		}
		return (uint)result;
	}

	/// <summary>
	/// Sets a CSclGSEControl iterator to address 0.
	/// </summary>
	[SpecialName]
	public static unsafe ay.iterator* adg(ay.iterator* iter)
	{
		*(int*)iter = 0;
		return iter;
	}

	/// <summary>
	/// Returns the CSclGSEControl slot at the iterator.
	/// </summary>
	public static unsafe CSclGSEControl** adh(ay.iterator* iter)
	{
		return (CSclGSEControl**)(*(int*)iter);
	}

	/// <summary>
	/// Advances a CSclGSEControl iterator by 4 bytes; this group has no comparison helper, so the
	/// loop needs another way to detect the end address.
	/// </summary>
	public static unsafe ay.iterator* adi(ay.iterator* iter)
	{
		*(int*)iter = *(int*)iter + 4;
		return iter;
	}
}
