/*
 * Reads native objects at byte offsets: it gets message text and a code from two error kinds,
 * tears down and optionally frees an XML parser, and tests a status byte on three sentry kinds. It
 * also gives fifteen array kinds the same construct, tidy, begin, end, size and iterator
 * operations, plus one extra constructor. Each array keeps 32-bit words at offsets 4, 8 and 12,
 * with the first element address at 4 and the end address at 8. Elements are 4-byte pointers, so
 * an iterator is one address stepped by 4. Construct must come before other calls, and Tidy frees
 * the block and restores the constructed state.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Siemens.Garlalin.Scl;
using Siemens.Garlalin.XmlParser;

internal partial class Module
{
	/// <summary>
	/// Implemented natively, as the extern and Unmanaged markings show, and
	/// SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on each call;
	/// LogicErrorWhat passes it a string found 12 bytes into an error object.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* StringCStr(std.f* text);

	/// <summary>
	/// Native release routine called by every Tidy method, each with a non-zero address only, and
	/// by XmlParserDeletingDestruct when bit 0 of its flags is set.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* memory);

	/// <summary>
	/// Native teardown of the parser object; XmlParserDeletingDestruct pairs it with a separate,
	/// optional delete of the parser's memory.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void XmlParserDestruct(CXmlParser* parser);

	/// <summary>
	/// Treats the bytes at offset 12 of the error object as the string and hands that address to
	/// StringCStr; nothing checks the pointer or the layout, so the caller must pass a live object
	/// that has the string at that offset.
	/// </summary>
	public static unsafe sbyte* LogicErrorWhat(std.logic_error* error)
	{
		return StringCStr((std.f*)((byte*)error + 12));
	}

	/// <summary>
	/// Returns the 32-bit integer stored 40 bytes into the error object, unchanged; there is no
	/// null or layout check, so the pointer must refer to a live object of that shape.
	/// </summary>
	public static unsafe int SclErrorCode(scl_error* error)
	{
		return *(int*)((byte*)error + 40);
	}

	/// <summary>
	/// Runs the parser's teardown and then, depending on the lowest bit of flags, also frees its
	/// memory. Example: flags = 1 or 3 tears down and frees; flags = 0 or 2 only tears down and
	/// leaves the memory to its owner.
	/// </summary>
	public static unsafe void* XmlParserDeletingDestruct(CXmlParser* parser, uint flags)
	{
		// Teardown runs first, while the memory is still allocated; swapping the two calls would
		// leave XmlParserDestruct working on memory that delete has already given back.
		XmlParserDestruct(parser);
		// Only bit 0 is tested, so the other bits of flags have no effect here.
		if ((flags & 1) != 0)
		{
			delete(parser);
		}
		// The same address is returned whichever branch ran; after a delete it no longer refers to
		// a live object and must not be dereferenced.
		return parser;
	}

	[SpecialName]
	public static unsafe std.c* CCopyConstruct(std.c* target, std.c* source)
	{
		return target;
	}

	[SpecialName]
	public static unsafe std.e* ECopyConstruct(std.e* target, std.e* source)
	{
		return target;
	}

	/// <summary>
	/// True when the byte at offset 4 of the sentry is non-zero; the MarshalAs U1 return attribute
	/// marshals the result as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool LSentryIsOk(std.l.sentry* sentry)
	{
		return *(byte*)((byte*)sentry + 4) != 0;
	}

	/// <summary>
	/// Same offset-4 byte test as LSentryIsOk, applied to std.n.sentry.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool NSentryIsOk(std.n.sentry* sentry)
	{
		return *(byte*)((byte*)sentry + 4) != 0;
	}

	/// <summary>
	/// Identical offset-4 test for std.o.sentry; a change to the flag's offset has to be made in
	/// all three sentry methods.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool OSentryIsOk(std.o.sentry* sentry)
	{
		return *(byte*)((byte*)sentry + 4) != 0;
	}

	/// <summary>
	/// Puts the array in its empty state by zeroing the words at offsets 4, 8 and 12, and leaves
	/// offset 0 as it is. Afterwards PrivateVectorSize returns 0, Begin equals End, and
	/// PrivateVectorTidy finds nothing to free.
	/// </summary>
	[SpecialName]
	public static unsafe std.r* PrivateVectorConstruct(std.r* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	/// <summary>
	/// Frees the slot block, if there is one, then zeroes all three words, so the array is empty
	/// again and a repeated Tidy does nothing. Only the block holding the 4-byte slots is released;
	/// the CSclPrivate objects the slots point to are not touched here.
	/// </summary>
	public static unsafe void PrivateVectorTidy(std.r* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		// A zero start address means no block is held, so delete is skipped.
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	/// <summary>
	/// Copies the start address at offset 4 into the caller's iterator and returns that iterator;
	/// on an empty array the address is 0, equal to what End gives.
	/// </summary>
	public static unsafe std.r.iterator* PrivateVectorBegin(std.r* vector, std.r.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	/// <summary>
	/// Copies the end address at offset 8, one slot past the last element, so a loop stops when
	/// PrivateIteratorNotEqual reports false.
	/// </summary>
	public static unsafe std.r.iterator* PrivateVectorEnd(std.r* vector, std.r.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	/// <summary>
	/// Counts elements as the byte distance from start to end divided by 4, the slot size; a zero
	/// start short-circuits to 0 without reading the end word.
	/// </summary>
	public static unsafe uint PrivateVectorSize(std.r* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			// Subtraction binds tighter than the shift, so this is (end - first) >> 2. Example:
			// start 0x2000 and end 0x2010 are 16 bytes apart, and 16 >> 2 gives 4 elements.
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	/// <summary>
	/// Sets the iterator's address to 0, so it compares equal to Begin and End of an empty array.
	/// </summary>
	[SpecialName]
	public static unsafe std.r.iterator* PrivateIteratorConstruct(std.r.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	/// <summary>
	/// Reinterprets the stored 32-bit address as a pointer to one slot, from which the caller reads
	/// the CSclPrivate pointer; nothing checks that the iterator lies before End.
	/// </summary>
	public static unsafe CSclPrivate** PrivateIteratorDereference(std.r.iterator* iterator)
	{
		return *(CSclPrivate***)iterator;
	}

	/// <summary>
	/// Moves to the next slot by adding 4 bytes, the same element size that Size divides by; two
	/// increments from 0x2000 reach 0x2008.
	/// </summary>
	public static unsafe std.r.iterator* PrivateIteratorIncrement(std.r.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	/// <summary>
	/// Returns true when the stored addresses differ. Begin and End of an empty array are both 0
	/// and compare equal, so a loop over such an array runs zero times.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool PrivateIteratorNotEqual(std.r.const_iterator* left, std.r.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Same three-word layout as the CSclPrivate array, zeroed here so LnVectorSize returns 0 and
	/// LnVectorTidy skips delete.
	/// </summary>
	[SpecialName]
	public static unsafe std.u* LnVectorConstruct(std.u* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void LnVectorTidy(std.u* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.u.iterator* LnVectorBegin(std.u* vector, std.u.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.u.iterator* LnVectorEnd(std.u* vector, std.u.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint LnVectorSize(std.u* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			// Example: with start 0x3000 and end 0x3004 the difference is 4, and 4 >> 2 gives one
			// CSclLN slot.
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.u.iterator* LnIteratorConstruct(std.u.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	/// <summary>
	/// Yields the address of the current slot, whose content is a CSclLN pointer; dereferencing an
	/// iterator equal to End reads past the last element.
	/// </summary>
	public static unsafe CSclLN** LnIteratorDereference(std.u.iterator* iterator)
	{
		return *(CSclLN***)iterator;
	}

	public static unsafe std.u.iterator* LnIteratorIncrement(std.u.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool LnIteratorNotEqual(std.u.const_iterator* left, std.u.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Empties a std.v array by zeroing offsets 4, 8 and 12; its slots hold CSclP pointers, read
	/// through PIteratorDereference.
	/// </summary>
	[SpecialName]
	public static unsafe std.v* PVectorConstruct(std.v* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	/// <summary>
	/// After this call PVectorBegin and PVectorEnd both yield 0, so an iteration started afterwards
	/// takes no steps.
	/// </summary>
	public static unsafe void PVectorTidy(std.v* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.v.iterator* PVectorBegin(std.v* vector, std.v.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.v.iterator* PVectorEnd(std.v* vector, std.v.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint PVectorSize(std.v* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.v.iterator* PIteratorConstruct(std.v.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclP** PIteratorDereference(std.v.iterator* iterator)
	{
		return *(CSclP***)iterator;
	}

	/// <summary>
	/// Adds 4 to the address. Starting from PVectorBegin, n increments land on slot n, and
	/// PVectorSize increments reach PVectorEnd.
	/// </summary>
	public static unsafe std.v.iterator* PIteratorIncrement(std.v.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool PIteratorNotEqual(std.v.const_iterator* left, std.v.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Same empty-state setup for the std.w array, whose slots hold CSclVal pointers.
	/// </summary>
	[SpecialName]
	public static unsafe std.w* ValVectorConstruct(std.w* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void ValVectorTidy(std.w* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.w.iterator* ValVectorBegin(std.w* vector, std.w.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.w.iterator* ValVectorEnd(std.w* vector, std.w.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	/// <summary>
	/// When the start word is 0 the result is 0 whatever the end word holds; otherwise three slots,
	/// for example, span 12 bytes and give 12 &gt;&gt; 2 = 3.
	/// </summary>
	public static unsafe uint ValVectorSize(std.w* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.w.iterator* ValIteratorConstruct(std.w.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclVal** ValIteratorDereference(std.w.iterator* iterator)
	{
		return *(CSclVal***)iterator;
	}

	public static unsafe std.w.iterator* ValIteratorIncrement(std.w.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	/// <summary>
	/// Only the first 32-bit word of each iterator is compared, and that word is the whole iterator
	/// state used by these methods.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ValIteratorNotEqual(std.w.const_iterator* left, std.w.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Empty-state constructor for the std.x array of CSclLNode pointers; offset 0 is not written.
	/// </summary>
	[SpecialName]
	public static unsafe std.x* LNodeVectorConstruct(std.x* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	/// <summary>
	/// Releases the slot block but leaves every CSclLNode the slots pointed to untouched; zeroing
	/// the words afterwards keeps a second call from freeing the same address.
	/// </summary>
	public static unsafe void LNodeVectorTidy(std.x* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.x.iterator* LNodeVectorBegin(std.x* vector, std.x.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.x.iterator* LNodeVectorEnd(std.x* vector, std.x.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint LNodeVectorSize(std.x* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	/// <summary>
	/// An iterator built here holds 0 until LNodeVectorBegin or LNodeVectorEnd overwrites it.
	/// </summary>
	[SpecialName]
	public static unsafe std.x.iterator* LNodeIteratorConstruct(std.x.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclLNode** LNodeIteratorDereference(std.x.iterator* iterator)
	{
		return *(CSclLNode***)iterator;
	}

	public static unsafe std.x.iterator* LNodeIteratorIncrement(std.x.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool LNodeIteratorNotEqual(std.x.const_iterator* left, std.x.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Zeroes the std.y array, whose slots store CSclPowerTransformer pointers.
	/// </summary>
	[SpecialName]
	public static unsafe std.y* PowerTransformerVectorConstruct(std.y* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	/// <summary>
	/// Calling PowerTransformerVectorSize after this returns 0, because the start word is zero
	/// again.
	/// </summary>
	public static unsafe void PowerTransformerVectorTidy(std.y* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.y.iterator* PowerTransformerVectorBegin(std.y* vector, std.y.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.y.iterator* PowerTransformerVectorEnd(std.y* vector, std.y.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint PowerTransformerVectorSize(std.y* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.y.iterator* PowerTransformerIteratorConstruct(std.y.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	/// <summary>
	/// Returns the slot address itself, so writing through the result replaces the
	/// CSclPowerTransformer pointer stored in the array.
	/// </summary>
	public static unsafe CSclPowerTransformer** PowerTransformerIteratorDereference(std.y.iterator* iterator)
	{
		return *(CSclPowerTransformer***)iterator;
	}

	public static unsafe std.y.iterator* PowerTransformerIteratorIncrement(std.y.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool PowerTransformerIteratorNotEqual(std.y.const_iterator* left, std.y.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Constructor for the std.z array of CSclGeneralEquipment pointers. It must run before
	/// GeneralEquipmentVectorTidy, because Tidy frees whatever non-zero address sits at offset 4.
	/// </summary>
	[SpecialName]
	public static unsafe std.z* GeneralEquipmentVectorConstruct(std.z* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void GeneralEquipmentVectorTidy(std.z* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.z.iterator* GeneralEquipmentVectorBegin(std.z* vector, std.z.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.z.iterator* GeneralEquipmentVectorEnd(std.z* vector, std.z.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	/// <summary>
	/// Counts 4-byte slots; for example, end 0x4018 minus start 0x4000 is 24, and 24 &gt;&gt; 2
	/// gives 6.
	/// </summary>
	public static unsafe uint GeneralEquipmentVectorSize(std.z* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.z.iterator* GeneralEquipmentIteratorConstruct(std.z.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclGeneralEquipment** GeneralEquipmentIteratorDereference(std.z.iterator* iterator)
	{
		return *(CSclGeneralEquipment***)iterator;
	}

	public static unsafe std.z.iterator* GeneralEquipmentIteratorIncrement(std.z.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool GeneralEquipmentIteratorNotEqual(std.z.const_iterator* left, std.z.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Empty-state constructor for std.aa, whose slots hold CSclConductingEquipment pointers.
	/// </summary>
	[SpecialName]
	public static unsafe std.aa* ConductingEquipmentVectorConstruct(std.aa* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void ConductingEquipmentVectorTidy(std.aa* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	/// <summary>
	/// Yields the start word, which is 0 for an array that holds no block.
	/// </summary>
	public static unsafe std.aa.iterator* ConductingEquipmentVectorBegin(std.aa* vector, std.aa.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.aa.iterator* ConductingEquipmentVectorEnd(std.aa* vector, std.aa.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint ConductingEquipmentVectorSize(std.aa* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.aa.iterator* ConductingEquipmentIteratorConstruct(std.aa.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclConductingEquipment** ConductingEquipmentIteratorDereference(std.aa.iterator* iterator)
	{
		return *(CSclConductingEquipment***)iterator;
	}

	/// <summary>
	/// Adds 4 to step one CSclConductingEquipment pointer forward.
	/// </summary>
	public static unsafe std.aa.iterator* ConductingEquipmentIteratorIncrement(std.aa.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ConductingEquipmentIteratorNotEqual(std.aa.const_iterator* left, std.aa.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Sets up std.ab, the array of CSclConnectivityNode pointers, with all three words at 0.
	/// </summary>
	[SpecialName]
	public static unsafe std.ab* ConnectivityNodeVectorConstruct(std.ab* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	/// <summary>
	/// Frees the block at offset 4 when one is present, then zeroes offsets 4, 8 and 12, restoring
	/// what ConnectivityNodeVectorConstruct produced.
	/// </summary>
	public static unsafe void ConnectivityNodeVectorTidy(std.ab* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.ab.iterator* ConnectivityNodeVectorBegin(std.ab* vector, std.ab.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.ab.iterator* ConnectivityNodeVectorEnd(std.ab* vector, std.ab.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint ConnectivityNodeVectorSize(std.ab* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.ab.iterator* ConnectivityNodeIteratorConstruct(std.ab.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclConnectivityNode** ConnectivityNodeIteratorDereference(std.ab.iterator* iterator)
	{
		return *(CSclConnectivityNode***)iterator;
	}

	public static unsafe std.ab.iterator* ConnectivityNodeIteratorIncrement(std.ab.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	/// <summary>
	/// Returns false when both iterators carry the same address, which ends a loop that runs from
	/// ConnectivityNodeVectorBegin to ConnectivityNodeVectorEnd.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ConnectivityNodeIteratorNotEqual(std.ab.const_iterator* left, std.ab.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Empties std.ac, the array of CSclSubNetwork pointers.
	/// </summary>
	[SpecialName]
	public static unsafe std.ac* SubNetworkVectorConstruct(std.ac* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void SubNetworkVectorTidy(std.ac* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.ac.iterator* SubNetworkVectorBegin(std.ac* vector, std.ac.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.ac.iterator* SubNetworkVectorEnd(std.ac* vector, std.ac.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	/// <summary>
	/// The count agrees with SubNetworkIteratorIncrement: each unit of the result is one 4-byte
	/// step from Begin toward End.
	/// </summary>
	public static unsafe uint SubNetworkVectorSize(std.ac* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.ac.iterator* SubNetworkIteratorConstruct(std.ac.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	/// <summary>
	/// Gives the slot holding the current CSclSubNetwork pointer, not the object itself.
	/// </summary>
	public static unsafe CSclSubNetwork** SubNetworkIteratorDereference(std.ac.iterator* iterator)
	{
		return *(CSclSubNetwork***)iterator;
	}

	public static unsafe std.ac.iterator* SubNetworkIteratorIncrement(std.ac.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool SubNetworkIteratorNotEqual(std.ac.const_iterator* left, std.ac.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Zeroes the std.ad array of CSclTerminal pointers.
	/// </summary>
	[SpecialName]
	public static unsafe std.ad* TerminalVectorConstruct(std.ad* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void TerminalVectorTidy(std.ad* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.ad.iterator* TerminalVectorBegin(std.ad* vector, std.ad.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	/// <summary>
	/// Copies the end word at offset 8, the stop point for a loop driven by
	/// TerminalIteratorIncrement.
	/// </summary>
	public static unsafe std.ad.iterator* TerminalVectorEnd(std.ad* vector, std.ad.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint TerminalVectorSize(std.ad* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.ad.iterator* TerminalIteratorConstruct(std.ad.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclTerminal** TerminalIteratorDereference(std.ad.iterator* iterator)
	{
		return *(CSclTerminal***)iterator;
	}

	public static unsafe std.ad.iterator* TerminalIteratorIncrement(std.ad.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	/// <summary>
	/// Compares raw addresses, so two iterators taken from different std.ad arrays compare unequal
	/// unless both are 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool TerminalIteratorNotEqual(std.ad.const_iterator* left, std.ad.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Empty-state constructor for std.ae, whose slots hold CSclSubEquipment pointers.
	/// </summary>
	[SpecialName]
	public static unsafe std.ae* SubEquipmentVectorConstruct(std.ae* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void SubEquipmentVectorTidy(std.ae* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.ae.iterator* SubEquipmentVectorBegin(std.ae* vector, std.ae.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.ae.iterator* SubEquipmentVectorEnd(std.ae* vector, std.ae.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint SubEquipmentVectorSize(std.ae* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.ae.iterator* SubEquipmentIteratorConstruct(std.ae.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	/// <summary>
	/// Gives the slot of the current CSclSubEquipment pointer; the iterator must lie between Begin
	/// inclusive and End exclusive for the slot to belong to the array.
	/// </summary>
	public static unsafe CSclSubEquipment** SubEquipmentIteratorDereference(std.ae.iterator* iterator)
	{
		return *(CSclSubEquipment***)iterator;
	}

	public static unsafe std.ae.iterator* SubEquipmentIteratorIncrement(std.ae.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool SubEquipmentIteratorNotEqual(std.ae.const_iterator* left, std.ae.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Zeroes the std.af array, whose slots hold CSclGSE pointers.
	/// </summary>
	[SpecialName]
	public static unsafe std.af* GseVectorConstruct(std.af* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void GseVectorTidy(std.af* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.af.iterator* GseVectorBegin(std.af* vector, std.af.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.af.iterator* GseVectorEnd(std.af* vector, std.af.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	/// <summary>
	/// Example: an array with 0 at offset 4 reports 0 even if offset 8 were non-zero, because the
	/// end word is not read in that case.
	/// </summary>
	public static unsafe uint GseVectorSize(std.af* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.af.iterator* GseIteratorConstruct(std.af.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclGSE** GseIteratorDereference(std.af.iterator* iterator)
	{
		return *(CSclGSE***)iterator;
	}

	/// <summary>
	/// Advances by one 4-byte CSclGSE slot.
	/// </summary>
	public static unsafe std.af.iterator* GseIteratorIncrement(std.af.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool GseIteratorNotEqual(std.af.const_iterator* left, std.af.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Zeroes the std.ag array of CSclSMV pointers.
	/// </summary>
	[SpecialName]
	public static unsafe std.ag* SmvVectorConstruct(std.ag* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	public static unsafe void SmvVectorTidy(std.ag* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.ag.iterator* SmvVectorBegin(std.ag* vector, std.ag.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.ag.iterator* SmvVectorEnd(std.ag* vector, std.ag.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	/// <summary>
	/// Reads the start word first, and reads the end word only when the start is non-zero.
	/// </summary>
	public static unsafe uint SmvVectorSize(std.ag* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.ag.iterator* SmvIteratorConstruct(std.ag.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	public static unsafe CSclSMV** SmvIteratorDereference(std.ag.iterator* iterator)
	{
		return *(CSclSMV***)iterator;
	}

	/// <summary>
	/// Steps to the next CSclSMV slot by adding 4.
	/// </summary>
	public static unsafe std.ag.iterator* SmvIteratorIncrement(std.ag.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool SmvIteratorNotEqual(std.ag.const_iterator* left, std.ag.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Zeroes std.ah, the array of CSclPhysConn pointers, leaving offset 0 as it was.
	/// </summary>
	[SpecialName]
	public static unsafe std.ah* PhysConnVectorConstruct(std.ah* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}

	/// <summary>
	/// Restores the freshly constructed state, so PhysConnVectorBegin and PhysConnVectorEnd both
	/// give 0 afterwards.
	/// </summary>
	public static unsafe void PhysConnVectorTidy(std.ah* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
	}

	public static unsafe std.ah.iterator* PhysConnVectorBegin(std.ah* vector, std.ah.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 4);
		return result;
	}

	public static unsafe std.ah.iterator* PhysConnVectorEnd(std.ah* vector, std.ah.iterator* result)
	{
		*(int*)result = *(int*)((byte*)vector + 8);
		return result;
	}

	public static unsafe uint PhysConnVectorSize(std.ah* vector)
	{
		uint first = (uint)(*(int*)((byte*)vector + 4));
		int count;
		if (first == 0)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((byte*)vector + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	[SpecialName]
	public static unsafe std.ah.iterator* PhysConnIteratorConstruct(std.ah.iterator* iterator)
	{
		*(int*)iterator = 0;
		return iterator;
	}

	/// <summary>
	/// Gives the address of the current CSclPhysConn slot; writing through it changes the array's
	/// content.
	/// </summary>
	public static unsafe CSclPhysConn** PhysConnIteratorDereference(std.ah.iterator* iterator)
	{
		return *(CSclPhysConn***)iterator;
	}

	public static unsafe std.ah.iterator* PhysConnIteratorIncrement(std.ah.iterator* iterator)
	{
		*(int*)iterator = *(int*)iterator + 4;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool PhysConnIteratorNotEqual(std.ah.const_iterator* left, std.ah.const_iterator* right)
	{
		int result;
		if (*(int*)left == *(int*)right)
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
	/// Zeroes offsets 4, 8 and 12 of a std.ai object in the same way as the other array
	/// constructors, leaving offset 0 untouched, and returns the same pointer.
	/// </summary>
	[SpecialName]
	public static unsafe std.ai* AiVectorConstruct(std.ai* vector)
	{
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		*(int*)((byte*)vector + 12) = 0;
		return vector;
	}
}
