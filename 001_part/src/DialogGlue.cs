using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
	private static unsafe void* advancedCommPortDlgMap;
	private static unsafe void* advancedPortHideDlgMap;
	private static unsafe void* commParmDlg2Map;
	private static unsafe void* deviceChangeReceiverMap;
	private static unsafe void* portDlg2Map;
	private static unsafe void* specialBaudDlgMap;
	private static unsafe void* toolTipDialogMap;
	private static unsafe void* comm2Class;
	private static unsafe void* portComClass;
	private static unsafe void* enumBaseClass;
	private static unsafe void* portHidBaseClass;
	private static unsafe void* portClass;

	/// <summary>
	/// Port names the hide dialog's combo holds; emr replaces them with the combo's items.
	/// </summary>
	private static readonly List<string> hiddenPorts = new List<string>();

	/// <summary>
	/// A static block allocated zeroed on first use in the low arena, so its address fits the
	/// 32-bit ints callers may keep it in. An AFX_MSGMAP is 8 bytes (base-map getter, entries) and a
	/// CRuntimeClass 28; both stay zero, since no caller reads into them.
	/// </summary>
	private static unsafe void* StaticBlock(ref void* block, uint size)
	{
		if (block == null)
		{
			block = @new(size);
			for (uint i = 0u; i < size; i += 4u)
				*(int*)((byte*)block + i) = 0;
		}
		return block;
	}

	internal static unsafe AFX_MSGMAP* bxh()
	{
		return (AFX_MSGMAP*)StaticBlock(ref advancedCommPortDlgMap, 8u);
	}

	internal static unsafe AFX_MSGMAP* cbi()
	{
		return (AFX_MSGMAP*)StaticBlock(ref advancedPortHideDlgMap, 8u);
	}

	internal static unsafe AFX_MSGMAP* dnp()
	{
		return (AFX_MSGMAP*)StaticBlock(ref commParmDlg2Map, 8u);
	}

	internal static unsafe AFX_MSGMAP* dtz()
	{
		return (AFX_MSGMAP*)StaticBlock(ref deviceChangeReceiverMap, 8u);
	}

	internal static unsafe AFX_MSGMAP* eco()
	{
		return (AFX_MSGMAP*)StaticBlock(ref portDlg2Map, 8u);
	}

	internal static unsafe AFX_MSGMAP* esh()
	{
		return (AFX_MSGMAP*)StaticBlock(ref specialBaudDlgMap, 8u);
	}

	internal static unsafe AFX_MSGMAP* etm()
	{
		return (AFX_MSGMAP*)StaticBlock(ref toolTipDialogMap, 8u);
	}

	internal static unsafe CRuntimeClass* dlj()
	{
		return (CRuntimeClass*)StaticBlock(ref comm2Class, 28u);
	}

	internal static unsafe CRuntimeClass* dog()
	{
		return (CRuntimeClass*)StaticBlock(ref portComClass, 28u);
	}

	internal static unsafe CRuntimeClass* dzk()
	{
		return (CRuntimeClass*)StaticBlock(ref enumBaseClass, 28u);
	}

	internal static unsafe CRuntimeClass* ecy()
	{
		return (CRuntimeClass*)StaticBlock(ref portHidBaseClass, 28u);
	}

	internal static unsafe CRuntimeClass* erh()
	{
		return (CRuntimeClass*)StaticBlock(ref portClass, 28u);
	}

	/// <summary>
	/// Empties the combo and adds the hidden port names in order.
	/// </summary>
	internal static unsafe void emq(CComboBox* box)
	{
		dle(box);
		foreach (string name in hiddenPorts)
			fixed (char* s = name)
				dld(box, s);
	}

	/// <summary>
	/// The hidden names become the combo's items, read one by one through GetLBText; an emptied
	/// combo (cbl) hides none.
	/// </summary>
	internal static unsafe void emr(CComboBox* box)
	{
		hiddenPorts.Clear();
		ATL.et* text = (ATL.et*)@new(4u);
		frh(text);
		int count = dik(box);
		for (int i = 0; i < count; i++)
		{
			fsc(box, i, text);
			hiddenPorts.Add(new string(frf((ATL.fg*)text)));
		}
		frm(text);
		delete(text, 4u);
	}

	/// <summary>
	/// The controls are read (frc with 1) before the eight ints at 168-196 become the four
	/// baud/replacement pairs, the double at 200 the multiplier and the check at 344 the
	/// pass-through flag of the fake-baud entry named by the string at 208.
	/// </summary>
	internal static unsafe void esi(CSpecialBaudDlg* b)
	{
		frc((CWnd*)b, 1);
		CFakeBaud2* fake = (CFakeBaud2*)@new(48u);
		don(fake, *(int*)((byte*)b + 344) != 0);
		don(fake, *(double*)((byte*)b + 200));
		for (uint i = 0u; i < 4u; i++)
			don(fake, i, *(int*)((byte*)b + 168 + 8 * (int)i), *(int*)((byte*)b + 172 + 8 * (int)i));
		dpq(FakeBaudMap(), frf((ATL.fg*)((byte*)b + 208)), fake);
		delete(fake, 48u);
	}

	/// <summary>
	/// The reverse of esi, then frc with 0 shows the fields. The lookup goes through the map's
	/// operator[], so a port not yet in the map gets an entry.
	/// </summary>
	internal static unsafe void esn(CSpecialBaudDlg* b)
	{
		CFakeBaud2* fake = dpk(FakeBaudMap(), frf((ATL.fg*)((byte*)b + 208)));
		bool ignore;
		doo(fake, &ignore);
		*(int*)((byte*)b + 344) = ignore ? 1 : 0;
		doo(fake, (double*)((byte*)b + 200));
		for (uint i = 0u; i < 4u; i++)
			doo(fake, i, (int*)((byte*)b + 168 + 8 * (int)i), (int*)((byte*)b + 172 + 8 * (int)i));
		frc((CWnd*)b, 0);
	}

	/// <summary>
	/// The tool-tip control follows the CDialog part at 168; it is activated as the static enable
	/// flag (bhh) says.
	/// </summary>
	internal static unsafe int etq(CToolTipDialog* b)
	{
		int result = frs((CDialog*)b);
		ActivateToolTip((CToolTipCtrl*)((byte*)b + 168), bhh);
		return result;
	}

	/// <summary>
	/// Rebuilds the combo with one item per label, each carrying its value as item data, and selects
	/// the item whose data equals current (gbe). The values are the DCB's own: Win32 CBR_ rates,
	/// NOPARITY..SPACEPARITY, ONESTOPBIT..TWOSTOPBITS, and CDcb.Flows_t.
	/// </summary>
	private static unsafe int FillAndSelect(CComboBox* box, uint current, string[] labels, uint[] values)
	{
		dle(box);
		for (int i = 0; i < labels.Length; i++)
		{
			int index;
			fixed (char* s = labels[i])
				index = dld(box, s);
			dih(box, index, values[i]);
		}
		return gbe(box, current);
	}

	private static readonly uint[] bauds = { 110, 300, 600, 1200, 2400, 4800, 9600, 14400, 19200, 38400, 56000, 57600, 115200, 128000, 256000 };

	internal static unsafe int gbh(CComboBox* box, uint current)
	{
		string[] labels = new string[bauds.Length];
		for (int i = 0; i < bauds.Length; i++)
			labels[i] = bauds[i].ToString();
		return FillAndSelect(box, current, labels, bauds);
	}

	internal static unsafe int gbi(CComboBox* box, uint current)
	{
		return FillAndSelect(box, current, new[] { "None", "Odd", "Even", "Mark", "Space" }, new uint[] { 0, 1, 2, 3, 4 });
	}

	internal static unsafe int gbj(CComboBox* box, uint current)
	{
		return FillAndSelect(box, current, new[] { "1", "1.5", "2" }, new uint[] { 0, 1, 2 });
	}

	internal static unsafe int gbk(CComboBox* box, uint current)
	{
		return FillAndSelect(box, current, new[] { "5", "6", "7", "8" }, new uint[] { 5, 6, 7, 8 });
	}

	internal static unsafe int gbl(CComboBox* box, uint current)
	{
		CDcb.Flows_t[] flows = { CDcb.Flows_t.FLOW_NONE, CDcb.Flows_t.FLOW_HARDWARE, CDcb.Flows_t.FLOW_XONXOFF, CDcb.Flows_t.FLOW_SPECIAL, CDcb.Flows_t.FLOW_MIXED1 };
		string[] labels = new string[flows.Length];
		uint[] values = new uint[flows.Length];
		for (int i = 0; i < flows.Length; i++)
		{
			labels[i] = flows[i].ToString();
			values[i] = (uint)flows[i];
		}
		return FillAndSelect(box, current, labels, values);
	}
}
