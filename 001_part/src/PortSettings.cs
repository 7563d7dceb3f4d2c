using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Shared by every map in the process (SetRegistryPortSearch, IsRegistryPortSearch).
	/// </summary>
	internal static bool bcs;

	/// <summary>
	/// The tool-tip enable flag (SetEnableFlag) that etq activates the tool-tip with.
	/// </summary>
	internal static int bhh;

	private static bool portFlag;
	private static bool appliedDcbSetting;
	private static bool dcbSetting;
	private static bool advancedPorts;
	private static unsafe ku* fakeBaudMap;

	/// <summary>
	/// The port settings lived in the registry section szSec; this platform has no registry, so the
	/// CDcb keeps what it holds.
	/// </summary>
	internal static unsafe void dqk(CDcb* b, char* szSec)
	{
	}

	/// <summary>
	/// The feature mask sits after the DCB at offset 64; dqy tests its bits. fco stores all bits when
	/// disabled.
	/// </summary>
	internal static unsafe void dqw(CDcb* b, uint mask)
	{
		*(uint*)((byte*)b + 64) = mask;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dqy(CDcb* b, uint bit)
	{
		return (*(uint*)((byte*)b + 64) & bit) != 0u;
	}

	/// <summary>
	/// The byte at 78, beside the two flags at 76 and 77, says the line settings may be edited.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dra(CDcb* b)
	{
		return *((byte*)b + 78) != 0;
	}

	/// <summary>
	/// The class-wide setting dqk would have loaded with the rest.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool dqi()
	{
		return dcbSetting;
	}

	internal static void ehu([MarshalAs(UnmanagedType.U1)] bool bVal)
	{
		portFlag = bVal;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ehv()
	{
		return portFlag;
	}

	internal static void ehn([MarshalAs(UnmanagedType.U1)] bool bVal)
	{
		appliedDcbSetting = bVal;
	}

	/// <summary>
	/// Nothing the callers show depends on what is refreshed here.
	/// </summary>
	internal static void eqx()
	{
	}

	internal static void epj([MarshalAs(UnmanagedType.U1)] bool enable)
	{
		advancedPorts = enable;
	}

	/// <summary>
	/// The fake-baud CMap keyed by port name (esi, esn), made on first use with MFC's layout:
	/// hash table at 4, its size (17) at 8, count at 12, free list at 16, blocks at 20, block size
	/// (10) at 24.
	/// </summary>
	private static unsafe ku* FakeBaudMap()
	{
		if (fakeBaudMap == null)
		{
			fakeBaudMap = (ku*)@new(28u);
			for (int i = 0; i < 28; i += 4)
				*(int*)((byte*)fakeBaudMap + i) = 0;
			*(int*)((byte*)fakeBaudMap + 8) = 17;
			*(int*)((byte*)fakeBaudMap + 24) = 10;
		}
		return fakeBaudMap;
	}

	/// <summary>
	/// The map's destructor, registered by dpd: every association (key string at 0, next at 56)
	/// loses its key through dpw, then the hash table and the block chain (fsk) are freed.
	/// </summary>
	internal static unsafe void dpe()
	{
		ku* map = fakeBaudMap;
		if (map == null)
			return;
		int* table = (int*)*(int*)((byte*)map + 4);
		if (table != null)
		{
			for (int i = 0; i < *(int*)((byte*)map + 8); i++)
				for (int assoc = table[i]; assoc != 0; assoc = *(int*)(assoc + 56))
					dpw((ku.CAssoc*)assoc);
			delete(table);
			*(int*)((byte*)map + 4) = 0;
		}
		*(int*)((byte*)map + 12) = 0;
		*(int*)((byte*)map + 16) = 0;
		fsk((CPlex*)*(int*)((byte*)map + 20));
		*(int*)((byte*)map + 20) = 0;
	}
}
