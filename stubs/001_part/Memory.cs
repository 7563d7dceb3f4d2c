// Stand-in for the memory the fragment got from the C++ runtime and kernel32 (operator new and
// delete, HeapAlloc/HeapFree/HeapSize, free, _wcsdup, memmove). The fragment keeps object pointers
// in 32-bit ints, so every block comes from one low arena mapped below 2 GiB.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
	private const long ArenaHint = 0x10000000L;
	private const uint ArenaSize = 64u << 20;
	private static readonly object arenaLock = new object();
	private static long arenaBase;
	private static uint arenaTop;
	// Free blocks by offset, with their sizes; neighbours are merged when a block is freed.
	private static readonly SortedDictionary<uint, uint> arenaFree = new SortedDictionary<uint, uint>();

	[DllImport("libc", EntryPoint = "mmap")]
	private static extern IntPtr unix_mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

	[DllImport("kernel32", EntryPoint = "VirtualAlloc")]
	private static extern IntPtr win_VirtualAlloc(IntPtr address, UIntPtr size, uint type, uint protect);

	private static long ArenaMap()
	{
		for (long hint = ArenaHint; hint < 0x70000000L; hint += ArenaSize)
		{
			IntPtr p = Environment.OSVersion.Platform == PlatformID.Win32NT
				? win_VirtualAlloc(new IntPtr(hint), new UIntPtr(ArenaSize), 0x3000u, 4u)
				: unix_mmap(new IntPtr(hint), new UIntPtr(ArenaSize), 3, 0x22, -1, IntPtr.Zero);
			long a = p.ToInt64();
			if (a > 0 && a + ArenaSize < 0x80000000L)
				return a;
		}
		throw new OutOfMemoryException("no address space below 2 GiB");
	}

	/// <summary>
	/// Each block has an 8-byte header holding its size; blocks are 8-byte aligned. Returns null
	/// when the arena is full.
	/// </summary>
	private static unsafe void* ArenaAlloc(uint size)
	{
		uint need = (size + 15u) & ~7u;
		lock (arenaLock)
		{
			if (arenaBase == 0)
				arenaBase = ArenaMap();
			uint at = uint.MaxValue;
			foreach (KeyValuePair<uint, uint> f in arenaFree)
			{
				if (f.Value >= need)
				{
					at = f.Key;
					break;
				}
			}
			if (at != uint.MaxValue)
			{
				uint free = arenaFree[at];
				arenaFree.Remove(at);
				if (free - need >= 16u)
					arenaFree[at + need] = free - need;
				else
					need = free;
			}
			else
			{
				if ((ulong)arenaTop + need > ArenaSize)
					return null;
				at = arenaTop;
				arenaTop += need;
			}
			byte* block = (byte*)(arenaBase + at);
			*(uint*)block = need;
			*(uint*)(block + 4) = size;
			return block + 8;
		}
	}

	private static unsafe void ArenaFree(void* p)
	{
		if (p == null)
			return;
		lock (arenaLock)
		{
			uint at = (uint)((long)p - 8 - arenaBase);
			uint size = *(uint*)((byte*)p - 8);
			if (arenaFree.TryGetValue(at + size, out uint next))
			{
				arenaFree.Remove(at + size);
				size += next;
			}
			foreach (KeyValuePair<uint, uint> f in arenaFree)
			{
				if (f.Key + f.Value == at)
				{
					at = f.Key;
					size += f.Value;
					break;
				}
				if (f.Key > at)
					break;
			}
			arenaFree[at] = size;
		}
	}

	/// <summary>
	/// Like operator new, a failed allocation throws rather than returning null.
	/// </summary>
	internal static unsafe void* @new(uint size)
	{
		void* p = ArenaAlloc(size);
		if (p == null)
			throw new OutOfMemoryException();
		return p;
	}

	internal static unsafe void delete(void* p)
	{
		ArenaFree(p);
	}

	internal static unsafe void delete(void* p, uint size)
	{
		ArenaFree(p);
	}

	internal static unsafe void free(void* p)
	{
		ArenaFree(p);
	}

	/// <summary>
	/// HEAP_ZERO_MEMORY (8) clears the block; every heap handle draws on the same arena.
	/// </summary>
	internal static unsafe void* HeapAlloc(void* hHeap, uint dwFlags, uint dwBytes)
	{
		byte* p = (byte*)ArenaAlloc(dwBytes);
		if (p != null && (dwFlags & 8u) != 0)
			for (uint i = 0; i < dwBytes; i++)
				p[i] = 0;
		return p;
	}

	internal static unsafe int HeapFree(void* hHeap, uint dwFlags, void* lpMem)
	{
		ArenaFree(lpMem);
		return 1;
	}

	internal static unsafe uint HeapSize(void* hHeap, uint dwFlags, void* lpMem)
	{
		return *(uint*)((byte*)lpMem - 4);
	}

	internal static unsafe char* _wcsdup(char* s)
	{
		if (s == null)
			return null;
		int n = 0;
		while (s[n] != '\0')
			n++;
		char* copy = (char*)ArenaAlloc((uint)(n + 1) * 2u);
		if (copy != null)
			memmove(copy, s, (uint)(n + 1) * 2u);
		return copy;
	}

	/// <summary>
	/// Overlapping ranges are copied as if through a temporary buffer.
	/// </summary>
	internal static unsafe void* memmove(void* dest, void* src, uint count)
	{
		Buffer.MemoryCopy(src, dest, count, count);
		return dest;
	}
}
