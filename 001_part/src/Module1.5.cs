/*
 * Low-level helpers that work on raw structures by fixed byte offsets rather than through declared
 * fields. They cover a device communication object: its flags, two semaphores, port setup and
 * teardown, window-message posting and interval timing. They also cover message-detail records,
 * whose payload offset, length, ready flag and type are read by ffj to hand out data. Other
 * helpers include a block receive loop (feq) with a CRC-16, string and character-table helpers
 * over a small-buffer string layout, and checked-multiply and error-raising helpers. A CDeviceComm
 * holds pointers to its parser at offset 284, its receive helper at 312 and its current message at
 * 308, and the helpers reach shared state through those. faz opens the port and then runs fba.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Dereferences the iterator and returns the element it points at; _Off is not read, so every
    /// offset yields the same element.
    /// </summary>
    internal static unsafe AlnenorDeviceComm.CMessageDetails*** exx(AlnenorDeviceComm.CMessageDetails**** _It, int _Off)
    {
        return *_It;
    }
    internal static unsafe void exz(AlnenorDeviceComm.CMessageDetails*** _First, AlnenorDeviceComm.CMessageDetails*** _Last)
    {
    }
    internal static unsafe void eya(AlnenorDeviceComm.CMessageDetails**** _First, AlnenorDeviceComm.CMessageDetails**** _Last)
    {
    }
    /// <summary>
    /// Copies the pointer range [_First, _Last) to _Dest as raw bytes and returns the address just
    /// past the copied block. The byte count is the address difference: for _First 0x1000 and _Last
    /// 0x100C, 12 bytes (three 4-byte pointers) move and the result is _Dest + 12. Using memmove
    /// keeps the copy correct when the ranges overlap.
    /// </summary>
    internal static unsafe AlnenorDeviceComm.CMessageDetails*** eyb(AlnenorDeviceComm.CMessageDetails*** _First, AlnenorDeviceComm.CMessageDetails*** _Last, AlnenorDeviceComm.CMessageDetails*** _Dest)
    {
        uint num;
        num = unchecked((uint)_Last - (uint)_First);
        memmove(_Dest, _First, num);
        return (AlnenorDeviceComm.CMessageDetails***)(unchecked((int)num) + (int)_Dest);
    }
    /// <summary>
    /// Stores the 4-byte value held at _UIt into _It, copying one stored pointer.
    /// </summary>
    internal static unsafe void eyc(AlnenorDeviceComm.CMessageDetails**** _It, AlnenorDeviceComm.CMessageDetails**** _UIt)
    {
        *(int*)((int)_It) = *(int*)((int)_UIt);
    }
    /// <summary>
    /// Placement delete for the bw tag does nothing, because the matching placement new allocates
    /// nothing.
    /// </summary>
    internal static unsafe void delete(void* A_0, void* A_1, bw.__clr_placement_new_t A_2)
    {
    }
    /// <summary>
    /// Placement new returns _Where unchanged, so the object is constructed in storage the caller
    /// already owns.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where, bw.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }
    /// <summary>
    /// Copies the zero-terminated _Source into _Destination, terminator included, and returns
    /// _Destination. Only the source pointer advances; each byte is written at the fixed distance
    /// num = _Destination - _Source, so pr[num] is the matching destination byte. The loop tests
    /// the byte after copying it, so an empty source still writes one zero byte.
    /// </summary>
    internal static unsafe sbyte* __insecure_strcpy(sbyte* _Destination, sbyte* _Source)
    {
        sbyte* pr;
        int num;
        sbyte num2;

        pr = _Source;
        num = unchecked((int)(_Destination - _Source));
        do
        {
            num2 = pr[0];
            pr[num] = num2;
            pr++;
        } while (num2 != 0);
        return _Destination;
    }
    /// <summary>
    /// Reads the 32-bit field at offset 260. eyi clears it and ezj writes it through a CDeviceComm,
    /// which faz and fbb cast to CCommLib, so all three reach the same bytes.
    /// </summary>
    internal static unsafe uint eyh(CCommLib* b)
    {
        return (uint)(*(int*)(((byte*)b) + 260));
    }
    internal static unsafe void eyi(CCommLib* b)
    {
        *((int*)(((byte*)b) + 260)) = 0;
    }
    /// <summary>
    /// Calls fmv with zero for both of its value arguments.
    /// </summary>
    internal static unsafe void eyk(CCommLib* b)
    {
        fmv(b, 0, 0u);
    }
    /// <summary>
    /// Zeroes both 32-bit fields and returns the same pointer, so the object can be initialised in
    /// place.
    /// </summary>
    internal static unsafe CTimeoutmS* eyl(CTimeoutmS* b)
    {
        *((int*)(((byte*)b) + 0)) = 0;
        *((int*)(((byte*)b) + 4)) = 0;
        return b;
    }
    /// <summary>
    /// Records the current tick count as the start time that eyn measures from.
    /// </summary>
    internal static unsafe void eym(CTimeoutmS* b)
    {
        *((int*)((int)b)) = unchecked((int)GetTickCount());
    }
    /// <summary>
    /// The unsigned subtraction wraps, so the interval stays right across a tick-counter rollover:
    /// start 4294967000 and now 200 give 496.
    /// </summary>
    internal static unsafe uint eyn(CTimeoutmS* b)
    {
        return GetTickCount() - ((uint)(*((int*)((int)b))));
    }
    /// <summary>
    /// Passes the message details pointer stored at offset 308 to ffj. ffj fills *pData and *Length
    /// only when that message has a ready, in-range payload. ezc and ezd behave identically, and
    /// each byte** overload differs only in how the output pointer is typed.
    /// </summary>
    internal unsafe static bool eyv(AlnenorDeviceComm.CDeviceComm* b, sbyte** pData, uint* Length)
    {
        return ffj((AlnenorDeviceComm.CMessageDetails*)(*(int*)(((byte*)b) + 308)), (sbyte**)(&(*pData)), (uint*)(&(*Length)));
    }
    internal unsafe static bool eyv(AlnenorDeviceComm.CDeviceComm* b, byte** pData, uint* Length)
    {
        return ffj((AlnenorDeviceComm.CMessageDetails*)(*(int*)(((byte*)b) + 308)), (sbyte**)(pData), (uint*)Length);
    }
    internal unsafe static bool ezc(AlnenorDeviceComm.CDeviceComm* b, sbyte** pData, uint* Length)
    {
        return ffj((AlnenorDeviceComm.CMessageDetails*)(*(int*)(((byte*)b) + 308)), (sbyte**)(&(*pData)), (uint*)(&(*Length)));
    }
    internal unsafe static bool ezc(AlnenorDeviceComm.CDeviceComm* b, byte** pData, uint* Length)
    {
        return ffj((AlnenorDeviceComm.CMessageDetails*)(*(int*)(((byte*)b) + 308)), (sbyte**)(pData), (uint*)Length);
    }
    internal unsafe static bool ezd(AlnenorDeviceComm.CDeviceComm* b, sbyte** pData, uint* Length)
    {
        return ffj((AlnenorDeviceComm.CMessageDetails*)(*(int*)(((byte*)b) + 308)), (sbyte**)(&(*pData)), (uint*)(&(*Length)));
    }
    internal unsafe static bool ezd(AlnenorDeviceComm.CDeviceComm* b, byte** pData, uint* Length)
    {
        return ffj((AlnenorDeviceComm.CMessageDetails*)(*(int*)(((byte*)b) + 308)), (sbyte**)(pData), (uint*)Length);
    }
    /// <summary>
    /// Forwards to fbr with both flags true and the caller's timeout, and returns the payload type
    /// fbr reports.
    /// </summary>
    internal static unsafe AlnenorDeviceComm.CMessageDetails.PayloadType_t eze(AlnenorDeviceComm.CDeviceComm* b, ATL.pp* sAsyncMessage, int timeout)
    {
        return fbr(b, sAsyncMessage, true, true, timeout);
    }
    /// <summary>
    /// Reads flag byte 269, the same byte fba checks before it reruns its setup.
    /// </summary>
    internal static unsafe bool ezf(AlnenorDeviceComm.CDeviceComm* b)
    {
        return (0 != *(byte*)(((byte*)b) + 269));
    }
    /// <summary>
    /// Writes byte 270 as 0 or 1; ezk reads it back.
    /// </summary>
    internal static unsafe void ezg(AlnenorDeviceComm.CDeviceComm* b, bool val)
    {
        *(byte*)(((byte*)b) + 270) = val ? (byte)1 : (byte)0;
    }
    /// <summary>
    /// Returns the largest interval recorded so far by ezw.
    /// </summary>
    internal static unsafe uint ezh(AlnenorDeviceComm.CDeviceComm* b)
    {
        return (uint)(*(int*)(((byte*)b) + 352));
    }
    /// <summary>
    /// Stores one of two marker bytes at offset 280: 46 when bNonVolatile is true, 33 otherwise.
    /// </summary>
    internal static unsafe void ezi(AlnenorDeviceComm.CDeviceComm* b, bool bNonVolatile)
    {
        sbyte num;
        sbyte num2;

        if (!bNonVolatile)
        {
            num = (sbyte)33;
        }
        else
        {
            num = (sbyte)46;
        }
        num2 = num;
        *((sbyte*)(((byte*)b) + 280)) = num2;
    }
    internal static unsafe void ezj(AlnenorDeviceComm.CDeviceComm* b, uint err)
    {
        *((int*)(((byte*)b) + 260)) = (int)err;
    }
    internal static unsafe bool ezk(AlnenorDeviceComm.CDeviceComm* b)
    {
        return (0 != *(byte*)(((byte*)b) + 270));
    }
    /// <summary>
    /// Calls ezp with three zero arguments.
    /// </summary>
    internal static unsafe void ezm(AlnenorDeviceComm.CDeviceComm* b)
    {
        ezp(b, 0, 0, 0);
    }
    /// <summary>
    /// Runs the teardown ezt, then frees the 356-byte object only when bit 0 of A_0 is set; with
    /// that bit clear only the teardown happens. The pointer is returned either way. ezu and ezv
    /// follow the same pattern for 1052 and 132 bytes.
    /// </summary>
    internal static unsafe void* ezn(AlnenorDeviceComm.CDeviceComm* b, uint A_0)
    {
        ezt(b);
        if ((A_0 & 1) != 0)
        {
            delete(b, 356u);
        }
        return b;
    }
    internal static unsafe void* ezu(AlnenorDeviceComm.CHModem* b, uint A_0)
    {
        fem(b);
        if ((A_0 & 1) != 0)
        {
            delete(b, 1052u);
        }
        return b;
    }
    internal static unsafe void* ezv(AlnenorDeviceComm.CAsyncParser* b, uint A_0)
    {
        evd(b);
        if ((A_0 & 1) != 0)
        {
            delete(b, 132u);
        }
        return b;
    }
    /// <summary>
    /// Stores the time since the tick count at offset 340 into offset 348, then raises the maximum
    /// at 352 when this interval is larger. Example: start 1000 and now 1250 give 250, so a
    /// previous maximum of 300 stays while one of 200 becomes 250.
    /// </summary>
    internal static unsafe void ezw(AlnenorDeviceComm.CDeviceComm* b)
    {
        *((int*)(((byte*)b) + 348)) = unchecked((int)(GetTickCount() - ((uint)(*(int*)(((byte*)b) + 340)))));
        *((int*)(((byte*)b) + 352)) = ((uint)(*(int*)(((byte*)b) + 352)) <= (uint)(*(int*)(((byte*)b) + 348))) ? (*(int*)(((byte*)b) + 348)) : (*(int*)(((byte*)b) + 352));
    }
    /// <summary>
    /// Applies foj to the semaphore at offset 328. fac waits on that same semaphore, fad and faf
    /// use the one at 316, and fae applies fol to both.
    /// </summary>
    internal unsafe static void fab(AlnenorDeviceComm.CDeviceComm* b)
    {
        foj(((CSem*)(((byte*)b) + 328)));
    }
    /// <summary>
    /// True only when foi returns 0. The int timeout is reinterpreted as unsigned, so -1 becomes
    /// 4294967295.
    /// </summary>
    internal unsafe static bool fac(AlnenorDeviceComm.CDeviceComm* b, int timeout)
    {
        return 0 == foi(((CSem*)(((byte*)b) + 328)), (uint)timeout);
    }
    internal unsafe static void fad(AlnenorDeviceComm.CDeviceComm* b)
    {
        foj(((CSem*)(((byte*)b) + 316)));
    }
    internal unsafe static void fae(AlnenorDeviceComm.CDeviceComm* b)
    {
        fol(((CSem*)(((byte*)b) + 316)));
        fol(((CSem*)(((byte*)b) + 328)));
    }
    internal unsafe static bool faf(AlnenorDeviceComm.CDeviceComm* b, int msTimeout)
    {
        return 0 == foi(((CSem*)(((byte*)b) + 316)), (uint)msTimeout);
    }
    /// <summary>
    /// Calls eve on the parser whose pointer is stored at offset 284; fba makes the same call
    /// during setup.
    /// </summary>
    internal unsafe static void fak(AlnenorDeviceComm.CDeviceComm* b)
    {
        eve((AlnenorDeviceComm.CAsyncParser*)*(int*)(((byte*)b) + 284));
    }
    /// <summary>
    /// Tries dqy on the DCB at offset 4 with 65536 and then epg. If either fails, it falls back to
    /// fmy and retries epg only when fmy succeeds. Whatever the result, flag 268 is cleared and eop
    /// receives the value at 292. fba runs only after successful port setup, because &amp;&amp;
    /// stops at a false bl.
    /// </summary>
    internal static unsafe bool faz(AlnenorDeviceComm.CDeviceComm* b)
    {
        bool bl;

        bl = dqy(((CDcb*)(((byte*)b) + 4)), (uint)65536) && epg(((CPortMan*)b));
        if (!bl)
        {
            bl = fmy(((CCommLib*)b));
            if (bl)
            {
                bl = epg(((CPortMan*)b));
            }
        }
        *((sbyte*)(((byte*)b) + 268)) = 0;
        eop(((CPortMan*)b), *(int*)(((byte*)b) + 292), (uint)822083928);
        return bl && fba(b);
    }
    /// <summary>
    /// Returns true without doing anything when flag 269 is set. Otherwise it calls enn, resets the
    /// parser with eve, takes the result from fav(b, true), sets flag 267 and calls eoo with the
    /// value at 288 and 30000; fbp and fbq repeat that last pair.
    /// </summary>
    internal static unsafe bool fba(AlnenorDeviceComm.CDeviceComm* b)
    {
        bool bl;

        bl = true;
        if (0 == *(byte*)(((byte*)b) + 269))
        {
            enn(((CPortMan*)b));
            eve((AlnenorDeviceComm.CAsyncParser*)*(int*)(((byte*)b) + 284));
            bl = fav(b, true);
            *((sbyte*)(((byte*)b) + (int)267)) = 1;
            eoo(((CPortMan*)b), *(int*)(((byte*)b) + (int)288), 30000u);
        }
        return bl;
    }
    /// <summary>
    /// Runs fax only when unplug is false. Either way flag 268 is cleared before fmz is called
    /// through the CCommLib base, and fmz's result is returned.
    /// </summary>
    internal static unsafe bool fbb(AlnenorDeviceComm.CDeviceComm* b, bool unplug)
    {
        if (!unplug)
        {
            fax(b);
        }
        *((sbyte*)(((byte*)b) + 268)) = 0;
        return fmz((CCommLib*)b, unplug);
    }
    /// <summary>
    /// Hands the receive helper at offset 312 the parser's collector (evn) and expected size (evp).
    /// When feq succeeds the result comes from evk, otherwise from evl.
    /// </summary>
    internal static unsafe int fbg(AlnenorDeviceComm.CDeviceComm* b)
    {
        return feq((AlnenorDeviceComm.CHModem*)(*(int*)(((byte*)b) + (int)312)), evn((AlnenorDeviceComm.CAsyncParser*)*(int*)(((byte*)b) + (int)284)), evp((AlnenorDeviceComm.CAsyncParser*)*(int*)(((byte*)b) + (int)284))) ? evk((AlnenorDeviceComm.CAsyncParser*)*(int*)(((byte*)b) + (int)284)) : evl((AlnenorDeviceComm.CAsyncParser*)*(int*)(((byte*)b) + (int)284));
    }
    /// <summary>
    /// Posts to the window handle at offset 296 with the message id at 304, and only when both are
    /// nonzero. True means the post was attempted, since PostMessageW's result is not checked. fbj
    /// is the same but uses the id at 300.
    /// </summary>
    internal static unsafe bool fbi(AlnenorDeviceComm.CDeviceComm* b, uint wParam, int lParam)
    {
        if ((0 != *(int*)(((byte*)b) + (int)296)) && 0 != *(int*)(((byte*)b) + (int)304))
        {
            PostMessageW((HWND__*)((IntPtr)(*(int*)(((byte*)b) + (int)296))), unchecked((uint)(*(int*)(((byte*)b) + (int)304))), wParam, lParam);
            return true;
        }
        return false;
    }
    internal static unsafe bool fbj(AlnenorDeviceComm.CDeviceComm* b, uint wParam, int lParam)
    {
        if ((0 != *(int*)(((byte*)b) + (int)296)) && 0 != *(int*)(((byte*)b) + (int)300))
        {
            PostMessageW((HWND__*)((IntPtr)(*(int*)(((byte*)b) + (int)296))), unchecked((uint)(*(int*)(((byte*)b) + (int)300))), wParam, lParam);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the message details that evs yields for the member 92 bytes into the parser at
    /// offset 284.
    /// </summary>
    internal static unsafe AlnenorDeviceComm.CMessageDetails* fbk(AlnenorDeviceComm.CDeviceComm* b)
    {
        return evs((AlnenorDeviceComm.qw*)(*(int*)(((byte*)b) + 284) + ((int)92)));
    }
    /// <summary>
    /// Clears flags 266 and 267 and calls eoo with zero and 256; fbo makes only the eoo call.
    /// </summary>
    internal static unsafe void fbn(AlnenorDeviceComm.CDeviceComm* b)
    {
        *((sbyte*)(((byte*)b) + 266)) = 0;
        *((sbyte*)(((byte*)b) + 267)) = 0;
        eoo(((CPortMan*)b), (sbyte)0, (uint)256);
    }
    internal static unsafe void fbo(AlnenorDeviceComm.CDeviceComm* b)
    {
        eoo(((CPortMan*)b), (sbyte)0, (uint)256);
    }
    internal static unsafe void fbp(AlnenorDeviceComm.CDeviceComm* b)
    {
        *((sbyte*)(((byte*)b) + (int)267)) = 1;
        eoo(((CPortMan*)b), *(int*)(((byte*)b) + (int)288), 30000u);
    }
    /// <summary>
    /// Repeats fbp's eoo call only while flag 267 is already set; a cleared flag stays cleared and
    /// nothing is called.
    /// </summary>
    internal static unsafe void fbq(AlnenorDeviceComm.CDeviceComm* b)
    {
        if (0 != *(byte*)(((byte*)b) + 267))
        {
            *((sbyte*)(((byte*)b) + (int)267)) = 1;
            eoo(((CPortMan*)b), *(int*)(((byte*)b) + (int)288), 30000u);
        }
    }
    /// <summary>
    /// Returns the fixed code -536870703 while flag 268 is set, and 0 otherwise.
    /// </summary>
    internal static unsafe int fcf(AlnenorDeviceComm.CDeviceComm* b, int FeatureMask)
    {
        int num;

        num = 0;
        num = (0 != *(byte*)(((byte*)b) + 268)) ? (-536870703) : num;
        return num;
    }
    /// <summary>
    /// Passes one 32-bit setting to dqw on the DCB at offset 4: -1 (all bits set) when bEnable is
    /// false, 16851200 when enabled, and 18948352 when bEnableReM is also true. bEnableReM has no
    /// effect while bEnable is false.
    /// </summary>
    internal static unsafe void fco(AlnenorDeviceComm.CDeviceComm* b, bool bEnable, bool bEnableReM)
    {
        uint ui;

        ui = unchecked((uint)(-1));
        if (bEnable)
        {
            ui = 16851200;
            ui = !bEnableReM ? ui : 18948352;
        }
        dqw(((CDcb*)(((int)b) + 4)), ui);
    }
    /// <summary>
    /// Measures _Ptr up to its zero terminator and passes the string's characters, its length at
    /// offset 16, _Off, _Ptr and that length to fcy. In this string layout the value at offset 20
    /// is the capacity: 16 or more means offset 0 holds a pointer to the characters, otherwise the
    /// characters sit inline at the start of the object.
    /// </summary>
    internal static unsafe uint fct(std.rr* b, sbyte* _Ptr, uint _Off)
    {
        sbyte* pr;
        int num;

        pr = _Ptr;
        if (0 != _Ptr[0])
        {
            do
            {
                pr++;
            } while (0 != pr[0]);
        }
        num = unchecked((int)(pr - _Ptr));
        return fcy(((sbyte*)((16 <= (*(uint*)(((byte*)b) + 20))) ? (*(int*)(((byte*)b) + 0)) : (int)b)), (uint)(*(int*)(((byte*)b) + 16)), _Off, (sbyte*)(&(*_Ptr)), unchecked((uint)num), default(std.dh));
    }
    /// <summary>
    /// Calls fcx when _Off is not below the length at offset 16, then returns the address of
    /// character _Off in whichever buffer the capacity test selects.
    /// </summary>
    internal static unsafe sbyte* fcu(std.rr* b, uint _Off)
    {
        if ((uint)(*(int*)(((byte*)b) + 16)) <= _Off)
        {
            fcx();
        }
        return ((sbyte*)(((16 <= (*(uint*)(((byte*)b) + 20))) ? (*(int*)(((byte*)b) + 0)) : (int)b) + ((int)_Off)));
    }
    /// <summary>
    /// True only when fvc returns 0 comparing str1 with the characters fub yields for str2; the
    /// overload further down compares against a raw zero-terminated string.
    /// </summary>
    internal unsafe static bool dio(ATL.pp* str1, ATL.pp* str2)
    {
        return 0 == fvc(str1, fub(((ATL.ps*)str2)));
    }
    /// <summary>
    /// Applies the same range test as fcu, calling fcx for an offset at or past the length.
    /// </summary>
    internal static unsafe void fcv(std.rs* b, uint _Off)
    {
        if ((uint)(*(int*)(((byte*)b) + 16)) <= _Off)
        {
            fcx();
        }
    }
    /// <summary>
    /// Counts the bytes before the first zero: an empty string gives 0, and three bytes then a zero
    /// give 3.
    /// </summary>
    internal static unsafe uint fcw(sbyte* _First)
    {
        sbyte* pr;

        pr = _First;
        if (0 != _First[0])
        {
            do
            {
                pr++;
            } while (0 != pr[0]);
        }
        return unchecked((uint)(pr - _First));
    }
    /// <summary>
    /// Treats the object as a 256-byte table indexed by the character taken as unsigned, so
    /// negative characters map to 128..255 (-1 maps to 255). True when that entry is nonzero.
    /// </summary>
    internal static unsafe bool fda(std.ru* b, sbyte _Ch)
    {
        return 0 != *(unchecked((byte)_Ch) + ((byte*)b));
    }
    /// <summary>
    /// Sets the table entry of every character in [_First, _Last) to 1; an empty range marks
    /// nothing. Always returns true.
    /// </summary>
    internal static unsafe bool fdb(std.ru* b, sbyte* _First, sbyte* _Last)
    {
        if (_First != _Last)
        {
            do
            {
                *(unchecked((byte)_First[0]) + ((byte*)b)) = 1;
                _First++;
            } while (_First != _Last);
        }
        return true;
    }
    /// <summary>
    /// Searches at most _Count bytes from _First for the byte *_Ch and returns its address, or null
    /// when _Count is 0 or nothing matches. Example: searching {1, 7, 9} for 7 with _Count 3, byte
    /// 1 misses while num is 3, num drops to 2, the next byte matches and the pointer to index 1 is
    /// returned.
    /// </summary>
    internal unsafe static sbyte* fdc(sbyte* _First, uint _Count, sbyte* _Ch)
    {
        sbyte* pr;
        uint num;
        int num2;
        sbyte* result;
        sbyte b;

        num = _Count;
        num2 = *_Ch;
        pr = _First;
        result = (sbyte*)(default);
        if (0 != _Count)
        {
            b = unchecked((sbyte)num2);
            while (pr[0] != b)
            {
                if (1 == num)
                {
                    return result;
                }
                num = unchecked(num - 1);
                pr++;
            }
            result = ((sbyte*)(pr));
        }
        return result;
    }
    /// <summary>
    /// Returns the inline buffer or the heap pointer, chosen by the capacity test; fde and gbu do
    /// the same.
    /// </summary>
    internal static unsafe sbyte* fdd(std.rs* b)
    {
        return ((sbyte*)((16 <= (*(uint*)(((byte*)b) + 20))) ? (*(int*)(((byte*)b) + 0)) : (int)b));
    }
    internal static unsafe sbyte* fde(std.rr* b)
    {
        return ((sbyte*)((16 <= (*(uint*)(((byte*)b) + 20))) ? (*(int*)(((byte*)b) + 0)) : (int)b));
    }
    internal static unsafe void fdf(sbyte** _Obj)
    {
    }
    internal static unsafe std.sa* fdi(std.sa* b)
    {
        return b;
    }
    internal static unsafe std.rs._Bxty* fdj(std.rs._Bxty* b)
    {
        return b;
    }
    internal static unsafe void fdm(std.rs._Bxty* b)
    {
    }
    internal static unsafe void fdn(std.rs* b)
    {
    }
    internal static unsafe void fdo(std.sb* b)
    {
    }
    /// <summary>
    /// Makes an empty inline string: length 0, capacity 15 (the largest below the heap threshold of
    /// 16) and a zero terminator in the first byte.
    /// </summary>
    internal static unsafe void fdp(std.rr* b)
    {
        *((int*)(((byte*)b) + 16)) = 0;
        *((int*)(((byte*)b) + 20)) = 15;
        *((sbyte*)((int)b)) = 0;
    }
    /// <summary>
    /// True when the capacity at offset 20 is 16 or more, meaning the characters live in separate
    /// storage.
    /// </summary>
    internal static unsafe bool fdq(std.rs* b)
    {
        return 16 <= (*(uint*)(((byte*)b) + 20));
    }
    internal static unsafe sbyte* gbu(std.rs* b)
    {
        return ((sbyte*)((16 <= (*(uint*)(((byte*)b) + 20))) ? (*(int*)(((byte*)b) + 0)) : (int)b));
    }
    /// <summary>
    /// memmove returns its destination, so the result is _First1.
    /// </summary>
    internal static unsafe sbyte* fdr(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return unchecked((sbyte*)(memmove(_First1, _First2, _Count)));
    }
    /// <summary>
    /// Returns 4294967295, the largest uint; the argument is not read. fdw returns 2147483647 in
    /// the same way.
    /// </summary>
    internal static unsafe uint fdt(std.sa* A_0)
    {
        return unchecked((uint)(-1));
    }
    /// <summary>
    /// Reinterprets the pointer as std.sa*, the type fdy takes; fdv, gbv and gbw do the same.
    /// </summary>
    internal static unsafe std.sa* fdu(std.sb* b)
    {
        return ((std.sa*)(b));
    }
    internal static unsafe std.sa* fdv(std.rr* b)
    {
        return ((std.sa*)(b));
    }
    internal static unsafe uint fdw(std.rr* b)
    {
        return unchecked((uint)2147483647);
    }
    internal static unsafe std.sa* gbv(std.sb* b)
    {
        return ((std.sa*)(b));
    }
    internal static unsafe std.sa* gbw(std.rr* b)
    {
        return ((std.sa*)(b));
    }
    internal static uint fdx(uint _Count)
    {
        return _Count;
    }
    internal static unsafe sbyte* fdy(std.sa* b, uint _Count)
    {
        void* pv;

        if (4096 <= _Count)
        {
            pv = djs(_Count);
        }
        else
        {
            pv = (0 != _Count) ? @new(_Count) : (void*)(0);
        }
        return unchecked((sbyte*)(pv));
    }
    /// <summary>
    /// Copies a single character.
    /// </summary>
    internal static unsafe void fea(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }
    internal static unsafe sbyte* fec(sbyte* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe sbyte** fee(sbyte** _Val)
    {
        return ((sbyte**)(_Val));
    }
    internal static unsafe sbyte** fef(sbyte** _Arg)
    {
        return ((sbyte**)(_Arg));
    }
    /// <summary>
    /// Copies the stored 4-byte pointer value from b into _Obj.
    /// </summary>
    internal static unsafe void feg(sbyte** _Obj, sbyte** b)
    {
        *(int*)_Obj = *(int*)b;
    }
    /// <summary>
    /// Placement delete and new for the cb tag behave like the bw pair: nothing is freed and _Where
    /// is returned as given.
    /// </summary>
    internal static unsafe void delete(void* A_0, void* A_1, cb.__clr_placement_new_t A_2)
    {
    }
    internal static unsafe void* @new(uint __unnamed000, void* _Where, cb.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }
    /// <summary>
    /// Computes an MSB-first CRC-16 with generator 4129 (0x1021) and initial value 0, running eight
    /// unrolled shift steps per byte. A count of 0 or less returns 0. Example: the single byte 1
    /// sets num to 256, seven doublings reach 32768, and the eighth step gives (65536 ^ 4129),
    /// which truncates to 4129. Bits above 15 are never fed back, so they cannot affect the result
    /// before the final cast drops them.
    /// </summary>
    internal static unsafe ushort fek(byte* ptr, int count)
    {
        int num;

        num = 0;
        count = unchecked(count - 1);
        if (-1 < count)
        {
            do
            {
                num ^= *(byte*)(ptr) << 8;
                ptr++;
                if (0 != (32768 & num))
                {
                    num = (num << 1 ^ 4129);
                }
                else
                {
                    num = num * 2;
                }
                if (0 != (32768 & num))
                {
                    num = (num << 1 ^ 4129);
                }
                else
                {
                    num = num * 2;
                }
                if (0 != (32768 & num))
                {
                    num = (num << 1 ^ 4129);
                }
                else
                {
                    num = num * 2;
                }
                if (0 != (32768 & num))
                {
                    num = (num << 1 ^ 4129);
                }
                else
                {
                    num = num * 2;
                }
                if (0 != (32768 & num))
                {
                    num = (num << 1 ^ 4129);
                }
                else
                {
                    num = num * 2;
                }
                if (0 != (32768 & num))
                {
                    num = (num << 1 ^ 4129);
                }
                else
                {
                    num = num * 2;
                }
                if (0 != (32768 & num))
                {
                    num = (num << 1 ^ 4129);
                }
                else
                {
                    num = num * 2;
                }
                if (0 != (32768 & num))
                {
                    num = (num << 1 ^ 4129);
                }
                else
                {
                    num = num * 2;
                }
                count = unchecked(count - 1);
            } while (-1 < count);
        }
        return unchecked((ushort)num);
    }
    /// <summary>
    /// Initialises in place: offset 0 keeps the owning CDeviceComm, through which fen, fep and feq
    /// send bytes with enb, and the fields at 4 and 12 start at zero.
    /// </summary>
    internal static unsafe AlnenorDeviceComm.CHModem* fel(AlnenorDeviceComm.CHModem* b, AlnenorDeviceComm.CDeviceComm* pComm)
    {
        *((int*)(((byte*)b) + 4)) = 0;
        *((int*)(((byte*)b) + 12)) = 0;
        *((int*)((int)b)) = ((int)pComm);
        return b;
    }
    internal static unsafe void fem(AlnenorDeviceComm.CHModem* b)
    {
    }
    /// <summary>
    /// Sends the single byte 6 through the owning CDeviceComm.
    /// </summary>
    internal static unsafe void fen(AlnenorDeviceComm.CHModem* b)
    {
        enb((AlnenorDeviceComm.CDeviceComm*)*(int*)b, unchecked((byte)6));
    }
    /// <summary>
    /// Sends the byte 67, sets flags 16 and 17 and zeroes the fields at 4 and 12; feq repeats these
    /// steps inline whenever its last step returned 0.
    /// </summary>
    internal static unsafe void fep(AlnenorDeviceComm.CHModem* b)
    {
        enb((AlnenorDeviceComm.CDeviceComm*)*(int*)b, unchecked((byte)67));
        *((sbyte*)(((byte*)b) + 16)) = 1;
        *((sbyte*)(((byte*)b) + 17)) = 1;
        *((int*)(((byte*)b) + 4)) = 0;
        *((int*)(((byte*)b) + 12)) = 0;
    }
    /// <summary>
    /// The first loop makes up to 10 attempts, stopping early when fer returns 2; each time the
    /// previous result was 0 it redoes fep's setup, and each nonzero result triggers fbh. It then
    /// saves the collector length at 1048 and a buffer sized ExpectedBufferSize + 1024 at 1044. The
    /// second loop calls fer (skipped while the result is 2), calls fes unless the result is 5, 6
    /// or 0, and exits on 6 or 0. The collector is released with the value at 1048, and only 6
    /// counts as success.
    /// </summary>
    internal static unsafe bool feq(AlnenorDeviceComm.CHModem* b, ATL.pp* pCollector, uint ExpectedBufferSize)
    {
        int num;
        int num2;

        num = 0;
        num2 = 0;
        do
        {
            if (num == 0)
            {
                enb((AlnenorDeviceComm.CDeviceComm*)*(int*)b, unchecked((byte)67));
                *((sbyte*)(((byte*)b) + 16)) = 1;
                *((sbyte*)(((byte*)b) + 17)) = 1;
                *((int*)(((byte*)b) + 4)) = 0;
                *((int*)(((byte*)b) + 12)) = 0;
            }
            num = fer(b);
            if (num == 2)
            {
                break;
            }
            if (num != 0)
            {
                fbh((AlnenorDeviceComm.CDeviceComm*)*(int*)b, 0);
            }
            ++num2;
        } while (num2 < 10);
        *((int*)(((byte*)b) + 1048)) = fua(((ATL.ps*)pCollector));
        *((int*)(((byte*)b) + 1044)) = (int)fvj(((ATL.ps*)pCollector), (int)((int)(ExpectedBufferSize + ((uint)1024))));
        do
        {
            if (num != 2)
            {
                num = fer(b);
            }
            if (num != 5 && num != 6 && num != 0)
            {
                num = fes(b);
            }
            if (num != 0)
            {
                fbh((AlnenorDeviceComm.CDeviceComm*)*(int*)b, 0);
            }
        }
        while (num != 6 && num != 0);
        fvi(((ATL.ps*)pCollector), *(int*)(((byte*)b) + 1048));
        return 6 == num;
    }
    internal static unsafe void delete(void* A_0, void* A_1, bq.__clr_placement_new_t A_2)
    {
    }
    internal static unsafe void* @new(uint __unnamed000, void* _Where, bq.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }
    /// <summary>
    /// Calls ftz on the string the record starts with; CMessageDetails is cast to ATL.pp for this.
    /// </summary>
    internal static unsafe void fet(AlnenorDeviceComm.CMessageDetails* b)
    {
        ftz(((ATL.pp*)b));
    }
    /// <summary>
    /// Restores defaults: the ready flag (20) is cleared and the offset is -1 so ffh rejects the
    /// record. The length is 0, the type 1, the byte at 32 is 32 and the encoding 0. Flags 21 and
    /// 22 are cleared and three marker bytes are set at offsets 4 to 6.
    /// </summary>
    internal static unsafe void feu(AlnenorDeviceComm.CMessageDetails* b)
    {
        *((sbyte*)(((byte*)b) + 20)) = 0;
        *((sbyte*)(((byte*)b) + (int)4)) = (sbyte)63;
        *((sbyte*)(((byte*)b) + (int)5)) = (sbyte)63;
        *((sbyte*)(((byte*)b) + (int)6)) = (sbyte)48;
        *((int*)(((byte*)b) + (int)8)) = -1;
        *((int*)(((byte*)b) + (int)12)) = 0;
        *((int*)(((byte*)b) + (int)16)) = 1;
        *((sbyte*)(((byte*)b) + 32)) = (sbyte)32;
        *((int*)(((byte*)b) + (int)36)) = 0;
        *((sbyte*)(((byte*)b) + (int)22)) = 0;
        *((sbyte*)(((byte*)b) + (int)21)) = 0;
    }
    /// <summary>
    /// Subtracts 48 and keeps results 0..4, storing anything else as 0. Input 50 gives 2, while 60
    /// (12) and 40 (-8) both give 0.
    /// </summary>
    internal static unsafe void fev(AlnenorDeviceComm.CMessageDetails* b, sbyte encoding)
    {
        sbyte num;

        encoding = unchecked((sbyte)(encoding - (sbyte)48));
        if (encoding < 0)
        {
            encoding = 0;
        }
        else
        {
            num = (4 >= encoding) ? encoding : (sbyte)0;
            encoding = num;
        }
        *((int*)(((byte*)b) + 36)) = (int)encoding;
    }
    /// <summary>
    /// Marks the whole string as the payload: offset 0, length from fua, type 1 and the ready flag
    /// set, so ffj hands out all of it.
    /// </summary>
    internal static unsafe void fey(AlnenorDeviceComm.CMessageDetails* b)
    {
        *((int*)(((byte*)b) + 8)) = 0;
        *((int*)(((byte*)b) + 12)) = fua(((ATL.ps*)b));
        *((int*)(((byte*)b) + (int)16)) = 1;
        *((sbyte*)(((byte*)b) + (int)20)) = 1;
    }
    /// <summary>
    /// Sets the payload type at offset 16 to 4.
    /// </summary>
    internal static unsafe void ffa(AlnenorDeviceComm.CMessageDetails* b)
    {
        *((int*)(((byte*)b) + 16)) = 4;
    }
    /// <summary>
    /// A ready record returns its stored type unchanged. Otherwise type 5 is finished by ffd and
    /// any other type is parsed by ffc. The type is reread afterwards because either call may
    /// change it.
    /// </summary>
    internal static unsafe AlnenorDeviceComm.CMessageDetails.PayloadType_t ffb(AlnenorDeviceComm.CMessageDetails* b, bool bWaitingForMenuResponse)
    {
        if (0 != *(byte*)(((byte*)b) + 20))
        {
            return (AlnenorDeviceComm.CMessageDetails.PayloadType_t)(*(int*)(((byte*)b) + (int)16));
        }
        if (5 == *(int*)(((byte*)b) + 16))
        {
            ffd(b);
        }
        else
        {
            ffc(b, bWaitingForMenuResponse);
        }
        return (AlnenorDeviceComm.CMessageDetails.PayloadType_t)(*(int*)(((byte*)b) + (int)16));
    }
    /// <summary>
    /// Makes the whole string the payload and marks the record ready before calling fff, then
    /// returns the type as fff leaves it.
    /// </summary>
    internal static unsafe int ffd(AlnenorDeviceComm.CMessageDetails* b)
    {
        *((int*)(((byte*)b) + 8)) = 0;
        *((int*)(((byte*)b) + 12)) = fua(((ATL.ps*)b));
        *((sbyte*)(((byte*)b) + 20)) = 1;
        fff(b);
        return *(int*)(((byte*)b) + (int)16);
    }
    /// <summary>
    /// Reads the character two before the end, clamped to index 0 for strings shorter than 2. It
    /// stores that character at offset 32 only when its value is 5, 6 or 21.
    /// </summary>
    internal static unsafe void ffe(AlnenorDeviceComm.CMessageDetails* b)
    {
        int num;
        byte ui;
        int num2;

        num = fua(((ATL.ps*)b)) - 2;
        num = (0 <= num) ? num : 0;
        ui = unchecked((byte)fus(((ATL.ps*)b), num));
        num2 = fus(((ATL.ps*)b), num);
        if (5 <= num2)
        {
            if (6 >= num2 || 21 == num2)
            {
                *((byte*)(((byte*)b) + (int)32)) = ui;
            }
        }
    }
    /// <summary>
    /// Passes sFileName to frm and returns 0 whatever frm does.
    /// </summary>
    internal static unsafe int ffg(AlnenorDeviceComm.CMessageDetails* b, ATL.et* sFileName)
    {
        frm(sFileName);
        return 0;
    }
    /// <summary>
    /// Accepts the record only when the offset and length are non-negative and the offset is within
    /// the string. The length is then clamped to what remains: string length 10, offset 4 and
    /// length 9 become length 6.
    /// </summary>
    internal static unsafe bool ffh(AlnenorDeviceComm.CMessageDetails* b)
    {
        int num;

        if (-1 < *(int*)(((byte*)b) + (int)8) && -1 < *(int*)(((byte*)b) + (int)12) && *(int*)(((byte*)b) + (int)8) <= fua(((ATL.ps*)b)))
        {
            num = unchecked(fua(((ATL.ps*)b)) - *(int*)(((byte*)b) + (int)8));
            if (*(int*)(((byte*)b) + (int)12) > num)
            {
                *((int*)(((byte*)b) + (int)12)) = unchecked(fua(((ATL.ps*)b)) - *(int*)(((byte*)b) + (int)8));
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Requires the ready flag and a passing ffh; otherwise it returns false and leaves both
    /// outputs untouched. The buffer comes from fvj at the current length, *pData points offset
    /// bytes into it, and *Length receives the clamped length.
    /// </summary>
    internal unsafe static bool ffj(AlnenorDeviceComm.CMessageDetails* b, sbyte** pData, uint* Length)
    {
        sbyte* pb;

        if (0 != *(byte*)(((byte*)b) + 20) && ffh(b))
        {
            pb = fvj(((ATL.ps*)b), fua(((ATL.ps*)b)));
            *(int*)pData = ((int)pb);
            *(int*)pData = unchecked((int)(*(int*)(((byte*)b) + 8) + ((int)pb)));
            *(int*)Length = *(int*)(((byte*)b) + (int)12);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Resizes through fvj to NewSize and then calls fut.
    /// </summary>
    internal static unsafe void ffk(AlnenorDeviceComm.CMessageDetails* b, int NewSize)
    {
        fvj(((ATL.ps*)b), NewSize);
        fut(((ATL.ps*)b));
    }
    internal unsafe static bool dio(ATL.pp* str1, sbyte* psz2)
    {
        return 0 == fvc(str1, psz2);
    }
    /// <summary>
    /// The ag and am placement pairs below also free nothing and return _Where as given.
    /// </summary>
    internal unsafe static void delete(void* A_0, void* A_1, ag.__clr_placement_new_t A_2)
    {
    }
    internal static unsafe void* @new(uint __unnamed000, void* _Where, ag.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }
    internal static unsafe void* @new(uint __unnamed000, void* _Where, am.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }
    internal static unsafe void delete(void* A_0, void* A_1, am.__clr_placement_new_t A_2)
    {
    }
    /// <summary>
    /// Positive codes keep their low 16 bits and are ORed with 0x80070000, so 5 becomes
    /// -2147024891. Zero and values with the sign bit set pass through unchanged.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        return unchecked((int)((0 < (int)x) ? (((uint)(65535 & (int)x)) | 2147942400) : x));
    }
    /// <summary>
    /// Multiplies in 64 bits and fails with -2147024362, leaving *piResult unwritten, when the
    /// product exceeds 4294967295. 65536 × 65536 fails, while 65535 × 65537 = 4294967295 fits and
    /// returns 0. ffo is identical.
    /// </summary>
    internal unsafe static int ffn(uint* piResult, uint iLeft, uint iRight)
    {
        ulong ul;

        ul = ((ulong)iLeft * (ulong)iRight);
        if (4294967295 < ul)
        {
            return -2147024362;
        }
        *piResult = (uint)ul;
        return 0;
    }
    internal unsafe static int ffo(uint* piResult, uint iLeft, uint iRight)
    {
        ulong ul;

        ul = ((ulong)iLeft * (ulong)iRight);
        if (4294967295 < ul)
        {
            return -2147024362;
        }
        *piResult = (uint)ul;
        return 0;
    }
    /// <summary>
    /// Raises the exception with the given code and flags and no arguments.
    /// </summary>
    internal static unsafe void ffp(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, (uint)0, null);
    }
    /// <summary>
    /// The single code -2147024882 selects AfxThrowMemoryException; every other hr goes to
    /// AfxThrowOleException.
    /// </summary>
    internal static void ffq(int hr)
    {
        if (-2147024882 == hr)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }
    /// <summary>
    /// Does nothing with the critical section.
    /// </summary>
    internal static unsafe void ffs(ATL.CComCriticalSection* b)
    {
    }
}
