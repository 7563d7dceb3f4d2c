// Stands in for Lepton (the thermal camera's SDK, together with the camera): it lists the cameras
// attached, which here are only those a caller adds to Attached.
using System.Collections.Generic;

namespace Lepton
{
    public class CCI
    {
        public static readonly List<Device> Attached = new List<Device>();

        public static List<Device> GetDevices() => new List<Device>(Attached);

        public class Device
        {
            public Device(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}
