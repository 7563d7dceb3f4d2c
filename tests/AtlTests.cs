/*
 * Exercises Module1's string, checked-arithmetic, error-code, fake-baud-map and archive routines
 * through raw pointers into zeroed memory, checking both return values and the bytes left at fixed
 * offsets. W and A build two-byte and one-byte strings with AtlStringInit, whose last argument is
 * the character size. Fake builds a mapper with multiplier 2.0 and table entry 0 holding 9600 and
 * its replacement. The map and archive tests write header fields by offset, so those writes must
 * come before the calls that read them.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using static FragmentMemory;

public unsafe class AtlTests
{
	/// <summary>
	/// The characters are pinned only for the AtlStringInit call; the holder is a zeroed 4-byte
	/// block cast to the wide string type.
	/// </summary>
	private static ATL.et* W(string s)
	{
		byte* str = Zeroed(4);
		fixed (char* c = s)
			Module1.AtlStringInit(str, c, 2);
		return (ATL.et*)str;
	}

	/// <summary>
	/// Encoding.ASCII.GetBytes adds no terminator, so one is appended to the text before the bytes
	/// are pinned and passed with size 1.
	/// </summary>
	private static ATL.pp* A(string s)
	{
		byte* str = Zeroed(4);
		fixed (byte* c = Encoding.ASCII.GetBytes(s + "\0"))
			Module1.AtlStringInit(str, c, 1);
		return (ATL.pp*)str;
	}

	[Fact]
	public void StringEqualityComparesEveryCharacter()
	{
		ATL.et* com3 = W("COM3");
		Assert.True(Module1.dio(com3, W("COM3")));
		// dio must match length as well as characters: COM3 is a whole prefix of COM30, yet they
		// compare unequal.
		Assert.False(Module1.dio(com3, W("COM30")));
		fixed (char* com4 = "COM4", com = "COM")
		{
			Assert.False(Module1.dio(com3, com4));
			// Comparing against raw character pointers follows the same rule, so the shorter
			// prefix COM is also unequal.
			Assert.False(Module1.dio(com3, com));
		}
		// frh given only a holder yields an empty string, which equals the empty text and not a
		// one-character one.
		ATL.et* empty = Module1.frh((ATL.et*)Zeroed(4));
		fixed (char* none = "", a = "a")
		{
			Assert.True(Module1.dio(empty, none));
			Assert.False(Module1.dio(empty, a));
		}
		// A copy shares the buffer and keeps it when the original is released.
		ATL.et* copy = Module1.frh((ATL.et*)Zeroed(4), com3);
		Module1.frm(com3);
		fixed (char* c3 = "COM3")
		{
			Assert.True(Module1.dio(copy, c3));
			char* p = c3;
			Assert.Equal(1, Module1.dqb(copy, &p));
			// dqb returns 1 for a matching text pointer, but a null pointer-to-pointer must raise
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => Module1.dqb(copy, null));
		}

		ATL.pp* line = A("8N1");
		Assert.True(Module1.dio(line, A("8N1")));
		Assert.False(Module1.dio(line, A("8N")));
		ATL.pp* other = A("7E2");
		// fup assigns line into other, so other now equals 8N1, while line keeps its value and
		// still differs from 8N2.
		Module1.fup(other, line);
		fixed (byte* n2 = Encoding.ASCII.GetBytes("8N2\0"), n1 = Encoding.ASCII.GetBytes("8N1\0"))
		{
			Assert.False(Module1.dio(line, (sbyte*)n2));
			Assert.True(Module1.dio(other, (sbyte*)n1));
		}
	}

	[Fact]
	public void OverflowHelpersReportAndLeaveTheResult()
	{
		const int overflow = unchecked((int)0x80070216);
		uint r = 7;
		// 0xFFFFFFF0 + 0x0F is exactly 0xFFFFFFFF, the largest unsigned value, so fmc returns 0
		// and writes the sum.
		Assert.Equal(0, Module1.fmc(&r, 0xFFFFFFF0u, 0x0Fu));
		Assert.Equal(0xFFFFFFFFu, r);
		// 0xFFFFFFF0 + 0x20 would pass 2^32, so fle returns the overflow code and r keeps its
		// earlier 0xFFFFFFFF.
		Assert.Equal(overflow, Module1.fle(&r, 0xFFFFFFF0u, 0x20u));
		Assert.Equal(0xFFFFFFFFu, r);
		int s = 7;
		Assert.Equal(0, Module1.fmd(&s, int.MaxValue - 1, 1));
		Assert.Equal(int.MaxValue, s);
		// Signed addition fails only past the range: MaxValue + 1 overflows, while -5 + 3 gives
		// -2.
		Assert.Equal(overflow, Module1.fmd(&s, int.MaxValue, 1));
		Assert.Equal(0, Module1.fmd(&s, -5, 3));
		Assert.Equal(-2, s);
		// 65535 * 65537 is 2^32 - 1, the largest product that fits; 65536 * 65536 is 2^32 and
		// fails, leaving r at 3.
		Assert.Equal(0, Module1.ffn(&r, 65535u, 65537u));
		Assert.Equal(0xFFFFFFFFu, r);
		r = 3;
		Assert.Equal(overflow, Module1.ffo(&r, 65536u, 65536u));
		Assert.Equal(3u, r);

		// A Win32 code of 5 becomes 0x80070005, with the code in the low word, facility 7 and the
		// failure bit; 0 stays 0.
		Assert.Equal(unchecked((int)0x80070005), Module1.HRESULT_FROM_WIN32(5u));
		Assert.Equal(0, Module1.HRESULT_FROM_WIN32(0u));
		// ffq raises OutOfMemoryException for this code and a COMException carrying the code for
		// the other failure.
		Assert.Throws<OutOfMemoryException>(() => Module1.ffq(unchecked((int)0x8007000E)));
		COMException e = Assert.Throws<COMException>(() => Module1.ffq(unchecked((int)0x80004005)));
		Assert.Equal(unchecked((int)0x80004005), e.ErrorCode);

		// The first int is the size fis checks and +28 the field it resets: size 40 is refused and
		// leaves 5, size 44 clears it.
		byte* module = Zeroed(44);
		*(int*)(module + 28) = 5;
		*(int*)module = 40;
		Assert.Equal(unchecked((int)0x80070057), Module1.fis((ATL._ATL_WIN_MODULE70*)module));
		Assert.Equal(5, *(int*)(module + 28));
		*(int*)module = 44;
		Assert.Equal(0, Module1.fis((ATL._ATL_WIN_MODULE70*)module));
		Assert.Equal(0, *(int*)(module + 28));
		Assert.Equal(unchecked((int)0x80070057), Module1.fis(null));
	}

	/// <summary>
	/// don with a double sets the multiplier; don with an index writes table entry 0 as baud 9600
	/// and the given replacement.
	/// </summary>
	private static CFakeBaud2* Fake(int replace)
	{
		CFakeBaud2* fake = (CFakeBaud2*)Zeroed(48);
		Module1.don(fake, 2.0);
		Module1.don(fake, 0u, 9600, replace);
		return fake;
	}

	[Fact]
	public void FakeBaudMapFindsEachPortAcrossBlocks()
	{
		ku* map = (ku*)Zeroed(28);
		*(int*)((byte*)map + 8) = 17;
		*(int*)((byte*)map + 24) = 10;
		// dpl returns null while the map is empty and non-null once entries exist.
		Assert.True(Module1.dpl(map) == null);
		for (int i = 0; i < 12; i++)
			fixed (char* key = "COM" + i)
				Module1.dpq(map, key, Fake(1200 + i));
		// A second insert under COM5 replaces the stored mapper rather than adding one, so the
		// count at +12 stays 12.
		fixed (char* key = "COM5")
			Module1.dpq(map, key, Fake(4800));
		Assert.Equal(12, *(int*)((byte*)map + 12));
		Assert.True(Module1.dpl(map) != null);
		// Twelve associations in blocks of ten take two blocks.
		int blocks = 0;
		// Each block starts with a pointer to the next, so counting links until 0 gives the number
		// of blocks.
		for (int p = *(int*)((byte*)map + 20); p != 0; p = *(int*)p)
			blocks++;
		Assert.Equal(2, blocks);
		fixed (char* k5 = "COM5", k11 = "COM11")
		{
			// COM5 maps 4800 back to 9600, so the replacing mapper is the one stored.
			Assert.Equal(9600, Module1.dos(Module1.dpk(map, k5), 4800));
			Assert.Equal(9600, Module1.dos(Module1.dpk(map, k11), 1211));
			// 19200 is not in COM11's table, so dot divides by the 2.0 multiplier: 19200 / 2 =
			// 9600.
			Assert.Equal(9600, Module1.dot(Module1.dpk(map, k11), 19200));
		}
		Assert.Equal(12, *(int*)((byte*)map + 12));
	}

	[Fact]
	public void ArchiveStoresAndLoadsRecordsAndRejectsShortReads()
	{
		byte* buffer = Zeroed(100);
		// The archive's cursor at +36 and limit at +40 bound the 100-byte buffer.
		byte* ar = Zeroed(48);
		*(int*)(ar + 36) = (int)buffer;
		*(int*)(ar + 40) = (int)(buffer + 100);
		uint* list = stackalloc uint[3] { 9600u, 19200u, 38400u };
		Module1.fmr((CArchive*)ar, list, 3);
		Module1.dpv((CArchive*)ar, Fake(1200), 1);
		// A count of 0 with null writes nothing, but a count of 1 with a null mapper or list
		// throws ArgumentException.
		Module1.dpv((CArchive*)ar, null, 0);
		Assert.Throws<ArgumentException>(() => Module1.dpv((CArchive*)ar, null, 1));
		Assert.Throws<ArgumentException>(() => Module1.fmr((CArchive*)ar, null, 1));

		*(int*)(ar + 24) = 1;
		*(int*)(ar + 36) = (int)buffer;
		// Writing 1 at +24 and rewinding the cursor makes the same calls read back what was
		// stored.
		uint* back = stackalloc uint[3];
		Module1.fmr((CArchive*)ar, back, 3);
		Assert.Equal(38400u, back[2]);
		CFakeBaud2* fake = (CFakeBaud2*)Zeroed(48);
		Module1.dpv((CArchive*)ar, fake, 1);
		// Loading restores the table into a zeroed mapper: 1200 maps to 9600, and 9600 maps back
		// to 1200.
		Assert.Equal(9600, Module1.dos(fake, 1200));
		Assert.Equal(1200, Module1.dot(fake, 9600));
		// 40 bytes remain: a second record is short.
		Exception e = Assert.Throws<InvalidOperationException>(() => Module1.dpv((CArchive*)ar, fake, 1));
		Assert.Contains("cause 3", e.Message);
	}
}
