// Stands in for DirectShowLib (the device lists of Windows' DirectShow): a category lists only the
// devices a caller adds to Attached under that category, so the video inputs are none here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DirectShowLib
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    public class DsDevice
    {
        public static readonly List<(Guid Category, DsDevice Device)> Attached = new List<(Guid, DsDevice)>();

        public DsDevice(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public static DsDevice[] GetDevicesOfCat(Guid category) => Attached.Where(a => a.Category == category).Select(a => a.Device).ToArray();
    }
}
