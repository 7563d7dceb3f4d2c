// Stands in for HsmNetInterop (the scanner vendor's SDK) together with the scan module
// it drives. No scanner is attached here: Connect answers false, nothing is ever received, so the
// payload queries answer no and commands get no reply.
using System;
using System.Drawing;

namespace HsmNetInterop
{
    public class CHsmComm
    {
        // The device-change codes Windows sends in wParam.
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        public CHsmComm(IntPtr hWnd, int completeMessage, int commStatusMessage)
        {
        }

        public bool ReadIni(string section) => false;

        public bool WriteIni() => false;

        public void OnOptions()
        {
        }

        public bool Connect() => false;

        public void Disconnect()
        {
        }

        public bool isArrive(IntPtr wParam) => wParam.ToInt64() == DBT_DEVICEARRIVAL;

        public bool isRemove(IntPtr wParam) => wParam.ToInt64() == DBT_DEVICEREMOVECOMPLETE;

        public bool ReadAndParseMessage() => false;

        public bool IsCurrentPayloadText() => false;

        public bool IsCurrentPayloadCmdResponse() => false;

        public bool IsCurrentPayloadImage() => false;

        public string GetTextPayloadData() => "";

        public Image GetImagePayloadData() => null;

        public bool ExecuteMenuCommand(string command) => false;

        public bool ExecuteMenuCommand(string command, ref string response) => false;

        public bool SendRawCommand(string command) => false;
    }
}
