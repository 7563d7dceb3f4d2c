// The fragment's opaque C++ types: each is read and written only through byte offsets, so a
// declaration carries just the size the code implies (x86 layout) where one is known.
using System.Runtime.InteropServices;

namespace std
{
	/// <summary>
	/// An empty struct with no Size has a sizeof of 1 in C#. Pointer arithmetic, sizeof or an
	/// allocation sized from any unsized declaration here therefore steps or reserves one byte. It
	/// needs a Size before it is used as an array element or an allocation size.
	/// </summary>
	internal struct _Basic_container_proxy_ptr12 { }
	internal struct _Container_base0 { }
	internal struct _Container_base12 { }
	/// <summary>
	/// At 8 bytes, stepping a _Container_proxy pointer moves 8 bytes, so a wrong Size here
	/// misplaces every element after the first.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Container_proxy { }
	internal struct _Equal_allocators { }
	internal struct _Fake_allocator { }
	internal struct _Fake_proxy_ptr_impl { }
	internal struct _Iterator_base0 { }
	internal struct _Iterator_base12 { }
	internal struct _One_then_variadic_args_t { }
	internal struct _Zero_then_variadic_args_t { }
	internal struct dh { }
	internal struct exception_ptr { }
	internal struct fo { }
	internal struct fp { }
	internal struct fq { }
	internal struct fr { }
	internal struct fs { }
	internal struct ft { }
	internal struct fu { }
	internal struct fv { }
	internal struct fw { }
	internal struct fx { }
	internal struct fy { }
	internal struct ga { }
	internal struct gb { }
	internal struct ge { }
	internal struct gh { }
	internal struct gj { }
	internal struct gk { }
	internal struct gm { }
	internal struct gn { }
	internal struct go { }
	internal struct gp { }
	internal struct gq { }
	internal struct gr { }
	internal struct gs { }
	internal struct gt { }
	internal struct gx { }
	internal struct gy { }
	internal struct gz { }
	internal struct ha { }
	internal struct he { }
	internal struct hf { }
	internal struct hg { }
	internal struct hh { }
	internal struct hl { }
	internal struct hm { }
	internal struct hn { }
	internal struct hp { }
	internal struct ht { }
	internal struct hx { }
	internal struct ia { }
	internal struct ib { }
	internal struct ic { }
	internal struct ig { }
	internal struct ih { }
	internal struct ij { }
	internal struct ik { }
	internal struct im { }
	internal struct io { }
	internal struct ip { }
	internal struct iu { }
	internal struct iv { }
	internal struct iw { }
	internal struct iz { }
	internal struct ja { }
	internal struct jc { }
	internal struct je { }
	internal struct jg { }
	internal struct jh { }
	internal struct ji { }
	internal struct jj { }
	internal struct jl { }
	internal struct jn { }
	internal struct jp
	{
		internal struct _Bxty { }
	}
	internal struct jq { }
	internal struct ow { }
	internal struct ox { }
	internal struct pc { }
	internal struct pd { }
	internal struct pe { }
	internal struct pg { }
	internal struct pi { }
	internal struct pj { }
	internal struct qx { }
	internal struct qy { }
	internal struct rb { }
	internal struct rc { }
	internal struct rd { }
	internal struct re { }
	internal struct rf { }
	internal struct rg { }
	internal struct rr { }
	internal struct rs
	{
		internal struct _Bxty { }
	}
	internal struct ru { }
	internal struct sa { }
	internal struct sb { }
}

