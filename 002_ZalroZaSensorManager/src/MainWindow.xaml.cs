using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ZalroZa.SensorManager.Sensors;
using ZalroZa.SensorManager.ViewModel;

namespace ZalroZa.SensorManager
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
        }

        private MainViewModel ViewModel => (MainViewModel)this.DataContext;

        /// <summary>
        /// Closing only hides the window; the app goes on in the tray until its Exit.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
            this.ViewModel.IsOpen = false;
        }

        private void SensorButton_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.ShowSensor((string)((Button)sender).Tag);
        }

        private void Option_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // The first selection comes from the CurrentValue binding before the box is loaded,
            // and is not a choice.
            if (comboBox.IsLoaded)
                this.ViewModel.SelectCommand.Execute(new object[] { comboBox.SelectedItem, ((SensorOption)comboBox.DataContext).Name });
        }
    }
}
