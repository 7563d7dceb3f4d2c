// Stand-in for the C++ standard library internals (MSVC, x86 layout) the fragment calls: the throw
// helpers (_Throw_bad_array_new_length, vector _Xlength/_Xrange, string _Xran), _Traits_find,
// _Floor_of_log_2, vector<int>/vector<CPortDetails*> growth and _Tidy, and the unordered_map<wstring>
// core (proxy and node allocation, insert, _Forced_rehash, _Desired_grow_bucket_count, list and
// bucket-vector _Tidy). Pointers are kept in 32-bit ints as the fragment does.
using System;

internal partial class Module1
{
	internal static void dkf()
	{
		throw new OutOfMemoryException("bad array new length");
	}

	internal static void ejc()
	{
		throw new InvalidOperationException("vector too long");
	}

	internal static void ejl()
	{
		throw new InvalidOperationException("vector too long");
	}

	internal static void ejk()
	{
		throw new ArgumentOutOfRangeException(null, "invalid vector subscript");
	}

	internal static void fcx()
	{
		throw new ArgumentOutOfRangeException(null, "invalid string position");
	}

	internal static uint frn(uint value)
	{
		uint log = 0u;
		for (value |= 1u; value > 1u; value >>= 1)
			log++;
		return log;
	}

	/// <summary>
	/// Position of the first match of the needle at or after _Start_at, or 4294967295. An empty
	/// needle matches at _Start_at while that lies within the string.
	/// </summary>
	internal static unsafe uint fcy(sbyte* _Haystack, uint _Hay_size, uint _Start_at, sbyte* _Needle, uint _Needle_size, std.dh tag)
	{
		if (_Needle_size > _Hay_size || _Start_at > _Hay_size - _Needle_size)
			return uint.MaxValue;
		if (_Needle_size == 0u)
			return _Start_at;
		sbyte* end = _Haystack + (_Hay_size - _Needle_size) + 1;
		for (sbyte* at = _Haystack + _Start_at; (at = fdc(at, (uint)(end - at), _Needle)) != null; at++)
		{
			uint i = 1u;
			while (i < _Needle_size && at[i] == _Needle[i])
				i++;
			if (i == _Needle_size)
				return (uint)(at - _Haystack);
		}
		return uint.MaxValue;
	}

	/// <summary>
	/// Frees a block from dju: one of 4096 bytes or more came from djs, whose raw pointer sits in
	/// the 4 bytes below it.
	/// </summary>
	private static unsafe void StlDeallocate(void* p, uint bytes)
	{
		if (bytes >= 4096u)
			delete((void*)*((uint*)p - 1), bytes + 35u);
		else
			delete(p, bytes);
	}

	/// <summary>
	/// Frees the old array of a 4-byte-element vector and installs the new one.
	/// </summary>
	private static unsafe void VectorChangeArray(void* v, void* newvec, uint size, uint capacity)
	{
		int* p = (int*)v;
		if (p[0] != 0)
			StlDeallocate((void*)p[0], (uint)(p[2] - p[0]));
		p[0] = (int)newvec;
		p[1] = (int)newvec + (int)(size * 4u);
		p[2] = (int)newvec + (int)(capacity * 4u);
	}

	internal static unsafe void eic(std.ow* vector, int* _Val)
	{
		int* p = (int*)vector;
		if (p[1] != p[2])
		{
			*(int*)p[1] = *_Val;
			p[1] += 4;
			return;
		}
		uint size = IntVectorSize(vector);
		if (size == IntVectorMaxSize(vector))
			ejc();
		uint capacity = IntVectorGrowTo(vector, size + 1u);
		int* newvec = AllocateInts(IntVectorGetAllocator(vector), capacity);
		newvec[size] = *_Val;
		MoveInts((int*)p[0], (int*)p[1], newvec, IntVectorGetAllocator(vector));
		VectorChangeArray(vector, newvec, size + 1u, capacity);
	}

