using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Closes the port, gives back a borrowed one and closes the port event at 232 that
	/// WaitForPortEvent waits on.
	/// </summary>
	internal static unsafe void enu(CPortMan* b)
	{
		eoj(b, false);
		ReleaseDevice(b);
		uint portEvent = (uint)*(int*)((byte*)b + 232);
		if (portEvent != 0U)
		{
			CloseHandle((void*)portEvent);
			*(int*)((byte*)b + 232) = 0;
		}
	}

	/// <summary>
	/// Opens the port kept at 88 (bwz). Without a port there is nothing to open.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eoi(CPortMan* b)
	{
		CPort* port = bwz(b);
		return port != null && PortOpen(port);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eoj(CPortMan* b, [MarshalAs(UnmanagedType.U1)] bool unplug)
	{
		CPort* port = bwz(b);
		return port != null && dzs(port, unplug);
	}

	/// <summary>
	/// Reconnects: the port is closed, then opened again.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool epg(CPortMan* b)
	{
		eoj(b, false);
		return eoi(b);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool enn(CPortMan* b)
	{
		CPort* port = bwz(b);
		return port != null && PortPurge(port);
	}

	/// <summary>
	/// The callers fix only the arguments: a value (the device's at 288, or 0) and 30000 or 256.
	/// No timer of the port manager is known, so nothing is armed here.
	/// </summary>
	internal static unsafe void eoo(CPortMan* b, int value, uint ms)
	{
	}

	/// <summary>
	/// The callers fix only the arguments (the device's value at 292 and 0x31000058); nothing of
	/// the port manager is known to hold it.
	/// </summary>
	internal static unsafe void eop(CPortMan* b, int value, uint parameter)
	{
	}

	/// <summary>
	/// The three values go, in order, into the first three COMMTIMEOUTS fields (read interval,
	/// read multiplier, read constant); the write timeouts stay 0. Without a port nothing is set.
	/// </summary>
	internal static unsafe void epa(CPortMan* b, uint interval, uint multiplier, uint constant)
	{
		CPort* port = bwz(b);
		if (port == null)
			return;
		int* timeouts = stackalloc int[5];
		timeouts[0] = (int)interval;
		timeouts[1] = (int)multiplier;
		timeouts[2] = (int)constant;
		timeouts[3] = 0;
		timeouts[4] = 0;
		PortSetTimeouts(port, (_COMMTIMEOUTS*)timeouts);
	}

	/// <summary>
	/// enp and epu are called only with (0, 0, 0, true), from the port manager and from the
	/// settings dialog; what they do with it is not fixed by any caller.
	/// </summary>
	internal static unsafe void enp(CPortMan* b, int a, uint c, uint d, [MarshalAs(UnmanagedType.U1)] bool e)
	{
	}

	internal static unsafe void epu(CPortManGui* b, int a, int c, int d, [MarshalAs(UnmanagedType.U1)] bool e)
	{
	}

	/// <summary>
	/// Returns the index of the first CPortDetails in the vector at 8 with any bit of the mask at
	/// 76 set in its capability word (cae), or -1 when none has.
	/// </summary>
	internal static unsafe int eho(CMapStringToPort* b)
	{
		int* first = (int*)*(int*)((byte*)b + 8);
		int count = (*(int*)((byte*)b + 12) - (int)first) >> 2;
		for (int i = 0; i < count; i++)
		{
			if (cae((CPortDetails*)first[i], (uint)*(int*)((byte*)b + 76)))
				return i;
		}
		return -1;
	}

	/// <summary>
	/// eyk calls this with (0, 0). The value goes into 260, the one field CCommLib adds (eyh reads
	/// it, eyi clears it), and is passed on with the detail through NotifyStatus.
	/// </summary>
	internal static unsafe void fmv(CCommLib* b, int status, uint detail)
	{
		*(int*)((byte*)b + 260) = status;
		NotifyStatus((CPortMan*)b, (uint)status, detail);
	}

	/// <summary>
	/// Gives a borrowed port back: the return message (id at 12) goes out through dzd with this
	/// side's window from 40.
	/// </summary>
	internal static unsafe void dyu(CInterProcCommPortBorrow* b)
	{
		dzd((CInterProcMsg*)b, (HWND__*)*(int*)((byte*)b + 40), 0);
	}
}
