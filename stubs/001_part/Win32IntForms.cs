// int-handle forms of the Windows calls the 32-bit-int files make
// (Module1.cs, Module1.4.cs, Module1.5.cs, Module1_.cs keep handles in 32-bit ints), each forwarding
// to the typed form; and SendMessageW with a pointer LPARAM, which is the same 32 bits on x86.
internal partial class Module1
{
	internal static unsafe int SendMessageW(int hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageW((HWND__*)hWnd, Msg, wParam, lParam);
	}

	internal static unsafe int SendMessageW(HWND__* hWnd, uint Msg, uint wParam, void* lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, (int)lParam);
	}

	internal static unsafe uint WaitForSingleObject(int hHandle, uint dwMilliseconds)
	{
		return WaitForSingleObject((void*)hHandle, dwMilliseconds);
	}

	internal static unsafe int SetEvent(int hEvent)
	{
		return SetEvent((void*)hEvent);
	}

	internal static unsafe int ResetEvent(int hEvent)
	{
		return ResetEvent((void*)hEvent);
	}
}
