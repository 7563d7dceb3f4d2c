// Stand-in for the C++ standard library's deque internals (MSVC, x86 layout) for the element types
// the fragment keeps: CString, UINT, WORD and CMessageDetails*. A deque is {proxy, map, map size,
// offset, size} at 0, 4, 8, 12 and 16; each block holds 16 bytes (four 4-byte or eight 2-byte
// elements) and element n sits at map[(n / per block) & (map size - 1)]. Also the queue front and
// push of the parser's message queues, whose deque sits at offset 0.
using System;

internal partial class Module1
{
	private static unsafe byte* DequeAt(void* d, uint off, uint es)
	{
		uint perBlock = 16u / es;
		int* map = (int*)*(int*)((byte*)d + 4);
		return (byte*)map[(off / perBlock) & (*(uint*)((byte*)d + 8) - 1u)] + off % perBlock * es;
	}

	/// <summary>
	/// Same as DequeAt, allocating the element's block when it has none yet.
	/// </summary>
	private static unsafe byte* DequeSlot(void* d, uint off, uint es)
	{
		int* map = (int*)*(int*)((byte*)d + 4);
		int* block = map + ((off / (16u / es)) & (*(uint*)((byte*)d + 8) - 1u));
		if (*block == 0)
			*block = (int)dju(16u);
		return DequeAt(d, off, es);
	}

	/// <summary>
	/// Doubles the map (at least 8 slots) until _Count more slots fit. The slots from the first
	/// block's on keep their index; the ones before it move past the old end, or wrap to the front.
	/// </summary>
	private static unsafe void DequeGrowmap(void* d, uint _Count, uint es, uint maxSize)
	{
		uint perBlock = 16u / es;
		uint mapSize = *(uint*)((byte*)d + 8);
		uint newSize = mapSize != 0u ? mapSize : 1u;
		while (newSize - mapSize < _Count || newSize < 8u)
		{
			if (maxSize / perBlock - newSize < newSize)
				throw new InvalidOperationException("deque<T> too long");
			newSize *= 2u;
		}
		_Count = newSize - mapSize;
		uint first = *(uint*)((byte*)d + 12) / perBlock;
		int* map = (int*)*(int*)((byte*)d + 4);
		int* fresh = (int*)dju(dib(newSize));
		memmove(fresh + first, map + first, (mapSize - first) * 4u);
		if (first <= _Count)
		{
			memmove(fresh + mapSize, map, first * 4u);
			for (uint i = mapSize + first; i < newSize; i++)
				fresh[i] = 0;
			for (uint i = 0u; i < first; i++)
				fresh[i] = 0;
		}
		else
		{
			memmove(fresh + mapSize, map, _Count * 4u);
			memmove(fresh, map + _Count, (first - _Count) * 4u);
			for (uint i = first - _Count; i < first; i++)
				fresh[i] = 0;
		}
		if (map != null)
			StlDeallocate(map, mapSize * 4u);
		*(int*)((byte*)d + 4) = (int)fresh;
		*(uint*)((byte*)d + 8) = newSize;
	}

	/// <summary>
	/// Makes room at the back and counts the new element; the caller constructs it in the slot.
	/// </summary>
	private static unsafe byte* DequeBack(void* d, uint es, uint maxSize)
	{
		uint perBlock = 16u / es;
		uint* p = (uint*)d;
		if ((p[3] + p[4]) % perBlock == 0u && p[2] <= (p[4] + perBlock) / perBlock)
			DequeGrowmap(d, 1u, es, maxSize);
		p[3] &= p[2] * perBlock - 1u;
		byte* slot = DequeSlot(d, p[3] + p[4], es);
		p[4]++;
		return slot;
	}

	private static unsafe byte* DequeFront(void* d, uint es, uint maxSize)
	{
		uint perBlock = 16u / es;
		uint* p = (uint*)d;
		if (p[3] % perBlock == 0u && p[2] <= (p[4] + perBlock) / perBlock)
			DequeGrowmap(d, 1u, es, maxSize);
		p[3] &= p[2] * perBlock - 1u;
		uint off = (p[3] != 0u ? p[3] : p[2] * perBlock) - 1u;
		byte* slot = DequeSlot(d, off, es);
		p[3] = off;
		p[4]++;
		return slot;
	}

