/*
 * Checks message decoding, the CRC-16 routine, payload windows and the asynchronous parser with
 * its queues, plus one pass through a device comm object. Bytes makes a zeroed copy with a
 * trailing 0, and Message wraps bytes with eut. Parser sets the expected length at +8 and builds
 * the queues at +64 and +92; the one at +92 holds received messages. Most checks read fields by
 * offset, so a test that writes a field must do so before the call that reads it.
 */
using AlnenorDeviceComm;
using Xunit;
using static FragmentMemory;

public unsafe class MessageTests
{
	static byte* Bytes(params byte[] values)
	{
		byte* p = Zeroed((uint)values.Length + 1);
		for (int i = 0; i < values.Length; i++)
			p[i] = values[i];
		return p;
	}

	static CMessageDetails* Message(params byte[] text)
	{
		return Module1.eut((CMessageDetails*)Zeroed(40), (sbyte*)Bytes(text), (uint)text.Length);
	}

	static CAsyncParser* Parser(int expected)
	{
		byte* p = Zeroed(132);
		*(int*)(p + 8) = expected;
		Module1.ConstructQueue((std.qx*)(p + 64));
		Module1.ConstructQueue((std.qx*)(p + 92));
		return (CAsyncParser*)p;
	}

	[Fact]
	public void Crc16OfTheCheckString()
	{
		// The nine ASCII digits are the common CRC check input, and this routine gives 0x31C3 for
		// them.
		Assert.Equal(0x31C3, (int)Module1.fek(Bytes(System.Text.Encoding.ASCII.GetBytes("123456789")), 9));
	}

	[Fact]
	public void Crc16EmptyCountsAndItsOwnCrcAppended()
	{
		byte* p = Bytes((byte)'1', (byte)'2', (byte)'3', (byte)'4', (byte)'5', (byte)'6', (byte)'7', (byte)'8', (byte)'9', 0x31, 0xC3);
		// A zero or negative length yields 0.
		Assert.Equal(0, (int)Module1.fek(p, 0));
		Assert.Equal(0, (int)Module1.fek(p, -3));
		// With its CRC appended high byte first, a block checks to 0: what fes tests for.
		Assert.Equal(0, (int)Module1.fek(p, 11));
		// Flipping one bit of the digit 4 breaks the zero remainder.
		p[3] ^= 1;
		Assert.NotEqual(0, (int)Module1.fek(p, 11));
	}

	[Fact]
	public void ResetAndEncodingMap()
	{
		CMessageDetails* m = Message(1, 2, 3);
		Module1.SetSigned(m);
		Module1.ffa(m);
		*((byte*)m + 32) = 6;
		// The signed flag and the byte at +32 set just before must not survive feu.
		Module1.feu(m);
		Assert.False(Module1.IsSigned(m));
		Assert.Equal((byte)'?', Module1.GetMessageCode(m));
		Assert.Equal((byte)'?', Module1.GetDestinationAddress(m));
		Assert.Equal((byte)'0', Module1.GetSourceAddress(m));
		Assert.Equal(1, *(int*)((byte*)m + 16));
		Assert.Equal((byte)' ', Module1.GetRequestId(m));
		Assert.False(Module1.IsValid(m) || Module1.IsComplete(m));
		// fev maps characters from 47: '/' and '0' give 0, '1' to '4' give 1 to 4, '5' and '6'
		// give 0.
		int[] expected = { 0, 0, 1, 2, 3, 4, 0, 0 };
		for (int i = 0; i < expected.Length; i++)
		{
			Module1.fev(m, (sbyte)(47 + i));
			Assert.Equal(expected[i], (int)Module1.GetCodePage(m));
		}
		// A value far outside that range, -100, also gives 0.
		Module1.fev(m, -100);
		Assert.Equal(0, (int)Module1.GetCodePage(m));
	}

	[Fact]
	public void PayloadWindowIsClipped()
	{
		CMessageDetails* m = Message(System.Text.Encoding.ASCII.GetBytes("0123456789"));
		sbyte* data;
		uint length;
		*((byte*)m + 20) = 1;
		*(int*)((byte*)m + 8) = 6;
		*(int*)((byte*)m + 12) = 8;
		// With +20 set, offset 6 and length 8 reach past the 10 bytes, so ffj clips the length to
		// 4 and writes 4 back to +12.
		Assert.True(Module1.ffj(m, &data, &length));
		Assert.Equal((sbyte)'6', *data);
		Assert.Equal(4u, length);
		Assert.Equal(4, *(int*)((byte*)m + 12));
		*(int*)((byte*)m + 8) = 10;
		// An offset equal to the size is allowed and gives an empty window.
		Assert.True(Module1.ffj(m, &data, &length));
		Assert.Equal(0u, length);
	}

