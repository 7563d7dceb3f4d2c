/*
 * Small helpers that treat structures as raw memory, reading and writing fixed byte offsets and
 * holding every pointer as a 4-byte int. Most of them zero a 20-byte block, pass an argument
 * through, copy one element, swap or exchange a stored pointer, or step and compare iterators by
 * the int at offset 4. The heavier routines serve a hash table: dbf hashes a string key, day and
 * dax test and request growth, and dba links a new node into the element list and its bucket. A jc
 * holder keeps one 36-byte node from dfp and dfo until dab takes it or dbr passes it to delete.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Zeroes the five 4-byte ints at offsets 0 to 16 (20 bytes in all) and returns b. The tag and
    /// _Val1 are not read, so the result never depends on them.
    /// </summary>
    internal static unsafe std.ic* cud(std.ic* b, std._One_then_variadic_args_t __unnamed000, std.gs* _Val1)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    /// <summary>
    /// Gets a proxy from cph with count 1 and clears the proxy's second int. It then links the pair
    /// both ways: b's first int holds the proxy and the proxy's first int holds b. b is not written
    /// until cph has returned.
    /// </summary>
    internal static unsafe void cue(std._Container_base12* b, std.hx* _Al)
    {
        std._Container_proxy* h = cph(_Al, 1u);
        *(int*)((int)((nint)h) + 4) = 0;
        *(int*)b = (int)h;
        *(int*)h = (int)b;
    }

    /// <summary>
    /// Same 20-byte zeroing as cud, for the zero-argument tag. Returns b.
    /// </summary>
    internal static unsafe std.ic* cug(std.ic* b, std._Zero_then_variadic_args_t _P)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    /// <summary>
    /// Writes nothing and returns b as passed. _P is not read.
    /// </summary>
    internal static unsafe std.ih* cuh(std.ih* b, std.gy* _P)
    {
        return b;
    }

    internal static unsafe void cui(uint** _Obj)
    {
    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest with memmove, which allows the ranges to overlap. Returns
    /// the address just past the last copied element.
    /// </summary>
    internal static unsafe uint** cuj(uint** _First, uint** _Last, uint** _Dest)
    {
        // The byte count is the raw address difference. With _First at 100 and _Last at 112 it is
        // 12, three 4-byte pointers. Callers must pass _First <= _Last.
        uint bytes = (uint)((int)((nint)_Last - (nint)_First));
        memmove(_Dest, _First, bytes);
        // Adds the byte count, not an element count, to _Dest: copying 12 bytes to 200 gives 212.
        return unchecked((uint**)((int)bytes + ((nint)_Dest)));
    }

    /// <summary>
    /// Loads the pointer stored at _It.
    /// </summary>
    internal static unsafe uint** cuk(uint*** _It)
    {
        return (uint**)*(int*)_It;
    }

    internal static unsafe int cul(uint*** _First, uint*** _Last)
    {
        // Takes the byte distance between the two stored pointers and shifts it right by 2, which
        // divides by the 4-byte element size: stored values 100 and 112 give 3. The shift keeps
        // the sign, so a _Last below _First yields a negative count.
        return (*(int*)_Last - *(int*)_First) >> 2;
    }

    /// <summary>
    /// Returns the pointer stored at _It. _Off is not read.
    /// </summary>
    internal static unsafe uint** cum(uint*** _It, int _Off)
    {
        return (uint**)*(int*)_It;
    }

    internal static unsafe void cuo(uint** _First, uint** _Last)
    {
    }

    /// <summary>
    /// Builds a two-int record and returns b. The allocator pointer goes at offset 0 and a copy of
    /// the 4-byte value at _Src goes at offset 4.
    /// </summary>
    internal static unsafe std.ht* cur(std.ht* b, std.gy* _Al_, uint* _Src)
    {
        *(int*)b = (int)_Al_;
        *(int*)((int)((nint)b) + 4) = *(int*)_Src;
        return b;
    }

    internal static unsafe uint* cus(uint* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies one 4-byte value from _Val into _Ptr. The first argument is not read.
    /// </summary>
    internal static unsafe void cut(std.gy* __unnamed000, uint* _Ptr, uint* _Val)
    {
        *(int*)_Ptr = *(int*)_Val;
    }

    internal static unsafe int cuw(std.fu* _First, std.fu* _Last)
    {
        // Subtracts the two ints at offset 4 of the iterators as raw values, without dividing by
        // any element size.
        return *(int*)((int)((nint)_Last) + 4) - *(int*)((int)((nint)_First) + 4);
    }

    internal static unsafe std.ge* cvb(std.ge* _Val)
    {
        return _Val;
    }

    internal static unsafe void cvc(std.gy* _Left, std.gy* _Right)
    {
    }

    /// <summary>
    /// Swaps the pointers stored at _Left and _Right through one temporary. Passing the same
    /// address twice leaves it unchanged.
    /// </summary>
    internal static unsafe void cvd(uint*** _Left, uint*** _Right)
    {
        uint** v2 = (uint**)*(int*)_Left;
        *(int*)_Left = *(int*)_Right;
        *(int*)_Right = (int)v2;
    }

    internal static unsafe uint* cvg(uint* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void cvh(std.gy* __unnamed000, uint* _Ptr)
    {
    }

    internal static unsafe std.gx* cvl(std.gx* _Val)
    {
        return _Val;
    }

    internal static unsafe std.gx* cvm(std.gx* _Val)
    {
        return _Val;
    }

    internal static unsafe std.ge* cvn(std.ge* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns false for any pair of arguments. Neither argument is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cvo(std.gy* _P_0, std.gy* _P_1)
    {
        return false;
    }

    internal static unsafe std.hx* cvp(std.hx* b, std.gy* _P)
    {
        return b;
    }

    internal static unsafe void cvq(std.gy* _Left, std.gy* _Right)
    {
    }

    internal static unsafe std.fs* cvs(std.fs* _It)
    {
        return _It;
    }

    internal static unsafe uint* cvv(uint** _It)
    {
        return (uint*)*(int*)_It;
    }

    /// <summary>
    /// Zeroes the same 20 bytes as cud and returns b. _Val1 is ignored.
    /// </summary>
    internal static unsafe std.ig* cvy(std.ig* b, std._One_then_variadic_args_t __unnamed000, std.gy* _Val1)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    internal static unsafe uint* cwa(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void cwf(std.gy* __unnamed000, uint* _Ptr, uint* _Val)
    {
        *(int*)_Ptr = *(int*)_Val;
    }

    /// <summary>
    /// Returns true for any pair of arguments. Neither argument is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cwg(std.gy* _P_0, std.gy* _P_1)
    {
        return true;
    }

    internal static unsafe std.ft* cwj(std.ft* _It)
    {
        return _It;
    }

    internal static unsafe void cwk(std.gy* _Left, std.gy* _Right)
    {
    }

    internal static unsafe std.gy* cwl(std.gy* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same 20-byte zeroing, for the one-argument tag.
    /// </summary>
    internal static unsafe std.ig* cwm(std.ig* b, std._One_then_variadic_args_t __unnamed000, std.gy* _Val1)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    /// <summary>
    /// Same 20-byte zeroing, for the zero-argument tag.
    /// </summary>
    internal static unsafe std.ig* cwo(std.ig* b, std._Zero_then_variadic_args_t _P)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    internal static unsafe std.ik* cwp(std.ik* b, std.hf* _P)
    {
        return b;
    }

    internal static unsafe void cwq(ushort** _Obj)
    {
    }

    /// <summary>
    /// Same memmove copy as cuj. The elements are pointers here too, so each one is still 4 bytes.
    /// </summary>
    internal static unsafe ushort** cwr(ushort** _First, ushort** _Last, ushort** _Dest)
    {
        uint bytes = (uint)((int)((nint)_Last - (nint)_First));
        memmove(_Dest, _First, bytes);
        return unchecked((ushort**)((int)bytes + ((nint)_Dest)));
    }

    internal static unsafe ushort** cws(ushort*** _It)
    {
        return (ushort**)*(int*)_It;
    }

    internal static unsafe int cwt(ushort*** _First, ushort*** _Last)
    {
        // Byte distance divided by 4, as in cul: stored values 40 and 48 give 2.
        return (*(int*)_Last - *(int*)_First) >> 2;
    }

    /// <summary>
    /// Returns the stored pointer. _Off is not read.
    /// </summary>
    internal static unsafe ushort** cwu(ushort*** _It, int _Off)
    {
        return (ushort**)*(int*)_It;
    }

    internal static unsafe void cww(ushort** _First, ushort** _Last)
    {
    }

    /// <summary>
    /// Like cur, but copies a 2-byte value into offset 4. The upper two bytes of that int are not
    /// written, so they keep whatever b held before.
    /// </summary>
    internal static unsafe std.hp* cwz(std.hp* b, std.hf* _Al_, ushort* _Src)
    {
        *(int*)b = (int)_Al_;
        *(short*)((int)((nint)b) + 4) = *(short*)_Src;
        return b;
    }

    internal static unsafe ushort* cxa(ushort* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies one 2-byte value from _Val into _Ptr.
    /// </summary>
    internal static unsafe void cxb(std.hf* __unnamed000, ushort* _Ptr, ushort* _Val)
    {
        *(short*)_Ptr = *(short*)_Val;
    }

    /// <summary>
    /// Raw difference of the ints at offset 4, as in cuw.
    /// </summary>
    internal static unsafe int cxe(std.fx* _First, std.fx* _Last)
    {
        return *(int*)((int)((nint)_Last) + 4) - *(int*)((int)((nint)_First) + 4);
    }

    internal static unsafe std.gb* cxj(std.gb* _Val)
    {
        return _Val;
    }

    internal static unsafe void cxk(std.hf* _Left, std.hf* _Right)
    {
    }

    /// <summary>
    /// Swaps the two stored pointers through a temporary.
    /// </summary>
    internal static unsafe void cxl(ushort*** _Left, ushort*** _Right)
    {
        ushort** v2 = (ushort**)*(int*)_Left;
        *(int*)_Left = *(int*)_Right;
        *(int*)_Right = (int)v2;
    }

    internal static unsafe ushort* cxo(ushort* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void cxp(std.hf* __unnamed000, ushort* _Ptr)
    {
    }

    internal static unsafe std.he* cxt(std.he* _Val)
    {
        return _Val;
    }

    internal static unsafe std.he* cxu(std.he* _Val)
    {
        return _Val;
    }

    internal static unsafe std.gb* cxv(std.gb* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns false for any arguments.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cxw(std.hf* _P_0, std.hf* _P_1)
    {
        return false;
    }

    internal static unsafe std.hx* cxx(std.hx* b, std.hf* _P)
    {
        return b;
    }

    internal static unsafe void cxy(std.hf* _Left, std.hf* _Right)
    {
    }

    internal static unsafe std.fv* cya(std.fv* _It)
    {
        return _It;
    }

    internal static unsafe ushort* cyd(ushort** _It)
    {
        return (ushort*)*(int*)_It;
    }

    /// <summary>
    /// Zeroes 20 bytes at b and returns b. _Val1 is not read.
    /// </summary>
    internal static unsafe std.ij* cyg(std.ij* b, std._One_then_variadic_args_t __unnamed000, std.hf* _Val1)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    internal static unsafe ushort* cyi(ushort* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void cyn(std.hf* __unnamed000, ushort* _Ptr, ushort* _Val)
    {
        *(short*)_Ptr = *(short*)_Val;
    }

    /// <summary>
    /// Returns true for any arguments.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cyo(std.hf* _P_0, std.hf* _P_1)
    {
        return true;
    }

    internal static unsafe std.fw* cyr(std.fw* _It)
    {
        return _It;
    }

    internal static unsafe void cys(std.hf* _Left, std.hf* _Right)
    {
    }

    internal static unsafe std.hf* cyt(std.hf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ij* cyu(std.ij* b, std._One_then_variadic_args_t __unnamed000, std.hf* _Val1)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    /// <summary>
    /// Same 20-byte zeroing, for the zero-argument tag.
    /// </summary>
    internal static unsafe std.ij* cyw(std.ij* b, std._Zero_then_variadic_args_t _P)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    internal static unsafe std.hh* cyx(std.hh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.hg* cyy(std.hg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ha* cyz(std.ha* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.gz* cza(std.gz* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange: stores *_New_val into *_Val and returns the value *_Val held before. The caller
    /// receives the old proxy pointer.
    /// </summary>
    internal static unsafe std._Container_proxy* czb(std._Container_proxy** _Val, std._Container_proxy** _New_val)
    {
        std._Container_proxy* v2 = (std._Container_proxy*)*(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        return v2;
    }

    internal static unsafe std._Container_proxy* czc(std._Container_proxy* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std._Container_base12* czd(std._Container_base12* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Points the proxy's first int at the container read from _Container and clears its second
    /// int.
    /// </summary>
    internal static unsafe void cze(std._Container_proxy* _Obj, std._Container_base12** _Container)
    {
        *(int*)_Obj = *(int*)_Container;
        *(int*)((int)((nint)_Obj) + 4) = 0;
    }

    /// <summary>
    /// Clears both 4-byte fields of the proxy, the same two that cze sets.
    /// </summary>
    internal static unsafe void czf(std._Container_proxy* _Obj)
    {
        *(int*)_Obj = 0;
        *(int*)((int)((nint)_Obj) + 4) = 0;
    }

    internal static unsafe std.gt* czg(std.gt* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.gj* czh(std.gj* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void czi(std.fy* _First, std.fy* _Last)
    {
    }

    internal static unsafe void czk(std.ip* _Al, std.iu* _Ptr)
    {
        // Passes _Ptr with size 36 to delete. The allocator argument is not read. 36 is the node
        // size that czr and dbr also use.
        delete((void*)_Ptr, 36);
    }

    /// <summary>
    /// Computes the byte size for _Count 8-byte elements. 536870911 is the largest count whose
    /// product with 8 still fits in 32 bits (536870911 * 8 = 4294967288).
    /// </summary>
    internal static uint czl(uint _Count)
    {
        if (_Count > 536870911U)
        {
            // Reached only for counts above that bound, before the multiplication.
            dkf();
        }
        return _Count * 8U;
    }

    internal static unsafe std.fy* czn(std.fy** _It)
    {
        return (std.fy*)*(int*)_It;
    }

    /// <summary>
    /// Reinterprets _Val as a key pointer with no offset, so the key sits at the start of the gm
    /// value.
    /// </summary>
    internal static unsafe std.gk* czp(std.gm* _Val)
    {
        return ((std.gk*)_Val);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool czq(std.ia* b, std.gk* _Keyval1, std.gk* _Keyval2)
    {
        // Returns the negation of dgc on the two keys. b is not read.
        return !dgc(_Keyval1, _Keyval2);
    }

    /// <summary>
    /// Computes the byte size for _Count 36-byte nodes. 119304647 * 36 = 4294967292 fits in 32
    /// bits, while 119304648 * 36 would wrap. Larger counts call dkf first.
    /// </summary>
    internal static uint czr(uint _Count)
    {
        if (_Count > 119304647U)
        {
            dkf();
        }
        return _Count * 36U;
    }

    /// <summary>
    /// Calls frm on b, then passes b with size 4 to delete only when bit 0 of _Flags is set. b is
    /// returned in both cases.
    /// </summary>
    internal static unsafe void* czt(ATL.et* b, uint _Flags)
    {
        frm(b);
        if ((_Flags & 1U) != 0U)
        {
            delete((void*)b, 4);
        }
        return b;
    }

    /// <summary>
    /// Copies the pointer at offset 4 into offset 0 and returns it, so both fields then hold the
    /// same value.
    /// </summary>
    internal static unsafe std.fy* czx(std.ja* b)
    {
        std.fy* _Tmp = (std.fy*)*(int*)((int)((nint)b) + 4);
        *(int*)b = (int)_Tmp;
        return _Tmp;
    }

    internal static unsafe void czy(std.ja* b)
    {
    }

    /// <summary>
    /// Sets both fields to _Dest, so the two start out equal. Returns b.
    /// </summary>
    internal static unsafe std.ja* czz(std.ja* b, std.fy* _Dest)
    {
        *(int*)b = (int)_Dest;
        *(int*)((int)((nint)b) + 4) = (int)_Dest;
        return b;
    }

    /// <summary>
    /// Takes the node out of the holder: reads the pointer at offset 4, clears that field and
    /// returns the pointer. A later dbr then finds null and passes nothing to delete.
    /// </summary>
    internal static unsafe std.iu* dab(std.jc* b)
    {
        std.iu* _Tmp = (std.iu*)*(int*)((int)((nint)b) + 4);
        *(int*)((int)((nint)b) + 4) = 0;
        return _Tmp;
    }

    internal static unsafe std.gk* dac(std.gm* _Val)
    {
        return ((std.gk*)_Val);
    }

    /// <summary>
    /// Adds 1 to the int at offset 4 and returns b.
    /// </summary>
    internal static unsafe std.fw* dad(std.fw* b)
    {
        *(int*)((int)((nint)b) + 4) = *(int*)((int)((nint)b) + 4) + 1;
        return b;
    }

    /// <summary>
    /// Returns ckz's result for b viewed as an fv.
    /// </summary>
    internal static unsafe ushort* dae(std.fw* b)
    {
        return ckz(((std.fv*)b));
    }
    
    internal static unsafe int ckt(std.fx* b, std.fv* _Right)
    {
        // Raw difference of the two offset-4 ints.
        return *(int*)((int)((nint)b) + 4) - *(int*)((int)((nint)_Right) + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dag(std.fv* b, std.fv* _Right)
    {
        // True when the two offset-4 ints differ. dah below is its exact opposite.
        return *(int*)((int)((nint)b) + 4) != *(int*)((int)((nint)_Right) + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dah(std.fv* b, std.fv* _Right)
    {
        // True when the two offset-4 ints are equal.
        return *(int*)((int)((nint)b) + 4) == *(int*)((int)((nint)_Right) + 4);
    }

    internal static unsafe void daj(std.hg* b, int _Off)
    {
    }

    /// <summary>
    /// Adds 1 to the int at offset 4 and returns b.
    /// </summary>
    internal static unsafe std.ft* dak(std.ft* b)
    {
        *(int*)((int)((nint)b) + 4) = *(int*)((int)((nint)b) + 4) + 1;
        return b;
    }

    /// <summary>
    /// Returns clu's result for b viewed as an fs.
    /// </summary>
    internal static unsafe uint* dal(std.ft* b)
    {
        return clu(((std.fs*)b));
    }
    
    internal static unsafe int clo(std.fu* b, std.fs* _Right)
    {
        return *(int*)((int)((nint)b) + 4) - *(int*)((int)((nint)_Right) + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dan(std.fs* b, std.fs* _Right)
    {
        // Inequality on the offset-4 ints. dao is its complement.
        return *(int*)((int)((nint)b) + 4) != *(int*)((int)((nint)_Right) + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dao(std.fs* b, std.fs* _Right)
    {
        return *(int*)((int)((nint)b) + 4) == *(int*)((int)((nint)_Right) + 4);
    }

    internal static unsafe void daq(std.gz* b, int _Off)
    {
    }

    /// <summary>
    /// Adds 1 to the int at offset 4 and returns b.
    /// </summary>
    internal static unsafe std.fq* dar(std.fq* b)
    {
        *(int*)((int)((nint)b) + 4) = *(int*)((int)((nint)b) + 4) + 1;
        return b;
    }

    /// <summary>
    /// Returns cms's result for b viewed as an fp.
    /// </summary>
    internal static unsafe ATL.et* das(std.fq* b)
    {
        return cms(((std.fp*)b));
    }
    
    internal static unsafe int cmm(std.fr* b, std.fp* _Right)
    {
        return *(int*)((int)((nint)b) + 4) - *(int*)((int)((nint)_Right) + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dau(std.fp* b, std.fp* _Right)
    {
        // Inequality on the offset-4 ints. dav is its complement.
        return *(int*)((int)((nint)b) + 4) != *(int*)((int)((nint)_Right) + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dav(std.fp* b, std.fp* _Right)
    {
        return *(int*)((int)((nint)b) + 4) == *(int*)((int)((nint)_Right) + 4);
    }

    internal static unsafe void dax(std.gn* b)
    {
        // Uses one more than the element count at offset 8. With 8 elements, dbs is called with 9
        // and its result goes to cpt together with b.
        uint _Newsize = (uint)(*(int*)((int)((nint)b) + 8) + 1);
        cpt(b, dbs(b, _Newsize));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool day(std.gn* b)
    {
        float t = *(float*)b;
        // Checks whether the float at offset 0 is below (count at offset 8 + 1) divided by the
        // bucket count at offset 28. With limit 1.0, 7 elements and 8 buckets give 8/8 = 1.0,
        // which is not above the limit, so false. With 8 elements, 9/8 = 1.125 gives true.
        return (t < (uint)(*(int*)((int)((nint)b) + 8) + 1) / (float)(uint)(*(int*)((int)((nint)b) + 28)));
    }

    /// <summary>
    /// Inserts _Newnode before _Insert_before in a doubly linked list, then fixes the bucket that
    /// _Hashval selects. Each node keeps its next link at offset 0 and its previous link at offset
    /// 4. The element count at offset 8 is raised before any link is changed.
    /// </summary>
    internal static unsafe std.iu* dba(std.gn* b, uint _Hashval, std.iu* _Insert_before, std.iu* _Newnode)
    {
        *(int*)((int)((nint)b) + 8) = *(int*)((int)((nint)b) + 8) + 1;

        *(int*)_Newnode = ((int)_Insert_before);
        // v4 is the node that preceded _Insert_before. The writes set new.next, new.prev, v4.next
        // and _Insert_before.prev in that order. v4 must be read before _Insert_before.prev is
        // overwritten.
        std.iu* v4;
        *(int*)((int)((nint)_Newnode) + 4) = (int)((v4 = (std.iu*)*(int*)((int)((nint)_Insert_before) + 4)));
        *(int*)((int)((nint)v4)) = ((int)_Newnode);
        *(int*)((int)((nint)_Insert_before) + 4) = ((int)_Newnode);

        // The bucket array at offset 12 holds 8-byte entries, each a first and a last node
        // pointer.
        std.fy* _Plist = (std.fy*)*(int*)((int)((nint)b) + 12);
        // The index is _Hashval masked by the int at offset 24. With mask 7 and hash 43 the index
        // is 3, so the entry lies 24 bytes into the array.
        std.fy* _Plist2 = (std.fy*)((*(int*)((int)((nint)b) + 24) & (int)_Hashval) * 8 + (nint)_Plist);
        uint _First2;
        std.fy* _Plist3 = _Plist2;
        // When the bucket's first pointer equals the int at offset 4 of b, both bucket ends become
        // the new node. Otherwise the new node becomes the first if it was placed ahead of the old
        // first, or the last if it follows the old last. A node placed in the middle leaves both
        // ends as they were.
        if ((int)(_First2 = (uint)(*(int*)_Plist3)) == *(int*)((int)((nint)b) + 4))
        {
            *(int*)_Plist3 = ((int)_Newnode);
            *(int*)((int)((nint)_Plist2) + 4) = ((int)_Newnode);
        }
        else if (unchecked((nint)(_First2)) == ((nint)_Insert_before))
        {
            *(int*)_Plist3 = ((int)_Newnode);
        }
        else if (unchecked((nint)((uint)(*(int*)((int)((nint)_Plist2) + 4)))) == ((nint)v4))
        {
            *(int*)((int)((nint)_Plist2) + 4) = ((int)_Newnode);
        }
        // Returns the inserted node.
        return _Newnode;
    }

    /// <summary>
    /// Writes _Where into the first field of _Result and returns _Result. b is not read.
    /// </summary>
    internal static unsafe std.je* dbb(std.gq* b, std.je* _Result, std.iu* _Where)
    {
        *(int*)_Result = ((int)_Where);
        return _Result;
    }

    internal static unsafe std.jg* dbd(std.iz* _Ptr)
    {
        return ((std.jg*)_Ptr);
    }

    internal static unsafe std.ji* dbe(std.jh* _Ptr)
    {
        return ((std.ji*)_Ptr);
    }

    /// <summary>
    /// Computes the FNV-1a hash of the key's bytes. It starts from 2166136261, then XORs in each
    /// byte and multiplies by 16777619, wrapping modulo 2^32. An empty key returns 2166136261
    /// unchanged.
    /// </summary>
    internal static unsafe uint dbf(std.jg* b, std.gk* _Keyval)
    {
        // The length at offset 16 counts 2-byte units, so the loop hashes 2 * length bytes: a
        // 3-unit key hashes 6 bytes.
        int _Keylen = *(int*)((int)((nint)_Keyval) + 16);
        char* _Keyptr = (char*)_Keyval;
        // When the int at offset 20 is at least 8, offset 0 holds a pointer to the characters.
        // Below 8, they are read in place from the start of the key.
        if (8U <= (uint)(*(int*)((int)((nint)_Keyval) + 20)))
        {
            _Keyptr = (char*)*(int*)_Keyval;
        }
        uint _Val = 2166136261U;
        uint _First2;
        uint _Last2;
        // The loop runs only when the byte count is positive.
        if ((_First2 = 0U) < (_Last2 = (uint)(2 * _Keylen)))
        {
            do
            {
                _Val = (((byte*)_Keyptr)[_First2] ^ _Val) * 16777619U;
            }
            while (++_First2 < _Last2);
        }
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dbg(std.ji* b, std.gk* _Left, std.gk* _Right)
    {
        // Returns dgc's result on the two keys. b is not read.
        return dgc(_Left, _Right);
    }

    internal static unsafe void dbh(std.gj* b, int _Off)
    {
    }

    /// <summary>
    /// Zeroes 20 bytes at b and returns b.
    /// </summary>
    internal static unsafe std.gr* dbi(std.gr* b)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    internal static unsafe std.gs* dbj(std.gs* b)
    {
        return b;
    }

    /// <summary>
    /// Zeroes 20 bytes at b and returns b.
    /// </summary>
    internal static unsafe std.gx* dbk(std.gx* b)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    internal static unsafe std.gy* dbl(std.gy* b)
    {
        return b;
    }

    /// <summary>
    /// Zeroes 20 bytes at b and returns b.
    /// </summary>
    internal static unsafe std.he* dbm(std.he* b)
    {
        *(int*)b = 0;
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        *(int*)((int)((nint)b) + 12) = 0;
        *(int*)((int)((nint)b) + 16) = 0;
        return b;
    }

    internal static unsafe std.hf* dbn(std.hf* b)
    {
        return b;
    }

    /// <summary>
    /// Stores the node pointer in b's first field. _P_1 is not read.
    /// </summary>
    internal static unsafe std.je* dbp(std.je* b, std.iu* _P_0, std.iv* _P_1)
    {
        *(int*)b = ((int)_P_0);
        return b;
    }

    /// <summary>
    /// Stores the node pointer in b's first field. _P_1 is not read.
    /// </summary>
    internal static unsafe std.jj* dbq(std.jj* b, std.iu* _P_0, std.iv* _P_1)
    {
        *(int*)b = ((int)_P_0);
        return b;
    }

    /// <summary>
    /// Passes the held node at offset 4 to delete with size 36, unless dab has already cleared it
    /// to null.
    /// </summary>
    internal static unsafe void dbr(std.jc* b)
    {
        std.iu* _Vec = (std.iu*)*(int*)((int)((nint)b) + 4);
        if (_Vec != null)
        {
            delete((void*)_Vec, 36);
        }
    }

    internal static unsafe int ckx(std.fv* b, std.fv* _Right)
    {
        return *(int*)((int)((nint)b) + 4) - *(int*)((int)((nint)_Right) + 4);
    }

    internal static unsafe int cls(std.fs* b, std.fs* _Right)
    {
        return *(int*)((int)((nint)b) + 4) - *(int*)((int)((nint)_Right) + 4);
    }

    internal static unsafe int cmq(std.fp* b, std.fp* _Right)
    {
        return *(int*)((int)((nint)b) + 4) - *(int*)((int)((nint)_Right) + 4);
    }
    
    /// <summary>
    /// Returns a constant limit equal to czr's bound, so any count up to it times 36 fits in 32
    /// bits.
    /// </summary>
    internal static unsafe uint dbt(std.gq* b)
    {
        return 119304647U;
    }

    internal static unsafe uint dbu(std.gk* b)
    {
        // Returns the int at offset 16, the same field dbf reads as the key length.
        return (uint)(*(int*)((int)((nint)b) + 16));
    }
    
    internal static unsafe std.jl* dbw(std.jl* b, std.jl* _Al)
    {
        return b;
    }
    
    internal static unsafe std.ip* gax(std.gq* _this)
    {
        return ((std.ip*)_this);
    }

    /// <summary>
    /// Returns the same constant limit as dbt.
    /// </summary>
    internal static unsafe uint dbx(std.ip* _this)
    {
        return 119304647U;
    }

    internal static unsafe std.ip* gay(std.iw* _this)
    {
        return ((std.ip*)_this);
    }
    
    internal static unsafe ATL.et* dbz(ATL.et* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps the two stored pointers through a temporary.
    /// </summary>
    internal static unsafe void dca(ATL.et*** _Left, ATL.et*** _Right)
    {
        ATL.et** v2 = (ATL.et**)*(int*)_Left;
        *(int*)_Left = *(int*)_Right;
        *(int*)_Right = (int)v2;
    }

    internal static unsafe uint* dcb(uint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps the two stored pointers through a temporary.
    /// </summary>
    internal static unsafe void dcc(uint*** _Left, uint*** _Right)
    {
        uint** v2 = (uint**)*(int*)_Left;
        *(int*)_Left = *(int*)_Right;
        *(int*)_Right = (int)v2;
    }

    internal static unsafe ushort* dcd(ushort* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps the two stored pointers through a temporary.
    /// </summary>
    internal static unsafe void dce(ushort*** _Left, ushort*** _Right)
    {
        ushort** v2 = (ushort**)*(int*)_Left;
        *(int*)_Left = *(int*)_Right;
        *(int*)_Right = (int)v2;
    }

    internal static unsafe std.gk* dcf(std.gk* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CPortDetails** dcg(CPortDetails** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.gm* dci(std.gm* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void dck(ATL.et*** _First, ATL.et*** _Last)
    {
    }

    /// <summary>
    /// Copies the range to _Dest with memmove and returns _Dest plus the byte count.
    /// </summary>
    internal static unsafe ATL.et** dcl(ATL.et** _First, ATL.et** _Last, ATL.et** _Dest)
    {
        uint bytes = (uint)((int)((nint)_Last - (nint)_First));
        memmove(_Dest, _First, bytes);
        return unchecked((ATL.et**)((int)bytes + ((nint)_Dest)));
    }

    /// <summary>
    /// Copies the stored pointer from _UIt into _It.
    /// </summary>
    internal static unsafe void dcm(ATL.et*** _It, ATL.et*** _UIt)
    {
        *(int*)_It = *(int*)_UIt;
    }

    internal static unsafe void dco(std.gt* _First, std.gt* _Last)
    {
    }

    /// <summary>
    /// Copies offset 4 of _UIt into offset 8 of _It. The two iterator layouts keep the position at
    /// different offsets.
    /// </summary>
    internal static unsafe void dcq(std.gt* _It, std.fr* _UIt)
    {
        *(int*)((int)((nint)_It) + 8) = *(int*)((int)((nint)_UIt) + 4);
    }

    internal static unsafe ATL.et* dcr(ATL.et* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Calls frh with _Ptr and _Val. The first argument is not read.
    /// </summary>
    internal static unsafe void dcs(std.gs* __unnamed000, ATL.et* _Ptr, ATL.et* _Val)
    {
        frh(_Ptr, _Val);
    }

    internal static unsafe std.fr* dcv(std.fr* _It)
    {
        return _It;
    }

    /// <summary>
    /// Exchange: stores the new proxy pointer and returns the old one, as czb does.
    /// </summary>
    internal static unsafe std._Container_proxy* dcx(std._Container_proxy** _Val, std._Container_proxy** _New_val)
    {
        std._Container_proxy* v2 = (std._Container_proxy*)*(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        return v2;
    }

    internal static unsafe void dcy(std.fp* _First, std.fp* _Last)
    {
    }

    internal static unsafe void dcz(std.hx* _Al, std._Container_proxy* _Ptr)
    {
        // Passes the proxy with size 8, the two 4-byte fields that cze and czf write.
        delete((void*)_Ptr, 8U);
    }
    
    internal static unsafe void dda(ATL.et** _First, ATL.et** _Last)
    {
    }

    internal static unsafe std.gs* ddc(std.gs* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ATL.et* ddd(ATL.et* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.fr* dde(std.fr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ddf(std.fq* _First, std.fq* _Last)
    {
    }
    
    internal static unsafe std.gs* ddh(std.gs* _Arg)
    {
        return _Arg;
    }
    
    internal static unsafe void ddi(uint*** _First, uint*** _Last)
    {
    }

    /// <summary>
    /// Same memmove copy, returning _Dest plus the bytes copied.
    /// </summary>
    internal static unsafe uint** ddj(uint** _First, uint** _Last, uint** _Dest)
    {
        uint bytes = (uint)((int)((nint)_Last - (nint)_First));
        memmove(_Dest, _First, bytes);
        return unchecked((uint**)((int)bytes + ((nint)_Dest)));
    }

    /// <summary>
    /// Copies the stored pointer from _UIt into _It.
    /// </summary>
    internal static unsafe void ddk(uint*** _It, uint*** _UIt)
    {
        *(int*)_It = *(int*)_UIt;
    }

    internal static unsafe void ddm(std.ha* _First, std.ha* _Last)
    {
    }

    /// <summary>
    /// Copies offset 4 of _UIt into offset 8 of _It.
    /// </summary>
    internal static unsafe void ddo(std.ha* _It, std.fu* _UIt)
    {
        *(int*)((int)((nint)_It) + 8) = *(int*)((int)((nint)_UIt) + 4);
    }

    internal static unsafe uint* ddp(uint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies one 4-byte value from _Val into _Ptr.
    /// </summary>
    internal static unsafe void ddq(std.gy* __unnamed000, uint* _Ptr, uint* _Val)
    {
        *(int*)_Ptr = *(int*)_Val;
    }
    
    internal static unsafe std.fu* ddt(std.fu* _It)
    {
        return _It;
    }

    internal static unsafe void ddv(std.fs* _First, std.fs* _Last)
    {
    }

    internal static unsafe void ddw(uint** _First, uint** _Last)
    {
    }

    internal static unsafe std.gy* ddy(std.gy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe uint* ddz(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.fu* dea(std.fu* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void deb(std.ft* _First, std.ft* _Last)
    {
    }

    internal static unsafe std.gy* ded(std.gy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void dee(ushort*** _First, ushort*** _Last)
    {
    }

    /// <summary>
    /// Same memmove copy, returning _Dest plus the bytes copied.
    /// </summary>
    internal static unsafe ushort** def(ushort** _First, ushort** _Last, ushort** _Dest)
    {
        uint bytes = (uint)((int)((nint)_Last - (nint)_First));
        memmove(_Dest, _First, bytes);
        return unchecked((ushort**)((int)bytes + ((nint)_Dest)));
    }

    /// <summary>
    /// Copies the stored pointer from _UIt into _It.
    /// </summary>
    internal static unsafe void deg(ushort*** _It, ushort*** _UIt)
    {
        *(int*)_It = *(int*)_UIt;
    }

    internal static unsafe void dei(std.hh* _First, std.hh* _Last)
    {
    }

    /// <summary>
    /// Copies offset 4 of _UIt into offset 8 of _It.
    /// </summary>
    internal static unsafe void dek(std.hh* _It, std.fx* _UIt)
    {
        *(int*)((int)((nint)_It) + 8) = *(int*)((int)((nint)_UIt) + 4);
    }

    internal static unsafe ushort* del(ushort* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies one 2-byte value from _Val into _Ptr.
    /// </summary>
    internal static unsafe void dem(std.hf* __unnamed000, ushort* _Ptr, ushort* _Val)
    {
        *(short*)_Ptr = *(short*)_Val;
    }

    internal static unsafe std.fx* dep(std.fx* _It)
    {
        return _It;
    }

    internal static unsafe void der(std.fv* _First, std.fv* _Last)
    {
    }

    internal static unsafe void des(ushort** _First, ushort** _Last)
    {
    }

    internal static unsafe std.hf* deu(std.hf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ushort* dev(ushort* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.fx* dew(std.fx* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void dex(std.fw* _First, std.fw* _Last)
    {
    }

    internal static unsafe std.hf* dez(std.hf* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Container_proxy* dfa(std._Container_proxy* _Val)
    {
        return _Val;
    }

    internal static unsafe std._Container_base12** dfb(std._Container_base12** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void dfc(std.iu** _this)
    {
    }

    internal static unsafe void dfd(std.fy** _First, std.fy** _Last)
    {
    }

    internal static unsafe std.iu** dff(std.iu** _Val)
    {
        return _Val;
    }

    internal static unsafe std.gm* dfg(std.gm* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Exchange: stores *_New_val into *_Val and returns the node pointer held before.
    /// </summary>
    internal static unsafe std.iu* dfi(std.iu** _Val, void** _New_val)
    {
        std.iu* v2 = (std.iu*)*(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        return v2;
    }

    /// <summary>
    /// Copies the pointer at _Right into _this. _Right keeps its value.
    /// </summary>
    internal static unsafe void dfj(std.iu** _this, std.iu** _Right)
    {
        *(int*)_this = *(int*)_Right;
    }

    internal static unsafe std.iv* dfk(std.iv* _Val)
    {
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool dfl(std.gk* _Left, std.gk* _Right)
    {
        // Returns dgc's result on the two keys. czq gives the opposite answer.
        return dgc(_Left, _Right);
    }

    /// <summary>
    /// Clears the node slot, then fills it from crd with count 1, using the allocator stored at
    /// offset 0. dfp must have run first so that offset 0 holds the allocator.
    /// </summary>
    internal static unsafe void dfo(std.jc* b)
    {
        *(int*)((int)((nint)b) + 4) = 0;
        *(int*)((int)((nint)b) + 4) = (int)crd((std.ip*)*(int*)b, 1U);
    }

    /// <summary>
    /// Stores the allocator at offset 0 and an empty node slot at offset 4. dfo fills the slot, and
    /// dab or dbr empties it.
    /// </summary>
    internal static unsafe std.jc* dfp(std.jc* b, std.ip* _Al_)
    {
        *(int*)b = (int)(_Al_);
        *(int*)((int)((nint)b) + 4) = 0;
        return b;
    }

    /// <summary>
    /// Adds 1 to the int at offset 8, unlike the steps above, which change offset 4.
    /// </summary>
    internal static unsafe std.hn* dfq(std.hn* b)
    {
        *(int*)((int)((nint)b) + 8) = *(int*)((int)((nint)b) + 8) + 1;
        return b;
    }

    internal static unsafe ushort* dfr(std.hn* b)
    {
        // Returns clk's result for b viewed as an hg.
        return clk(((std.hg*)b));
    }

    /// <summary>
    /// Subtracts 1 from the int at offset 4, the reverse of the step dad applies to that offset.
    /// </summary>
    internal static unsafe std.fx* dfs(std.fx* b)
    {
        *(int*)((int)((nint)b) + 4) = *(int*)((int)((nint)b) + 4) - 1;
        return b;
    }
}
