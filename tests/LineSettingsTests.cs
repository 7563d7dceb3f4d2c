using System;
using Xunit;
using static FragmentMemory;

public unsafe class LineSettingsTests
{
	[Fact]
	public void FlowModesPresetsBaudAndBitFieldsReadBack()
	{
		CDcb* d = (CDcb*)Zeroed(80);
		foreach (CDcb.Flows_t mode in Enum.GetValues(typeof(CDcb.Flows_t)))
		{
			Module1.dql(d, mode);
			Assert.Equal(mode, Module1.dql(d));
		}
		Module1.drm(d, 115200);
		Module1.drh(d);
		Assert.Equal(new[] { 7, 2, 2 }, new int[] { Module1.drj(d), Module1.drk(d), Module1.drl(d) });
		Module1.dri(d);
		Assert.Equal(new[] { 8, 0, 0 }, new int[] { Module1.drj(d), Module1.drk(d), Module1.drl(d) });
		Assert.Equal(115200, Module1.drm(d));
		Module1.drn(d, 1);
		Module1.dru(d, 1);
		Module1.drw(d, 1);
		Assert.True(Module1.dro(d) && Module1.drp(d) && Module1.drr(d));
		Assert.False(Module1.drq(d) || Module1.drs(d));
		Module1.dsw(d, 3);
		Module1.dsx(d, 2);
		Assert.True(Module1.dsh(d) && Module1.dsp(d));
	}

	[Fact]
	public void FlowPatternsTakeTheFirstMatchAndFieldsKeepOnlyTheirBits()
	{
		CDcb* d = (CDcb*)Zeroed(80);
		// A word matching no pattern (bit 8 alone) reads as NONE.
		*(int*)((byte*)d + 44) = 0x100;
		Assert.Equal(CDcb.Flows_t.FLOW_NONE, Module1.dql(d));
		// Bits 8 and 9 together win over the custom words MIXED1 sets.
		Module1.dql(d, CDcb.Flows_t.FLOW_MIXED1);
		Module1.dry(d, 1);
		Assert.Equal(CDcb.Flows_t.FLOW_HARDWARE, Module1.dql(d));
		Module1.dry(d, 0);
		Assert.Equal(CDcb.Flows_t.FLOW_MIXED1, Module1.dql(d));
		// MIXED1 clears bit 2 but keeps the field XONXOFF put in bits 12-13.
		Module1.dql(d, CDcb.Flows_t.FLOW_XONXOFF);
		Module1.dql(d, CDcb.Flows_t.FLOW_MIXED1);
		Assert.True(Module1.dsg(d));
		Assert.Equal(CDcb.Flows_t.FLOW_MIXED1, Module1.dql(d));
		// Any other mode zeroes both custom words.
		Module1.dql(d, CDcb.Flows_t.FLOW_NONE);
		Assert.False(Module1.dsi(d) || Module1.dsq(d));
		// Single-bit fields take the low bit only; two-bit fields the low two.
		Module1.drn(d, 1);
		Module1.drn(d, 2);
		Assert.False(Module1.dro(d));
		Module1.dsw(d, 5);
		Assert.Equal(1, Module1.dsw(d));
		// dsr with 2: bit 3 clear yet field 2, which is not SPECIAL.
		Module1.dsr(d, 2);
		Assert.True(Module1.dsp(d));
		Assert.False(Module1.dst(d));
	}

	[Fact]
	public void PortCapabilityBitsAndTheFeatureMaskTheLinkStores()
	{
		byte* p = Zeroed(56);
		CPortDetails* port = (CPortDetails*)p;
		*(int*)(p + 52) = (1 << 5) | (1 << 16) | (1 << 22);
		Assert.True(Module1.caf(port) && Module1.caj(port));
		Assert.False(Module1.cag(port) || Module1.cah(port) || Module1.cam(port));
		Assert.True(Module1.cae(port, 0x10008u));
		Assert.False(Module1.cae(port, 0x8u));
		// cal is inverted: bit 22 set reads false, clear reads true.
		Assert.False(Module1.cal(port));
		*(int*)(p + 52) = 1 << 29;
		Assert.True(Module1.cal(port) && Module1.can(port));
		Assert.False(Module1.cah(port));

		// fco stores the feature mask in the CDcb at +4 that dqy tests.
		var comm = (AlnenorDeviceComm.CDeviceComm*)Zeroed(356);
		CDcb* dcb = (CDcb*)((byte*)comm + 4);
		Assert.False(Module1.dqy(dcb, 0x10000u));
		Module1.fco(comm, true, false);
		Assert.True(Module1.dqy(dcb, 0x10000u));
		Assert.False(Module1.dqy(dcb, 0x200000u));
		Module1.fco(comm, true, true);
		Assert.True(Module1.dqy(dcb, 0x200000u));
		Module1.fco(comm, false, false);
		Assert.True(Module1.dqy(dcb, 0x80000000u));
	}

	[Fact]
	public void FakeBaudMapsThroughTheTableOrTheMultiplier()
	{
		CFakeBaud2* f = (CFakeBaud2*)Zeroed(48);
		Module1.don(f, 1.5);
		Module1.don(f, 0u, 1200, 7777);
		Assert.Equal(1200, Module1.dos(f, 7777));
		Assert.Equal(7777, Module1.dot(f, 1200));
		Assert.Equal(1501, Module1.dos(f, 1001));
		Assert.Equal(667, Module1.dot(f, 1001));
	}

	[Fact]
	public void FakeBaudEdges()
	{
		CFakeBaud2* f = (CFakeBaud2*)Zeroed(48);
		Module1.don(f, 2.0);
		Module1.don(f, 0u, 1200, 7777);
		// A replacement asked for as a baud gives 0.
		Assert.Equal(0, Module1.dot(f, 7777));
		// A zero baud ends the table, so entry 2 is never reached.
		Module1.don(f, 2u, 300, 555);
		Assert.Equal(1110, Module1.dos(f, 555));
		// Index 4 is out of range: nothing written or read.
		int baud = -1, replace = -1;
		Assert.Equal(0, Module1.don(f, 4u, 1, 2));
		Assert.Equal(0, Module1.doo(f, 4u, &baud, &replace));
		Assert.Equal(-1, baud);
		// Pass-through returns the input both ways.
		Module1.don(f, true);
		Assert.Equal(555, Module1.dos(f, 555));
		Assert.Equal(1200, Module1.dot(f, 1200));
		// Assignment copies table, multiplier and flag, but not the header.
		CFakeBaud2* g = (CFakeBaud2*)Zeroed(48);
		*(int*)g = 0x1234;
		Module1.dou(g, f);
		bool ignore;
		Module1.doo(g, &ignore);
		Module1.doo(g, 2u, &baud, &replace);
		Assert.True(ignore);
		Assert.Equal(new[] { 0x1234, 300, 555 }, new[] { *(int*)g, baud, replace });
	}
}
