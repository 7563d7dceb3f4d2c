/*
 * Drives the main window by tracking which of three field-created sensors is active. Bindable
 * properties and lazily built commands forward opening, activation and option changes to that
 * sensor. Readings from every sensor flow through one handler into the upload service. Commands
 * use activeSensor as it is when they run, so ShowSensor or LoadSensorCommand must set it first;
 * the constructor defaults it to the barcode sensor. A background task started by the constructor
 * compares the running assembly version with the latest published one and may offer a download.
 */
using System;
using System.Diagnostics;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZalroZa.SensorManager.Sensors;
using System.Threading.Tasks;
using System.Windows;
using System.Reflection;
using ZalroZa.SensorManager.Services;

namespace ZalroZa.SensorManager.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Set through ActiveSensor so bound views get change notification; most commands read the
        /// field directly.
        /// </summary>
        private ISensor activeSensor;
        private string sensorTitle;
        private string title;
        /// <summary>
        /// True between a completed Activate and either Deactivate or the next acquired reading.
        /// </summary>
        private bool isActivated;

        private UploadService uploadService = new UploadService();
        private ClientUpdateService updateService = new ClientUpdateService();

        public MainViewModel()
        {


            if (IsInDesignMode)
            {
                this.Title = "Sensor Manager (DESIGN MODE)";
            }
            else
            {
                this.Title = "Sensor Manager";
            }
            // Field initializers have already created the sensors, so the barcode sensor can be
            // the default active sensor before any sensor is opened.
            this.ActiveSensor = this.barcodeSensor;

            // Any reading a sensor acquires clears IsActivated, so the sensor shows as inactive
            // after each scan, and is then uploaded.
            this.barcodeSensor.DataAcquired += (s, e) => this.Sensor_DataAcquired(e);
            this.locationSensor.DataAcquired += (s, e) => this.Sensor_DataAcquired(e);
            this.flirSensor.DataAcquired += (s, e) => this.Sensor_DataAcquired(e);

            this.CheckForLatestVersion();
        }

        /// <summary>
        /// IsActivated is cleared before the upload starts, so the view updates while the upload is
        /// still pending. Created is the UTC time at which this handler runs.
        /// </summary>
        private async void Sensor_DataAcquired(SensorEventArgs e)
        {
            this.IsActivated = false;
            await this.uploadService.AddReading(new Reading { Value = e.Data, Type = e.Type, SubType = e.SubType, Image = e.Image, Created = DateTime.UtcNow });
        }

        public string SensorTitle
        {
            get => this.sensorTitle;
            set => this.Set(() => this.SensorTitle, ref this.sensorTitle, value);
        }

        public string Title
        {
            get => this.title;
            set => this.Set(() => this.Title, ref this.title, value);
        }

        public ISensor ActiveSensor
        {
            get => activeSensor;
            set => this.Set(() => this.ActiveSensor, ref this.activeSensor, value);
        }

        /// <summary>
        /// Starts true; OpenCommand sets it back to true after showing the window.
        /// </summary>
        private bool isOpen = true;
        public bool IsOpen
        {
            get => isOpen;
            set => this.Set(() => this.IsOpen, ref this.isOpen, value);
        }

        public bool IsActivated
        {
            get => this.isActivated;
            set => this.Set(() => this.IsActivated, ref this.isActivated, value);
        }

        #region Commands

        private RelayCommand _openCommand;
        public RelayCommand OpenCommand
        {
            get
            {
                // Each command is built on first access and cached in its backing field, so every
                // binding reuses one instance.
                return _openCommand
                    ?? (_openCommand = new RelayCommand(
                                          () =>
                                          {

                                              // Show makes a hidden main window visible again, and
                                              // Activate brings it to the foreground before IsOpen
                                              // is reported.
                                              Application.Current.MainWindow.Show();
                                              Application.Current.MainWindow.Activate();
                                              this.IsOpen = true;
                                          }));
            }
        }

        private RelayCommand _connectCommand;
        public RelayCommand ConnectCommand
        {
            get
            {
                return _connectCommand
                    ?? (_connectCommand = new RelayCommand(
                                          () =>
                                          {
                                              // Opens whichever sensor is active when the command
                                              // runs, unlike LoadSensorCommand, which always opens
                                              // the barcode sensor.
                                              this.activeSensor.Open();
                                          }));

                }
        }


        private RelayCommand _loadSensorsCommand;
        public RelayCommand LoadSensorCommand
        {
            get
            {
                return _loadSensorsCommand
                    ?? (_loadSensorsCommand = new RelayCommand(
                                          async () =>
                                          {
                                              // The active sensor and title switch to the barcode
                                              // scanner only after Open completes; if Open throws,
                                              // neither changes.
                                              await this.barcodeSensor.Open();
                                              this.ShowSensor("Barcode");
                                          }));
            }
        }

        private RelayCommand<string> _toggleCommandOn;
        public RelayCommand<string> ToggleSettingCommandOn
        {
            get
            {
                return _toggleCommandOn
                    ?? (_toggleCommandOn = new RelayCommand<string>(
                           async (option) =>
                            {
                                // The parameter names the option, and the value is the literal
                                // "On"; the Off command mirrors this with "Off".
                                await this.activeSensor.SetOption(option, "On");

                            }));
            }
        }

        private RelayCommand<string> _toggleCommandOff;
        public RelayCommand<string> ToggleSettingCommandOff
        {
            get
            {
                return _toggleCommandOff
                    ?? (_toggleCommandOff = new RelayCommand<string>(
                           async (option) =>
                           {
                               await this.activeSensor.SetOption(option, "Off");

                           }));
            }
        }

        private RelayCommand<object> _selectCommand;
        public RelayCommand<object> SelectCommand
        {
            get
            {
                return _selectCommand
                    ?? (_selectCommand = new RelayCommand<object>(async (value) =>
                     {


                         if (value == null)
                             return;


                         // The parameter must be an object array whose first element is the new
                         // value and whose second is the option name; for example, ["High",
                         // "Mode"] leads to SetOption("Mode", "High"). A null parameter or null
                         // value does nothing, and other shapes throw on the casts.
                         object[] row = (object[])value;
                         if (row[0] == null)
                             return;

                         var newVal = (string)row[0];
                         var option = (string)row[1];

                         await this.ActiveSensor.SetOption(option, newVal);


                     }));
            }


        }

        private RelayCommand<string> _copyCommand;
        public RelayCommand<string> CopyCommand
        {
            get
            {
                return _copyCommand
                    ?? (_copyCommand = new RelayCommand<string>(async (val) =>
                      {
                          // Clipboard.SetText throws for a null string, so the bound parameter
                          // must be set.
                          System.Windows.Clipboard.SetText(val);
                      }));
            }
        }


        private RelayCommand _activateCommand;
        public RelayCommand ActivateCommand
        {
            get
            {
                return _activateCommand
                    ?? (_activateCommand = new RelayCommand(
                                          async () =>
                                          {
                                              // IsActivated becomes true only once Activate
                                              // completes, so a failing activation leaves the flag
                                              // unchanged.
                                              await this.activeSensor.Activate();
                                              this.IsActivated = true;
                                          }));
            }
        }

        private RelayCommand _deactivateCommand;
        public RelayCommand DeactivateCommand
        {
            get
            {
                return _deactivateCommand
                    ?? (_deactivateCommand = new RelayCommand(
                                          async () =>
                                          {
                                              await this.activeSensor.Deactivate();
                                              this.IsActivated = false;
                                          }));
            }
        }

        #endregion Commands

        /// <summary>
        /// These field initializers run before the constructor body, so the constructor can already
        /// subscribe to the sensors' events.
        /// </summary>
        ISensor barcodeSensor = new Sensors.HedcBarcodeScanner();
        ISensor locationSensor = new Sensors.WindowsLocation();
        ISensor flirSensor = new Sensors.FlirLeptonCamera();

        public void CloseSensors()
        {
            // Only the barcode sensor is closed here; the location and camera sensors are left as
            // they are.
            this.barcodeSensor.Close();
        }

        public void ShowSensor(string sensor)
        {
            // "Barcode", "Location" and "Flir" change the active sensor; other names just update
            // SensorTitle.
            switch (sensor)
            {
                case "Barcode":
                    this.ActiveSensor = this.barcodeSensor;
                    break;
                case "Location":
                    this.ActiveSensor = this.locationSensor;
                    break;
                case "Flir":
                    this.ActiveSensor = this.flirSensor;
                    break;
                default:
                    break;
            }

            this.SensorTitle = sensor;
        }
        
        private void CheckForLatestVersion()
        {
            // StartNew with an async lambda returns a task that wraps the inner task; it is
            // discarded, so the constructor returns without waiting for the check.
            _ = System.Threading.Tasks.Task.Factory.StartNew(async () =>
            {
                // The version query starts five seconds after construction.
                await System.Threading.Tasks.Task.Delay(5 * 1000);
                string latest = await this.updateService.GetLatestVersion();
                Version current = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                // Takes the text after the last "_v" and drops ".msi", so ".../Setup_v2.1.0.msi"
                // gives "2.1.0". Without "_v", LastIndexOf returns -1 and the substring starts at
                // index 1, leaving TryParse to decide whether a prompt appears.
                string updatestring = latest.Substring(latest.LastIndexOf("_v") + 2).Replace(".msi", "");

                // Only a version above the running one triggers the prompt. IsWebAddress is checked
                // before showing the dialog, so only http/https links are offered.
                if (Version.TryParse(updatestring, out Version update) && update > current && IsWebAddress(latest) && MessageBox.Show("A newer version of Sensor Manager (" + updatestring + ") is available. Would you like to download it?", "Sensor Manager Update Available", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Hands the checked http or https address to the shell, which opens it with
                    // the default handler.
                    Process.Start(latest);
                }
            });
        }

        /// <summary>
        /// Accepts only absolute URIs with an http or https scheme; a relative path or a file: URI
        /// returns false.
        /// </summary>
        private static bool IsWebAddress(string address)
        {
            return Uri.TryCreate(address, UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
