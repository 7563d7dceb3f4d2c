/*
 * Checks Module1's container routines: a growable int vector and a pointer vector, two deque-based
 * histories seeded with a default value, a search in a one-byte string, and a hash table keyed by
 * wide strings. Objects are zeroed blocks whose fields the tests set and read by offset. Deque
 * runs cue with a null second argument on each history block before any history call.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static FragmentMemory;

public unsafe class ContainerTests
{
	/// <summary>
	/// The block is one byte longer than the text and zeroed, so its last byte stays 0 as the
	/// terminator.
	/// </summary>
	static sbyte* Text(string s)
	{
		byte* p = Zeroed((uint)s.Length + 1);
		for (int i = 0; i < s.Length; i++)
			p[i] = (byte)s[i];
		return (sbyte*)p;
	}

	static byte* Deque(uint size)
	{
		byte* d = Zeroed(size);
		Module1.cue((std._Container_base12*)d, null);
		return d;
	}

	[Fact]
	public void IntVectorGrowsByHalfAndKeepsItsValues()
	{
		std.ow* v = Module1.IntVectorInit((std.ow*)Module1.@new(12));
		var capacities = new List<uint>();
		for (int i = 0; i < 10; i++)
		{
			int x = i * i;
			Module1.IntVectorPushBack(v, &x);
			capacities.Add(Module1.IntVectorCapacity(v));
		}
		// Capacity grows by half of itself but at least to the needed size: 1 + 0 is too small, so
		// 2; then 2 + 1 = 3, 3 + 1 = 4, 4 + 2 = 6, 6 + 3 = 9, 9 + 4 = 13.
		Assert.Equal(new uint[] { 1, 2, 3, 4, 6, 6, 9, 9, 9, 13 }, capacities);
		// Reserve sets capacity to exactly the amount asked and must keep the ten squares already
		// stored.
		Module1.IntVectorReserve(v, 2000u);
		Assert.Equal(2000u, Module1.IntVectorCapacity(v));
		for (uint i = 0; i < 10; i++)
			Assert.Equal((int)(i * i), *Module1.IntVectorAt(v, i));
		Module1.IntVectorRelease(v);
		Assert.Equal(0u, Module1.IntVectorCapacity(v));
	}

	[Fact]
	public void DetailsVectorShrinksAndRejectsBadPositionsAndSizes()
	{
		std.ox* v = Module1.DetailsVectorInit((std.ox*)Module1.@new(12));
		for (int i = 1; i <= 5; i++)
		{
			// The values 0x1000 to 0x5000 are stored as pointers and read back only as integers.
			CPortDetails* p = (CPortDetails*)(0x1000 * i);
			Module1.DetailsVectorPushBack(v, &p);
		}
		Module1.DetailsVectorShrinkToFit(v);
		Assert.Equal(5u, Module1.DetailsVectorCapacity(v));
		// Index 2 holds the third push, 3 * 0x1000.
		Assert.Equal(0x3000, *(int*)Module1.DetailsVectorAt(v, 2u));
		// An index equal to the size, 5, throws instead of reading past the end.
		Assert.Throws<ArgumentOutOfRangeException>(() => Module1.DetailsVectorAt(v, 5u));
		// 0x40000000 four-byte elements would be 2^32 bytes; both vectors refuse with
		// InvalidOperationException.
		Assert.Throws<InvalidOperationException>(() => Module1.DetailsVectorReserve(v, 0x40000000u));
		Assert.Throws<InvalidOperationException>(() => Module1.IntVectorReserve((std.ow*)v, 0x40000000u));
		Module1.DetailsVectorClear(v);
		// Clearing and then shrinking drops the capacity to 0.
		Module1.DetailsVectorShrinkToFit(v);
		Assert.Equal(0u, Module1.DetailsVectorCapacity(v));
	}

	[Fact]
	public void UIntHistoryKeepsOrderAcrossBlocksAndCopies()
	{
		byte* h = Deque(28);
		*(uint*)(h + 24) = 7u;
		// cej leaves one entry, the default 7 from +24, as the later count of 1 after a second cej
		// shows.
		Module1.cej((gg*)h);
		// cfm adds each value at index 0, so after 40 pushes index 0 holds 40 and the default has
		// moved to index 40.
		for (uint i = 1; i <= 40; i++)
			Module1.cfm((std.ge*)h, &i);
		uint first = 100u;
		// fzh adds at the far end: 100 becomes index 41 and the count 42.
		Module1.fzh((std.ge*)h, &first);
		Assert.Equal(42u, Module1.cek((gf*)h));
		Assert.Equal(40u, Module1.cep((gf*)h, 0));
		Assert.Equal(7u, Module1.cep((gf*)h, 40));
		Assert.Equal(100u, Module1.cep((gf*)h, 41));
		byte* copy = Deque(28);
		// fxx copies the history into the second deque, and every index must match.
		Module1.fxx((CUIntHistory*)copy, (CUIntHistory*)h);
		for (int i = 0; i < 42; i++)
			Assert.Equal(Module1.cep((gf*)h, i), Module1.cep((gf*)copy, i));
		// cfn drops the far end, the 100, so index 40 still reads 7.
		Module1.cfn((std.ge*)h);
		Assert.Equal(7u, Module1.cep((gf*)h, 40));
		Module1.cej((gg*)h);
		Assert.Equal(1u, Module1.cek((gf*)h));
		Module1.bzh((CUIntHistory*)h);
		Module1.bzh((CUIntHistory*)copy);
	}

	[Fact]
	public void WordHistoryKeepsOrderAndCopies()
	{
		byte* h = Deque(28);
		*(ushort*)(h + 24) = 5;
		Module1.cgy((gd*)h);
		for (ushort i = 1; i <= 30; i++)
			Module1.cib((std.gb*)h, &i);
		Assert.Equal(31u, Module1.cgz((gc*)h));
		Assert.Equal((ushort)30, Module1.che((gc*)h, 0));
		Assert.Equal((ushort)5, Module1.che((gc*)h, 30));
		byte* copy = Deque(28);
		Module1.fxr((CWordHistory*)copy, (CWordHistory*)h);
		for (int i = 0; i < 31; i++)
			Assert.Equal(Module1.che((gc*)h, i), Module1.che((gc*)copy, i));
		// cia drops index 0 instead, so the newest value is now 29.
		Module1.cia((std.gb*)h);
		Assert.Equal((ushort)29, Module1.che((gc*)h, 0));
		Module1.byu((CWordHistory*)h);
		Module1.byu((CWordHistory*)copy);
	}

	[Fact]
	public void StringFindAndPositionCheck()
	{
		// The 24-byte string keeps short text inline in its first 16 bytes, with length 11 at +16
		// and capacity 15 at +20.
		byte* s = Zeroed(24);
		sbyte* text = Text("hello world");
		Module1.memmove(s, text, 12u);
		*(int*)(s + 16) = 11;
		*(int*)(s + 20) = 15;
		std.rr* str = (std.rr*)s;
		Assert.Equal(4u, Module1.fct(str, Text("o"), 0u));
		// fct searches from the given position: from 0 the first o is at 4, from 5 the next is at
		// 7; text not found gives uint.MaxValue.
		Assert.Equal(7u, Module1.fct(str, Text("o"), 5u));
		Assert.Equal(6u, Module1.fct(str, Text("world"), 0u));
		Assert.Equal(uint.MaxValue, Module1.fct(str, Text("worlds"), 0u));
		// An empty text is found at the length, 11, but a start of 12 is past the end.
		Assert.Equal(11u, Module1.fct(str, Text(""), 11u));
		Assert.Equal(uint.MaxValue, Module1.fct(str, Text(""), 12u));
		*(int*)s = (int)Text("abcabcabcabcabcabcXYZ");
		*(int*)(s + 16) = 21;
		*(int*)(s + 20) = 31;
		Assert.Equal(18u, Module1.fct(str, Text("XYZ"), 0u));
		// fcu returns the character at an index below the length 21 and throws for 21.
		Assert.Equal((sbyte)'Z', *Module1.fcu(str, 20u));
		Assert.Throws<ArgumentOutOfRangeException>(() => Module1.fcu(str, 21u));
	}

	/// <summary>
	/// Builds a key and value pair: keys under 8 characters sit inline with capacity 7, longer ones
	/// in their own block pointed to from offset 0; length goes at +16, capacity at +20, value at
	/// +24.
	/// </summary>
	static std.gm* Entry(string key, int mapped)
	{
		byte* e = Zeroed(28);
		char* chars = (char*)e;
		if (key.Length >= 8)
			*(int*)e = (int)(chars = (char*)Zeroed((uint)key.Length * 2 + 2));
		for (int i = 0; i < key.Length; i++)
			chars[i] = key[i];
		*(int*)(e + 16) = key.Length;
		*(int*)(e + 20) = key.Length >= 8 ? key.Length : 7;
		*(int*)(e + 24) = mapped;
		return (std.gm*)e;
	}

	[Fact]
	public void WideStringTableInsertsFindsAndRehashes()
	{
		byte* t = Zeroed(32);
		*(float*)t = 1f;
		Module1.ListCreateHead((std.gq*)(t + 4));
		Module1.cpt((std.gn*)t, 8u);
		std.gp* r = (std.gp*)Zeroed(8);
		var keys = new List<string> { "a-much-longer-key" };
		for (int i = 0; i < 10; i++)
			keys.Add("k" + i);
		var nodes = new List<int>();
		for (int i = 0; i < keys.Count; i++)
		{
			// cbr writes its result into r: the node pointer at 0 and a flag at +4 that is 1 for a
			// new key.
			Module1.cbr((std.gn*)t, r, Entry(keys[i], i));
			Assert.Equal(1, *((byte*)r + 4));
			nodes.Add(*(int*)r);
		}
		// After eleven distinct keys +28 holds 64, and the bucket index below masks the hash with
		// 63.
		Assert.Equal(64u, *(uint*)(t + 28));
		Assert.Equal(11u, Module1.ListSize((std.gq*)(t + 4)));
		for (int i = 0; i < keys.Count; i++)
		{
			std.gm* e = Entry(keys[i], -1);
			// Inserting a key already present reports flag 0, returns the first node and leaves
			// the stored value at node +32 unchanged.
			Module1.cbr((std.gn*)t, r, e);
			Assert.Equal(0, *((byte*)r + 4));
			Assert.Equal(nodes[i], *(int*)r);
			Assert.Equal(i, *(int*)(nodes[i] + 32));
			// Buckets are pairs of ints in the array at +12, chosen by dbf's hash & 63; walking
			// next links from the pair's first node must reach the key's node by its last.
			int* bucket = (int*)*(int*)(t + 12) + (Module1.dbf(null, (std.gk*)e) & 63u) * 2u;
			int n = bucket[0];
			while (n != nodes[i] && n != bucket[1])
				n = *(int*)n;
			Assert.Equal(nodes[i], n);
		}
		Module1.ListDestroy((std.gq*)(t + 4));
		Module1.ContainerDestroy((std.go*)(t + 12));
	}
}
