/*
 * Plain record of one captured value with type, subtype, source device, time, image and extra
 * properties as JSON.
 */
using System;

namespace ZalroZa.SensorManager.Sensors
{
    public class Reading
    {
        public int Id { get; set; }

        public string Value { get; set; }

        public string Type { get; set; }

        public string SubType { get; set; }

        public DateTime Created { get; set; }

        public string PropsJson { get; set; }

        public string SourceDevice { get; set; }

        public string Image { get; set; }
    }
}
