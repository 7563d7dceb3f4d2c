internal partial class Module1
{
	/// <summary>
	/// The byte ring of a CFifo: buffer pointer at 12, its size at 16, read index at 20 and byte
	/// count at 28. Offsets 0 to 8 (dwz), 24 (dxb) and the event at 56 (dxc) belong to the other
	/// CFifo members.
	/// </summary>
	internal static unsafe void dwq(CFifo* b)
	{
		uint buffer = (uint)*(int*)((byte*)b + 12);
		if (buffer != 0U)
			delete((void*)buffer);
		*(int*)((byte*)b + 12) = 0;
		*(int*)((byte*)b + 16) = 0;
		dwr(b);
		uint fifoEvent = (uint)*(int*)((byte*)b + 56);
		if (fifoEvent != 0U)
			CloseHandle((void*)fifoEvent);
		*(int*)((byte*)b + 56) = 0;
	}

	internal static unsafe void dwr(CFifo* b)
	{
		*(int*)((byte*)b + 20) = 0;
		*(int*)((byte*)b + 28) = 0;
	}

	/// <summary>
	/// Appends bytes until the ring is full and returns how many were taken.
	/// </summary>
	internal static unsafe int dww(CFifo* b, sbyte* pData, int size)
	{
		byte* buffer = (byte*)*(int*)((byte*)b + 12);
		uint capacity = *(uint*)((byte*)b + 16);
		uint* count = (uint*)((byte*)b + 28);
		int written = 0;
		while (written < size && *count < capacity)
		{
			buffer[(*(uint*)((byte*)b + 20) + *count) % capacity] = (byte)pData[written];
			*count = *count + 1U;
			written++;
		}
		return written;
	}

	/// <summary>
	/// The next byte (0 to 255), or -1 when the ring is empty.
	/// </summary>
	internal static unsafe short dwx(CFifo* b)
	{
		uint* count = (uint*)((byte*)b + 28);
		if (*count == 0U)
			return -1;
		uint* head = (uint*)((byte*)b + 20);
		byte value = ((byte*)*(int*)((byte*)b + 12))[*head];
		*head = (*head + 1U) % *(uint*)((byte*)b + 16);
		*count = *count - 1U;
		return value;
	}

	/// <summary>
	/// Takes up to nMaxLength bytes and returns how many it took.
	/// </summary>
	internal static unsafe int dwx(CFifo* b, sbyte* lpszBlock, int nMaxLength)
	{
		int read = 0;
		while (read < nMaxLength)
		{
			short value = dwx(b);
			if (value == -1)
				break;
			lpszBlock[read] = (sbyte)value;
			read++;
		}
		return read;
	}
}
