/*
 * Static helpers read and write fields of native SCL objects at fixed byte offsets, and manage
 * buffers described by three 32-bit addresses at offsets 4, 8 and 12 of their owner: start, used
 * end and capacity end. Each buffer family follows one cycle. A constructor zeros the three words,
 * and a reserve routine allocates capacity × element size bytes with @new and points start and
 * used end at the block. Begin and end helpers copy a word into a one-word iterator, size divides
 * the used span by the element size, and a release routine frees start with delete and zeros all
 * three words again. Element sizes are 4 for CSclRef* and int entries, 12 for tSclDALink and 8 for
 * tSclFCDA, and iterators step by the same amounts. Other helpers walk tree nodes by offset and
 * compare int keys, and bpr removes the managed Scl wrapper registered for a native address.
 */
using System;
using System.Runtime.InteropServices;
using Siemens.Garlalin.Scl;
using Siemens.Garlalin.SclNET;

internal partial class Module
{
    public static unsafe std._Scalar_ptr_iterator_tag bpl(CSclLogControl** __unnamed000, CSclLogControl** __unnamed001)
    {
        // The tag has no data. Only its type matters, because it is what selects the four-argument
        // overloads such as bnl and bnn.
        std._Scalar_ptr_iterator_tag tag;
        return tag;
    }

    /// <summary>
    /// Empty body, so a call leaves the pointer range and the allocator argument unchanged.
    /// </summary>
    public static unsafe void bnl(CSclLogControl** _First, CSclLogControl** _Last, std.ek* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    public static unsafe std._Scalar_ptr_iterator_tag bpm(CSclDOI** __unnamed000, CSclDOI** __unnamed001)
    {
        std._Scalar_ptr_iterator_tag tag;
        return tag;
    }

    public static unsafe void bnn(CSclDOI** _First, CSclDOI** _Last, std.el* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    /// <summary>
    /// Reads the 32-bit int stored 12 bytes into the native CScl object.
    /// </summary>
    public static unsafe int bpn(CScl* self)
    {
        return ((int)(*((int*)((IntPtr)self + 12))));
    }

    /// <summary>
    /// Reads the 16-bit value at offset 8 of CScl. The int at offset 12 (bpn) lies after it, so the
    /// two fields do not overlap.
    /// </summary>
    public static unsafe ushort bpo(CScl* self)
    {
        return ((ushort)(*((ushort*)((IntPtr)self + 8))));
    }

    public static unsafe CSclContainer* bpq(CScl* self)
    {
        // The container pointer is stored as a 32-bit int at offset 4 and is turned back into a
        // pointer. This layout only holds while addresses fit in 32 bits.
        return ((CSclContainer*)(*((int*)((IntPtr)self + 4))));
    }

    public static unsafe void bpr(void* sender, CScl* apCScl)
    {
        Scl scl;
        WeakReference reference;
        Object key;
        IntPtr handle;
        handle = default(IntPtr);
        // The native address, boxed as an IntPtr, is the key under which the managed wrapper was
        // registered, so the same pointer value must be used here to find it.
        handle = new IntPtr(apCScl);
        key = ((Object)handle);
        // The `as` cast makes a missing entry, or one that is not a WeakReference, come out as
        // null, and then nothing is changed.
        reference = (Scl.s_Instances[key] as WeakReference);
        if (((Object)reference) != ((Object)null))
        {
            // The target can already have been collected even though the entry still exists. In
            // that case only the table entry is removed.
            scl = (reference.Target as Scl);
            if (((Object)scl) != ((Object)null))
            {
                // Zeroing m_pScl leaves the surviving wrapper with no native pointer, so it can no
                // longer reach this native object through that field.
                scl.m_pScl = 0;
            }

            // The entry is removed whether or not the wrapper was still alive, so a later lookup
            // for this address finds nothing.
            Scl.s_Instances.Remove(key);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe tIdStruct* bpt(tIdStruct* self)
    {
        // Only the sub-object at offset 8 is set up by ccu. The int at 0, the value at 4 and the
        // int at 36 are left exactly as they were in memory.
        ccu(((std.f*)((IntPtr)self + 8)));
        return self;
    }

    public static unsafe void bpu(tIdStruct* self)
    {
        // Tears down only the sub-object at offset 8, which is the part that bpt set up with ccu.
        ccx(((std.f*)((IntPtr)self + 8)));
    }

    /// <summary>
    /// Copies field by field instead of as one block: the int at 0, the ushort at 4, the sub-object
    /// at 8 through cdf, and the int at 36. Returning self allows chained assignment.
    /// </summary>
    public static unsafe tIdStruct* bpv(tIdStruct* self, tIdStruct* other)
    {
        *((int*)self) = (*((int*)other));
        *((ushort*)((IntPtr)self + 4)) = (*((ushort*)((IntPtr)other + 4)));
        // The sub-object is copied through cdf rather than by raw bytes, because it is set up and
        // torn down by ccu and ccx of its own.
        cdf(((std.f*)((IntPtr)self + 8)), ((std.f*)((IntPtr)other + 8)));
        *((int*)((IntPtr)self + 36)) = (*((int*)((IntPtr)other + 36)));
        return self;
    }

    public static unsafe int bpx(CSclContainer* self)
    {
        // The start address of a buffer embedded at offset 16 of CSclContainer. Its used end is at
        // 16 + 8, which is offset 24.
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 16 + 4))));
        int count;
        if ((first) == 0U)
        {
            count = 0;
        }
        else
        {
            // Each element is 4 bytes, so the byte span is shifted right by 2. For example, start
            // 0x1000 and used end 0x100C give 12 bytes, which is 3 elements.
            count = ((int)((Convert.ToInt32(*((int*)((IntPtr)self + 16 + 8)) - ((int)(first))) >> 2)));
        }

        return count;
    }

