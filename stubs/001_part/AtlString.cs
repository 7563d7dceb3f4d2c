// Stand-in for ATL's strings: CStringT / CSimpleStringT (CStringW and CStringA) and the string
// manager behind them (CAtlStringMgr with its shared nil string). A CString object is 4 bytes: a
// 32-bit pointer to its characters, with the 16-byte CStringData header just before them:
// pStringMgr (-16), nDataLength (-12), nAllocLength (-8), nRefs (-4). CStringW holds UTF-16 chars,
// CStringA bytes; every buffer comes from the arena, and copies share a buffer by reference count.
using System;
using System.Threading;

internal partial class Module1
{
	private static int atlStringMgr;

	/// <summary>
	/// CAtlStringMgr's static initialiser: the manager (vptr, m_pMemMgr, m_nil at +8) is made once,
	/// its nil string data built by fht and bound to it by fhu. Empty strings share that nil data.
	/// </summary>
	internal static unsafe void fiu()
	{
		if (atlStringMgr != 0)
			return;
		byte* mgr = (byte*)HeapAlloc(null, 8u, 28u);
		fhu(fht((ATL.CNilStringData*)(mgr + 8)), fiz((ATL.CAtlStringMgr*)mgr));
		atlStringMgr = (int)mgr;
	}

	/// <summary>
	/// New string data for nAllocLength characters of charSize bytes: empty, terminated, one reference.
	/// </summary>
	private static unsafe byte* AtlAllocData(int nAllocLength, int charSize)
	{
		fiu();
		byte* data = (byte*)@new((uint)(16 + (nAllocLength + 1) * charSize));
		*(int*)data = atlStringMgr;
		*(int*)(data + 4) = 0;
		*(int*)(data + 8) = nAllocLength;
		*(int*)(data + 12) = 1;
		for (int i = 0; i < charSize; i++)
			data[16 + i] = 0;
		return data + 16;
	}

	private static unsafe void AtlRelease(byte* buffer)
	{
		if (Interlocked.Decrement(ref *(int*)(buffer - 4)) <= 0)
			delete(buffer - 16);
	}

	/// <summary>
	/// PrepareWrite: a shared or too small buffer is replaced by an own copy holding at least
	/// max(nMinBufferLength, length) characters. A negative length is E_INVALIDARG, thrown through ffq.
	/// </summary>
	private static unsafe byte* AtlPrepareWrite(void* str, int nMinBufferLength, int charSize)
	{
		if (nMinBufferLength < 0)
			ffq(-2147024809);
		byte* old = (byte*)*(int*)str;
		int nLength = *(int*)(old - 12);
		if (*(int*)(old - 4) == 1 && *(int*)(old - 8) >= nMinBufferLength)
			return old;
		byte* buffer = AtlAllocData(Math.Max(nMinBufferLength, nLength), charSize);
		memmove(buffer, old, (uint)((nLength + 1) * charSize));
		*(int*)(buffer - 12) = nLength;
		AtlRelease(old);
		*(int*)str = (int)buffer;
		return buffer;
	}

	/// <summary>
	/// SetLength: a length outside 0..nAllocLength is E_INVALIDARG, thrown through ffq.
	/// </summary>
	private static unsafe void AtlSetLength(void* str, int nLength, int charSize)
	{
		byte* buffer = (byte*)*(int*)str;
		if (nLength < 0 || nLength > *(int*)(buffer - 8))
			ffq(-2147024809);
		*(int*)(buffer - 12) = nLength;
		for (int i = 0; i < charSize; i++)
			buffer[nLength * charSize + i] = 0;
	}

	/// <summary>
	/// CStringT(PCXSTR): constructs the string at str from a terminated string of charSize-byte characters.
	/// </summary>
	internal static unsafe void AtlStringInit(void* str, void* psz, int charSize)
	{
		int n = 0;
		while (charSize == 2 ? ((char*)psz)[n] != '\0' : ((byte*)psz)[n] != 0)
			n++;
		*(int*)str = (int)AtlAllocData(n, charSize);
		memmove((void*)*(int*)str, psz, (uint)(n * charSize));
		AtlSetLength(str, n, charSize);
	}

	internal static unsafe char* frf(ATL.fg* str)
	{
		return (char*)*(int*)str;
	}

	internal static unsafe sbyte* fub(ATL.ps* str)
	{
		return (sbyte*)*(int*)str;
	}

	/// <summary>
	/// Default constructor: the string takes a reference on the shared nil data.
	/// </summary>
	internal static unsafe ATL.et* frh(ATL.et* str)
	{
		fiu();
		byte* nil = (byte*)atlStringMgr + 8;
		Interlocked.Increment(ref *(int*)(nil + 12));
		*(int*)str = (int)(nil + 16);
		return str;
	}

	internal static unsafe ATL.et* frh(ATL.et* str, ATL.et* src)
	{
		byte* buffer = (byte*)*(int*)src;
		Interlocked.Increment(ref *(int*)(buffer - 4));
		*(int*)str = (int)buffer;
		return str;
	}

	internal static unsafe void frm(ATL.et* str)
	{
		AtlRelease((byte*)*(int*)str);
	}

	internal static unsafe void ftz(ATL.pp* str)
	{
		AtlRelease((byte*)*(int*)str);
	}

	/// <summary>
	/// Ordinal, as wcscmp: the difference of the first differing UTF-16 units.
	/// </summary>
	internal static unsafe int fro(ATL.et* str, char* psz)
	{
		char* s = (char*)*(int*)str;
		int i = 0;
		while (s[i] == psz[i] && s[i] != '\0')
			i++;
		return s[i] - psz[i];
	}

	/// <summary>
	/// Ordinal over unsigned bytes, as strcmp.
	/// </summary>
	internal static unsafe int fvc(ATL.pp* str, sbyte* psz)
	{
		byte* s = (byte*)*(int*)str;
		int i = 0;
		while (s[i] == ((byte*)psz)[i] && s[i] != 0)
			i++;
		return s[i] - ((byte*)psz)[i];
	}

	internal static unsafe int fua(ATL.ps* str)
	{
		return *(int*)((byte*)*(int*)str - 12);
	}

	/// <summary>
	/// An index outside 0..length is E_INVALIDARG, thrown through ffq.
	/// </summary>
	internal static unsafe sbyte fus(ATL.ps* str, int iChar)
	{
		if (iChar < 0 || iChar > fua(str))
			ffq(-2147024809);
		return ((sbyte*)*(int*)str)[iChar];
	}

	internal static unsafe ATL.pp* fup(ATL.pp* str, ATL.pp* src)
	{
		byte* buffer = (byte*)*(int*)src;
		byte* old = (byte*)*(int*)str;
		if (buffer != old)
		{
			Interlocked.Increment(ref *(int*)(buffer - 4));
			AtlRelease(old);
			*(int*)str = (int)buffer;
		}
		return str;
	}

	internal static unsafe sbyte* fvj(ATL.ps* str, int nMinBufferLength)
	{
		return (sbyte*)AtlPrepareWrite(str, nMinBufferLength, 1);
	}

	internal static unsafe void fvi(ATL.ps* str, int nNewLength)
	{
		AtlSetLength(str, nNewLength, 1);
	}

	/// <summary>
	/// ReleaseBuffer(-1): the length becomes that of the terminated contents.
	/// </summary>
	internal static unsafe void fut(ATL.ps* str)
	{
		byte* s = (byte*)*(int*)str;
		int n = 0;
		while (s[n] != 0)
			n++;
		AtlSetLength(str, n, 1);
	}
}