namespace ATL
{
	/// <summary>
	/// ATLImplementationDetails has no fields of its own and serves only to scope its two nested
	/// initializer types.
	/// </summary>
	internal struct ATLImplementationDetails
	{
		internal struct CAtlStringMgrStaticInitializer { }
		internal struct CImageStaticInitializer { }
	}
	internal struct CAtlBaseModule { }
	internal struct CAtlReleaseManagedClassFactories { }
	internal struct CAtlStringMgr { }
	internal struct CAtlTransactionManager { }
	internal struct CComBSTR { }
	internal struct CComCriticalSection { }
	/// <summary>
	/// CComVariant is 16 bytes, the same Size given to tagVARIANT and _variant_t below, so all
	/// three occupy the same span.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CComVariant { }
	internal struct CFileTimeSpan { }
	internal struct CHandle { }
	internal struct CImage
	{
		internal struct CDCCache { }
		[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct CInitGDIPlus { }
	}
	/// <summary>
	/// fiu in AtlString.cs allocates 28 bytes for the string manager and places this nil data at
	/// +8, so 8 + 20 = 28 ends it exactly at the block's end. frh reads its reference count at +12
	/// and points empty strings at +16, which leaves the last 4 bytes as the character slot.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CNilStringData { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CRegKey { }
	internal struct CWin32Heap { }
	internal struct IAtlStringMgr { }
	/// <summary>
	/// 44 bytes; no code shown here takes its size, so this value is not checked by any allocation
	/// in the document.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 44)] internal struct _ATL_WIN_MODULE70 { }
	internal struct et { }
	internal struct fg { }
	internal struct pp { }
	internal struct ps { }
	internal struct wq { }
	internal struct xi { }
	internal struct xk { }
	internal struct xm { }
	internal struct xo { }
	internal struct xq { }
	internal struct xs { }
	internal struct xu { }
	internal struct xw { }
	internal struct xy { }
	internal struct ya { }
	internal struct yc { }
	internal struct ye { }
	internal struct yg { }
	internal struct yi { }
	internal struct yk { }
	internal struct ym { }
	internal struct yo { }
	internal struct yq { }
	internal struct ys { }
	internal struct yu { }
	internal struct yw { }
	internal struct yy { }
	internal struct za { }
}

namespace AlnenorDeviceComm
{
	[StructLayout(LayoutKind.Sequential, Size = 132)] internal struct CAsyncParser { }
	[StructLayout(LayoutKind.Sequential, Size = 356)] internal struct CDeviceComm { }
	[StructLayout(LayoutKind.Sequential, Size = 1052)] internal struct CHModem { }
	[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CMessageDetails
	{
		/// <summary>
		/// PayloadType_t declares no members, so its underlying type is int, its default is 0 and
		/// any other value used with it has to be cast from a number.
		/// </summary>
		internal enum PayloadType_t { }
	}
	/// <summary>
	/// Like PayloadType_t, CommCodepage_t has no named values: every value is a cast integer and
	/// the default is 0.
	/// </summary>
	internal enum CommCodepage_t { }
	[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct qw { }
}

namespace Gdiplus
{
	internal struct GpPath { }
	internal struct GpStringFormat { }
	internal struct GraphicsPath { }
	internal struct Point { }
	internal struct PointF { }
	internal struct Size { }
	internal struct SizeF { }
	internal enum Status { }
	internal struct StringFormat { }
}

namespace c
{
	internal struct LanguageSupport { }
	/// <summary>
	/// Progress has no members, so the static Progress fields buo, bur, bux and bva in Crt.cs all
	/// start at 0 until assigned.
	/// </summary>
	internal enum Progress { }
	/// <summary>
	/// Both constructors hand their arguments straight to System.Exception, so Message and
	/// InnerException behave as on any exception. There is no parameterless constructor.
	/// </summary>
	internal class ModuleLoadException : System.Exception
	{
		public ModuleLoadException(string message) : base(message) { }
		public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException) { }
	}
	/// <summary>
	/// This exception keeps a third exception in NestedException, apart from InnerException.
	/// ToString is not overridden, so Exception.ToString reports the message and the inner
	/// exception but not the nested one.
	/// </summary>
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException) { NestedException = nestedException; }

		/// <summary>
		/// The property is set only in the constructor and cannot be changed afterwards.
		/// </summary>
		public System.Exception NestedException { get; }
	}
}

