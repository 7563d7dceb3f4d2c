using Xunit;

public unsafe class OverloadTests
{
	// CList<UINT> (aah): vptr, head +4, tail +8, count +12, free +16, blocks +20, block size +24.
	static aah* NewList(int blockSize)
	{
		aah* list = (aah*)Module1.@new(28);
		for (int i = 0; i < 28; i += 4)
			*(int*)((byte*)list + i) = 0;
		*(int*)((byte*)list + 24) = blockSize;
		return list;
	}

	static uint[] Walk(aah* list)
	{
		var items = new System.Collections.Generic.List<uint>();
		__POSITION* pos = Module1.fmp(list);
		while (pos != null)
			items.Add(*Module1.fmq(list, &pos));
		return items.ToArray();
	}

	[Fact]
	public void AddTailLinksNodesFromBlocksAndAppendsAWholeList()
	{
		aah* a = NewList(2);
		uint* v = (uint*)Module1.@new(4);
		for (*v = 10; *v < 13; (*v)++)
			Module1.fmi(a, v);
		Assert.Equal(new uint[] { 10, 11, 12 }, Walk(a));
		Assert.Equal(3, *(int*)((byte*)a + 12));
		// Three nodes from two-node blocks: two blocks chained newest first, one node left free.
		int newer = *(int*)((byte*)a + 20);
		Assert.NotEqual(0, *(int*)newer);
		Assert.Equal(0, *(int*)*(int*)newer);
		int free = *(int*)((byte*)a + 16);
		Assert.Equal(newer + 8 + 12, free);
		Assert.Equal(0, *(int*)free);
		// Previous links run back from the tail to the head, whose previous is null.
		int tail = *(int*)((byte*)a + 8);
		Assert.Equal(0, *(int*)tail);
		int middle = *(int*)(tail + 4);
		Assert.Equal(*(int*)((byte*)a + 4), *(int*)(middle + 4));
		Assert.Equal(0, *(int*)(*(int*)((byte*)a + 4) + 4));

		aah* c = NewList(10);
		*v = 7;
		Module1.fmi(c, v);
		Module1.fmi(c, a);
		Assert.Equal(new uint[] { 7, 10, 11, 12 }, Walk(c));
		Assert.Equal(4, *(int*)((byte*)c + 12));
		Assert.Equal(6, FreeCount(c));
	}

	static int FreeCount(aah* list)
	{
		int n = 0;
		for (int p = *(int*)((byte*)list + 16); p != 0; p = *(int*)p)
			n++;
		return n;
	}
}
