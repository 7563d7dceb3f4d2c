/*
 * Builds the About panel. The constructor reads the entry assembly's title attribute and version
 * into an anonymous object and sets it as the data context before the XAML loads. The two
 * hyperlink handlers pass fixed web and mail addresses to the shell.
 */
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ZalroZa.SensorManager
{
    public partial class AboutView : UserControl
    {
        public  AboutView()
        {
            var entry = Assembly.GetEntryAssembly();
            var attr = entry.GetCustomAttributes(typeof(AssemblyTitleAttribute));
            // SingleOrDefault yields null when the assembly has no title attribute, and the
            // null-conditional then leaves Title null instead of throwing.
            var title = (attr.SingleOrDefault() as AssemblyTitleAttribute)?.Title;

            this.DataContext = new { Version = entry.GetName().Version.ToString(), Title = title };

            this.InitializeComponent();
        }

        private void WebHyperlink_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.sensor-vendor.example/sensorapp");
        }

        private void MailHyperlink_Click(object sender, RoutedEventArgs e)
        {
            Process.Start($"mailto:support@sensor-vendor.example");
        }
    }
}
