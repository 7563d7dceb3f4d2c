using System;
using System.IO.Ports;

namespace ZalroZa.SensorManager.Utilities
{
    /// <summary>
    /// Reads a serial port and raises SerialDataReceived with each chunk of bytes as it arrives.
    /// </summary>
    public class SerialReader : IDisposable
    {
        private SerialPort port;

        public event EventHandler<DataReceivedEventArgs> SerialDataReceived;

        public static string[] GetAvailablePorts()
        {
            return SerialPort.GetPortNames();
        }

        public void Start(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            port = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
            port.DataReceived += Port_DataReceived;
            port.Open();
        }

        public void Send(byte[] data)
        {
            port.Write(data, 0, data.Length);
        }

        public void Stop()
        {
            port.Close();
        }

        public void Dispose()
        {
            port.Dispose();
        }

        private void Port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            var data = new byte[port.BytesToRead];
            // Read may return fewer bytes than were waiting; only those read are passed on.
            Array.Resize(ref data, port.Read(data, 0, data.Length));
            SerialDataReceived?.Invoke(this, new DataReceivedEventArgs { Data = data });
        }
    }
}
