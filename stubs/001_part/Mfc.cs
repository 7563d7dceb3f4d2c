// Stand-in for the MFC members the fragment calls: module state and DLL start-up, the Afx
// exception throwers, dialog data exchange and CWnd/CDialog/CComboBox/CMenu calls, CWinApp,
// CArchive Read/Write, CPlex, CMap::operator[], CSingleLock/CMutex and RUNTIME_CLASS. No window,
// dialog or cursor exists here: window calls answer as MFC does over a window that isn't there.
// The exceptions MFC throws become managed exceptions.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	private static int afxModuleState;
	private static int afxClassWnd;
	private static int afxClassDialog;
	private static int afxClassWinThread;

	/// <summary>
	/// AFX_MODULE_STATE reduced to what is read here: m_pCurrentWinApp +4, m_hCurrentInstanceHandle
	/// +8, m_hCurrentResourceHandle +12. Made zeroed once; no CWinApp is constructed and no Windows
	/// module is loaded here, so all three stay null.
	/// </summary>
	internal static unsafe void* AfxGetModuleState()
	{
		if (afxModuleState == 0)
			afxModuleState = (int)HeapAlloc(null, 8u, 16u);
		return (void*)afxModuleState;
	}

	internal static unsafe HINSTANCE__* AfxGetInstanceHandleHelper()
	{
		return (HINSTANCE__*)*(int*)((byte*)AfxGetModuleState() + 8);
	}

	/// <summary>
	/// No extension DLL is loaded, so the search ends at the module's resource handle.
	/// </summary>
	internal static unsafe HINSTANCE__* AfxFindResourceHandle(char* lpszName, char* lpszType)
	{
		return (HINSTANCE__*)*(int*)((byte*)AfxGetModuleState() + 12);
	}

	/// <summary>
	/// The library is a DLL.
	/// </summary>
	internal static int AfxIsModuleDll()
	{
		return 1;
	}

	internal static unsafe int InternalDllMain(HINSTANCE__* hInstance, uint dwReason, void* lpReserved)
	{
		return 1;
	}

	internal static unsafe int RawDllMain(HINSTANCE__* hInstance, uint dwReason, void* lpReserved)
	{
		return 1;
	}

	/// <summary>
	/// The cause (CArchiveException: 3 is endOfFile, 8 bufferFull) is in the message.
	/// </summary>
	internal static unsafe void AfxThrowArchiveException(int cause, char* lpszArchiveName)
	{
		throw new InvalidOperationException("CArchiveException cause " + cause + (lpszArchiveName != null ? " " + new string(lpszArchiveName) : ""));
	}

	internal static void AfxThrowInvalidArgException()
	{
		throw new ArgumentException("CInvalidArgException");
	}

	internal static void AfxThrowMemoryException()
	{
		throw new OutOfMemoryException();
	}

	internal static void AfxThrowOleException(int sc)
	{
		throw new COMException("COleException", sc);
	}

	// Dialog data exchange (CDataExchange: m_bSaveAndValidate +0, m_pDlgWnd +4). The dialog has no
	// controls, so saving leaves each value unchanged and loading shows nothing.
	internal static unsafe void DDX_Text(CDataExchange* pDX, int nIDC, ATL.et* value)
	{
	}

	internal static unsafe void DDX_Text(CDataExchange* pDX, int nIDC, int* value)
	{
	}

	internal static unsafe void DDX_Text(CDataExchange* pDX, int nIDC, double* value)
	{
	}

	internal static unsafe void DDX_CBString(CDataExchange* pDX, int nIDC, ATL.et* value)
	{
	}

	internal static unsafe void DDX_Check(CDataExchange* pDX, int nIDC, int* value)
	{
	}

	internal static unsafe void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
	{
	}

	/// <summary>
	/// CWnd::UpdateData: FALSE, since m_hWnd (+32) is never a window here.
	/// </summary>
	internal static unsafe int frc(CWnd* b, int bSaveAndValidate)
	{
		return 0;
	}

	/// <summary>
	/// CDialog::OnOK: the dialog ends only when UpdateData(TRUE) succeeds, which it doesn't here.
	/// </summary>
	internal static unsafe void frb(CDialog* b)
	{
		frc((CWnd*)b, 1);
	}

	/// <summary>
	/// CDialog::OnInitDialog: loads the controls through UpdateData(FALSE) and asks for the default focus.
	/// </summary>
	internal static unsafe int frs(CDialog* b)
	{
		frc((CWnd*)b, 0);
		return 1;
	}

	/// <summary>
	/// ShowWindow and EnableWindow on a missing window: 0 (it wasn't visible, wasn't disabled).
	/// </summary>
	internal static unsafe int fsa(CWnd* b, int nCmdShow)
	{
		return 0;
	}

	internal static unsafe int fsb(CWnd* b, int bEnable)
	{
		return 0;
	}

	/// <summary>
	/// CComboBox::GetLBText(nIndex, CString&amp;): with no list, the text length is 0, so the string
	/// is emptied.
	/// </summary>
	internal static unsafe void fsc(CComboBox* b, int nIndex, ATL.et* rString)
	{
		AtlPrepareWrite(rString, 0, 2);
		AtlSetLength(rString, 0, 2);
	}

	/// <summary>
	/// ~CWnd: there is no window to destroy.
	/// </summary>
	internal static unsafe void fsw(CWnd* b)
	{
	}

	/// <summary>
	/// CWnd::FromHandle: null for null, else a temporary zeroed CWnd in the arena holding the
	/// handle at +32.
	/// </summary>
	internal static unsafe CWnd* fsy(HWND__* hWnd)
	{
		if (hWnd == null)
			return null;
		CWnd* wnd = (CWnd*)HeapAlloc(null, 8u, 84u);
		*(int*)((byte*)wnd + 32) = (int)hWnd;
		return wnd;
	}

	/// <summary>
	/// CMenu::FromHandle: null for null, else a temporary zeroed CMenu in the arena holding the
	/// handle at +4.
	/// </summary>
	internal static unsafe CMenu* ftb(HMENU__* hMenu)
	{
		if (hMenu == null)
			return null;
		CMenu* menu = (CMenu*)HeapAlloc(null, 8u, 8u);
		*(int*)((byte*)menu + 4) = (int)hMenu;
		return menu;
	}

	/// <summary>
	/// CWinApp::BeginWaitCursor: there is no cursor to show.
	/// </summary>
	internal static unsafe void frg(CWinApp* b)
	{
	}

	internal static unsafe int fvq(CWinApp* b)
	{
		return 1;
	}

	/// <summary>
	/// ~CWinApp frees the strings it owns: the app name (+80), registry key (+88) and profile name
	/// (+108) that SetRegistryKey (fnt) duplicates.
	/// </summary>
	internal static unsafe void fvr(CWinApp* b)
	{
		free((void*)*(int*)((byte*)b + 80));
		free((void*)*(int*)((byte*)b + 88));
		free((void*)*(int*)((byte*)b + 108));
		*(int*)((byte*)b + 80) = 0;
		*(int*)((byte*)b + 88) = 0;
		*(int*)((byte*)b + 108) = 0;
	}

	/// <summary>
	/// RUNTIME_CLASS(CWnd), (CDialog) and (CWinThread): one zeroed 28-byte CRuntimeClass block each,
	/// made once in the arena; the callers only pass the pointer on.
	/// </summary>
	private static unsafe CRuntimeClass* AfxRuntimeClass(ref int block)
	{
		if (block == 0)
			block = (int)HeapAlloc(null, 8u, 28u);
		return (CRuntimeClass*)block;
	}

	internal static unsafe CRuntimeClass* fsz()
	{
		return AfxRuntimeClass(ref afxClassWnd);
	}

	internal static unsafe CRuntimeClass* ftu()
	{
		return AfxRuntimeClass(ref afxClassDialog);
	}

	internal static unsafe CRuntimeClass* frz()
	{
		return AfxRuntimeClass(ref afxClassWinThread);
	}

	/// <summary>
	/// CArchive::Read over the archive's buffer (m_lpBufCur +36, m_lpBufMax +40). No file stands
	/// behind it, so a read stops at the buffer's end and returns the bytes it got.
	/// </summary>
	internal static unsafe uint fsg(CArchive* ar, void* lpBuf, uint nMax)
	{
		byte* cur = (byte*)*(int*)((byte*)ar + 36);
		uint n = Math.Min(nMax, (uint)(*(int*)((byte*)ar + 40) - (int)cur));
		memmove(lpBuf, cur, n);
		*(int*)((byte*)ar + 36) = (int)(cur + n);
		return n;
	}

	/// <summary>
	/// CArchive::Write into the archive's buffer; with no file to flush to, a write past m_lpBufMax
	/// throws bufferFull (8) and writes nothing.
	/// </summary>
	internal static unsafe void fsh(CArchive* ar, void* lpBuf, uint nMax)
	{
		byte* cur = (byte*)*(int*)((byte*)ar + 36);
		if (nMax > (uint)(*(int*)((byte*)ar + 40) - (int)cur))
			AfxThrowArchiveException(8, null);
		memmove(cur, lpBuf, nMax);
		*(int*)((byte*)ar + 36) = (int)(cur + nMax);
	}

	/// <summary>
	/// CPlex::FreeDataChain: frees each block along the pNext chain (first field).
	/// </summary>
	internal static unsafe void fsk(CPlex* p)
	{
		while (p != null)
		{
			CPlex* next = (CPlex*)*(int*)p;
			delete(p);
			p = next;
		}
	}

	/// <summary>
	/// CMap&lt;CString, LPCTSTR, CFakeBaud2, CFakeBaud2&amp;&gt;::operator[]. The map: m_pHashTable +4,
	/// m_nHashTableSize +8, m_nCount +12, m_pFreeList +16, m_pBlocks +20, m_nBlockSize +24. An
	/// association is 64 bytes: key +0, value +8, pNext +56, nHashValue +60. The key hashes as
	/// h = h * 33 + ch and matches through dqb. A missing key gets a zeroed association from the
	/// free list (refilled a CPlex block of m_nBlockSize at a time), its key copied and its value
	/// zeroed, at the head of its bucket.
	/// </summary>
	internal static unsafe CFakeBaud2* dpk(ku* b, char* key)
	{
		uint nHashValue = 0;
		for (char* p = key; *p != '\0'; p++)
			nHashValue = (nHashValue << 5) + nHashValue + *p;
		uint nHashBucket = nHashValue % *(uint*)((byte*)b + 8);
		int* table = (int*)*(int*)((byte*)b + 4);
		if (table != null)
		{
			for (byte* a = (byte*)table[nHashBucket]; a != null; a = (byte*)*(int*)(a + 56))
			{
				if (*(uint*)(a + 60) == nHashValue && dqb((ATL.et*)a, &key) != 0)
					return (CFakeBaud2*)(a + 8);
			}
		}
		else
		{
			table = (int*)HeapAlloc(null, 8u, *(uint*)((byte*)b + 8) * 4u);
			*(int*)((byte*)b + 4) = (int)table;
		}
		if (*(int*)((byte*)b + 16) == 0)
		{
			int nBlockSize = *(int*)((byte*)b + 24);
			CPlex* block = (CPlex*)@new((uint)(8 + nBlockSize * 64));
			*(int*)block = *(int*)((byte*)b + 20);
			*(int*)((byte*)b + 20) = (int)block;
			for (int i = nBlockSize - 1; i >= 0; i--)
			{
				byte* free = (byte*)dqc(block) + i * 64;
				*(int*)(free + 56) = *(int*)((byte*)b + 16);
				*(int*)((byte*)b + 16) = (int)free;
			}
		}
		byte* assoc = (byte*)*(int*)((byte*)b + 16);
		*(int*)((byte*)b + 16) = *(int*)(assoc + 56);
		*(int*)((byte*)b + 12) += 1;
		for (int i = 0; i < 56; i++)
			assoc[i] = 0;
		AtlStringInit(assoc, key, 2);
		*(uint*)(assoc + 60) = nHashValue;
		*(int*)(assoc + 56) = table[nHashBucket];
		table[nHashBucket] = (int)assoc;
		return (CFakeBaud2*)(assoc + 8);
	}

	/// <summary>
	/// CSingleLock(pObject, bInitialLock): m_pObject +0, m_hObject +4 (the object's handle, at its
	/// +4), m_bAcquired +8. The callers never ask for the initial lock, so nothing is locked.
	/// </summary>
	internal static unsafe CSingleLock* ftt(CSingleLock* b, CSyncObject* pObject, int bInitialLock)
	{
		*(int*)b = (int)pObject;
		*(int*)((byte*)b + 4) = *(int*)((byte*)pObject + 4);
		*(int*)((byte*)b + 8) = 0;
		return b;
	}

	/// <summary>
	/// ~CSingleLock unlocks only what it acquired, and ftt acquires nothing.
	/// </summary>
	internal static unsafe void fts(CSingleLock* b)
	{
	}

	/// <summary>
	/// ~CMutex (~CSyncObject): closes the handle at +4 if there is one.
	/// </summary>
	internal static unsafe void ftq(CMutex* b)
	{
		if (*(int*)((byte*)b + 4) != 0)
			CloseHandle((void*)*(int*)((byte*)b + 4));
		*(int*)((byte*)b + 4) = 0;
	}
}
