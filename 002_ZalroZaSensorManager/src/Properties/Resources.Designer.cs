namespace ZalroZa.SensorManager.Properties
{
    /// <summary>
    /// The typed view of Resources.resx: the scan sounds, each read as a new stream at its start.
    /// </summary>
    internal static class Resources
    {
        private static readonly System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("ZalroZa.SensorManager.Properties.Resources", typeof(Resources).Assembly);

        internal static System.IO.UnmanagedMemoryStream beep => resourceManager.GetStream("beep");

        internal static System.IO.UnmanagedMemoryStream click => resourceManager.GetStream("click");
    }
}
