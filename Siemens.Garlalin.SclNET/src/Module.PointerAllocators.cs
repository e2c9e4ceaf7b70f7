internal partial class Module
{
    /// <summary>
    /// Native release routine used by every pointer-array free helper below. It is declared extern
    /// with PreserveSig, so it is bound to unmanaged code and its result is not turned into a
    /// managed exception.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged|
        System.Runtime.CompilerServices.MethodImplOptions.PreserveSig), 
        System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    // function bfm(std::bi*, Siemens::Garlalin::Scl::CSclConnectedAP**, Siemens::Garlalin::Scl::CSclConnectedAP**)
    public static unsafe void bfm(std.bi* q, 
        /* Siemens::Garlalin::Scl::CSclConnectedAP** */
        Siemens.Garlalin.Scl.CSclConnectedAP**_First, 
        /* Siemens::Garlalin::Scl::CSclConnectedAP** */
        Siemens.Garlalin.Scl.CSclConnectedAP**_Last)
    {

    }

    // function avb(std::ec*, const std::ec*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ec* /* std::ec* */ avb
        (std.ec* q, std.ec* /* const std::ec* */ __unnamed000)
    {
        // Assignment between two objects of this kind copies no state: it hands back the target
        // unchanged, and the source argument is never read.
        return q;
    }

    // function bfo(std::ec*, Siemens::Garlalin::Scl::CSclConnectedAP**, unsigned int)
    public static unsafe void bfo(std.ec* q,
        /* Siemens::Garlalin::Scl::CSclConnectedAP** */
        Siemens.Garlalin.Scl.CSclConnectedAP**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // The element count is ignored here. The whole block is released in one call no matter how
        // many slots it held, so only a pointer returned by the matching allocation helper may be
        // passed in. A pointer into the middle of an array must never be passed.
        delete(_Ptr);
    }

    // function bfp(std::ec*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclConnectedAP** */
       Siemens.Garlalin.Scl.CSclConnectedAP** bfp(std.ec* q,
        /* unsigned int */ uint _Count)
    {
        // Each slot holds one 32-bit pointer, so the byte size is the count times 4; for example,
        // 10 bodies need 40 bytes. The multiply is unsigned and unchecked. Callers must keep the
        // count at or below the limit returned by the matching max-size helper, 1073741823. Above
        // that the product wraps: 1073741824 * 4 becomes 0 and returns a block far smaller than
        // asked for. A count of zero requests zero bytes.
        return (/* Siemens::Garlalin::Scl::CSclConnectedAP** */
        Siemens.Garlalin.Scl.CSclConnectedAP**)@new(_Count * 4);
    }

    // function avc(std::bi::const_iterator*, Siemens::Garlalin::Scl::CSclConnectedAP**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bi::const_iterator* */ std.bi.const_iterator* avc
        (std.bi.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclConnectedAP** */
        Siemens.Garlalin.Scl.CSclConnectedAP**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // The raw pointer is stored as a 32-bit int in the first field of the iterator. This only
        // holds while pointers are 4 bytes wide, the same width assumed by the *4 sizing in the
        // allocation helpers.
        return q;
    }

    // function bfq(std::bj*)
    public static unsafe /* unsigned int */ uint bfq(std.bj* q)
    {
        // 1073741823 equals uint.MaxValue / 4 (4294967295 / 4, rounded down). It is the largest
        // element count whose byte size, count * 4, still fits in an unsigned int. Every max-size
        // helper below returns this same bound for its 4-byte pointer elements.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bfr(std::bj*, Siemens::Garlalin::Scl::CSclVoltageLevel**, Siemens::Garlalin::Scl::CSclVoltageLevel**)
    public static unsafe void bfr(std.bj* q, 
        /* Siemens::Garlalin::Scl::CSclVoltageLevel** */
        Siemens.Garlalin.Scl.CSclVoltageLevel**_First, 
        /* Siemens::Garlalin::Scl::CSclVoltageLevel** */
        Siemens.Garlalin.Scl.CSclVoltageLevel**_Last)
    {

    }

    // function avi(std::ed*, const std::ed*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ed* /* std::ed* */ avi
        (std.ed* q, std.ed* /* const std::ed* */ __unnamed000)
    {
        // Assignment between two objects of this kind is a no-op that returns the target as it
        // was, the same as the other assignment helpers of this form.
        return q;
    }

    // function bft(std::ed*, Siemens::Garlalin::Scl::CSclVoltageLevel**, unsigned int)
    public static unsafe void bft(std.ed* q,
        /* Siemens::Garlalin::Scl::CSclVoltageLevel** */
        Siemens.Garlalin.Scl.CSclVoltageLevel**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Frees the whole voltage-level pointer block in one call and ignores the count. The
        // pointer must come from the matching allocation helper.
        delete(_Ptr);
    }

    // function bfu(std::ed*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclVoltageLevel** */
       Siemens.Garlalin.Scl.CSclVoltageLevel** bfu(std.ed* q,
        /* unsigned int */ uint _Count)
    {
        // The byte size is the count of 4-byte pointer slots times 4; for example, 3 levels need
        // 12 bytes. Callers must keep the count within 1073741823, because larger counts wrap the
        // product to a small size.
        return (/* Siemens::Garlalin::Scl::CSclVoltageLevel** */
        Siemens.Garlalin.Scl.CSclVoltageLevel**)@new(_Count * 4);
    }

    // function avj(std::bj::const_iterator*, Siemens::Garlalin::Scl::CSclVoltageLevel**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bj::const_iterator* */ std.bj.const_iterator* avj
        (std.bj.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclVoltageLevel** */
        Siemens.Garlalin.Scl.CSclVoltageLevel**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // Stores the pointer as a 32-bit int in the first field of the iterator. This depends on
        // 4-byte pointers.
        return q;
    }

    // function bfv(std::bk*)
    public static unsafe /* unsigned int */ uint bfv(std.bk* q)
    {
        // The same limit as the other max-size helpers: uint.MaxValue / 4 = 1073741823 pointer
        // slots. Above it, the byte size would overflow.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bfw(std::bk*, Siemens::Garlalin::Scl::CSclFunction**, Siemens::Garlalin::Scl::CSclFunction**)
    public static unsafe void bfw(std.bk* q, 
        /* Siemens::Garlalin::Scl::CSclFunction** */
        Siemens.Garlalin.Scl.CSclFunction**_First, 
        /* Siemens::Garlalin::Scl::CSclFunction** */
        Siemens.Garlalin.Scl.CSclFunction**_Last)
    {

    }

    // function avp(std::ee*, const std::ee*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ee* /* std::ee* */ avp
        (std.ee* q, std.ee* /* const std::ee* */ __unnamed000)
    {
        // No state is copied, so assignment returns the target unchanged.
        return q;
    }

    // function bfy(std::ee*, Siemens::Garlalin::Scl::CSclFunction**, unsigned int)
    public static unsafe void bfy(std.ee* q,
        /* Siemens::Garlalin::Scl::CSclFunction** */
        Siemens.Garlalin.Scl.CSclFunction**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Releases the function pointer block in one call. The count argument plays no part.
        delete(_Ptr);
    }

    // function bfz(std::ee*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclFunction** */
       Siemens.Garlalin.Scl.CSclFunction** bfz(std.ee* q,
        /* unsigned int */ uint _Count)
    {
        // The byte size is count * 4 and wraps when the count exceeds 1073741823. A zero count
        // requests an empty block.
        return (/* Siemens::Garlalin::Scl::CSclFunction** */
        Siemens.Garlalin.Scl.CSclFunction**)@new(_Count * 4);
    }

    // function avq(std::bk::const_iterator*, Siemens::Garlalin::Scl::CSclFunction**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bk::const_iterator* */ std.bk.const_iterator* avq
        (std.bk.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclFunction** */
        Siemens.Garlalin.Scl.CSclFunction**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // The iterator keeps the address in its first int-sized field, so this only holds for
        // 32-bit pointers.
        return q;
    }

    // function bga(std::bl*)
    public static unsafe /* unsigned int */ uint bga(std.bl* q)
    {
        // 1073741823 is the largest count for which count * 4 bytes still fits in 32 bits.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bgb(std::bl*, Siemens::Garlalin::Scl::CSclBay**, Siemens::Garlalin::Scl::CSclBay**)
    public static unsafe void bgb(std.bl* q, 
        /* Siemens::Garlalin::Scl::CSclBay** */
        Siemens.Garlalin.Scl.CSclBay**_First, 
        /* Siemens::Garlalin::Scl::CSclBay** */
        Siemens.Garlalin.Scl.CSclBay**_Last)
    {

    }

    // function avw(std::ef*, const std::ef*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ef* /* std::ef* */ avw
        (std.ef* q, std.ef* /* const std::ef* */ __unnamed000)
    {
        // Assignment between these objects copies nothing and returns the target as it was.
        return q;
    }

    // function bgd(std::ef*, Siemens::Garlalin::Scl::CSclBay**, unsigned int)
    public static unsafe void bgd(std.ef* q,
        /* Siemens::Garlalin::Scl::CSclBay** */
        Siemens.Garlalin.Scl.CSclBay**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Frees the bay pointer block whole. The passed count is ignored, so partial frees are not
        // possible.
        delete(_Ptr);
    }

    // function bge(std::ef*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclBay** */
       Siemens.Garlalin.Scl.CSclBay** bge(std.ef* q,
        /* unsigned int */ uint _Count)
    {
        // The byte size is count * 4; for example, 25 bays need 100 bytes. The product is
        // unchecked above 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclBay** */
        Siemens.Garlalin.Scl.CSclBay**)@new(_Count * 4);
    }

    // function avx(std::bl::const_iterator*, Siemens::Garlalin::Scl::CSclBay**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bl::const_iterator* */ std.bl.const_iterator* avx
        (std.bl.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclBay** */
        Siemens.Garlalin.Scl.CSclBay**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // Writes the address into the first int-sized field of the iterator. This relies on 4-byte
        // pointers.
        return q;
    }

    // function bgf(std::bm*)
    public static unsafe /* unsigned int */ uint bgf(std.bm* q)
    {
        // The bound is uint.MaxValue / 4. A count above it would overflow the size computation in
        // the matching allocation helper.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bgg(std::bm*, Siemens::Garlalin::Scl::CSclSDI**, Siemens::Garlalin::Scl::CSclSDI**)
    public static unsafe void bgg(std.bm* q, 
        /* Siemens::Garlalin::Scl::CSclSDI** */
        Siemens.Garlalin.Scl.CSclSDI**_First, 
        /* Siemens::Garlalin::Scl::CSclSDI** */
        Siemens.Garlalin.Scl.CSclSDI**_Last)
    {

    }

    // function awd(std::eg*, const std::eg*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.eg* /* std::eg* */ awd
        (std.eg* q, std.eg* /* const std::eg* */ __unnamed000)
    {
        // Returns the target unchanged, because there is no state to assign.
        return q;
    }

    // function bgi(std::eg*, Siemens::Garlalin::Scl::CSclSDI**, unsigned int)
    public static unsafe void bgi(std.eg* q,
        /* Siemens::Garlalin::Scl::CSclSDI** */
        Siemens.Garlalin.Scl.CSclSDI**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Frees the whole block of SDI pointers regardless of the count argument.
        delete(_Ptr);
    }

    // function bgj(std::eg*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclSDI** */
       Siemens.Garlalin.Scl.CSclSDI** bgj(std.eg* q,
        /* unsigned int */ uint _Count)
    {
        // Four bytes per SDI pointer slot. The count must stay at or below 1073741823 so that the
        // byte size does not wrap.
        return (/* Siemens::Garlalin::Scl::CSclSDI** */
        Siemens.Garlalin.Scl.CSclSDI**)@new(_Count * 4);
    }

    // function awe(std::bm::const_iterator*, Siemens::Garlalin::Scl::CSclSDI**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bm::const_iterator* */ std.bm.const_iterator* awe
        (std.bm.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclSDI** */
        Siemens.Garlalin.Scl.CSclSDI**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // The address is truncated to an int and stored in the first field of the iterator, which
        // is exact only with 32-bit pointers.
        return q;
    }

    // function bgk(std::bn*)
    public static unsafe /* unsigned int */ uint bgk(std.bn* q)
    {
        // The same max-count bound of 1073741823 applies to these 4-byte pointer elements.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bgl(std::bn*, Siemens::Garlalin::Scl::CSclDAI**, Siemens::Garlalin::Scl::CSclDAI**)
    public static unsafe void bgl(std.bn* q, 
        /* Siemens::Garlalin::Scl::CSclDAI** */
        Siemens.Garlalin.Scl.CSclDAI**_First, 
        /* Siemens::Garlalin::Scl::CSclDAI** */
        Siemens.Garlalin.Scl.CSclDAI**_Last)
    {

    }

    // function awk(std::eh*, const std::eh*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.eh* /* std::eh* */ awk
        (std.eh* q, std.eh* /* const std::eh* */ __unnamed000)
    {
        // Assignment is a no-op that returns the target.
        return q;
    }

    // function bgn(std::eh*, Siemens::Garlalin::Scl::CSclDAI**, unsigned int)
    public static unsafe void bgn(std.eh* q,
        /* Siemens::Garlalin::Scl::CSclDAI** */
        Siemens.Garlalin.Scl.CSclDAI**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Releases the DAI pointer block in a single call. The count is not used.
        delete(_Ptr);
    }

    // function bgo(std::eh*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclDAI** */
       Siemens.Garlalin.Scl.CSclDAI** bgo(std.eh* q,
        /* unsigned int */ uint _Count)
    {
        // The byte size is count * 4; for example, 1000 DAI entries need 4000 bytes. It wraps past
        // a count of 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclDAI** */
        Siemens.Garlalin.Scl.CSclDAI**)@new(_Count * 4);
    }

    // function awl(std::bn::const_iterator*, Siemens::Garlalin::Scl::CSclDAI**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bn::const_iterator* */ std.bn.const_iterator* awl
        (std.bn.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclDAI** */
        Siemens.Garlalin.Scl.CSclDAI**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // Stores the raw pointer as a 32-bit int in the first field of the iterator.
        return q;
    }

    // function bgp(std::bo*)
    public static unsafe /* unsigned int */ uint bgp(std.bo* q)
    {
        // The max count is 4294967295 / 4 = 1073741823, so that count * 4 cannot overflow an
        // unsigned int.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bgq(std::bo*, Siemens::Garlalin::Scl::CSclDataSet**, Siemens::Garlalin::Scl::CSclDataSet**)
    public static unsafe void bgq(std.bo* q, 
        /* Siemens::Garlalin::Scl::CSclDataSet** */
        Siemens.Garlalin.Scl.CSclDataSet**_First, 
        /* Siemens::Garlalin::Scl::CSclDataSet** */
        Siemens.Garlalin.Scl.CSclDataSet**_Last)
    {

    }

    // function awr(std::ei*, const std::ei*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ei* /* std::ei* */ awr
        (std.ei* q, std.ei* /* const std::ei* */ __unnamed000)
    {
        // No state is transferred, so assignment returns the target untouched.
        return q;
    }

    // function bgs(std::ei*, Siemens::Garlalin::Scl::CSclDataSet**, unsigned int)
    public static unsafe void bgs(std.ei* q,
        /* Siemens::Garlalin::Scl::CSclDataSet** */
        Siemens.Garlalin.Scl.CSclDataSet**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Frees the data-set pointer block whole. The count argument is ignored.
        delete(_Ptr);
    }

    // function bgt(std::ei*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclDataSet** */
       Siemens.Garlalin.Scl.CSclDataSet** bgt(std.ei* q,
        /* unsigned int */ uint _Count)
    {
        // Four bytes per data-set pointer. Counts above 1073741823 wrap the requested size.
        return (/* Siemens::Garlalin::Scl::CSclDataSet** */
        Siemens.Garlalin.Scl.CSclDataSet**)@new(_Count * 4);
    }

    // function aws(std::bo::const_iterator*, Siemens::Garlalin::Scl::CSclDataSet**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bo::const_iterator* */ std.bo.const_iterator* aws
        (std.bo.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclDataSet** */
        Siemens.Garlalin.Scl.CSclDataSet**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // The iterator's first field receives the address as an int, which assumes 4-byte
        // pointers.
        return q;
    }

    // function bgu(std::bp*)
    public static unsafe /* unsigned int */ uint bgu(std.bp* q)
    {
        // The same 1073741823 bound keeps count * 4 within 32 bits.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bgv(std::bp*, Siemens::Garlalin::Scl::CSclReportControl**, Siemens::Garlalin::Scl::CSclReportControl**)
    public static unsafe void bgv(std.bp* q, 
        /* Siemens::Garlalin::Scl::CSclReportControl** */
        Siemens.Garlalin.Scl.CSclReportControl**_First, 
        /* Siemens::Garlalin::Scl::CSclReportControl** */
        Siemens.Garlalin.Scl.CSclReportControl**_Last)
    {

    }

    // function awy(std::ej*, const std::ej*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ej* /* std::ej* */ awy
        (std.ej* q, std.ej* /* const std::ej* */ __unnamed000)
    {
        // Assignment copies nothing and returns the target.
        return q;
    }

    // function bgx(std::ej*, Siemens::Garlalin::Scl::CSclReportControl**, unsigned int)
    public static unsafe void bgx(std.ej* q,
        /* Siemens::Garlalin::Scl::CSclReportControl** */
        Siemens.Garlalin.Scl.CSclReportControl**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Releases the report-control pointer block in one call, whatever count is passed.
        delete(_Ptr);
    }

    // function bgy(std::ej*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclReportControl** */
       Siemens.Garlalin.Scl.CSclReportControl** bgy(std.ej* q,
        /* unsigned int */ uint _Count)
    {
        // The byte size is count * 4 and must not exceed 32 bits, so the count must be at most
        // 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclReportControl** */
        Siemens.Garlalin.Scl.CSclReportControl**)@new(_Count * 4);
    }

    // function awz(std::bp::const_iterator*, Siemens::Garlalin::Scl::CSclReportControl**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bp::const_iterator* */ std.bp.const_iterator* awz
        (std.bp.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclReportControl** */
        Siemens.Garlalin.Scl.CSclReportControl**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // Puts the address into the first int-sized field of the iterator. This is valid only for
        // 32-bit pointers.
        return q;
    }

    // function bgz(std::bq*)
    public static unsafe /* unsigned int */ uint bgz(std.bq* q)
    {
        // The largest count whose 4-byte-per-slot size still fits an unsigned int.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bha(std::bq*, Siemens::Garlalin::Scl::CSclLogControl**, Siemens::Garlalin::Scl::CSclLogControl**)
    public static unsafe void bha(std.bq* q, 
        /* Siemens::Garlalin::Scl::CSclLogControl** */
        Siemens.Garlalin.Scl.CSclLogControl**_First, 
        /* Siemens::Garlalin::Scl::CSclLogControl** */
        Siemens.Garlalin.Scl.CSclLogControl**_Last)
    {

    }

    // function axf(std::ek*, const std::ek*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ek* /* std::ek* */ axf
        (std.ek* q, std.ek* /* const std::ek* */ __unnamed000)
    {
        // Returns the target unchanged, because assignment has nothing to copy.
        return q;
    }

    // function bhc(std::ek*, Siemens::Garlalin::Scl::CSclLogControl**, unsigned int)
    public static unsafe void bhc(std.ek* q,
        /* Siemens::Garlalin::Scl::CSclLogControl** */
        Siemens.Garlalin.Scl.CSclLogControl**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Frees the log-control pointer block whole. The count is not consulted.
        delete(_Ptr);
    }

    // function bhd(std::ek*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclLogControl** */
       Siemens.Garlalin.Scl.CSclLogControl** bhd(std.ek* q,
        /* unsigned int */ uint _Count)
    {
        // Four bytes per slot; for example, 2 log controls need 8 bytes. The size is unchecked
        // above 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclLogControl** */
        Siemens.Garlalin.Scl.CSclLogControl**)@new(_Count * 4);
    }

    // function axg(std::bq::const_iterator*, Siemens::Garlalin::Scl::CSclLogControl**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::bq::const_iterator* */ std.bq.const_iterator* axg
        (std.bq.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclLogControl** */
        Siemens.Garlalin.Scl.CSclLogControl**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // Stores the pointer in the first field of the iterator as a 32-bit int.
        return q;
    }

    // function bhe(std::br*)
    public static unsafe /* unsigned int */ uint bhe(std.br* q)
    {
        // The bound is uint.MaxValue / 4 = 1073741823 pointer slots.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhf(std::br*, Siemens::Garlalin::Scl::CSclDOI**, Siemens::Garlalin::Scl::CSclDOI**)
    public static unsafe void bhf(std.br* q, 
        /* Siemens::Garlalin::Scl::CSclDOI** */
        Siemens.Garlalin.Scl.CSclDOI**_First, 
        /* Siemens::Garlalin::Scl::CSclDOI** */
        Siemens.Garlalin.Scl.CSclDOI**_Last)
    {

    }

    // function axm(std::el*, const std::el*)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.el* /* std::el* */ axm
        (std.el* q, std.el* /* const std::el* */ __unnamed000)
    {
        // Assignment is a no-op that returns the target as it was.
        return q;
    }

    // function bhh(std::el*, Siemens::Garlalin::Scl::CSclDOI**, unsigned int)
    public static unsafe void bhh(std.el* q,
        /* Siemens::Garlalin::Scl::CSclDOI** */
        Siemens.Garlalin.Scl.CSclDOI**_Ptr,
        /* unsigned int */ uint __unnamed001)
    {
        // Releases the DOI pointer block in a single call and ignores the count.
        delete(_Ptr);
    }

    // function bhi(std::el*, unsigned int)
    public static unsafe /* Siemens::Garlalin::Scl::CSclDOI** */
       Siemens.Garlalin.Scl.CSclDOI** bhi(std.el* q,
        /* unsigned int */ uint _Count)
    {
        // The byte size is count * 4. The count must stay within 1073741823, or the product wraps.
        return (/* Siemens::Garlalin::Scl::CSclDOI** */
        Siemens.Garlalin.Scl.CSclDOI**)@new(_Count * 4);
    }

    // function axn(std::br::const_iterator*, Siemens::Garlalin::Scl::CSclDOI**)
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe /* std::br::const_iterator* */ std.br.const_iterator* axn
        (std.br.const_iterator* q,
        /* Siemens::Garlalin::Scl::CSclDOI** */
        Siemens.Garlalin.Scl.CSclDOI**_Ptr)
    {
        ((/* int */ int*)q)[0] = (/* int */ int)_Ptr;
        // The address is kept as an int in the first field of the iterator, which depends on
        // 4-byte pointers.
        return q;
    }

    // function bhl(std::cn*)
    public static unsafe /* unsigned int */ uint bhl(std.cn* q)
    {
        // Every max-size helper from here on returns the same 1073741823. All of their elements
        // are 4-byte pointers, so count * 4 must fit in 32 bits.
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhm(std::co*)
    public static unsafe /* unsigned int */ uint bhm(std.co* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhn(std::cp*)
    public static unsafe /* unsigned int */ uint bhn(std.cp* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bho(std::cq*)
    public static unsafe /* unsigned int */ uint bho(std.cq* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhp(std::cr*)
    public static unsafe /* unsigned int */ uint bhp(std.cr* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhq(std::cs*)
    public static unsafe /* unsigned int */ uint bhq(std.cs* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhr(std::ct*)
    public static unsafe /* unsigned int */ uint bhr(std.ct* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhs(std::cu*)
    public static unsafe /* unsigned int */ uint bhs(std.cu* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bht(std::cv*)
    public static unsafe /* unsigned int */ uint bht(std.cv* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhu(std::cw*)
    public static unsafe /* unsigned int */ uint bhu(std.cw* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhv(std::cx*)
    public static unsafe /* unsigned int */ uint bhv(std.cx* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhw(std::cy*)
    public static unsafe /* unsigned int */ uint bhw(std.cy* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhx(std::cz*)
    public static unsafe /* unsigned int */ uint bhx(std.cz* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhy(std::da*)
    public static unsafe /* unsigned int */ uint bhy(std.da* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bhz(std::db*)
    public static unsafe /* unsigned int */ uint bhz(std.db* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bia(std::dc*)
    public static unsafe /* unsigned int */ uint bia(std.dc* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bib(std::dd*)
    public static unsafe /* unsigned int */ uint bib(std.dd* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bic(std::de*)
    public static unsafe /* unsigned int */ uint bic(std.de* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bid(std::df*)
    public static unsafe /* unsigned int */ uint bid(std.df* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bie(std::dg*)
    public static unsafe /* unsigned int */ uint bie(std.dg* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bif(std::dh*)
    public static unsafe /* unsigned int */ uint bif(std.dh* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function big(std::di*)
    public static unsafe /* unsigned int */ uint big(std.di* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bih(std::dj*)
    public static unsafe /* unsigned int */ uint bih(std.dj* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bii(std::dk*)
    public static unsafe /* unsigned int */ uint bii(std.dk* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bij(std::dl*)
    public static unsafe /* unsigned int */ uint bij(std.dl* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bik(std::dm*)
    public static unsafe /* unsigned int */ uint bik(std.dm* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bil(std::dn*)
    public static unsafe /* unsigned int */ uint bil(std.dn* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bim(std::dp*)
    public static unsafe /* unsigned int */ uint bim(std.dp* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bin(std::dq*)
    public static unsafe /* unsigned int */ uint bin(std.dq* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bio(std::dr*)
    public static unsafe /* unsigned int */ uint bio(std.dr* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bip(std::ds*)
    public static unsafe /* unsigned int */ uint bip(std.ds* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function biq(std::dt*)
    public static unsafe /* unsigned int */ uint biq(std.dt* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bir(std::du*)
    public static unsafe /* unsigned int */ uint bir(std.du* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bis(std::dv*)
    public static unsafe /* unsigned int */ uint bis(std.dv* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bit(std::dw*)
    public static unsafe /* unsigned int */ uint bit(std.dw* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function biu(std::dx*)
    public static unsafe /* unsigned int */ uint biu(std.dx* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function biv(std::dy*)
    public static unsafe /* unsigned int */ uint biv(std.dy* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function biw(std::dz*)
    public static unsafe /* unsigned int */ uint biw(std.dz* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bix(std::ea*)
    public static unsafe /* unsigned int */ uint bix(std.ea* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function biy(std::eb*)
    public static unsafe /* unsigned int */ uint biy(std.eb* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function biz(std::ec*)
    public static unsafe /* unsigned int */ uint biz(std.ec* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bja(std::ed*)
    public static unsafe /* unsigned int */ uint bja(std.ed* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bjb(std::ee*)
    public static unsafe /* unsigned int */ uint bjb(std.ee* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bjc(std::ef*)
    public static unsafe /* unsigned int */ uint bjc(std.ef* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bjd(std::eg*)
    public static unsafe /* unsigned int */ uint bjd(std.eg* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bje(std::eh*)
    public static unsafe /* unsigned int */ uint bje(std.eh* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bjf(std::ei*)
    public static unsafe /* unsigned int */ uint bjf(std.ei* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bjg(std::ej*)
    public static unsafe /* unsigned int */ uint bjg(std.ej* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bjh(std::ek*)
    public static unsafe /* unsigned int */ uint bjh(std.ek* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bji(std::el*)
    public static unsafe /* unsigned int */ uint bji(std.el* q)
    {
        return (/* unsigned int */ uint)1073741823;
    }

    // function bjt(Siemens::Garlalin::Scl::CSclPrivate**, Siemens::Garlalin::Scl::CSclPrivate**, std::cn*)
    public static unsafe void bjt
        (/* Siemens::Garlalin::Scl::CSclPrivate** */
        Siemens.Garlalin.Scl.CSclPrivate**_First,         
        /* Siemens::Garlalin::Scl::CSclPrivate** */
        Siemens.Garlalin.Scl.CSclPrivate**_Last, 
        /* std::cn* */ std.cn* _Al)
    {

    }

    // function bju(unsigned int, Siemens::Garlalin::Scl::CSclPrivate**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclPrivate** */
       Siemens.Garlalin.Scl.CSclPrivate** bju
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclPrivate** */
        Siemens.Garlalin.Scl.CSclPrivate**__unnamed001)
    {
        // The trailing pointer argument only selects the element type and is never read. The size
        // is count * 4 bytes and wraps for counts above 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclPrivate** */
        Siemens.Garlalin.Scl.CSclPrivate**)@new(_Count * 4);
    }

    // function bjv(Siemens::Garlalin::Scl::CSclLN**, Siemens::Garlalin::Scl::CSclLN**, std::co*)
    public static unsafe void bjv
        (/* Siemens::Garlalin::Scl::CSclLN** */
        Siemens.Garlalin.Scl.CSclLN**_First, 
        /* Siemens::Garlalin::Scl::CSclLN** */
        Siemens.Garlalin.Scl.CSclLN**_Last, 
        /* std::co* */ std.co* _Al)
    {

    }

    // function bjw(unsigned int, Siemens::Garlalin::Scl::CSclLN**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclLN** */
       Siemens.Garlalin.Scl.CSclLN** bjw
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclLN** */
        Siemens.Garlalin.Scl.CSclLN**__unnamed001)
    {
        // Four bytes per pointer slot; for example, 12 entries need 48 bytes. The type-tag
        // argument is unused.
        return (/* Siemens::Garlalin::Scl::CSclLN** */
        Siemens.Garlalin.Scl.CSclLN**)@new(_Count * 4);
    }

    // function bjx(Siemens::Garlalin::Scl::CSclP**, Siemens::Garlalin::Scl::CSclP**, std::cp*)
    public static unsafe void bjx
        (/* Siemens::Garlalin::Scl::CSclP** */
        Siemens.Garlalin.Scl.CSclP**_First, 
        /* Siemens::Garlalin::Scl::CSclP** */
        Siemens.Garlalin.Scl.CSclP**_Last, 
        /* std::cp* */ std.cp* _Al)
    {

    }

    // function bjy(unsigned int, Siemens::Garlalin::Scl::CSclP**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclP** */
       Siemens.Garlalin.Scl.CSclP** bjy
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclP** */
        Siemens.Garlalin.Scl.CSclP**__unnamed001)
    {
        // The byte size is count * 4 with no overflow check. Keep the count at or below
        // 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclP** */
        Siemens.Garlalin.Scl.CSclP**)@new(_Count * 4);
    }

    // function bjz(Siemens::Garlalin::Scl::CSclVal**, Siemens::Garlalin::Scl::CSclVal**, std::cq*)
    public static unsafe void bjz
        (/* Siemens::Garlalin::Scl::CSclVal** */
        Siemens.Garlalin.Scl.CSclVal**_First, 
        /* Siemens::Garlalin::Scl::CSclVal** */
        Siemens.Garlalin.Scl.CSclVal**_Last, 
        /* std::cq* */ std.cq* _Al)
    {

    }

    // function bka(unsigned int, Siemens::Garlalin::Scl::CSclVal**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclVal** */
       Siemens.Garlalin.Scl.CSclVal** bka
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclVal** */
        Siemens.Garlalin.Scl.CSclVal**__unnamed001)
    {
        // The size grows by 4 bytes per value pointer. A zero count requests an empty block.
        return (/* Siemens::Garlalin::Scl::CSclVal** */
        Siemens.Garlalin.Scl.CSclVal**)@new(_Count * 4);
    }

    // function bkb(Siemens::Garlalin::Scl::CSclLNode**, Siemens::Garlalin::Scl::CSclLNode**, std::cr*)
    public static unsafe void bkb
        (/* Siemens::Garlalin::Scl::CSclLNode** */
        Siemens.Garlalin.Scl.CSclLNode**_First, 
        /* Siemens::Garlalin::Scl::CSclLNode** */
        Siemens.Garlalin.Scl.CSclLNode**_Last, 
        /* std::cr* */ std.cr* _Al)
    {

    }

    // function bkc(unsigned int, Siemens::Garlalin::Scl::CSclLNode**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclLNode** */
       Siemens.Garlalin.Scl.CSclLNode** bkc
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclLNode** */
        Siemens.Garlalin.Scl.CSclLNode**__unnamed001)
    {
        // The size is count * 4. The second argument only fixes the pointer type of the result.
        return (/* Siemens::Garlalin::Scl::CSclLNode** */
        Siemens.Garlalin.Scl.CSclLNode**)@new(_Count * 4);
    }

    // function bkd(Siemens::Garlalin::Scl::CSclPowerTransformer**, Siemens::Garlalin::Scl::CSclPowerTransformer**, std::cs*)
    public static unsafe void bkd
        (/* Siemens::Garlalin::Scl::CSclPowerTransformer** */
        Siemens.Garlalin.Scl.CSclPowerTransformer**_First, 
        /* Siemens::Garlalin::Scl::CSclPowerTransformer** */
        Siemens.Garlalin.Scl.CSclPowerTransformer**_Last, 
        /* std::cs* */ std.cs* _Al)
    {

    }

    // function bke(unsigned int, Siemens::Garlalin::Scl::CSclPowerTransformer**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclPowerTransformer** */
       Siemens.Garlalin.Scl.CSclPowerTransformer** bke
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclPowerTransformer** */
        Siemens.Garlalin.Scl.CSclPowerTransformer**__unnamed001)
    {
        // Four bytes per transformer pointer. Counts above 1073741823 wrap the product.
        return (/* Siemens::Garlalin::Scl::CSclPowerTransformer** */
        Siemens.Garlalin.Scl.CSclPowerTransformer**)@new(_Count * 4);
    }

    // function bkf(Siemens::Garlalin::Scl::CSclGeneralEquipment**, Siemens::Garlalin::Scl::CSclGeneralEquipment**, std::ct*)
    public static unsafe void bkf
        (/* Siemens::Garlalin::Scl::CSclGeneralEquipment** */
        Siemens.Garlalin.Scl.CSclGeneralEquipment**_First, 
        /* Siemens::Garlalin::Scl::CSclGeneralEquipment** */
        Siemens.Garlalin.Scl.CSclGeneralEquipment**_Last, 
        /* std::ct* */ std.ct* _Al)
    {

    }

    // function bkg(unsigned int, Siemens::Garlalin::Scl::CSclGeneralEquipment**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclGeneralEquipment** */
       Siemens.Garlalin.Scl.CSclGeneralEquipment** bkg
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclGeneralEquipment** */
        Siemens.Garlalin.Scl.CSclGeneralEquipment**__unnamed001)
    {
        // The byte size is count * 4; for example, 7 entries need 28 bytes.
        return (/* Siemens::Garlalin::Scl::CSclGeneralEquipment** */
        Siemens.Garlalin.Scl.CSclGeneralEquipment**)@new(_Count * 4);
    }

    // function bkh(Siemens::Garlalin::Scl::CSclConductingEquipment**, Siemens::Garlalin::Scl::CSclConductingEquipment**, std::cu*)
    public static unsafe void bkh
        (/* Siemens::Garlalin::Scl::CSclConductingEquipment** */
        Siemens.Garlalin.Scl.CSclConductingEquipment**_First, 
        /* Siemens::Garlalin::Scl::CSclConductingEquipment** */
        Siemens.Garlalin.Scl.CSclConductingEquipment**_Last, 
        /* std::cu* */ std.cu* _Al)
    {

    }

    // function bki(unsigned int, Siemens::Garlalin::Scl::CSclConductingEquipment**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclConductingEquipment** */
       Siemens.Garlalin.Scl.CSclConductingEquipment** bki
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclConductingEquipment** */
        Siemens.Garlalin.Scl.CSclConductingEquipment**__unnamed001)
    {
        // Unchecked count * 4 sizing. The caller keeps the count within the 1073741823 limit.
        return (/* Siemens::Garlalin::Scl::CSclConductingEquipment** */
        Siemens.Garlalin.Scl.CSclConductingEquipment**)@new(_Count * 4);
    }

    // function bkj(Siemens::Garlalin::Scl::CSclConnectivityNode**, Siemens::Garlalin::Scl::CSclConnectivityNode**, std::cv*)
    public static unsafe void bkj
        (/* Siemens::Garlalin::Scl::CSclConnectivityNode** */
        Siemens.Garlalin.Scl.CSclConnectivityNode**_First, 
        /* Siemens::Garlalin::Scl::CSclConnectivityNode** */
        Siemens.Garlalin.Scl.CSclConnectivityNode**_Last, 
        /* std::cv* */ std.cv* _Al)
    {

    }

    // function bkk(unsigned int, Siemens::Garlalin::Scl::CSclConnectivityNode**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclConnectivityNode** */
       Siemens.Garlalin.Scl.CSclConnectivityNode** bkk
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclConnectivityNode** */
        Siemens.Garlalin.Scl.CSclConnectivityNode**__unnamed001)
    {
        // Allocates count pointer slots of 4 bytes each. The type-tag argument is not read.
        return (/* Siemens::Garlalin::Scl::CSclConnectivityNode** */
        Siemens.Garlalin.Scl.CSclConnectivityNode**)@new(_Count * 4);
    }

    // function bkl(Siemens::Garlalin::Scl::CSclSubNetwork**, Siemens::Garlalin::Scl::CSclSubNetwork**, std::cw*)
    public static unsafe void bkl
        (/* Siemens::Garlalin::Scl::CSclSubNetwork** */
        Siemens.Garlalin.Scl.CSclSubNetwork**_First, 
        /* Siemens::Garlalin::Scl::CSclSubNetwork** */
        Siemens.Garlalin.Scl.CSclSubNetwork**_Last, 
        /* std::cw* */ std.cw* _Al)
    {

    }

    // function bkm(unsigned int, Siemens::Garlalin::Scl::CSclSubNetwork**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclSubNetwork** */
       Siemens.Garlalin.Scl.CSclSubNetwork** bkm
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclSubNetwork** */
        Siemens.Garlalin.Scl.CSclSubNetwork**__unnamed001)
    {
        // The size is count * 4; a count of 1073741824 would wrap to 0 bytes.
        return (/* Siemens::Garlalin::Scl::CSclSubNetwork** */
        Siemens.Garlalin.Scl.CSclSubNetwork**)@new(_Count * 4);
    }

    // function bkn(Siemens::Garlalin::Scl::CSclTerminal**, Siemens::Garlalin::Scl::CSclTerminal**, std::cx*)
    public static unsafe void bkn
        (/* Siemens::Garlalin::Scl::CSclTerminal** */
        Siemens.Garlalin.Scl.CSclTerminal**_First, 
        /* Siemens::Garlalin::Scl::CSclTerminal** */
        Siemens.Garlalin.Scl.CSclTerminal**_Last, 
        /* std::cx* */ std.cx* _Al)
    {

    }

    // function bko(unsigned int, Siemens::Garlalin::Scl::CSclTerminal**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclTerminal** */
       Siemens.Garlalin.Scl.CSclTerminal** bko
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclTerminal** */
        Siemens.Garlalin.Scl.CSclTerminal**__unnamed001)
    {
        // Four bytes per terminal pointer, with no overflow check on the multiply.
        return (/* Siemens::Garlalin::Scl::CSclTerminal** */
        Siemens.Garlalin.Scl.CSclTerminal**)@new(_Count * 4);
    }

    // function bkp(Siemens::Garlalin::Scl::CSclSubEquipment**, Siemens::Garlalin::Scl::CSclSubEquipment**, std::cy*)
    public static unsafe void bkp
        (/* Siemens::Garlalin::Scl::CSclSubEquipment** */
        Siemens.Garlalin.Scl.CSclSubEquipment**_First, 
        /* Siemens::Garlalin::Scl::CSclSubEquipment** */
        Siemens.Garlalin.Scl.CSclSubEquipment**_Last, 
        /* std::cy* */ std.cy* _Al)
    {

    }

    // function bkq(unsigned int, Siemens::Garlalin::Scl::CSclSubEquipment**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclSubEquipment** */
       Siemens.Garlalin.Scl.CSclSubEquipment** bkq
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclSubEquipment** */
        Siemens.Garlalin.Scl.CSclSubEquipment**__unnamed001)
    {
        // The byte size is count * 4, and the count must be at most 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclSubEquipment** */
        Siemens.Garlalin.Scl.CSclSubEquipment**)@new(_Count * 4);
    }

    // function bkr(Siemens::Garlalin::Scl::CSclGSE**, Siemens::Garlalin::Scl::CSclGSE**, std::cz*)
    public static unsafe void bkr
        (/* Siemens::Garlalin::Scl::CSclGSE** */
        Siemens.Garlalin.Scl.CSclGSE**_First, 
        /* Siemens::Garlalin::Scl::CSclGSE** */
        Siemens.Garlalin.Scl.CSclGSE**_Last, 
        /* std::cz* */ std.cz* _Al)
    {

    }

    // function bks(unsigned int, Siemens::Garlalin::Scl::CSclGSE**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclGSE** */
       Siemens.Garlalin.Scl.CSclGSE** bks
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclGSE** */
        Siemens.Garlalin.Scl.CSclGSE**__unnamed001)
    {
        // Allocates 4 bytes per GSE pointer. The second argument only selects the type.
        return (/* Siemens::Garlalin::Scl::CSclGSE** */
        Siemens.Garlalin.Scl.CSclGSE**)@new(_Count * 4);
    }

    // function bkt(Siemens::Garlalin::Scl::CSclSMV**, Siemens::Garlalin::Scl::CSclSMV**, std::da*)
    public static unsafe void bkt
        (/* Siemens::Garlalin::Scl::CSclSMV** */
        Siemens.Garlalin.Scl.CSclSMV**_First, 
        /* Siemens::Garlalin::Scl::CSclSMV** */
        Siemens.Garlalin.Scl.CSclSMV**_Last, 
        /* std::da* */ std.da* _Al)
    {

    }

    // function bku(unsigned int, Siemens::Garlalin::Scl::CSclSMV**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclSMV** */
       Siemens.Garlalin.Scl.CSclSMV** bku
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclSMV** */
        Siemens.Garlalin.Scl.CSclSMV**__unnamed001)
    {
        // The size is count * 4 and is unchecked above 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclSMV** */
        Siemens.Garlalin.Scl.CSclSMV**)@new(_Count * 4);
    }

    // function bkv(Siemens::Garlalin::Scl::CSclPhysConn**, Siemens::Garlalin::Scl::CSclPhysConn**, std::db*)
    public static unsafe void bkv
        (/* Siemens::Garlalin::Scl::CSclPhysConn** */
        Siemens.Garlalin.Scl.CSclPhysConn**_First, 
        /* Siemens::Garlalin::Scl::CSclPhysConn** */
        Siemens.Garlalin.Scl.CSclPhysConn**_Last, 
        /* std::db* */ std.db* _Al)
    {

    }

    // function bkw(unsigned int, Siemens::Garlalin::Scl::CSclPhysConn**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclPhysConn** */
       Siemens.Garlalin.Scl.CSclPhysConn** bkw
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclPhysConn** */
        Siemens.Garlalin.Scl.CSclPhysConn**__unnamed001)
    {
        // Four bytes per slot; for example, 4 connections need 16 bytes.
        return (/* Siemens::Garlalin::Scl::CSclPhysConn** */
        Siemens.Garlalin.Scl.CSclPhysConn**)@new(_Count * 4);
    }

    // function bkx(Siemens::Garlalin::Scl::CSclBDA**, Siemens::Garlalin::Scl::CSclBDA**, std::dc*)
    public static unsafe void bkx
        (/* Siemens::Garlalin::Scl::CSclBDA** */
        Siemens.Garlalin.Scl.CSclBDA**_First, 
        /* Siemens::Garlalin::Scl::CSclBDA** */
        Siemens.Garlalin.Scl.CSclBDA**_Last, 
        /* std::dc* */ std.dc* _Al)
    {

    }

    // function bky(unsigned int, Siemens::Garlalin::Scl::CSclBDA**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclBDA** */
       Siemens.Garlalin.Scl.CSclBDA** bky
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclBDA** */
        Siemens.Garlalin.Scl.CSclBDA**__unnamed001)
    {
        // The byte size is count * 4. The type-tag argument is unused.
        return (/* Siemens::Garlalin::Scl::CSclBDA** */
        Siemens.Garlalin.Scl.CSclBDA**)@new(_Count * 4);
    }

    // function bkz(Siemens::Garlalin::Scl::CSclSDO**, Siemens::Garlalin::Scl::CSclSDO**, std::dd*)
    public static unsafe void bkz
        (/* Siemens::Garlalin::Scl::CSclSDO** */
        Siemens.Garlalin.Scl.CSclSDO**_First, 
        /* Siemens::Garlalin::Scl::CSclSDO** */
        Siemens.Garlalin.Scl.CSclSDO**_Last, 
        /* std::dd* */ std.dd* _Al)
    {

    }

    // function bla(unsigned int, Siemens::Garlalin::Scl::CSclSDO**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclSDO** */
       Siemens.Garlalin.Scl.CSclSDO** bla
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclSDO** */
        Siemens.Garlalin.Scl.CSclSDO**__unnamed001)
    {
        // Allocates count 4-byte pointer slots. Larger counts wrap the size.
        return (/* Siemens::Garlalin::Scl::CSclSDO** */
        Siemens.Garlalin.Scl.CSclSDO**)@new(_Count * 4);
    }

    // function blb(Siemens::Garlalin::Scl::CSclDA**, Siemens::Garlalin::Scl::CSclDA**, std::de*)
    public static unsafe void blb
        (/* Siemens::Garlalin::Scl::CSclDA** */
        Siemens.Garlalin.Scl.CSclDA**_First, 
        /* Siemens::Garlalin::Scl::CSclDA** */
        Siemens.Garlalin.Scl.CSclDA**_Last, 
        /* std::de* */ std.de* _Al)
    {

    }

    // function blc(unsigned int, Siemens::Garlalin::Scl::CSclDA**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclDA** */
       Siemens.Garlalin.Scl.CSclDA** blc
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclDA** */
        Siemens.Garlalin.Scl.CSclDA**__unnamed001)
    {
        // The size is count * 4, and the count must stay within 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclDA** */
        Siemens.Garlalin.Scl.CSclDA**)@new(_Count * 4);
    }

    // function bld(Siemens::Garlalin::Scl::CSclFCDA**, Siemens::Garlalin::Scl::CSclFCDA**, std::df*)
    public static unsafe void bld
        (/* Siemens::Garlalin::Scl::CSclFCDA** */
        Siemens.Garlalin.Scl.CSclFCDA**_First, 
        /* Siemens::Garlalin::Scl::CSclFCDA** */
        Siemens.Garlalin.Scl.CSclFCDA**_Last, 
        /* std::df* */ std.df* _Al)
    {

    }

    // function ble(unsigned int, Siemens::Garlalin::Scl::CSclFCDA**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclFCDA** */
       Siemens.Garlalin.Scl.CSclFCDA** ble
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclFCDA** */
        Siemens.Garlalin.Scl.CSclFCDA**__unnamed001)
    {
        // Four bytes per FCDA pointer, with an unchecked multiply.
        return (/* Siemens::Garlalin::Scl::CSclFCDA** */
        Siemens.Garlalin.Scl.CSclFCDA**)@new(_Count * 4);
    }

    // function blf(Siemens::Garlalin::Scl::CSclLNodeType**, Siemens::Garlalin::Scl::CSclLNodeType**, std::dg*)
    public static unsafe void blf
        (/* Siemens::Garlalin::Scl::CSclLNodeType** */
        Siemens.Garlalin.Scl.CSclLNodeType**_First, 
        /* Siemens::Garlalin::Scl::CSclLNodeType** */
        Siemens.Garlalin.Scl.CSclLNodeType**_Last, 
        /* std::dg* */ std.dg* _Al)
    {

    }

    // function blg(unsigned int, Siemens::Garlalin::Scl::CSclLNodeType**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclLNodeType** */
       Siemens.Garlalin.Scl.CSclLNodeType** blg
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclLNodeType** */
        Siemens.Garlalin.Scl.CSclLNodeType**__unnamed001)
    {
        // The byte size is count * 4. A zero count requests zero bytes.
        return (/* Siemens::Garlalin::Scl::CSclLNodeType** */
        Siemens.Garlalin.Scl.CSclLNodeType**)@new(_Count * 4);
    }

    // function blh(Siemens::Garlalin::Scl::CSclDOType**, Siemens::Garlalin::Scl::CSclDOType**, std::dh*)
    public static unsafe void blh
        (/* Siemens::Garlalin::Scl::CSclDOType** */
        Siemens.Garlalin.Scl.CSclDOType**_First, 
        /* Siemens::Garlalin::Scl::CSclDOType** */
        Siemens.Garlalin.Scl.CSclDOType**_Last, 
        /* std::dh* */ std.dh* _Al)
    {

    }

    // function bli(unsigned int, Siemens::Garlalin::Scl::CSclDOType**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclDOType** */
       Siemens.Garlalin.Scl.CSclDOType** bli
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclDOType** */
        Siemens.Garlalin.Scl.CSclDOType**__unnamed001)
    {
        // Allocates 4 bytes per pointer slot. The count is bounded by 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclDOType** */
        Siemens.Garlalin.Scl.CSclDOType**)@new(_Count * 4);
    }

    // function blj(Siemens::Garlalin::Scl::CSclDAType**, Siemens::Garlalin::Scl::CSclDAType**, std::di*)
    public static unsafe void blj
        (/* Siemens::Garlalin::Scl::CSclDAType** */
        Siemens.Garlalin.Scl.CSclDAType**_First, 
        /* Siemens::Garlalin::Scl::CSclDAType** */
        Siemens.Garlalin.Scl.CSclDAType**_Last, 
        /* std::di* */ std.di* _Al)
    {

    }

    // function blk(unsigned int, Siemens::Garlalin::Scl::CSclDAType**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclDAType** */
       Siemens.Garlalin.Scl.CSclDAType** blk
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclDAType** */
        Siemens.Garlalin.Scl.CSclDAType**__unnamed001)
    {
        // The size is count * 4. The second argument only fixes the result type.
        return (/* Siemens::Garlalin::Scl::CSclDAType** */
        Siemens.Garlalin.Scl.CSclDAType**)@new(_Count * 4);
    }

    // function bll(Siemens::Garlalin::Scl::CSclEnumType**, Siemens::Garlalin::Scl::CSclEnumType**, std::dj*)
    public static unsafe void bll
        (/* Siemens::Garlalin::Scl::CSclEnumType** */
        Siemens.Garlalin.Scl.CSclEnumType**_First, 
        /* Siemens::Garlalin::Scl::CSclEnumType** */
        Siemens.Garlalin.Scl.CSclEnumType**_Last, 
        /* std::dj* */ std.dj* _Al)
    {

    }

    // function blm(unsigned int, Siemens::Garlalin::Scl::CSclEnumType**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclEnumType** */
       Siemens.Garlalin.Scl.CSclEnumType** blm
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclEnumType** */
        Siemens.Garlalin.Scl.CSclEnumType**__unnamed001)
    {
        // Four bytes per slot, and the product wraps past a count of 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclEnumType** */
        Siemens.Garlalin.Scl.CSclEnumType**)@new(_Count * 4);
    }

    // function bln(Siemens::Garlalin::Scl::CSclEnumVal**, Siemens::Garlalin::Scl::CSclEnumVal**, std::dk*)
    public static unsafe void bln
        (/* Siemens::Garlalin::Scl::CSclEnumVal** */
        Siemens.Garlalin.Scl.CSclEnumVal**_First, 
        /* Siemens::Garlalin::Scl::CSclEnumVal** */
        Siemens.Garlalin.Scl.CSclEnumVal**_Last, 
        /* std::dk* */ std.dk* _Al)
    {

    }

    // function blo(unsigned int, Siemens::Garlalin::Scl::CSclEnumVal**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclEnumVal** */
       Siemens.Garlalin.Scl.CSclEnumVal** blo
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclEnumVal** */
        Siemens.Garlalin.Scl.CSclEnumVal**__unnamed001)
    {
        // The byte size is count * 4; for example, 5 values need 20 bytes.
        return (/* Siemens::Garlalin::Scl::CSclEnumVal** */
        Siemens.Garlalin.Scl.CSclEnumVal**)@new(_Count * 4);
    }

    // function blp(Siemens::Garlalin::Scl::CSclSubFunction**, Siemens::Garlalin::Scl::CSclSubFunction**, std::dl*)
    public static unsafe void blp
        (/* Siemens::Garlalin::Scl::CSclSubFunction** */
        Siemens.Garlalin.Scl.CSclSubFunction**_First, 
        /* Siemens::Garlalin::Scl::CSclSubFunction** */
        Siemens.Garlalin.Scl.CSclSubFunction**_Last, 
        /* std::dl* */ std.dl* _Al)
    {

    }

    // function blq(unsigned int, Siemens::Garlalin::Scl::CSclSubFunction**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclSubFunction** */
       Siemens.Garlalin.Scl.CSclSubFunction** blq
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclSubFunction** */
        Siemens.Garlalin.Scl.CSclSubFunction**__unnamed001)
    {
        // Allocates count pointer slots of 4 bytes each with no overflow check.
        return (/* Siemens::Garlalin::Scl::CSclSubFunction** */
        Siemens.Garlalin.Scl.CSclSubFunction**)@new(_Count * 4);
    }

    // function blr(Siemens::Garlalin::Scl::CSclIEDName**, Siemens::Garlalin::Scl::CSclIEDName**, std::dm*)
    public static unsafe void blr
        (/* Siemens::Garlalin::Scl::CSclIEDName** */
        Siemens.Garlalin.Scl.CSclIEDName**_First, 
        /* Siemens::Garlalin::Scl::CSclIEDName** */
        Siemens.Garlalin.Scl.CSclIEDName**_Last, 
        /* std::dm* */ std.dm* _Al)
    {

    }

    // function bls(unsigned int, Siemens::Garlalin::Scl::CSclIEDName**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclIEDName** */
       Siemens.Garlalin.Scl.CSclIEDName** bls
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclIEDName** */
        Siemens.Garlalin.Scl.CSclIEDName**__unnamed001)
    {
        // The size is count * 4, and the count must stay within 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclIEDName** */
        Siemens.Garlalin.Scl.CSclIEDName**)@new(_Count * 4);
    }

    // function blt(Siemens::Garlalin::Scl::CSclHitem**, Siemens::Garlalin::Scl::CSclHitem**, std::dn*)
    public static unsafe void blt
        (/* Siemens::Garlalin::Scl::CSclHitem** */
        Siemens.Garlalin.Scl.CSclHitem**_First, 
        /* Siemens::Garlalin::Scl::CSclHitem** */
        Siemens.Garlalin.Scl.CSclHitem**_Last, 
        /* std::dn* */ std.dn* _Al)
    {

    }

    // function blu(unsigned int, Siemens::Garlalin::Scl::CSclHitem**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclHitem** */
       Siemens.Garlalin.Scl.CSclHitem** blu
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclHitem** */
        Siemens.Garlalin.Scl.CSclHitem**__unnamed001)
    {
        // Four bytes per slot. The type-tag argument is never read.
        return (/* Siemens::Garlalin::Scl::CSclHitem** */
        Siemens.Garlalin.Scl.CSclHitem**)@new(_Count * 4);
    }

    // function blv(Siemens::Garlalin::Scl::CSclAccessPoint**, Siemens::Garlalin::Scl::CSclAccessPoint**, std::dp*)
    public static unsafe void blv
        (/* Siemens::Garlalin::Scl::CSclAccessPoint** */
        Siemens.Garlalin.Scl.CSclAccessPoint**_First, 
        /* Siemens::Garlalin::Scl::CSclAccessPoint** */
        Siemens.Garlalin.Scl.CSclAccessPoint**_Last, 
        /* std::dp* */ std.dp* _Al)
    {

    }

    // function blw(unsigned int, Siemens::Garlalin::Scl::CSclAccessPoint**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclAccessPoint** */
       Siemens.Garlalin.Scl.CSclAccessPoint** blw
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclAccessPoint** */
        Siemens.Garlalin.Scl.CSclAccessPoint**__unnamed001)
    {
        // The byte size is count * 4 and is unchecked above 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclAccessPoint** */
        Siemens.Garlalin.Scl.CSclAccessPoint**)@new(_Count * 4);
    }

    // function blx(Siemens::Garlalin::Scl::CSclExtRef**, Siemens::Garlalin::Scl::CSclExtRef**, std::dq*)
    public static unsafe void blx
        (/* Siemens::Garlalin::Scl::CSclExtRef** */
        Siemens.Garlalin.Scl.CSclExtRef**_First, 
        /* Siemens::Garlalin::Scl::CSclExtRef** */
        Siemens.Garlalin.Scl.CSclExtRef**_Last, 
        /* std::dq* */ std.dq* _Al)
    {

    }

    // function bly(unsigned int, Siemens::Garlalin::Scl::CSclExtRef**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclExtRef** */
       Siemens.Garlalin.Scl.CSclExtRef** bly
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclExtRef** */
        Siemens.Garlalin.Scl.CSclExtRef**__unnamed001)
    {
        // Allocates 4 bytes per pointer slot.
        return (/* Siemens::Garlalin::Scl::CSclExtRef** */
        Siemens.Garlalin.Scl.CSclExtRef**)@new(_Count * 4);
    }

    // function blz(Siemens::Garlalin::Scl::CSclLNBase**, Siemens::Garlalin::Scl::CSclLNBase**, std::dr*)
    public static unsafe void blz
        (/* Siemens::Garlalin::Scl::CSclLNBase** */
        Siemens.Garlalin.Scl.CSclLNBase**_First, 
        /* Siemens::Garlalin::Scl::CSclLNBase** */
        Siemens.Garlalin.Scl.CSclLNBase**_Last, 
        /* std::dr* */ std.dr* _Al)
    {

    }

    // function bma(unsigned int, Siemens::Garlalin::Scl::CSclLNBase**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclLNBase** */
       Siemens.Garlalin.Scl.CSclLNBase** bma
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclLNBase** */
        Siemens.Garlalin.Scl.CSclLNBase**__unnamed001)
    {
        // The size is count * 4, and the count must stay within 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclLNBase** */
        Siemens.Garlalin.Scl.CSclLNBase**)@new(_Count * 4);
    }

    // function bmb(Siemens::Garlalin::Scl::CSclGSEControl**, Siemens::Garlalin::Scl::CSclGSEControl**, std::ds*)
    public static unsafe void bmb
        (/* Siemens::Garlalin::Scl::CSclGSEControl** */
        Siemens.Garlalin.Scl.CSclGSEControl**_First, 
        /* Siemens::Garlalin::Scl::CSclGSEControl** */
        Siemens.Garlalin.Scl.CSclGSEControl**_Last, 
        /* std::ds* */ std.ds* _Al)
    {

    }

    // function bmc(unsigned int, Siemens::Garlalin::Scl::CSclGSEControl**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclGSEControl** */
       Siemens.Garlalin.Scl.CSclGSEControl** bmc
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclGSEControl** */
        Siemens.Garlalin.Scl.CSclGSEControl**__unnamed001)
    {
        // Four bytes per pointer slot, with an unchecked multiply.
        return (/* Siemens::Garlalin::Scl::CSclGSEControl** */
        Siemens.Garlalin.Scl.CSclGSEControl**)@new(_Count * 4);
    }

    // function bmd(Siemens::Garlalin::Scl::CSclSampledValueControl**, Siemens::Garlalin::Scl::CSclSampledValueControl**, std::dt*)
    public static unsafe void bmd
        (/* Siemens::Garlalin::Scl::CSclSampledValueControl** */
        Siemens.Garlalin.Scl.CSclSampledValueControl**_First, 
        /* Siemens::Garlalin::Scl::CSclSampledValueControl** */
        Siemens.Garlalin.Scl.CSclSampledValueControl**_Last, 
        /* std::dt* */ std.dt* _Al)
    {

    }

    // function bme(unsigned int, Siemens::Garlalin::Scl::CSclSampledValueControl**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclSampledValueControl** */
       Siemens.Garlalin.Scl.CSclSampledValueControl** bme
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclSampledValueControl** */
        Siemens.Garlalin.Scl.CSclSampledValueControl**__unnamed001)
    {
        // The byte size is count * 4. Keep the count within the max-size bound.
        return (/* Siemens::Garlalin::Scl::CSclSampledValueControl** */
        Siemens.Garlalin.Scl.CSclSampledValueControl**)@new(_Count * 4);
    }

    // function bmf(Siemens::Garlalin::Scl::CSclDO**, Siemens::Garlalin::Scl::CSclDO**, std::du*)
    public static unsafe void bmf
        (/* Siemens::Garlalin::Scl::CSclDO** */
        Siemens.Garlalin.Scl.CSclDO**_First, 
        /* Siemens::Garlalin::Scl::CSclDO** */
        Siemens.Garlalin.Scl.CSclDO**_Last, 
        /* std::du* */ std.du* _Al)
    {

    }

    // function bmg(unsigned int, Siemens::Garlalin::Scl::CSclDO**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclDO** */
       Siemens.Garlalin.Scl.CSclDO** bmg
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclDO** */
        Siemens.Garlalin.Scl.CSclDO**__unnamed001)
    {
        // Allocates count 4-byte slots; for example, 6 entries need 24 bytes.
        return (/* Siemens::Garlalin::Scl::CSclDO** */
        Siemens.Garlalin.Scl.CSclDO**)@new(_Count * 4);
    }

    // function bmh(Siemens::Garlalin::Scl::CSclTransformerWinding**, Siemens::Garlalin::Scl::CSclTransformerWinding**, std::dv*)
    public static unsafe void bmh
        (/* Siemens::Garlalin::Scl::CSclTransformerWinding** */
        Siemens.Garlalin.Scl.CSclTransformerWinding**_First, 
        /* Siemens::Garlalin::Scl::CSclTransformerWinding** */
        Siemens.Garlalin.Scl.CSclTransformerWinding**_Last, 
        /* std::dv* */ std.dv* _Al)
    {

    }

    // function bmi(unsigned int, Siemens::Garlalin::Scl::CSclTransformerWinding**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclTransformerWinding** */
       Siemens.Garlalin.Scl.CSclTransformerWinding** bmi
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclTransformerWinding** */
        Siemens.Garlalin.Scl.CSclTransformerWinding**__unnamed001)
    {
        // The size is count * 4 and wraps for counts above 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclTransformerWinding** */
        Siemens.Garlalin.Scl.CSclTransformerWinding**)@new(_Count * 4);
    }

    // function bmj(Siemens::Garlalin::Scl::CSclClientLN**, Siemens::Garlalin::Scl::CSclClientLN**, std::dw*)
    public static unsafe void bmj
        (/* Siemens::Garlalin::Scl::CSclClientLN** */
        Siemens.Garlalin.Scl.CSclClientLN**_First, 
        /* Siemens::Garlalin::Scl::CSclClientLN** */
        Siemens.Garlalin.Scl.CSclClientLN**_Last, 
        /* std::dw* */ std.dw* _Al)
    {

    }

    // function bmk(unsigned int, Siemens::Garlalin::Scl::CSclClientLN**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclClientLN** */
       Siemens.Garlalin.Scl.CSclClientLN** bmk
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclClientLN** */
        Siemens.Garlalin.Scl.CSclClientLN**__unnamed001)
    {
        // Four bytes per pointer slot. The second argument only selects the type.
        return (/* Siemens::Garlalin::Scl::CSclClientLN** */
        Siemens.Garlalin.Scl.CSclClientLN**)@new(_Count * 4);
    }

    // function bml(Siemens::Garlalin::Scl::CSclSubstation**, Siemens::Garlalin::Scl::CSclSubstation**, std::dx*)
    public static unsafe void bml
        (/* Siemens::Garlalin::Scl::CSclSubstation** */
        Siemens.Garlalin.Scl.CSclSubstation**_First, 
        /* Siemens::Garlalin::Scl::CSclSubstation** */
        Siemens.Garlalin.Scl.CSclSubstation**_Last, 
        /* std::dx* */ std.dx* _Al)
    {

    }

    // function bmm(unsigned int, Siemens::Garlalin::Scl::CSclSubstation**)
    public static unsafe /* Siemens::Garlalin::Scl::CSclSubstation** */
       Siemens.Garlalin.Scl.CSclSubstation** bmm
        (/* unsigned int */ uint _Count, 
        /* Siemens::Garlalin::Scl::CSclSubstation** */
        Siemens.Garlalin.Scl.CSclSubstation**__unnamed001)
    {
        // The byte size is count * 4, and the count must stay within 1073741823.
        return (/* Siemens::Garlalin::Scl::CSclSubstation** */
        Siemens.Garlalin.Scl.CSclSubstation**)@new(_Count * 4);
    }

    // function bmn(Siemens::Garlalin::Scl::CSclIED**, Siemens::Garlalin::Scl::CSclIED**, std::dy*)
    public static unsafe void bmn
        (/* Siemens::Garlalin::Scl::CSclIED** */
        Siemens.Garlalin.Scl.CSclIED**_First, 
        /* Siemens::Garlalin::Scl::CSclIED** */
        Siemens.Garlalin.Scl.CSclIED**_Last, 
        /* std::dy* */ std.dy* _Al)
    {

    }
}
