/*
 * Lets the user choose whether the app launches at Windows sign-in by writing or deleting an
 * internet-shortcut file in the user's Startup folder. On construction, the checkbox shows only
 * whether that file exists.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Controls;

namespace ZalroZa.SensorManager
{
    public partial class SettingsView : UserControl
    {
        private readonly string startupShortcutPath;

        public SettingsView()
        {
            this.InitializeComponent();
            this.startupShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "SensorManager.url");
            this.StartWithWindowsCheckBox.IsChecked = File.Exists(this.startupShortcutPath);
        }

        private void StartWithWindowsCheckBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // IsChecked is a nullable bool, so a null (indeterminate) state takes the delete
            // branch, the same as unchecked.
            if (checkBox.IsChecked != null && checkBox.IsChecked.Value)
            {
                using (var streamWriter = new StreamWriter(this.startupShortcutPath))
                {
                    var app = Assembly.GetExecutingAssembly().Location;
                    streamWriter.WriteLine("[InternetShortcut]");
                    // The URL uses the assembly path with its backslashes unchanged, while the
                    // icon path below has them turned into forward slashes.
                    streamWriter.WriteLine("URL=file:///" + app);
                    streamWriter.WriteLine("IconIndex=0");
                    string icon = app.Replace('\\', '/');
                    streamWriter.WriteLine("IconFile=" + icon + "");
                }
            }
            else File.Delete(this.startupShortcutPath);
        }
    }
}
