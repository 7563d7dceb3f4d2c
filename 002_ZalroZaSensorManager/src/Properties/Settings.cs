using System.Configuration;

namespace ZalroZa.SensorManager.Properties
{
    /// <summary>
    /// Per-user settings that outlive a self-restart of the app; defaults are in App.config.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsRestart
        {
            get => (bool)this["IsRestart"];
            set => this["IsRestart"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CommMode
        {
            get => (string)this["CommMode"];
            set => this["CommMode"] = value;
        }
    }
}
