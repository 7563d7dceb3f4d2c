// Stand-in for oleaut32 (Windows API): BSTRs and VARIANTs in their x86 layout. A BSTR points just
// past a 4-byte byte-length prefix and is followed by a 2-byte terminator; a VARIANT is 16 bytes
// with its type (VARTYPE) at offset 0 and its value at offset 8.
internal partial class Module1
{
	private const ushort VT_BSTR = 8;

	/// <summary>
	/// A null source leaves the len bytes zeroed. Returns null when the arena is full, like the
	/// out-of-memory result of the original.
	/// </summary>
	internal static unsafe char* SysAllocStringByteLen(sbyte* psz, uint len)
	{
		byte* block = (byte*)ArenaAlloc(len + 6u);
		if (block == null)
			return null;
		*(uint*)block = len;
		for (uint i = 0; i < len + 2u; i++)
			block[4u + i] = psz != null && i < len ? (byte)psz[i] : (byte)0;
		return (char*)(block + 4);
	}

	internal static unsafe uint SysStringByteLen(char* bstr)
	{
		return bstr == null ? 0u : *(uint*)((byte*)bstr - 4);
	}

	internal static unsafe void VariantInit(tagVARIANT* pvarg)
	{
		*(ushort*)pvarg = 0;
	}

	/// <summary>
	/// Clears the destination first (its BSTR is freed), then copies all 16 bytes; a BSTR value is
	/// duplicated so each variant owns its own. E_OUTOFMEMORY when the duplicate cannot be made.
	/// </summary>
	internal static unsafe int VariantCopy(tagVARIANT* pvargDest, tagVARIANT* pvargSrc)
	{
		if (pvargDest == pvargSrc)
			return 0;
		if (*(ushort*)pvargDest == VT_BSTR && *(int*)((byte*)pvargDest + 8) != 0)
			ArenaFree((byte*)*(int*)((byte*)pvargDest + 8) - 4);
		*(ushort*)pvargDest = 0;
		char* copy = null;
		if (*(ushort*)pvargSrc == VT_BSTR && *(int*)((byte*)pvargSrc + 8) != 0)
		{
			char* bstr = (char*)*(int*)((byte*)pvargSrc + 8);
			if ((copy = SysAllocStringByteLen((sbyte*)bstr, SysStringByteLen(bstr))) == null)
				return unchecked((int)0x8007000Eu);
		}
		memmove(pvargDest, pvargSrc, 16u);
		if (copy != null)
			*(int*)((byte*)pvargDest + 8) = (int)copy;
		return 0;
	}
}
