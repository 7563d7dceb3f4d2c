/*
 * Plain data holder for one sensor reading's creation time, type, value and image, with no
 * behaviour.
 */
namespace ZalroZa.SensorManager.ViewModel
{
    using System;

    public class SensorDataViewModel
    {
        public DateTime Created { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }

        public string Image { get; set; }
    }
}
