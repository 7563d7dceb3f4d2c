/// <summary>
/// The fragment's objects are made in its own low arena, as the fragment makes them, and zeroed.
/// </summary>
internal static unsafe class FragmentMemory
{
	internal static byte* Zeroed(uint size)
	{
		byte* p = (byte*)Module1.@new(size);
		for (uint i = 0; i < size; i++)
			p[i] = 0;
		return p;
	}
}
