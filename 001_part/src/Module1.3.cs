/*
 * Low-level helpers that work on raw memory at fixed byte offsets. They cover counter and
 * field-copy routines, wide-character compare and move, sized and aligned allocation,
 * window-message wrappers for combo and list boxes, routines for a serial-port dialog, and a
 * baud-rate substitution table. The strings read here keep their length at offset 16 and a
 * capacity at offset 20; that capacity decides whether the characters sit inline at offset 0 or
 * behind a pointer stored there. The dialog routines reach a shared settings object through the
 * pointer at offset 2128, and the button handlers wrap each change in a pair of frc calls. The
 * baud-table helpers share a 48-byte layout: a flag at offset 4, a multiplier double at 8 and four
 * baud/replacement int pairs starting at 16.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{

    /// <summary>
    /// Copies the int at offset 4 of the second object into offset 8 of the first; dfx and dgb do
    /// the same for other types.
    /// </summary>
    public static void dft(std.hg* b, std.fv* _UIt)
    {
        *(int*)((byte*)b + 8) = *(int*)((byte*)_UIt + 4);
    }

    /// <summary>
    /// Adds one to the int at offset 8 and returns the same pointer so calls can be chained; dfy,
    /// dge, dgg and dgi do the same.
    /// </summary>
    public static std.hm* dfu(std.hm* b)
    {
        *(int*)((byte*)b + 8) += 1;
        return b;
    }

    /// <summary>
    /// Reinterprets the pointer as std.gz and returns cmf's result.
    /// </summary>
    public static uint* dfv(std.hm* b)
    {
        return cmf((std.gz*)b);
    }

    /// <summary>
    /// Subtracts one from the int at offset 4 and returns the same pointer; dga, dgd, dgf and dgh
    /// mirror it.
    /// </summary>
    public static std.fu* dfw(std.fu* b)
    {
        *(int*)((byte*)b + 4) += -1;
        return b;
    }

    public static void dfx(std.gz* b, std.fs* _UIt)
    {
        *(int*)((byte*)b + 8) = *(int*)((byte*)_UIt + 4);
    }

    public static std.hl* dfy(std.hl* b)
    {
        *(int*)((byte*)b + 8) += 1;
        return b;
    }

    public static ATL.et* dfz(std.hl* b)
    {
        return cbu((std.gj*)b);
    }

    public static std.fr* dga(std.fr* b)
    {
        *(int*)((byte*)b + 4) += -1;
        return b;
    }

    public static void dgb(std.gj* b, std.fp* _UIt)
    {
        *(int*)((byte*)b + 8) = *(int*)((byte*)_UIt + 4);
    }

    /// <summary>
    /// Two strings are equal when their lengths at offset 16 match and dhj finds every character
    /// equal. Each string's characters are read inline at offset 0 while its capacity at offset 20
    /// is below 8, otherwise through the pointer stored there. Example: lengths 3 and 4 give false
    /// without comparing any characters.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dgc(std.gk* b, std.gk* _Right)
    {
        char* _First1 = (char*)_Right;
        if (8u <= *(uint*)((byte*)_Right + 20)) _First1 = (char*)*(void**)(_Right + 0);
        char* _First2;
        _First2 = (char*)b;
        if (8u <= *(uint*)((byte*)b + 20)) _First2 = (char*)*(void**)(b + 0);
        uint _Count = *(uint*)((byte*)b + 16);
        // The length test runs first, so dhj is only reached with a count both strings hold.
        return ((int)(_Count) == *(int*)((byte*)_Right + 16) && dhj(_First2, _First1, _Count) == 0);
    }

    public static std.fv* dgd(std.fv* b)
    {
        *(int*)((byte*)b + 4) += -1;
        return b;
    }

    public static std.hh* dge(std.hh* b)
    {
        *(int*)((byte*)b + 8) += 1;
        return b;
    }

    public static std.fs* dgf(std.fs* b)
    {
        *(int*)((byte*)b + 4) += -1;
        return b;
    }

    public static std.ha* dgg(std.ha* b)
    {
        *(int*)((byte*)b + 8) += 1;
        return b;
    }

    public static std.fp* dgh(std.fp* b)
    {
        *(int*)((byte*)b + 4) += -1;
        return b;
    }

    public static std.gt* dgi(std.gt* b)
    {
        *(int*)((byte*)b + 8) += 1;
        return b;
    }

    /// <summary>
    /// Identity pass-through: this and the similar one-line methods below return their argument
    /// unchanged.
    /// </summary>
    public static ATL.et*** dgj(ATL.et*** _Arg)
    {
        return _Arg;
    }

    public static uint*** dgk(uint*** _Arg)
    {
        return _Arg;
    }

    public static ushort*** dgl(ushort*** _Arg)
    {
        return _Arg;
    }

    public static std.je* dgm(std.je* _Arg)
    {
        return _Arg;
    }

    public static bool* dgn(bool* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// No body: any pair of pointers is accepted and nothing changes; dgt and dgx are the same.
    /// </summary>
    public static void dgp(std.fr* _First, std.fr* _Last)
    {
    }

    public static void dgt(std.fu* _First, std.fu* _Last)
    {
    }

    public static void dgx(std.fx* _First, std.fx* _Last)
    {
    }

    public static std.fy* dhb(std.fy* _Arg)
    {
        return _Arg;
    }

    public static std.iu** dhd(std.iu** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Compares two buffers given with explicit sizes; different sizes return false at once,
    /// otherwise the result is whether dhj reports zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dhe(char* _Left, uint _Left_size, char* _Right, uint _Right_size)
    {
        return (_Left_size == _Right_size && dhj(_Left, _Right, _Left_size) == 0);
    }

    /// <summary>
    /// Three-way compare of _Count UTF-16 code units. It returns 0 when all match, otherwise -1 or
    /// 1 from the first differing unit compared as unsigned values. Example: units 0x0041 and
    /// 0x0042 give -1; a _Count of 0 gives 0 without reading memory.
    /// </summary>
    public static int dhj(char* _First1, char* _First2, uint _Count)
    {
         for ( ; 0 < _Count; ++_First1, ++_First2)
        {   /* test ordering */
            if ((short)(*(ushort*)_First1) == (short)(*(ushort*)_First2))
            {   /* still equal, bump to next element */
                // _Count only drops on a match, so the loop ends either when it reaches zero or at
                // the first mismatch.
                --_Count;
            }
            else
            {   /* not equal, return ordering */
                return ((  !((bool)((*(ushort*)_First1) > (*(ushort*)_First2)))) ? -1 : 1);
            }
        }

        return (0);
    }

    /// <summary>
    /// Swaps two 16-bit values through a temporary.
    /// </summary>
    public static void dhn(ushort* _Left, ushort* _Right)
    {
        ushort tmp = (ushort)(*_Left);
        *_Left = (ushort)(*_Right);
        *_Right = (ushort)(tmp);
    }

    public static std.fy* dhp(std.fy* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Uses the same ordering rule as dhj, with the count decremented in the loop header instead.
    /// </summary>
    public static int wmemcmp(char* _S1, char* _S2, uint _N)
    {
        for ( ; 0 < _N; ++_S1, ++_S2, --_N)
        {	/* test values */
            if ((short)(*(ushort*)_S1) != (short)(*(ushort*)_S2))
            {	/* report difference */
                return (( !(bool)((*(ushort*)_S1) > (*(ushort*)_S2)))
                    ? -1 : 1);
            }
        }

        return (0);	/* identical */
    }

    public static std.jl* dht(std.jl* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Clears the first field and returns the same object.
    /// </summary>
    public static std._Container_base12* dhv(std._Container_base12* b)
    {
        *(int*)(b + 0) = 0;
        return b;
    }

    /// <summary>
    /// Returns the start of the characters: the inline buffer at offset 0 while the capacity at
    /// offset 20 is under 8, else the pointer stored at offset 0. dhx and gbb do the same.
    /// </summary>
    public static char* dhw(std.jp* b)
    {
        char* rv = ((char*)(b + 0));
        if (8u <= *(uint*)((byte*)b + 20)) rv = (char*)*(void**)(b + 0);
        return (rv);
    }

    public static char* dhx(std.gk* b)
    {
        char* rv = ((char*)(b + 0));
        if (8u <= *(uint*)((byte*)b + 20)) rv = (char*)*(void**)(b + 0);
        return (rv);
    }

    /// <summary>
    /// Builds an object with both fields zero; the overload below instead stores the container
    /// pointer as a 32-bit value in the first field.
    /// </summary>
    public static std._Container_proxy* dhy(std._Container_proxy* b)
    {
        *(int*)(b + 0) = 0;
        *(int*)((byte*)b + 4) = 0;
        return b;
    }

    public static std._Container_proxy* dhy(std._Container_proxy* b, std._Container_base12* _Mycont_)
    {
        *(int*)(b + 0) = (int)_Mycont_;
        *(int*)((byte*)b + 4) = 0;
        return (b);
    }

    // function _Fnv1a
    public static uint dhz(uint _Val, byte* _First, uint _Count)
    {
        // Each byte is XORed into the running value, then multiplied by 16777619 with wraparound
        // modulo 2^32. A _Count of 0 returns _Val unchanged, so a hash can be continued across
        // buffers by passing in the previous result.
        uint _By_idx = 0;
        for (; _By_idx < _Count; ++_By_idx)
        {
            _Val = (uint)((uint)(*(byte*)(_By_idx + _First) ^ (uint)_Val) * 16777619U);
        }
        return _Val;
    }

    public static void dia(std._Iterator_base0* b, void* A_0)
    {
    }

    /// <summary>
    /// Converts an element count to bytes at four per element; counts above 0x3fffffff would
    /// overflow 32 bits, so dkf is called first. Example: 10 gives 40.
    /// </summary>
    public static uint dib(uint _Count)
    {
        if (_Count > 0x3fffffffU)
            dkf();  // result too long
        return (_Count << 2);
    }

    /// <summary>
    /// Sets both fields of the iterator to zero.
    /// </summary>
    public static std._Iterator_base12* dic(std._Iterator_base12* b)
    {
        *(int*)(b + 0) = 0;
        *(int*)((byte*)b + 4) = 0;
        return (b);
    }

    /// <summary>
    /// Copies the parent's first field into the iterator, or zero when there is no parent.
    /// </summary>
    public static void die(std._Iterator_base12* b, std._Container_base12* _Parent)
    {
        if (_Parent != null)
            *(int*)(b + 0) = *(int*)((std._Container_base12*)_Parent + 0);
        else
            *(int*)(b + 0) = 0;
    }

    /// <summary>
    /// Each combo-box wrapper reads the window handle stored at offset 32 and returns
    /// SendMessageW's result unchanged. The wrappers differ only in message number and in what goes
    /// into wParam and lParam; this one passes a start index and the text to find.
    /// </summary>
    public static int dig(CComboBox* b, int nIndexStart, char* lpszFind)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(344), (uint)(nIndexStart), lpszFind));
    }

    public static int dih(CComboBox* b, int nIndex, uint dwItemData)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(337), (uint)(nIndex), (int)(dwItemData)));
    }

    public static int dii(CComboBox* b, int nSelect)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(334), (uint)(nSelect), (int)(0)));
    }

    public static uint dij(CComboBox* b, int nIndex)
    {
        return ((uint)SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(336), (uint)(nIndex), (int)(0)));
    }

    public static int dik(CComboBox* b)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(326), (uint)(0), (int)(0)));
    }

    public static void dil(std._Basic_container_proxy_ptr12* b)
    {
        *(int*)(b + 0) = 0;
    }

    public static void din(std._Container_base12* b)
    {
    }

    /// <summary>
    /// True when fro returns 0 after frf converts the second string; the overload further down
    /// takes a raw wide string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dio(ATL.et* str1, ATL.et* str2)
    {
        return (Convert.ToBoolean(fro(str1, frf((ATL.fg*)str2)) == 0));
    }

    public static int diq(CComboBox* b, uint nIndex)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(324), (uint)(nIndex), (int)(0)));
    }

    public static int dir(CComboBox* b)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(327), (uint)(0), (int)(0)));
    }

    public static int dis(CComboBox* b, int nIndex, char* lpszString)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(330), (uint)(nIndex), lpszString));
    }

    public static void div(char** _Obj)
    {
    }

    public static std.jl* diy(std.jl* b)
    {
        return b;
    }

    public static std.jp._Bxty* diz(std.jp._Bxty* b)
    {
        return b;
    }

    public static void djc(std.jp._Bxty* b)
    {
    }

    public static void djd(std.jp* b)
    {
    }

    public static void dje(std.jq* b)
    {
    }

    /// <summary>
    /// Returns b unchanged and ignores both other arguments.
    /// </summary>
    public static std._Fake_proxy_ptr_impl* djf(std._Fake_proxy_ptr_impl* b, std._Fake_allocator* A_0, std._Container_base0* A_1)
    {
        return b;
    }

    /// <summary>
    /// Resets to the empty inline form: length 0, capacity 7 and a zero character at offset 0.
    /// Because the capacity is under 8, readers such as dhx then use the inline buffer.
    /// </summary>
    public static void djg(std.gk* b)
    {
        *(int*)((byte*)b + 16) = 0;
        *(int*)((byte*)b + 20) = 7;
        *(ushort*)(b + 0) = 0;
    }

    /// <summary>
    /// True when the capacity at offset 20 is at least 8, the case in which the characters sit
    /// behind a pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool djh(std.jp* b)
    {
        return (8u <= *(uint*)((byte*)b + 20));
    }

    public static char* gbb(std.jp* b)
    {
        char* rv = ((char*)(b + 0));
        if (8u <= *(uint*)((byte*)b + 20)) rv = (char*)*(void**)(b + 0);
        return (rv);
    }

    /// <summary>
    /// Moves _N wide characters, so the byte count is _N times 2; memmove handles overlapping
    /// ranges. dji is identical.
    /// </summary>
    public static char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        return (char*)memmove((void*)_S1, (void*)_S2, _N * 2);
    }

    public static char* dji(char* _First1, char* _First2, uint _Count)
    {
        return (char*)memmove((void*)_First1, (void*)_First2, _Count * 2);
    }

    /// <summary>
    /// Size limits: djl and djq give int.MaxValue, and djr gives the value one below it.
    /// </summary>
    public static uint djl(std.jl* A_0)
    {
        return Convert.ToUInt32(int.MaxValue);
    }

    public static std.jl* djm(std.jq* b)
    {
        return (std.jl*)b;
    }

    public static std.jl* djn(std.gk* b)
    {
        return (std.jl*)b;
    }

    /// <summary>
    /// Returns the pointer to the larger value compared as unsigned, and _Left when the two are
    /// equal. Example: 5 and 5 give _Left.
    /// </summary>
    public static uint* djo(uint* _Left, uint* _Right)
    {
        return ((uint)(*(int*)_Left) < (uint)(*(int*)_Right) ? _Right : _Left);
    }

    /// <summary>
    /// Returns the pointer to the smaller value, and _Left when the two are equal.
    /// </summary>
    public static uint* djp(uint* _Left, uint* _Right)
    {
        return ((uint)(*(int*)_Right) < (uint)(*(int*)_Left) ? _Right : _Left);
    }

    public static int djq()
    {
        return int.MaxValue;
    }

    public static uint djr(std.gk* b)
    {
        return 2147483646U;
    }

    public static std.jl* gbc(std.jq* b)
    {
        return (std.jl*)b;
    }

    public static std.jl* gbd(std.gk* b)
    {
        return (std.jl*)b;
    }

    /// <summary>
    /// Over-aligned allocation. It requests _Bytes plus 35 extra bytes (4 for the saved pointer and
    /// 31 for alignment), rounds up to a 32-byte boundary and stores the raw pointer in the 4 bytes
    /// just below. Example: raw 0x1000 plus 35 is 0x1023, masked to 0x1020, with 0x1000 saved at
    /// 0x101C.
    /// </summary>
    public static void* djs(uint _Bytes)
    {
        const  uint _Ptr_container_size = sizeof(uint);

        // allocate storage, including space to hold original pointer
        uint _Al_bytes = _Bytes + (_Ptr_container_size + (2 * 0x10) - 1);
        // If the addition wraps, the sum is no larger than _Bytes, which sends control to dkf.
        if (_Al_bytes <= _Bytes)
            dkf();  // result too large

        void* _Ptr = @new(_Al_bytes);
        if (_Ptr != null)
        {
            // align allocated pointer and store original pointer value
            // below aligned pointer
            void* _Ptr_aligned = (void*)(((uint)_Ptr + (_Ptr_container_size + (2 * 0x10) - 1)) & ~(uint)((2 * 0x10) - 1));
            *((uint*)(_Ptr_aligned) - 1) = (uint)_Ptr;
            return _Ptr_aligned;
        }
        else
        {   /* report no memory */
            _invalid_parameter_noinfo_noreturn();
            return null;
        }
    }

    public static void* djt(uint _Bytes)
    {
        return @new(_Bytes);
    }

    /// <summary>
    /// Requests of 4096 bytes or more take the aligned path; zero bytes yields null with no
    /// allocation.
    /// </summary>
    public static void* dju(uint _Bytes)
    {
        // allocate using C malloc for not over-aligned case
        return ((_Bytes >= 0x1000) ? djs(_Bytes) : (_Bytes != 0 ? djt(_Bytes) : null));
    }

    /// <summary>
    /// Two bytes per element; counts above 0x7fffffff are passed to dkf.
    /// </summary>
    public static uint dkg(uint _Count)
    {
        if (_Count > 0x7fffffffU)
            dkf();  // result too long
        return (_Count << 1);
    }

    /// <summary>
    /// Allocates room for _Count wide characters using the same size rule as dju. Example: 2048
    /// characters are 4096 bytes and take the aligned path; 0 returns null.
    /// </summary>
    public static char* dkh(std.jl* b, uint _Count)
    {
        // allocate storage for _Count elements
        if (_Count > 0x7fffffffU)
            dkf();  // result too long

        // allocate using C malloc for not over-aligned case
        uint _Bytes = _Count * 2;
        return (char*)((((uint)(_Bytes) >= 0x1000) ? djs(_Bytes)
            : (_Bytes != 0 ? djt(_Bytes) : null)));
    }

    public static void dki(std._Container_base0* b)
    {
    }

    public static void dkk(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    public static char* dkm(char* _Ptr)
    {
        return (_Ptr);
    }

    /// <summary>
    /// Placement form: nothing is allocated and the given address is returned.
    /// </summary>
    public static void* @new(uint _Size, void* _Where)
    {
        // construct array with placement at _Where
        return (_Where);
    }

    public static char** dkq(char** _Val)
    {
        return (_Val);
    }

    public static char** dkr(char** _Arg)
    {
        return (_Arg);
    }

    /// <summary>
    /// Copies the 32-bit pointer value from b into _Obj.
    /// </summary>
    public static void dks(char** _Obj, char** b)
    {
        *(int*)_Obj = (*(int*)b);	/* store argument in alloc object */
    }

    public static void dkv(std._Fake_proxy_ptr_impl* b)
    {
    }

    public static void dkw(CObject* b)
    {
    }

    public static CObject* dkx(CObject* b)
    {
        return (b);
    }

    public static void dky(std._Iterator_base12* b)
    {
    }

    /// <summary>
    /// List-box wrappers follow the same pattern as the combo-box ones, reading the handle at
    /// offset 32 as unsigned; this one passes a start index and the text.
    /// </summary>
    public static int dkz(CListBox* b, int nStartAfter, char* lpszItem)
    {
        return SendMessageW((HWND__*)(*(uint*)((byte*)b + 32)), (uint)(396), (uint)(nStartAfter), lpszItem);
    }

    public static int dla(CListBox* b, char* lpszItem)
    {
        return SendMessageW((HWND__*)(*(uint*)((byte*)b + 32)), (uint)(384), (uint)(0), lpszItem);
    }

    public static void dlb(CListBox* b)
    {
        SendMessageW((HWND__*)(*(uint*)((byte*)b + 32)), (uint)(388), (uint)(0), (int)(0));
    }

    public static int dlc(CComboBox* b, int nStartAfter, char* lpszString)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(333), (uint)(nStartAfter), lpszString));
    }

    public static int dld(CComboBox* b, char* lpszString)
    {
        return (SendMessageW((HWND__*)(*(int*)((byte*)b + 32)), (uint)(323), (uint)(0), lpszString));
    }

    /// <summary>
    /// Forwards all four arguments to SendMessageW unchanged.
    /// </summary>
    public static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }

    public static void dle(CComboBox* b)
    {
        SendMessageW((HWND__*)(*(uint*)((byte*)b + 32)), (uint)(331), (uint)(0), (int)(0));
    }

    /// <summary>
    /// Does nothing; it pairs with the placement new just below.
    /// </summary>
    public static void delete(void* _Obj, void* A_1, bl.__clr_placement_new_t A_2)
    {
    }

    public static void* @new(uint _Size, void* _Where, bl.__clr_placement_new_t __unnamed001)
    {
        return _Where;
    }

    /// <summary>
    /// Rounds up via Math.Ceiling in double precision, then narrows back to float.
    /// </summary>
    public static float ceilf(float _X)
    {
        return (float)Math.Ceiling(_X);
    }

    public static CRuntimeClass* dli()
    {
        return dzk();
    }

    /// <summary>
    /// Picks a message id from the error flags at offset 196. Bits are tested in a fixed order and
    /// the first set bit wins, with several bits sharing one id. Example: flags 0x0A have bits 0x8
    /// and 0x2; 0x2 is tested first, giving 13143.
    /// </summary>
    public static int dmf(CComm2* b)
    {
        int errorId = 13147;
        uint errors = *(uint*)((byte*)b + 196);
        // With no flags set, the id comes from GetLastError: 5 and 6 have their own ids, and any
        // other code gives 13133. So 13147 is returned only when flags are set but none of the
        // tested bits are.
        if (errors != 0)
        {
            if ((errors & 0x8000) != 0)
                errorId = 13139;
            else if ((errors & 0x2) != 0)
                errorId = 13143;
            else if ((errors & 0x1) != 0)
                errorId = 13143;
            else if ((errors & 0x8) != 0)
                errorId = 13144;
            else if ((errors & 0x4) != 0)
                errorId = 13142;
            else if ((errors & 0x400) != 0)
                errorId = 13146;
            else if ((errors & 0x100) != 0)
                errorId = 13143;
            else if ((errors & 0x200) != 0)
                errorId = 13145;
        }
        else
        {
            uint lastError = GetLastError();
            if (lastError == 5)
                errorId = 13136;
            else if (lastError == 6)
                errorId = 13139;
            else
                errorId = 13133;
        }
        return errorId;
    }

    /// <summary>
    /// Bit 0 of the internal mask follows the int at offset 12. The result merges in the user mask
    /// and keeps only the low 16 bits. Example: internal 0x10000 with that int nonzero and user 0x4
    /// gives 0x5.
    /// </summary>
    public static void dmg(CComm2* b, uint* dwInternalMask, uint dwUserCommMask, uint* dwCommMask)
    {
        if (*(int*)((byte*)b + 12) != 0)
            *dwInternalMask |= 1u;
        else
            *dwInternalMask &= ~1u;
        *dwCommMask = (*dwInternalMask | dwUserCommMask) & 0xFFFFu;
    }

    public static CRuntimeClass* dmt()
    {
        return frz();
    }

    /// <summary>
    /// Exchanges the string fields at offsets 168 and 172 with the dialog controls whose ids are
    /// passed to DDX_Text.
    /// </summary>
    public static void dmz(CCommDetailsDlg* b, CDataExchange* pDX)
    {
        DDX_Text(pDX, 13009, (ATL.et*)((byte*)b + 168));
        DDX_Text(pDX, 13038, (ATL.et*)((byte*)b + 172));
    }

    #region Combo Box Helpers
    /// <summary>
    /// Forwards to gbe; the helpers below likewise forward unchanged to gbf and gbh through gbl.
    /// </summary>
    internal static int SelectValueInComboBox(CComboBox* box, uint value)
    {
        return gbe(box, value);
    }

    internal static int GetCurrentItemData(CComboBox* box)
    {
        return gbf(box);
    }

    #endregion

    internal static int dnd(CComboBox* combo, uint dwCurrentSetting)
    {
        return gbh(((CComboBox*)((byte*)combo)), dwCurrentSetting);
    }

    internal static int dne(CComboBox* combo, uint dwCurrentSetting)
    {
        return gbi(((CComboBox*)((byte*)combo)), dwCurrentSetting);
    }

    internal static int dnf(CComboBox* combo, uint dwCurrentSetting)
    {
        return gbj(((CComboBox*)((byte*)combo)), dwCurrentSetting);
    }

    internal static int dng(CComboBox* combo, uint dwCurrentSetting)
    {
        return gbk(((CComboBox*)((byte*)combo)), dwCurrentSetting);
    }

    internal static int dnh(CComboBox* combo, uint dwCurrentSetting)
    {
        return gbl(((CComboBox*)((byte*)combo)), dwCurrentSetting);
    }

    /// <summary>
    /// Calls epu with three zeros and true.
    /// </summary>
    internal static void dnj(CPortManGui* pDX)
    {
        epu(pDX, 0, 0, 0, true);
    }

    internal static AFX_MSGMAP* dno(CCommParmDlg2* self)
    {
        return dnp();
    }

    /// <summary>
    /// Runs etq on the dialog base first. Then, for each of five settings read from the object at
    /// offset 2128, it selects the matching entry in that setting's combo box. It always returns 1.
    /// </summary>
    public static int dnq(CCommParmDlg2* b)
    {
        etq((CToolTipDialog*)((byte*)b));
        uint num;
        uint num2;
        uint num3;
        uint num4;
        uint num5 = (uint)drm((CDcb*)*(int*)((byte*)b + 2128));
        dnd((CComboBox*)((byte*)b + 848), num5);
        num4 = drk((CDcb*)*(int*)((byte*)b + 2128));
        dne((CComboBox*)((byte*)b + 592), num4);
        num3 = drl((CDcb*)*(int*)((byte*)b + 2128));
        dnf((CComboBox*)((byte*)b + 720), num3);
        num2 = drj((CDcb*)*(int*)((byte*)b + 2128));
        dng((CComboBox*)((byte*)b + 464), num2);
        num = (uint)dql((CDcb*)*(int*)((byte*)b + 2128));
        dnh((CComboBox*)((byte*)b + 336), num);
        return 1;
    }

    /// <summary>
    /// Enables or disables eleven controls together based on dra's answer. The control at offset
    /// 2000 gets fsa with 5 and is enabled in every case.
    /// </summary>
    public static void dnr(CCommParmDlg2* pDX)
    {
        bool enable = dra((CDcb*)*(int*)((byte*)pDX + 2128));
        fsb((CWnd*)((byte*)pDX + 848), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 592), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 720), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 464), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 1104), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 1232), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 1360), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 1488), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 1616), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 1744), enable ? 1 : 0);
        fsb((CWnd*)((byte*)pDX + 1872), enable ? 1 : 0);
        CWnd* button = (CWnd*)((byte*)pDX + 2000);
        fsa(button, 5);
        fsb(button, 1);
    }

    /// <summary>
    /// frc with 1 before and 0 after brackets the call on the settings object. The handlers below
    /// keep this order and also call drm with a fixed value before drh or dri.
    /// </summary>
    public static void dnt(CCommParmDlg2* b)
    {
        frc((CWnd*)((byte*)b), 1);
        drh((CDcb*)*(int*)((byte*)b + 2128));
        frc((CWnd*)((byte*)b), 0);
    }

    public static void dnu(CCommParmDlg2* b)
    {
        frc((CWnd*)((byte*)b), 1);
        dri((CDcb*)*(int*)((byte*)b + 2128));
        frc((CWnd*)((byte*)b), 0);
    }

    public static void dnv(CCommParmDlg2* b)
    {
        frc((CWnd*)((byte*)b), 1);
        drm((CDcb*)*(int*)((byte*)b + 2128), 9600);
        drh((CDcb*)*(int*)((byte*)b + 2128));
        frc((CWnd*)((byte*)b), 0);
    }

    public static void dnw(CCommParmDlg2* b)
    {
        frc((CWnd*)((byte*)b), 1);
        drm((CDcb*)*(int*)((byte*)b + 2128), 9600);
        dri((CDcb*)*(int*)((byte*)b + 2128));
        frc((CWnd*)((byte*)b), 0);
    }

    public static void dnx(CCommParmDlg2* b)
    {
        frc((CWnd*)((byte*)b), 1);
        drm((CDcb*)*(int*)((byte*)b + 2128), 38400);
        dri((CDcb*)*(int*)((byte*)b + 2128));
        frc((CWnd*)((byte*)b), 0);
    }

    public static void dny(CCommParmDlg2* b)
    {
        frc((CWnd*)((byte*)b), 1);
        drm((CDcb*)*(int*)((byte*)b + 2128), 115200);
        dri((CDcb*)*(int*)((byte*)b + 2128));
        frc((CWnd*)((byte*)b), 0);
    }

    /// <summary>
    /// Only the frc pair runs, with nothing between the two calls.
    /// </summary>
    public static void doc(CCommParmDlg2* b)
    {
        frc((CWnd*)((byte*)b), 1);
        frc((CWnd*)((byte*)b), 0);
    }

    public static void delete(void* A_0, void* A_1, j.__clr_placement_new_t A_2)
    {
    }

    public static void* @new(uint _Size, void* _Where, j.__clr_placement_new_t __unnamed001)
    {
        return _Where;
    }

    public static CRuntimeClass* dof()
    {
        return dlj();
    }

    /// <summary>
    /// Passes the object on to dln as a CComm2.
    /// </summary>
    public static void dok(CCommSpecialBaudLayer* b)
    {
        dln((CComm2*)b);
    }

    public static void delete(void* A_0, void* A_1, al.__clr_placement_new_t A_2)
    {
    }

    public static void* @new(uint _Size, void* _Where, al.__clr_placement_new_t __unnamed001)
    {
        return _Where;
    }

    /// <summary>
    /// Stores the flag at offset 4 that makes dos and dot return their input unchanged; always
    /// returns 1.
    /// </summary>
    public static int don(CFakeBaud2* b, [MarshalAs(UnmanagedType.U1)] bool ignore)
    {
        *(bool*)((byte*)b + 4) = ignore;
        return 1;
    }

    /// <summary>
    /// Copies that flag byte out to the caller; always returns 1.
    /// </summary>
    public static int doo(CFakeBaud2* b, bool* ignore)
    {
        *(byte*)ignore = *((byte*)b + 4);
        return 1;
    }

    public static void dor(CFakeBaud2* b)
    {
    }

    /// <summary>
    /// Maps a replacement value back to its table baud. It scans at most four pairs, stops at the
    /// first pair whose baud is 0, and returns the baud of the first pair whose replacement equals
    /// the input.
    /// </summary>
    public static int dos(CFakeBaud2* b, int replace)
    {
        if (*((byte*)b + 4) != 0)
            return replace;
        int i = 0;
        byte* entry = (byte*)b + 20;
        while (true)
        {
            int entryBaud = *(int*)(entry - 4);
            if (entryBaud == 0)
                break;
            if (*(int*)entry == replace)
            {
                return entryBaud;
            }
            ++i;
            entry += 8;
            if (i >= 4)
                break;
        }
        // With no match, the input is scaled by the multiplier at offset 8 and truncated. Example:
        // multiplier 2.0 and input 57600 with an empty table give 115200.
        return (int)(*(double*)((byte*)b + 8) * replace);
    }

    /// <summary>
    /// Inverse of dos. A pair whose baud matches returns its replacement; an input equal to some
    /// pair's replacement returns 0; otherwise the result is the input divided by the multiplier.
    /// Example: with a pair 115200 to 9600, input 115200 gives 9600 and input 9600 gives 0.
    /// </summary>
    public static int dot(CFakeBaud2* b, int baud)
    {
        if (*((byte*)b + 4) != 0)
            return baud;
        int i = 0;
        byte* entry = (byte*)b + 20;
        while (true)
        {
            int entryBaud = *(int*)(entry - 4);
            if (entryBaud == 0)
                break;
            if (entryBaud == baud)
            {
                // Reads the same slot as entry, addressed as offset 20 plus 8 per index.
                return *(int*)((byte*)b + 8 * i + 20);
            }

            if (*(int*)entry == baud)
            {
                return 0;
            }
            ++i;
            entry += 8;
            if (i >= 4)
                break;
        }

        return (int)(baud / *(double*)((byte*)b + 8));
    }

    /// <summary>
    /// Sets the multiplier used by both lookup directions; returns 1.
    /// </summary>
    public static int don(CFakeBaud2* b, double multiply)
    {
        *(double*)((byte*)b + 8) = multiply;
        return 1;
    }

    /// <summary>
    /// Writes the pair at index. Indices 0 to 3 are stored 8 bytes apart starting at offset 16 and
    /// return 1; larger indices change nothing and return 0.
    /// </summary>
    public static int don(CFakeBaud2* b, uint index, int baud, int replace)
    {
        if (index < 4)
        {
            *((int*)((byte*)b + ((int)index << 3) + 16)) = baud;
            *((int*)((byte*)b + ((int)index << 3) + 20)) = replace;
            return 1;
        }
        return default;
    }

    public static int doo(CFakeBaud2* b, double* multiply)
    {
        *multiply = *(double*)((byte*)b + 8);
        return 1;
    }

    /// <summary>
    /// Reads the pair at index with the same bounds; out of range leaves both outputs untouched and
    /// returns 0.
    /// </summary>
    public static int doo(CFakeBaud2* b, uint index, int* baud, int* replace)
    {
        if (index < 4)
        {
            *baud = *((int*)((byte*)b + ((int)index << 3) + 16));
            *replace = *((int*)((byte*)b + ((int)index << 3) + 20));
            return 1;
        }
        return default;
    }

    /// <summary>
    /// Copies all eight table ints, the multiplier and the flag from rhs, then returns b so
    /// assignments can be chained.
    /// </summary>
    public static CFakeBaud2* dou(CFakeBaud2* b, CFakeBaud2* rhs)
    {
        *((uint*)((byte*)b + 16)) = *((uint*)((byte*)rhs + 16));
        *((uint*)((byte*)b + 20)) = *((uint*)((byte*)rhs + 20));
        *((uint*)((byte*)b + 24)) = *((uint*)((byte*)rhs + 24));
        *((uint*)((byte*)b + 28)) = *((uint*)((byte*)rhs + 28));
        *((uint*)((byte*)b + 32)) = *((uint*)((byte*)rhs + 32));
        *((uint*)((byte*)b + 36)) = *((uint*)((byte*)rhs + 36));
        *((uint*)((byte*)b + 40)) = *((uint*)((byte*)rhs + 40));
        *((uint*)((byte*)b + 44)) = *((uint*)((byte*)rhs + 44));
        *(double*)((byte*)b + 8) = *(double*)((byte*)rhs + 8);
        *((byte*)b + 4) = *((byte*)rhs + 4);
        return b;
    }

    /// <summary>
    /// Registers dpe through _atexit_m so it runs at exit.
    /// </summary>
    public static void dpd()
    {
        _atexit_m((delegate*<void>)&dpe);
    }

    /// <summary>
    /// Returns null when the fourth int (offset 12) is 0; otherwise it returns all-ones as a
    /// non-null position.
    /// </summary>
    public static __POSITION* dpl(ku* b)
    {
        int position = 0;
        if (*((int*)b + 3) != 0)
            position = ~position;
        return (__POSITION*)position;
    }

    /// <summary>
    /// Gets the element for key through dpk and overwrites it with a copy of newValue via dou.
    /// </summary>
    public static void dpq(ku* b, char* key, CFakeBaud2* newValue)
    {
        var baud = dpk(b, key);
        dou(baud, newValue);
    }

    /// <summary>
    /// Moves an array of 48-byte elements through the archive. A null array is rejected only when
    /// nCount is not zero.
    /// </summary>
    public static void dpv(CArchive* ar, CFakeBaud2* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
            AfxThrowInvalidArgException();

        // Bit 0 of the flags at offset 24 picks the direction: clear goes through fsh, set goes
        // through fsg with a length check.
        if ((*(int*)((byte*)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            CFakeBaud2* current = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    uint chunk;
                    // Each chunk holds at most 44739242 elements, whose 48-byte total of
                    // 2147483616 stays below 2^31. Example: nCount 3 gives a single chunk of 144
                    // bytes.
                    if (remaining >= 0x2AAAAAA)
                    {
                        chunk = 44739242;
                    }
                    else
                    {
                        chunk = remaining;
                    }

                    uint bytes = chunk * 0x30;
                    fsh(ar, (void*)current, bytes);
                    remaining -= chunk;
                    current = (CFakeBaud2*)((byte*)current + bytes);
                }
                while (remaining > 0u);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            CFakeBaud2* current = pElements;
            if ((uint)nCount > 0u)
            {
                do
                {
                    uint chunk;
                    if (remaining >= 0x2AAAAAA)
                    {
                        chunk = 44739242;
                    }
                    else
                    {
                        chunk = remaining;
                    }

                    uint bytes = chunk * 0x30;
                    // A short transfer raises an archive exception and stops the loop.
                    if (fsg(ar, (void*)current, bytes) != bytes)
                    {
                        AfxThrowArchiveException(3, default);
                        return;
                    }
                    remaining -= chunk;
                    current = (CFakeBaud2*)((byte*)current + bytes);
                }
                while (remaining > 0u);
            }
        }
    }

    /// <summary>
    /// Passes the entry to frm as a string, so frm acts on its first field; dpx does the same.
    /// </summary>
    public static void dpw(ku.CAssoc* b)
    {
        frm((ATL.et*)b);
    }

    public static void dpx(ku.CPair* b)
    {
        frm((ATL.et*)b);
    }

    /// <summary>
    /// Reads exactly nCount bytes; any shortfall raises an archive exception.
    /// </summary>
    public static void dqa(CArchive* b, void* lpBuf, uint nCount)
    {
        if (fsg(b, lpBuf, nCount) != nCount)
        {
            AfxThrowArchiveException(3, default);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool dio(ATL.et* str1, char* psz2)
    {
        return (Convert.ToBoolean(fro(str1, psz2) == 0));
    }

    /// <summary>
    /// Returns 1 when the string equals the wide string pElement2 points to, and 0 otherwise. A
    /// null in either pointer raises an invalid-argument exception first.
    /// </summary>
    public static int dqb(ATL.et* pElement1, char** pElement2)
    {
        if (pElement1 == null || pElement2 == null)
            AfxThrowInvalidArgException();
        char* psz2 = (*(char**)pElement2);
        return (fro(pElement1, psz2) == 0 ? 1 : 0);
    }

    /// <summary>
    /// The data starts 8 bytes past the start of the block.
    /// </summary>
    public static void* dqc(CPlex* b)
    {
        return (void*)((byte*)b + 8);
    }

    /// <summary>
    /// Returns 1 when bit 0 of the byte at offset 24 is clear, the same test dpv uses to choose
    /// fsh.
    /// </summary>
    public static int dqd(CArchive* b)
    {
        return (int)((byte)~(*((byte*)b + 24)) & 1);
    }

    public static void delete(void* A_0, void* A_1, ad.__clr_placement_new_t A_2)
    {
    }

    public static void* @new(uint _Size, void* _Where, ad.__clr_placement_new_t __unnamed001)
    {
        return _Where;
    }
}
