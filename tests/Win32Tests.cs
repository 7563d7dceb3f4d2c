/*
 * Checks the fragment's kernel-object wrappers by calling Module1 routines on raw unmanaged blocks
 * and reading their fields at fixed byte offsets. Each test allocates its own objects with
 * Module1.@new or Zeroed and runs the initializer first (dxf, eyl, bvx). The semaphore and device
 * tests borrow an action event's handle by copying its first int into their handle slot. A signal
 * sent with bwa can then be waited on through foi, fog, fol or faf.
 */
using System;
using System.Threading;
using Xunit;
using static FragmentMemory;

namespace Tests
{
	/// <summary>
	/// The fragment's kernel-object users: CFileMapping (dxf..dxh), CTimeoutmS (eyl..eyn),
	/// CActionEvent (bvx..bwd) and CSem (fog..fol, through CDeviceComm's fac..faf).
	/// </summary>
	public unsafe class Win32Tests
	{
		private const uint WaitTimeout = 0x102, WaitFailed = 0xFFFFFFFF;

		/// <summary>
		/// Builds a NUL-terminated UTF-16 string in zeroed unmanaged memory. The extra character
		/// stays zero and ends the string, so "ab" takes 6 bytes.
		/// </summary>
		private static char* Name(string s)
		{
			char* p = (char*)Zeroed((uint)(s.Length + 1) * 2);
			for (int i = 0; i < s.Length; i++)
				p[i] = s[i];
			return p;
		}

		/// <summary>
		/// Reads the int at offset 4, the view address that dxg resets to zero, and uses it as a
		/// byte pointer.
		/// </summary>
		private static byte* View(CFileMapping* m) => (byte*)*(int*)((byte*)m + 4);

		[Fact]
		public void NamedMappingIsOneBlockSharedByTwoObjects()
		{
			CFileMapping* a = (CFileMapping*)Module1.@new(12), b = (CFileMapping*)Module1.@new(12);
			Module1.dxf(a);
			Module1.dxf(b);
			// A fresh GUID name keeps separate runs from opening the same mapping.
			char* name = Name("w32-" + Guid.NewGuid());
			// The block is the whole 65536 bytes. The second object's size is ignored.
			Assert.True(Module1.dxh(a, name, 65536));
			// Offset 8 keeps the size requested at creation.
			Assert.Equal(65536, *(int*)((byte*)a + 8));
			Assert.True(Module1.dxh(b, name, 16));
			View(a)[0] = 7;
			View(a)[65535] = 0x5A;
			Assert.Equal(0x5A, View(b)[65535]);
			Module1.dxg(a);
			Assert.Equal(0, *(int*)a);
			Assert.Equal(0, *(int*)((byte*)a + 4));
			Assert.Equal(65536, *(int*)((byte*)a + 8));
			// The block lives while b holds it, and goes with b's handle.
			Assert.Equal(7, View(b)[0]);
			// A second dxg on an already cleared object must not fail. After it no handle remains,
			// so the next dxh creates a new, zero-filled block.
			Module1.dxg(b);
			Module1.dxg(b);
			Assert.True(Module1.dxh(a, name, 16));
			Assert.Equal(0, View(a)[0]);
			Module1.dxg(a);
		}

		[Fact]
		public void MappingOfSizeZeroFailsAndReleasesNothing()
		{
			CFileMapping* a = (CFileMapping*)Module1.@new(12);
			Module1.dxf(a);
			// A zero size fails and leaves all three fields zero.
			Assert.False(Module1.dxh(a, Name("w32-" + Guid.NewGuid()), 0));
			Assert.Equal(0, *(int*)a);
			Assert.Equal(0, *(int*)((byte*)a + 4));
			Assert.Equal(0, *(int*)((byte*)a + 8));
			Module1.dxg(a);
		}

		[Fact]
		public void TimeoutCountsMillisecondsFromStart()
		{
			CTimeoutmS* t = (CTimeoutmS*)Module1.@new(8);
			*(long*)t = -1;
			Module1.eyl(t);
			Assert.Equal(0L, *(long*)t);
			Module1.eym(t);
			Thread.Sleep(60);
			// The wide upper bound allows for a slow scheduler.
			Assert.InRange(Module1.eyn(t), 50u, 10000u);
		}

