/*
 * Holds user preferences for the sensor manager and stores them as JSON in one shared file. Each
 * GetSettings call reads the file afresh, so callers hold separate copies. Only SaveSettings
 * persists a change, and it rewrites the whole file.
 */
using Lepton;
using Newtonsoft.Json;
using System;
using System.IO;

namespace ZalroZa.SensorManager.Utilities
{
    public class Settings
    {
        private static string settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager", "sensor_settings.txt");

        public Settings()
        {
        }

        public string BarcodeSerialComPort { get; set; }

        public bool SendKeysEnabled { get; set; }

        public string Prefix { get; set; }

        public string Suffix { get; set; }

        /// <summary>
        /// Properties absent from the stored JSON keep these initializers, since Newtonsoft
        /// constructs the object before filling it; a file containing {} yields ThermalColorMap
        /// "Hot".
        /// </summary>
        public string ServerApiBaseUrl { get; set; } = "https://readings-api.example";

        public bool BarcodeNotifications { get; set; }

        public int LocationFrequency { get; set; }

        public bool LocationNotifications { get; set; }

        public string ThermalColorMap { get; set; } = "Hot";

        public string AudioDestination { get; set; }
        public bool SoundOnSuccessfulScan { get; set; }

        public bool SoundOnTrigger { get; set; }
        public bool PresentationMode { get; set; }

        public static Settings GetSettings()
        {
            // A missing file is first written with default values, then read back like any other.
            if (!File.Exists(settingsPath))
                File.WriteAllText(settingsPath, JsonConvert.SerializeObject(new Settings()));

            return JsonConvert.DeserializeObject<Settings>(File.ReadAllText(settingsPath));
        }

        public static void SaveSettings(Settings settings)
        {
            var data = JsonConvert.SerializeObject(settings);
            File.WriteAllText(settingsPath, data);
        }
    }
}
