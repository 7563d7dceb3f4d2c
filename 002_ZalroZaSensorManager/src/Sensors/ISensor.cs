/*
 * Common contract for sensors: Open prepares the device and Options, SetOption applies a choice by
 * name, DataAcquired and Readings carry captures, and Close releases it.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ZalroZa.SensorManager.ViewModel;

namespace ZalroZa.SensorManager.Sensors
{
    public interface ISensor
    {
        event EventHandler<SensorEventArgs> DataAcquired;

        Task Open();
        Task Activate();
        Task Deactivate();
        void Close();

        ObservableCollection<SensorOption> Options { get; }
        Task SetOption(string name, string value);

        ObservableCollection<SensorDataViewModel> Readings { get; }

        bool IsConnected { get; set; }
        string SerialNumber { get; }
    }
}
