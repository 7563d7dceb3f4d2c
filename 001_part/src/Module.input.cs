/*
 * Gives typed access to native objects that are reached only through raw pointers and fixed byte
 * offsets: a serial-port settings block (CDcb), device-notification and HID info holders, a file
 * mapping, inter-process message IDs, and MFC controls and menus. Serial flow control is spread
 * over a flags word at offset 44 plus two separate custom RTS and DTR ints. The dql setter writes
 * all three together, and the dql getter reads them back through the drt, dsu, dst and dsv tests
 * in a fixed priority. Preparsed data, notification handles and mapped views are released only
 * when their slot is nonzero, and the slot is zeroed afterward, so a repeated cleanup call finds
 * zero and does nothing.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Byte offsets into a CDcb. Fields are read as 4-byte ints and then cast to pointers or
    /// handles, so the layout assumes 4-byte pointer slots.
    /// </summary>
    private const int DcbCustomRtsOffset = 4;
    private const int DcbCustomDtrOffset = 8;
    private const int DcbNameOffset = 20;
    private const int DcbBaudRateOffset = 40;
    private const int DcbFlagsOffset = 44;
    private const int DcbByteSizeOffset = 54;
    private const int DcbParityOffset = 55;
    private const int DcbStopBitsOffset = 56;
    /// <summary>
    /// Slot holding a window handle; zero means no window is told about changes (see drd).
    /// </summary>
    private const int DcbNotifyWindowOffset = 72;
    /// <summary>
    /// Offset of the handle slot inside the control wrappers passed to WindowHandleOf, not inside a
    /// CDcb.
    /// </summary>
    private const int WindowHandleOffset = 32;

    private static unsafe int* DcbFlags(CDcb* b)
    {
        return (int*)((byte*)b + DcbFlagsOffset);
    }

    private static unsafe int* DcbCustomRts(CDcb* b)
    {
        return (int*)((byte*)b + DcbCustomRtsOffset);
    }

    private static unsafe int* DcbCustomDtr(CDcb* b)
    {
        return (int*)((byte*)b + DcbCustomDtrOffset);
    }

    private static unsafe HWND__* WindowHandleOf(void* wnd)
    {
        return (HWND__*)*(int*)((byte*)wnd + WindowHandleOffset);
    }

    /// <summary>
    /// Sets flags bits 2, 3, 8 and 9 and the two-bit fields at bits 4-5 and 12-13 in one masked
    /// write, then sets the custom ints. Traced results: NONE leaves both fields at 1 with bits 2,
    /// 3, 8 and 9 clear. HARDWARE also sets bits 8 and 9. XONXOFF sets bit 2 and puts field 12-13
    /// at 2. SPECIAL sets bit 3 and puts field 4-5 at 2. MIXED1 clears bits 2, 3, 8 and 9 and sets
    /// both custom ints to 1. Each case reads back the same value through the getter. An unlisted
    /// value changes nothing.
    /// </summary>
    internal static unsafe void dql(CDcb* b, CDcb.Flows_t newval)
    {
        int* flags = DcbFlags(b);
        switch (newval)
        {
        case CDcb.Flows_t.FLOW_NONE:
            *DcbCustomRts(b) = 0;
            *flags = *flags & ~0x232C | 0x1010;
            *DcbCustomDtr(b) = 0;
            break;
        case CDcb.Flows_t.FLOW_HARDWARE:
            *DcbCustomRts(b) = 0;
            *flags = *flags & ~0x202C | 0x1310;
            *DcbCustomDtr(b) = 0;
            break;
        case CDcb.Flows_t.FLOW_XONXOFF:
            *DcbCustomRts(b) = 0;
            *flags = *flags & ~0x1328 | 0x2014;
            *DcbCustomDtr(b) = 0;
            break;
        case CDcb.Flows_t.FLOW_SPECIAL:
            *DcbCustomRts(b) = 0;
            *flags = *flags & ~0x2314 | 0x1028;
            *DcbCustomDtr(b) = 0;
            break;
        case CDcb.Flows_t.FLOW_MIXED1:
            *flags = *flags & ~0x030C;
            *DcbCustomRts(b) = 1;
            *DcbCustomDtr(b) = 1;
            break;
        }
    }

    /// <summary>
    /// Checks the cases in order, so the first match wins. Bits 8 and 9 both set give HARDWARE even
    /// if the custom ints are also set. Bit 2 with field 12-13 at 2 gives XONXOFF, bit 3 with field
    /// 4-5 at 2 gives SPECIAL, and both custom ints nonzero give MIXED1. Anything else falls
    /// through to NONE.
    /// </summary>
    internal static unsafe CDcb.Flows_t dql(CDcb* b)
    {
        return drt(b) ? CDcb.Flows_t.FLOW_HARDWARE
             : (dsu(b) ? CDcb.Flows_t.FLOW_XONXOFF
             : (dst(b) ? CDcb.Flows_t.FLOW_SPECIAL
             : (dsv(b) ? CDcb.Flows_t.FLOW_MIXED1 : CDcb.Flows_t.FLOW_NONE)));
    }

    /// <summary>
    /// Posts only when a window handle is stored at offset 72. The lParam is whatever frf returns
    /// for the name at offset 20. The return is true whether or not anything was posted.
    /// </summary>
    internal static unsafe bool drd(CDcb* b)
    {
        if (*(int*)((byte*)b + DcbNotifyWindowOffset) != 0)
            PostMessageW((HWND__*)*(int*)((byte*)b + DcbNotifyWindowOffset), 32879U, 0U, (int)frf((ATL.fg*)((byte*)b + DcbNameOffset)));
        return true;
    }

    /// <summary>
    /// Writes 7, 2 and 2 into the byte-size, parity and stop-bits bytes; dri writes 8, 0 and 0.
    /// Read them back with drj, drk and drl.
    /// </summary>
    internal static unsafe void drh(CDcb* b)
    {
        *((byte*)b + DcbByteSizeOffset) = (byte)7;
        *((byte*)b + DcbParityOffset) = (byte)2;
        *((byte*)b + DcbStopBitsOffset) = (byte)2;
    }

    internal static unsafe void dri(CDcb* b)
    {
        *((byte*)b + DcbByteSizeOffset) = (byte)8;
        *((byte*)b + DcbParityOffset) = (byte)0;
        *((byte*)b + DcbStopBitsOffset) = (byte)0;
    }

    internal static unsafe byte drj(CDcb* b)
    {
        return *((byte*)b + DcbByteSizeOffset);
    }

    internal static unsafe void drj(CDcb* b, byte newval)
    {
        *((byte*)b + DcbByteSizeOffset) = newval;
    }

    internal static unsafe byte drk(CDcb* b)
    {
        return *((byte*)b + DcbParityOffset);
    }

    internal static unsafe void drk(CDcb* b, byte newval)
    {
        *((byte*)b + DcbParityOffset) = newval;
    }

    internal static unsafe byte drl(CDcb* b)
    {
        return *((byte*)b + DcbStopBitsOffset);
    }

    internal static unsafe void drl(CDcb* b, byte newval)
    {
        *((byte*)b + DcbStopBitsOffset) = newval;
    }

    internal static unsafe int drm(CDcb* b)
    {
        return *(int*)((byte*)b + DcbBaudRateOffset);
    }

    internal static unsafe void drm(CDcb* b, int newval)
    {
        *(int*)((byte*)b + DcbBaudRateOffset) = newval;
    }

    /// <summary>
    /// Uses the pattern x ^ ((v &lt;&lt; k ^ x) &amp; mask), which copies the low bit of newval
    /// into bit 1 and leaves every other bit alone. Example: newval 3 gives 6, and masking with 2
    /// keeps 1, so bit 1 ends set; newval 2 clears it. The setters below use the same pattern for
    /// other bit positions.
    /// </summary>
    internal static unsafe void drn(CDcb* b, int newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 1 ^ *flags) & 2;
    }

    internal static unsafe bool dro(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 1 & 1U) != 0U;
    }

    internal static unsafe bool drp(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 3 & 1U) != 0U;
    }

    internal static unsafe bool drq(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 2 & 1U) != 0U;
    }

    internal static unsafe bool drr(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 9 & 1U) != 0U;
    }

    internal static unsafe bool drs(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 8 & 1U) != 0U;
    }

    /// <summary>
    /// True only when both bit 9 and bit 8 are set. drr and drs test each bit alone.
    /// </summary>
    internal static unsafe bool drt(CDcb* b)
    {
        uint flags = (uint)*DcbFlags(b);
        return (flags >> 9 & 1U) != 0U && (flags >> 8 & 1U) != 0U;
    }

    internal static unsafe void dru(CDcb* b, int newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 3 ^ *flags) & 8;
    }

    internal static unsafe void drv(CDcb* b, int newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 2 ^ *flags) & 4;
    }

    internal static unsafe void drw(CDcb* b, int newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 9 ^ *flags) & 512;
    }

    internal static unsafe void drx(CDcb* b, int newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 8 ^ *flags) & 256;
    }

    /// <summary>
    /// Writes the low bit of newval into both bit 9 and bit 8. With newval 1 this makes drt true;
    /// with 0 it makes drt false.
    /// </summary>
    internal static unsafe void dry(CDcb* b, int newval)
    {
        int* flags = DcbFlags(b);
        uint bit = (uint)(newval & 1);
        *flags = ((int)bit << 9 | *flags & ~0x200) & ~0x100 | (int)bit << 8;
    }

    /// <summary>
    /// drz, dsa, dsb and dsc set field 12-13 to 0, 1, 2 and 3 and clear the custom RTS int. dsd
    /// sets custom RTS and leaves the field untouched, so the dql getter can see MIXED1 only if
    /// custom DTR is also set.
    /// </summary>
    internal static unsafe void drz(CDcb* b)
    {
        int* flags = DcbFlags(b);
        *flags = *flags & ~0x3000;
        *DcbCustomRts(b) = 0;
    }

    internal static unsafe void dsa(CDcb* b)
    {
        int* flags = DcbFlags(b);
        *flags = *flags & ~0x2000 | 0x1000;
        *DcbCustomRts(b) = 0;
    }

    internal static unsafe void dsb(CDcb* b)
    {
        int* flags = DcbFlags(b);
        *flags = *flags & ~0x1000 | 0x2000;
        *DcbCustomRts(b) = 0;
    }

    internal static unsafe void dsc(CDcb* b)
    {
        int* flags = DcbFlags(b);
        *flags = *flags | 0x3000;
        *DcbCustomRts(b) = 0;
    }

    internal static unsafe void dsd(CDcb* b)
    {
        *DcbCustomRts(b) = 1;
    }

    /// <summary>
    /// dse through dsh each test field 12-13 for exactly one of the values 0 to 3.
    /// </summary>
    internal static unsafe bool dse(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 12 & 3U) == 0U;
    }

    internal static unsafe bool dsf(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 12 & 3U) == 1U;
    }

    internal static unsafe bool dsg(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 12 & 3U) == 2U;
    }

    internal static unsafe bool dsh(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 12 & 3U) == 3U;
    }

    internal static unsafe bool dsi(CDcb* b)
    {
        bool b1;
        if (*DcbCustomRts(b) == 0)
            b1 = false;
        else
            b1 = true;
        return b1;
    }

    /// <summary>
    /// The DTR-side setters mirror the RTS ones on field 4-5: dsj writes 0, dsk writes 1 and dsl
    /// writes 2, each clearing custom DTR. dsm sets only custom DTR.
    /// </summary>
    internal static unsafe void dsj(CDcb* b)
    {
        int* flags = DcbFlags(b);
        *flags = *flags & ~0x30;
        *DcbCustomDtr(b) = 0;
    }

    internal static unsafe void dsk(CDcb* b)
    {
        int* flags = DcbFlags(b);
        *flags = *flags & ~0x20 | 0x10;
        *DcbCustomDtr(b) = 0;
    }

    internal static unsafe void dsl(CDcb* b)
    {
        int* flags = DcbFlags(b);
        *flags = *flags & ~0x10 | 0x20;
        *DcbCustomDtr(b) = 0;
    }

    internal static unsafe void dsm(CDcb* b)
    {
        *DcbCustomDtr(b) = 1;
    }

    /// <summary>
    /// dsn, dso and dsp test field 4-5 for 0, 1 and 2. No test here matches the value 3.
    /// </summary>
    internal static unsafe bool dsn(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 4 & 3U) == 0U;
    }

    internal static unsafe bool dso(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 4 & 3U) == 1U;
    }

    internal static unsafe bool dsp(CDcb* b)
    {
        return ((uint)*DcbFlags(b) >> 4 & 3U) == 2U;
    }

    internal static unsafe bool dsq(CDcb* b)
    {
        bool b1;
        if (*DcbCustomDtr(b) == 0)
            b1 = false;
        else
            b1 = true;
        return b1;
    }

    /// <summary>
    /// Copies the low bit of newval into bit 3, then sets field 4-5 to 2 for any nonzero newval and
    /// to 1 for zero. Example: newval 2 clears bit 3 but still sets the field to 2, so dst stays
    /// false. newval 1 sets both, which makes dst true.
    /// </summary>
    internal static unsafe void dsr(CDcb* b, int newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 3 ^ *flags) & 8;
        int num = *flags;
        if (newval != 0)
        {
            *flags = num & ~0x10 | 0x20;
            *DcbCustomDtr(b) = 0;
        }
        else
        {
            *flags = num & ~0x20 | 0x10;
            *DcbCustomDtr(b) = 0;
        }
    }

    /// <summary>
    /// Same shape as dsr, but on bit 2 and field 12-13. After dss(b, 1), dsu is true, and the dql
    /// getter reports XONXOFF unless bits 8 and 9 are both set.
    /// </summary>
    internal static unsafe void dss(CDcb* b, int newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 2 ^ *flags) & 4;
        int num = *flags;
        if (newval != 0)
        {
            *flags = num & ~0x1000 | 0x2000;
            *DcbCustomRts(b) = 0;
        }
        else
        {
            *flags = num & ~0x2000 | 0x1000;
            *DcbCustomRts(b) = 0;
        }
    }

    /// <summary>
    /// True when bit 3 is set and field 4-5 equals 2.
    /// </summary>
    internal static unsafe bool dst(CDcb* b)
    {
        uint flags = (uint)*DcbFlags(b);
        return (flags >> 3 & 1U) != 0U && (flags >> 4 & 3U) == 2U;
    }

    /// <summary>
    /// True when bit 2 is set and field 12-13 equals 2.
    /// </summary>
    internal static unsafe bool dsu(CDcb* b)
    {
        uint flags = (uint)*DcbFlags(b);
        return (flags >> 2 & 1U) != 0U && (flags >> 12 & 3U) == 2U;
    }

    internal static unsafe bool dsv(CDcb* b)
    {
        bool b2;
        if (*DcbCustomRts(b) != 0 && *DcbCustomDtr(b) != 0)
            b2 = true;
        else
            b2 = false;
        return b2;
    }

    internal static unsafe byte dsw(CDcb* b)
    {
        return (byte)((uint)*DcbFlags(b) >> 12 & 3U);
    }

    /// <summary>
    /// Copies the low two bits of newval into field 12-13. Example: 5 &lt;&lt; 12 is 0x5000, and
    /// masking with 0x3000 leaves 0x1000, so the field becomes 1. dsx does the same for field 4-5.
    /// </summary>
    internal static unsafe void dsw(CDcb* b, byte newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 12 ^ *flags) & 0x3000;
    }

    internal static unsafe byte dsx(CDcb* b)
    {
        return (byte)((uint)*DcbFlags(b) >> 4 & 3U);
    }

    internal static unsafe void dsx(CDcb* b, byte newval)
    {
        int* flags = DcbFlags(b);
        *flags = *flags ^ (newval << 4 ^ *flags) & 0x30;
    }

    /// <summary>
    /// Placement pair: delete releases nothing, and new allocates nothing and ignores size,
    /// returning _Where so the object is built in the caller's storage. The overloads below differ
    /// only in their tag type.
    /// </summary>
    internal static unsafe void delete(void* memory, void* place, ay.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, ay.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Stores the window handle at offset 4 before calling dtg.
    /// </summary>
    internal static unsafe void dtc(CDeviceChangeHandler* b, HWND__* hWnd)
    {
        *(int*)((byte*)b + 4) = (int)hWnd;
        dtg(b);
    }

    /// <summary>
    /// Reads the registration from *Handle; zero means none, so nothing happens. The slot is zeroed
    /// after unregistering.
    /// </summary>
    internal static unsafe void dte(CDeviceChangeHandler* b, void** Handle)
    {
        uint num = (uint)*(int*)Handle;
        if (num == 0U)
            return;
        UnregisterDeviceNotification((void*)num);
        *(int*)Handle = 0;
    }

    /// <summary>
    /// Walks five consecutive 4-byte slots starting at offset 8, which covers offsets 8 to 24. The
    /// do-while always runs exactly five times, unregistering and zeroing each nonzero slot and
    /// skipping zero ones.
    /// </summary>
    internal static unsafe void dtf(CDeviceChangeHandler* b)
    {
        int* handle = (int*)((byte*)b + 8);
        uint count = 5;
        do
        {
            uint num = (uint)*handle;
            if (num != 0U)
            {
                UnregisterDeviceNotification((void*)num);
                *handle = 0;
            }
            ++handle;
            --count;
        }
        while (count > 0U);
    }

    /// <summary>
    /// Signals the event handle stored at offset 32; dti does the same for offset 36.
    /// </summary>
    internal static unsafe void dth(CDeviceChangeHandler* b)
    {
        SetEvent((void*)*(int*)((byte*)b + 32));
    }

    internal static unsafe void dti(CDeviceChangeHandler* b)
    {
        SetEvent((void*)*(int*)((byte*)b + 36));
    }

    internal static unsafe void* dtr(uint nSize)
    {
        return @new(nSize);
    }

    internal static unsafe CRuntimeClass* dts()
    {
        return fsz();
    }

    internal static unsafe AFX_MSGMAP* dty(CDeviceChangeReceiver* b)
    {
        return dtz();
    }

    internal static unsafe void duh(CWnd* b)
    {
        fsw(b);
    }

    /// <summary>
    /// Writes the four ints in left, top, right, bottom order at offsets 0, 4, 8 and 12, and
    /// returns b so the call can be chained.
    /// </summary>
    internal static unsafe CRect* dui(CRect* b, int l, int t, int r, int b2)
    {
        *(int*)b = l;
        *(int*)((byte*)b + 4) = t;
        *(int*)((byte*)b + 8) = r;
        *(int*)((byte*)b + 12) = b2;
        return b;
    }

    /// <summary>
    /// Sends three window messages. The first result bounds the loop, and -1 from it ends the call
    /// with -1. For each index below that bound, the second message's result is compared with
    /// value. On the first match, the third message is sent with that index and its result is
    /// returned. With no match, the third message is sent with uint.MaxValue, all bits set.
    /// </summary>
    internal static unsafe int gbe(CComboBox* box, uint value)
    {
        int num1 = SendMessageW(WindowHandleOf(box), 326U, 0U, 0);
        if (num1 == -1)
            return -1;
        int index = 0;
        while (index < num1)
        {
            int num2 = SendMessageW(WindowHandleOf(box), 336U, (uint)index, 0);
            if ((int)value == num2)
                return SendMessageW(WindowHandleOf(box), 334U, (uint)index, 0);
            ++index;
        }
        return SendMessageW(WindowHandleOf(box), 334U, uint.MaxValue, 0);
    }

    /// <summary>
    /// Takes the index returned by the first message and passes it as wParam to the second,
    /// returning that result.
    /// </summary>
    internal static unsafe int gbf(CComboBox* box)
    {
        int wParam = SendMessageW(WindowHandleOf(box), 327U, 0U, 0);
        return SendMessageW(WindowHandleOf(box), 336U, (uint)wParam, 0);
    }

    /// <summary>
    /// The menu handle is read from offset 4 of the CMenu, as in dul and dum.
    /// </summary>
    internal static unsafe CMenu* duk(CMenu* b, int nPos)
    {
        return ftb(GetSubMenu((HMENU__*)*(int*)((byte*)b + 4), nPos));
    }

    internal static unsafe uint dul(CMenu* b, int nPos)
    {
        return GetMenuItemID((HMENU__*)*(int*)((byte*)b + 4), nPos);
    }

    internal static unsafe int dum(CMenu* b)
    {
        return GetMenuItemCount((HMENU__*)*(int*)((byte*)b + 4));
    }

    /// <summary>
    /// Reads the property into Result with a stated buffer size of 4 bytes, and returns the API's
    /// success value unchanged.
    /// </summary>
    internal static unsafe int duy(CEnumBase* b, void* hDevInfo, _SP_DEVINFO_DATA* did, uint Property, byte* Result)
    {
        return SetupDiGetDeviceRegistryPropertyW(hDevInfo, did, Property, null, Result, 4U, null);
    }

    /// <summary>
    /// Runs dva first, then the property query. That query's result is discarded, so duz always
    /// returns 1.
    /// </summary>
    internal static unsafe int duz(CEnumBase* b, void* hDevInfo, _SP_DEVINFO_DATA* did)
    {
        dva(b, hDevInfo, did);
        SetupDiGetDeviceRegistryPropertyW(hDevInfo, did, 16U, null, null, 4U, null);
        return 1;
    }

    internal static unsafe void delete(void* memory, void* place, w.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, w.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Only AnyName is passed on, to frm.
    /// </summary>
    internal static unsafe void dve(CMapStringToPort* PortList, ATL.et* AnyName)
    {
        frm(AnyName);
    }

    internal static unsafe void delete(void* memory, void* place, aw.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, aw.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void delete(void* memory, void* place, ca.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, ca.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// dvm through dvq read the first five 16-bit values of the caps block at offset 16, the same
    /// block dvu points to and dyd fills. dvr and dvs read offsets 10 and 8, which lie inside the
    /// attributes block at offset 4.
    /// </summary>
    internal static unsafe ushort dvm(CHidInfo* b)
    {
        return *(ushort*)((byte*)b + 16);
    }

    internal static unsafe ushort dvn(CHidInfo* b)
    {
        return *(ushort*)((byte*)b + 18);
    }

    internal static unsafe ushort dvo(CHidInfo* b)
    {
        return *(ushort*)((byte*)b + 20);
    }

    internal static unsafe ushort dvp(CHidInfo* b)
    {
        return *(ushort*)((byte*)b + 22);
    }

    internal static unsafe ushort dvq(CHidInfo* b)
    {
        return *(ushort*)((byte*)b + 24);
    }

    internal static unsafe ushort dvr(CHidInfo* b)
    {
        return *(ushort*)((byte*)b + 10);
    }

    internal static unsafe ushort dvs(CHidInfo* b)
    {
        return *(ushort*)((byte*)b + 8);
    }

    /// <summary>
    /// Returns the stored preparsed-data pointer, which is null until dvt(b, handle) or dyd
    /// succeeds and again after dyb.
    /// </summary>
    internal static unsafe _HIDP_PREPARSED_DATA* dvt(CHidInfo* b)
    {
        return (_HIDP_PREPARSED_DATA*)*(int*)((byte*)b + 80);
    }

    internal static unsafe _HIDP_CAPS* dvu(CHidInfo* b)
    {
        return (_HIDP_CAPS*)((byte*)b + 16);
    }

    internal static unsafe void delete(void* memory, void* place, bb.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, bb.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Passes 0 as ftt's third argument and returns b.
    /// </summary>
    internal static unsafe LockGuard* dwg(LockGuard* b, CriticalSection_t* cs)
    {
        ftt((CSingleLock*)b, (CSyncObject*)cs, 0);
        return b;
    }

    /// <summary>
    /// Casts size to int before forwarding, so a size above int.MaxValue arrives negative. For
    /// example, 0x80000000 becomes -2147483648.
    /// </summary>
    internal static unsafe int dwk(CFifo* b, sbyte* pData, uint size)
    {
        return dwk(b, pData, (int)size);
    }

    internal static unsafe void dwo(CriticalSection_t* b)
    {
        ftq((CMutex*)b);
    }

    internal static unsafe void dwu(LockGuard* b)
    {
        fts((CSingleLock*)b);
    }

    /// <summary>
    /// True only when the three leading fields hold -1, 0 and 0.
    /// </summary>
    internal static unsafe bool dwz(CFifo* b)
    {
        return *(int*)b == -1
            && *(int*)((byte*)b + 4) == 0
            && *(int*)((byte*)b + 8) == 0;
    }

    /// <summary>
    /// Treats offset 24 as a budget. When the budget is less than ms, the event at offset 56 is
    /// signalled, true is returned, and the budget is left unchanged. Otherwise ms is subtracted
    /// and false is returned. Example: 100 with ms 40 leaves 60 and returns false. 30 with ms 50
    /// signals and keeps 30. An exact match, 40 with ms 40, leaves 0 and returns false.
    /// </summary>
    internal static unsafe bool dxb(CFifo* b, uint ms)
    {
        uint num = (uint)*(int*)((byte*)b + 24);
        if (num < ms)
        {
            SetEvent((void*)*(int*)((byte*)b + 56));
            return true;
        }
        *(int*)((byte*)b + 24) = (int)(num - ms);
        return false;
    }

    internal static unsafe void dxc(CFifo* b)
    {
        SetEvent((void*)*(int*)((byte*)b + 56));
    }

    /// <summary>
    /// Returns 1 without reading or writing any argument, including previousCount.
    /// </summary>
    internal static unsafe int dxd(CSyncObject* b, int count, int* previousCount)
    {
        return 1;
    }

    internal static unsafe void dxe(CSingleLock* b)
    {
        fts(b);
    }

    /// <summary>
    /// Zeroes the handle, view and size slots so dxg can later tell that nothing is held.
    /// </summary>
    internal static unsafe CFileMapping* dxf(CFileMapping* b)
    {
        *(int*)b = 0;
        *(int*)((byte*)b + 4) = 0;
        *(int*)((byte*)b + 8) = 0;
        return b;
    }

    /// <summary>
    /// Unmaps the view before closing the mapping handle it came from. Both slots are zeroed even
    /// when they were already zero, and the size slot at offset 8 is left as it was.
    /// </summary>
    internal static unsafe void dxg(CFileMapping* b)
    {
        uint num1 = (uint)*(int*)((byte*)b + 4);
        if (num1 != 0U)
            UnmapViewOfFile((void*)num1);
        uint num2 = (uint)*(int*)b;
        if (num2 != 0U)
            CloseHandle((void*)num2);
        *(int*)((byte*)b + 4) = 0;
        *(int*)b = 0;
    }

    /// <summary>
    /// The handle and view slots are overwritten without releasing what they held, so call dxg
    /// before calling dxh again on the same object.
    /// </summary>
    internal static unsafe bool dxh(CFileMapping* b, char* pFileName, uint FileSize)
    {
        *(int*)((byte*)b + 8) = (int)FileSize;
        // A handle of -1 backs the mapping with the paging file rather than a disk file. If a
        // mapping of that name already exists, Windows opens it and ignores the size, so processes
        // using one name share one block.
        void* handle = CreateFileMappingW((void*)new IntPtr(-1), null, 4U, 0U, FileSize, pFileName);
        *(int*)b = (int)handle;
        // On failure the stored handle is null and the view slot keeps its previous value.
        if (handle == null)
            return false;
        // If this fails, the mapping handle stays stored and open until dxg closes it.
        void* pData = MapViewOfFile(handle, 983071U, 0U, 0U, 0U);
        *(int*)((byte*)b + 4) = (int)pData;
        int num;
        if (pData != null)
            num = 1;
        else
            num = 0;
        return num != 0;
    }

    /// <summary>
    /// Ties five dialog control IDs to five string fields at offsets 168 to 184. Whether data moves
    /// into or out of the controls depends on pDX.
    /// </summary>
    internal static unsafe void dxn(CHidDetails* b, CDataExchange* pDX)
    {
        DDX_Text(pDX, 13009, (ATL.et*)((byte*)b + 168));
        DDX_Text(pDX, 14102, (ATL.et*)((byte*)b + 172));
        DDX_Text(pDX, 13010, (ATL.et*)((byte*)b + 176));
        DDX_Text(pDX, 13011, (ATL.et*)((byte*)b + 180));
        DDX_Text(pDX, 13038, (ATL.et*)((byte*)b + 184));
    }

    internal static unsafe void delete(void* memory, void* place, bv.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, bv.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Runs the dxy cleanup first, then frees the memory only when bit 0 of flags is set. Bit 2
    /// chooses the sized delete with 116 bytes. b is returned either way, so the pointer is still
    /// valid when bit 0 is clear.
    /// </summary>
    internal static unsafe void* dxs(CHidInfo* b, uint flags)
    {
        dxy(b);
        if ((flags & 1U) != 0U)
        {
            if ((flags & 4U) == 0U)
                delete((void*)b);
            else
                delete((void*)b, 116U);
        }
        return (void*)b;
    }

    internal static unsafe CRuntimeClass* dxu()
    {
        return ftu();
    }

    /// <summary>
    /// Frees any earlier preparsed data and zeroes the slot before fetching, so a failed fetch
    /// never leaves a stale freed pointer behind. The API's result is returned unchanged.
    /// </summary>
    internal static unsafe int dvt(CHidInfo* b, void* hidHandle)
    {
        int* preparsed = (int*)((byte*)b + 80);
        uint num = (uint)*preparsed;
        if (num != 0U)
        {
            HidD_FreePreparsedData((_HIDP_PREPARSED_DATA*)num);
            *preparsed = 0;
        }
        return HidD_GetPreparsedData(hidHandle, (_HIDP_PREPARSED_DATA**)preparsed);
    }

    internal static unsafe void dyb(CHidInfo* b)
    {
        uint num = (uint)*(int*)((byte*)b + 80);
        if (num == 0U)
            return;
        HidD_FreePreparsedData((_HIDP_PREPARSED_DATA*)num);
        *(int*)((byte*)b + 80) = 0;
    }

    internal static unsafe int dyc(CHidInfo* b, void* hidHandle)
    {
        return HidD_GetAttributes(hidHandle, (_HIDD_ATTRIBUTES*)((byte*)b + 4));
    }

    /// <summary>
    /// Refreshes preparsed data, caps and attributes, recording caps success in byte 84 and
    /// attributes success in byte 85. Byte 84 is written only when the preparsed fetch succeeds.
    /// HidD_GetAttributes counts as success only when it returns exactly 1.
    /// </summary>
    internal static unsafe int dyd(CHidInfo* b, void* hidHandle)
    {
        int* preparsed = (int*)((byte*)b + 80);
        uint num = (uint)*preparsed;
        if (num != 0U)
        {
            HidD_FreePreparsedData((_HIDP_PREPARSED_DATA*)num);
            *preparsed = 0;
        }
        int preparsedData = HidD_GetPreparsedData(hidHandle, (_HIDP_PREPARSED_DATA**)preparsed);
        if (preparsedData != 0)
        {
            // 0x110000 is HIDP_STATUS_SUCCESS
            int num1 = 1114112 == HidP_GetCaps((_HIDP_PREPARSED_DATA*)*preparsed, (_HIDP_CAPS*)((byte*)b + 16)) ? 1 : 0;
            *(sbyte*)((byte*)b + 84) = (sbyte)num1;
        }
        byte num2 = (byte)(1 == HidD_GetAttributes(hidHandle, (_HIDD_ATTRIBUTES*)((byte*)b + 4)) ? 1 : 0);
        *((byte*)b + 85) = num2;
        int num3;
        // Checks preparsedData again because byte 84 may still hold an older result when this
        // call's fetch failed. The result is 1 only when all three steps succeeded this time.
        if (num2 != 0 && *((byte*)b + 84) != 0 && preparsedData != 0)
            num3 = 1;
        else
            num3 = 0;
        return num3;
    }

    /// <summary>
    /// Hands out interior pointers into b, which are valid only as long as b itself.
    /// </summary>
    internal static unsafe void dye(CHidInfo* b, _HIDD_ATTRIBUTES** pHidAttributes, _HIDP_CAPS** pCaps)
    {
        *pHidAttributes = (_HIDD_ATTRIBUTES*)((byte*)b + 4);
        *pCaps = (_HIDP_CAPS*)((byte*)b + 16);
    }

    internal static unsafe int dyj(CListBox* b)
    {
        return SendMessageW(WindowHandleOf(b), 392U, 0U, 0);
    }

    internal static unsafe int dyk(CListBox* b)
    {
        return SendMessageW(WindowHandleOf(b), 395U, 0U, 0);
    }

    internal static unsafe void delete(void* memory, void* place, br.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, br.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// dyl, dym and dyn read the message IDs stored at offsets 4, 8 and 12. dzc, dze and dzd post
    /// those same IDs.
    /// </summary>
    internal static unsafe uint dyl(CInterProcMsg* b)
    {
        return *(uint*)((byte*)b + 4);
    }

    internal static unsafe uint dym(CInterProcMsg* b)
    {
        return *(uint*)((byte*)b + 8);
    }

    internal static unsafe uint dyn(CInterProcMsg* b)
    {
        return *(uint*)((byte*)b + 12);
    }

    /// <summary>
    /// Uses the handle stored at offset 40 by dyy as the sender, so dyy must run before this.
    /// </summary>
    internal static unsafe void dyx(CInterProcCommPortBorrow* b, uint received_wparam, int lparam)
    {
        dze((CInterProcMsg*)b, (HWND__*)*(int*)((byte*)b + 40), received_wparam, lparam);
    }

    /// <summary>
    /// Stores the handle at offset 40, then copies out the IDs. The return ID comes from offset 12
    /// and the reply ID from offset 8, which differs from the order of the parameters.
    /// </summary>
    internal static unsafe void dyy(CInterProcCommPortBorrow* b, HWND__* handle,
                                    uint* wm_port_query, uint* wm_port_return,
                                    uint* wm_port_reply)
    {
        *(int*)((byte*)b + 40) = (int)handle;
        *(int*)wm_port_query = *(int*)((byte*)b + 4);
        *(int*)wm_port_return = *(int*)((byte*)b + 12);
        *(int*)wm_port_reply = *(int*)((byte*)b + 8);
    }

    internal static unsafe void delete(void* memory, void* place, aj.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, aj.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Posts the offset-4 ID to handle value 65535, passing our_hwnd as wParam. dzd does the same
    /// with the offset-12 ID.
    /// </summary>
    internal static unsafe void dzc(CInterProcMsg* b, HWND__* our_hwnd, int lparam)
    {
        PostMessageW((HWND__*)65535, (uint)*(int*)((byte*)b + 4), (uint)our_hwnd, lparam);
    }

    internal static unsafe void dzd(CInterProcMsg* b, HWND__* our_hwnd, int lparam)
    {
        PostMessageW((HWND__*)65535, (uint)*(int*)((byte*)b + 12), (uint)our_hwnd, lparam);
    }

    /// <summary>
    /// Posts the offset-8 ID back to the window whose handle arrived as received_wparam, again
    /// passing our_hwnd as wParam.
    /// </summary>
    internal static unsafe void dze(CInterProcMsg* b, HWND__* our_hwnd, uint received_wparam, int lparam)
    {
        PostMessageW((HWND__*)received_wparam, (uint)*(int*)((byte*)b + 8), (uint)our_hwnd, lparam);
    }

    /// <summary>
    /// Calls bwa before bwd, which receives the timeout; bwd's result is returned.
    /// </summary>
    internal static unsafe uint dzf(CActionEvent* b, uint dwMilliseconds)
    {
        bwa(b);
        return bwd(b, dwMilliseconds);
    }

    internal static unsafe void* dzg(CActionEvent* b)
    {
        return (void*)*(int*)b;
    }

    /// <summary>
    /// Same release pattern as dxs: dzo first, then memory is freed only for bit 0, with bit 2
    /// choosing the 160-byte sized delete.
    /// </summary>
    internal static unsafe void* dzh(CPort* b, uint flags)
    {
        dzo(b);
        if ((flags & 1U) != 0U)
        {
            if ((flags & 4U) == 0U)
                delete((void*)b);
            else
                delete((void*)b, 160U);
        }
        return (void*)b;
    }

    internal static unsafe CRuntimeClass* dzj()
    {
        return ftu();
    }

    /// <summary>
    /// Only sSymbolicLink is used, being passed to frm. The result is always false.
    /// </summary>
    internal static unsafe bool dzp(CPort* b, ATL.et* sSymbolicLink, _DCB* pDcb,
                                    kh* pFunctorRead, uint nMaxLength, ki* pFunctorStatus,
                                    uint mask)
    {
        frm(sSymbolicLink);
        return false;
    }

    internal static unsafe bool dzq(CPort* b)
    {
        return false;
    }

    internal static unsafe bool dzr(CPort* b)
    {
        return false;
    }

    internal static unsafe bool dzs(CPort* b, bool bUnplugged)
    {
        return false;
    }

    /// <summary>
    /// Stores rx at offset 24 and tx at offset 28, and always returns true.
    /// </summary>
    internal static unsafe bool dzt(CPort* b, uint rx, uint tx)
    {
        *(int*)((byte*)b + 24) = (int)rx;
        *(int*)((byte*)b + 28) = (int)tx;
        return true;
    }

    internal static unsafe int dzu(CPort* b)
    {
        return 0;
    }

    internal static unsafe int dzv(CPort* b, sbyte* lpszBlock, int nMaxLength)
    {
        return 0;
    }

    internal static unsafe int dzw(CPort* b, sbyte* lpszBlock, int nMaxLength)
    {
        return 0;
    }

    internal static unsafe int dzx(CPort* b, int* @byte)
    {
        return 0;
    }

    /// <summary>
    /// The overload without an out pointer always returns -1, while the one taking int* always
    /// returns 0.
    /// </summary>
    internal static unsafe int dzx(CPort* b)
    {
        return -1;
    }

    internal static unsafe bool dzy(CPort* b, byte bByte)
    {
        return false;
    }
}
