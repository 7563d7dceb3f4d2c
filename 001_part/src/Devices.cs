internal partial class Module1
{
	/// <summary>
	/// Registers the window stored at 4 (dtc) for five device notifications, into the five slots at
	/// 8 that dtf unregisters. No window exists here and the platform names offer no registration,
	/// so each registration comes back NULL, as it does for a missing window.
	/// </summary>
	internal static unsafe void dtg(CDeviceChangeHandler* b)
	{
		int* handle = (int*)((byte*)b + 8);
		for (int i = 0; i < 5; i++)
			handle[i] = 0;
	}

	/// <summary>
	/// No constructor of CEnumBase is known, so there is nothing it allocated to release.
	/// </summary>
	internal static unsafe void dup(CEnumBase* b)
	{
	}

	/// <summary>
	/// duz calls this before reading property 16 itself; which properties it keeps, and where, no
	/// caller fixes, so nothing is read here.
	/// </summary>
	internal static unsafe void dva(CEnumBase* b, void* hDevInfo, _SP_DEVINFO_DATA* did)
	{
	}
}
