/*
 * Drives ports through raw layouts: NewPort zeroes a 160-byte port and creates its events, and the
 * tests cover read setup, the worker pass eas, the thread manager, a sectioned write, a device
 * info query, the USB ring buffer, the port manager and the capability search. Events come from
 * CreateEventW. The tests poll them with bwd and timeout 0, reading 0 as signalled and 0x102, the
 * wait timeout code, as not. Most tests end with dzh or a delete call taking 1.
 */
using System;
using System.Threading;
using Xunit;
using static FragmentMemory;

public unsafe class PortTests
{
	/// <summary>
	/// The second argument is the manual-reset flag; the event starts unsignalled and unnamed.
	/// </summary>
	private static int NewEvent(int manualReset)
	{
		return (int)Module1.CreateEventW(null, manualReset, 0, null);
	}

	// The events a CPort holds: action pair at 36, close pair at 44, the manual-reset active
	// event at 52 and the read event at 72.
	private static CPort* NewPort()
	{
		byte* p = Zeroed(160);
		Module1.bvx((CActionEvent*)(p + 36));
		Module1.bvx((CActionEvent*)(p + 44));
		*(int*)(p + 52) = NewEvent(1);
		*(int*)(p + 72) = NewEvent(1);
		return (CPort*)p;
	}

	[Fact]
	public void InitReadMakesThePortActiveUntilTheActionIsRemoved()
	{
		CPort* port = NewPort();
		byte* p = (byte*)port;
		Assert.False(Module1.PortIsActive(port));
		// PortInitRead copies the handles into a wait list: +132 gets the action event, +136 the
		// read event, +140 the close event.
		Assert.True(Module1.PortInitRead(port, null, 64u, null, 5u));
		Assert.Equal(*(int*)(p + 36), *(int*)(p + 132));
		Assert.Equal(*(int*)(p + 72), *(int*)(p + 136));
		Assert.Equal(*(int*)(p + 44), *(int*)(p + 140));
		Assert.True(Module1.PortIsActive(port));
		// A second query still reads active, so asking does not clear the state.
		Assert.True(Module1.PortIsActive(port));
		Module1.PortRemoveActionEvent(port);
		Assert.False(Module1.PortIsActive(port));
		// Removing the action leaves the action event signalled.
		Assert.Equal(0u, Module1.bwd((CActionEvent*)(p + 36), 0u));
		Module1.dzh(port, 1u);
	}

	[Fact]
	public void WorkerPassAnswersCloseAndActionOnlyForAnActivePort()
	{
		CPort* port = NewPort();
		byte* p = (byte*)port;
		// A close request on a port never made active goes unanswered, so the poll times out.
		Module1.bwa((CActionEvent*)(p + 44));
		Module1.eas(port);
		Assert.Equal(0x102u, Module1.bwd((CActionEvent*)(p + 44), 0u));
		// Reset makes the port active, so the still pending close is answered: the port goes
		// inactive and the close event reads signalled.
		Module1.PortResetReadState(port);
		Module1.eas(port);
		Assert.False(Module1.PortIsActive(port));
		Assert.Equal(0u, Module1.bwd((CActionEvent*)(p + 44), 0u));
		// With no request pending, a pass keeps an active port active.
		Module1.PortResetReadState(port);
		Module1.eas(port);
		Assert.True(Module1.PortIsActive(port));
		// An action request also deactivates the port and is answered on the action event.
		Module1.bwa((CActionEvent*)(p + 36));
		Module1.eas(port);
		Assert.False(Module1.PortIsActive(port));
		Assert.Equal(0u, Module1.bwd((CActionEvent*)(p + 36), 0u));
		Module1.dzh(port, 1u);
	}

	[Fact]
	public void NotifyReadThreadRunsTheWorkerPassOnTheManagersThread()
	{
		CPort* port = NewPort();
		byte* p = (byte*)port;
		// The manager's action pair sits at +8, its first handle is copied to +20, and the
		// auto-reset event at +16 is what the test signals to end Run.
		byte* tm = Zeroed(32);
		Module1.bvx((CActionEvent*)(tm + 8));
		*(int*)(tm + 16) = NewEvent(0);
		*(int*)(tm + 20) = *(int*)(tm + 8);
		Module1.ThreadManSetPort((CThreadMan*)tm, port);
		Module1.PortSetThreadManager(port, (CThreadMan*)tm);
		IntPtr manager = (IntPtr)tm;
		uint rc = 1u;
		// rc starts at 1, so reading 0 after Join shows ThreadManRun returned 0.
		Thread worker = new Thread(() => rc = Module1.ThreadManRun((CThreadMan*)manager));
		worker.Start();
		Module1.PortResetReadState(port);
		Module1.bwa((CActionEvent*)(p + 44));
		// The pass runs on the manager's thread, so the wait of up to 5000 ms sees the close
		// answered there.
		Module1.PortNotifyReadThread(port);
		Assert.Equal(0u, Module1.bwd((CActionEvent*)(p + 44), 5000u));
		Assert.False(Module1.PortIsActive(port));
		Module1.SetEvent((void*)*(int*)(tm + 16));
		Assert.True(worker.Join(5000));
		Assert.Equal(0u, rc);
		Module1.dzh(port, 1u);
	}

	[Fact]
	public void SioWritesInReportPiecesAndChecksStatus()
	{
		CPortHidSurePosSio* sio = (CPortHidSurePosSio*)Zeroed(260);
		*(ushort*)((byte*)sio + 194) = 64;
		sbyte* data = (sbyte*)Zeroed(130);
		Assert.True(Module1.SioWrite(sio, data, 130u));
		Assert.True(Module1.SioWrite(sio, data, 0u));
		// One report goes through the HID write, which fails with no device open.
		Assert.False(Module1.efz(sio, data, 59u));
		data[1] = 0x20;
		Module1.SioProcessReadData(sio, data, 6u);
	}

