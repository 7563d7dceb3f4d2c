using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Makes the objects the comm object owns: the HModem at 312 (fel ties it back to this object),
	/// the async parser at 284 with its sending (64) and received (92) queues, no message at 308.
	/// The window handle goes to 296 and the two message ids to 300 and 304, where fbj and fbi post
	/// them.
	/// </summary>
	internal unsafe static void ezp(AlnenorDeviceComm.CDeviceComm* b, int hWnd, uint msgA, uint msgB)
	{
		*(int*)((byte*)b + 296) = hWnd;
		*(int*)((byte*)b + 300) = (int)msgA;
		*(int*)((byte*)b + 304) = (int)msgB;
		AlnenorDeviceComm.CHModem* modem = (AlnenorDeviceComm.CHModem*)@new(1052u);
		*(int*)((byte*)b + 312) = (int)fel(modem, b);
		byte* parser = (byte*)@new(132u);
		for (int i = 0; i < 132; i += 4)
		{
			*(int*)(parser + i) = 0;
		}
		ConstructQueue((std.qx*)(parser + 64));
		ConstructQueue((std.qx*)(parser + 92));
		*(int*)((byte*)b + 284) = (int)parser;
		*(int*)((byte*)b + 308) = 0;
	}

	/// <summary>
	/// Frees what ezp made (and the message taken by fbr at 308), then the CPortMan part goes
	/// through enu.
	/// </summary>
	internal unsafe static void ezt(AlnenorDeviceComm.CDeviceComm* b)
	{
		if (*(int*)((byte*)b + 308) != 0)
		{
			DeleteMessageDetails((AlnenorDeviceComm.CMessageDetails*)(*(int*)((byte*)b + 308)), 1u);
		}
		if (*(int*)((byte*)b + 312) != 0)
		{
			ezu((AlnenorDeviceComm.CHModem*)(*(int*)((byte*)b + 312)), 1u);
		}
		if (*(int*)((byte*)b + 284) != 0)
		{
			ezv((AlnenorDeviceComm.CAsyncParser*)(*(int*)((byte*)b + 284)), 1u);
		}
		enu((CPortMan*)b);
	}

	/// <summary>
	/// Sends one byte (the HModem's 'C' or ACK) through the port's byte write.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool enb(AlnenorDeviceComm.CDeviceComm* b, byte c)
	{
		return dzy(bwz((CPortMan*)b), c);
	}

	/// <summary>
	/// Purges the port between HModem steps. The wait argument (always 0) is not used.
	/// </summary>
	internal unsafe static void fbh(AlnenorDeviceComm.CDeviceComm* b, int wait)
	{
		enn((CPortMan*)b);
	}

	/// <summary>
	/// Resync after purge and parser reset: succeeds when there is a port to talk to. The fragment
	/// shows no exchange for it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fav(AlnenorDeviceComm.CDeviceComm* b, [MarshalAs(UnmanagedType.U1)] bool bPurged)
	{
		return bwz((CPortMan*)b) != null;
	}

	/// <summary>
	/// Goodbye before a close that is not an unplug. The fragment shows no bytes for it, so nothing
	/// is sent.
	/// </summary>
	internal unsafe static void fax(AlnenorDeviceComm.CDeviceComm* b)
	{
	}

	/// <summary>
	/// Waits on the received-message semaphore (fac). On a message, the front of the parser's
	/// received queue is taken off it and kept at 308 (the one kept before is freed), its text is
	/// copied to sAsyncMessage and its payload type returned. A timeout returns 0, no type. The
	/// second flag is not used.
	/// </summary>
	internal unsafe static AlnenorDeviceComm.CMessageDetails.PayloadType_t fbr(AlnenorDeviceComm.CDeviceComm* b, ATL.pp* sAsyncMessage, [MarshalAs(UnmanagedType.U1)] bool bWaitingForMenuResponse, [MarshalAs(UnmanagedType.U1)] bool flag, int timeout)
	{
		if (!fac(b, timeout))
		{
			return (AlnenorDeviceComm.CMessageDetails.PayloadType_t)0;
		}
		AlnenorDeviceComm.CMessageDetails* msg = fbk(b);
		PopQueue((std.qx*)(*(int*)((byte*)b + 284) + 92));
		if (*(int*)((byte*)b + 308) != 0)
		{
			DeleteMessageDetails((AlnenorDeviceComm.CMessageDetails*)(*(int*)((byte*)b + 308)), 1u);
		}
		*(int*)((byte*)b + 308) = (int)msg;
		fup(sAsyncMessage, (ATL.pp*)msg);
		return ffb(msg, bWaitingForMenuResponse);
	}
}
