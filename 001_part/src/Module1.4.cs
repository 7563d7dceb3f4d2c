/*
 * Static helpers that work on native objects through fixed byte offsets. A port manager routes
 * read and status notifications to a window. A USB port drives a FIFO whose pointer sits at offset
 * 184. A special-baud dialog exchanges its fields with controls. A worker thread waits on two
 * handles, and thin wrappers forward messages to windows and tooltips. A 40-byte message-details
 * record is built by an async parser and kept in deque-backed queues. In those deques, offset 4 is
 * the map pointer, 8 the map size, 12 the front offset and 16 the element count.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Placement delete for the ao tag does nothing, because the matching placement new below never
	/// allocated anything.
	/// </summary>
	internal unsafe static void delete(void* pointer, void* place, ao.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Placement new ignores size and returns _Where unchanged, so the caller must supply storage
	/// that is already big enough.
	/// </summary>
	internal unsafe static void* @new(uint size, void* _Where, ao.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void delete(void* pointer, void* place, bh.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* _Where, bh.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Runs enu on the object first. Only if bit 0 of flags is set does it then free the 260 bytes:
	/// flags 1 tears down and frees, flags 0 only tears down. The pointer is returned either way.
	/// </summary>
	internal unsafe static void* DeletePortMan(CPortMan* b, uint flags)
	{
		enu(b);
		if ((flags & 1u) != 0U)
		{
			delete((void*)b, 260u);
		}
		void* result = (void*)b;
		return result;
	}

	/// <summary>
	/// A non-null functor is stored at offset 212. With null, the code falls back to the functor at
	/// 216, but only when both the read message id at 220 and the window at 228 are set. These are
	/// the same two fields NotifyRead needs. Otherwise 212 is cleared.
	/// </summary>
	internal unsafe static void SetReadFunctor(CPortMan* b, kh* pFunctorRead)
	{
		if (pFunctorRead != null)
		{
			*(int*)((byte*)b + 212) = (int)pFunctorRead;
		}
		else if (*(int*)((byte*)b + 220) != 0 && *(int*)((byte*)b + 228) != 0)
		{
			*(int*)((byte*)b + 212) = *(int*)((byte*)b + 216);
		}
		else
		{
			*(int*)((byte*)b + 212) = 0;
		}
	}

	/// <summary>
	/// Mirrors SetReadFunctor for status. A non-null functor goes to 204. Null falls back to 208
	/// only if the status message id at 224 and the window at 228 are both nonzero; otherwise 204
	/// is zeroed.
	/// </summary>
	internal unsafe static void SetStatusFunctor(CPortMan* b, ki* pFunctorStatus)
	{
		if (pFunctorStatus != null)
		{
			*(int*)((byte*)b + 204) = (int)pFunctorStatus;
		}
		else if (*(int*)((byte*)b + 224) != 0 && *(int*)((byte*)b + 228) != 0)
		{
			*(int*)((byte*)b + 204) = *(int*)((byte*)b + 208);
		}
		else
		{
			*(int*)((byte*)b + 204) = 0;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotifyRead(CPortMan* b, byte* RxChar, uint nLenght)
	{
		// Message id 0 means read notifications are off.
		uint num = *(uint*)((byte*)b + 220);
		if (num != 0)
		{
			uint num2 = *(uint*)((byte*)b + 228);
			if (num2 != 0)
			{
				// SendMessageW blocks until the window has handled the message. RxChar therefore
				// stays valid for the receiver to read while the handler runs.
				SendMessageW((HWND__*)num2, num, nLenght, RxChar);
			}
		}
		// Returns true even when no message was sent.
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotifyStatus(CPortMan* b, uint dwStatus, uint dwDetail)
	{
		uint num = *(uint*)((byte*)b + 224);
		if (num != 0)
		{
			uint num2 = *(uint*)((byte*)b + 228);
			if (num2 != 0)
			{
				// PostMessageW returns without waiting, so only plain values are passed, never a
				// buffer pointer.
				PostMessageW((HWND__*)num2, num, dwStatus, (int)dwDetail);
			}
		}
		return true;
	}

	internal unsafe static uint WaitForPortEvent(CPortMan* b, uint dwMilliseconds)
	{
		// Waits on the event handle kept at offset 232 and returns the raw WaitForSingleObject
		// result.
		return WaitForSingleObject(*(int*)((byte*)b + 232), dwMilliseconds);
	}

	internal unsafe static void ResetPortEvent(CPortMan* b)
	{
		ResetEvent(*(int*)((byte*)b + 232));
	}

	internal unsafe static void PortManIdle(CPortMan* b)
	{
	}

	internal unsafe static void ReleaseDevice(CPortMan* b)
	{
		// Offset 84 holds an optional borrowed inter-process port; zero means there is none to
		// release.
		uint num = *(uint*)((byte*)b + 84);
		if (num != 0)
		{
			dyu((CInterProcCommPortBorrow*)num);
		}
	}

	internal unsafe static void SetNotifyWindow(CPortMan* b, HWND__* handle, uint* wm_port_query, uint* wm_port_return, uint* wm_port_reply)
	{
		*(int*)((byte*)b + 76) = (int)handle;
		uint num = *(uint*)((byte*)b + 84);
		if (num != 0)
		{
			dyy((CInterProcCommPortBorrow*)num, handle, wm_port_query, wm_port_return, wm_port_reply);
		}
	}

	internal unsafe static void ApplyFlag([MarshalAs(UnmanagedType.U1)] bool bVal)
	{
		// After ehu records the value, the same ehn(dqi()) then eqx sequence as in
		// LoadPortSettings runs.
		ehu(bVal);
		ehn(dqi());
		eqx();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetFlag()
	{
		return ehv();
	}

	internal unsafe static void LoadPortSettings(CPortMan* b, char* szSec)
	{
		// The settings block at offset 4 is filled from section szSec before the shared follow-up
		// calls run.
		dqk((CDcb*)((byte*)b + 4), szSec);
		ehn(dqi());
		eqx();
	}

	internal unsafe static void delete(void* pointer, void* place, bt.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* _Where, bt.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Linear scan of pList: it returns 1 at the first match and 0 when ListSize is 0 or nothing
	/// matches. For example, value 7 in {3, 7} matches at index 1.
	/// </summary>
	internal unsafe static int IsInList(uint dwValue, uint ListSize, uint* pList)
	{
		uint num = 0u;
		while (num < ListSize)
		{
			if (pList[num] == dwValue)
			{
				return 1;
			}
			num = num + 1;
		}
		return 0;
	}

	internal unsafe static int FindString(CComboBox* b, int nStartAfter, char* lpszString)
	{
		// The combo box's window handle sits at offset 32. nStartAfter becomes wParam, and the
		// send result is returned unchanged.
		return SendMessageW((HWND__*)*(int*)((byte*)b + 32), 332u, (uint)nStartAfter, lpszString);
	}

	internal unsafe static void delete(void* pointer, void* place, ak.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* _Where, ak.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void delete(void* pointer, void* place, bc.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* _Where, bc.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void DestroyEnumComm(CEnumComm* b)
	{
		// Both enumerator kinds are torn down through the same dup call on their shared base.
		dup((CEnumBase*)b);
	}

	internal unsafe static void DestroyEnumBulk(CEnumBulk* b)
	{
		dup((CEnumBase*)b);
	}

	internal unsafe static void ReleaseSymlinkName(ATL.et* SymlinkName)
	{
		frm(SymlinkName);
	}

	internal unsafe static void delete(void* pointer, void* place, g.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* _Where, g.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static CRuntimeClass* GetEnumRuntimeClass()
	{
		return dzk();
	}

	/// <summary>
	/// Same pattern as DeletePortMan: dwq always runs, and the 68 bytes are freed only when bit 0
	/// of flags is set.
	/// </summary>
	internal unsafe static void* DeleteFifo(CFifo* b, uint flags)
	{
		dwq(b);
		if ((flags & 1u) != 0U)
		{
			uint _Size = 68u;
			delete((void*)b, _Size);
		}
		void* result = (void*)b;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsInVidPidTable(CPortUsbBase* b, ushort pid, ushort vid, tagVidPiDTable* pList)
	{
		int num = 0;
		// An empty table, whose first vid is 0, returns false without comparing anything.
		if (*(ushort*)pList != 0)
		{
			tagVidPiDTable* ptr = pList;
			// Trace for table {(V,1),(V,2),(0,0)} searching pid 2, vid V. Entry 0 fails on pid, so
			// num becomes 1 and ptr moves 4 bytes ahead. That vid is nonzero, and the loop test
			// then matches, returning true.
			while (pid != *(ushort*)((byte*)ptr + 2) || vid != *(ushort*)ptr)
			{
				num += 1;
				ptr = (tagVidPiDTable*)((byte*)pList + num * 4);
				if (0 == *(ushort*)ptr)
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FlushUsbFifo(CPortUsbBase* b)
	{
		// Flushing always reports success; nothing from dwr is checked.
		dwr((CFifo*)*(int*)((byte*)b + 184));
		return true;
	}

	internal unsafe static int ReadUsbBlock(CPortUsbBase* b, sbyte* lpszBlock, int nMaxLength)
	{
		return dwx((CFifo*)*(int*)((byte*)b + 184), lpszBlock, nMaxLength);
	}

	internal unsafe static int WriteUsbBlock(CPortUsbBase* b, sbyte* lpszBlock, int nMaxLength)
	{
		return dww((CFifo*)*(int*)((byte*)b + 184), lpszBlock, nMaxLength);
	}

	internal unsafe static int ReadUsbByte(CPortUsbBase* b, int* @byte)
	{
		// dwx returns a short, where -1 means no byte was available.
		short num = dwx((CFifo*)*(int*)((byte*)b + 184));
		int result;
		if (num != -1)
		{
			*@byte = num & 0xFF;
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal unsafe static int ReadUsbByte(CPortUsbBase* b)
	{
		// The raw dwx value is returned, so the -1 no-data result reaches the caller as -1.
		return dwx((CFifo*)*(int*)((byte*)b + 184));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsUsbReady(CPortUsbBase* b)
	{
		// Always reports ready, whatever the port's state.
		return true;
	}

	internal unsafe static void SignalUsbEvent(CPortUsbBase* b)
	{
		*(int*)((byte*)b + 180) = *(int*)((byte*)b + 160);
		CActionEvent* actionEvent = (CActionEvent*)((byte*)b + 44);
		// The same bwa then bwd(uint.MaxValue) pair is used by ThreadManSignal on its own event.
		bwa(actionEvent);
		bwd(actionEvent, uint.MaxValue);
	}

	internal unsafe static void CheckUsbLevel(CPortUsbBase* b)
	{
		// Once dxb reports the level for the stored value, offset 180 is set to -1, which dxb
		// receives as 0xFFFFFFFF on later checks.
		if (dxb((CFifo*)*(int*)((byte*)b + 184), *(uint*)((byte*)b + 180)))
		{
			*(int*)((byte*)b + 180) = -1;
		}
	}

	internal unsafe static void ResetUsbFifo(CPortUsbBase* b)
	{
		dxc((CFifo*)*(int*)((byte*)b + 184));
	}

	internal unsafe static void delete(void* pointer, void* place, bk.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* _Where, bk.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void SpecialBaudDoDataExchange(CSpecialBaudDlg* b, CDataExchange* pDX)
	{
		// Eight ints at offsets 168 to 196 bind to controls 13040 to 13047, and the double at 200
		// binds to 13039. SpecialBaudOnDefaults resets this same set of fields.
		DDX_Text(pDX, 13040, (int*)((byte*)b + 168));
		DDX_Text(pDX, 13041, (int*)((byte*)b + 172));
		DDX_Text(pDX, 13042, (int*)((byte*)b + 176));
		DDX_Text(pDX, 13043, (int*)((byte*)b + 180));
		DDX_Text(pDX, 13044, (int*)((byte*)b + 184));
		DDX_Text(pDX, 13045, (int*)((byte*)b + 188));
		DDX_Text(pDX, 13046, (int*)((byte*)b + 192));
		DDX_Text(pDX, 13047, (int*)((byte*)b + 196));
		DDX_Text(pDX, 13039, (double*)((byte*)b + 200));
		// Control 13019 is bound twice: as a string into the text at 208 and as a control object
		// at 216. SpecialBaudOnSelChange relies on both.
		DDX_CBString(pDX, 13019, (ATL.et*)((byte*)b + 208));
		DDX_Control(pDX, 13019, (CWnd*)((byte*)b + 216));
		// The check state at 344 binds to control 13048.
		DDX_Check(pDX, 13048, (int*)((byte*)b + 344));
	}

	internal unsafe static AFX_MSGMAP* SpecialBaudGetMessageMap(CSpecialBaudDlg* b)
	{
		return esh();
	}

	internal unsafe static void SpecialBaudOnOk(CSpecialBaudDlg* b)
	{
		// esi runs on the dialog before frb closes it through the base dialog.
		esi(b);
		frb((CDialog*)b);
	}

	internal unsafe static void SpecialBaudSetFirstClock(CSpecialBaudDlg* b)
	{
		// frc is called with 1 before and 0 after the write to the double at 200, the field bound
		// to control 13039.
		frc((CWnd*)b, 1);
		*(double*)((byte*)b + 200) = 1.0850694444444444;
		frc((CWnd*)b, 0);
	}

	internal unsafe static void SpecialBaudSetSecondClock(CSpecialBaudDlg* b)
	{
		// This preset is exactly twice the value set by SpecialBaudSetFirstClock.
		frc((CWnd*)b, 1);
		*(double*)((byte*)b + 200) = 2.170138888888889;
		frc((CWnd*)b, 0);
	}

	internal unsafe static int SpecialBaudOnInitDialog(CSpecialBaudDlg* b)
	{
		frs((CDialog*)b);
		// Returning 1 after the base init and esn lets the dialog's default focus handling stand.
		esn(b);
		return 1;
	}

	internal unsafe static void SpecialBaudOnSelChange(CSpecialBaudDlg* b)
	{
		// Offset 248 is 216 + 32, the window handle of the combo box control at 216. A negative
		// reply means no selection, and then nothing changes.
		int num = SendMessageW(*(int*)((byte*)b + 248), 327u, 0u, 0);
		if (num >= 0)
		{
			// fsc copies the text of entry num into the string at 208, and esn is then run to
			// react to it.
			fsc((CComboBox*)((byte*)b + 216), num, (ATL.et*)((byte*)b + 208));
			esn(b);
		}
	}

	internal unsafe static void SpecialBaudOnDefaults(CSpecialBaudDlg* b)
	{
		*(int*)((byte*)b + 168) = 0;
		*(int*)((byte*)b + 172) = 0;
		*(int*)((byte*)b + 176) = 0;
		*(int*)((byte*)b + 180) = 0;
		*(int*)((byte*)b + 184) = 0;
		*(int*)((byte*)b + 188) = 0;
		*(int*)((byte*)b + 192) = 0;
		*(int*)((byte*)b + 196) = 0;
		*(double*)((byte*)b + 200) = 1.0;
		*(int*)((byte*)b + 344) = 1;
		// Only frc(0) follows the resets, with no frc(1) first, so the zeros, 1.0 and the checked
		// box overwrite whatever was in the controls.
		frc((CWnd*)b, 0);
	}

	internal unsafe static void delete(void* pointer, void* place, at.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* _Where, at.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static CRuntimeClass* GetDialogRuntimeClass()
	{
		return ftu();
	}

	internal unsafe static uint ThreadManRun(CThreadMan* b)
	{
		// The two wait handles sit at offsets 16 and 20, treated as an array.
		CThreadMan* handles = (CThreadMan*)((byte*)b + 16);
		while (true)
		{
			// Waits for either handle (waitAll is 0) with no timeout. The result is the index of
			// the signalled handle.
			uint num = WaitForMultipleObjects(2u, (void**)handles, 0, uint.MaxValue);
			switch (num)
			{
			// A signal on handle 0 exits the switch and reaches the break below, ending the loop
			// with exit code 0.
			case 0u:
				break;
			case 1u:
				// A signal on handle 1 is handled only if a port was attached at offset 24. bwc
				// runs on the event at 8 before eas services the port.
				if (*(int*)((byte*)b + 24) != 0)
				{
					bwc((CActionEvent*)((byte*)b + 8));
					eas((CPort*)*(int*)((byte*)b + 24));
				}
				continue;
			// Any other wait result just waits again.
			default:
				continue;
			}
			break;
		}
		return 0u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ThreadManIsRunning(CThreadMan* b)
	{
		// Running means the value at offset 28 is nonzero.
		bool result = (byte)((*(int*)((byte*)b + 28) != 0) ? 1 : 0) != 0;
		return result;
	}

	internal unsafe static void ThreadManSetPort(CThreadMan* b, CPort* pPort)
	{
		*(int*)((byte*)b + 24) = (int)pPort;
	}

	internal unsafe static void ThreadManSignal(CThreadMan* b)
	{
		// Signalling is skipped until ThreadManSetPort has attached a port, matching the check the
		// run loop makes.
		if (*(int*)((byte*)b + 24) != 0)
		{
			CActionEvent* actionEvent = (CActionEvent*)((byte*)b + 8);
			bwa(actionEvent);
			bwd(actionEvent, uint.MaxValue);
		}
	}

	internal unsafe static uint ResumeWinThread(CWinThread* b)
	{
		// Uses the thread handle at offset 44 and returns ResumeThread's previous suspend count.
		return ResumeThread((void*)*(int*)((byte*)b + 44));
	}

	internal unsafe static uint SuspendWinThread(CWinThread* b)
	{
		return SuspendThread((void*)*(int*)((byte*)b + 44));
	}

	internal unsafe static CRuntimeClass* GetThreadRuntimeClass()
	{
		return frz();
	}

	internal unsafe static AFX_MSGMAP* ToolTipDialogGetMessageMap(CToolTipDialog* b)
	{
		return etm();
	}

	internal unsafe static int ToolTipDialogLoadAccelerators(CToolTipDialog* b, char* lpszResourceName)
	{
		// The handle is looked up with AfxFindResourceHandle for the same name, then stored at 328
		// whether or not loading worked. The return value is 1 only for a non-null handle.
		HACCEL__* intPtr = LoadAcceleratorsW(AfxFindResourceHandle(lpszResourceName, (char*)9), lpszResourceName);
		*(int*)((byte*)b + 328) = (int)intPtr;
		int result = (intPtr != null) ? 1 : 0;
		return result;
	}

	internal static void SetEnableFlag(int bEnable)
	{
		// Writes the static bhh, so the setting is shared by every caller rather than held per
		// object.
		bhh = bEnable;
	}

	internal unsafe static void InvalidateWindow(CWnd* b, int bErase)
	{
		// A null rectangle invalidates the whole client area of the window at offset 32.
		InvalidateRect((HWND__*)*(int*)((byte*)b + 32), null, bErase);
	}

	internal unsafe static void ScreenToClientPoint(CWnd* b, tagPOINT* lpPoint)
	{
		ScreenToClient((HWND__*)*(int*)((byte*)b + 32), lpPoint);
	}

	internal unsafe static int GetClassName(HWND__* hWnd, char* lpClassName, int nMaxCount)
	{
		return GetClassNameW(hWnd, lpClassName, nMaxCount);
	}

	internal unsafe static void RelayToolTipEvent(CToolTipCtrl* b, tagMSG* lpMsg)
	{
		// Forwards the message pointer to the tooltip window at offset 32 unchanged.
		SendMessageW((HWND__*)*(int*)((byte*)b + 32), 1031u, 0u, lpMsg);
	}

	internal unsafe static CWnd* GetRelatedWindow(CWnd* b, uint nCmd)
	{
		// GetWindow's raw handle is mapped back to a CWnd pointer by fsy.
		return fsy(GetWindow((HWND__*)*(int*)((byte*)b + 32), nCmd));
	}

	internal unsafe static void ActivateToolTip(CToolTipCtrl* b, int bActivate)
	{
		SendMessageW(*(int*)((byte*)b + 32), 1025u, (uint)bActivate, 0);
	}

	internal unsafe static void ClearSigned(AlnenorDeviceComm.CMessageDetails* b)
	{
		*(sbyte*)((byte*)b + 20) = 0;
	}

	internal unsafe static void SetSigned(AlnenorDeviceComm.CMessageDetails* b)
	{
		*(sbyte*)((byte*)b + 20) = 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSigned(AlnenorDeviceComm.CMessageDetails* b)
	{
		bool result = *((byte*)b + 20) != 0;
		return result;
	}

	internal unsafe static void SetMessengerType(AlnenorDeviceComm.CMessageDetails* b)
	{
		*(int*)((byte*)b + 16) = 5;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDriverType(AlnenorDeviceComm.CMessageDetails* b)
	{
		// The type int at 16 is compared with 2 here, 3 in IsLoaderType and 5 in IsMessengerType.
		bool result = (byte)((*(int*)((byte*)b + 16) == 2) ? 1 : 0) != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLoaderType(AlnenorDeviceComm.CMessageDetails* b)
	{
		bool result = (byte)((*(int*)((byte*)b + 16) == 3) ? 1 : 0) != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsMessengerType(AlnenorDeviceComm.CMessageDetails* b)
	{
		bool result = (byte)((*(int*)((byte*)b + 16) == 5) ? 1 : 0) != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsValid(AlnenorDeviceComm.CMessageDetails* b)
	{
		bool result = *((byte*)b + 21) != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsComplete(AlnenorDeviceComm.CMessageDetails* b)
	{
		bool result = *((byte*)b + 22) != 0;
		return result;
	}

	internal unsafe static int GetState(AlnenorDeviceComm.CMessageDetails* b)
	{
		int state = *(int*)((byte*)b + 24);
		return state;
	}

	internal unsafe static uint GetResult(AlnenorDeviceComm.CMessageDetails* b)
	{
		return *(uint*)((byte*)b + 12);
	}

	internal unsafe static byte GetRequestId(AlnenorDeviceComm.CMessageDetails* b)
	{
		byte id = *((byte*)b + 32);
		return id;
	}

	internal unsafe static byte GetMessageCode(AlnenorDeviceComm.CMessageDetails* b)
	{
		byte id = *((byte*)b + 4);
		return id;
	}

	internal unsafe static byte GetDestinationAddress(AlnenorDeviceComm.CMessageDetails* b)
	{
		byte address = *((byte*)b + 5);
		return address;
	}

	internal unsafe static byte GetSourceAddress(AlnenorDeviceComm.CMessageDetails* b)
	{
		byte address = *((byte*)b + 6);
		return address;
	}

	internal unsafe static AlnenorDeviceComm.CommCodepage_t GetCodePage(AlnenorDeviceComm.CMessageDetails* b)
	{
		return (AlnenorDeviceComm.CommCodepage_t)(*(int*)((byte*)b + 36));
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails* CopyMessageDetails(AlnenorDeviceComm.CMessageDetails* b, AlnenorDeviceComm.CMessageDetails* source)
	{
		// fup copies the base part at offset 0, then each field is copied one by one up to offset
		// 36. Bytes 7, 23 and 33 to 35 are skipped. Returning b lets the copy be chained.
		fup((ATL.pp*)b, (ATL.pp*)source);
		*((byte*)b + 4) = *((byte*)source + 4);
		*((byte*)b + 5) = *((byte*)source + 5);
		*((byte*)b + 6) = *((byte*)source + 6);
		*(int*)((byte*)b + 8) = *(int*)((byte*)source + 8);
		*(int*)((byte*)b + 12) = *(int*)((byte*)source + 12);
		*(int*)((byte*)b + 16) = *(int*)((byte*)source + 16);
		*((byte*)b + 20) = *((byte*)source + 20);
		*((byte*)b + 21) = *((byte*)source + 21);
		*((byte*)b + 22) = *((byte*)source + 22);
		*(int*)((byte*)b + 24) = *(int*)((byte*)source + 24);
		*(int*)((byte*)b + 28) = *(int*)((byte*)source + 28);
		*((byte*)b + 32) = *((byte*)source + 32);
		*(int*)((byte*)b + 36) = *(int*)((byte*)source + 36);
		return b;
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails* GetReceivedFront(AlnenorDeviceComm.CAsyncParser* b)
	{
		// The received queue sits at offset 92 of the parser and the sending queue at 64. Each
		// returns its front record through evs.
		return evs((AlnenorDeviceComm.qw*)((byte*)b + 92));
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails* GetSendingFront(AlnenorDeviceComm.CAsyncParser* b)
	{
		return evs((AlnenorDeviceComm.qw*)((byte*)b + 64));
	}

	internal unsafe static int GetNumberErrors(AlnenorDeviceComm.CAsyncParser* b)
	{
		return *(int*)((byte*)b + 12);
	}

	internal unsafe static std.qx* ConstructQueue(std.qx* b)
	{
		evw((std.qy*)b);
		return b;
	}

	internal unsafe static void DestroyQueue(std.qx* b)
	{
		DestroyDequeStorage((std.qy*)b);
	}

	internal unsafe static void* DeleteMessageDetails(AlnenorDeviceComm.CMessageDetails* b, uint flags)
	{
		// Same delete pattern: fet always runs, and the 40-byte record is freed only when bit 0 of
		// flags is set.
		fet(b);
		if ((flags & 1u) != 0U)
		{
			uint _Size = 40u;
			delete((void*)b, _Size);
		}
		void* result = (void*)b;
		return result;
	}

	internal unsafe static int FinishMessage(AlnenorDeviceComm.CAsyncParser* b)
	{
		// The current record at offset 60 gets ffb(false) and ffa before being pushed onto the
		// received queue. After that the queue owns it.
		ffb((AlnenorDeviceComm.CMessageDetails*)*(int*)((byte*)b + 60), false);
		ffa((AlnenorDeviceComm.CMessageDetails*)*(int*)((byte*)b + 60));
		evt((AlnenorDeviceComm.qw*)((byte*)b + 92), (AlnenorDeviceComm.CMessageDetails*)(*(int*)((byte*)b + 60)));
		*(int*)((byte*)b + 60) = 0;
		*(int*)b = 0;
		return 512;
	}

	internal unsafe static ATL.pp* GetCurrentMessage(AlnenorDeviceComm.CAsyncParser* b)
	{
		// The record is created lazily and only when slot 60 is empty, so repeated calls return
		// the same record.
		if (*(int*)((byte*)b + 60) == 0)
		{
			AlnenorDeviceComm.CMessageDetails* ptr = (AlnenorDeviceComm.CMessageDetails*)@new(40u);
			AlnenorDeviceComm.CMessageDetails* cMessageDetails = null;
			try
			{
				if (ptr != null)
				{
					cMessageDetails = eut(ptr);
				}
			}
			catch
			{
				// If the constructor throws, the raw 40 bytes are freed before rethrowing, so
				// nothing leaks.
				delete((void*)ptr, 40u);
				throw;
			}
			*(int*)((byte*)b + 60) = (int)cMessageDetails;
			// The new record is sized from the expected length at offset 8, and the counter at 12
			// restarts at 0.
			ffk(cMessageDetails, *(int*)((byte*)b + 8));
			*(int*)((byte*)b + 12) = 0;
		}
		return (ATL.pp*)(*(int*)((byte*)b + 60));
	}

	internal unsafe static int AddReceived(AlnenorDeviceComm.CAsyncParser* b, byte* pReceived, int AddSize)
	{
		int result = 0;
		// Appends to the record at slot 60, so GetCurrentMessage must have run first.
		ffl((AlnenorDeviceComm.CMessageDetails*)*(int*)((byte*)b + 60), (sbyte*)pReceived, AddSize);
		int num = fua((ATL.ps*)*(int*)((byte*)b + 60));
		int num2 = *(int*)((byte*)b + 12);
		int num3 = *(int*)((byte*)b + 8);
		// Percent received, minus the counter at 12, must exceed 4 to report. With length 200: at
		// 10 bytes, 5 - 0 > 4, so it returns 256 and the counter becomes 4; at 12 bytes, 6 - 4 =
		// 2, so it returns 0. A zero length at offset 8 makes the division throw.
		if (num * 100 / num3 - num2 > 4)
		{
			result = 256;
			*(int*)((byte*)b + 12) = num2 + 4;
		}
		return result;
	}

	internal unsafe static uint GetMessageLength(AlnenorDeviceComm.CAsyncParser* b)
	{
		return *(uint*)((byte*)b + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool QueueReceived(AlnenorDeviceComm.CAsyncParser* b, byte* pReceived, uint Length)
	{
		// Builds a new 40-byte record straight from the bytes, freeing it if the constructor
		// throws, then tags it as type 5 and queues it.
		AlnenorDeviceComm.CMessageDetails* ptr = (AlnenorDeviceComm.CMessageDetails*)@new(40u);
		AlnenorDeviceComm.CMessageDetails* ptr2 = null;
		try
		{
			if (ptr != null)
			{
				ptr2 = eut(ptr, (sbyte*)pReceived, Length);
			}
		}
		catch
		{
			delete((void*)ptr, 40u);
			throw;
		}
		*(int*)((byte*)ptr2 + 16) = 5;
		evt((AlnenorDeviceComm.qw*)((byte*)b + 92), ptr2);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool QueueReceived(AlnenorDeviceComm.CAsyncParser* b, AlnenorDeviceComm.CMessageDetails* pReceivedMessage)
	{
		*(int*)((byte*)pReceivedMessage + 16) = 5;
		evt((AlnenorDeviceComm.qw*)((byte*)b + 92), pReceivedMessage);
		return true;
	}

	internal unsafe static void DestroyDequeStorage(std.qy* b)
	{
		// ewd runs before the 8-byte proxy at offset 0 is freed and its slot is cleared.
		ewd(b);
		std._Container_proxy* ptr = (std._Container_proxy*)(*(int*)b);
		*(int*)b = 0;
		uint _Size = 8u;
		delete((void*)ptr, _Size);
	}

	internal unsafe static uint GetQueueSize(AlnenorDeviceComm.qw* b)
	{
		return *(uint*)((byte*)b + 16);
	}

	internal unsafe static void PushQueue(std.qx* b, AlnenorDeviceComm.CMessageDetails** _Val)
	{
		exi((std.qy*)b, _Val);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsQueueEmpty(std.qx* b)
	{
		bool result = (byte)((*(int*)((byte*)b + 16) == 0) ? 1 : 0) != 0;
		return result;
	}

	internal unsafe static std.rb* GetDequeMap(std.qy* b)
	{
		return (std.rb*)b;
	}

	internal unsafe static std.rc* GetDequeAllocator(std.qy* b)
	{
		return (std.rc*)b;
	}

	internal unsafe static void PopQueue(std.qx* b)
	{
		PopFrontCount((std.qy*)b);
	}

	internal unsafe static uint GetQueueCount(std.qx* b)
	{
		return *(uint*)((byte*)b + 16);
	}

	internal unsafe static std.rc* GetAllocator(std.rd* b)
	{
		return (std.rc*)b;
	}

	internal unsafe static uint* GetMapSizePointer(std.qy* b)
	{
		return (uint*)((byte*)b + 8);
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails**** GetMapPointer(std.qy* b)
	{
		return (AlnenorDeviceComm.CMessageDetails****)((byte*)b + 4);
	}

	internal unsafe static void OrphanDeque(std.qy* b)
	{
	}

	internal unsafe static void PopBackCount(std.qy* b)
	{
		*(int*)((byte*)b + 16) = *(int*)((byte*)b + 16) + -1;
		// Removing from the back leaves the front offset alone unless the deque becomes empty.
		if (*(int*)((byte*)b + 16) == 0)
		{
			*(int*)((byte*)b + 12) = 0;
		}
	}

	internal unsafe static void PushDeque(std.qy* b, AlnenorDeviceComm.CMessageDetails** _Val)
	{
		exi(b, _Val);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDequeEmpty(std.qy* b)
	{
		bool result = (byte)((*(int*)((byte*)b + 16) == 0) ? 1 : 0) != 0;
		return result;
	}

	internal unsafe static uint* GetSizePointer(std.qy* b)
	{
		return (uint*)((byte*)b + 16);
	}

	internal unsafe static uint* GetSizeReference(std.qy* b)
	{
		return (uint*)((byte*)b + 16);
	}

	internal unsafe static uint* GetOffsetPointer(std.qy* b)
	{
		return (uint*)((byte*)b + 12);
	}

	internal unsafe static uint GetBlock(std.qy* b, uint _Off)
	{
		// Each block holds 4 elements, and masking with map size minus 1 wraps the block index.
		// For example, map size 8 and offset 37 give 9 & 7 = 1. The mask acts as a modulo only
		// when the map size is a power of two.
		return (uint)(*(int*)((byte*)b + 8) - 1) & (_Off >> 2);
	}

	/// <summary>
	/// Removing from the front advances the front offset. Example: count 3 and offset 5 become 2
	/// and 6. When the count reaches 0, the offset resets to 0.
	/// </summary>
	internal unsafe static void PopFrontCount(std.qy* b)
	{
		*(int*)((byte*)b + 16) = *(int*)((byte*)b + 16) + -1;
		if (*(int*)((byte*)b + 16) == 0)
		{
			*(int*)((byte*)b + 12) = 0;
		}
		else
		{
			*(int*)((byte*)b + 12) = *(int*)((byte*)b + 12) + 1;
		}
	}

	internal unsafe static uint GetDequeSize(std.qy* b)
	{
		return *(uint*)((byte*)b + 16);
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails** DereferenceIterator(std.rf* b)
	{
		return exa((std.rg*)b);
	}

	internal unsafe static uint GetMapBlock(std.rb* b, uint _Off)
	{
		return (uint)(*(int*)((byte*)b + 8) - 1) & (_Off >> 2);
	}

	internal unsafe static std.rb* GetMap(std.qy* b)
	{
		return (std.rb*)b;
	}

	/// <summary>
	/// The iterator records the deque pointer and the current front offset, so it starts at the
	/// first live element.
	/// </summary>
	internal unsafe static std.rf* BeginIterator(std.qy* b, std.rf* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 12);
		return h;
	}

	internal unsafe static std.rf* InitIterator(std.rf* b, uint offset, std._Container_base12* container)
	{
		*(int*)b = (int)container;
		*(int*)((byte*)b + 4) = (int)offset;
		return b;
	}

	internal unsafe static std.rg* InitConstIterator(std.rg* b, uint _Off, std._Container_base12* _Pdeque)
	{
		*(int*)b = (int)_Pdeque;
		*(int*)((byte*)b + 4) = (int)_Off;
		return b;
	}

	internal unsafe static std.hx* CopyAllocator(std.hx* b, std.rc* other)
	{
		return b;
	}

	/// <summary>
	/// Zeroes the five words: proxy, map, map size, offset and count.
	/// </summary>
	internal unsafe static std.rd* InitCompressedPair(std.rd* b, std._Zero_then_variadic_args_t tag)
	{
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)b + 8) = 0;
		*(int*)((byte*)b + 12) = 0;
		*(int*)((byte*)b + 16) = 0;
		return b;
	}

	internal unsafe static std.re* CopyMapAllocator(std.re* b, std.rc* other)
	{
		return b;
	}

	internal unsafe static void DestroyElement(AlnenorDeviceComm.CMessageDetails*** _Obj)
	{
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails** AddressOf(AlnenorDeviceComm.CMessageDetails** _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void DestroyElementAt(std.rc* allocator, AlnenorDeviceComm.CMessageDetails** _Ptr)
	{
	}

	internal unsafe static std.rb* ForwardMap(std.rb* _Val)
	{
		return _Val;
	}

	internal unsafe static std.rb* ClearMap(std.rb* b)
	{
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)b + 8) = 0;
		*(int*)((byte*)b + 12) = 0;
		*(int*)((byte*)b + 16) = 0;
		return b;
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails** AllocateElements(std.rc* b, uint _Count)
	{
		// The limit 1073741823 is the largest count whose byte size, count * 4, still fits in a
		// uint: 4294967292.
		if (_Count > 1073741823u)
		{
			dkf();
		}
		uint num = _Count * 4u;
		void* result;
		// Requests of 4096 bytes or more go through djs, smaller ones through @new, and a zero
		// count returns null. For example, 1024 pointers take djs, while 3 take 12 bytes from
		// @new.
		if (num >= 4096u)
		{
			result = djs(num);
		}
		else if (num != 0u)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (AlnenorDeviceComm.CMessageDetails**)result;
	}

	internal unsafe static std.rc* GetElementAllocator(std.rc* b)
	{
		return b;
	}

	internal unsafe static uint MaxDequeSize(std.qy* b)
	{
		return 1073741823u;
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails*** AllocateMap(std.re* b, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			dkf();
		}
		// Same sizing and allocation split as AllocateElements, applied to map slots.
		uint num = _Count * 4u;
		void* result;
		if (num >= 4096u)
		{
			result = djs(num);
		}
		else if (num != 0u)
		{
			result = @new(num);
		}
		else
		{
			result = null;
		}
		return (AlnenorDeviceComm.CMessageDetails***)result;
	}

	internal unsafe static std.rc* GetPairAllocator(std.qy* b)
	{
		return (std.rc*)b;
	}

	internal unsafe static uint MaxAllocatorSize(std.rc* allocator)
	{
		return 1073741823u;
	}

	internal unsafe static std.rc* GetRebindAllocator(std.rd* b)
	{
		return (std.rc*)b;
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails** ForwardPointer(AlnenorDeviceComm.CMessageDetails** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructElement(std.rc* allocator, AlnenorDeviceComm.CMessageDetails** _Ptr, AlnenorDeviceComm.CMessageDetails** b)
	{
		*_Ptr = *b;
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails*** CopyMemoryRange(AlnenorDeviceComm.CMessageDetails*** _First, AlnenorDeviceComm.CMessageDetails*** _Last, AlnenorDeviceComm.CMessageDetails*** _Dest)
	{
		// The byte length is taken from the pointer difference. memmove allows the source and
		// destination to overlap.
		uint num = (uint)((byte*)_Last - (byte*)_First);
		memmove((void*)_Dest, (void*)_First, num);
		// Returns the end of the written range. For example, 3 pointers copy 12 bytes, so the
		// result is _Dest + 12.
		return (AlnenorDeviceComm.CMessageDetails***)((byte*)_Dest + num);
	}

	internal unsafe static AlnenorDeviceComm.CMessageDetails*** GetIteratorPointer(AlnenorDeviceComm.CMessageDetails**** _It)
	{
		return *_It;
	}

	internal unsafe static int IteratorDistance(AlnenorDeviceComm.CMessageDetails**** _First, AlnenorDeviceComm.CMessageDetails**** _Last)
	{
		// Dividing the byte difference by 4 gives a count of pointers. For example, 0x1010 -
		// 0x1000 = 16 bytes is 4 elements.
		return (*(int*)_Last - *(int*)_First) >> 2;
	}
}
