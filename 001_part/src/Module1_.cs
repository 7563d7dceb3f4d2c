/*
 * Helpers over raw port, HID, dialog and container objects, treated as 32-bit memory and reached
 * by fixed byte offsets. Port objects share one layout: a status word at offset 16 holds modem
 * line bits, an event handle at offset 52 marks the port active, and a thread-manager pointer at
 * offset 152 receives read and scan notifications. Reading is set up through PortInitRead, or
 * through HidInitRead, which puts the HID input report length in place of the caller's maximum.
 * PortResetReadState sets the active event and PortRemoveActionEvent clears it. The rest builds
 * vectors of 4-byte elements from a first/last/end pointer triple, and lists as circular node
 * chains around a self-linked head.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortWrite(CPort* port, sbyte* str, uint size)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortWriteDirect(CPort* port, sbyte* str, uint size)
    {
        return false;
    }

    internal static unsafe void PortRelease(CPort* port)
    {
    }

    internal static unsafe uint PortGetErrorCode(CPort* port)
    {
        return 0u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortPurge(CPort* port)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortSetTimeouts(CPort* port, _COMMTIMEOUTS* pTimeouts)
    {
        return true;
    }

    internal static unsafe int PortGetTypeCode(CPort* port)
    {
        return 13133;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortIsDsrOn(CPort* port)
    {
        // Reads the 32-bit status word at offset 16 and tests bit 5 (mask 0x20). For example, a
        // word of 0x30 gives true here and for CTS (bit 4), but false for ring (bit 6).
        return ((*(int*)((byte*)port + 16) >> 5) & 1) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortIsCtsOn(CPort* port)
    {
        // Same status word as PortIsDsrOn, tested at bit 4 (mask 0x10), so a word of 0x20 gives
        // false here.
        return ((*(int*)((byte*)port + 16) >> 4) & 1) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortIsRingOn(CPort* port)
    {
        // Bit 6 (mask 0x40) of the status word at offset 16. All three line checks read this one
        // word, so a single write there changes all three answers together.
        return ((*(int*)((byte*)port + 16) >> 6) & 1) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortGetModemStatus(CPort* port, uint* lpModemStat)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortCleanup(CPort* port)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortSetup(CPort* port)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortOpen(CPort* port)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortClose(CPort* port)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortResume(CPort* port)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortSuspend(CPort* port)
    {
        return true;
    }

    internal static unsafe int PortParseSymbolicLink(CPort* port, ATL.et* sSymbolicLink)
    {
        // Passes the link string to frm, then returns the fixed value whatever frm did. The port
        // argument is not read.
        frm(sSymbolicLink);
        return 921000;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortIsRemovable(CPort* port)
    {
        return false;
    }

    internal static unsafe uint PortGetDeviceId(CPort* port)
    {
        return 1359u;
    }

    /// <summary>
    /// Zeroes the words at offsets 64 and 68 and copies the words at 36, 72 and 44 into the slots
    /// at 132, 136 and 140. Only then does it signal the event, so any code that checks the event
    /// finds the copied values already in place.
    /// </summary>
    internal static unsafe void PortResetReadState(CPort* port)
    {
        *(int*)((byte*)port + 64) = 0;
        *(int*)((byte*)port + 68) = 0;
        *(int*)((byte*)port + 132) = *(int*)((byte*)port + 36);
        *(int*)((byte*)port + 136) = *(int*)((byte*)port + 72);
        *(int*)((byte*)port + 140) = *(int*)((byte*)port + 44);
        // Signalling the event at offset 52 makes PortIsActive return true and lets
        // PortNotifyReadThread and PortNotifyScanThread forward to the thread manager.
        SetEvent(*(int*)((byte*)port + 52));
    }

    internal static unsafe void PortRemoveActionEvent(CPort* port)
    {
        // Resetting the event at 52 first makes PortIsActive false and makes both Notify methods
        // skip, before the action event at offset 36 is handed to bwc.
        ResetEvent(*(int*)((byte*)port + 52));
        bwc((CActionEvent*)((byte*)port + 36));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortIsActive(CPort* port)
    {
        // A zero timeout makes WaitForSingleObject poll instead of block. A return of 0 means the
        // event is signalled, so any other result, timeout or failure, reads as inactive.
        return WaitForSingleObject(*(int*)((byte*)port + 52), 0u) == 0u;
    }

    internal static unsafe void PortNotifyReadThread(CPort* port)
    {
        // Forwards only while the port is active and only if PortSetThreadManager stored a
        // non-null manager at offset 152. Otherwise the call does nothing.
        if (WaitForSingleObject(*(int*)((byte*)port + 52), 0u) == 0u)
        {
            uint threadManager = (uint)(*(int*)((byte*)port + 152));
            if (threadManager != 0u)
            {
                eta((CThreadMan*)threadManager);
            }
        }
    }

    internal static unsafe void PortNotifyScanThread(CPort* port)
    {
        // Same gating as PortNotifyReadThread, but the active case goes to etb instead of eta.
        if (WaitForSingleObject(*(int*)((byte*)port + 52), 0u) == 0u)
        {
            uint threadManager = (uint)(*(int*)((byte*)port + 152));
            if (threadManager != 0u)
            {
                etb((CThreadMan*)threadManager);
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortInitRead(CPort* port, kh* pFunctorRead, uint nMaxLength, ki* pFunctorStatus, uint mask)
    {
        *(int*)((byte*)port + 12) = (int)pFunctorRead;
        *(int*)((byte*)port + 144) = (int)nMaxLength;
        *(int*)((byte*)port + 8) = (int)pFunctorStatus;
        *(int*)((byte*)port + 148) = (int)mask;
        // The read functor (offset 12), maximum length (144), status functor (8) and mask (148)
        // are all stored before eaz is called, and eaz's result is returned unchanged.
        return eaz(port);
    }

    internal static unsafe void PortCloseRoutine(CPort* port)
    {
        // Uses the action event embedded at offset 44, whose first word PortResetReadState copies
        // into slot 140. bwa is called on it first, then bwd is passed uint.MaxValue (0xFFFFFFFF).
        CActionEvent* closeEvent = (CActionEvent*)((byte*)port + 44);
        bwa(closeEvent);
        bwd(closeEvent, uint.MaxValue);
    }

    /// <summary>
    /// PortNotifyReadThread and PortNotifyScanThread read this pointer back. Storing null makes
    /// both notifications do nothing.
    /// </summary>
    internal static unsafe void PortSetThreadManager(CPort* port, CThreadMan* pThreadMan)
    {
        *(int*)((byte*)port + 152) = (int)pThreadMan;
    }

    internal static unsafe int DispatchMessage(tagMSG* lpMsg)
    {
        // Forwards to the wide-character Win32 DispatchMessageW and returns its result unchanged.
        return DispatchMessageW(lpMsg);
    }

    internal static unsafe CRuntimeClass* PortGetRuntimeClass()
    {
        // Returns erh's result. HidGetRuntimeClass calls the same function, so both give the same
        // runtime class.
        return erh();
    }

    internal static unsafe void delete(void* pointer, void* place, bn.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Returns the caller's buffer unchanged and allocates nothing. size is ignored, so _Where must
    /// already be large enough for the object built in it.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where, bn.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe CRuntimeClass* PortComGetRuntimeClass()
    {
        return dog();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortComCleanup(CPortCom* port)
    {
        // The word at offset 20 is a pointer, and the DCB sits 36 bytes into the object it points
        // to. That address goes to dol together with the port, viewed as a CCommSpecialBaudLayer.
        _DCB* dcb = (_DCB*)(*(int*)((byte*)port + 20) + 36);
        return dol((CCommSpecialBaudLayer*)port, dcb);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortComSetup(CPortCom* port)
    {
        // Reaches the same DCB as PortComCleanup (pointer at offset 20, plus 36) but passes it to
        // dom.
        _DCB* dcb = (_DCB*)(*(int*)((byte*)port + 20) + 36);
        return dom((CCommSpecialBaudLayer*)port, dcb);
    }

    internal static unsafe int PortComParseSymbolicLink(CPortCom* port, ATL.et* sSymbolicLink)
    {
        // Passes the string to frm like PortParseSymbolicLink, but returns 0 instead of that
        // method's fixed value.
        frm(sSymbolicLink);
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PortComClose(CPortCom* port)
    {
        return true;
    }

    internal static void CountDtor()
    {
    }

    internal static unsafe void* PortDetailsDestroy(CPortDetails* details, uint flags)
    {
        // ecg runs first in every case, then the flag bits decide freeing. Flags 0 (bit 0 clear)
        // keep the memory. Flags 1 (bit 0 set, bit 2 clear) call plain delete. Flags 5 (bits 0 and
        // 2 set) call the sized delete with 56 bytes.
        ecg(details);
        if ((flags & 1u) != 0u)
        {
            if ((flags & 4u) == 0u)
            {
                delete((void*)details);
            }
            else
            {
                delete((void*)details, 56u);
            }
        }
        // The pointer is returned whether or not it was freed, so after a freeing call the caller
        // must not dereference it.
        return (void*)details;
    }

    internal static unsafe void PortDialogDoDataExchange(CPortDlg2* dialog, CDataExchange* pDX)
    {
        // Binds control ID 13019 both as a control object at offset 336 and as a combo-box string
        // at offset 464, and ID 13038 as the control at offset 472, which PortDialogUpdateUi
        // adjusts.
        DDX_Control(pDX, 13019, (CWnd*)((byte*)dialog + 336));
        DDX_CBString(pDX, 13019, (ATL.et*)((byte*)dialog + 464));
        DDX_Control(pDX, 13038, (CWnd*)((byte*)dialog + 472));
        // In MFC, the first field of CDataExchange is m_bSaveAndValidate. Zero means values are
        // flowing into the controls, and only in that direction is the UI refreshed.
        if (*(int*)pDX == 0)
        {
            PortDialogUpdateUi(dialog);
        }
    }

    internal static unsafe AFX_MSGMAP* PortDialogGetMessageMap(CPortDlg2* dialog)
    {
        return eco();
    }

    internal static unsafe void PortDialogUpdateUi(CPortDlg2* dialog)
    {
        CWnd* control = (CWnd*)((byte*)dialog + 472);
        // fsa receives the control at offset 472 with the value 5. fsb then receives 1 when the
        // word at offset 600 is nonzero, and 0 otherwise, so a flag of 2 or -1 still becomes 1.
        fsa(control, 5);
        int enabled = *(int*)((byte*)dialog + 600) != 0 ? 1 : 0;
        fsb(control, enabled);
    }

    internal static unsafe void delete(void* pointer, void* place, ax.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, ax.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe ushort GetOutputReportByteLength(_HIDP_CAPS* pCaps)
    {
        // In the HIDP_CAPS layout, offset 6 follows three 16-bit fields (usage, usage page and
        // input report length), so this reads the output report byte length.
        return *(ushort*)((byte*)pCaps + 6);
    }

    internal static unsafe ushort HidGetInputReportLength(CPortHidBase* hidPort)
    {
        // The port keeps its input report length at offset 192 and its output length at offset
        // 194, as HidGetOutputReportLength reads.
        return *(ushort*)((byte*)hidPort + 192);
    }

    internal static unsafe CRuntimeClass* HidGetRuntimeClass()
    {
        return erh();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HidInitRead(CPortHidBase* hidPort, kh* pFunctorRead, uint nMaxLength, ki* pFunctorStatus, uint mask)
    {
        *(int*)((byte*)hidPort + 256) = (int)nMaxLength;
        // The caller's nMaxLength is kept at offset 256, but PortInitRead receives the input
        // report length as its maximum. For example, nMaxLength 512 with a 64-byte report stores
        // 512 and configures reads of 64.
        ushort inputLength = *(ushort*)((byte*)hidPort + 192);
        return PortInitRead((CPort*)hidPort, pFunctorRead, inputLength, pFunctorStatus, mask);
    }

    internal static unsafe void delete(void* pointer, void* place, v.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, v.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe ushort HidGetOutputReportLength(CPortHidBase* hidPort)
    {
        return *(ushort*)((byte*)hidPort + 194);
    }

    internal static unsafe CRuntimeClass* HidComGetRuntimeClass()
    {
        // ecy is shared by the runtime-class getters of the HidCom, HidPos, Flash and Sio port
        // kinds.
        return ecy();
    }

    internal static unsafe void HidComCommand(CPortHidCom* hidPort)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HidComCleanup(CPortHidCom* hidPort)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HidComSetup(CPortHidCom* hidPort)
    {
        return true;
    }

    internal static unsafe void delete(void* pointer, void* place, au.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, au.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe CRuntimeClass* HidPosGetRuntimeClass()
    {
        return ecy();
    }

    internal static unsafe void HidPosScanDeviceExist(CPortHidPos* hidPort)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HidPosCleanup(CPortHidPos* hidPort)
    {
        // eer is called with 1 before success is reported, and its result is not used.
        eer(hidPort, 1);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HidPosOpen(CPortHidPos* hidPort)
    {
        return true;
    }

    internal static unsafe void delete(void* pointer, void* place, cd.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, cd.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe CRuntimeClass* FlashGetRuntimeClass()
    {
        return ecy();
    }

    internal static unsafe void FlashDeviceChange(CPortHidSurePosFlash* flashPort)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FlashCleanup(CPortHidSurePosFlash* flashPort)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FlashOpen(CPortHidSurePosFlash* flashPort)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FlashWrite(CPortHidSurePosFlash* flashPort, sbyte* str, uint size)
    {
        // Casts to the HID base and passes the bytes unchanged to edi, returning its result.
        // Unlike SioWrite, there is no chunking here.
        return edi((CPortHidBase*)flashPort, (byte*)str, size);
    }

    internal static unsafe void delete(void* pointer, void* place, z.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, z.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe CRuntimeClass* SioGetRuntimeClass()
    {
        return ecy();
    }

    internal static unsafe void SioCheckErrorStatus(CPortHidSurePosSio* sioPort)
    {
    }

    internal static unsafe void SioProcessReadData(CPortHidSurePosSio* sioPort, sbyte* RxChar, uint size)
    {
        // Input shorter than three bytes is ignored entirely, so eft is never reached for sizes 0
        // to 2.
        if (size >= 3u)
        {
            byte status = (byte)RxChar[1];
            // Every 3-byte group is scanned only when the length is a multiple of three above
            // three (6, 9 and so on). For lengths 3, 4, 5 or 7, only the first group's second byte
            // counts.
            if (size > 3u && size % 3u == 0u)
            {
                for (uint offset = 0u; offset < size; offset = offset + 3u)
                {
                    // ORs the second byte of each group into the status, so a flag set in any
                    // group survives. The first pass repeats byte 1, which changes nothing under
                    // OR.
                    status = (byte)(RxChar[1 + (int)offset] | status);
                }
            }
            // 48 is 0x30, bits 4 and 5. For example, groups whose second bytes are 0x00 and 0x20
            // give a status of 0x20, so eft is called.
            if ((status & 48) != 0)
            {
                eft(sioPort);
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SioCleanup(CPortHidSurePosSio* sioPort)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SioClose(CPortHidSurePosSio* sioPort)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SioWrite(CPortHidSurePosSio* sioPort, sbyte* str, uint size)
    {
        // The chunk size is the output report length at offset 194 minus 5, truncated to 16 bits.
        // An output length of 64 gives 59.
        ushort chunkLength = (ushort)(*(ushort*)((byte*)sioPort + 194) - 5u);
        while (size != 0u)
        {
            uint count = size;
            // A 130-byte write with 59-byte chunks sends 59, then 59, then 12. A zero size skips
            // the loop and still returns true.
            if (size > chunkLength)
            {
                count = chunkLength;
            }
            // efz's result is not used. The pointer and the remaining count advance by the same
            // amount, so the next chunk starts right after this one.
            efz(sioPort, str, count);
            size = size - count;
            str = str + count;
        }
        return true;
    }

    internal static unsafe void delete(void* pointer, void* place, k.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, k.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe int MapFindFirstPort(CMapStringToPort* map, uint mask)
    {
        *(int*)((byte*)map + 76) = (int)mask;
        return eho(map);
    }

    internal static void SetRegistryPortSearch([MarshalAs(UnmanagedType.U1)] bool bVal)
    {
        // bcs is one static flag shared by every caller in the process. IsRegistryPortSearch reads
        // it back with no synchronization.
        bcs = bVal;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRegistryPortSearch()
    {
        return bcs;
    }

    internal static unsafe void MapFieldIntegrityCheck(CMapStringToPort* map)
    {
        uint index = 0u;
        int* ports = (int*)((byte*)map + 8);
        // The vector embedded at offset 8 keeps its begin and end pointers in its first two words.
        // Their distance divided by 4 is the element count, so 0x2000 and 0x2010 give 4.
        while (index < (uint)((ports[1] - ports[0]) >> 2))
        {
            if ((uint)((ports[1] - ports[0]) >> 2) <= index)
            {
                ejk();
                return;
            }
            index = index + 1u;
        }
    }

    internal static unsafe int* IntVectorAt(std.ow* vector, uint _Pos)
    {
        // No bounds check: the address is first plus _Pos times 4, so _Pos 3 with first at 0x1000
        // gives 0x100C even past the end. DetailsVectorAt is the checked counterpart.
        return (int*)(*(int*)vector + (int)(_Pos * 4u));
    }

    internal static unsafe uint IntVectorSize(std.ow* vector)
    {
        // The vector layout is three pointers: first at offset 0, last at 4 and end of storage at
        // 8. Size is (last - first) / 4.
        return (uint)((*(int*)((byte*)vector + 4) - *(int*)vector) >> 2);
    }

    /// <summary>
    /// Moving last back to first empties the vector without freeing anything. Capacity (end -
    /// first) stays the same, so later pushes reuse the storage.
    /// </summary>
    internal static unsafe void IntVectorClear(std.ow* vector)
    {
        *(int*)((byte*)vector + 4) = *(int*)vector;
    }

    internal static unsafe void IntVectorReserve(std.ow* vector, uint _Newcapacity)
    {
        // Capacity is (end - first) / 4. Nothing happens when the capacity already covers
        // _Newcapacity.
        if (_Newcapacity > (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 2))
        {
            // 1073741823 is 2^30 - 1, the largest count whose byte size (count * 4) fits in 32
            // bits. Larger requests go to ejc before ejh is reached.
            if (_Newcapacity > 1073741823u)
            {
                ejc();
            }
            ejh(vector, _Newcapacity);
        }
    }

    internal static unsafe void IntVectorPushBack(std.ow* vector, int* _Val)
    {
        eic(vector, _Val);
    }

    internal static unsafe void IntVectorRelease(std.ow* vector)
    {
        ejd(vector);
    }

    /// <summary>
    /// Zeroing all three pointers gives an empty vector with no storage: size and capacity both
    /// compute to 0.
    /// </summary>
    internal static unsafe std.ow* IntVectorInit(std.ow* vector)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    internal static unsafe CPortDetails** DetailsVectorAt(std.ox* vector, uint _Pos)
    {
        int first = *(int*)vector;
        // Checks the index against the current size. An index equal to the size is already out of
        // range and calls ejk; the pointer is computed from first afterwards.
        if ((uint)((*(int*)((byte*)vector + 4) - first) >> 2) <= _Pos)
        {
            ejk();
        }
        return (CPortDetails**)(first + (int)(_Pos * 4u));
    }

    internal static unsafe uint DetailsVectorSize(std.ox* vector)
    {
        return (uint)((*(int*)((byte*)vector + 4) - *(int*)vector) >> 2);
    }

    internal static unsafe void DetailsVectorClear(std.ox* vector)
    {
        *(int*)((byte*)vector + 4) = *(int*)vector;
    }

    internal static unsafe void DetailsVectorShrinkToFit(std.ox* vector)
    {
        // Acts only when last differs from end, that is, when there is spare capacity to give
        // back.
        CPortDetails** last = (CPortDetails**)(*(int*)((byte*)vector + 4));
        if ((int)last != *(int*)((byte*)vector + 8))
        {
            CPortDetails** first = (CPortDetails**)(*(int*)vector);
            // An empty vector releases its storage through ejm, the same call DetailsVectorRelease
            // makes. Otherwise ejq receives the current size, so 3 elements in room for 8 become a
            // request for 3.
            if (first == last)
            {
                ejm(vector);
            }
            else
            {
                ejq(vector, (uint)(((byte*)last - (byte*)first) >> 2));
            }
        }
    }

    internal static unsafe void DetailsVectorReserve(std.ox* vector, uint _Newcapacity)
    {
        // Same rule as IntVectorReserve: no action within capacity, and counts above 2^30 - 1 go
        // to ejl before ejq.
        if (_Newcapacity > (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 2))
        {
            if (_Newcapacity > 1073741823u)
            {
                ejl();
            }
            ejq(vector, _Newcapacity);
        }
    }

    internal static unsafe void DetailsVectorPushBack(std.ox* vector, CPortDetails** _Val)
    {
        eim(vector, _Val);
    }

    internal static unsafe void DetailsVectorRelease(std.ox* vector)
    {
        ejm(vector);
    }

    internal static unsafe std.ox* DetailsVectorInit(std.ox* vector)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListIteratorNotEqual(std.jj* iterator, std.jj* _Right)
    {
        // An iterator is a single node pointer, so equality is pointer identity. Iterators from
        // two different lists never compare equal.
        return *(int*)iterator != *(int*)_Right;
    }

    internal static unsafe std.gm* ListIteratorValue(std.jj* iterator)
    {
        // Each node starts with its next and prev links at offsets 0 and 4, so the stored value
        // begins at offset 8.
        return (std.gm*)(*(int*)iterator + 8);
    }

    internal static unsafe void ContainerDestroy(std.go* container)
    {
        ejt(container);
    }

    /// <summary>
    /// For a std.gn, the end position is the word at offset 4, copied into result. result is also
    /// returned, so the call can be used inline.
    /// </summary>
    internal static unsafe std.jj* ListEnd(std.gn* list, std.jj* result)
    {
        *(int*)result = *(int*)((byte*)list + 4);
        return result;
    }

    internal static unsafe void ListDestroy(std.gq* list)
    {
        ejy(list);
    }

    internal static unsafe std.gm* PassValue(std.gm* _Val)
    {
        return _Val;
    }

    internal static unsafe std.pc* IntVectorGetAllocator(std.ow* vector)
    {
        return (std.pc*)vector;
    }

    internal static unsafe void IntVectorOrphanRange(std.ow* vector, int* _First, int* _Last)
    {
    }

    internal static unsafe void IntVectorOrphanRangeChecked(std.ow* vector, int* _First, int* _Last)
    {
    }

    internal static unsafe uint IntVectorCapacity(std.ow* vector)
    {
        return (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 2);
    }

    internal static unsafe uint IntVectorMaxSize(std.ow* vector)
    {
        // Fixed at 2^30 - 1 whatever the vector holds, matching the limit used by reserve and
        // allocation.
        return 1073741823u;
    }

    internal static unsafe std.pd* DetailsVectorGetAllocator(std.ox* vector)
    {
        return (std.pd*)vector;
    }

    internal static unsafe void DetailsVectorOrphanRange(std.ox* vector, CPortDetails** _First, CPortDetails** _Last)
    {
    }

    internal static unsafe void DetailsVectorOrphanRangeChecked(std.ox* vector, CPortDetails** _First, CPortDetails** _Last)
    {
    }

    internal static unsafe uint DetailsVectorCapacity(std.ox* vector)
    {
        return (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 2);
    }

    internal static unsafe uint DetailsVectorMaxSize(std.ox* vector)
    {
        return 1073741823u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListIteratorEqual(std.jj* iterator, std.jj* _Right)
    {
        return *(int*)iterator == *(int*)_Right;
    }

    internal static unsafe std.gm* ListIteratorValueConst(std.jj* iterator)
    {
        return (std.gm*)(*(int*)iterator + 8);
    }

    internal static unsafe std.jj* ListEndConst(std.gn* list, std.jj* result)
    {
        *(int*)result = *(int*)((byte*)list + 4);
        return result;
    }

    internal static unsafe std.ib* AllocatorInit(std.ib* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Stores 0.0f in the first four bytes. FloatHolderGet returns a pointer to that same slot.
    /// </summary>
    internal static unsafe std.ia* FloatHolderInit(std.ia* holder)
    {
        *(float*)holder = 0f;
        return holder;
    }

    internal static unsafe std.pc* GetIntAllocator(std.pe* storage)
    {
        return (std.pc*)storage;
    }

    internal static unsafe std.pc* IntVectorGetAllocatorConst(std.ow* vector)
    {
        return (std.pc*)vector;
    }

    internal static unsafe void IntVectorMoveRange(std.ow* vector, int* _First, int* _Last, int* _Dest)
    {
        // memmove allows overlapping ranges, so elements can be shifted within one buffer in
        // either direction. The byte count is last minus first.
        memmove((void*)_Dest, (void*)_First, (uint)((byte*)_Last - (byte*)_First));
    }

    internal static unsafe uint IntAllocatorMaxSize(std.pc* allocator)
    {
        return 1073741823u;
    }

    internal static unsafe int* AllocateInts(std.pc* allocator, uint _Count)
    {
        // Counts above 2^30 - 1 go to dkf, so if execution continues, count * 4 below fits in 32
        // bits.
        if (_Count > 1073741823u)
        {
            dkf();
        }
        uint byteCount = _Count * 4u;
        void* memory;
        // Requests of 4096 bytes or more use djs, smaller ones use @new. For example, 1024 ints
        // (4096 bytes) use djs, 1023 ints (4092 bytes) use @new, and a count of 0 returns null
        // without allocating.
        if (byteCount >= 4096u)
        {
            memory = djs(byteCount);
        }
        else if (byteCount != 0u)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (int*)memory;
    }

    internal static unsafe std.pd* GetDetailsAllocator(std.pg* storage)
    {
        return (std.pd*)storage;
    }

    internal static unsafe std.pd* DetailsVectorGetAllocatorConst(std.ox* vector)
    {
        return (std.pd*)vector;
    }

    internal static unsafe void DetailsVectorMoveRange(std.ox* vector, CPortDetails** _First, CPortDetails** _Last, CPortDetails** _Dest)
    {
        memmove((void*)_Dest, (void*)_First, (uint)((byte*)_Last - (byte*)_First));
    }

    internal static unsafe uint DetailsAllocatorMaxSize(std.pd* allocator)
    {
        return 1073741823u;
    }

    internal static unsafe CPortDetails** AllocateDetails(std.pd* allocator, uint _Count)
    {
        if (_Count > 1073741823u)
        {
            dkf();
        }
        uint byteCount = _Count * 4u;
        void* memory;
        // Same thresholds as AllocateInts, because each details pointer is also 4 bytes: 1024
        // pointers use djs.
        if (byteCount >= 4096u)
        {
            memory = djs(byteCount);
        }
        else if (byteCount != 0u)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (CPortDetails**)memory;
    }

    internal static unsafe float* ListGetAllocatorValue(std.gn* list)
    {
        return (float*)list;
    }

    internal static unsafe uint ListSize(std.gq* list)
    {
        // A std.gq list keeps its head node pointer at offset 0 and its element count at offset 4.
        return (uint)(*(int*)((byte*)list + 4));
    }

    /// <summary>
    /// The end iterator of a std.gq list is its head node, the self-linked sentinel that
    /// ListCreateHead builds.
    /// </summary>
    internal static unsafe std.jj* ListEndIterator(std.gq* list, std.jj* result)
    {
        *(int*)result = *(int*)list;
        return result;
    }

    internal static unsafe std.gq* ListInit(std.gq* list, std.ib* _Al)
    {
        *(int*)list = 0;
        *(int*)((byte*)list + 4) = 0;
        // Both fields are zeroed before ListCreateHead runs, so the list is in a defined state
        // while the head is allocated. Afterwards the count is still 0 and offset 0 holds the
        // sentinel.
        ListCreateHead(list);
        return list;
    }

    internal static unsafe std.pc* GetIntAllocatorConst(std.pe* storage)
    {
        return (std.pc*)storage;
    }

    internal static unsafe void IntVectorMoveRangeTagged(std.ow* vector, int* _First, int* _Last, int* _Dest, std.dh tag)
    {
        memmove((void*)_Dest, (void*)_First, (uint)((byte*)_Last - (byte*)_First));
    }

    internal static unsafe std.pd* GetDetailsAllocatorConst(std.pg* storage)
    {
        return (std.pd*)storage;
    }

    internal static unsafe void DetailsVectorMoveRangeTagged(std.ox* vector, CPortDetails** _First, CPortDetails** _Last, CPortDetails** _Dest, std.dh tag)
    {
        memmove((void*)_Dest, (void*)_First, (uint)((byte*)_Last - (byte*)_First));
    }

    internal static unsafe void NodeAllocatorDestroy(std.iv* allocator, std.iu* _Ptr)
    {
    }

    internal static unsafe void ListCreateHead(std.gq* list)
    {
        // crd supplies storage for one node. Its next and prev links at offsets 0 and 4 are
        // pointed at the node itself, so the head marks both ends of an empty circular list and
        // begin equals end.
        std.iu* head = crd((std.ip*)list, 1u);
        *(int*)head = (int)head;
        *(int*)((byte*)head + 4) = (int)head;
        *(int*)list = (int)head;
    }

    internal static unsafe float* FloatHolderGet(std.ia* holder)
    {
        return (float*)holder;
    }

    internal static unsafe int* UncheckedInt(int* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* UncheckedIntRef(int* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ConstructInt(std.pc* allocator, int* _Ptr, int* value)
    {
        *_Ptr = *value;
    }

    internal static unsafe std.pe* IntStorageInit(std.pe* storage, std._Zero_then_variadic_args_t tag)
    {
        *(int*)storage = 0;
        *(int*)((byte*)storage + 4) = 0;
        *(int*)((byte*)storage + 8) = 0;
        return storage;
    }

    internal static unsafe CPortDetails** UncheckedDetails(CPortDetails** _Arg)
    {
        return _Arg;
    }

    internal static unsafe CPortDetails** UncheckedDetailsRef(CPortDetails** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Copies the pointer value as one 32-bit word, in line with the 4-byte element size used
    /// throughout these vectors.
    /// </summary>
    internal static unsafe void ConstructDetails(std.pd* allocator, CPortDetails** _Ptr, CPortDetails** value)
    {
        *(int*)_Ptr = *(int*)value;
    }

    internal static unsafe std.pg* DetailsStorageInit(std.pg* storage, std._Zero_then_variadic_args_t tag)
    {
        *(int*)storage = 0;
        *(int*)((byte*)storage + 4) = 0;
        *(int*)((byte*)storage + 8) = 0;
        return storage;
    }

    internal static unsafe std.gm* PassValueConst(std.gm* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyIntRange(int* _First, int* _Last, std.pc* _Al)
    {
    }

    internal static unsafe void DestroyDetailsRange(CPortDetails** _First, CPortDetails** _Last, std.pd* _Al)
    {
    }

    internal static unsafe std.go* ContainerInit(std.go* container, std.ib* _Al)
    {
        *(int*)container = 0;
        *(int*)((byte*)container + 4) = 0;
        *(int*)((byte*)container + 8) = 0;
        return container;
    }

    /// <summary>
    /// Copies the float from value into the pair's first four bytes. Neither tag argument carries
    /// any data.
    /// </summary>
    internal static unsafe std.iz* FloatPairInitFromArgs(std.iz* pair, std._Zero_then_variadic_args_t tag, std._Zero_then_variadic_args_t* args, float* value)
    {
        *(float*)pair = *value;
        return pair;
    }

    internal static unsafe std.iw* AllocatorPairInit(std.iw* pair, std._One_then_variadic_args_t tag, std.ib* _Val1)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe int* MoveInts(int* _First, int* _Last, int* _Dest, std.pc* _Al)
    {
        int byteCount = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)byteCount);
        // The returned end is dest plus the byte count rounded down to whole elements: 12 bytes
        // give dest + 12, three ints on.
        return (int*)((byte*)_Dest + (byteCount >> 2) * 4);
    }

    internal static unsafe int* UnwrapIntIterator(int** _It)
    {
        return (int*)(*(int*)_It);
    }

    internal static unsafe CPortDetails** MoveDetails(CPortDetails** _First, CPortDetails** _Last, CPortDetails** _Dest, std.pd* _Al)
    {
        int byteCount = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)byteCount);
        return (CPortDetails**)((byte*)_Dest + (byteCount >> 2) * 4);
    }

    internal static unsafe CPortDetails** UnwrapDetailsIterator(CPortDetails*** _It)
    {
        return (CPortDetails**)(*(int*)_It);
    }

    /// <summary>
    /// Overwrites the node pointer in _Obj with the one in value, copied as a 32-bit word.
    /// </summary>
    internal static unsafe void AssignNode(std.iu** _Obj, std.iu** value)
    {
        *(int*)_Obj = *(int*)value;
    }

    internal static unsafe std.pi* WordVectorInit(std.pi* vector)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    internal static unsafe uint IntVectorGrowTo(std.ow* vector, uint _Newsize)
    {
        // Growth is by half again. Capacity 10 has a half of 5 and grows to 15, which covers
        // requests up to 15; a request for 20 gets exactly 20.
        uint capacity = (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 2);
        uint half = capacity >> 1;
        // If adding the half would pass 2^30 - 1, the requested size is returned as-is and the
        // element limit is not exceeded by growth.
        if (capacity > 1073741823u - half)
        {
            return _Newsize;
        }
        uint grown = half + capacity;
        uint result;
        if (grown >= _Newsize)
        {
            result = grown;
        }
        else
        {
            result = _Newsize;
        }
        return result;
    }

    internal static unsafe int* IntVectorCopyRange(std.ow* vector, int* _First, int* _Last, int* _Dest)
    {
        int byteCount = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)byteCount);
        return (int*)((byte*)_Dest + (byteCount >> 2) * 4);
    }

    internal static unsafe std.pc* IntAllocatorSelf(std.pc* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Same three-word zeroing as IntVectorInit, leaving an empty vector with no storage.
    /// </summary>
    internal static unsafe std.pj* PortListInit(std.pj* vector)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    internal static unsafe uint DetailsVectorGrowTo(std.ox* vector, uint _Newsize)
    {
        // Same 1.5x rule as IntVectorGrowTo. Capacity 0 gives a half of 0 and grows to 0, so the
        // first growth takes exactly the requested size, for example 1.
        uint capacity = (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) >> 2);
        uint half = capacity >> 1;
        if (capacity > 1073741823u - half)
        {
            return _Newsize;
        }
        uint grown = half + capacity;
        uint result;
        if (grown >= _Newsize)
        {
            result = grown;
        }
        else
        {
            result = _Newsize;
        }
        return result;
    }

    internal static unsafe CPortDetails** DetailsVectorCopyRange(std.ox* vector, CPortDetails** _First, CPortDetails** _Last, CPortDetails** _Dest)
    {
        int byteCount = (int)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, (uint)byteCount);
        return (CPortDetails**)((byte*)_Dest + (byteCount >> 2) * 4);
    }

    internal static unsafe std.pd* DetailsAllocatorSelf(std.pd* allocator)
    {
        return allocator;
    }

    internal static unsafe std.iv* NodeAllocatorPairInit(std.iv* pair)
    {
        *(int*)pair = 0;
        *(int*)((byte*)pair + 4) = 0;
        return pair;
    }

    internal static unsafe std.jh* FloatPairInit(std.jh* pair, std._Zero_then_variadic_args_t tag, float* value)
    {
        *(float*)pair = *value;
        return pair;
    }

    /// <summary>
    /// Returns the target unchanged; source is not read at all.
    /// </summary>
    internal static unsafe std.ip* NodeAllocatorCopy(std.ip* allocator, std.ib* source)
    {
        return allocator;
    }

    internal static unsafe std.ib* AllocatorSelf(std.ib* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.im* PointerVectorInit(std.im* vector, std._One_then_variadic_args_t tag, std.ib* _Val1)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    internal static unsafe std._Zero_then_variadic_args_t* UncheckedArgs(std._Zero_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe float* UncheckedFloat(float* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* CopyInts(int* _First, int* _Last, int* _Dest)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        // Unlike MoveInts, the end is dest plus the exact byte count. This equals the rounded form
        // whenever the range holds whole ints.
        return (int*)((byte*)_Dest + byteCount);
    }

    internal static unsafe CPortDetails** CopyDetails(CPortDetails** _First, CPortDetails** _Last, CPortDetails** _Dest)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (CPortDetails**)((byte*)_Dest + byteCount);
    }

    internal static unsafe std.iu** UncheckedNode(std.iu** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Three zeroed words, as in the other vector initializers: no storage, size 0 and capacity 0.
    /// </summary>
    internal static unsafe std.jn* WordListInit(std.jn* vector)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    internal static unsafe std.io* OtherAllocatorCopy(std.io* allocator, std.ib* source)
    {
        return allocator;
    }

    internal static unsafe void ContainerAdoptAllocator(std._Container_base0* container, std._Fake_allocator* allocator)
    {
    }
}
