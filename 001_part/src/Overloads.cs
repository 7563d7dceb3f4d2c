internal partial class Module1
{
	/// <summary>
	/// The int-count form the uint form forwards to: the bytes go into the fifo through dww.
	/// </summary>
	internal static unsafe int dwk(CFifo* b, sbyte* pData, int size)
	{
		return dww(b, pData, size);
	}

	/// <summary>
	/// Appends one element at the tail (head +4, tail +8, count +12). Nodes are 12 bytes: next,
	/// previous, element. They come from the free list at +16; when it is empty, a block of +24
	/// nodes after an 8-byte header (dqc) is chained onto +20, which fmj hands to fsk.
	/// </summary>
	internal static unsafe __POSITION* fmi(aah* pThis, uint* newElement)
	{
		if (*(int*)((byte*)pThis + 16) == 0)
		{
			int nBlockSize = *(int*)((byte*)pThis + 24);
			CPlex* block = (CPlex*)@new((uint)(8 + nBlockSize * 12));
			*(int*)block = *(int*)((byte*)pThis + 20);
			*(int*)((byte*)pThis + 20) = (int)block;
			for (int i = nBlockSize - 1; i >= 0; i--)
			{
				byte* p = (byte*)dqc(block) + i * 12;
				*(int*)p = *(int*)((byte*)pThis + 16);
				*(int*)((byte*)pThis + 16) = (int)p;
			}
		}
		aah.CNode* node = (aah.CNode*)*(int*)((byte*)pThis + 16);
		*(int*)((byte*)pThis + 16) = *(int*)node;
		*(int*)node = 0;
		*(int*)((byte*)node + 4) = *(int*)((byte*)pThis + 8);
		*(uint*)((byte*)node + 8) = *newElement;
		*(int*)((byte*)pThis + 12) += 1;
		if (*(int*)((byte*)pThis + 8) != 0)
			*(int*)*(int*)((byte*)pThis + 8) = (int)node;
		else
			*(int*)((byte*)pThis + 4) = (int)node;
		*(int*)((byte*)pThis + 8) = (int)node;
		return (__POSITION*)node;
	}
}
