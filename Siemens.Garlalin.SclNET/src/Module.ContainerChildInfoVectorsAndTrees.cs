internal partial class Module {
    /// <summary>
    /// Extern with no managed body, so the runtime binds it to unmanaged code, and PreserveSig
    /// keeps the native signature as declared. Every block freed below is passed to this method.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute]
    public static extern unsafe void delete(void* p0);

    /// <summary>
    /// Equality of two hl iterators is decided only by the first 4 bytes of each, so two iterators
    /// holding the same stored address compare equal. U1 marshals the result as a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bvb(global::std.hl.const_iterator* q, global::std.hl.const_iterator* _Right) {
        return *(int*)q == *(int*)_Right;
    }

    /// <summary>
    /// The body is empty, so nothing at _Ptr is read or written and the call has no effect. bvf and
    /// bvg are the same for their pointer types.
    /// </summary>
    public static unsafe void bve(int* _Ptr) {
    }

    public static unsafe void bvf(global::Siemens.Garlalin.Scl.tSclDALink* _Ptr) {
    }

    public static unsafe void bvg(global::Siemens.Garlalin.Scl.tSclFCDA* _Ptr) {
    }

    /// <summary>
    /// Zeroes the three 4-byte fields at offsets 4, 8 and 12 of the hw at q, leaves offset 0 as it
    /// was, and returns q. In this state bvl reports 0, because offset 4 is 0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hw* bvh(global::std.hw* q) {
        *(int*)((nint)q + 4) = 0;
        *(int*)((nint)q + 8) = 0;
        *(int*)((nint)q + 0xc) = 0;
        return q;
    }

    /// <summary>
    /// Passes the block at offset 4 to Module.delete only when it is nonzero, then zeroes offsets
    /// 4, 8 and 12. A second call finds offset 4 zero and frees nothing. The values stored in the
    /// elements are not released here.
    /// </summary>
    public static unsafe void bvi(global::std.hw* q) {
        uint s = (uint)(*(int*)((nint)q + 4));
        if (s != 0u) {
            Module.delete((void*)s);
        }
        *(int*)((nint)q + 4) = 0;
        *(int*)((nint)q + 8) = 0;
        *(int*)((nint)q + 0xc) = 0;
    }

    /// <summary>
    /// Copies the address at offset 4, the first element, into the iterator s and returns s. bvk
    /// does the same with offset 8, the position after the last element in use, so the two results
    /// span the stored elements.
    /// </summary>
    public static unsafe global::std.hw.iterator* bvj(global::std.hw* q, global::std.hw.iterator* s) {
        *(int*)s = *(int*)((nint)q + 4);
        return s;
    }

    public static unsafe global::std.hw.iterator* bvk(global::std.hw* q, global::std.hw.iterator* s) {
        *(int*)s = *(int*)((nint)q + 8);
        return s;
    }

    /// <summary>
    /// The element count is (offset 8 − offset 4) &gt;&gt; 2, each element being 4 bytes: a start
    /// of 0x1000 and an end of 0x100C give 12 &gt;&gt; 2 = 3. When offset 4 is 0 the result is 0
    /// and offset 8 is not read.
    /// </summary>
    public static unsafe uint bvl(global::std.hw* q) {
        uint s = (uint)(*(int*)((nint)q + 4));
        int t;
        if (s == 0u) {
            t = 0;
        } else {
            t = *(int*)((nint)q + 8) - (int)s >> 2;
        }
        return (uint)t;
    }

    /// <summary>
    /// Sets the iterator's stored address to 0 and returns q.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hw.iterator* bvm(global::std.hw.iterator* q) {
        *(int*)q = 0;
        return q;
    }

    /// <summary>
    /// Reads the iterator's stored address back as an element pointer, so a zeroed iterator yields
    /// null.
    /// </summary>
    public static unsafe global::Siemens.Garlalin.Scl.CSclContainer** bvn(global::std.hw.iterator* q) {
        return (global::Siemens.Garlalin.Scl.CSclContainer**)*(int*)q;
    }

    /// <summary>
    /// Moves forward one element by adding 4 bytes, the size of one CSclContainer* slot, and
    /// returns q. Nothing here compares against the end address at offset 8, so the caller must
    /// stop there.
    /// </summary>
    public static unsafe global::std.hw.iterator* bvo(global::std.hw.iterator* q) {
        *(int*)q = *(int*)q + 4;
        return q;
    }

    /// <summary>
    /// Returns true only when the two stored addresses differ, the opposite of bvw on the same
    /// pair.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bvp(global::std.hw.const_iterator* q, global::std.hw.const_iterator* _Right) {
        int s;
        if (*(int*)q == *(int*)_Right) {
            s = 0;
        } else {
            s = 1;
        }
        return s != 0;
    }

    /// <summary>
    /// Sets up storage for _Capacity 4-byte elements. The fields are zeroed first, so for _Capacity
    /// 0 the struct is left empty and false is returned. Above 1073741823, bvz is called before
    /// allocating, since _Capacity * 4 would not fit in 32 bits (1073741824 * 4 wraps to 0). For
    /// _Capacity 3, t is 12, and offsets 4, 8 and 12 become s, s and s + 12: no elements in use and
    /// room for three.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bvq(global::std.hw* q, uint _Capacity) {
        *(int*)((nint)q + 4) = 0;
        *(int*)((nint)q + 8) = 0;
        *(int*)((nint)q + 0xc) = 0;
        if (_Capacity == 0u) {
            return false;
        }
        if (1073741823u < _Capacity) {
            bvz(q);
        }
        int s;
        uint t = _Capacity * 4u;
        s = (int)@new(t);
        *(int*)((nint)q + 4) = s;
        *(int*)((nint)q + 8) = s;
        *(int*)((nint)q + 0xc) = (int)t + s;
        return true;
    }

    /// <summary>
    /// Same steps as bvi: frees the block at offset 4 when it is nonzero, then zeroes all three
    /// fields.
    /// </summary>
    public static unsafe void bvr(global::std.hw* q) {
        uint s = (uint)(*(int*)((nint)q + 4));
        if (s != 0u) {
            Module.delete((void*)s);
        }
        *(int*)((nint)q + 4) = 0;
        *(int*)((nint)q + 8) = 0;
        *(int*)((nint)q + 0xc) = 0;
    }

    /// <summary>
    /// Returns q without writing to it; _Al is not read.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hy* bvs(global::std.hy* q, global::std.hx* _Al) {
        return q;
    }

    /// <summary>
    /// Returns q unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hx* bvt(global::std.hx* q) {
        return q;
    }

    /// <summary>
    /// This overload stores _Ptr as the iterator's address, so bvn on that iterator returns _Ptr
    /// again.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hw.iterator* bvm(global::std.hw.iterator* q, global::Siemens.Garlalin.Scl.CSclContainer** _Ptr) {
        *(int*)q = (int)_Ptr;
        return q;
    }

    /// <summary>
    /// const_iterator counterparts of bvm and bvn: bvu zeroes the stored address and bvv reads it
    /// back as an element pointer.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hw.const_iterator* bvu(global::std.hw.const_iterator* q) {
        *(int*)q = 0;
        return q;
    }

    public static unsafe global::Siemens.Garlalin.Scl.CSclContainer** bvv(global::std.hw.const_iterator* q) {
        return (global::Siemens.Garlalin.Scl.CSclContainer**)*(int*)q;
    }

    /// <summary>
    /// True when both stored addresses match; bvp returns the opposite.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bvw(global::std.hw.const_iterator* q, global::std.hw.const_iterator* _Right) {
        return *(int*)q == *(int*)_Right;
    }

    /// <summary>
    /// Returns 1073741823, the same bound bvq checks before allocating. It is the largest element
    /// count whose byte size, 1073741823 * 4 = 4294967292, still fits in a uint.
    /// </summary>
    public static unsafe uint bvx(global::std.hw* q) {
        return 1073741823u;
    }

    /// <summary>
    /// The body is empty, so the range _First to _Last is not touched.
    /// </summary>
    public static unsafe void bvy(global::std.hw* q, global::Siemens.Garlalin.Scl.CSclContainer** _First, global::Siemens.Garlalin.Scl.CSclContainer** _Last) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hx* bvt(global::std.hx* q, global::std.hx* __unnamed000) {
        return q;
    }

    /// <summary>
    /// Passes _Ptr to Module.delete and ignores the count argument, so the same call frees a block
    /// of any size.
    /// </summary>
    public static unsafe void bwa(global::std.hx* q, global::Siemens.Garlalin.Scl.CSclContainer** _Ptr, uint __unnamed001) {
        Module.delete((void*)_Ptr);
    }

    public static unsafe global::Siemens.Garlalin.Scl.CSclContainer** bwb(global::std.hx* q, uint _Count) {
        return (global::Siemens.Garlalin.Scl.CSclContainer**)@new(_Count << 2);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hw.const_iterator* bvu(global::std.hw.const_iterator* q, global::Siemens.Garlalin.Scl.CSclContainer** _Ptr) {
        *(int*)q = (int)_Ptr;
        return q;
    }

    /// <summary>
    /// Reports the same bound as bvx, for an hx.
    /// </summary>
    public static unsafe uint bwc(global::std.hx* q) {
        return 1073741823u;
    }

    /// <summary>
    /// The body is empty, and neither the range nor _Al is read. The overload that takes a
    /// _Scalar_ptr_iterator_tag is empty as well.
    /// </summary>
    public static unsafe void bwd(global::Siemens.Garlalin.Scl.CSclContainer** _First, global::Siemens.Garlalin.Scl.CSclContainer** _Last, global::std.hx* _Al) {
    }

    public static unsafe global::Siemens.Garlalin.Scl.CSclContainer** bwe(uint _Count, global::Siemens.Garlalin.Scl.CSclContainer** __unnamed001) {
        return (global::Siemens.Garlalin.Scl.CSclContainer**)@new(_Count << 2);
    }

    /// <summary>
    /// Neither argument is read; it returns a _Scalar_ptr_iterator_tag value whatever pointers it
    /// is given.
    /// </summary>
    public static unsafe global::std._Scalar_ptr_iterator_tag bwf(global::Siemens.Garlalin.Scl.CSclContainer** __unnamed000, global::Siemens.Garlalin.Scl.CSclContainer** __unnamed001) {
        global::std._Scalar_ptr_iterator_tag q;
        return q;
    }

    public static unsafe void bwd(global::Siemens.Garlalin.Scl.CSclContainer** _First, global::Siemens.Garlalin.Scl.CSclContainer** _Last, global::std.hx* _Al, global::std._Scalar_ptr_iterator_tag __unnamed003) {
    }

    /// <summary>
    /// Calls bwk on q first, then passes q to Module.delete only when bit 0 of s is set. With s = 1
    /// it runs bwk and frees; with s = 0 it runs bwk alone. q is returned in both cases, so after a
    /// freeing call the result must not be dereferenced.
    /// </summary>
    public static unsafe void* bwj(global::Siemens.Garlalin.Scl.CSclSchemaInfo* q, uint s) {
        bwk(q);
        if ((s & 1u) != 0u) {
            Module.delete((void*)q);
        }
        return (void*)q;
    }

    /// <summary>
    /// Zeroes offsets 4, 8 and 12 of an hz, as bvh does for an hw. The hz functions that follow
    /// repeat the hw ones, but with 16-byte tSclChildInfo elements in place of 4-byte slots.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hz* bwt(global::std.hz* q) {
        *(int*)((nint)q + 4) = 0;
        *(int*)((nint)q + 8) = 0;
        *(int*)((nint)q + 0xc) = 0;
        return q;
    }

    /// <summary>
    /// Frees the block at offset 4 when it is nonzero, then zeroes all three fields; bxh does the
    /// same.
    /// </summary>
    public static unsafe void bwu(global::std.hz* q) {
        uint s = (uint)(*(int*)((nint)q + 4));
        if (s != 0u) {
            Module.delete((void*)s);
        }
        *(int*)((nint)q + 4) = 0;
        *(int*)((nint)q + 8) = 0;
        *(int*)((nint)q + 0xc) = 0;
    }

    /// <summary>
    /// bwv copies the first-element address at offset 4 into s; bww copies the end address at
    /// offset 8.
    /// </summary>
    public static unsafe global::std.hz.iterator* bwv(global::std.hz* q, global::std.hz.iterator* s) {
        *(int*)s = *(int*)((nint)q + 4);
        return s;
    }

    public static unsafe global::std.hz.iterator* bww(global::std.hz* q, global::std.hz.iterator* s) {
        *(int*)s = *(int*)((nint)q + 8);
        return s;
    }

    /// <summary>
    /// The count is (offset 8 − offset 4) &gt;&gt; 4, one element per 16 bytes, so 48 bytes in use
    /// give 3 elements. A zero offset 4 gives 0 without reading offset 8.
    /// </summary>
    public static unsafe uint bwx(global::std.hz* q) {
        uint s = (uint)(*(int*)((nint)q + 4));
        int t;
        if (s == 0u) {
            t = 0;
        } else {
            t = *(int*)((nint)q + 8) - (int)s >> 4;
        }
        return (uint)t;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hz.iterator* bwy(global::std.hz.iterator* q) {
        *(int*)q = 0;
        return q;
    }

    /// <summary>
    /// Returns the stored address as a tSclChildInfo pointer, or null for a zeroed iterator.
    /// </summary>
    public static unsafe global::Siemens.Garlalin.Scl.tSclChildInfo* bwz(global::std.hz.iterator* q) {
        return (global::Siemens.Garlalin.Scl.tSclChildInfo*)*(int*)q;
    }

    /// <summary>
    /// Moves forward one tSclChildInfo by adding 16 bytes. As with bvo, stopping at the end is left
    /// to the caller.
    /// </summary>
    public static unsafe global::std.hz.iterator* bxa(global::std.hz.iterator* q) {
        *(int*)q = *(int*)q + 16;
        return q;
    }

    /// <summary>
    /// True only when the two stored addresses differ.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bxb(global::std.hz.const_iterator* q, global::std.hz.const_iterator* _Right) {
        int s;
        if (*(int*)q == *(int*)_Right) {
            s = 0;
        } else {
            s = 1;
        }
        return s != 0;
    }

    /// <summary>
    /// Same steps as bvq but with 16-byte elements. The fields are zeroed and false is returned for
    /// _Capacity 0. byv is called above 268435455, because 268435456 * 16 wraps to 0 in 32 bits.
    /// Otherwise _Capacity 2 gives t = 32, and the fields become s, s and s + 32.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bxg(global::std.hz* q, uint _Capacity) {
        *(int*)((nint)q + 4) = 0;
        *(int*)((nint)q + 8) = 0;
        *(int*)((nint)q + 0xc) = 0;
        if (_Capacity == 0u) {
            return false;
        }
        if (268435455u < _Capacity) {
            byv(q);
        }
        int s;
        uint t = _Capacity * 16u;
        s = (int)@new(t);
        *(int*)((nint)q + 4) = s;
        *(int*)((nint)q + 8) = s;
        *(int*)((nint)q + 0xc) = (int)t + s;
        return true;
    }

    public static unsafe void bxh(global::std.hz* q) {
        uint s = (uint)(*(int*)((nint)q + 4));
        if (s != 0u) {
            Module.delete((void*)s);
        }
        *(int*)((nint)q + 4) = 0;
        *(int*)((nint)q + 8) = 0;
        *(int*)((nint)q + 0xc) = 0;
    }

    /// <summary>
    /// bxi and bxj return q without writing to it.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.il* bxi(global::std.il* q, global::std.ik* _Al) {
        return q;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ik* bxj(global::std.ik* q) {
        return q;
    }

    /// <summary>
    /// Stores _Ptr as the iterator's address.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hz.iterator* bwy(global::std.hz.iterator* q, global::Siemens.Garlalin.Scl.tSclChildInfo* _Ptr) {
        *(int*)q = (int)_Ptr;
        return q;
    }

    /// <summary>
    /// bxk zeroes a const iterator and its overload stores a given address; bxl reads that address
    /// back and bxm compares two for equality.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hz.const_iterator* bxk(global::std.hz.const_iterator* q) {
        *(int*)q = 0;
        return q;
    }

    public static unsafe global::Siemens.Garlalin.Scl.tSclChildInfo* bxl(global::std.hz.const_iterator* q) {
        return (global::Siemens.Garlalin.Scl.tSclChildInfo*)*(int*)q;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bxm(global::std.hz.const_iterator* q, global::std.hz.const_iterator* _Right) {
        return *(int*)q == *(int*)_Right;
    }

    /// <summary>
    /// bxn, bxo and bxp return the addresses of a node's 4-byte pointer fields at offsets 0, 4 and
    /// 8, so a link can be read or overwritten in place. bzz reads offsets 0 and 8 when freeing
    /// nodes.
    /// </summary>
    public static unsafe global::std.im._Node** bxn(global::std.im._Node* _Pnode) {
        return (global::std.im._Node**)_Pnode;
    }

    public static unsafe global::std.im._Node** bxo(global::std.im._Node* _Pnode) {
        return (global::std.im._Node**)((nint)_Pnode + 4);
    }

    public static unsafe global::std.im._Node** bxp(global::std.im._Node* _Pnode) {
        return (global::std.im._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Copies the node address at offset 4 of the ig into s. byz returns that same address, and cad
    /// and cae point into that node.
    /// </summary>
    public static unsafe global::std.ig.iterator* bxr(global::std.ig* q, global::std.ig.iterator* s) {
        *(int*)s = *(int*)((nint)q + 4);
        return s;
    }

    /// <summary>
    /// Frees the node and ignores the count; byb, byj and byr do the same for the other node types.
    /// </summary>
    public static unsafe void bxt(global::std.io* q, global::std.im._Node* _Ptr, uint __unnamed001) {
        Module.delete((void*)_Ptr);
    }

    /// <summary>
    /// The body is empty, so the slot at _Ptr is left as it is; byc, byk and bys are empty as well.
    /// </summary>
    public static unsafe void bxu(global::std.ip* q, global::std.im._Node** _Ptr) {
    }

    /// <summary>
    /// Uses the same offsets 0, 4 and 8 as bxn to bxp, for iq nodes; byd to byf and byl to byn
    /// repeat them for iu and iy nodes.
    /// </summary>
    public static unsafe global::std.iq._Node** bxv(global::std.iq._Node* _Pnode) {
        return (global::std.iq._Node**)_Pnode;
    }

    public static unsafe global::std.iq._Node** bxw(global::std.iq._Node* _Pnode) {
        return (global::std.iq._Node**)((nint)_Pnode + 4);
    }

    public static unsafe global::std.iq._Node** bxx(global::std.iq._Node* _Pnode) {
        return (global::std.iq._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// As in bxr, the node address at offset 4 of the ih becomes the iterator's value; byh and byp
    /// do this for ii and ij.
    /// </summary>
    public static unsafe global::std.ih.iterator* bxz(global::std.ih* q, global::std.ih.iterator* s) {
        *(int*)s = *(int*)((nint)q + 4);
        return s;
    }

    public static unsafe void byb(global::std.ir* q, global::std.iq._Node* _Ptr, uint __unnamed001) {
        Module.delete((void*)_Ptr);
    }

    public static unsafe void byc(global::std.it* q, global::std.iq._Node** _Ptr) {
    }

    public static unsafe global::std.iu._Node** byd(global::std.iu._Node* _Pnode) {
        return (global::std.iu._Node**)_Pnode;
    }

    public static unsafe global::std.iu._Node** bye(global::std.iu._Node* _Pnode) {
        return (global::std.iu._Node**)((nint)_Pnode + 4);
    }

    public static unsafe global::std.iu._Node** byf(global::std.iu._Node* _Pnode) {
        return (global::std.iu._Node**)((nint)_Pnode + 8);
    }

    public static unsafe global::std.ii.iterator* byh(global::std.ii* q, global::std.ii.iterator* s) {
        *(int*)s = *(int*)((nint)q + 4);
        return s;
    }

    public static unsafe void byj(global::std.iv* q, global::std.iu._Node* _Ptr, uint __unnamed001) {
        Module.delete((void*)_Ptr);
    }

    public static unsafe void byk(global::std.iw* q, global::std.iu._Node** _Ptr) {
    }

    public static unsafe global::std.iy._Node** byl(global::std.iy._Node* _Pnode) {
        return (global::std.iy._Node**)_Pnode;
    }

    public static unsafe global::std.iy._Node** bym(global::std.iy._Node* _Pnode) {
        return (global::std.iy._Node**)((nint)_Pnode + 4);
    }

    public static unsafe global::std.iy._Node** byn(global::std.iy._Node* _Pnode) {
        return (global::std.iy._Node**)((nint)_Pnode + 8);
    }

    public static unsafe global::std.ij.iterator* byp(global::std.ij* q, global::std.ij.iterator* s) {
        *(int*)s = *(int*)((nint)q + 4);
        return s;
    }

    public static unsafe void byr(global::std.iz* q, global::std.iy._Node* _Ptr, uint __unnamed001) {
        Module.delete((void*)_Ptr);
    }

    public static unsafe void bys(global::std.ja* q, global::std.iy._Node** _Ptr) {
    }

    /// <summary>
    /// This bound matches the check in bxg: 268435455 * 16 = 4294967280, the largest multiple of 16
    /// that fits in a uint.
    /// </summary>
    public static unsafe uint byt(global::std.hz* q) {
        return 268435455u;
    }

    /// <summary>
    /// The body is empty, so the range is not touched.
    /// </summary>
    public static unsafe void byu(global::std.hz* q, global::Siemens.Garlalin.Scl.tSclChildInfo* _First, global::Siemens.Garlalin.Scl.tSclChildInfo* _Last) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ik* bxj(global::std.ik* q, global::std.ik* __unnamed000) {
        return q;
    }

    /// <summary>
    /// Frees _Ptr and ignores the count.
    /// </summary>
    public static unsafe void byw(global::std.ik* q, global::Siemens.Garlalin.Scl.tSclChildInfo* _Ptr, uint __unnamed001) {
        Module.delete((void*)_Ptr);
    }

    /// <summary>
    /// Requests _Count * 16 bytes, so _Count 4 asks for 64.
    /// </summary>
    public static unsafe global::Siemens.Garlalin.Scl.tSclChildInfo* byx(global::std.ik* q, uint _Count) {
        return (global::Siemens.Garlalin.Scl.tSclChildInfo*)@new(_Count * 16u);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.hz.const_iterator* bxk(global::std.hz.const_iterator* q, global::Siemens.Garlalin.Scl.tSclChildInfo* _Ptr) {
        *(int*)q = (int)_Ptr;
        return q;
    }

    /// <summary>
    /// Reads the pointer stored at offset 4 of the ig and returns it typed as the address of a node
    /// pointer; bzb, bzd and bzf do the same for ih, ii and ij.
    /// </summary>
    public static unsafe global::std.im._Node** byz(global::std.ig* q) {
        return (global::std.im._Node**)*(int*)((nint)q + 4);
    }

    public static unsafe global::std.iq._Node** bzb(global::std.ih* q) {
        return (global::std.iq._Node**)*(int*)((nint)q + 4);
    }

    public static unsafe global::std.iu._Node** bzd(global::std.ii* q) {
        return (global::std.iu._Node**)*(int*)((nint)q + 4);
    }

    public static unsafe global::std.iy._Node** bzf(global::std.ij* q) {
        return (global::std.iy._Node**)*(int*)((nint)q + 4);
    }

    /// <summary>
    /// Same bound as byt, for an ik.
    /// </summary>
    public static unsafe uint bzg(global::std.ik* q) {
        return 268435455u;
    }

    /// <summary>
    /// Stores _Pnode as the iterator's address; bzl, bzp and bzt do the same for the other tree
    /// iterators.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ig.iterator* bzh(global::std.ig.iterator* q, global::std.im._Node* _Pnode) {
        *(int*)q = (int)_Pnode;
        return q;
    }

    /// <summary>
    /// bzj tests the stored addresses for equality and bzk for inequality; bzn/bzo, bzr/bzs and
    /// bzv/bzw are the same pairs for the other iterator types.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzj(global::std.ig.const_iterator* q, global::std.ig.const_iterator* _Right) {
        return *(int*)q == *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzk(global::std.ig.const_iterator* q, global::std.ig.const_iterator* _Right) {
        int s;
        if (*(int*)q == *(int*)_Right) {
            s = 0;
        } else {
            s = 1;
        }
        return s != 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ih.iterator* bzl(global::std.ih.iterator* q, global::std.iq._Node* _Pnode) {
        *(int*)q = (int)_Pnode;
        return q;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzn(global::std.ih.const_iterator* q, global::std.ih.const_iterator* _Right) {
        return *(int*)q == *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzo(global::std.ih.const_iterator* q, global::std.ih.const_iterator* _Right) {
        int s;
        if (*(int*)q == *(int*)_Right) {
            s = 0;
        } else {
            s = 1;
        }
        return s != 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ii.iterator* bzp(global::std.ii.iterator* q, global::std.iu._Node* _Pnode) {
        *(int*)q = (int)_Pnode;
        return q;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzr(global::std.ii.const_iterator* q, global::std.ii.const_iterator* _Right) {
        return *(int*)q == *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzs(global::std.ii.const_iterator* q, global::std.ii.const_iterator* _Right) {
        int s;
        if (*(int*)q == *(int*)_Right) {
            s = 0;
        } else {
            s = 1;
        }
        return s != 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ij.iterator* bzt(global::std.ij.iterator* q, global::std.iy._Node* _Pnode) {
        *(int*)q = (int)_Pnode;
        return q;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzv(global::std.ij.const_iterator* q, global::std.ij.const_iterator* _Right) {
        return *(int*)q == *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool bzw(global::std.ij.const_iterator* q, global::std.ij.const_iterator* _Right) {
        int s;
        if (*(int*)q == *(int*)_Right) {
            s = 0;
        } else {
            s = 1;
        }
        return s != 0;
    }

    /// <summary>
    /// bzx and bzy return the addresses of the single bytes at offsets 20 and 21 of an im node; bzz
    /// stops freeing at a nonzero byte at offset 21.
    /// </summary>
    public static unsafe sbyte* bzx(global::std.im._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 20);
    }

    public static unsafe sbyte* bzy(global::std.im._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 21);
    }

    /// <summary>
    /// Frees every node reachable from _Rootnode through the pointers at offsets 8 and 0, stopping
    /// at any node whose byte at offset 21 is nonzero; such nodes are not freed. The offset-8
    /// branch is handled by recursion and the offset-0 branch by the loop, so stack depth grows
    /// only with chains of offset-8 links. If _Rootnode itself has that byte set, nothing is freed.
    /// </summary>
    public static unsafe void bzz(global::std.ig* q, global::std.im._Node* _Rootnode) {
        global::std.im._Node* s = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 21) == 0) {
            do {
                bzz(q, (global::std.im._Node*)*(int*)((nint)s + 8));
                // The offset-0 link must be read before the Module.delete below; reading it
                // afterwards would use freed memory.
                s = (global::std.im._Node*)*(int*)s;
                Module.delete((void*)_Rootnode);
                _Rootnode = s;
            } while (*(sbyte*)((nint)s + 21) == 0);
        }
    }

    /// <summary>
    /// cad returns the address of the offset-8 field of the node stored at offset 4 of the ig, and
    /// cae the address of its offset-4 field. Both results point into that node only when its
    /// address is nonzero.
    /// </summary>
    public static unsafe global::std.im._Node** cad(global::std.ig* q) {
        return (global::std.im._Node**)(*(int*)((nint)q + 4) + 8);
    }

    public static unsafe global::std.im._Node** cae(global::std.ig* q) {
        return (global::std.im._Node**)(*(int*)((nint)q + 4) + 4);
    }

    /// <summary>
    /// The body is empty, so the node is not touched.
    /// </summary>
    public static unsafe void cag(global::std.io* q, global::std.im._Node* _Ptr) {
    }

    /// <summary>
    /// Addresses of the bytes at offsets 20 and 21 of an iq node; caj stops at a nonzero byte at
    /// offset 21.
    /// </summary>
    public static unsafe sbyte* cah(global::std.iq._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 20);
    }

    public static unsafe sbyte* cai(global::std.iq._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 21);
    }

    /// <summary>
    /// Same freeing walk as bzz, for iq nodes, with the same read-before-delete order and the same
    /// stop byte at offset 21.
    /// </summary>
    public static unsafe void caj(global::std.ih* q, global::std.iq._Node* _Rootnode) {
        global::std.iq._Node* s = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 21) == 0) {
            do {
                caj(q, (global::std.iq._Node*)*(int*)((nint)s + 8));
                s = (global::std.iq._Node*)*(int*)s;
                Module.delete((void*)_Rootnode);
                _Rootnode = s;
            } while (*(sbyte*)((nint)s + 21) == 0);
        }
    }

    public static unsafe global::std.iq._Node** can(global::std.ih* q) {
        return (global::std.iq._Node**)(*(int*)((nint)q + 4) + 8);
    }

    public static unsafe global::std.iq._Node** cao(global::std.ih* q) {
        return (global::std.iq._Node**)(*(int*)((nint)q + 4) + 4);
    }

    public static unsafe void caq(global::std.ir* q, global::std.iq._Node* _Ptr) {
    }

    public static unsafe sbyte* car(global::std.iu._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 20);
    }

    public static unsafe sbyte* cas(global::std.iu._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 21);
    }

    /// <summary>
    /// Same walk for iu nodes, with the stop byte at offset 21.
    /// </summary>
    public static unsafe void cat(global::std.ii* q, global::std.iu._Node* _Rootnode) {
        global::std.iu._Node* s = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 21) == 0) {
            do {
                cat(q, (global::std.iu._Node*)*(int*)((nint)s + 8));
                s = (global::std.iu._Node*)*(int*)s;
                Module.delete((void*)_Rootnode);
                _Rootnode = s;
            } while (*(sbyte*)((nint)s + 21) == 0);
        }
    }

    public static unsafe global::std.iu._Node** cax(global::std.ii* q) {
        return (global::std.iu._Node**)(*(int*)((nint)q + 4) + 8);
    }

    public static unsafe global::std.iu._Node** cay(global::std.ii* q) {
        return (global::std.iu._Node**)(*(int*)((nint)q + 4) + 4);
    }

    public static unsafe void cba(global::std.iv* q, global::std.iu._Node* _Ptr) {
    }

    /// <summary>
    /// For iy nodes the two flag bytes sit at offsets 24 and 25 instead of 20 and 21, so cbd tests
    /// offset 25.
    /// </summary>
    public static unsafe sbyte* cbb(global::std.iy._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 24);
    }

    public static unsafe sbyte* cbc(global::std.iy._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 25);
    }

    /// <summary>
    /// Same walk as bzz for iy nodes, stopping at a nonzero byte at offset 25.
    /// </summary>
    public static unsafe void cbd(global::std.ij* q, global::std.iy._Node* _Rootnode) {
        global::std.iy._Node* s = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 25) == 0) {
            do {
                cbd(q, (global::std.iy._Node*)*(int*)((nint)s + 8));
                s = (global::std.iy._Node*)*(int*)s;
                Module.delete((void*)_Rootnode);
                _Rootnode = s;
            } while (*(sbyte*)((nint)s + 25) == 0);
        }
    }

    public static unsafe global::std.iy._Node** cbh(global::std.ij* q) {
        return (global::std.iy._Node**)(*(int*)((nint)q + 4) + 8);
    }

    public static unsafe global::std.iy._Node** cbi(global::std.ij* q) {
        return (global::std.iy._Node**)(*(int*)((nint)q + 4) + 4);
    }

    public static unsafe void cbk(global::std.iz* q, global::std.iy._Node* _Ptr) {
    }

    /// <summary>
    /// Passes the same storage to cbx as an ig const_iterator and returns q, so any change cbx
    /// makes to the stored address shows through q.
    /// </summary>
    public static unsafe global::std.ig.iterator* bzi(global::std.ig.iterator* q) {
        cbx((global::std.ig.const_iterator*)q);
        return q;
    }

    /// <summary>
    /// Stores a node address in a const iterator; cbm reads it back.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ig.const_iterator* cbl(global::std.ig.const_iterator* q, global::std.im._Node* _Pnode) {
        *(int*)q = (int)_Pnode;
        return q;
    }

    public static unsafe global::std.im._Node* cbm(global::std.ig.const_iterator* q) {
        return (global::std.im._Node*)*(int*)q;
    }

    /// <summary>
    /// Same pattern as bzi, using cby for ih iterators; bzq uses cbz and bzu uses cca.
    /// </summary>
    public static unsafe global::std.ih.iterator* bzm(global::std.ih.iterator* q) {
        cby((global::std.ih.const_iterator*)q);
        return q;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ih.const_iterator* cbn(global::std.ih.const_iterator* q, global::std.iq._Node* _Pnode) {
        *(int*)q = (int)_Pnode;
        return q;
    }

    public static unsafe global::std.iq._Node* cbo(global::std.ih.const_iterator* q) {
        return (global::std.iq._Node*)*(int*)q;
    }

    public static unsafe global::std.ii.iterator* bzq(global::std.ii.iterator* q) {
        cbz((global::std.ii.const_iterator*)q);
        return q;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ii.const_iterator* cbp(global::std.ii.const_iterator* q, global::std.iu._Node* _Pnode) {
        *(int*)q = (int)_Pnode;
        return q;
    }

    public static unsafe global::std.iu._Node* cbq(global::std.ii.const_iterator* q) {
        return (global::std.iu._Node*)*(int*)q;
    }

    public static unsafe global::std.ij.iterator* bzu(global::std.ij.iterator* q) {
        cca((global::std.ij.const_iterator*)q);
        return q;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe global::std.ij.const_iterator* cbr(global::std.ij.const_iterator* q, global::std.iy._Node* _Pnode) {
        *(int*)q = (int)_Pnode;
        return q;
    }

    public static unsafe global::std.iy._Node* cbs(global::std.ij.const_iterator* q) {
        return (global::std.iy._Node*)*(int*)q;
    }

    /// <summary>
    /// Passes q to cbx and returns it; cbu, cbv and cbw do the same with cby, cbz and cca.
    /// </summary>
    public static unsafe global::std.ig.const_iterator* cbt(global::std.ig.const_iterator* q) {
        cbx(q);
        return q;
    }

    public static unsafe global::std.ih.const_iterator* cbu(global::std.ih.const_iterator* q) {
        cby(q);
        return q;
    }

    public static unsafe global::std.ii.const_iterator* cbv(global::std.ii.const_iterator* q) {
        cbz(q);
        return q;
    }

    public static unsafe global::std.ij.const_iterator* cbw(global::std.ij.const_iterator* q) {
        cca(q);
        return q;
    }

    /// <summary>
    /// ccb to cce and cci to ccl have empty bodies, and their pointer argument is not read.
    /// </summary>
    public static unsafe void ccb(global::std.im._Node** _Ptr) {
    }

    public static unsafe void ccc(global::std.iq._Node** _Ptr) {
    }

    public static unsafe void ccd(global::std.iu._Node** _Ptr) {
    }

    public static unsafe void cce(global::std.iy._Node** _Ptr) {
    }

    /// <summary>
    /// The body is empty, so the range and _Al are not read; the tagged overload is empty too.
    /// </summary>
    public static unsafe void ccf(global::Siemens.Garlalin.Scl.tSclChildInfo* _First, global::Siemens.Garlalin.Scl.tSclChildInfo* _Last, global::std.ik* _Al) {
    }

    /// <summary>
    /// Requests _Count * 16 bytes, as byx does, and ignores the second argument.
    /// </summary>
    public static unsafe global::Siemens.Garlalin.Scl.tSclChildInfo* ccg(uint _Count, global::Siemens.Garlalin.Scl.tSclChildInfo* __unnamed001) {
        return (global::Siemens.Garlalin.Scl.tSclChildInfo*)@new(_Count * 16u);
    }

    /// <summary>
    /// Swaps the two bytes through a temporary: with *_Left = 1 and *_Right = 0, afterwards *_Left
    /// is 0 and *_Right is 1. Passing the same address twice leaves the byte unchanged.
    /// </summary>
    public static unsafe void cch(sbyte* _Left, sbyte* _Right) {
        sbyte q = *_Left;
        *_Left = *_Right;
        *_Right = q;
    }

    public static unsafe void cci(global::std.im._Node* _Ptr) {
    }

    public static unsafe void ccj(global::std.iq._Node* _Ptr) {
    }

    public static unsafe void cck(global::std.iu._Node* _Ptr) {
    }

    public static unsafe void ccl(global::std.iy._Node* _Ptr) {
    }

    /// <summary>
    /// Neither argument is read; it returns a _Nonscalar_ptr_iterator_tag value.
    /// </summary>
    public static unsafe global::std._Nonscalar_ptr_iterator_tag ccm(global::Siemens.Garlalin.Scl.tSclChildInfo** __unnamed000, global::Siemens.Garlalin.Scl.tSclChildInfo** __unnamed001) {
        global::std._Nonscalar_ptr_iterator_tag q;
        return q;
    }

    public static unsafe void ccf(global::Siemens.Garlalin.Scl.tSclChildInfo* _First, global::Siemens.Garlalin.Scl.tSclChildInfo* _Last, global::std.ik* _Al, global::std._Nonscalar_ptr_iterator_tag __unnamed003) {
    }

    /// <summary>
    /// ccn and cco have empty bodies, so the element at _Ptr is not touched.
    /// </summary>
    public static unsafe void ccn(global::std.ik* q, global::Siemens.Garlalin.Scl.tSclChildInfo* _Ptr) {
    }

    public static unsafe void cco(global::Siemens.Garlalin.Scl.tSclChildInfo* _Ptr) {
    }

    /// <summary>
    /// True when the 16-bit value at offset 8 of the CSclValue is nonzero, so 0 gives false and 5
    /// gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool cct(global::Siemens.Garlalin.Scl.CSclValue* q) {
        int s;
        if (*(ushort*)((nint)q + 8) == 0) {
            s = 0;
        } else {
            s = 1;
        }
        return s != 0;
    }
}