	/// <summary>
	/// Frees the blocks, last first, and the map of an emptied deque.
	/// </summary>
	private static unsafe void DequeFree(void* d)
	{
		int* map = (int*)*(int*)((byte*)d + 4);
		for (uint i = *(uint*)((byte*)d + 8); i > 0u; )
			if (map[--i] != 0)
				StlDeallocate((void*)map[i], 16u);
		if (map != null)
			StlDeallocate(map, *(uint*)((byte*)d + 8) * 4u);
		*(int*)((byte*)d + 8) = 0;
		*(int*)((byte*)d + 4) = 0;
	}

	// deque<CString>

	internal static unsafe void ccl(std.gh* b)
	{
		while (*(int*)((byte*)b + 16) != 0)
			ccw(b);
		DequeFree(b);
	}

	internal static unsafe void ccw(std.gh* b)
	{
		frm((ATL.et*)DequeAt(b, *(uint*)((byte*)b + 12) + *(uint*)((byte*)b + 16) - 1u, 4u));
		if (--*(int*)((byte*)b + 16) == 0)
			*(int*)((byte*)b + 12) = 0;
	}

	internal static unsafe void cdj(std.gh* b)
	{
		frh((ATL.et*)DequeBack(b, 4u, cdg(b)));
	}

	internal static unsafe void csk(std.gh* b, ATL.et* _Val)
	{
		frh((ATL.et*)DequeBack(b, 4u, cdg(b)), _Val);
	}

	internal static unsafe void ctu(std.gh* b, ATL.et* _Val)
	{
		frh((ATL.et*)DequeFront(b, 4u, cdg(b)), _Val);
	}

	/// <summary>
	/// Appends copies of every element of _Right, front to back.
	/// </summary>
	internal static unsafe void cea(std.gh* b, std.gh* _Right)
	{
		for (uint i = 0u; i < *(uint*)((byte*)_Right + 16); i++)
			csk(b, (ATL.et*)DequeAt(_Right, *(uint*)((byte*)_Right + 12) + i, 4u));
	}

	/// <summary>
	/// Checked iterator: proxy at 0 (whose first word is the deque), offset at 8.
	/// </summary>
	internal static unsafe ATL.et* cbu(std.gj* b)
	{
		return (ATL.et*)DequeAt((void*)*(int*)*(int*)b, *(uint*)((byte*)b + 8), 4u);
	}

	/// <summary>
	/// Unchecked iterator: deque at 0, offset at 4.
	/// </summary>
	internal static unsafe ATL.et* cms(std.fp* b)
	{
		return (ATL.et*)DequeAt((void*)*(int*)b, *(uint*)((byte*)b + 4), 4u);
	}

	// deque<UINT>

	internal static unsafe void cfa(std.ge* b)
	{
		while (*(int*)((byte*)b + 16) != 0)
			cfl(b);
		DequeFree(b);
	}

	internal static unsafe void cfo(std.ge* b, uint* _Val)
	{
		*(uint*)DequeBack(b, 4u, cfv(b)) = *_Val;
	}

	internal static unsafe void cuy(std.ge* b, uint* _Val)
	{
		*(uint*)DequeBack(b, 4u, cfv(b)) = *_Val;
	}

	internal static unsafe void cwe(std.ge* b, uint* _Val)
	{
		*(uint*)DequeFront(b, 4u, cfv(b)) = *_Val;
	}

	internal static unsafe void cfy(std.ge* b)
	{
		*(uint*)DequeBack(b, 4u, cfv(b)) = 0u;
	}

	internal static unsafe uint* cfs(std.ge* b, uint _Pos)
	{
		return (uint*)DequeAt(b, *(uint*)((byte*)b + 12) + _Pos, 4u);
	}