internal struct AFX_MSGMAP { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CActionEvent { }
internal struct CAdvancedCommPortDlg { }
internal struct CAdvancedPortHideDlg { }
internal struct CArchive { }
internal struct CComboBox { }
[StructLayout(LayoutKind.Sequential, Size = 200)] internal struct CComm2 { }
internal struct CCommDetailsDlg { }
[StructLayout(LayoutKind.Sequential, Size = 264)] internal struct CCommLib { }
[StructLayout(LayoutKind.Sequential, Size = 2132)] internal struct CCommParmDlg2 { }
internal struct CCommSpecialBaudLayer { }
internal struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct CDcb
{
	/// <summary>
	/// The members take the implicit values 0 through 4 in declaration order. Inserting or
	/// reordering one renumbers every member after it.
	/// </summary>
	internal enum Flows_t
	{
		/// <summary>
		/// At 0, FLOW_NONE is also the value of a zeroed or default Flows_t.
		/// </summary>
		FLOW_NONE,
		FLOW_HARDWARE,
		FLOW_XONXOFF,
		FLOW_SPECIAL,
		FLOW_MIXED1,
	}
}
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CDeviceChangeHandler { }
internal struct CDeviceChangeReceiver { }
/// <summary>
/// At 4 bytes, CDeviceInfo spans a single 32-bit word.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CDeviceInfo { }
[StructLayout(LayoutKind.Sequential, Size = 168)] internal struct CDialog { }
internal struct CDumpContext { }
internal struct CEnumBase { }
internal struct CEnumBulk { }
internal struct CEnumComm { }
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct CFakeBaud2 { }
[StructLayout(LayoutKind.Sequential, Size = 68)] internal struct CFifo { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CFileMapping { }
internal struct CHidDetails { }
[StructLayout(LayoutKind.Sequential, Size = 116)] internal struct CHidInfo { }
[StructLayout(LayoutKind.Sequential, Size = 44)] internal struct CInterProcCommPortBorrow { }
internal struct CInterProcMsg { }
internal struct CListBox { }
internal struct CMFCRestoredTabInfo { }
[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct CMapStringToPort { }
internal struct CMenu { }
internal struct CMutex { }
internal struct CObject { }
internal struct CPlex { }
[StructLayout(LayoutKind.Sequential, Size = 160)] internal struct CPort { }
internal struct CPortCom { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct CPortDetails { }
[StructLayout(LayoutKind.Sequential, Size = 604)] internal struct CPortDlg2 { }
[StructLayout(LayoutKind.Sequential, Size = 260)] internal struct CPortHidBase { }
internal struct CPortHidCom { }
internal struct CPortHidPos { }
internal struct CPortHidSurePosFlash { }
internal struct CPortHidSurePosSio { }
[StructLayout(LayoutKind.Sequential, Size = 260)] internal struct CPortMan { }
internal struct CPortManGui { }
[StructLayout(LayoutKind.Sequential, Size = 188)] internal struct CPortUsbBase { }
/// <summary>
/// 16 bytes is four 32-bit words.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CRect { }
internal struct CRuntimeClass { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CSem { }
internal struct CSingleLock { }
[StructLayout(LayoutKind.Sequential, Size = 348)] internal struct CSpecialBaudDlg { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CStringHistory { }
internal struct CSyncObject { }
internal struct CTheLib { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct CThreadMan { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CTimeoutmS { }
internal struct CToolTipCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 336)] internal struct CToolTipDialog { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct CUIntHistory { }
internal struct CWaitCursor { }
internal struct CWinApp { }
internal struct CWinThread { }
[StructLayout(LayoutKind.Sequential, Size = 84)] internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct CWordHistory { }
internal struct CriticalSection_t { }
internal struct HACCEL__ { }
internal struct HDC__ { }
internal struct HINSTANCE__ { }
internal struct HKEY__ { }
internal struct HMENU__ { }
internal struct HWND__ { }
internal struct LockGuard { }
internal struct PostDllMain { }
internal struct PostRawDllMain { }
internal enum Quirks { }
/// <summary>
/// 20 bytes matches the Win32 COMMTIMEOUTS structure, which is five 32-bit fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct _COMMTIMEOUTS { }
/// <summary>
/// 28 bytes is the size of the Win32 DCB structure.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct _DCB { }
/// <summary>
/// A GUID is 128 bits, hence 16 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _HIDD_ATTRIBUTES { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct _HIDP_CAPS { }
internal struct _HIDP_PREPARSED_DATA { }
/// <summary>
/// fvm in Atl.cs zeroes exactly these 24 bytes and returns 1. A different Size here would leave
/// bytes uncleared or clear past the structure.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _RTL_CRITICAL_SECTION { }
/// <summary>
/// On x86 this is a 4-byte size field, a 16-byte GUID, a 4-byte instance handle and a 4-byte
/// pointer-sized reserved field: 4 + 16 + 4 + 4 = 28.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct _SP_DEVINFO_DATA { }
internal struct __POSITION { }
/// <summary>
/// With no members, the static __scrt_current_native_startup_state in Crt.cs starts at 0.
/// </summary>
internal enum __scrt_native_startup_state { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _variant_t { }
internal struct aah
{
	internal struct CNode { }
}
internal struct ad
{
	/// <summary>
	/// Each __clr_placement_new_t is a separate empty type scoped by its enclosing struct. They
	/// share a name but are distinct types, so one cannot be passed where another is expected.
	/// </summary>
	internal struct __clr_placement_new_t { }
}
internal struct af
{
	internal struct __clr_placement_new_t { }
}
internal struct ag
{
	internal struct __clr_placement_new_t { }
}
/// <summary>
/// fqh, fqf and fqg in Crt.cs read and write an aiw pointer as a 32-bit key into their managed root
/// table. fqh never hands out key 0, and fqg writes 0 back on release.
/// </summary>
internal struct aiw { }
internal struct aj
{
	internal struct __clr_placement_new_t { }
}
internal struct ak
{
	internal struct __clr_placement_new_t { }
}
internal struct al
{
	internal struct __clr_placement_new_t { }
}
internal struct am
{
	internal struct __clr_placement_new_t { }
}
internal struct ao
{
	internal struct __clr_placement_new_t { }
}
internal struct at
{
	internal struct __clr_placement_new_t { }
}
internal struct au
{
	internal struct __clr_placement_new_t { }
}
internal struct av
{
	internal struct __clr_placement_new_t { }
}
internal struct aw
{
	internal struct __clr_placement_new_t { }
}
internal struct ax
{
	internal struct __clr_placement_new_t { }
}
internal struct ay
{
	internal struct __clr_placement_new_t { }
}
internal struct bb
{
	internal struct __clr_placement_new_t { }
}
internal struct bc
{
	internal struct __clr_placement_new_t { }
}
internal struct bh
{
	internal struct __clr_placement_new_t { }
}
internal struct bk
{
	internal struct __clr_placement_new_t { }
}
internal struct bl
{
	internal struct __clr_placement_new_t { }
}
internal struct bn
{
	internal struct __clr_placement_new_t { }
}
internal struct bq
{
	internal struct __clr_placement_new_t { }
}
internal struct br
{
	internal struct __clr_placement_new_t { }
}
internal struct bt
{
	internal struct __clr_placement_new_t { }
}
internal struct bv
{
	internal struct __clr_placement_new_t { }
}
internal struct bw
{
	internal struct __clr_placement_new_t { }
}
internal struct ca
{
	internal struct __clr_placement_new_t { }
}
internal struct cb
{
	internal struct __clr_placement_new_t { }
}
internal struct cd
{
	internal struct __clr_placement_new_t { }
}
internal struct e
{
	internal struct __clr_placement_new_t { }
}
internal struct g
{
	internal struct __clr_placement_new_t { }
}
internal struct gc { }
internal struct gd { }
internal struct gf { }
internal struct gg { }
internal struct gi { }
internal struct j
{
	internal struct __clr_placement_new_t { }
}
internal struct k
{
	internal struct __clr_placement_new_t { }
}
internal struct kh { }
internal struct ki { }
internal struct ku
{
	internal struct CAssoc { }
	internal struct CPair { }
}
internal struct m
{
	internal struct __clr_placement_new_t { }
}
/// <summary>
/// 28 bytes matches the x86 Win32 MSG: four 32-bit fields, a 32-bit time and an 8-byte point.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct tagMSG { }
/// <summary>
/// Two 32-bit coordinates give 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct tagPOINT { }
/// <summary>
/// A VARIANT is 16 bytes on x86; CComVariant and _variant_t are declared with the same Size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct tagVARIANT { }
internal struct tagVidPiDTable { }
internal struct v
{
	internal struct __clr_placement_new_t { }
}
internal struct w
{
	internal struct __clr_placement_new_t { }
}
internal struct z
{
	internal struct __clr_placement_new_t { }
}