	internal static unsafe void eim(std.ox* vector, CPortDetails** _Val)
	{
		int* p = (int*)vector;
		if (p[1] != p[2])
		{
			*(int*)p[1] = *(int*)_Val;
			p[1] += 4;
			return;
		}
		uint size = DetailsVectorSize(vector);
		if (size == DetailsVectorMaxSize(vector))
			ejl();
		uint capacity = DetailsVectorGrowTo(vector, size + 1u);
		CPortDetails** newvec = AllocateDetails(DetailsVectorGetAllocator(vector), capacity);
		*(int*)((byte*)newvec + size * 4u) = *(int*)_Val;
		MoveDetails((CPortDetails**)p[0], (CPortDetails**)p[1], newvec, DetailsVectorGetAllocator(vector));
		VectorChangeArray(vector, newvec, size + 1u, capacity);
	}

	internal static unsafe void ejh(std.ow* vector, uint _Newcapacity)
	{
		uint size = IntVectorSize(vector);
		int* newvec = AllocateInts(IntVectorGetAllocator(vector), _Newcapacity);
		MoveInts((int*)*(int*)vector, (int*)*(int*)((byte*)vector + 4), newvec, IntVectorGetAllocator(vector));
		VectorChangeArray(vector, newvec, size, _Newcapacity);
	}

	internal static unsafe void ejq(std.ox* vector, uint _Newcapacity)
	{
		uint size = DetailsVectorSize(vector);
		CPortDetails** newvec = AllocateDetails(DetailsVectorGetAllocator(vector), _Newcapacity);
		MoveDetails((CPortDetails**)*(int*)vector, (CPortDetails**)*(int*)((byte*)vector + 4), newvec, DetailsVectorGetAllocator(vector));
		VectorChangeArray(vector, newvec, size, _Newcapacity);
	}

	internal static unsafe void ejd(std.ow* vector)
	{
		VectorTidy(vector);
	}

	internal static unsafe void ejm(std.ox* vector)
	{
		VectorTidy(vector);
	}

	/// <summary>
	/// The bucket vector of the hash table: iterators of 4 bytes.
	/// </summary>
	internal static unsafe void ejt(std.go* container)
	{
		VectorTidy(container);
	}

	private static unsafe void VectorTidy(void* v)
	{
		int* p = (int*)v;
		if (p[0] != 0)
		{
			StlDeallocate((void*)p[0], (uint)(p[2] - p[0]));
			p[0] = 0;
			p[1] = 0;
			p[2] = 0;
		}
	}

	/// <summary>
	/// Frees every node and then the sentinel. A node holds next, prev, the wstring key (24 bytes)
	/// and a 4-byte mapped value, which is released with nothing else.
	/// </summary>
	internal static unsafe void ejy(std.gq* list)
	{
		int head = *(int*)list;
		for (int node = *(int*)head; node != head; )
		{
			int next = *(int*)node;
			uint capacity = *(uint*)(node + 28);
			if (capacity >= 8u)
				StlDeallocate((void*)*(int*)(node + 8), (capacity + 1u) * 2u);
			czk((std.ip*)list, (std.iu*)node);
			node = next;
		}
		czk((std.ip*)list, (std.iu*)head);
		*(int*)((byte*)list + 4) = 0;
	}

	internal static unsafe std._Container_proxy* cph(std.hx* _Al, uint _Count)
	{
		return (std._Container_proxy*)dju(czl(_Count));
	}

	internal static unsafe std.iu* crd(std.ip* _Al, uint _Count)
	{
		return (std.iu*)dju(czr(_Count));
	}

	/// <summary>
	/// At least 8 buckets and enough for the size at the maximum load factor; a table below 512
	/// buckets grows eightfold when that is enough.
	/// </summary>
	internal static unsafe uint dbs(std.gn* b, uint _For_size)
	{
		uint old = *(uint*)((byte*)b + 28);
		uint wanted = (uint)ceilf(_For_size / *(float*)b);
		if (wanted < 8u)
			wanted = 8u;
		if (old >= wanted)
			return old;
		if (old < 512u && old * 8u >= wanted)
			return old * 8u;
		return wanted;
	}

