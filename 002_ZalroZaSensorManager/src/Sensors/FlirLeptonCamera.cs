/*
 * Captures one false-color thermal snapshot from a FLIR Lepton camera and publishes it as a
 * reading. Open loads the stored settings. When the Lepton SDK reports a device, it also marks the
 * sensor connected and offers a color map choice. Activate finds the matching video input,
 * colorizes a frame, saves it as a PNG, adds it to Readings and raises DataAcquired. SetOption
 * saves a new color map and reloads the settings for the next Activate.
 */
using DirectShowLib;
using GalaSoft.MvvmLight;
using Lepton;
using ZalroZa.SensorManager.ViewModel;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZalroZa.SensorManager.Sensors
{
    public partial class FlirLeptonCamera : ViewModelBase, ISensor
    {
        private readonly ObservableCollection<SensorDataViewModel> readings = new ObservableCollection<SensorDataViewModel>();

        private ObservableCollection<SensorOption> options = new ObservableCollection<SensorOption>();

        private bool isConnected;
        private Utilities.Settings settings;

        public ObservableCollection<SensorDataViewModel> Readings => readings;

        public ObservableCollection<SensorOption> Options
        {
            get => options;
            set => Set(() => Options, ref options, value);
        }

        public event EventHandler<SensorEventArgs> DataAcquired;

        public async Task Activate()
        {
            // Only the first Lepton device is used; with none, Activate returns without a reading.
            var devices = Lepton.CCI.GetDevices();
            if (devices.Any())
            {
                var cameras = new List<string>();

                foreach (var device in new List<DsDevice>(DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice)))
                {
                    cameras.Add(device.Name);
                }

                // The Lepton device is matched to a DirectShow video input by name, since OpenCV
                // opens cameras by that index; with no match nothing is captured.
                var index = cameras.IndexOf(devices[0].Name);
                if (index == -1)
                    return;
                using var m = new Mat();
                using var cap = new VideoCapture(index, VideoCaptureAPIs.ANY);
                cap.Open(index, VideoCaptureAPIs.ANY);

                var settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager");
                if (!Directory.Exists(settingsPath))
                    Directory.CreateDirectory(settingsPath);

                // A new GUID per capture gives each snapshot its own file, so earlier readings
                // keep their images.
                var path = Path.Combine(settingsPath, $"{Guid.NewGuid()}.png");

                if (cap.IsOpened())
                {
                    // Two frames are read and discarded; only the third is processed.
                    for (var i = 0; i < 2; i++)
                        cap.Read(m);

                    cap.Read(m);
                    // EqualizeHist needs an 8-bit single-channel image, hence the gray conversion;
                    // ApplyColorMap then turns the equalized intensities back into a three-channel
                    // color image.
                    Cv2.CvtColor(m, m, ColorConversionCodes.BGR2GRAY);
                    Cv2.EqualizeHist(m, m);
                    // settings is loaded by Open, so Open must run first. Enum.Parse throws on a
                    // name that is not a ColormapTypes member, which the select option avoids by
                    // offering only those names.
                    Cv2.ApplyColorMap(m, m, (ColormapTypes)Enum.Parse(typeof(ColormapTypes), settings.ThermalColorMap));
                    m.SaveImage(path);

                    // A capture that failed to open is released when it is disposed.
                    cap.Release();
                    // Value carries the color map name rather than a measurement.
                    readings.Add(new SensorDataViewModel
                    {
                        Created = DateTime.UtcNow,
                        Image = path,
                        Type = "Thermal",
                        Value = settings.ThermalColorMap
                    });
                    DataAcquired?.Invoke(this, new SensorEventArgs($"{settings.ThermalColorMap} color map", path, "Thermal", settings.ThermalColorMap));
                }
            }
        }

        public void Close()
        {
        }

        /// <summary>
        /// Adds the color map option only when a Lepton device is present.
        /// </summary>
        public Task Open()
        {
            settings = Utilities.Settings.GetSettings();
            // Clearing first keeps repeated Open calls from duplicating the option.
            options.Clear();
            var devices = CCI.GetDevices();
            if (devices.Any())
            {
                settings = Utilities.Settings.GetSettings();
                IsConnected = true;
                options.Add(new SensorOption
                {
                    Name = "Color map",
                    Values = Enum.GetNames(typeof(ColormapTypes)),
                    ControlType = "select",
                    CurrentValue = settings.ThermalColorMap.ToString()
                });
            }

            return Task.CompletedTask;
        }

        public async Task SetOption(string name, string value)
        {
            if (name == "Color map")
            {
                // Any other option name is ignored except for the reload below.
                settings.ThermalColorMap = value;

                Utilities.Settings.SaveSettings(settings);
            }

            settings = Utilities.Settings.GetSettings();
        }

        public bool IsConnected { get => isConnected; set => Set(() => IsConnected, ref isConnected, value); }
    }
}
