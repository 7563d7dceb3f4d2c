// Stand-in for user32 and comctl32 (Windows API). No window, menu or accelerator table exists
// here, so each call answers as Windows does for an invalid handle: ERROR_INVALID_WINDOW_HANDLE
// (1400) or ERROR_INVALID_MENU_HANDLE (1401).
internal partial class Module1
{
	private const uint ERROR_INVALID_WINDOW_HANDLE = 1400u;
	private const uint ERROR_INVALID_MENU_HANDLE = 1401u;

	internal static unsafe int SendMessageW(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		win32LastError = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}

	/// <summary>
	/// HWND_BROADCAST (0xFFFF) posts to every top-level window, of which there are none, and
	/// succeeds.
	/// </summary>
	internal static unsafe int PostMessageW(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		if ((long)hWnd == 0xFFFF)
			return 1;
		win32LastError = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}

	/// <summary>
	/// A message without a window (a thread message) is not dispatched and sets no error.
	/// </summary>
	internal static unsafe int DispatchMessageW(tagMSG* lpMsg)
	{
		if (*(int*)lpMsg != 0)
			win32LastError = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}

	internal static unsafe int EnableWindow(HWND__* hWnd, int bEnable)
	{
		win32LastError = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}

	internal static unsafe int GetClassNameW(HWND__* hWnd, char* lpClassName, int nMaxCount)
	{
		win32LastError = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}

	internal static unsafe HWND__* GetWindow(HWND__* hWnd, uint uCmd)
	{
		win32LastError = ERROR_INVALID_WINDOW_HANDLE;
		return null;
	}

	/// <summary>
	/// A null window means all windows, which succeeds with none to redraw.
	/// </summary>
	internal static unsafe int InvalidateRect(HWND__* hWnd, void* lpRect, int bErase)
	{
		if (hWnd == null)
			return 1;
		win32LastError = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}

	internal static unsafe int ScreenToClient(HWND__* hWnd, tagPOINT* lpPoint)
	{
		win32LastError = ERROR_INVALID_WINDOW_HANDLE;
		return 0;
	}

	/// <summary>
	/// No module here holds an accelerator table: ERROR_RESOURCE_TYPE_NOT_FOUND (1813).
	/// </summary>
	internal static unsafe HACCEL__* LoadAcceleratorsW(HINSTANCE__* hInstance, char* lpTableName)
	{
		win32LastError = 1813u;
		return null;
	}

	internal static unsafe HMENU__* GetSubMenu(HMENU__* hMenu, int nPos)
	{
		win32LastError = ERROR_INVALID_MENU_HANDLE;
		return null;
	}

	internal static unsafe uint GetMenuItemID(HMENU__* hMenu, int nPos)
	{
		win32LastError = ERROR_INVALID_MENU_HANDLE;
		return uint.MaxValue;
	}

	internal static unsafe int GetMenuItemCount(HMENU__* hMenu)
	{
		win32LastError = ERROR_INVALID_MENU_HANDLE;
		return -1;
	}

	/// <summary>
	/// No device notification is ever registered here, so every handle is invalid.
	/// </summary>
	internal static unsafe int UnregisterDeviceNotification(void* Handle)
	{
		win32LastError = ERROR_INVALID_HANDLE;
		return 0;
	}

	/// <summary>
	/// Registering the common control window classes has nothing to act on without windows.
	/// </summary>
	internal static void InitCommonControls()
	{
	}
}
