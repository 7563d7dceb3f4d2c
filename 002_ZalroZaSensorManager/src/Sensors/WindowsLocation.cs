/*
 * Publishes the computer's position as a sensor reading at a set interval. Open raises the saved
 * frequency to at least 60 seconds and builds Options. It then starts a GeoCoordinateWatcher and a
 * DispatcherTimer, and records once at once. RecordLocation, shared by the timer and Activate,
 * reads the watcher's coordinates, raises DataAcquired, prepends a reading, may show a toast and
 * re-reads the interval from settings. SetOption only saves settings, so a new frequency takes
 * effect when RecordLocation next runs. Close stops the watcher and timer that Open created, so
 * Open must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Device.Location;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using ZalroZa.SensorManager.Utilities;
using ZalroZa.SensorManager.ViewModel;

namespace ZalroZa.SensorManager.Sensors
{
    public class WindowsLocation : ViewModelBase, ISensor
    {
        /// <summary>
        /// Latitude then longitude of the latest read.
        /// </summary>
        private readonly double[] coordinates = new double[2];

        private readonly ObservableCollection<SensorOption> options = new ObservableCollection<SensorOption>();
        /// <summary>
        /// Option labels mapped to seconds; SetOption saves the seconds and Open maps them back to
        /// a label.
        /// </summary>
        Dictionary<string, int> frequencyMap = new Dictionary<string, int> { { "1 minute", 60 }, { "5 minutes", 300 }, { "10 minutes", 600 } };

        private ObservableCollection<SensorDataViewModel> readings = new ObservableCollection<SensorDataViewModel>();
        private GeoCoordinateWatcher watcher;
        private DispatcherTimer timer;
        private bool isConnected;

        public event EventHandler<SensorEventArgs> DataAcquired;

        public async Task Open()
        {
            var settings = Settings.GetSettings();
            // Values below one minute, including zero, are raised to 60 and saved before the label
            // lookup.
            if(settings.LocationFrequency < 60)
            {
                settings.LocationFrequency = 60;
                Settings.SaveSettings(settings);
            }

            // Single needs exactly one entry with the saved seconds, so LocationFrequency must be
            // 60, 300 or 600 here.
            var currentFrequency = frequencyMap.Single(m => m.Value == settings.LocationFrequency).Key;

            options.Clear();
            options.Add(new SensorOption { Name = "Location frequency", Values = new[] { "1 minute", "5 minutes", "10 minutes" }, ControlType = "select", CurrentValue = currentFrequency });
            options.Add(new SensorOption { Name = "Publish notifications", Values = new [] { "On", "Off" }, CurrentValue = settings.LocationNotifications.ToString() });

            watcher = new GeoCoordinateWatcher();
            watcher.Start();
             
            // Read once right after Start; RecordLocation reads the position again on each tick.
            coordinates[0] = watcher.Position.Location.Latitude;
            coordinates[1] = watcher.Position.Location.Longitude;
            

            IsConnected = true;

            timer = new DispatcherTimer();
            timer.Tick += Timer_Tick;
            timer.Interval = TimeSpan.FromSeconds(settings.LocationFrequency);
            timer.Start();

            // The first reading is taken immediately instead of after one interval.
            Timer_Tick(null, null);
        }

        public void Close()
        {
            timer.Stop();
            watcher.Stop();
            IsConnected = false;
        }

        public bool IsConnected
        {
            get { return isConnected; }
            set { Set(() => IsConnected, ref isConnected, value); }
        }

        public ObservableCollection<SensorOption> Options => options;

        public async Task SetOption(string name, string value)
        {
            var settings = Settings.GetSettings();

            if(name == "Publish notifications")
            {
                settings.LocationNotifications = value == "On";
            }
            else if(name == "Location frequency")
            {
                // The indexer accepts only the three labels; the running timer keeps its old
                // interval until RecordLocation next runs.
                settings.LocationFrequency = frequencyMap[value];
            }

            Settings.SaveSettings(settings);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            RecordLocation();
        }

        public async Task Activate()
        {
            RecordLocation();
        }

        public ObservableCollection<SensorDataViewModel> Readings
        {
            get { return readings; }
        }

        public string SerialNumber => throw new NotSupportedException();

        private void RecordLocation()
        {
            coordinates[0] = watcher.Position.Location.Latitude;
            coordinates[1] = watcher.Position.Location.Longitude;

            // If either coordinate is NaN the value is "location not found"; otherwise it is
            // "latitude,longitude", formatted with the current culture.
            var value = coordinates.Any(c => double.IsNaN(c)) ? "location not found" : $"{coordinates[0]},{coordinates[1]}";
            var eventArgs = new SensorEventArgs(value, null, "Location", null);
            var viewModel = new SensorDataViewModel { Created = DateTime.UtcNow, Value = value };

            DataAcquired?.Invoke(this, eventArgs);
            // Newest reading first.
            Readings.Insert(0, viewModel);

            var settings = Settings.GetSettings();
            if (settings.LocationNotifications)
            {
                ToastHelper.ShowToast(value, "", "Location");
            }

            // Applies a frequency saved by SetOption. For example, choosing "5 minutes" stores
            // 300, and the interval becomes 300 seconds from this tick on.
            timer.Interval = TimeSpan.FromSeconds(settings.LocationFrequency);

        }

        public Task Deactivate()
        {
            throw new NotSupportedException();
        }
    }
}