	internal static unsafe void cgp(std.ge* b, std.ge* _Right)
	{
		for (uint i = 0u; i < *(uint*)((byte*)_Right + 16); i++)
			cuy(b, cfs(_Right, i));
	}

	internal static unsafe uint* clu(std.fs* b)
	{
		return (uint*)DequeAt((void*)*(int*)b, *(uint*)((byte*)b + 4), 4u);
	}

	internal static unsafe uint* cmf(std.gz* b)
	{
		return (uint*)DequeAt((void*)*(int*)*(int*)b, *(uint*)((byte*)b + 8), 4u);
	}

	// deque<WORD>

	internal static unsafe void chp(std.gb* b)
	{
		while (*(int*)((byte*)b + 16) != 0)
			cia(b);
		DequeFree(b);
	}

	internal static unsafe void cid(std.gb* b, ushort* _Val)
	{
		*(ushort*)DequeBack(b, 2u, cik(b)) = *_Val;
	}

	internal static unsafe void cxg(std.gb* b, ushort* _Val)
	{
		*(ushort*)DequeBack(b, 2u, cik(b)) = *_Val;
	}

	internal static unsafe ushort* cih(std.gb* b, uint _Pos)
	{
		return (ushort*)DequeAt(b, *(uint*)((byte*)b + 12) + _Pos, 2u);
	}

	/// <summary>
	/// Destructor: clears, then frees the 8-byte proxy at offset 0.
	/// </summary>
	internal static unsafe void cjc(std.gb* b)
	{
		chp(b);
		std._Container_proxy* pProxy = (std._Container_proxy*)*(int*)b;
		*(int*)b = 0;
		delete(pProxy, 8u);
	}

	internal static unsafe void cje(std.gb* b, std.gb* _Right)
	{
		for (uint i = 0u; i < *(uint*)((byte*)_Right + 16); i++)
			cxg(b, cih(_Right, i));
	}

	internal static unsafe ushort* ckz(std.fv* b)
	{
		return (ushort*)DequeAt((void*)*(int*)b, *(uint*)((byte*)b + 4), 2u);
	}

	internal static unsafe ushort* clk(std.hg* b)
	{
		return (ushort*)DequeAt((void*)*(int*)*(int*)b, *(uint*)((byte*)b + 8), 2u);
	}

	// deque<CMessageDetails*> and the parser's queues

	/// <summary>
	/// Constructor: all fields zero, then a proxy linked both ways.
	/// </summary>
	internal static unsafe void evw(std.qy* b)
	{
		InitCompressedPair((std.rd*)b, default(std._Zero_then_variadic_args_t));
		cue((std._Container_base12*)b, (std.hx*)GetDequeAllocator(b));
	}

	internal static unsafe void ewd(std.qy* b)
	{
		while (*(int*)((byte*)b + 16) != 0)
			PopBackCount(b);
		DequeFree(b);
	}

	internal static unsafe AlnenorDeviceComm.CMessageDetails** exa(std.rg* b)
	{
		return (AlnenorDeviceComm.CMessageDetails**)DequeAt((void*)*(int*)b, *(uint*)((byte*)b + 4), 4u);
	}

	internal static unsafe void exi(std.qy* b, AlnenorDeviceComm.CMessageDetails** _Val)
	{
		*(int*)DequeBack(b, 4u, MaxDequeSize(b)) = *(int*)_Val;
	}

	/// <summary>
	/// The oldest message, left in the queue; null when the queue is empty.
	/// </summary>
	internal static unsafe AlnenorDeviceComm.CMessageDetails* evs(AlnenorDeviceComm.qw* b)
	{
		if (GetQueueSize(b) == 0u)
			return null;
		return (AlnenorDeviceComm.CMessageDetails*)*(int*)DequeAt(b, *(uint*)((byte*)b + 12), 4u);
	}

	internal static unsafe void evt(AlnenorDeviceComm.qw* b, AlnenorDeviceComm.CMessageDetails* pMessage)
	{
		exi((std.qy*)b, &pMessage);
	}
}
