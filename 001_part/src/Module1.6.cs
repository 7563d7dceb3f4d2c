/*
 * Thin helpers over raw memory. Most take a pointer to a native object and read or write its
 * 32-bit fields at fixed byte offsets, calling Win32, COM, GDI+ or CRT routines where needed.
 * Several groups share one layout: the heap handle at offset 4 of CWin32Heap, the handle at offset
 * 4 of CSem, the aah list whose first position sits at offset 4 and whose nodes hold the next link
 * at offset 0, and the CInitGDIPlus token guarded by the critical section at offset 4.
 * Constructors and attach helpers must run before the accessors and teardown helpers that read
 * those fields. The last group drives module load and unload through shared static flags and an
 * interlocked counter.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// Sets up the critical section through fvm and returns 0 on success; a zero from fvm means
	/// failure, and the thread's last error is then turned into an HRESULT.
	/// </summary>
	internal unsafe static int fft(ATL.CComCriticalSection* pThis)
	{
		int result = 0;
		if (fvm((_RTL_CRITICAL_SECTION*)pThis, 0u, 0u) == 0)
		{
			uint error = GetLastError();
			uint hr;
			// Values that are zero or negative as an int pass through unchanged. A positive Win32
			// code keeps its low 16 bits and is tagged with 0x80070000, so error 5 becomes
			// 0x80070005.
			if ((int)error <= 0)
			{
				hr = error;
			}
			else
			{
				hr = (error & 0xFFFFu) | 0x80070000u;
			}
			result = (int)hr;
		}
		return result;
	}

	internal unsafe static int ffu(ATL.CComCriticalSection* pThis)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)pThis);
		return 0;
	}

	/// <summary>
	/// The module instance handle is stored at offset 4 of CAtlBaseModule.
	/// </summary>
	internal unsafe static HINSTANCE__* ffv(ATL.CAtlBaseModule* pThis)
	{
		return (HINSTANCE__*)(*(int*)((byte*)pThis + 4));
	}

	/// <summary>
	/// The heap handle is stored at offset 4. ffy, ffz and fgb all read it from there and pass no
	/// flags.
	/// </summary>
	internal unsafe static void* ffy(ATL.CWin32Heap* pThis, uint nBytes)
	{
		return (void*)HeapAlloc((void*)(*(int*)((byte*)pThis + 4)), 0u, nBytes);
	}

	internal unsafe static void ffz(ATL.CWin32Heap* pThis, void* p)
	{
		// A null block is skipped, so it never reaches HeapFree.
		if (p != null)
		{
			HeapFree((void*)(*(int*)((byte*)pThis + 4)), 0u, p);
		}
	}

	internal unsafe static uint fgb(ATL.CWin32Heap* pThis, void* p)
	{
		return HeapSize((void*)(*(int*)((byte*)pThis + 4)), 0u, p);
	}

	[SpecialName]
	internal unsafe static ATL.CComBSTR* fgg(ATL.CComBSTR* pThis, ATL.CComBSTR* src)
	{
		char* ptr = fgh(src);
		*(int*)pThis = (int)ptr;
		if (*(int*)src != 0 && ptr == null)
		{
			ffq(-2147024882);
		}
		return pThis;
	}

	/// <summary>
	/// Duplicates by byte length, so the copy keeps the source's exact length, including any
	/// embedded nulls. A zero source yields null.
	/// </summary>
	internal unsafe static char* fgh(ATL.CComBSTR* pThis)
	{
		uint num = (uint)(*(int*)pThis);
		if (num == 0)
		{
			return null;
		}
		return (char*)SysAllocStringByteLen((sbyte*)num, SysStringByteLen((char*)num));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fgi(ATL.CComBSTR* pThis)
	{
		return *(int*)pThis == 0;
	}

	[SpecialName]
	internal unsafe static ATL.CComVariant* fhp(ATL.CComVariant* pThis, ATL.CComVariant* varSrc)
	{
		*(short*)pThis = 0;
		int num = VariantCopy((tagVARIANT*)pThis, (tagVARIANT*)varSrc);
		if (num < 0)
		{
			*(short*)pThis = 10;
			*(int*)((byte*)pThis + 8) = num;
			ffq(num);
		}
		return pThis;
	}

	internal unsafe static int fhq(ATL.CComVariant* pThis, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)pThis, (tagVARIANT*)pSrc);
	}

	/// <summary>
	/// Unlike fhq, which only returns the VariantCopy result, this version records a failure in the
	/// object and passes it to ffq.
	/// </summary>
	internal unsafe static void fhr(ATL.CComVariant* pThis, tagVARIANT* pSrc)
	{
		int num = VariantCopy((tagVARIANT*)pThis, (tagVARIANT*)pSrc);
		if (num < 0)
		{
			*(short*)pThis = 10;
			*(int*)((byte*)pThis + 8) = num;
			ffq(num);
		}
	}

	/// <summary>
	/// Builds the shared empty-string record: three zeroed pointer-size fields, the value 2 at
	/// offset 12, and two zero 16-bit values at offsets 16 and 18.
	/// </summary>
	internal unsafe static ATL.CNilStringData* fht(ATL.CNilStringData* result)
	{
		*(int*)result = 0;
		*(int*)((byte*)result + 4) = 0;
		*(int*)((byte*)result + 8) = 0;
		*(int*)((byte*)result + 12) = 2;
		*(short*)((byte*)result + 16) = 0;
		*(short*)((byte*)result + 18) = 0;
		return result;
	}

	internal unsafe static void fhu(ATL.CNilStringData* pThis, ATL.IAtlStringMgr* pMgr)
	{
		*(int*)pThis = (int)pMgr;
	}

	[SpecialName]
	internal unsafe static ATL.CFileTimeSpan* fhv(ATL.CFileTimeSpan* pThis, ATL.CFileTimeSpan* span)
	{
		*(long*)pThis = *(long*)span;
		return pThis;
	}

	internal unsafe static CRect* dui(CRect* pThis)
	{
		*(int*)pThis = 0;
		*(int*)((byte*)pThis + 4) = 0;
		*(int*)((byte*)pThis + 8) = 0;
		*(int*)((byte*)pThis + 12) = 0;
		return pThis;
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	[SpecialName]
	internal unsafe static CArchive* fhw(CArchive* pThis, CArchive* arSrc)
	{
		// arSrc is not read; only the field at offset 20 of the destination is passed to frh.
		frh((ATL.et*)((byte*)pThis + 20));
		return pThis;
	}

	[SpecialName]
	internal unsafe static CDumpContext* fhx(CDumpContext* pThis, CDumpContext* dcSrc)
	{
		return pThis;
	}

	[SpecialName]
	internal unsafe static ATL.CHandle* fhy(ATL.CHandle* pThis, ATL.CHandle* h)
	{
		void* ptr = (void*)(*(int*)h);
		*(int*)h = 0;
		*(int*)pThis = (int)ptr;
		return pThis;
	}

	internal unsafe static void fhz(ATL.CHandle* pThis, void* h)
	{
		*(int*)pThis = (int)h;
	}

	/// <summary>
	/// Detaches the handle: returns it and zeroes the field, so nothing later closes it through
	/// this object.
	/// </summary>
	internal unsafe static void* fia(ATL.CHandle* pThis)
	{
		int num = *(int*)pThis;
		*(int*)pThis = 0;
		return (void*)num;
	}

	internal unsafe static ATL.CAtlReleaseManagedClassFactories* fik(ATL.CAtlReleaseManagedClassFactories* pThis)
	{
		return pThis;
	}

	internal unsafe static void fim()
	{
		// Registers fin to run at module exit through _atexit_m.
		_atexit_m((delegate*<void>)(&fin));
	}

	[SpecialName]
	internal unsafe static ATL.CRegKey* fio(ATL.CRegKey* result, ATL.CRegKey* key)
	{
		HKEY__* ptr = (HKEY__*)(*(int*)key);
		uint num = (uint)(*(int*)((byte*)key + 4));
		ATL.CAtlTransactionManager* ptr2 = (ATL.CAtlTransactionManager*)(*(int*)((byte*)key + 8));
		*(int*)key = 0;
		*(int*)((byte*)key + 4) = 0;
		*(int*)((byte*)key + 8) = 0;
		*(int*)result = (int)ptr;
		*(int*)((byte*)result + 4) = (int)num;
		*(int*)((byte*)result + 8) = (int)ptr2;
		return result;
	}

	/// <summary>
	/// Detaches the key and clears the other two fields as well.
	/// </summary>
	internal unsafe static HKEY__* fip(ATL.CRegKey* pThis)
	{
		int num = *(int*)pThis;
		*(int*)pThis = 0;
		*(int*)((byte*)pThis + 4) = 0;
		*(int*)((byte*)pThis + 8) = 0;
		return (HKEY__*)num;
	}

	/// <summary>
	/// Attaching a handle resets the offset-4 and offset-8 fields to zero.
	/// </summary>
	internal unsafe static void fiq(ATL.CRegKey* pThis, HKEY__* hKey)
	{
		*(int*)pThis = (int)hKey;
		*(int*)((byte*)pThis + 4) = 0;
		*(int*)((byte*)pThis + 8) = 0;
	}

	internal unsafe static int fis(ATL._ATL_WIN_MODULE70* pWinModule)
	{
		// A null pointer and a size field other than 44 both return the same negative HRESULT, and
		// in those cases the critical section is not touched.
		if (pWinModule == null)
		{
			return -2147024809;
		}
		if (*(int*)pWinModule != 44)
		{
			return -2147024809;
		}
		*(int*)((byte*)pWinModule + 28) = 0;
		// The offset-28 field is zeroed first. The result is whatever fft returns for the critical
		// section embedded at offset 4.
		return fft((ATL.CComCriticalSection*)((byte*)pWinModule + 4));
	}

	internal unsafe static ATL.IAtlStringMgr* fiz(ATL.CAtlStringMgr* pThis)
	{
		return (ATL.IAtlStringMgr*)pThis;
	}

	internal static void fja()
	{
	}

	internal unsafe static void fjd(ATL.CAtlStringMgr* pThis)
	{
	}

	internal unsafe static ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* fjg(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* pThis)
	{
		// fjg and fjh both just run fiu. fjg also returns pThis, so it can be used where a
		// constructor result is expected.
		fiu();
		return pThis;
	}

	internal unsafe static void fjh()
	{
		fiu();
	}

	[SpecialName]
	internal unsafe static Gdiplus.SizeF* fjk(Gdiplus.SizeF* pThis, Gdiplus.SizeF* size)
	{
		*(float*)pThis = *(float*)size;
		*(float*)((byte*)pThis + 4) = *(float*)((byte*)size + 4);
		return pThis;
	}

	[SpecialName]
	internal unsafe static Gdiplus.Size* fjl(Gdiplus.Size* pThis, Gdiplus.Size* size)
	{
		*(int*)pThis = *(int*)size;
		*(int*)((byte*)pThis + 4) = *(int*)((byte*)size + 4);
		return pThis;
	}

	[SpecialName]
	internal unsafe static Gdiplus.PointF* fjm(Gdiplus.PointF* pThis, Gdiplus.PointF* point)
	{
		*(float*)pThis = *(float*)point;
		*(float*)((byte*)pThis + 4) = *(float*)((byte*)point + 4);
		return pThis;
	}

	[SpecialName]
	internal unsafe static Gdiplus.Point* fjn(Gdiplus.Point* pThis, Gdiplus.Point* point)
	{
		*(int*)pThis = *(int*)point;
		*(int*)((byte*)pThis + 4) = *(int*)((byte*)point + 4);
		return pThis;
	}

	/// <summary>
	/// Clears the native pointer first, so it holds 0 unless GdipCloneStringFormat writes the clone
	/// into it. The clone's status is kept at offset 4.
	/// </summary>
	[SpecialName]
	internal unsafe static Gdiplus.StringFormat* fjo(Gdiplus.StringFormat* result, Gdiplus.StringFormat* source)
	{
		*(int*)result = 0;
		*(int*)((byte*)result + 4) = (int)GdipCloneStringFormat((Gdiplus.GpStringFormat*)(*(int*)source), (Gdiplus.GpStringFormat**)result);
		return result;
	}

	internal unsafe static void fjq(Gdiplus.GraphicsPath* pThis, Gdiplus.GpPath* nativePath)
	{
		*(int*)pThis = (int)nativePath;
	}

	internal unsafe static Gdiplus.Status fjr(Gdiplus.GraphicsPath* pThis, Gdiplus.Status status)
	{
		// Only a non-zero status is written to offset 4, so an earlier recorded error survives
		// later successful calls.
		if (status != 0)
		{
			*(int*)((byte*)pThis + 4) = (int)status;
			return status;
		}
		return 0;
	}

	internal unsafe static ATL.ATLImplementationDetails.CImageStaticInitializer* fjw(ATL.ATLImplementationDetails.CImageStaticInitializer* pThis)
	{
		// fjs runs before fjt.
		fjs();
		fjt();
		return pThis;
	}

	/// <summary>
	/// Zeroes the token at offset 0 and the fields at offsets 28 and 32, then initializes the
	/// critical section at offset 4. If that fails, the converted error is saved at offset 32 in
	/// the same way as in fft.
	/// </summary>
	internal unsafe static ATL.CImage.CInitGDIPlus* fjy(ATL.CImage.CInitGDIPlus* pThis)
	{
		*(int*)pThis = 0;
		*(int*)((byte*)pThis + 28) = 0;
		*(int*)((byte*)pThis + 32) = 0;
		if (fvm((_RTL_CRITICAL_SECTION*)((byte*)pThis + 4), 0u, 0u) == 0)
		{
			uint num = GetLastError();
			if ((int)num <= 0)
			{
				*(int*)((byte*)pThis + 32) = (int)num;
			}
			else
			{
				*(int*)((byte*)pThis + 32) = (((int)num & 0xFFFF) | -2147024896);
			}
		}
		return pThis;
	}

	internal unsafe static void fjz(ATL.CImage.CInitGDIPlus* pThis)
	{
		fka(pThis);
	}

	/// <summary>
	/// Runs under the critical section at offset 4. The token is shut down only if it is non-zero
	/// and is cleared in both cases, so a second call does nothing.
	/// </summary>
	internal unsafe static void fka(ATL.CImage.CInitGDIPlus* pThis)
	{
		ATL.CImage.CInitGDIPlus* ptr = (ATL.CImage.CInitGDIPlus*)((byte*)pThis + 4);
		EnterCriticalSection((_RTL_CRITICAL_SECTION*)ptr);
		uint num = (uint)(*(int*)pThis);
		if (num != 0)
		{
			GdiplusShutdown(num);
		}
		*(int*)pThis = 0;
		LeaveCriticalSection((_RTL_CRITICAL_SECTION*)ptr);
	}

	internal unsafe static ATL.CImage.CDCCache* fkb(ATL.CImage.CDCCache* pThis)
	{
		*(int*)pThis = 0;
		*(int*)((byte*)pThis + 4) = 0;
		*(int*)((byte*)pThis + 8) = 0;
		*(int*)((byte*)pThis + 12) = 0;
		return pThis;
	}

	/// <summary>
	/// Releases up to four cached DCs held in consecutive 32-bit slots at offsets 0 to 12; empty
	/// slots are skipped.
	/// </summary>
	internal unsafe static void fkc(ATL.CImage.CDCCache* pThis)
	{
		int num = 0;
		do
		{
			uint num2 = (uint)(*(int*)((byte*)pThis + (num * 4)));
			if (num2 != 0)
			{
				DeleteDC((HDC__*)num2);
			}
			num++;
		}
		while (num < 4);
	}

	internal static void fki(int hr)
	{
		// Only negative HRESULTs are reported; zero and positive success codes return normally.
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	[SpecialName]
	internal unsafe static _variant_t* fkm(_variant_t* pThis, _variant_t* varSrc)
	{
		// VariantInit runs first because VariantCopy clears its destination, and a constructor's
		// memory is not yet a valid VARIANT.
		VariantInit((tagVARIANT*)pThis);
		int num = VariantCopy((tagVARIANT*)pThis, (tagVARIANT*)varSrc);
		if (num < 0)
		{
			_com_issue_error(num);
		}
		return pThis;
	}

	internal unsafe static void fkq(std.exception_ptr* pThis)
	{
		__ExceptionPtrDestroy((void*)pThis);
	}

	[SpecialName]
	internal unsafe static std.exception_ptr* fkr(std.exception_ptr* pThis, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy((void*)pThis, (void*)_Rhs);
		return pThis;
	}

	internal unsafe static ushort* fkt(ATL.wq* pThis, int nIndex)
	{
		// Bounds-checked element access: the buffer is at offset 0 and the count at offset 4, and
		// each element is 2 bytes. Index 3 on a buffer at 1000 gives 1006. Out of range goes to
		// ffp and returns null.
		if (nIndex >= 0 && nIndex < *(int*)((byte*)pThis + 4))
		{
			return (ushort*)(nIndex * 2 + *(int*)pThis);
		}
		ffp(3221225612u, 1u);
		return null;
	}

	/// <summary>
	/// Frees the buffer, then zeroes the count and the offset-8 field even when no buffer was
	/// present.
	/// </summary>
	internal unsafe static void fku(ATL.wq* pThis)
	{
		uint num = (uint)(*(int*)pThis);
		if (num != 0)
		{
			free((void*)num);
			*(int*)pThis = 0;
		}
		*(int*)((byte*)pThis + 4) = 0;
		*(int*)((byte*)pThis + 8) = 0;
	}

	internal unsafe static int fkv(ATL.wq* pThis)
	{
		return *(int*)((byte*)pThis + 4);
	}

	internal unsafe static ATL.wq* fkw(ATL.wq* pThis)
	{
		*(int*)pThis = 0;
		*(int*)((byte*)pThis + 4) = 0;
		*(int*)((byte*)pThis + 8) = 0;
		return pThis;
	}

	internal unsafe static int fle(uint* ptResult, uint tLeft, uint tRight)
	{
		// Rejects the sum when it would wrap. With tLeft 0xFFFFFFF0 and tRight 0x20, MaxValue -
		// tLeft is 15, which is less than 32, so a negative HRESULT is returned and ptResult is
		// left unchanged.
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// This helper and the similar ones that follow ignore the category name and return the object
	/// as is.
	/// </summary>
	internal unsafe static ATL.xi* flf(ATL.xi* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.xk* flg(ATL.xk* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.xm* flh(ATL.xm* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.xo* fli(ATL.xo* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.xq* flj(ATL.xq* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.xs* flk(ATL.xs* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.xu* fll(ATL.xu* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.xw* flm(ATL.xw* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.xy* fln(ATL.xy* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.ya* flo(ATL.ya* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yc* flp(ATL.yc* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.ye* flq(ATL.ye* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yg* flr(ATL.yg* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yi* fls(ATL.yi* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yk* flt(ATL.yk* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.ym* flu(ATL.ym* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yo* flv(ATL.yo* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yq* flw(ATL.yq* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.ys* flx(ATL.ys* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yu* fly(ATL.yu* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yw* flz(ATL.yw* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.yy* fma(ATL.yy* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static ATL.za* fmb(ATL.za* pThis, char* pszCategoryName)
	{
		return pThis;
	}

	internal unsafe static int fmc(uint* ptResult, uint tLeft, uint tRight)
	{
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	internal unsafe static int fmd(int* ptResult, int tLeft, int tRight)
	{
		// The 64-bit sum is exact, while the 32-bit sum wraps; they differ only on overflow. For
		// example, int.MaxValue + 1 gives 2147483648 against -2147483648.
		if ((long)tLeft + tRight != tLeft + tRight)
		{
			return -2147024362;
		}
		*ptResult = tLeft + tRight;
		return 0;
	}

	internal unsafe static void fme(ATL.wq* pThis)
	{
		fku(pThis);
	}

	/// <summary>
	/// Rounds n up to a multiple of nAlign, which must be a power of two for the mask to work. With
	/// n 10 and nAlign 8 this is 17 masked with ~7, which gives 16.
	/// </summary>
	internal static int fmf(int n, uint nAlign)
	{
		return (int)(uint)(((int)nAlign + n - 1) & ~((int)nAlign - 1));
	}

	internal unsafe static void fmi(aah* pThis, aah* pNewList)
	{
		// Walks pNewList from its first position at offset 4, following each node's next link at
		// offset 0, and passes each node's element at offset 8 to the other fmi overload, in list
		// order.
		if (pNewList == null)
		{
			AfxThrowInvalidArgException();
		}
		__POSITION* position = (__POSITION*)(*(int*)((byte*)pNewList + 4));
		while (position != null)
		{
			aah.CNode* node = (aah.CNode*)position;
			position = (__POSITION*)(*(int*)position);
			fmi(pThis, (uint*)((byte*)node + 8));
		}
	}

	/// <summary>
	/// Resets the position, count and free-list fields, then hands the block chain at offset 20 to
	/// fsk and clears the pointer so it is not released twice.
	/// </summary>
	internal unsafe static void fmj(aah* pThis)
	{
		*(int*)((byte*)pThis + 12) = 0;
		*(int*)((byte*)pThis + 16) = 0;
		*(int*)((byte*)pThis + 8) = 0;
		*(int*)((byte*)pThis + 4) = 0;
		fsk((CPlex*)*(int*)((byte*)pThis + 20));
		*(int*)((byte*)pThis + 20) = 0;
	}

	internal unsafe static void fmm(CMFCRestoredTabInfo* pThis)
	{
		frm((ATL.et*)pThis);
	}

	internal unsafe static __POSITION* fmp(aah* pThis)
	{
		return (__POSITION*)(*(int*)((byte*)pThis + 4));
	}

	/// <summary>
	/// Returns the element at offset 8 of the current node and moves the position to that node's
	/// next link. A null position must not be passed in.
	/// </summary>
	internal unsafe static uint* fmq(aah* pThis, __POSITION** rPosition)
	{
		aah.CNode* ptr = (aah.CNode*)(*(int*)rPosition);
		*(int*)rPosition = *(int*)ptr;
		return (uint*)((byte*)ptr + 8);
	}

	/// <summary>
	/// Bit 0 of the flags at offset 24 selects the branch. Both branches move data in chunks of at
	/// most 536870911 elements, so a chunk never exceeds 2147483644 bytes and the byte count and
	/// pointer step stay within int range.
	/// </summary>
	internal unsafe static void fmr(CArchive* ar, uint* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		uint remaining = (uint)nCount;
		uint* current = pElements;
		if ((*(int*)((byte*)ar + 24) & 1) == 0)
		{
			if (remaining > 0u)
			{
				do
				{
					uint chunk = (remaining >= 536870911u) ? 536870911u : remaining;
					fsh(ar, (void*)current, chunk * 4u);
					remaining -= chunk;
					current = (uint*)((byte*)current + (int)(chunk * 4u));
				}
				while (remaining > 0u);
			}
		}
		else if (remaining > 0u)
		{
			do
			{
				uint chunk = (remaining >= 536870911u) ? 536870911u : remaining;
				uint byteCount = chunk * 4u;
				// If fsg returns fewer bytes than requested, the archive exception is raised
				// instead of continuing with a partial buffer.
				if (fsg(ar, (void*)current, byteCount) != byteCount)
				{
					AfxThrowArchiveException(3, null);
					break;
				}
				remaining -= chunk;
				current = (uint*)((byte*)current + (int)(chunk * 4u));
			}
			while (remaining > 0u);
		}
	}

	internal unsafe static void fmx(CCommLib* pThis)
	{
		// Passes three fixed numeric arguments to epa; their meaning is defined there.
		epa((CPortMan*)pThis, 1000u, 10u, 2000u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fmy(CCommLib* pThis)
	{
		return eoi((CPortMan*)pThis);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fmz(CCommLib* pThis, [MarshalAs(UnmanagedType.U1)] bool unplug)
	{
		return eoj((CPortMan*)pThis, unplug);
	}

	internal unsafe static void fnc(CCommLib* pThis)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fnd(CCommLib* pThis)
	{
		// The result is the inverse of dra applied to the CDcb at offset 4.
		return !dra((CDcb*)((byte*)pThis + 4));
	}

	internal unsafe static void delete(void* memory, void* place, af.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Placement forms: new returns the given location without allocating, and delete does nothing.
	/// </summary>
	internal unsafe static void* @new(uint size, void* location, af.__clr_placement_new_t tag)
	{
		return location;
	}

	internal unsafe static void delete(void* memory, void* place, av.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* location, av.__clr_placement_new_t tag)
	{
		return location;
	}

	internal unsafe static void fno(CTheLib* pThis)
	{
		fvr((CWinApp*)pThis);
	}

	internal unsafe static int fns(CTheLib* pThis)
	{
		// Common controls are set up before fvq runs, and the result is always 1.
		InitCommonControls();
		fvq((CWinApp*)pThis);
		return 1;
	}

	/// <summary>
	/// Replaces three owned strings, freeing each old one before storing a fresh _wcsdup copy.
	/// Offset 88 gets the registry key, and offsets 80 and 108 each get their own copy of the app
	/// name.
	/// </summary>
	internal unsafe static void fnt(CTheLib* pThis, char* lpszRegistryKey, char* lpszAppName)
	{
		CTheLib* ptr = (CTheLib*)((byte*)pThis + 88);
		uint num = (uint)(*(int*)ptr);
		if (num != 0)
		{
			free((void*)num);
		}
		*(int*)ptr = (int)_wcsdup(lpszRegistryKey);
		ptr = (CTheLib*)((byte*)pThis + 80);
		num = (uint)(*(int*)ptr);
		if (num != 0)
		{
			free((void*)num);
		}
		*(int*)ptr = (int)_wcsdup(lpszAppName);
		ptr = (CTheLib*)((byte*)pThis + 108);
		num = (uint)(*(int*)ptr);
		if (num != 0)
		{
			free((void*)num);
		}
		*(int*)ptr = (int)_wcsdup(lpszAppName);
	}

	internal unsafe static uint fnu(CWinApp* pThis)
	{
		return 5000u;
	}

	internal unsafe static void* fnv(CWinApp* pThis)
	{
		return null;
	}

	internal unsafe static uint fnw(CWinApp* pThis)
	{
		return 0u;
	}

	/// <summary>
	/// This helper and the five after it test one bit of the flags at offset 172 and return the
	/// masked value rather than 1; fnx returns 32 when its bit is set.
	/// </summary>
	internal unsafe static int fnx(CWinApp* pThis)
	{
		return *(int*)((byte*)pThis + 172) & 0x20;
	}

	internal unsafe static int fny(CWinApp* pThis)
	{
		return *(int*)((byte*)pThis + 172) & 0x10;
	}

	internal unsafe static int fnz(CWinApp* pThis)
	{
		return *(int*)((byte*)pThis + 172) & 8;
	}

	internal unsafe static int foa(CWinApp* pThis)
	{
		return *(int*)((byte*)pThis + 172) & 4;
	}

	internal unsafe static int fob(CWinApp* pThis)
	{
		return *(int*)((byte*)pThis + 172) & 2;
	}

	internal unsafe static int foc(CWinApp* pThis)
	{
		return *(int*)((byte*)pThis + 172) & 1;
	}

	/// <summary>
	/// Waits with no time limit on the handle at offset 4. It returns 0 when the wait result is 0,
	/// and 2 for any other result or when there is no handle.
	/// </summary>
	internal unsafe static int fog(CSem* pThis)
	{
		int num = 2;
		uint num2 = (uint)(*(int*)((byte*)pThis + 4));
		if (num2 != 0)
		{
			int result;
			if (WaitForSingleObject((void*)num2, uint.MaxValue) == 0)
			{
				result = 0;
			}
			else
			{
				result = 2;
			}
			num = result;
		}
		return num;
	}

	/// <summary>
	/// Same as fog but polls with a zero timeout, so it never blocks.
	/// </summary>
	internal unsafe static int foh(CSem* pThis)
	{
		int num = 2;
		uint num2 = (uint)(*(int*)((byte*)pThis + 4));
		if (num2 != 0)
		{
			int result;
			if (WaitForSingleObject((void*)num2, 0u) == 0)
			{
				result = 0;
			}
			else
			{
				result = 2;
			}
			num = result;
		}
		return num;
	}

	/// <summary>
	/// Returns 0 when the wait result is 0, 1 when the wait result is 258, and 2 for any other
	/// result or when the handle is missing.
	/// </summary>
	internal unsafe static int foi(CSem* pThis, uint msTimeout)
	{
		int result = 2;
		uint num = (uint)(*(int*)((byte*)pThis + 4));
		if (num != 0)
		{
			uint num2 = WaitForSingleObject((void*)num, msTimeout);
			if (num2 != 0)
			{
				int result2;
				if (num2 == 258)
				{
					result2 = 1;
				}
				else
				{
					result2 = 2;
				}
				result = result2;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool foj(CSem* pThis)
	{
		bool result = false;
		uint num = (uint)(*(int*)((byte*)pThis + 4));
		if (num != 0)
		{
			// Releases one count; true only when ReleaseSemaphore returns 1.
			result = (ReleaseSemaphore((void*)num, 1, null) == 1);
		}
		return result;
	}

	/// <summary>
	/// Takes available counts with zero-timeout waits, at most as many as the value at offset 8. It
	/// stops at the first wait that does not succeed or when the handle is zero.
	/// </summary>
	internal unsafe static void fol(CSem* pThis)
	{
		CSem* ptr = (CSem*)((byte*)pThis + 4);
		for (uint num = 0u; num < (uint)(*(int*)((byte*)pThis + 8)); num++)
		{
			uint num2 = (uint)(*(int*)ptr);
			if (num2 == 0 || WaitForSingleObject((void*)num2, 0u) != 0)
			{
				break;
			}
		}
	}

	internal unsafe static void delete(void* memory, void* place, m.__clr_placement_new_t tag)
	{
	}

	internal unsafe static void* @new(uint size, void* location, m.__clr_placement_new_t tag)
	{
		return location;
	}

	/// <summary>
	/// Stores whether the module is a DLL at offset 0 and the instance handle at offset 4.
	/// InternalDllMain is called with reason 1 only for a DLL, and fon makes the matching reason-0
	/// call under the same check.
	/// </summary>
	internal unsafe static PostDllMain* fom(PostDllMain* pThis)
	{
		*(int*)pThis = 0;
		*(int*)pThis = AfxIsModuleDll();
		HINSTANCE__* instance = AfxGetInstanceHandleHelper();
		*(int*)((byte*)pThis + 4) = (int)instance;
		if (*(int*)pThis != 0)
		{
			InternalDllMain(instance, 1u, null);
		}
		return pThis;
	}

	internal unsafe static void fon(PostDllMain* pThis)
	{
		if (*(int*)pThis != 0)
		{
			InternalDllMain((HINSTANCE__*)(*(int*)((byte*)pThis + 4)), 0u, null);
		}
	}

	internal unsafe static PostRawDllMain* foq(PostRawDllMain* pThis)
	{
		RawDllMain(null, 1u, null);
		return pThis;
	}

	internal unsafe static void fos(PostRawDllMain* pThis)
	{
		RawDllMain(null, 0u, null);
	}

	/// <summary>
	/// Calls RawDllMain with reason 1 now and registers fou, which makes the reason-0 call, for
	/// module exit.
	/// </summary>
	internal unsafe static void fot()
	{
		RawDllMain(null, 1u, null);
		_atexit_m((delegate*<void>)(&fou));
	}

	internal unsafe static void fou()
	{
		RawDllMain(null, 0u, null);
	}

	internal static void fov(Exception innerException, Exception nestedException)
	{
		throw new c.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void fow(string errorMessage)
	{
		throw new c.ModuleLoadException(errorMessage);
	}

	internal static void fow(string errorMessage, Exception innerException)
	{
		throw new c.ModuleLoadException(errorMessage, innerException);
	}

	internal static void fox(EventHandler handler)
	{
		c.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal unsafe static Guid foy(_GUID* guid)
	{
		// Copies the native GUID field by field: a 32-bit value, two 16-bit values, then the eight
		// trailing bytes in order.
		Guid result = new Guid(
			(uint)(*(int*)guid),
			*(ushort*)((byte*)guid + 4),
			*(ushort*)((byte*)guid + 6),
			*((byte*)guid + 8),
			*((byte*)guid + 9),
			*((byte*)guid + 10),
			*((byte*)guid + 11),
			*((byte*)guid + 12),
			*((byte*)guid + 13),
			*((byte*)guid + 14),
			*((byte*)guid + 15));
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		int num;
		// True only when the stored native reason is greater than 1.
		if (__scrt_native_dllmain_reason > 1u)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num != 0;
	}

	[SecuritySafeCritical]
	internal unsafe static int fpb(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool fpe()
	{
		int num;
		// True when fpc holds and buu is clear, or when fpd holds, bvb is clear and the native
		// startup state is zero.
		if ((fpc() && !buu) || (fpd() && !bvb && (int)__scrt_current_native_startup_state == 0))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool fpf()
	{
		return (bus ? 1 : 0) != 0;
	}

	internal static void fph()
	{
		buw = 0;
	}

	internal static void fpi()
	{
		buq = 0;
	}

	internal static void fpj()
	{
		buz = false;
	}

	internal static void fpk()
	{
		bva = (c.Progress)0;
	}

	internal static void fpl()
	{
		bux = (c.Progress)0;
	}

	internal static void fpm()
	{
		buo = (c.Progress)0;
	}

	internal static void fpn()
	{
		bur = (c.Progress)0;
	}

	[SecuritySafeCritical]
	internal unsafe static void fpp(c.LanguageSupport* pThis)
	{
		// fqf receives the message before fpg runs.
		fqf((aiw*)pThis, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		fpg();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void fpu(c.LanguageSupport* pThis)
	{
		fqf((aiw*)pThis, "The C++ module failed to load during registration for the unload events.\n");
		// Registers fpz as the unload handler through fox.
		fox(new EventHandler(fpz));
	}

	[SecurityCritical]
	internal static void fpw()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal unsafe static int fpx(void* cookie)
	{
		// Clears buu and bvb. _cexit runs and the native startup state is reset only when buy is
		// set, and buy is then cleared, so that block runs at most once per set.
		_exit_callback();
		buu = false;
		if (buy)
		{
			_cexit();
			__scrt_current_native_startup_state = (__scrt_native_startup_state)0;
			buy = false;
		}
		bvb = false;
		return 0;
	}

	[PrePrepareMethod]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void fpz(object sender, EventArgs e)
	{
		// Interlocked.Exchange on buq lets only the first caller proceed, and only while buw is
		// non-zero. fpy runs only for the caller whose decrement brings buv to zero.
		if (buw != 0 && global::System.Threading.Interlocked.Exchange(ref buq, 1) == 0)
		{
			bool flag = global::System.Threading.Interlocked.Decrement(ref buv) == 0;
			fpw();
			if (flag)
			{
				fpy();
			}
		}
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void fqa(c.LanguageSupport* pThis, Exception innerException)
	{
		try
		{
			// Same decrement-and-callback sequence as fpz, but without the buq guard. An exception
			// thrown during cleanup is combined with innerException through fov.
			bool flag = Interlocked.Decrement(ref buv) == 0;
			fpw();
			if (flag)
			{
				fpy();
			}
		}
		catch (Exception nestedException)
		{
			fov(innerException, nestedException);
		}
	}

	[SecurityCritical]
	internal unsafe static c.LanguageSupport* fqb(c.LanguageSupport* pThis)
	{
		// fqb forwards to fqh and fqc forwards to fqg, passing the object as aiw.
		fqh((aiw*)pThis);
		return pThis;
	}

	[SecurityCritical]
	internal unsafe static void fqc(c.LanguageSupport* pThis)
	{
		fqg((aiw*)pThis);
	}
}
