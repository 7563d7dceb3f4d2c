using System;
using System.Threading.Tasks;

namespace ZalroZa.SensorManager.Sensors
{
    public partial class FlirLeptonCamera
    {
        /// <summary>
        /// A capture is a single frame, so there is nothing to deactivate.
        /// </summary>
        public Task Deactivate()
        {
            throw new NotSupportedException();
        }

        public string SerialNumber => throw new NotSupportedException();
    }
}