    public static unsafe UInt32 bpy(std.cm* self)
    {
        // A start of zero means no block was ever allocated, and the count is then 0 without
        // reading the used end.
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        int count;
        if ((first) == 0U)
        {
            count = 0;
        }
        else
        {
            count = ((int)((Convert.ToInt32(*((int*)((IntPtr)self + 8)) - ((int)(first))) >> 2)));
        }

        return ((UInt32)(count));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.he* bpz(std.he* self)
    {
        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
        return self;
    }

    public static unsafe void bqa(std.he* self)
    {
        // Frees the block only when one exists. The words are zeroed afterwards, so a second call
        // finds start 0 and frees nothing.
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        if ((first) != 0U)
        {
            delete(((void*)(first)));
        }

        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
    }

    /// <summary>
    /// The iterator is a single word that holds the element address. Begin copies start into it.
    /// </summary>
    public static unsafe std.he.iterator* bqb(std.he* self, std.he.iterator* result)
    {
        *((int*)result) = (*((int*)((IntPtr)self + 4)));
        return result;
    }

    /// <summary>
    /// End copies the used-end word, not the capacity end, so iteration stops after the last stored
    /// element.
    /// </summary>
    public static unsafe std.he.iterator* bqc(std.he* self, std.he.iterator* result)
    {
        *((int*)result) = (*((int*)((IntPtr)self + 8)));
        return result;
    }

    public static unsafe UInt32 bqd(std.he* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        int count;
        if ((first) == 0U)
        {
            count = 0;
        }
        else
        {
            // Element size 4: a used span of 20 bytes gives 5 entries.
            count = ((int)((Convert.ToInt32(*((int*)((IntPtr)self + 8)) - ((int)(first))) >> 2)));
        }

        return ((UInt32)(count));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.he.iterator* bqe(std.he.iterator* self)
    {
        *((int*)self) = (0);
        return self;
    }

    public static unsafe CSclRef** bqf(std.he.iterator* self)
    {
        // Dereferencing returns the stored address as a pointer to the CSclRef* slot, so callers
        // read or write that slot through it.
        return ((CSclRef**)(*((int*)self)));
    }

    public static unsafe std.he.iterator* bqg(std.he.iterator* self)
    {
        *((int*)self) = (*((int*)self) + 4);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bqh(std.he.const_iterator* self, std.he.const_iterator* _Right)
    {
        int result;
        // Returns true when the two iterators hold different addresses. This is the loop condition
        // when walking from bqb to bqc.
        if (*((int*)self) == *((int*)_Right))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bqi(std.he* self, UInt32 _Capacity)
    {
        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
        if ((_Capacity) == 0U)
        {
            return (false);
        }

        // 1073741823 is the largest count whose byte count (× 4) fits in a UInt32. Larger counts
        // would wrap (1073741824 × 4 = 0), so they are passed to bqr first.
        if ((1073741823U) < (_Capacity))
        {
            bqr(self);
        }

        int buffer;
        UInt32 byteCount = ((UInt32)(_Capacity * 4U));
        buffer = ((int)(@new(((UInt32)(byteCount)))));
        *((int*)((IntPtr)self + 4)) = ((int)(buffer));
        *((int*)((IntPtr)self + 8)) = ((int)(buffer));
        *((int*)((IntPtr)self + 12)) = ((int)(Convert.ToInt32((Int32)(byteCount)) + ((int)(buffer))));
        return (true);
    }

    public static unsafe void bqj(std.he* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        if ((first) != 0U)
        {
            // Same release sequence as bqa: free the block if present, then zero the words so the
            // buffer can be reused or released again.
            delete(((void*)(first)));
        }

        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hg* bqk(std.hg* self, std.hf* _Al)
    {
        // The allocator argument is ignored, and the object is returned unchanged.
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hf* bql(std.hf* self)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.he.iterator* bqe(std.he.iterator* self, CSclRef** _Ptr)
    {
        *((int*)self) = ((int)(_Ptr));
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.he.const_iterator* bqm(std.he.const_iterator* self)
    {
        *((int*)self) = (0);
        return self;
    }

    public static unsafe CSclRef** bqn(std.he.const_iterator* self)
    {
        return ((CSclRef**)(*((int*)self)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bqo(std.he.const_iterator* self, std.he.const_iterator* _Right)
    {
        // Equality counterpart of bqh: true only when both iterators hold the same address.
        return ((Boolean)(*((int*)self) == *((int*)_Right)));
    }

    public static unsafe UInt32 bqp(std.he* self)
    {
        // Maximum element count for 4-byte entries. It matches the limit tested in bqi.
        return ((UInt32)(1073741823U));
    }

    public static unsafe void bqq(std.he* self, CSclRef** _First, CSclRef** _Last)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hf* bql(std.hf* self, std.hf* __unnamed000)
    {
        return self;
    }

    public static unsafe void bqs(std.hf* self, CSclRef** _Ptr, UInt32 __unnamed001)
    {
        // The count argument is ignored. The block is freed by its address alone.
        delete(((void*)(_Ptr)));
    }

    public static unsafe CSclRef** bqt(std.hf* self, UInt32 _Count)
    {
        // Allocates _Count × 4 bytes by shifting the count left by 2. For example, 6 slots need 24
        // bytes.
        return ((CSclRef**)(@new(((UInt32)(_Count << 2)))));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.he.const_iterator* bqm(std.he.const_iterator* self, CSclRef** _Ptr)
    {
        *((int*)self) = ((int)(_Ptr));
        return self;
    }

    public static unsafe UInt32 bqu(std.hf* self)
    {
        return ((UInt32)(1073741823U));
    }

    public static unsafe void bqv(CSclRef** _First, CSclRef** _Last, std.hf* _Al)
    {
    }

    public static unsafe CSclRef** bqw(UInt32 _Count, CSclRef** __unnamed001)
    {
        // Same sizing as bqt, without an allocator object. The second argument is only a type
        // hint.
        return ((CSclRef**)(@new(((UInt32)(_Count << 2)))));
    }

    public static unsafe std._Scalar_ptr_iterator_tag bqx(CSclRef** __unnamed000, CSclRef** __unnamed001)
    {
        std._Scalar_ptr_iterator_tag tag;
        return tag;
    }

    public static unsafe void bqv(CSclRef** _First, CSclRef** _Last, std.hf* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    public static unsafe void bqy(CSclFile* self, [MarshalAs(UnmanagedType.U1)] bool aChanged)
    {
        *((Boolean*)((IntPtr)self + 40)) = (aChanged);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bqz(CSclFile* self)
    {
        // Any nonzero byte counts as true, not just 1.
        return *((Byte*)((IntPtr)self + 40)) != 0;
    }

    public static unsafe int bra(CSclFile* self)
    {
        // Reads the int that follows the flag byte, at offset 44.
        return ((int)(*((int*)((IntPtr)self + 44))));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hh* brd(std.hh* self)
    {
        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
        return self;
    }

    public static unsafe void bre(std.hh* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        if ((first) != 0U)
        {
            // Frees the int block if one exists, then resets the three words.
            delete(((void*)(first)));
        }

        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
    }

    public static unsafe std.hh.iterator* brf(std.hh* self, std.hh.iterator* result)
    {
        *((int*)result) = (*((int*)((IntPtr)self + 4)));
        return result;
    }

    public static unsafe std.hh.iterator* brg(std.hh* self, std.hh.iterator* result)
    {
        *((int*)result) = (*((int*)((IntPtr)self + 8)));
        return result;
    }

    public static unsafe UInt32 brh(std.hh* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        int count;
        if ((first) == 0U)
        {
            count = 0;
        }
        else
        {
            // Element size 4 for int entries. For example, 16 bytes give 4 ints.
            count = ((int)((Convert.ToInt32(*((int*)((IntPtr)self + 8)) - ((int)(first))) >> 2)));
        }

        return ((UInt32)(count));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hh.iterator* bri(std.hh.iterator* self)
    {
        *((int*)self) = (0);
        return self;
    }

    public static unsafe int* brj(std.hh.iterator* self)
    {
        // Returns the held address as int*, pointing straight at the stored int.
        return ((int*)(*((int*)self)));
    }

    public static unsafe std.hh.iterator* brk(std.hh.iterator* self)
    {
        *((int*)self) = (*((int*)self) + 4);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool brl(std.hh.const_iterator* self, std.hh.const_iterator* _Right)
    {
        int result;
        // True when the iterators hold different addresses, as in bqh.
        if (*((int*)self) == *((int*)_Right))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return result != 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hi* brm(std.hi* self)
    {
        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
        return self;
    }

    public static unsafe void brn(std.hi* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        if ((first) != 0U)
        {
            // Releases the tSclDALink block and zeroes the words. brn and bso do the same work.
            delete(((void*)(first)));
        }

        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
    }

    public static unsafe std.hi.iterator* bro(std.hi* self, std.hi.iterator* result)
    {
        *((int*)result) = (*((int*)((IntPtr)self + 4)));
        return result;
    }

    public static unsafe std.hi.iterator* brp(std.hi* self, std.hi.iterator* result)
    {
        *((int*)result) = (*((int*)((IntPtr)self + 8)));
        return result;
    }

    public static unsafe UInt32 brq(std.hi* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        int count;
        if ((first) == 0U)
        {
            count = 0;
        }
        else
        {
            // tSclDALink entries are 12 bytes, so this is a true division rather than a shift. For
            // example, 36 bytes give 3 links.
            count = ((int)((Convert.ToInt32(*((int*)((IntPtr)self + 8)) - ((int)(first))) / 12)));
        }

        return ((UInt32)(count));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hi.iterator* brr(std.hi.iterator* self)
    {
        *((int*)self) = (0);
        return self;
    }

    public static unsafe tSclDALink* brs(std.hi.iterator* self)
    {
        // Returns the held address as a pointer to a 12-byte tSclDALink entry.
        return ((tSclDALink*)(*((int*)self)));
    }

    public static unsafe std.hi.iterator* brt(std.hi.iterator* self)
    {
        *((int*)self) = (*((int*)self) + 12);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bru(std.hi.const_iterator* self, std.hi.const_iterator* _Right)
    {
        int result;
        // True when the addresses differ.
        if (*((int*)self) == *((int*)_Right))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return result != 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hj* brv(std.hj* self)
    {
        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
        return self;
    }

    public static unsafe void brw(std.hj* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        if ((first) != 0U)
        {
            // Releases the tSclFCDA block if present, then resets the words.
            delete(((void*)(first)));
        }

        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
    }

    public static unsafe std.hj.iterator* brx(std.hj* self, std.hj.iterator* result)
    {
        *((int*)result) = (*((int*)((IntPtr)self + 4)));
        return result;
    }

    public static unsafe std.hj.iterator* bry(std.hj* self, std.hj.iterator* result)
    {
        *((int*)result) = (*((int*)((IntPtr)self + 8)));
        return result;
    }

    public static unsafe UInt32 brz(std.hj* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        int count;
        if ((first) == 0U)
        {
            count = 0;
        }
        else
        {
            // tSclFCDA entries are 8 bytes, hence the shift by 3. For example, 40 bytes give 5
            // entries.
            count = ((int)((Convert.ToInt32(*((int*)((IntPtr)self + 8)) - ((int)(first))) >> 3)));
        }

        return ((UInt32)(count));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hj.iterator* bsa(std.hj.iterator* self)
    {
        *((int*)self) = (0);
        return self;
    }

    public static unsafe tSclFCDA* bsb(std.hj.iterator* self)
    {
        // Returns the held address as a pointer to an 8-byte tSclFCDA entry.
        return ((tSclFCDA*)(*((int*)self)));
    }

    public static unsafe std.hj.iterator* bsc(std.hj.iterator* self)
    {
        *((int*)self) = (*((int*)self) + 8);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bsd(std.hj.const_iterator* self, std.hj.const_iterator* _Right)
    {
        int result;
        // True when the addresses differ.
        if (*((int*)self) == *((int*)_Right))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return result != 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hm* bse(std.hm* self)
    {
        // Has no state to set and returns self unchanged.
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bsg(std.hh* self, UInt32 _Capacity)
    {
        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
        if ((_Capacity) == 0U)
        {
            return (false);
        }

        // Same 4-byte bound as bqi. Larger counts are routed to bth before the allocation.
        if ((1073741823U) < (_Capacity))
        {
            bth(self);
        }

        int buffer;
        UInt32 byteCount = ((UInt32)(_Capacity * 4U));
        buffer = ((int)(@new(((UInt32)(byteCount)))));
        *((int*)((IntPtr)self + 4)) = ((int)(buffer));
        *((int*)((IntPtr)self + 8)) = ((int)(buffer));
        *((int*)((IntPtr)self + 12)) = ((int)(Convert.ToInt32((Int32)(byteCount)) + ((int)(buffer))));
        return (true);
    }

    public static unsafe void bsh(std.hh* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        if ((first) != 0U)
        {
            // Same free-and-zero release as bre.
            delete(((void*)(first)));
        }

        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hp* bsi(std.hp* self, std.hm* _Al)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hh.iterator* bsj(std.hh.iterator* self, int* _Ptr)
    {
        *((int*)self) = ((int)(_Ptr));
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hh.const_iterator* bsk(std.hh.const_iterator* self)
    {
        *((int*)self) = (0);
        return self;
    }

    public static unsafe int* bsl(std.hh.const_iterator* self)
    {
        return ((int*)(*((int*)self)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bsm(std.hh.const_iterator* self, std.hh.const_iterator* _Right)
    {
        // True only for equal addresses.
        return ((Boolean)(*((int*)self) == *((int*)_Right)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bsn(std.hi* self, UInt32 _Capacity)
    {
        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
        if ((_Capacity) == 0U)
        {
            return (false);
        }

        // 357913941 is the largest count whose byte count (× 12) fits in a UInt32, since 357913941
        // × 12 = 4294967292. Larger counts go to btl first.
        if ((357913941U) < (_Capacity))
        {
            btl(self);
        }

        int buffer;
        UInt32 byteCount = ((UInt32)(_Capacity * 12U));
        buffer = ((int)(@new(((UInt32)(byteCount)))));
        *((int*)((IntPtr)self + 4)) = ((int)(buffer));
        *((int*)((IntPtr)self + 8)) = ((int)(buffer));
        *((int*)((IntPtr)self + 12)) = ((int)(Convert.ToInt32((Int32)(byteCount)) + ((int)(buffer))));
        return (true);
    }

    public static unsafe void bso(std.hi* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        if ((first) != 0U)
        {
            // Same release as brn: free the block if present, then zero the words.
            delete(((void*)(first)));
        }

        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hq* bsp(std.hq* self, std.hn* _Al)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hn* bsq(std.hn* self)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hi.iterator* brr(std.hi.iterator* self, tSclDALink* _Ptr)
    {
        *((int*)self) = ((int)(_Ptr));
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hi.const_iterator* bsr(std.hi.const_iterator* self)
    {
        *((int*)self) = (0);
        return self;
    }

    public static unsafe tSclDALink* bss(std.hi.const_iterator* self)
    {
        return ((tSclDALink*)(*((int*)self)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bst(std.hi.const_iterator* self, std.hi.const_iterator* _Right)
    {
        // True only for equal addresses.
        return ((Boolean)(*((int*)self) == *((int*)_Right)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bsu(std.hj* self, UInt32 _Capacity)
    {
        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
        if ((_Capacity) == 0U)
        {
            return (false);
        }

        // 536870911 is the largest count whose byte count (× 8) fits in a UInt32. Larger counts go
        // to btq first.
        if ((536870911U) < (_Capacity))
        {
            btq(self);
        }

        int buffer;
        UInt32 byteCount = ((UInt32)(_Capacity * 8U));
        buffer = ((int)(@new(((UInt32)(byteCount)))));
        *((int*)((IntPtr)self + 4)) = ((int)(buffer));
        *((int*)((IntPtr)self + 8)) = ((int)(buffer));
        *((int*)((IntPtr)self + 12)) = ((int)(Convert.ToInt32((Int32)(byteCount)) + ((int)(buffer))));
        return (true);
    }

    public static unsafe void bsv(std.hj* self)
    {
        UInt32 first = ((UInt32)(*((int*)((IntPtr)self + 4))));
        if ((first) != 0U)
        {
            // Same release as brw: free the block if present, then zero the words.
            delete(((void*)(first)));
        }

        *((int*)((IntPtr)self + 4)) = (0);
        *((int*)((IntPtr)self + 8)) = (0);
        *((int*)((IntPtr)self + 12)) = (0);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hr* bsw(std.hr* self, std.ho* _Al)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ho* bsx(std.ho* self)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hj.iterator* bsa(std.hj.iterator* self, tSclFCDA* _Ptr)
    {
        *((int*)self) = ((int)(_Ptr));
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hj.const_iterator* bsy(std.hj.const_iterator* self)
    {
        *((int*)self) = (0);
        return self;
    }

    public static unsafe tSclFCDA* bsz(std.hj.const_iterator* self)
    {
        return ((tSclFCDA*)(*((int*)self)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bta(std.hj.const_iterator* self, std.hj.const_iterator* _Right)
    {
        // True only for equal addresses.
        return ((Boolean)(*((int*)self) == *((int*)_Right)));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hm* bse(std.hm* self, std.hm* __unnamed000)
    {
        return self;
    }

    public static unsafe void btb(std.hm* self, int* _Ptr, UInt32 __unnamed001)
    {
        // The count argument is ignored, and the int block is freed by its address.
        delete(((void*)(_Ptr)));
    }

    public static unsafe int* btc(std.hm* self, UInt32 _Count)
    {
        // Allocates _Count × 4 bytes for ints.
        return ((int*)(@new(((UInt32)(_Count << 2)))));
    }

    public static unsafe std.hl.const_iterator* btd(std.hl* self, std.hl.const_iterator* result, int* _Keyval)
    {
        *((int*)result) = ((int)(btv(self, _Keyval)));
        return result;
    }

    public static unsafe std.hl.const_iterator* bte(std.hl* self, std.hl.const_iterator* result, int* _Keyval)
    {
        *((int*)result) = ((int)(btw(self, _Keyval)));
        return result;
    }

    public static unsafe UInt32 btf(std.hh* self)
    {
        // Maximum int count. It matches bsg's limit.
        return ((UInt32)(1073741823U));
    }

    public static unsafe void btg(std.hh* self, int* _First, int* _Last)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hh.const_iterator* bti(std.hh.const_iterator* self, int* _Ptr)
    {
        *((int*)self) = ((int)(_Ptr));
        return self;
    }

    public static unsafe UInt32 btj(std.hi* self)
    {
        // Maximum tSclDALink count. It matches bsn's limit.
        return ((UInt32)(357913941U));
    }

    public static unsafe void btk(std.hi* self, tSclDALink* _First, tSclDALink* _Last)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hn* bsq(std.hn* self, std.hn* __unnamed000)
    {
        return self;
    }

    public static unsafe void btm(std.hn* self, tSclDALink* _Ptr, UInt32 __unnamed001)
    {
        // The count argument is ignored, and the block is freed by its address.
        delete(((void*)(_Ptr)));
    }

    public static unsafe tSclDALink* btn(std.hn* self, UInt32 _Count)
    {
        // Allocates _Count × 12 bytes. For example, 2 links need 24 bytes.
        return ((tSclDALink*)(@new(((UInt32)(_Count * 12U)))));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hi.const_iterator* bsr(std.hi.const_iterator* self, tSclDALink* _Ptr)
    {
        *((int*)self) = ((int)(_Ptr));
        return self;
    }

    public static unsafe UInt32 bto(std.hj* self)
    {
        // Maximum tSclFCDA count. It matches bsu's limit.
        return ((UInt32)(536870911U));
    }

    public static unsafe void btp(std.hj* self, tSclFCDA* _First, tSclFCDA* _Last)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ho* bsx(std.ho* self, std.ho* __unnamed000)
    {
        return self;
    }

    public static unsafe void btr(std.ho* self, tSclFCDA* _Ptr, UInt32 __unnamed001)
    {
        // The count argument is ignored, and the block is freed by its address.
        delete(((void*)(_Ptr)));
    }

    public static unsafe tSclFCDA* bts(std.ho* self, UInt32 _Count)
    {
        // Allocates _Count × 8 bytes by shifting left by 3.
        return ((tSclFCDA*)(@new(((UInt32)(_Count << 3)))));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hj.const_iterator* bsy(std.hj.const_iterator* self, tSclFCDA* _Ptr)
    {
        *((int*)self) = ((int)(_Ptr));
        return self;
    }

    public static unsafe UInt32 btu(std.hm* self)
    {
        return ((UInt32)(1073741823U));
    }

    public static unsafe UInt32 btx(std.hn* self)
    {
        return ((UInt32)(357913941U));
    }

    public static unsafe UInt32 bty(std.ho* self)
    {
        return ((UInt32)(536870911U));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.hl.const_iterator* btz(std.hl.const_iterator* self, std.hs._Node* _Pnode)
    {
        *((int*)self) = ((int)(_Pnode));
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bua(std.ht* self, int* _Left, int* _Right)
    {
        // Strict less-than on the pointed-to ints. 3 against 5 gives true, and 5 against 5 gives
        // false, so equal keys are never ordered before one another.
        return ((Boolean)(*((int*)_Left) < *((int*)_Right)));
    }

    public static unsafe SByte* bub(std.hs._Node* _Pnode)
    {
        // The byte at offset 21 of a node, returned as a signed byte pointer.
        return ((SByte*)((IntPtr)_Pnode + 21));
    }

    public static unsafe int* buc(std.hs._Node* _Pnode)
    {
        // The key int at offset 12 of a node. buh returns the same address under another type.
        return ((int*)((IntPtr)_Pnode + 12));
    }

    public static unsafe std.hs._Node** bud(std.hs._Node* _Pnode)
    {
        // The node's first word, read as a node pointer.
        return ((std.hs._Node**)(_Pnode));
    }

    public static unsafe std.hs._Node** bue(std.hs._Node* _Pnode)
    {
        // The node pointer stored at offset 8.
        return ((std.hs._Node**)((IntPtr)_Pnode + 8));
    }

    public static unsafe std.hs._Node** buf(std.hl* self)
    {
        // Reads the node address stored at offset 4 of self, then returns the address 4 bytes into
        // that node. This is the same offset that bug uses.
        return ((std.hs._Node**)(*((int*)((IntPtr)self + 4)) + 4));
    }

    public static unsafe std.hs._Node** bug(std.hs._Node* _Pnode)
    {
        // The node pointer stored at offset 4.
        return ((std.hs._Node**)((IntPtr)_Pnode + 4));
    }

    public static unsafe std.hu* buh(std.hs._Node* _Pnode)
    {
        // Same address as buc (node + 12), typed as the value object. bui then views it as int*.
        return ((std.hu*)((IntPtr)_Pnode + 12));
    }

    public static unsafe int* bui(std.hu* _Val)
    {
        return ((int*)(_Val));
    }

    public static unsafe void buj(std.hl.const_iterator _First, std.hl.const_iterator _Last, UInt32* _Off)
    {
        std.bidirectional_iterator_tag tag;
        // The tag has no data. Passing it selects bur's overload for that iterator category.
        bur(_First, _Last, _Off, tag);
    }

    public static unsafe int* buk(UInt32 _Count, int* __unnamed001)
    {
        // Allocates _Count × 4 bytes. The second argument only fixes the element type.
        return ((int*)(@new(((UInt32)(_Count << 2)))));
    }

    public static unsafe void bul(int* _First, int* _Last, std.hm* _Al)
    {
    }

    public static unsafe void bum(tSclDALink* _First, tSclDALink* _Last, std.hn* _Al)
    {
    }

    public static unsafe tSclDALink* bun(UInt32 _Count, tSclDALink* __unnamed001)
    {
        // Allocates _Count × 12 bytes for tSclDALink entries.
        return ((tSclDALink*)(@new(((UInt32)(_Count * 12U)))));
    }

    public static unsafe void buo(tSclFCDA* _First, tSclFCDA* _Last, std.ho* _Al)
    {
    }

    public static unsafe tSclFCDA* bup(UInt32 _Count, tSclFCDA* __unnamed001)
    {
        // Allocates _Count × 8 bytes for tSclFCDA entries.
        return ((tSclFCDA*)(@new(((UInt32)(_Count << 3)))));
    }

    public static unsafe std.bidirectional_iterator_tag* buq(std.bidirectional_iterator_tag* self, std.hl.const_iterator* __unnamed000)
    {
        return self;
    }

    public static unsafe std._Nonscalar_ptr_iterator_tag bus(int** __unnamed000, int** __unnamed001)
    {
        // The tag has no data. Returning it steers callers to the overloads taking
        // _Nonscalar_ptr_iterator_tag, such as but and bum.
        std._Nonscalar_ptr_iterator_tag tag;
        return tag;
    }

    public static unsafe void but(int* _First, int* _Last, std.hm* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
    }

    public static unsafe std._Nonscalar_ptr_iterator_tag buu(tSclDALink** __unnamed000, tSclDALink** __unnamed001)
    {
        std._Nonscalar_ptr_iterator_tag tag;
        return tag;
    }

    public static unsafe void bum(tSclDALink* _First, tSclDALink* _Last, std.hn* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
    }

    public static unsafe std._Nonscalar_ptr_iterator_tag buv(tSclFCDA** __unnamed000, tSclFCDA** __unnamed001)
    {
        std._Nonscalar_ptr_iterator_tag tag;
        return tag;
    }

    public static unsafe void buo(tSclFCDA* _First, tSclFCDA* _Last, std.ho* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003)
    {
    }

    public static unsafe void buw(std.hm* self, int* _Ptr)
    {
    }

    public static unsafe void bux(std.hn* self, tSclDALink* _Ptr)
    {
    }

    public static unsafe void buy(std.ho* self, tSclFCDA* _Ptr)
    {
    }

    public static unsafe std.hl.const_iterator* buz(std.hl.const_iterator* self)
    {
        // Moves the iterator in place through bvc, then returns self so the call can be chained or
        // compared.
        bvc(self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool bva(std.hl.const_iterator* self, std.hl.const_iterator* _Right)
    {
        int result;
        // True when the two tree iterators hold different node addresses.
        if (*((int*)self) == *((int*)_Right))
        {
            result = 0;
        }
        else
        {
            result = 1;
        }

        return result != 0;
    }
}