	/// <summary>
	/// Rounds the bucket count up to a power of two, sets every bucket empty (both ends at the list
	/// head) and re-files each node, moving it to the end of its bucket's run.
	/// </summary>
	internal static unsafe void cpt(std.gn* b, uint _Buckets)
	{
		_Buckets = 1u << (int)byj(_Buckets);
		int end = *(int*)((byte*)b + 4);
		int* p = (int*)((byte*)b + 12);
		uint cells = _Buckets * 2u;
		if ((uint)((p[1] - p[0]) >> 2) < cells)
		{
			int* fresh = (int*)dju(dib(cells));
			if (p[0] != 0)
				StlDeallocate((void*)p[0], (uint)(p[1] - p[0]));
			p[0] = (int)fresh;
			p[1] = p[2] = (int)(fresh + cells);
		}
		int* vec = (int*)p[0];
		for (int* it = vec; it != (int*)p[1]; it++)
			*it = end;
		*(uint*)((byte*)b + 24) = _Buckets - 1u;
		*(uint*)((byte*)b + 28) = _Buckets;
		for (int node = *(int*)end; node != end; )
		{
			int next = *(int*)node;
			int* lo = vec + (dbf((std.jg*)b, (std.gk*)(node + 8)) & (_Buckets - 1u)) * 2u;
			if (*lo == end)
				*lo = node;
			else if (*(int*)lo[1] != node)
			{
				int prev = *(int*)(node + 4);
				*(int*)prev = next;
				*(int*)(next + 4) = prev;
				int after = *(int*)lo[1];
				*(int*)node = after;
				*(int*)(node + 4) = lo[1];
				*(int*)lo[1] = node;
				*(int*)(after + 4) = node;
			}
			lo[1] = node;
			node = next;
		}
	}

	/// <summary>
	/// Searches the key's bucket from its last node back; returns the node to insert before and
	/// stores an equal node in *dup (0 when none).
	/// </summary>
	private static unsafe int HashFindLast(std.gn* b, std.gk* key, uint hash, int* dup)
	{
		int* bucket = (int*)*(int*)((byte*)b + 12) + (hash & *(uint*)((byte*)b + 24)) * 2u;
		int where = bucket[1];
		*dup = 0;
		if (where == *(int*)((byte*)b + 4))
			return where;
		for (;;)
		{
			if (dgc(key, (std.gk*)(where + 8)))
			{
				*dup = where;
				return *(int*)where;
			}
			if (where == bucket[0])
				return where;
			where = *(int*)(where + 4);
		}
	}

	/// <summary>
	/// unordered_map insert: result gets the node and whether it was added. A new node copies the
	/// key (heap text for 8 characters or more, capacity size | 7) and the 4-byte mapped value; the
	/// table rehashes first when one more element would pass the maximum load factor.
	/// </summary>
	internal static unsafe std.gp* crs(std.gn* b, std.gp* result, std.gm* value)
	{
		std.gk* key = (std.gk*)value;
		uint hash = dbf((std.jg*)b, key);
		int dup;
		int before = HashFindLast(b, key, hash, &dup);
		*((byte*)result + 4) = (byte)(dup == 0 ? 1 : 0);
		*(int*)result = dup;
		if (dup != 0)
			return result;
		std.jc* holder = dfp((std.jc*)@new(8u), (std.ip*)((byte*)b + 4));
		dfo(holder);
		byte* node = (byte*)*(int*)((byte*)holder + 4);
		uint size = *(uint*)((byte*)key + 16);
		uint capacity = 7u;
		for (int i = 0; i < 4; i++)
			((int*)(node + 8))[i] = ((int*)key)[i];
		if (*(uint*)((byte*)key + 20) >= 8u)
		{
			capacity = size | 7u;
			char* text = dkh(null, capacity + 1u);
			wmemmove(text, (char*)*(int*)key, size + 1u);
			*(int*)(node + 12) = 0;
			*(int*)(node + 8) = (int)text;
		}
		*(uint*)(node + 24) = size;
		*(uint*)(node + 28) = capacity;
		*(int*)(node + 32) = *(int*)((byte*)value + 24);
		if (day(b))
		{
			dax(b);
			before = HashFindLast(b, key, hash, &dup);
		}
		*(int*)result = (int)dba(b, hash, (std.iu*)before, dab(holder));
		dbr(holder);
		delete(holder, 8u);
		return result;
	}
}
