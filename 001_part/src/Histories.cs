internal partial class Module1
{
	/// <summary>
	/// Element i of the CString deque a history starts with, counted from the front, read through
	/// a begin iterator (cdt) moved on by i.
	/// </summary>
	private static unsafe ATL.et* HistoryAt(CStringHistory* b, uint i)
	{
		byte* it = stackalloc byte[8];
		cdt((std.gh*)b, (std.fp*)it);
		*(int*)(it + 4) += (int)i;
		return cms((std.fp*)it);
	}

	/// <summary>
	/// The newest entry is the last one, as in cep and che, so the box lists the entries from the
	/// back of the deque to the front. UpdateCurent then selects the newest (fya).
	/// </summary>
	internal static unsafe void bzm(CStringHistory* b, CComboBox* box, bool ClearFirst, bool UpdateCurent)
	{
		if (ClearFirst)
			dle(box);
		for (uint i = *(uint*)((byte*)b + 16); i > 0u; i--)
			dld(box, frf((ATL.fg*)HistoryAt(b, i - 1u)));
		if (UpdateCurent)
			fya(b, box);
	}

	/// <summary>
	/// Selects the newest entry in the box; an empty history selects nothing.
	/// </summary>
	internal static unsafe void fya(CStringHistory* b, CComboBox* box)
	{
		uint size = *(uint*)((byte*)b + 16);
		if (size != 0u)
			dlc(box, -1, frf((ATL.fg*)HistoryAt(b, size - 1u)));
	}

	internal static unsafe void bzn(CStringHistory* b, CListBox* box, bool ClearFirst, bool UpdateCurent)
	{
		if (ClearFirst)
			dlb(box);
		for (uint i = *(uint*)((byte*)b + 16); i > 0u; i--)
			dla(box, frf((ATL.fg*)HistoryAt(b, i - 1u)));
		if (UpdateCurent)
			fyb(b, box);
	}

	internal static unsafe void fyb(CStringHistory* b, CListBox* box)
	{
		uint size = *(uint*)((byte*)b + 16);
		if (size != 0u)
			dkz(box, -1, frf((ATL.fg*)HistoryAt(b, size - 1u)));
	}

	/// <summary>
	/// The same assignment as byo, bzb and bzt: guarded clear and copy, then the int at offset 20.
	/// </summary>
	internal static unsafe gc* fxn(gc* b, gc* other)
	{
		return byo(b, other);
	}

	internal static unsafe gf* fxt(gf* b, gf* other)
	{
		return bzb(b, other);
	}

	internal static unsafe gi* fyd(gi* b, gi* other)
	{
		return bzt(b, other);
	}
}
