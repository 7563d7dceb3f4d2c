using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Resets the parser, frees every message left in the sending (64) and received (92) queues,
	/// then the queues' storage.
	/// </summary>
	internal unsafe static void evd(AlnenorDeviceComm.CAsyncParser* b)
	{
		eve(b);
		for (int q = 64; q <= 92; q += 28)
		{
			std.qx* queue = (std.qx*)((byte*)b + q);
			while (!IsQueueEmpty(queue))
			{
				DeleteMessageDetails(evs((AlnenorDeviceComm.qw*)queue), 1u);
				PopQueue(queue);
			}
			DestroyQueue(queue);
		}
	}

	/// <summary>
	/// Drops the message being assembled at 60 and clears the state at 0 and the step count at 12.
	/// The queues are kept.
	/// </summary>
	internal unsafe static void eve(AlnenorDeviceComm.CAsyncParser* b)
	{
		if (*(int*)((byte*)b + 60) != 0)
		{
			DeleteMessageDetails((AlnenorDeviceComm.CMessageDetails*)(*(int*)((byte*)b + 60)), 1u);
		}
		*(int*)((byte*)b + 60) = 0;
		*(int*)b = 0;
		*(int*)((byte*)b + 12) = 0;
	}

	/// <summary>
	/// Result of a good transfer: the message is finished and queued (512).
	/// </summary>
	internal unsafe static int evk(AlnenorDeviceComm.CAsyncParser* b)
	{
		return FinishMessage(b);
	}

	/// <summary>
	/// Result of a failed transfer: the partial message is dropped and no result bit (0) is given.
	/// </summary>
	internal unsafe static int evl(AlnenorDeviceComm.CAsyncParser* b)
	{
		eve(b);
		return 0;
	}

	internal unsafe static ATL.pp* evn(AlnenorDeviceComm.CAsyncParser* b)
	{
		return GetCurrentMessage(b);
	}

	internal unsafe static uint evp(AlnenorDeviceComm.CAsyncParser* b)
	{
		return GetMessageLength(b);
	}
}
