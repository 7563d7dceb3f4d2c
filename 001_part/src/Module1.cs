/*
 * Static helpers that work on native structures through raw pointers and fixed byte offsets. They
 * cover a pair of Win32 events stored as 32-bit handles, flag bytes and an embedded DCB, bit tests
 * on a 32-bit word of port details, MFC dialog data exchange and window enabling, and small
 * history and container helpers. Each container helper reads offset 8 as a count whose value minus
 * one masks a shifted offset, offset 12 as a start position and offset 16 as an element count. The
 * event pair must be created by bvx before any signal or wait call and closed once by bvy.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Creates two events with bManualReset 0 and bInitialState 0, so both are auto-reset and start
	/// nonsignaled. Their handles are stored as 32-bit ints at offsets 0 and 4, the slots every
	/// other CActionEvent helper here reads.
	/// </summary>
	internal static unsafe CActionEvent* bvx(CActionEvent* b)
	{
		*(int*)b = (int)CreateEventW(null, 0, 0, null);
		*(int*)((byte*)b + 4) = (int)CreateEventW(null, 0, 0, null);
		return b;
	}

	/// <summary>
	/// Closes both handles created by bvx. The slots are not zeroed, so calling this twice passes
	/// stale handles to CloseHandle.
	/// </summary>
	internal static unsafe void bvy(CActionEvent* b)
	{
		CloseHandle((void*)*(int*)b);
		CloseHandle((void*)*(int*)((byte*)b + 4));
	}

	/// <summary>
	/// Returns both events to nonsignaled, discarding any signal that no waiter has consumed.
	/// </summary>
	internal static unsafe void bvz(CActionEvent* b)
	{
		ResetEvent(*(int*)b);
		ResetEvent(*(int*)((byte*)b + 4));
	}

	/// <summary>
	/// Clears the second event before signaling the first. A signal left over on the second event
	/// therefore cannot satisfy a later bwd wait that follows this call.
	/// </summary>
	internal static unsafe void bwa(CActionEvent* b)
	{
		ResetEvent(*(int*)((byte*)b + 4));
		SetEvent(*(int*)b);
	}

	/// <summary>
	/// Waits on the first event, which bwa sets. Because the event is auto-reset, a successful wait
	/// also clears it, so each bwa wakes one wait.
	/// </summary>
	internal static unsafe uint bwb(CActionEvent* b, uint dwMilliseconds)
	{
		return WaitForSingleObject(*(int*)b, dwMilliseconds);
	}

	/// <summary>
	/// Signals the second event, which bwd waits on.
	/// </summary>
	internal static unsafe void bwc(CActionEvent* b)
	{
		SetEvent(*(int*)((byte*)b + 4));
	}

	/// <summary>
	/// Waits on the second event for up to dwMilliseconds and returns the WaitForSingleObject
	/// result code unchanged.
	/// </summary>
	internal static unsafe uint bwd(CActionEvent* b, uint dwMilliseconds)
	{
		return WaitForSingleObject(*(int*)((byte*)b + 4), dwMilliseconds);
	}

	/// <summary>
	/// Returns the address of the DCB embedded at offset 36, not a copy, so writes through the
	/// result change the CDcb itself.
	/// </summary>
	internal static unsafe _DCB* bwe(CDcb* b)
	{
		return (_DCB*)((byte*)b + 36);
	}

	/// <summary>
	/// Reads the flag byte at offset 77; any nonzero value counts as true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bwv(CDcb* b)
	{
		return *((byte*)b + 77) != 0;
	}

	internal static unsafe void bwv(CDcb* b, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(bool*)((byte*)b + 77) = value;
	}

	/// <summary>
	/// Reads the neighbouring flag byte at offset 76, which the bww setter writes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool bww(CDcb* b)
	{
		return *((byte*)b + 76) != 0;
	}

	internal static unsafe void bww(CDcb* b, [MarshalAs(UnmanagedType.U1)] bool val)
	{
		*(bool*)((byte*)b + 76) = val;
	}

	/// <summary>
	/// Reads the 32-bit pointer stored at offset 88 and returns it as the port; it may be null if
	/// nothing was stored there.
	/// </summary>
	internal static unsafe CPort* bwz(CPortMan* b)
	{
		return (CPort*)*(int*)((byte*)b + 88);
	}

	/// <summary>
	/// Forwards to enp with zero for the second and third arguments and true for the last.
	/// </summary>
	internal static unsafe void bxb(CPortMan* b)
	{
		enp(b, 0, 0u, 0u, true);
	}

	/// <summary>
	/// Binds check-box control 14101 to the int at offset 172, the same field bxj later reads.
	/// </summary>
	internal static unsafe void bxf(CAdvancedCommPortDlg* b, CDataExchange* pDX)
	{
		DDX_Check(pDX, 14101, (int*)((byte*)b + 172));
	}

	internal static unsafe AFX_MSGMAP* bxg(CAdvancedCommPortDlg* b)
	{
		return bxh();
	}

	/// <summary>
	/// frb runs first, so any value it stores at offset 172 is what epj receives; any nonzero value
	/// enables.
	/// </summary>
	internal static unsafe void bxj(CAdvancedCommPortDlg* b)
	{
		frb((CDialog*)b);
		bool enable;
		enable = *(int*)((byte*)b + 172) != 0;
		epj(enable);
	}

	/// <summary>
	/// Narrows the template ID to 16 bits before delegating, so 0x12345 is passed on as 0x2345.
	/// </summary>
	internal static unsafe int bxp(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
	{
		return bxp(b, (ushort)nIDTemplate, pParentWnd);
	}

	/// <summary>
	/// The window handle is read from offset 32 of the CWnd; 1 enables the window.
	/// </summary>
	internal static unsafe void bxq(CWnd* b)
	{
		EnableWindow((HWND__*)*(int*)((byte*)b + 32), 1);
	}

	/// <summary>
	/// Same handle as bxq; passing 0 disables the window.
	/// </summary>
	internal static unsafe void bxr(CWnd* b)
	{
		EnableWindow((HWND__*)*(int*)((byte*)b + 32), 0);
	}

	internal static unsafe void bxs(CObject* b, CDumpContext* dc)
	{
	}

	internal static unsafe void bxt(CObject* b)
	{
	}

	internal static unsafe void bxu(CObject* b, CArchive* ar)
	{
	}

	internal static unsafe void delete(void* pointer, void* where, e.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Placement form: it allocates nothing, ignores size and returns where as the object address.
	/// </summary>
	internal static unsafe void* @new(uint size, void* where, e.__clr_placement_new_t tag)
	{
		return where;
	}

	/// <summary>
	/// The current application object is the pointer held at offset 4 of the module state.
	/// </summary>
	internal static unsafe CWinApp* AfxGetApp()
	{
		return (CWinApp*)*(int*)((byte*)AfxGetModuleState() + 4);
	}

	/// <summary>
	/// Passes the application object, read the same way as in AfxGetApp, to frg and returns b
	/// without touching it.
	/// </summary>
	internal static unsafe CWaitCursor* bxw(CWaitCursor* b)
	{
		frg((CWinApp*)*(int*)((byte*)AfxGetModuleState() + 4));
		return b;
	}

	internal static unsafe void bxx(CWnd* b, CDataExchange* pDX)
	{
	}

	internal static unsafe void bxy(void* p)
	{
		delete(p);
	}

	internal static unsafe void byc(CPort* b)
	{
	}

	/// <summary>
	/// Reads the int type field at offset 156, which byg writes.
	/// </summary>
	internal static unsafe int byf(CPort* b)
	{
		return *(int*)((byte*)b + 156);
	}

	internal static unsafe void byg(CPort* b, int type)
	{
		*(int*)((byte*)b + 156) = type;
	}

	/// <summary>
	/// Returns b without copying anything from other.
	/// </summary>
	[SpecialName]
	internal static unsafe std.ga* byi(std.ga* b, std.ga* other)
	{
		return b;
	}

	/// <summary>
	/// Subtracts one before calling frn and adds one after. With value 0 the uint subtraction wraps
	/// in an unchecked context and 4294967295 is passed to frn.
	/// </summary>
	internal static uint byj(uint value)
	{
		return frn(value - 1u) + 1u;
	}

	internal static unsafe void byn(gc* b)
	{
		cjc((std.gb*)b);
	}

	/// <summary>
	/// The guard skips chp and cje when assigning an object to itself. The int at offset 20 is
	/// copied in every case.
	/// </summary>
	internal static unsafe gc* byo(gc* b, gc* other)
	{
		if (b != other)
		{
			chp((std.gb*)b);
			cje((std.gb*)b, (std.gb*)other);
		}
		*(int*)((byte*)b + 20) = *(int*)((byte*)other + 20);
		return b;
	}

	internal static unsafe void byr(gd* b)
	{
		cjc((std.gb*)b);
	}

	/// <summary>
	/// Copies the base part through byo, then the 16-bit field at offset 24, which that base copy
	/// does not include.
	/// </summary>
	internal static unsafe gd* bys(gd* b, gd* other)
	{
		byo((gc*)b, (gc*)other);
		*(ushort*)((byte*)b + 24) = *(ushort*)((byte*)other + 24);
		return b;
	}

	/// <summary>
	/// Same as bys, but the base part goes through fxn instead of byo.
	/// </summary>
	internal static unsafe gd* fxp(gd* b, gd* other)
	{
		fxn((gc*)b, (gc*)other);
		*(ushort*)((byte*)b + 24) = *(ushort*)((byte*)other + 24);
		return b;
	}

	internal static unsafe void byu(CWordHistory* b)
	{
		cjc((std.gb*)b);
	}

	/// <summary>
	/// Treats the word history as a gd-layout object: fxn copies the base part, then the 16-bit
	/// field at offset 24 is copied.
	/// </summary>
	internal static unsafe CWordHistory* byv(CWordHistory* b, CWordHistory* other)
	{
		fxn((gc*)b, (gc*)other);
		*(ushort*)((byte*)b + 24) = *(ushort*)((byte*)other + 24);
		return b;
	}

	/// <summary>
	/// Twin of byv whose base copy goes through byo.
	/// </summary>
	internal static unsafe CWordHistory* fxr(CWordHistory* b, CWordHistory* other)
	{
		byo((gc*)b, (gc*)other);
		*(ushort*)((byte*)b + 24) = *(ushort*)((byte*)other + 24);
		return b;
	}

	internal static unsafe void bza(gf* b)
	{
		cgn((std.ge*)b);
	}

	/// <summary>
	/// Same pattern as byo: cfa and cgp are skipped on self-assignment, and the int at offset 20 is
	/// always copied.
	/// </summary>
	internal static unsafe gf* bzb(gf* b, gf* other)
	{
		if (b != other)
		{
			cfa((std.ge*)b);
			cgp((std.ge*)b, (std.ge*)other);
		}
		*(int*)((byte*)b + 20) = *(int*)((byte*)other + 20);
		return b;
	}

	internal static unsafe void bze(gg* b)
	{
		cgn((std.ge*)b);
	}

	/// <summary>
	/// Chains to bzb for the base part, then copies the 32-bit field at offset 24.
	/// </summary>
	internal static unsafe gg* bzf(gg* b, gg* other)
	{
		bzb((gf*)b, (gf*)other);
		*(int*)((byte*)b + 24) = *(int*)((byte*)other + 24);
		return b;
	}

	internal static unsafe gg* fxv(gg* b, gg* other)
	{
		fxt((gf*)b, (gf*)other);
		*(int*)((byte*)b + 24) = *(int*)((byte*)other + 24);
		return b;
	}

	internal static unsafe void bzh(CUIntHistory* b)
	{
		cgn((std.ge*)b);
	}

	/// <summary>
	/// The uint history shares the gg layout; fxt copies the base part, then the int at offset 24
	/// is copied.
	/// </summary>
	internal static unsafe CUIntHistory* bzi(CUIntHistory* b, CUIntHistory* other)
	{
		fxt((gf*)b, (gf*)other);
		*(int*)((byte*)b + 24) = *(int*)((byte*)other + 24);
		return b;
	}

	internal static unsafe CUIntHistory* fxx(CUIntHistory* b, CUIntHistory* other)
	{
		bzb((gf*)b, (gf*)other);
		*(int*)((byte*)b + 24) = *(int*)((byte*)other + 24);
		return b;
	}

	/// <summary>
	/// Forwards to bzm unchanged; ClearFirst and UpdateCurent keep their meaning there.
	/// </summary>
	internal static unsafe void fxy(CStringHistory* b, CComboBox* box, [MarshalAs(UnmanagedType.U1)] bool ClearFirst, [MarshalAs(UnmanagedType.U1)] bool UpdateCurent)
	{
		bzm(b, box, ClearFirst, UpdateCurent);
	}

	internal static unsafe void bzo(CStringHistory* b, CComboBox* box)
	{
		fya(b, box);
	}

	internal static unsafe void fxz(CStringHistory* b, CListBox* box, [MarshalAs(UnmanagedType.U1)] bool ClearFirst, [MarshalAs(UnmanagedType.U1)] bool UpdateCurent)
	{
		bzn(b, box, ClearFirst, UpdateCurent);
	}

	internal static unsafe void bzp(CStringHistory* b, CListBox* box)
	{
		fyb(b, box);
	}

	internal static unsafe void bzs(gi* b)
	{
		cdy((std.gh*)b);
	}

	/// <summary>
	/// Self-assignment guard around ccl and cea, then the int at offset 20 is copied.
	/// </summary>
	internal static unsafe gi* bzt(gi* b, gi* other)
	{
		if (b != other)
		{
			ccl((std.gh*)b);
			cea((std.gh*)b, (std.gh*)other);
		}
		*(int*)((byte*)b + 20) = *(int*)((byte*)other + 20);
		return b;
	}

	internal static unsafe void bzv(CStringHistory* b)
	{
		cdy((std.gh*)b);
	}

	/// <summary>
	/// Only the gi base part is assigned through fyd; no extra field is copied here.
	/// </summary>
	internal static unsafe CStringHistory* bzw(CStringHistory* b, CStringHistory* other)
	{
		fyd((gi*)b, (gi*)other);
		return b;
	}

	internal static unsafe CStringHistory* fyf(CStringHistory* b, CStringHistory* other)
	{
		bzt((gi*)b, (gi*)other);
		return b;
	}

	internal static unsafe void bzy(std.gj* b)
	{
	}

	internal static unsafe void caa(CDeviceInfo* b)
	{
	}

	/// <summary>
	/// Bit 1 of flags decides whether to free, and bit 4 picks the sized delete. Flags 5 calls
	/// delete(b, 4u), flags 1 calls delete(b), and flags 0 frees nothing. b is returned in every
	/// case, including after it has been freed.
	/// </summary>
	internal static unsafe void* cab(CDeviceInfo* b, uint flags)
	{
		if ((flags & 1u) != 0)
		{
			if ((flags & 4u) != 0)
			{
				delete(b, 4u);
			}
			else
			{
				delete(b);
			}
		}
		return b;
	}

	/// <summary>
	/// Returns the whole 32-bit capability word at offset 52 that the following bit tests read.
	/// </summary>
	internal static unsafe uint cad(CPortDetails* b)
	{
		return (uint)*(int*)((byte*)b + 52);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cae(CPortDetails* b, uint mask)
	{
		return ((uint)*(int*)((byte*)b + 52) & mask) != 0;
	}

	/// <summary>
	/// Tests bit 5 alone; word 0x20 gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool caf(CPortDetails* b)
	{
		return ((uint)*(int*)((byte*)b + 52) >> 5 & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cag(CPortDetails* b)
	{
		return ((uint)*(int*)((byte*)b + 52) >> 3 & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cah(CPortDetails* b)
	{
		return ((uint)*(int*)((byte*)b + 52) >> 1 & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cai(CPortDetails* b)
	{
		return ((uint)*(int*)((byte*)b + 52) >> 2 & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool caj(CPortDetails* b)
	{
		return ((uint)*(int*)((byte*)b + 52) >> 16 & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cak(CPortDetails* b)
	{
		return ((uint)*(int*)((byte*)b + 52) >> 19 & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cal(CPortDetails* b)
	{
		// Inverted test: true when bit 22 is clear. Word 0x00400000 gives false, and 0 gives true.
		return (~((uint)*(int*)((byte*)b + 52) >> 22) & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cam(CPortDetails* b)
	{
		return ((uint)*(int*)((byte*)b + 52) >> 23 & 1) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool can(CPortDetails* b)
	{
		// True if bit 1 or bit 29 is set, for example 0x00000002 or 0x20000000.
		return ((uint)*(int*)((byte*)b + 52) & 0x20000002u) != 0;
	}

	/// <summary>
	/// Unsigned 16-bit field at offset 48; caq reads the one right after it at 50.
	/// </summary>
	internal static unsafe ushort cap(CPortDetails* b)
	{
		return *(ushort*)((byte*)b + 48);
	}

	internal static unsafe ushort caq(CPortDetails* b)
	{
		return *(ushort*)((byte*)b + 50);
	}

	/// <summary>
	/// True if any bit of val is set in the int at offset 72.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cav(CMapStringToPort* b, Quirks val)
	{
		return (*(int*)((byte*)b + 72) & (int)val) != 0;
	}

	/// <summary>
	/// Overwrites the whole field at offset 72 with val rather than adding bits, so any flags set
	/// earlier are lost.
	/// </summary>
	internal static unsafe void caw(CMapStringToPort* b, Quirks val)
	{
		*(int*)((byte*)b + 72) = (int)val;
	}

	internal static unsafe uint caz(CMapStringToPort* b)
	{
		return (uint)*(int*)((byte*)b + 76);
	}

	internal static unsafe void cba(CMapStringToPort* b, uint mask)
	{
		*(int*)((byte*)b + 76) = (int)mask;
	}

	/// <summary>
	/// Attaches control 13019 to the combo box embedded at offset 168, which cbj, cbk, cbl and cbm
	/// all use.
	/// </summary>
	internal static unsafe void cbg(CAdvancedPortHideDlg* b, CDataExchange* pDX)
	{
		DDX_Control(pDX, 13019, (CWnd*)((byte*)b + 168));
	}

	internal static unsafe AFX_MSGMAP* cbh(CAdvancedPortHideDlg* b)
	{
		return cbi();
	}

	/// <summary>
	/// Runs frs before filling the combo through emq, and always returns 1.
	/// </summary>
	internal static unsafe int cbj(CAdvancedPortHideDlg* b)
	{
		frs((CDialog*)b);
		emq((CComboBox*)((byte*)b + 168));
		return 1;
	}

	internal static unsafe void cbk(CAdvancedPortHideDlg* b)
	{
		emr((CComboBox*)((byte*)b + 168));
	}

	/// <summary>
	/// Offset 200 is the combo at 168 plus 32, the CWnd handle offset used by bxq. The message
	/// therefore goes to that combo box before emr runs.
	/// </summary>
	internal static unsafe void cbl(CAdvancedPortHideDlg* b)
	{
		SendMessageW(*(int*)((byte*)b + 200), 331u, 0u, 0);
		emr((CComboBox*)((byte*)b + 168));
	}

	/// <summary>
	/// emr runs on the combo before frb is called on the dialog.
	/// </summary>
	internal static unsafe void cbm(CAdvancedPortHideDlg* b)
	{
		emr((CComboBox*)((byte*)b + 168));
		frb((CDialog*)b);
	}

	internal static unsafe std.gp* cbr(std.gn* b, std.gp* result, std.gm* value)
	{
		crs(b, result, value);
		return result;
	}

	/// <summary>
	/// Compares only the position ints at offset 8, so two positions on different owners can still
	/// compare equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cbs(std.gj* b, std.gj* _Right)
	{
		return *(int*)((byte*)b + 8) != *(int*)((byte*)_Right + 8);
	}

	/// <summary>
	/// Advances the position at offset 8 by one and returns the same object.
	/// </summary>
	internal static unsafe std.gj* cbt(std.gj* b)
	{
		*(int*)((byte*)b + 8) = *(int*)((byte*)b + 8) + 1;
		return b;
	}

	internal static unsafe uint cbv(gi* b)
	{
		return (uint)*(int*)((byte*)b + 16);
	}

	/// <summary>
	/// Count minus one; a count of 0 wraps to 4294967295.
	/// </summary>
	internal static unsafe uint cbw(gi* b)
	{
		return (uint)(*(int*)((byte*)b + 16) - 1);
	}

	internal static unsafe void cbz(gi* b)
	{
		ccl((std.gh*)b);
	}

	/// <summary>
	/// The accessors from here on return addresses, not values: offset 16 holds the count, 12 the
	/// start position, 8 the mask base and 4 the block table. Each fy* twin returns the same
	/// address as its cc* partner.
	/// </summary>
	internal static unsafe uint* ccd(std.gh* b)
	{
		return (uint*)((byte*)b + 16);
	}

	internal static unsafe uint* fyg(std.gh* b)
	{
		return (uint*)((byte*)b + 16);
	}

	internal static unsafe uint* cce(std.gh* b)
	{
		return (uint*)((byte*)b + 12);
	}

	internal static unsafe uint* fyh(std.gh* b)
	{
		return (uint*)((byte*)b + 12);
	}

	internal static unsafe uint* ccf(std.gh* b)
	{
		return (uint*)((byte*)b + 8);
	}

	internal static unsafe uint* fyi(std.gh* b)
	{
		return (uint*)((byte*)b + 8);
	}

	internal static unsafe ATL.et*** ccg(std.gh* b)
	{
		return (ATL.et***)((byte*)b + 4);
	}

	internal static unsafe ATL.et*** fyj(std.gh* b)
	{
		return (ATL.et***)((byte*)b + 4);
	}

	internal static unsafe std.gr* cch(std.gh* b)
	{
		return (std.gr*)b;
	}

	internal static unsafe std.gr* fyk(std.gh* b)
	{
		return (std.gr*)b;
	}

	internal static unsafe std.gs* cci(std.gh* b)
	{
		return (std.gs*)b;
	}

	internal static unsafe std.gs* fyl(std.gh* b)
	{
		return (std.gs*)b;
	}

	internal static unsafe void ccj(std.gh* b)
	{
	}

	/// <summary>
	/// Turns a position into a block index. With the int at offset 8 equal to 8 and _Off 13, 13
	/// &gt;&gt; 2 is 3 and 7 &amp; 3 is 3.
	/// </summary>
	internal static unsafe uint cck(std.gh* b, uint _Off)
	{
		return (uint)(*(int*)((byte*)b + 8) - 1) & _Off >> 2;
	}

	internal static unsafe void ccr(std.gh* b)
	{
		ccl(b);
	}

	/// <summary>
	/// Calls ccw exactly _Count times; 0 does nothing.
	/// </summary>
	internal static unsafe void ccs(std.gh* b, uint _Count)
	{
		if (0u < _Count)
		{
			do
			{
				ccw(b);
				_Count--;
			}
			while (_Count > 0);
		}
	}

	internal static unsafe void ccx(std.gh* b, ATL.et* _Val)
	{
		csk(b, _Val);
	}

	internal static unsafe std.gs* cde(std.gh* b, std.gs* h)
	{
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cdf(std.gh* b)
	{
		return *(int*)((byte*)b + 16) == 0;
	}

	/// <summary>
	/// Returns a fixed limit that does not depend on the contents.
	/// </summary>
	internal static unsafe uint cdg(std.gh* b)
	{
		return 1073741823u;
	}

	internal static unsafe uint cdh(std.gh* b)
	{
		return (uint)*(int*)((byte*)b + 16);
	}

	/// <summary>
	/// Grows by appending _Val through csk until the count at offset 16 reaches _Newsize, then
	/// shrinks through ccw if the count is above it. Count 5 with _Newsize 3 calls ccw twice. Both
	/// loops end only when those calls change offset 16.
	/// </summary>
	internal static unsafe void cdi(std.gh* b, uint _Newsize, ATL.et* _Val)
	{
		if ((uint)*(int*)((byte*)b + 16) < _Newsize)
		{
			do
			{
				csk(b, _Val);
			}
			while ((uint)*(int*)((byte*)b + 16) < _Newsize);
		}
		if (_Newsize < (uint)*(int*)((byte*)b + 16))
		{
			do
			{
				ccw(b);
			}
			while (_Newsize < (uint)*(int*)((byte*)b + 16));
		}
	}

	/// <summary>
	/// Same resizing as the overload above, but cdj adds each new element with no value supplied.
	/// </summary>
	internal static unsafe void cdi(std.gh* b, uint _Newsize)
	{
		if ((uint)*(int*)((byte*)b + 16) < _Newsize)
		{
			do
			{
				cdj(b);
			}
			while ((uint)*(int*)((byte*)b + 16) < _Newsize);
		}
		if (_Newsize < (uint)*(int*)((byte*)b + 16))
		{
			do
			{
				ccw(b);
			}
			while (_Newsize < (uint)*(int*)((byte*)b + 16));
		}
	}

	/// <summary>
	/// Builds an end position: the owner pointer, then start plus count. Start 6 with count 4 gives
	/// 10.
	/// </summary>
	internal static unsafe std.fp* cds(std.gh* b, std.fp* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 16) + *(int*)((byte*)b + 12);
		return h;
	}

	internal static unsafe std.fr* cds(std.gh* b, std.fr* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 16) + *(int*)((byte*)b + 12);
		return h;
	}

	/// <summary>
	/// Builds a begin position holding the owner and the start value at offset 12; start 6 gives 6.
	/// </summary>
	internal static unsafe std.fp* cdt(std.gh* b, std.fp* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 12);
		return h;
	}

	internal static unsafe std.fr* cdt(std.gh* b, std.fr* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 12);
		return h;
	}

	/// <summary>
	/// Empties the contents first, then detaches the pointer at offset 0 and zeroes it before
	/// freeing 8 bytes at that address.
	/// </summary>
	internal static unsafe void cdy(std.gh* b)
	{
		ccl(b);
		std._Container_proxy* pProxy = (std._Container_proxy*)*(int*)b;
		*(int*)b = 0;
		delete(pProxy, 8u);
	}

	internal static unsafe void fyn(std.gh* b, ATL.et* _Val)
	{
		ctu(b, _Val);
	}

	/// <summary>
	/// Assigning to itself leaves the contents untouched; otherwise ccl clears b before cea copies
	/// from _Right.
	/// </summary>
	internal static unsafe std.gh* fyt(std.gh* b, std.gh* _Right)
	{
		if (b != _Right)
		{
			ccl(b);
			cea(b, _Right);
		}
		return b;
	}

	/// <summary>
	/// The three ceb overloads do the same thing; the tag type only selects an overload.
	/// </summary>
	internal static unsafe void ceb(std.gh* b, std.gh* _Right, std.fo __unnamed001)
	{
		ccl(b);
		cea(b, _Right);
	}

	internal static unsafe void ceb(std.gh* b, std.gh* _Right, std.dh __unnamed001)
	{
		ccl(b);
		cea(b, _Right);
	}

	internal static unsafe void ceb(std.gh* b, std.gh* _Right, std._Equal_allocators __unnamed001)
	{
		ccl(b);
		cea(b, _Right);
	}

	/// <summary>
	/// Clears through cfa, then passes the address of the field at offset 24 to cfo.
	/// </summary>
	internal static unsafe void cej(gg* b)
	{
		cfa((std.ge*)b);
		cfo((std.ge*)b, (uint*)((byte*)b + 24));
	}

	internal static unsafe uint cek(gf* b)
	{
		return (uint)*(int*)((byte*)b + 16);
	}

	internal static unsafe uint cel(gf* b)
	{
		return (uint)(*(int*)((byte*)b + 16) - 1);
	}

	internal static unsafe void ceo(gf* b)
	{
		cfa((std.ge*)b);
	}

	/// <summary>
	/// Indexes from the back: with count 5, index 0 asks cfs for element 4 and index 4 for element
	/// 0.
	/// </summary>
	internal static unsafe uint cep(gf* b, int index)
	{
		uint size = (uint)*(int*)((byte*)b + 16);
		return (uint)*(int*)cfs((std.ge*)b, size - (uint)index - 1u);
	}

	internal static unsafe uint* ces(std.ge* b)
	{
		return (uint*)((byte*)b + 16);
	}

	internal static unsafe uint* fza(std.ge* b)
	{
		return (uint*)((byte*)b + 16);
	}

	internal static unsafe uint* cet(std.ge* b)
	{
		return (uint*)((byte*)b + 12);
	}

	internal static unsafe uint* fzb(std.ge* b)
	{
		return (uint*)((byte*)b + 12);
	}

	internal static unsafe uint* ceu(std.ge* b)
	{
		return (uint*)((byte*)b + 8);
	}

	internal static unsafe uint* fzc(std.ge* b)
	{
		return (uint*)((byte*)b + 8);
	}

	internal static unsafe uint*** cev(std.ge* b)
	{
		return (uint***)((byte*)b + 4);
	}

	internal static unsafe uint*** fzd(std.ge* b)
	{
		return (uint***)((byte*)b + 4);
	}

	internal static unsafe std.gx* cew(std.ge* b)
	{
		return (std.gx*)b;
	}

	internal static unsafe std.gx* fze(std.ge* b)
	{
		return (std.gx*)b;
	}

	internal static unsafe std.gy* cex(std.ge* b)
	{
		return (std.gy*)b;
	}

	internal static unsafe std.gy* fzf(std.ge* b)
	{
		return (std.gy*)b;
	}

	internal static unsafe void cey(std.ge* b)
	{
	}

	/// <summary>
	/// Same masking as cck, applied to this layout's offsets.
	/// </summary>
	internal static unsafe uint cez(std.ge* b, uint _Off)
	{
		return (uint)(*(int*)((byte*)b + 8) - 1) & _Off >> 2;
	}

	internal static unsafe void cfg(std.ge* b)
	{
		cfa(b);
	}

	internal static unsafe void cfh(std.ge* b, uint _Count)
	{
		if (0u < _Count)
		{
			do
			{
				cfl(b);
				_Count--;
			}
			while (_Count > 0);
		}
	}

	/// <summary>
	/// Drops one element from the back: the count falls and the start stays put, except that it
	/// resets to 0 once the count reaches 0.
	/// </summary>
	internal static unsafe void cfl(std.ge* b)
	{
		*(int*)((byte*)b + 16) = *(int*)((byte*)b + 16) + -1;
		if (*(int*)((byte*)b + 16) == 0)
		{
			*(int*)((byte*)b + 12) = 0;
		}
	}

	internal static unsafe void cfm(std.ge* b, uint* _Val)
	{
		cuy(b, _Val);
	}

	/// <summary>
	/// Drops one element from the front. Start 3 with count 2 becomes start 4 with count 1, and the
	/// next call leaves count 0 and start reset to 0.
	/// </summary>
	internal static unsafe void cfn(std.ge* b)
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

	internal static unsafe std.gy* cft(std.ge* b, std.gy* h)
	{
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cfu(std.ge* b)
	{
		return *(int*)((byte*)b + 16) == 0;
	}

	internal static unsafe uint cfv(std.ge* b)
	{
		return 1073741823u;
	}

	internal static unsafe uint cfw(std.ge* b)
	{
		return (uint)*(int*)((byte*)b + 16);
	}

	/// <summary>
	/// Grows with cuy and shrinks with cfl until the count at offset 16 equals _Newsize.
	/// </summary>
	internal static unsafe void cfx(std.ge* b, uint _Newsize, uint* _Val)
	{
		if ((uint)*(int*)((byte*)b + 16) < _Newsize)
		{
			do
			{
				cuy(b, _Val);
			}
			while ((uint)*(int*)((byte*)b + 16) < _Newsize);
		}
		if (_Newsize < (uint)*(int*)((byte*)b + 16))
		{
			do
			{
				cfl(b);
			}
			while (_Newsize < (uint)*(int*)((byte*)b + 16));
		}
	}

	internal static unsafe void cfx(std.ge* b, uint _Newsize)
	{
		if ((uint)*(int*)((byte*)b + 16) < _Newsize)
		{
			do
			{
				cfy(b);
			}
			while ((uint)*(int*)((byte*)b + 16) < _Newsize);
		}
		if (_Newsize < (uint)*(int*)((byte*)b + 16))
		{
			do
			{
				cfl(b);
			}
			while (_Newsize < (uint)*(int*)((byte*)b + 16));
		}
	}

	/// <summary>
	/// End position: owner pointer plus start plus count, as in cds.
	/// </summary>
	internal static unsafe std.fs* cgh(std.ge* b, std.fs* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 16) + *(int*)((byte*)b + 12);
		return h;
	}

	internal static unsafe std.fu* cgh(std.ge* b, std.fu* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 16) + *(int*)((byte*)b + 12);
		return h;
	}

	internal static unsafe std.fs* cgi(std.ge* b, std.fs* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 12);
		return h;
	}

	internal static unsafe std.fu* cgi(std.ge* b, std.fu* h)
	{
		*(int*)h = (int)b;
		*(int*)((byte*)h + 4) = *(int*)((byte*)b + 12);
		return h;
	}

	/// <summary>
	/// Same teardown order as cdy: clear the contents, then detach, zero and free the 8-byte block
	/// at offset 0.
	/// </summary>
	internal static unsafe void cgn(std.ge* b)
	{
		cfa(b);
		std._Container_proxy* pProxy = (std._Container_proxy*)*(int*)b;
		*(int*)b = 0;
		delete(pProxy, 8u);
	}

	internal static unsafe void fzh(std.ge* b, uint* _Val)
	{
		cwe(b, _Val);
	}

	internal static unsafe std.ge* fzn(std.ge* b, std.ge* _Right)
	{
		if (b != _Right)
		{
			cfa(b);
			cgp(b, _Right);
		}
		return b;
	}

	internal static unsafe void cgq(std.ge* b, std.ge* _Right, std.fo __unnamed001)
	{
		cfa(b);
		cgp(b, _Right);
	}

	internal static unsafe void cgq(std.ge* b, std.ge* _Right, std.dh __unnamed001)
	{
		cfa(b);
		cgp(b, _Right);
	}

	internal static unsafe void cgq(std.ge* b, std.ge* _Right, std._Equal_allocators __unnamed001)
	{
		cfa(b);
		cgp(b, _Right);
	}

	/// <summary>
	/// Clears through chp, then passes the 16-bit field at offset 24 to cid.
	/// </summary>
	internal static unsafe void cgy(gd* b)
	{
		chp((std.gb*)b);
		cid((std.gb*)b, (ushort*)((byte*)b + 24));
	}

	internal static unsafe uint cgz(gc* b)
	{
		return (uint)*(int*)((byte*)b + 16);
	}

	internal static unsafe uint cha(gc* b)
	{
		return (uint)(*(int*)((byte*)b + 16) - 1);
	}

	internal static unsafe void chd(gc* b)
	{
		chp((std.gb*)b);
	}

	/// <summary>
	/// Back-relative read as in cep, returning the 16-bit value cih points to.
	/// </summary>
	internal static unsafe ushort che(gc* b, int index)
	{
		uint size = (uint)*(int*)((byte*)b + 16);
		return *cih((std.gb*)b, size - (uint)index - 1u);
	}

	internal static unsafe uint* chh(std.gb* b)
	{
		return (uint*)((byte*)b + 16);
	}

	internal static unsafe uint* fzu(std.gb* b)
	{
		return (uint*)((byte*)b + 16);
	}

	internal static unsafe uint* chi(std.gb* b)
	{
		return (uint*)((byte*)b + 12);
	}

	internal static unsafe uint* fzv(std.gb* b)
	{
		return (uint*)((byte*)b + 12);
	}

	internal static unsafe uint* chj(std.gb* b)
	{
		return (uint*)((byte*)b + 8);
	}

	internal static unsafe uint* fzw(std.gb* b)
	{
		return (uint*)((byte*)b + 8);
	}

	internal static unsafe ushort*** chk(std.gb* b)
	{
		return (ushort***)((byte*)b + 4);
	}

	internal static unsafe ushort*** fzx(std.gb* b)
	{
		return (ushort***)((byte*)b + 4);
	}

	internal static unsafe std.he* chl(std.gb* b)
	{
		return (std.he*)b;
	}

	internal static unsafe std.he* fzy(std.gb* b)
	{
		return (std.he*)b;
	}

	internal static unsafe std.hf* chm(std.gb* b)
	{
		return (std.hf*)b;
	}

	internal static unsafe std.hf* fzz(std.gb* b)
	{
		return (std.hf*)b;
	}

	internal static unsafe void chn(std.gb* b)
	{
	}

	/// <summary>
	/// Shifts by 3 instead of 2. With the int at offset 8 equal to 4 and _Off 13, 13 &gt;&gt; 3 is
	/// 1 and 3 &amp; 1 is 1.
	/// </summary>
	internal static unsafe uint cho(std.gb* b, uint _Off)
	{
		return (uint)(*(int*)((byte*)b + 8) - 1) & _Off >> 3;
	}

	internal static unsafe void chv(std.gb* b)
	{
		chp(b);
	}

	internal static unsafe void chw(std.gb* b, uint _Count)
	{
		if (0u < _Count)
		{
			do
			{
				cia(b);
				_Count--;
			}
			while (_Count > 0);
		}
	}

	/// <summary>
	/// Back removal: the start is reset to 0 only when the count reaches 0.
	/// </summary>
	internal static unsafe void cia(std.gb* b)
	{
		*(int*)((byte*)b + 16) = *(int*)((byte*)b + 16) + -1;
		if (*(int*)((byte*)b + 16) == 0)
		{
			*(int*)((byte*)b + 12) = 0;
		}
	}

	internal static unsafe void cib(std.gb* b, ushort* _Val)
	{
		cxg(b, _Val);
	}

	/// <summary>
	/// Front removal: the start advances by one unless the container becomes empty, in which case
	/// it resets to 0.
	/// </summary>
	internal static unsafe void cic(std.gb* b)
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

	internal static unsafe std.hf* cii(std.gb* b, std.hf* h)
	{
		return h;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool cij(std.gb* b)
	{
		return *(int*)((byte*)b + 16) == 0;
	}

	/// <summary>
	/// Returns a fixed limit, larger than the one cdg and cfv return.
	/// </summary>
	internal static unsafe uint cik(std.gb* b)
	{
		return 2147483647u;
	}

	internal static unsafe uint cil(std.gb* b)
	{
		return (uint)*(int*)((byte*)b + 16);
	}
}