		[Fact]
		public void ActionEventPairHandsOverBetweenThreads()
		{
			CActionEvent* ev = (CActionEvent*)Module1.@new(8);
			Module1.bvx(ev);
			Assert.Equal(WaitTimeout, Module1.bwb(ev, 0));
			Module1.bwa(ev);
			Assert.Equal(0u, Module1.bwb(ev, 0));
			// Auto-reset: one signal releases one wait.
			Assert.Equal(WaitTimeout, Module1.bwb(ev, 0));

			IntPtr p = (IntPtr)ev;
			// The worker waits for bwa's signal and answers with bwc, which bwd on the main thread
			// receives.
			var worker = new Thread(() =>
			{
				if (Module1.bwb((CActionEvent*)p, 5000) == 0)
					Module1.bwc((CActionEvent*)p);
			});
			worker.Start();
			Module1.bwa(ev);
			Assert.Equal(0u, Module1.bwd(ev, 5000));
			worker.Join();

			// bwa drops a stale answer on the second event; bvz drops both signals.
			Module1.bwc(ev);
			Module1.bwa(ev);
			Assert.Equal(WaitTimeout, Module1.bwd(ev, 0));
			Module1.bwc(ev);
			Module1.bvz(ev);
			Assert.Equal(WaitTimeout, Module1.bwb(ev, 0));
			Assert.Equal(WaitTimeout, Module1.bwd(ev, 0));

			Module1.bvy(ev);
			// Once bvy has closed the handles, both waits return WaitFailed.
			Assert.Equal(WaitFailed, Module1.bwb(ev, 0));
			Assert.Equal(WaitFailed, Module1.bwd(ev, 0));
		}

		[Fact]
		public void SemaphoreWaitsMapWaitResults()
		{
			CSem* s = (CSem*)Zeroed(12);
			CActionEvent* ev = (CActionEvent*)Module1.@new(8);
			Module1.bvx(ev);
			*(int*)((byte*)s + 4) = *(int*)ev;
			// foi returns 1 on timeout, 0 when signalled and 2 on failure.
			Assert.Equal(1, Module1.foi(s, 10));
			Module1.bwa(ev);
			Assert.Equal(0, Module1.foi(s, 10));
			Module1.bwa(ev);
			Assert.Equal(0, Module1.fog(s));
			// fol makes up to the count at +8 polls, taking the pending signal.
			*(int*)((byte*)s + 8) = 3;
			Module1.bwa(ev);
			Module1.fol(s);
			Assert.Equal(2, Module1.foh(s));
			// Releasing works on semaphores only; an event handle fails.
			Assert.False(Module1.foj(s));
			Module1.bvy(ev);
		}

		[Fact]
		public void SemaphoreWithoutValidHandleReportsFailure()
		{
			CSem* s = (CSem*)Zeroed(12);
			Assert.Equal(2, Module1.fog(s));
			Assert.Equal(2, Module1.foh(s));
			Assert.Equal(2, Module1.foi(s, 10));
			Assert.False(Module1.foj(s));
			*(int*)((byte*)s + 4) = 0x7FFF0000;
			Assert.Equal(2, Module1.fog(s));
			Assert.Equal(2, Module1.foi(s, 10));
			Assert.False(Module1.foj(s));
		}

		[Fact]
		public void DeviceCommWaitsOnItsSemaphores()
		{
			var d = (AlnenorDeviceComm.CDeviceComm*)Zeroed(356);
			CActionEvent* ev = (CActionEvent*)Module1.@new(8);
			Module1.bvx(ev);
			*(int*)((byte*)d + 320) = *(int*)ev;
			Assert.False(Module1.faf(d, 0));
			Module1.bwa(ev);
			Assert.True(Module1.faf(d, 10));
			Assert.False(Module1.fac(d, 10));
			*(int*)((byte*)d + 324) = 1;
			Module1.bwa(ev);
			// With the int at 324 set to 1, fae takes the pending signal, so the zero-timeout faf
			// that follows finds none.
			Module1.fae(d);
			Assert.False(Module1.faf(d, 0));
			Module1.bvy(ev);
		}
	}
}
