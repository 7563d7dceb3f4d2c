using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Releases the port's events: the action event pair at 36 and the close pair at 44 (bvy), the
	/// active event at 52 and the read event at 72.
	/// </summary>
	internal static unsafe void dzo(CPort* b)
	{
		bvy((CActionEvent*)((byte*)b + 36));
		bvy((CActionEvent*)((byte*)b + 44));
		uint active = (uint)*(int*)((byte*)b + 52);
		if (active != 0U)
			CloseHandle((void*)active);
		uint read = (uint)*(int*)((byte*)b + 72);
		if (read != 0U)
			CloseHandle((void*)read);
		*(int*)((byte*)b + 52) = 0;
		*(int*)((byte*)b + 72) = 0;
	}

	/// <summary>
	/// Starts reading: the read state is reset (which marks the port active), then the read
	/// thread is woken.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool eaz(CPort* b)
	{
		PortResetReadState(b);
		PortNotifyReadThread(b);
		return true;
	}

	/// <summary>
	/// One pass of the worker thread for an active port. It polls the three handles
	/// PortResetReadState put at 132: the action event answers through PortRemoveActionEvent; the
	/// close event makes the port inactive and answers PortCloseRoutine through bwc. A completed
	/// read (index 1) has nothing to take from, as no device is open here.
	/// </summary>
	internal static unsafe void eas(CPort* b)
	{
		if (!PortIsActive(b))
			return;
		switch (WaitForMultipleObjects(3u, (void**)((byte*)b + 132), 0, 0u))
		{
		case 0u:
			PortRemoveActionEvent(b);
			break;
		case 2u:
			ResetEvent((void*)*(int*)((byte*)b + 52));
			bwc((CActionEvent*)((byte*)b + 44));
			break;
		}
	}

	/// <summary>
	/// eta and etb wake the thread manager's worker for the port it holds; the manager has one work
	/// event, so both go through ThreadManSignal, which waits until the worker answers.
	/// </summary>
	internal static unsafe void eta(CThreadMan* b)
	{
		ThreadManSignal(b);
	}

	internal static unsafe void etb(CThreadMan* b)
	{
		ThreadManSignal(b);
	}

	/// <summary>
	/// No constructor of CPortDetails is known, so there is nothing it allocated to release; the
	/// fields read here (48 to 55) are plain values.
	/// </summary>
	internal static unsafe void ecg(CPortDetails* b)
	{
	}

	/// <summary>
	/// The HID write goes through the port's write; no HID device is open here, so it fails as
	/// that write does.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool edi(CPortHidBase* b, byte* str, uint size)
	{
		return PortWrite((CPort*)b, (sbyte*)str, size);
	}

	/// <summary>
	/// HidPosCleanup calls this with 1 only; nothing the HID-POS port holds is known to release.
	/// </summary>
	internal static unsafe void eer(CPortHidPos* b, int flag)
	{
	}

	/// <summary>
	/// Status bits 4 or 5 in the read data: the port checks its error status.
	/// </summary>
	internal static unsafe void eft(CPortHidSurePosSio* b)
	{
		SioCheckErrorStatus(b);
	}

	/// <summary>
	/// One piece of SioWrite, at most the output report length less 5, written through edi.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool efz(CPortHidSurePosSio* b, sbyte* str, uint size)
	{
		return edi((CPortHidBase*)b, (byte*)str, size);
	}

	/// <summary>
	/// CComm2 is a CPort (its read functor at 12, its DCB pointer at 20): its destructor ends in
	/// the port's.
	/// </summary>
	internal static unsafe void dln(CComm2* b)
	{
		dzo((CPort*)b);
	}

	/// <summary>
	/// dol and dom get the DCB from the CDcb at 20, but the fake-baud table they would remap it with
	/// is not located by any caller; they go through the port's own cleanup and setup.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dol(CCommSpecialBaudLayer* b, _DCB* dcb)
	{
		return PortCleanup((CPort*)b);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool dom(CCommSpecialBaudLayer* b, _DCB* dcb)
	{
		return PortSetup((CPort*)b);
	}

	/// <summary>
	/// Frees the preparsed data at 80 (dyb).
	/// </summary>
	internal static unsafe void dxy(CHidInfo* b)
	{
		dyb(b);
	}
}
