using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// An empty text (the default string constructor: CStringA and CStringW share the empty
	/// string), the reset values of feu, the state at 24 and the field at 28 at 0.
	/// </summary>
	internal unsafe static AlnenorDeviceComm.CMessageDetails* eut(AlnenorDeviceComm.CMessageDetails* b)
	{
		frh((ATL.et*)b);
		*(int*)((byte*)b + 24) = 0;
		*(int*)((byte*)b + 28) = 0;
		feu(b);
		return b;
	}

	/// <summary>
	/// As above, with the Length bytes at pReceived as the text. Not yet classified (byte 20 is 0),
	/// so ffb will parse it.
	/// </summary>
	internal unsafe static AlnenorDeviceComm.CMessageDetails* eut(AlnenorDeviceComm.CMessageDetails* b, sbyte* pReceived, uint Length)
	{
		eut(b);
		ffl(b, pReceived, (int)Length);
		return b;
	}

	/// <summary>
	/// Classifies a payload that is not a messenger one. The fragment shows no header for the
	/// types 2 and 3, so the status byte is taken (ffe) and the whole text becomes a plain payload
	/// (fey: type 1, ready). bWaitingForMenuResponse is not used.
	/// </summary>
	internal unsafe static void ffc(AlnenorDeviceComm.CMessageDetails* b, [MarshalAs(UnmanagedType.U1)] bool bWaitingForMenuResponse)
	{
		ffe(b);
		fey(b);
	}

	/// <summary>
	/// Messenger payload: ffd has already made the whole text the window and marked it ready; the
	/// fragment shows no further layout to parse.
	/// </summary>
	internal unsafe static void fff(AlnenorDeviceComm.CMessageDetails* b)
	{
	}

	/// <summary>
	/// Appends AddSize bytes to the text.
	/// </summary>
	internal unsafe static void ffl(AlnenorDeviceComm.CMessageDetails* b, sbyte* pReceived, int AddSize)
	{
		int length = fua((ATL.ps*)b);
		sbyte* text = fvj((ATL.ps*)b, length + AddSize);
		memmove(text + length, pReceived, (uint)AddSize);
		fvi((ATL.ps*)b, length + AddSize);
	}
}
