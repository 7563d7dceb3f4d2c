using System;
using System.IO;
using System.Windows;
using ZalroZa.SensorManager.ViewModel;
using wf = System.Windows.Forms;

namespace ZalroZa.SensorManager
{
    public partial class App : Application
    {
        private wf.NotifyIcon notifyIcon;

        /// <summary>
        /// Shows the main window, loads the barcode scanner and puts the app in the tray, where it
        /// stays until Exit: closing the window only hides it.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Settings.GetSettings writes its file into this folder but does not create it.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager"));

            var viewModel = new MainViewModel();
            this.MainWindow = new MainWindow { DataContext = viewModel };
            this.MainWindow.Show();
            viewModel.LoadSensorCommand.Execute(null);

            this.notifyIcon = new wf.NotifyIcon
            {
                Icon = System.Drawing.SystemIcons.Application,
                Text = "Sensor Manager",
                Visible = true,
                ContextMenu = new wf.ContextMenu(new[]
                {
                    new wf.MenuItem("Open", (s, args) => viewModel.OpenCommand.Execute(null)),
                    new wf.MenuItem("Exit", (s, args) =>
                    {
                        viewModel.CloseSensors();
                        this.notifyIcon.Dispose();
                        this.Shutdown();
                    })
                })
            };
        }
    }
}
