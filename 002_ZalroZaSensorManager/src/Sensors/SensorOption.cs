/*
 * Describes one setting for the UI; ControlType is "toggle" unless set to "select".
 */
namespace ZalroZa.SensorManager.Sensors
{
    public class SensorOption
    {
        public string Name { get; set; }
        public string[] Values { get; set; }
        public string CurrentValue { get; set; }
        public string ControlType { get; set; } = "toggle";
    }
}
