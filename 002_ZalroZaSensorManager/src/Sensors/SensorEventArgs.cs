/*
 * Carries one capture to DataAcquired handlers; Image stays settable so the barcode scanner can
 * attach its picture after the text arrives.
 */
using System;

namespace ZalroZa.SensorManager.Sensors
{
    public class SensorEventArgs : EventArgs
    {
        public SensorEventArgs(string data, string image, string type, string subType)
        {
            Data = data;
            Image = image;
            Type = type;
            SubType = subType;
        }

        public string Data { get; }
        public string Image { get; set; }
        public string Type { get; }
        public string SubType { get; }
    }
}