	[Fact]
	public void PayloadWindowRefusals()
	{
		CMessageDetails* m = Message(System.Text.Encoding.ASCII.GetBytes("0123456789"));
		sbyte* data;
		uint length;
		*(int*)((byte*)m + 8) = 0;
		*(int*)((byte*)m + 12) = 2;
		// With +20 still 0 the window is refused; once set, an offset past 10, a negative offset
		// or a negative length is each refused.
		Assert.False(Module1.ffj(m, &data, &length));
		*((byte*)m + 20) = 1;
		*(int*)((byte*)m + 8) = 11;
		Assert.False(Module1.ffj(m, &data, &length));
		*(int*)((byte*)m + 8) = -1;
		Assert.False(Module1.ffj(m, &data, &length));
		*(int*)((byte*)m + 8) = 0;
		*(int*)((byte*)m + 12) = -1;
		Assert.False(Module1.ffj(m, &data, &length));
	}

	[Fact]
	public void StatusByteTwoFromTheEnd()
	{
		CMessageDetails* m = Message((byte)'a', 6, (byte)'z');
		// ffb takes the byte two from the end, 6, as request id, returns 1 here, keeps length 3
		// and marks the message signed.
		Assert.Equal(1, (int)Module1.ffb(m, false));
		Assert.Equal((byte)6, Module1.GetRequestId(m));
		Assert.Equal(3, *(int*)((byte*)m + 12));
		Assert.True(Module1.IsSigned(m));
		byte[] other = { 5, 21, 4, 7, 20 };
		// ffe keeps 5 and 21 as request ids but replaces 4, 7 and 20 with a space, 32.
		byte[] kept = { 5, 21, 32, 32, 32 };
		for (int i = 0; i < other.Length; i++)
		{
			m = Message((byte)'a', other[i], (byte)'z');
			Module1.ffe(m);
			Assert.Equal(kept[i], Module1.GetRequestId(m));
		}
		// A one-byte message of 21 still gets 21 as its id.
		m = Message(21);
		Module1.ffe(m);
		Assert.Equal((byte)21, Module1.GetRequestId(m));
	}

	[Fact]
	public void ParserStepsFinishAndQueue()
	{
		CAsyncParser* p = Parser(200);
		ATL.pp* current = Module1.GetCurrentMessage(p);
		Assert.Equal(0, Module1.AddReceived(p, Zeroed(8), 8));
		// The expected 200 bytes are never reached; the 42-byte and 1-byte chunks return 256 and
		// step +12 to 4, then 8.
		Assert.Equal(256, Module1.AddReceived(p, Zeroed(42), 42));
		Assert.Equal(4, *(int*)((byte*)p + 12));
		Assert.Equal(256, Module1.AddReceived(p, Zeroed(1), 1));
		Assert.Equal(8, *(int*)((byte*)p + 12));
		// FinishMessage ends the short message anyway, clears +60 and queues the message
		// GetCurrentMessage returned.
		Assert.Equal(512, Module1.FinishMessage(p));
		Assert.Equal(0, *(int*)((byte*)p + 60));
		CMessageDetails* front = Module1.GetReceivedFront(p);
		Assert.Equal((long)current, (long)front);
		// fua gives 51 for the queued message, the 8 + 42 + 1 bytes added.
		Assert.Equal(51, Module1.fua((ATL.ps*)front));
		Assert.Equal(4, *(int*)((byte*)front + 16));
		// QueueReceived adds a three-byte message, which becomes the front once the first is
		// popped.
		Assert.True(Module1.QueueReceived(p, Bytes(1, 2, 3), 3u));
		std.qx* received = (std.qx*)((byte*)p + 92);
		Assert.Equal(2u, Module1.GetQueueCount(received));
		Module1.PopQueue(received);
		CMessageDetails* messenger = Module1.GetReceivedFront(p);
		Assert.Equal(5, (int)Module1.ffb(messenger, false));
		Assert.Equal(3, *(int*)((byte*)messenger + 12));
		Assert.True(Module1.IsSigned(messenger));
	}

	[Fact]
	public void SilentPortTransferDropsThePartialMessage()
	{
		CDeviceComm* comm = (CDeviceComm*)Zeroed(356);
		Module1.ezp(comm, 0, 0u, 0u);
		// The comm object's parser pointer lies at +284.
		CAsyncParser* p = (CAsyncParser*)*(int*)((byte*)comm + 284);
		// With nothing received fbg returns 0, leaving +60 at 0 and the received queue empty.
		Assert.Equal(0, Module1.fbg(comm));
		Assert.Equal(0, *(int*)((byte*)p + 60));
		Assert.True(Module1.IsQueueEmpty((std.qx*)((byte*)p + 92)));
		Module1.GetCurrentMessage(p);
		// Once GetCurrentMessage has started a message, evk returns 512 and one message is in the
		// received queue.
		Assert.Equal(512, Module1.evk(p));
		Assert.Equal(1u, Module1.GetQueueCount((std.qx*)((byte*)p + 92)));
		Module1.ezn(comm, 1u);
	}
}
