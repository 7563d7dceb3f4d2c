// Stand-in for gdi32 and GDI+ (gdiplus, flat API). No device context exists here and nothing
// calls GdiplusStartup, so GDI+ is never running.
internal partial class Module1
{
	internal static unsafe int DeleteDC(HDC__* hdc)
	{
		win32LastError = ERROR_INVALID_HANDLE;
		return 0;
	}

	/// <summary>
	/// GdiplusNotInitialized (18): no string format can exist before GdiplusStartup.
	/// </summary>
	internal static unsafe Gdiplus.Status GdipCloneStringFormat(Gdiplus.GpStringFormat* format, Gdiplus.GpStringFormat** newFormat)
	{
		return (Gdiplus.Status)18;
	}

	internal static void GdiplusShutdown(uint token)
	{
	}
}
