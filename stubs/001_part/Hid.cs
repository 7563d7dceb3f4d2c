// Stand-in for hid (HidD_*, HidP_*) and setupapi (SetupDiGetDeviceRegistryPropertyW). No HID
// device is attached and no device information set is ever opened here, so every handle is
// invalid.
internal partial class Module1
{
	internal static unsafe int HidD_GetAttributes(void* HidDeviceObject, _HIDD_ATTRIBUTES* Attributes)
	{
		win32LastError = ERROR_INVALID_HANDLE;
		return 0;
	}

	internal static unsafe int HidD_GetPreparsedData(void* HidDeviceObject, _HIDP_PREPARSED_DATA** PreparsedData)
	{
		win32LastError = ERROR_INVALID_HANDLE;
		return 0;
	}

	/// <summary>
	/// No preparsed data is ever handed out, so none can be freed.
	/// </summary>
	internal static unsafe int HidD_FreePreparsedData(_HIDP_PREPARSED_DATA* PreparsedData)
	{
		return 0;
	}

	/// <summary>
	/// HIDP_STATUS_INVALID_PREPARSED_DATA (0xC0110001).
	/// </summary>
	internal static unsafe int HidP_GetCaps(_HIDP_PREPARSED_DATA* PreparsedData, _HIDP_CAPS* Capabilities)
	{
		return unchecked((int)0xC0110001u);
	}

	internal static unsafe int SetupDiGetDeviceRegistryPropertyW(void* DeviceInfoSet, _SP_DEVINFO_DATA* DeviceInfoData, uint Property, uint* PropertyRegDataType, byte* PropertyBuffer, uint PropertyBufferSize, uint* RequiredSize)
	{
		win32LastError = ERROR_INVALID_HANDLE;
		return 0;
	}
}