	[Fact]
	public void HidInfoWithoutDeviceHoldsNothing()
	{
		CHidInfo* info = (CHidInfo*)Zeroed(116);
		// dyd returns 0 and leaves byte 85 and the int at +80 zero.
		Assert.Equal(0, Module1.dyd(info, (void*)4));
		Assert.Equal(0, ((byte*)info)[85]);
		Assert.Equal(0, *(int*)((byte*)info + 80));
		Module1.dxs(info, 1u);
	}

	[Fact]
	public void UsbFifoIsARingThatFillsWrapsAndFlushes()
	{
		// The ring's buffer pointer goes at +12 and its size 8 at +16; the USB base reaches the
		// ring through +184.
		byte* fifo = Zeroed(68);
		*(int*)(fifo + 12) = (int)Module1.@new(8u);
		*(int*)(fifo + 16) = 8;
		byte* usb = Zeroed(188);
		*(int*)(usb + 184) = (int)fifo;
		CPortUsbBase* b = (CPortUsbBase*)usb;
		sbyte* s = (sbyte*)Zeroed(16);
		for (int i = 0; i < 6; i++)
			s[i] = (sbyte)('a' + i);
		Assert.Equal(6, Module1.WriteUsbBlock(b, s, 6));
		int c;
		Assert.Equal(1, Module1.ReadUsbByte(b, &c));
		Assert.Equal('a', c);
		// After one single read, a block read of 3 takes b, c and d, leaving e and f held.
		Assert.Equal(3, Module1.ReadUsbBlock(b, s + 8, 3));
		Assert.Equal((sbyte)'d', s[10]);
		// Two bytes held: six more fit, wrapping round the end of the buffer.
		Assert.Equal(6, Module1.WriteUsbBlock(b, s, 7));
		// All eight slots are used, so one more byte is refused.
		Assert.Equal(0, Module1.WriteUsbBlock(b, s, 1));
		Assert.Equal('e', Module1.ReadUsbByte(b));
		// Asking for 10 gives 7, the eight held less the e just read.
		Assert.Equal(7, Module1.ReadUsbBlock(b, s + 8, 10));
		Assert.Equal((sbyte)'f', s[14]);
		// Once empty, the value form returns -1 and the pointer form 0.
		Assert.Equal(-1, Module1.ReadUsbByte(b));
		Assert.Equal(0, Module1.ReadUsbByte(b, &c));
		// 0xFF is a byte, not the empty mark.
		s[0] = -1;
		Module1.WriteUsbBlock(b, s, 3);
		Assert.Equal(255, Module1.ReadUsbByte(b));
		// Flushing empties the ring while it still holds bytes.
		Assert.True(Module1.FlushUsbFifo(b));
		Assert.Equal(-1, Module1.ReadUsbByte(b));
		Module1.DeleteFifo((CFifo*)fifo, 1u);
	}

	[Fact]
	public void PortManagerOpensClosesAndPurgesOnlyThroughItsPort()
	{
		byte* pm = Zeroed(264);
		CPortMan* m = (CPortMan*)pm;
		// With no port at +88, the open checks, purge and close all return false.
		Assert.False(Module1.fmy((CCommLib*)m));
		Assert.False(Module1.epg(m));
		Assert.False(Module1.enn(m));
		Assert.False(Module1.fmz((CCommLib*)m, true));
		*(int*)(pm + 260) = 7;
		Module1.eyk((CCommLib*)m);
		Assert.Equal(0u, Module1.eyh((CCommLib*)m));
		CPort* port = NewPort();
		*(int*)(pm + 88) = (int)port;
		// Once a port sits at +88 the same checks succeed.
		Assert.True(Module1.fmy((CCommLib*)m));
		Assert.True(Module1.epg(m));
		Assert.True(Module1.enn(m));
		*(int*)(pm + 232) = NewEvent(1);
		Module1.DeletePortMan(m, 1u);
		Module1.dzh(port, 1u);
	}

	[Fact]
	public void FindFirstPortByCapabilityMask()
	{
		// The map keeps a vector of port-detail pointers, begin at +8 and end at +12, with
		// capability words 2, 4 and 8 at +52.
		byte* map = Zeroed(80);
		int* list = (int*)Zeroed(12);
		for (int i = 0; i < 3; i++)
		{
			byte* d = Zeroed(56);
			*(int*)(d + 52) = 2 << i;
			list[i] = (int)d;
		}
		*(int*)(map + 8) = (int)list;
		*(int*)(map + 12) = (int)(list + 3);
		// MapFindFirstPort returns the first index whose word shares a bit with the mask: 4 gives
		// 1, 6 gives 0 first, and 1 matches none, giving -1.
		Assert.Equal(1, Module1.MapFindFirstPort((CMapStringToPort*)map, 4u));
		Assert.Equal(0, Module1.MapFindFirstPort((CMapStringToPort*)map, 6u));
		Assert.Equal(-1, Module1.MapFindFirstPort((CMapStringToPort*)map, 1u));
		// A sound vector passes the integrity check, full or empty.
		Module1.MapFieldIntegrityCheck((CMapStringToPort*)map);
		*(int*)(map + 12) = (int)list;
		Assert.Equal(-1, Module1.MapFindFirstPort((CMapStringToPort*)map, 2u));
		Module1.MapFieldIntegrityCheck((CMapStringToPort*)map);
	}
}
