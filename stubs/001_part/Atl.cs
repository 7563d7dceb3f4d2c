// Stand-in for ATL's run-time pieces other than strings: _AtlInitializeCriticalSectionEx, the
// CImage static initialisers (its CInitGDIPlus and CDCCache statics) and the atexit thunk that
// fim registers for CAtlReleaseManagedClassFactories.

internal partial class Module1
{
	private static int atlInitGdiPlus;
	private static int atlDcCache;

	/// <summary>
	/// The critical section is zeroed; the lock itself is kept by Enter/LeaveCriticalSection per
	/// address, so initialisation always succeeds (TRUE).
	/// </summary>
	internal static unsafe int fvm(_RTL_CRITICAL_SECTION* lpCriticalSection, uint dwSpinCount, uint Flags)
	{
		for (int i = 0; i < 24; i++)
			((byte*)lpCriticalSection)[i] = 0;
		return 1;
	}

	/// <summary>
	/// CImage::s_initGDIPlus, built once in the arena by its constructor fjy.
	/// </summary>
	internal static unsafe void fjs()
	{
		if (atlInitGdiPlus == 0)
			atlInitGdiPlus = (int)fjy((ATL.CImage.CInitGDIPlus*)@new(36u));
	}

	/// <summary>
	/// CImage::s_cache, built once in the arena by its constructor fkb.
	/// </summary>
	internal static unsafe void fjt()
	{
		if (atlDcCache == 0)
			atlDcCache = (int)fkb((ATL.CImage.CDCCache*)@new(16u));
	}

	/// <summary>
	/// No managed class factories are registered here, so there is nothing to release at exit.
	/// </summary>
	internal static void fin()
	{
	}
}
