/*
 * Drives a barcode scanner over a serial port and turns what it sends into sensor readings. Open
 * connects at 115200 baud, configures the scanner with menu commands through ExecuteQuery, and
 * fills Options for the settings screen. ExecuteQuery waits about one second for the ACK/NACK/ENQ
 * reply that Serial_SerialDataReceived records. A global Ctrl+Shift+F9 hotkey, or Activate,
 * triggers the scanner for two seconds. Each scan arrives as text with a leading symbology
 * character and may be typed into the active window with SendKeys; a JPEG image is then requested,
 * and OnDataAcquired joins text and image into one event, reading and notification. SetOption
 * sends scanner commands and saves choices through Settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Media;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using ZalroZa.SensorManager.Utilities;
using ZalroZa.SensorManager.ViewModel;
using NHotkey;
using NHotkey.Wpf;
using NLog;

namespace ZalroZa.SensorManager.Sensors
{
    // Baudrate must be 115200 to support image capture
    // Menu (enter/exit): SYN + M + CR

    // PRECA2,BK2995C80 - Insert code reader into keyboard (configured with hotkey shift+ctrl+f9 to open session with scanner)

    // SCN - Project aimer target
    // SCNAIM0 - disabled
    // SCNAIM2 - pluggable machine vision

    // TERMID130 - curly brace interface (so that keyboard session opens when holding trigger)

    // USBACK0 - connect host wait for ack/nack protocol

    public class HoneywellBarcodeScanner : ViewModelBase, ISensor
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Global hotkey registered in Open; pressing it anywhere runs ActivateScanner.
        /// </summary>
        private static readonly KeyGesture ScanGesture = new KeyGesture(Key.F9, ModifierKeys.Control | ModifierKeys.Shift);
        /// <summary>
        /// Static, so every instance shares it. It is set while a trigger cycle runs so repeated
        /// presses are ignored, and cleared when the cycle ends or a barcode arrives.
        /// </summary>
        private static bool isScannerActivated = false;

        /// <summary>
        /// Maps the first character of each barcode message to a symbology name; a character not
        /// listed yields "unrecognized type".
        /// </summary>
        private readonly Dictionary<char, string> symbologies = new Dictionary<char, string>
        {
            { 'a', "Codabar" },
            { 'h', "Code 11" },
            { 'j', "Code 128" },
            { '<', "Code 32" },
            { 'b', "Code 39" },
            { 'i', "Code 93" },
            { 'd', "EAN-13" },
            { 'D', "EAN-8" },
            { 'c', "UPC-A" },
            { 'E', "UPC-E" },
        };
        /// <summary>
        /// Choices for the prefix and suffix options, in SendKeys notation so they act as keys
        /// rather than literal text. The empty first entry means none and is skipped because it is
        /// blank.
        /// </summary>
        private readonly string[] keys = new [] { "", "{ENTER}", "{TAB}", "{DELETE}", "{HOME}", "{INSERT}", "{F1}", "{F2}", "{F3}", "{F4}", "{F5}", "{F6}", "{F7}", "{F8}", "{F9}", "{F10}", "{F11}", "{F12}" };

        /// <summary>
        /// Control bytes for commands. SYN, M, CR start every menu or query command, and SYN T CR
        /// or SYN U CR start and stop a trigger cycle.
        /// </summary>
        private readonly byte SYN = 22;
        private readonly byte M = 77;
        private readonly byte T = 84;
        private readonly byte U = 85;
        private readonly byte CR = 13;

        /// <summary>
        /// Collects raw serial bytes across data events until a whole reply, barcode or image is
        /// recognized; it is cleared after each one is handled.
        /// </summary>
        private readonly List<byte> imageBytesBuffer = new List<byte>();
        private ObservableCollection<SensorOption> options = new ObservableCollection<SensorOption>();
        private readonly ObservableCollection<SensorDataViewModel> readings = new ObservableCollection<SensorDataViewModel>();
        /// <summary>
        /// True after a barcode has been handled and the image command sent; while set, incoming
        /// bytes are treated as JPEG data instead of text.
        /// </summary>
        private bool readingImage;
        private SerialReader serial;
        /// <summary>
        /// Handshake between ExecuteQuery, which sets this flag and polls it, and the data handler,
        /// which stores queryResult and clears the flag.
        /// </summary>
        private bool isWaitingForQueryResult;
        private string queryResult;
        private bool isConnected;
        private Settings settings;
        /// <summary>
        /// Barcode event held until its image arrives, so one combined event is published per scan.
        /// </summary>
        private SensorEventArgs partialEvent;
        private SoundPlayer beeper = new SoundPlayer(Properties.Resources.beep);
        private SoundPlayer clicker = new SoundPlayer(Properties.Resources.click);

        public event EventHandler<SensorEventArgs> DataAcquired;

        public async Task Open()
        {
            var ports = SerialReader.GetAvailablePorts();
            beeper.LoadAsync();
            clicker.LoadAsync();

            settings = Settings.GetSettings();
            // Falls back to COM3 when no port has been saved.
            var COM = settings.BarcodeSerialComPort ?? "COM3";

            // When the port is absent, serial stays null and every ExecuteQuery returns null at
            // once. Only the port selector is then offered, and IsConnected stays false.
            if (ports.Contains(COM))
            {
                serial = new SerialReader();
                serial.Start(COM, 115200, Parity.None, 8, StopBits.One);
                serial.SerialDataReceived += Serial_SerialDataReceived;
            }

            // Cleared first because SetOption reruns Open when the port changes.
            options.Clear();
            options.Add(new SensorOption
            {
                Name = "Serial COM Port",
                Values = SerialReader.GetAvailablePorts().ToArray(),
                ControlType = "select",
                CurrentValue = settings.BarcodeSerialComPort
            });
            Logger.Info($"Attempting to open barcode sensor on port {COM}");

            var command = BuildMenuCommand("TERMID130");
            // Any reply within the timeout counts as a live scanner, whether ACK, NACK or ENQ and
            // even an empty status; only null, meaning no reply, skips setup.
            var result = await ExecuteQuery(command);
            if (result != null)
            {
                IsConnected = true;

                Logger.Info($"Established serial communication with barcode sensor on {COM}");

                command = BuildMenuCommand("USBACK0");
                await ExecuteQuery(command);

                options.Add(new SensorOption
                {
                    Name = "Audio destination",
                    Values = new[] { "Scanner", "Device", "None" },
                    ControlType = "select",
                    CurrentValue = settings.AudioDestination
                });
                options.Add(new SensorOption {
                    Name = "Beep sound on successful scan",
                    Values = new [] { "Off", "On" },
                    CurrentValue = settings.SoundOnSuccessfulScan.ToString() });
                options.Add(new SensorOption
                {
                    Name = "Click sound on trigger",
                    Values = new[] { "Off", "On" },
                    CurrentValue = settings.SoundOnTrigger.ToString()
                });



                // Reads the aimer setting back from the scanner, since it is not kept in Settings.
                command = BuildQueryCommand("SCN", "AIM");
                result = await ExecuteQuery(command);
                // Only a reply of "0" means off, so "2" gives true, and so does a timeout, which
                // returns null.
                bool aimerEnabled = result == "0" ? false : true;
                options.Add(new SensorOption
                {
                    Name = "Project aimer target",
                    Values = new[] { "Off", "On" },
                    CurrentValue = aimerEnabled.ToString()
                });

                command = BuildMenuCommand("PRECA2,BK2995C80");
                await ExecuteQuery(command);
                options.Add(new SensorOption
                {
                    Name = "Send keys on successful scan",
                    Values = new[] { "Off", "On" },
                    CurrentValue = settings.SendKeysEnabled.ToString()
                });
                // Prefix and Suffix are offered from keys, so saved values are SendKeys tokens
                // such as {ENTER}.
                options.Add(new SensorOption {
                    Name = "Prefix character",
                    Values = keys,
                    ControlType = "select",
                    CurrentValue = settings.Prefix?.ToString() });
                options.Add(new SensorOption {
                    Name = "Suffix character",
                    Values = keys,
                    ControlType = "select",
                    CurrentValue = settings.Suffix?.ToString() });
                options.Add(new SensorOption
                {
                    Name = "Publish notifications",
                    Values = new[] { "On", "Off" },
                    CurrentValue = settings.BarcodeNotifications.ToString()
                });
            }

            // Registered whether or not the scanner answered; AddOrReplace lets a repeated Open
            // reuse the same hotkey name.
            HotkeyManager.Current.AddOrReplace("Increment", ScanGesture, ActivateScanner);
        }

        private async void ActivateScanner(object sender, HotkeyEventArgs e)
        {
            var command = new byte[] { SYN, T, CR };

            // Guard against overlapping cycles: a press during a running cycle does nothing.
            if (!isScannerActivated)
            {
                isScannerActivated = true;
                // Local click only when audio goes to this device; with "Scanner" the scanner's
                // own trigger beep is configured through SetOption.
                if (settings.AudioDestination == "Device" && settings.SoundOnTrigger)
                {
                    clicker.Play();
                }
                // Waits up to about one second for the scanner's acknowledgement, keeps the
                // trigger active for two seconds, then sends the stop command.
                await ExecuteQuery(command);

                await Task.Delay(2000);
                await DeactivateScanner();

                isScannerActivated = false;
            }
        }

        private async Task DeactivateScanner()
        {
            var command = new byte[] { SYN, U, CR };
            await ExecuteQuery(command);
        }

        private void Serial_SerialDataReceived(object sender, DataReceivedEventArgs e)
        {
            Logger.Debug($"Serial data received: ${Encoding.Default.GetString(e.Data)}");

            // Appended before any parsing, so data left from earlier events is combined with this
            // chunk.
            imageBytesBuffer.AddRange(e.Data);

            if (readingImage)
            {
                var bytes = imageBytesBuffer.ToList();
                // Finds the last 217 byte and requires 255 just before it. Index 0 is rejected
                // because no byte precedes it.
                var endOfMessageIndex = bytes.LastIndexOf(217); // Ascii at end: 255 / 217 (255 / D9 hex)

                if (endOfMessageIndex > 0 && imageBytesBuffer[endOfMessageIndex - 1] == 255)
                {
                    // Random name so scans never overwrite each other's images; GetFullPath later
                    // resolves it in the folder ByteArrayToFile writes to.
                    var file = $"{Guid.NewGuid()}.jpg";

                    // Leaves image mode before saving so the next bytes are parsed as text again.
                    readingImage = false;
                    // A reading whose image could not be saved is published without one.
                    if (!ByteArrayToFile(file, imageBytesBuffer.ToArray()))
                    {
                        file = null;
                    }
                    imageBytesBuffer.Clear();

                    // Second half of the scan: only Image is set, and OnDataAcquired copies it
                    // into the held barcode event.
                    OnDataAcquired(new SensorEventArgs(null, file, null, null));
                }
            }
            else
            {
                // Decodes the whole buffer with Encoding.Default, including bytes from earlier
                // events.
                var data = Encoding.Default.GetString(imageBytesBuffer.ToArray());
                var results = new[] { '\u0006', '\u0015', '\u0005' }; // Ascii ACK / NACK / ENQ
                // A marker anywhere means the buffer is a reply to ExecuteQuery rather than a
                // barcode. For example, "0" followed by ACK gives i = 1 and queryResult "0".
                var i = data.IndexOfAny(results);

                if (i != -1)
                {
                    // The scanner answers with one status character before ACK/NACK/ENQ, so the
                    // character at i - 1 is taken; a marker that comes first has none, and gives "".
                    queryResult = i > 0 ? data.Substring(i - 1, 1) : "";
                    // Releases ExecuteQuery's polling loop, which then returns queryResult.
                    isWaitingForQueryResult = false;
                    imageBytesBuffer.Clear();
                    return;
                }
                else if (data.Length > 1)
                {
                    // Two or more characters count as a barcode: one identifier plus data, while a
                    // lone character waits in the buffer. For example, "jABC123" gives type "Code
                    // 128" and data "ABC123".
                    var type = "";
                    if (!symbologies.TryGetValue(data.First(), out type))
                    {
                        type = "unrecognized type";
                    }

                    // Remove symbology character
                    data = data.Remove(0, 1);

                    // First half of the scan; OnDataAcquired holds it until the image event
                    // arrives.
                    OnDataAcquired(new SensorEventArgs(data, null, "Barcode", type));


                    // Cleared before SendKeys and the image request so the image bytes start in an
                    // empty buffer.
                    imageBytesBuffer.Clear();

                    if (settings.SendKeysEnabled)
                    {
                        // Escaped first so special SendKeys characters in the scan are typed
                        // literally. Prefix and suffix are added afterwards so their tokens, such
                        // as {ENTER}, still act as keys.
                        data = EscapeSendKeys(data);

                        if (!string.IsNullOrWhiteSpace(settings.Prefix))
                        {
                            data = settings.Prefix + data;
                        }

                        if (!string.IsNullOrWhiteSpace(settings.Suffix))
                        {
                            data += settings.Suffix;
                        }

                        // SendWait blocks this handler until the keystrokes are processed.
                        System.Windows.Forms.SendKeys.SendWait(data);
                    }

                    // Set before sending so the bytes that follow are collected as image data;
                    // Send does not wait for a reply here.
                    readingImage = true;
                    var command = BuildMenuCommand("IMGSHP0P");
                    serial.Send(command);
                    // Ends the trigger guard as soon as a barcode is read, so the hotkey can start
                    // a new cycle.
                    isScannerActivated = false;
                }
            }
        }

        protected virtual void OnDataAcquired(SensorEventArgs e)
        {
            // Capture the rest of info once the image arrives
            if (partialEvent == null)
            {
                // The first event of a scan, the barcode, is kept and nothing is published yet.
                partialEvent = e;
                return;
            }

            // The beep plays once per completed scan, and only when sound goes to this device.
            if(settings.AudioDestination == "Device" && settings.SoundOnSuccessfulScan)
            {
                beeper.Play();
            }

            // Only Image is taken from the second event; Data, Type and SubType come from the
            // barcode event.
            partialEvent.Image = e.Image;
            DataAcquired?.Invoke(this, partialEvent);

            // Readings is changed through the application dispatcher so the bound collection
            // updates on the UI thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Newest first; a scan without a saved image gets an empty path from GetFullPath.
                Readings.Insert(0, new SensorDataViewModel { Created = DateTime.UtcNow, Type = partialEvent.Type, Value = partialEvent.Data, Image = GetFullPath(partialEvent.Image) });
            });

            if (settings.BarcodeNotifications)
            {
                // The toast receives the bare file name, not the full path.
                ToastHelper.ShowToast(partialEvent.Data, partialEvent.Image, "Barcode");
            }

            // Reset so the next event starts a new scan.
            partialEvent = null;
        }

        /// <summary>
        /// Wraps each SendKeys special character in braces so it is typed literally; for example
        /// "A+B(1)" becomes "A{+}B{(}1{)}".
        /// </summary>
        private static string EscapeSendKeys(string text)
        {
            var builder = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                if ("+^%~(){}[]".IndexOf(c) >= 0)
                {
                    builder.Append('{').Append(c).Append('}');
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Resolves a bare image name in the common application data folder that ByteArrayToFile
        /// uses; null becomes an empty string.
        /// </summary>
        private string GetFullPath(string file)
        {
            if (file == null)
            {
                return "";
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager", file);
        }

        /// <summary>
        /// Writes the image under the common application data folder, creating the folder if
        /// needed. FileMode.Create replaces an existing file, and any exception is logged and
        /// returned as false.
        /// </summary>
        private bool ByteArrayToFile(string fileName, byte[] byteArray)
        {
            try
            {
                var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);

                }

                fileName = Path.Combine(dir, fileName);

                using (var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to save the scanned image");
                return false;
            }
        }

        public void Close()
        {
            Logger.Info("Closing barcode scanner");

            if (serial != null)
            {
                serial.Stop();
                serial.Dispose();
                // Nulled so later ExecuteQuery calls return null at once until Open creates a new
                // reader.
                serial = null;
            }

            IsConnected = false;
        }

        public ObservableCollection<SensorOption> Options
        {
            get { return options; }
            // Set raises property-changed notification for bindings.
            set { Set(() => Options, ref options, value); }
        }

        public bool IsConnected
        {
            get { return isConnected; }
            set { Set(() => IsConnected, ref isConnected, value); }
        }

        public async Task SetOption(string name, string value)
        {
            Logger.Info($"Setting barcode scanner option ${name} to ${value}");

            byte[] command = null;
            // Reloaded so the change applies to the latest saved settings.
            settings = Settings.GetSettings();

            switch (name)
            {
                case "Audio destination":
                    // Device
                    if(value != "Scanner")
                    {
                        // Any value other than "Scanner" turns off both the scanner's scan beep
                        // and its trigger beep, leaving sound to this device or to none.
                        command = BuildMenuCommand("BEP", "BEP", "0");
                        // Sent without waiting for an acknowledgement, unlike the queries in Open.
                        serial.Send(command);
                        command = BuildMenuCommand("BEP", "TRG", "0");
                        serial.Send(command);
                    }
                    // Scanner
                    else
                    {
                        // Back on the scanner, only the beeps enabled in settings are switched on
                        // again.
                        if (settings.SoundOnSuccessfulScan)
                        {
                            command = BuildMenuCommand("BEP", "BEP", "1");
                            serial.Send(command);
                        }
                        if (settings.SoundOnTrigger)
                        {
                            command = BuildMenuCommand("BEP", "TRG", "1");
                            serial.Send(command);
                        }
                    }
                    settings.AudioDestination = value;
                    Settings.SaveSettings(settings);
                    break;
                case "Beep sound on successful scan":
                    command = BuildMenuCommand("BEP", "BEP", value == "On" ? "1" : "0");
                    serial.Send(command);
                    settings.SoundOnSuccessfulScan = value == "On";
                    Settings.SaveSettings(settings);
                    break;
                case "Click sound on trigger":
                    command = BuildMenuCommand("BEP", "TRG", value == "On" ? "1" : "0");
                    serial.Send(command);
                    settings.SoundOnTrigger = value == "On";
                    Settings.SaveSettings(settings);
                    break;
                case "Project aimer target":
                    // Sent to the scanner only and not saved; Open reads it back from the scanner.
                    command = BuildMenuCommand("SCN", "AIM", value == "On" ? "2" : "0");
                    serial.Send(command);    
                    break;
                case "Serial COM Port":
                    settings.BarcodeSerialComPort = value;
                    Settings.SaveSettings(settings);
                    // Reconnects on the new port, and Open rebuilds Options from scratch.
                    Close();
                    await Open();
                    break;
                case "Send keys on successful scan":
                    settings.SendKeysEnabled = value == "On";
                    Settings.SaveSettings(settings);
                    break;
                case "Prefix character":
                    settings.Prefix = value;
                    Settings.SaveSettings(settings);
                    break;
                case "Suffix character":
                    settings.Suffix = value;
                    Settings.SaveSettings(settings);
                    break;
                case "Publish notifications":
                    settings.BarcodeNotifications = value == "On";
                    Settings.SaveSettings(settings);
                    break;
            }

            // Reloaded after every call, including an unknown option name, which falls through the
            // switch with no effect.
            settings = Settings.GetSettings();
        }

        /// <summary>
        /// Frames a menu command as SYN, M, CR followed by the ASCII text of tag, subTag and data
        /// ending in a period; ("BEP", "TRG", "1") sends "BEPTRG1.".
        /// </summary>
        private byte[] BuildMenuCommand(string tag, string subTag = "", string data = "")
        {
            return new[] { SYN, M, CR }.Concat(Encoding.ASCII.GetBytes($"{tag}{subTag}{data}.")).ToArray();
        }

        /// <summary>
        /// Same framing with "?" before the period to read a value; ("SCN", "AIM") sends
        /// "SCNAIM?.".
        /// </summary>
        private byte[] BuildQueryCommand(string tag, string subTag)
        {
            return new[] { SYN, M, CR }.Concat(Encoding.ASCII.GetBytes($"{tag}{subTag}?.")).ToArray();
        }

        private async Task<string> ExecuteQuery(byte[] command)
        {
            Logger.Debug($"Executing command to barcode scanner: ${Encoding.Default.GetString(command)}");

            // No open port returns null at once, the same result as a timeout.
            if (serial == null)
            {
                return null;
            }


            var waitingSince = DateTime.Now;
            // Set before Send so a reply that arrives immediately is not missed by the loop.
            isWaitingForQueryResult = true;
            serial.Send(command);
            while (isWaitingForQueryResult)
            {
                await Task.Delay(100);
                // Checked every 100 ms, and returns null once more than one second has passed,
                // which takes about 1.1 seconds.
                if ((DateTime.Now - waitingSince).TotalSeconds > 1)
                {
                    return null;
                }
            }


            // The status character stored by the data handler, which may be an empty string.
            return queryResult;
        }

        public async Task Activate()
        {
            // ActivateScanner is async void, so this returns at its first await, not when the
            // two-second cycle ends.
            ActivateScanner(null, null);
        }

        public Task Deactivate()
        {
            throw new NotSupportedException();
        }

        public ObservableCollection<SensorDataViewModel> Readings => readings;

        public string SerialNumber => throw new NotSupportedException();
    }
}
