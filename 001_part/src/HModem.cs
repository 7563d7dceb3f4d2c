internal partial class Module1
{
	/// <summary>
	/// Reads what the port has, up to 1024 bytes, into the block buffer at 20 and keeps the count at
	/// 8. The status is 0 when nothing came, else the first byte received: feq compares it with
	/// its codes 2, 5 and 6.
	/// </summary>
	internal unsafe static int fer(AlnenorDeviceComm.CHModem* b)
	{
		int n = dzv(bwz((CPortMan*)(*(int*)b)), (sbyte*)((byte*)b + 20), 1024);
		*(int*)((byte*)b + 8) = n;
		return (n > 0) ? *((byte*)b + 20) : 0;
	}

	/// <summary>
	/// Checks the bytes after the first with fek: a block that carries its own CRC-16 at its end
	/// gives 0. A good block, less its CRC, is appended to the collector buffer at 1044 (length at
	/// 1048) and acknowledged with ACK (fen). Either way 1 is returned, so feq goes on to fbh and the
	/// next fer.
	/// </summary>
	internal unsafe static int fes(AlnenorDeviceComm.CHModem* b)
	{
		int n = *(int*)((byte*)b + 8);
		if (n > 2 && fek((byte*)b + 21, n - 1) == 0)
		{
			memmove((byte*)(*(int*)((byte*)b + 1044)) + *(int*)((byte*)b + 1048), (byte*)b + 21, (uint)(n - 3));
			*(int*)((byte*)b + 1048) = *(int*)((byte*)b + 1048) + (n - 3);
			fen(b);
		}
		return 1;
	}
}
