/*
 * Carries a raw byte payload for events that report received data.
 */
using System;

namespace ZalroZa.SensorManager.Utilities
{
    public class DataReceivedEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
    }
}
