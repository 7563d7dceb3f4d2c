using System.IO;

namespace ZalroZa.SensorManager.Properties
{
    /// <summary>
    /// The sounds embedded in the assembly; each read gives a new stream at its start.
    /// </summary>
    internal static class Resources
    {
        internal static UnmanagedMemoryStream beep => Get("beep.wav");

        internal static UnmanagedMemoryStream click => Get("click.wav");

        private static UnmanagedMemoryStream Get(string name)
        {
            return (UnmanagedMemoryStream)typeof(Resources).Assembly.GetManifestResourceStream(typeof(Resources), name);
        }
    }
}
