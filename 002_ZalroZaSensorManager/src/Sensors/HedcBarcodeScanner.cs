  /*
   * Drives a USB barcode scanner through the CHsmComm interop library and presents it as an
   * ISensor view model. Open detects which USB mode the scanner is enumerated in, writes a display
   * name into the library's registry settings, connects, builds the option list and registers a
   * hotkey; it may restart the whole process instead of returning. The library posts completion
   * and status messages to a hidden SpongeWindow, whose WndProc hands them to ProcessMessage.
   * Scanned text and the image event that follows it are paired into one DataAcquired event and
   * prepended to Readings. Open must run before the other members, because Device and settings are
   * null until then.
   */
  using GalaSoft.MvvmLight;
  using HsmNetInterop;
  using ZalroZa.SensorManager.Utilities;
  using ZalroZa.SensorManager.ViewModel;
  using Microsoft.Win32;
  using NHotkey;
  using NHotkey.Wpf;
  using NLog;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Management;
  using System.Text.RegularExpressions;
  using System.Threading.Tasks;
  using System.Windows;
  using System.Windows.Input;
  using wf = System.Windows.Forms;

  namespace ZalroZa.SensorManager.Sensors {
    /// <summary>
    /// Builds on the MVVM Light ViewModelBase, whose Set raises change notifications for Options
    /// and IsConnected.
    /// </summary>
    class HedcBarcodeScanner : ViewModelBase, ISensor {
      /// <summary>
      /// 32768 is 0x8000, the start of the Win32 WM_APP range for private window messages, so the
      /// two ids below are 32868 and 32869.
      /// </summary>
      public const int WAPP = 32768;
      public const int WDEVICE_MSG_COMPLETE = WAPP + 100;
      public const int WDEVICE_MSG_COMMSTATUS = WAPP + 101;

      static readonly Logger Logger = LogManager.GetCurrentClassLogger();
      /// <summary>
      /// Ctrl+Shift+F9 starts a scan; Open registers it system-wide through NHotkey.
      /// </summary>
      static readonly KeyGesture ScanGesture = new KeyGesture(Key.F9, ModifierKeys.Control | ModifierKeys.Shift);

      public event EventHandler<SensorEventArgs> DataAcquired;

      /// <summary>
      /// Created anew on each Open, bound to the sponge window's handle and the two message ids;
      /// null until the first Open.
      /// </summary>
      CHsmComm Device;
      bool isConnected;
      Settings settings;
      SpongeWindow sponge = null;
      /// <summary>
      /// Holds the first half of a scan pair between two OnDataAcquired calls; null means no pair
      /// is in progress.
      /// </summary>
      SensorEventArgs partialEvent = null;
      /// <summary>
      /// Maps the leading character of a text payload to a display name; any other leading
      /// character is reported as "unrecognized type".
      /// </summary>
      readonly Dictionary<char, string> symbologies = new Dictionary<char, string>{
        {'a', "Codabar"},
        {'h', "Code 11"},
        {'j', "Code 128"},
        {'<', "Code 32"},
        {'b', "Code 39"},
        {'i', "Code 93"},
        {'d', "EAN-13"},
        {'D', "EAN-8"},
        {'c', "UPC-A"},
        {'E', "UPC-E"}
      };
      /// <summary>
      /// Prefix and suffix choices in SendKeys notation, so they are added unescaped; the empty
      /// first entry means no key, because OnDeviceMessage skips blank values.
      /// </summary>
      readonly string[] keys = {
        "",
        "{ENTER}",
        "{TAB}",
        "{DELETE}",
        "{HOME}",
        "{INSERT}",
        "{F1}",
        "{F2}",
        "{F3}",
        "{F4}",
        "{F5}",
        "{F6}",
        "{F7}",
        "{F8}",
        "{F9}",
        "{F10}",
        "{F11}",
        "{F12}"
      };

      readonly ObservableCollection<SensorDataViewModel> readings = new ObservableCollection<SensorDataViewModel>();
      System.Media.SoundPlayer beeper = new System.Media.SoundPlayer(Properties.Resources.beep);
      System.Media.SoundPlayer clicker = new System.Media.SoundPlayer(Properties.Resources.click);

      /// <summary>
      /// Passed to ReadIni; it matches the last segment of the registry key Open writes the
      /// DisplayName into.
      /// </summary>
      public String CommParamters = "CommParm";

      ObservableCollection<SensorOption> options = new ObservableCollection<SensorOption>();
      /// <summary>
      /// Set by IsSerialMode from the device's registry PortName and used only to build the serial
      /// DisplayName.
      /// </summary>
      string portName;
      /// <summary>
      /// Overwritten from the USB device id by IsDeviceIdentifierPresent and from the revision
      /// report by Open; stays "unknown" if neither succeeds.
      /// </summary>
      string serialNumber = "unknown";
      /// <summary>
      /// Chosen by Open from the detected mode or the saved CommMode after a restart, and changed
      /// by SetOption; Close picks its shutdown command from it.
      /// </summary>
      string commMode = "";

      public HedcBarcodeScanner() {
        sponge = new SpongeWindow();
        // Every message reaching the hidden window is routed here; only the two device ids are
        // acted on.
        sponge.WndProcCalled += (s, e) => ProcessMessage(e);
      }

      private void ProcessMessage(wf.Message message) {
        if (message.Msg == WDEVICE_MSG_COMPLETE) {
          OnDeviceMessage();
        } else if (message.Msg == WDEVICE_MSG_COMMSTATUS) {
          OnCommStatus(ref message);
        }
      }

      /// <summary>
      /// Handles messages regarding the actual scan of an object. Strings received
      /// start with a symbology char.
      /// </summary>
      protected void OnDeviceMessage() {
        // Parsing comes first; the payload-type checks below inspect the message it has just
        // parsed.
        Device.ReadAndParseMessage();
        if (Device.IsCurrentPayloadText()) {
          string text = Device.GetTextPayloadData();
          string type = "";
          // Example: payload "jABC123" gives type "Code 128" and text "ABC123". First throws on an
          // empty payload.
          if (!symbologies.TryGetValue(text.First(), out type))
            type = "unrecognized type";
          text = text.Remove(0, 1);
          // Raised before keystrokes are sent; as the first half of a pair it is held until the
          // image event arrives.
          OnDataAcquired(new SensorEventArgs(text, null, "Barcode", type));
          if (settings.SendKeysEnabled) {
            // SendKeys treats + ^ % ~ ( ) { } [ ] as syntax, so each is wrapped in braces to be
            // typed literally: "A+B(1)" becomes "A{+}B{(}1{)}". Prefix and suffix are added after
            // escaping because they are SendKeys codes such as "{ENTER}".
            text = Regex.Replace(text, @"[+^%~(){}\[\]]", "{$0}");
            if (!String.IsNullOrWhiteSpace(settings.Prefix))
              text = settings.Prefix + text;
            if (!String.IsNullOrWhiteSpace(settings.Suffix))
              text = text + settings.Suffix;
            wf.SendKeys.SendWait(text);
          }
          Device.ExecuteMenuCommand("IMGSHP6F");
        } else if (Device.IsCurrentPayloadCmdResponse()) {
          var COMMAND_RESPONSE = Device.GetTextPayloadData();
        } else if (Device.IsCurrentPayloadImage()) {
          // Works on a clone that is disposed at the end of the method, leaving the library's own
          // image object untouched.
          using var img = (System.Drawing.Image)Device.GetImagePayloadData().Clone();
          string zalroZaCommon = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager");
          if (!Directory.Exists(zalroZaCommon))
            Directory.CreateDirectory(zalroZaCommon);
          // A new GUID per image keeps file names unique, so earlier captures are never
          // overwritten.
          var file = Path.Combine(zalroZaCommon, string.Format("{0}.jpg", Guid.NewGuid()));
          using var fileout = new System.Drawing.Bitmap(img);
          fileout.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
          // Carries only the saved file path and completes the pending pair in OnDataAcquired.
          OnDataAcquired(new SensorEventArgs(null, file, null, null));
        }
      }

      /// <summary>
      /// Handles messages relating to the communication process with a scanner that's connected
      /// on the host device.
      /// </summary>
      /// <param name="message">The message received.</param>
      protected void OnCommStatus(ref wf.Message message) {
        // An arrival triggers a full Open, which rebuilds Device and the options and may restart
        // the process.
        if (Device.isArrive(message.WParam)) {
          Open();
        } else if (Device.isRemove(message.WParam)) {

        }
      }

      /// <summary>
      /// Forwards data to whatever is listening for when ther scanner acquires data.
      /// </summary>
      /// <param name="e"></param>
      protected virtual void OnDataAcquired(SensorEventArgs e) {
        // The first call stores its event and beeps; the second copies only its Image into the
        // stored event and publishes it. With text then image, listeners receive one event holding
        // both the barcode and the file path.
        if (partialEvent == null) {
          partialEvent = e;
          // Host sounds play only for "Device" or "Both"; for "Scanner" the scanner's own beeps,
          // set by SetOption, are used instead.
          if ((settings.AudioDestination == "Device" || settings.AudioDestination == "Both") && settings.SoundOnSuccessfulScan)
            beeper.Play();
        } else {
          partialEvent.Image = e.Image;
          DataAcquired?.Invoke(this, partialEvent);
          // The collection is changed on the WPF dispatcher so bound UI sees changes on its own
          // thread; index 0 keeps the newest reading first.
          Application.Current.Dispatcher.Invoke(() => {
            readings.Insert(0, new SensorDataViewModel {
              Created = DateTime.UtcNow,
              Type = partialEvent.Type,
              Value = partialEvent.Data,
              Image = GetFullPath(partialEvent.Image)
            });
          });
          // Cleared so the next scan starts a new pair.
          partialEvent = null;
        }
      }

      private string GetFullPath(string file) {
        if (file == null)
          return "";
        // Path.Combine returns the second argument unchanged when it is rooted, so the full path
        // saved by OnDeviceMessage passes through; a bare name lands in the shared data folder.
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager", file);
      }

      /// <summary>
      /// Activates the scanner to try and acquire a barcode or QR code.
      /// </summary>
      public Task Activate() {
        if ((settings.AudioDestination == "Device" || settings.AudioDestination == "Both") && settings.SoundOnTrigger)
          clicker.Play();
        // The task is already complete; the scan result arrives later as a window message.
        Device.SendRawCommand("\x16T\r");
        return Task.CompletedTask;
      }

      /// <summary>
      /// Deactivates the scanner from trying to acquire a barcode or QR code.
      /// </summary>
      public Task Deactivate() {
        Device.SendRawCommand("\x16U\r");
        return Task.CompletedTask;
      }

      /// <summary>
      /// Handles cleanup of the barcode acquiring device.
      /// </summary>
      public void Close() {
        // The mode-specific command goes out before Disconnect, while the link is still open;
        // Serial mode sends nothing extra.
        switch (commMode) {
          case "Keyboard":
            Device.ExecuteMenuCommand("PAP124.");
            break;
          case "HID":
            Device.ExecuteMenuCommand("TERMID131.");
            break;
        }
        Device.Disconnect();
      }

      /// <summary>
      /// Handles resource allocation for the barcode acquiring device.
      /// </summary>
      /// <returns></returns>
      public Task Open() {
        // The restart flag is read and cleared at once, so only the first Open after a restart
        // restores the saved mode.
        bool isRestart = (bool)Properties.Settings.Default["IsRestart"];
        Properties.Settings.Default["IsRestart"] = false;
        Properties.Settings.Default.Save();

        if (isRestart)
          commMode = Properties.Settings.Default["CommMode"]?.ToString();

        // Serial is checked first, then the two USB ids; the first match sets the DisplayName and,
        // unless a mode was restored, commMode. If none matches, commMode keeps its previous
        // value.
        if (IsSerialMode()) {
          // The key is opened writable and expected to exist; ReadIni below reads this same key.
          using (var regkey = Registry.CurrentUser.OpenSubKey(@"Software\Honeywell\libHsmComm\CommParm", true))
            regkey.SetValue("DisplayName", portName + "   USB Serial Device");
          if (string.IsNullOrWhiteSpace(commMode))
            commMode = "Serial";
        } else if (IsKeyboardMode()) {
          using (var regkey = Registry.CurrentUser.OpenSubKey(@"Software\Honeywell\libHsmComm\CommParm", true))
            regkey.SetValue("DisplayName", "MiniDB HidPos 01 - " + serialNumber);
          if (string.IsNullOrWhiteSpace(commMode))
            commMode = "Keyboard";
        } else if (IsHIDMode()) {
          using (var regkey = Registry.CurrentUser.OpenSubKey(@"Software\Honeywell\libHsmComm\CommParm", true))
            regkey.SetValue("DisplayName", "MiniDB HidPos 00 - " + serialNumber);
          if (string.IsNullOrWhiteSpace(commMode))
            commMode = "HID";
        }

        settings = Settings.GetSettings();
        Device = new CHsmComm(sponge.Handle, WDEVICE_MSG_COMPLETE, WDEVICE_MSG_COMMSTATUS);

        Device.ReadIni(CommParamters);
        IsConnected = Device.Connect();
        
        // After a failed connect, the library's options step runs and its settings are written
        // back before one retry.
        if (!IsConnected) {
          Device.OnOptions();
          Device.WriteIni();
          IsConnected = Device.Connect();
        }

        // Rebuilt on each Open; stays empty if the connection failed.
        options.Clear();
        if (IsConnected) {
          // Outside serial mode a menu command is sent, the restart flag and mode are saved, and
          // the process restarts and kills itself, so nothing below runs; the next Open restores
          // commMode from these settings.
          if (!IsSerialMode()) {
            Device.ExecuteMenuCommand("TERMID130.");
            Properties.Settings.Default["IsRestart"] = true;
            Properties.Settings.Default["CommMode"] = commMode;
            Properties.Settings.Default.Save();
            wf.Application.Restart();
            Process.GetCurrentProcess().Kill();
          }
          Device.ExecuteMenuCommand("PRECA2,BK2995C80");
          
          options.Add(new SensorOption() {
            Name = "Presentation mode enabled",
            Values = new string[] { "Off", "On" },
            CurrentValue = settings.PresentationMode.ToString()
          });

          options.Add(new SensorOption() {
            Name = "Send keys on successful scan",
            Values = new string[] { "Off", "On" },
            CurrentValue = settings.SendKeysEnabled.ToString()
          });

          options.Add(new SensorOption() {
            Name = "Prefix character",
            Values = keys,
            ControlType = "select",
            CurrentValue = settings.Prefix?.ToString()
          });

          options.Add(new SensorOption() {
            Name = "Suffix character",
            Values = keys,
            ControlType = "select",
            CurrentValue = settings.Suffix?.ToString()
          });

          string resp = "";
          Device.ExecuteMenuCommand("SCNAIM?.", ref resp);
          // Read from the scanner rather than settings: any reply other than "0" counts as on.
          bool res = resp != "0";
          options.Add(new SensorOption() {
            Name = "Project aimer target",
            Values = new string[] { "Off", "On" },
            CurrentValue = res.ToString()
          });

          options.Add(new SensorOption() {
            Name = "Beep sound on successful scan",
            Values = new string[] { "Off", "On" },
            CurrentValue = settings.SoundOnSuccessfulScan.ToString()
          });

          options.Add(new SensorOption() {
            Name = "Click sound on trigger",
            Values = new string[] { "Off", "On" },
            CurrentValue = settings.SoundOnTrigger.ToString()
          });

          options.Add(new SensorOption() {
            Name = "Audio destination",
            Values = new string[] { "Scanner", "Device", "Both" },
            ControlType = "select",
            CurrentValue = settings.AudioDestination
          });

          options.Add(new SensorOption() {
            Name = "Communication mode",
            Values = new string[] { "Serial", "Keyboard", "HID" },
            ControlType = "select",
            CurrentValue = commMode
          });

          // Example: a reply containing "Serial Number: 12345\r\n" yields "12345". Without the
          // prefix, IndexOf is called with start -1 and throws; the catch logs it and keeps the
          // previous serial number.
          try {
            string revision = "";
            Device.ExecuteMenuCommand("REVINF.", ref revision);
            string prefix = "Serial Number: ";
            int index = revision.IndexOf(prefix);
            serialNumber = revision.Substring(
              index + prefix.Length, 
              revision.IndexOf("\r\n", index) - (index + prefix.Length)
            );
          } catch(Exception ex) {
            Logger.Error(ex, "Failed to parse scanner module serial number");
          }
        }

        // AddOrReplace under a fixed name, so repeated Open calls replace the registration instead
        // of adding another.
        HotkeyManager.Current.AddOrReplace("Increment", ScanGesture, ActivateScanner);

        return Task.CompletedTask;
      }

      private void ActivateScanner(object sender, HotkeyEventArgs e) {
        Activate();
      }

      /// <summary>
      /// Gets the list of barcode scanner options available for configuration.
      /// </summary>
      public ObservableCollection<SensorOption> Options {
        get => options;
        set => Set(() => Options, ref options, value);
      }

      /// <summary>
      /// Gets the serial number of the connected device.
      /// </summary>
      public string SerialNumber => serialNumber;

      /// <summary>
      /// Gets a value indicating whether the barcode scanner is currently connected.
      /// </summary>
      public bool IsConnected {
        get => isConnected;
        set => Set(() => IsConnected, ref isConnected, value);
      }

      /// <summary>
      /// Sets an option on the barcode scanning device.
      /// </summary>
      /// <param name="name">The name of the option.</param>
      /// <param name="value">The value of the option.</param>
      public async Task SetOption(string name, string value) {
        Logger.Info("Setting barcode scanner option $" + name + " to $" + value);
        // Reloaded so values saved elsewhere are not overwritten by a stale copy; reloaded again
        // after the switch.
        settings = Settings.GetSettings();
        switch (name) {
          case "Audio destination":
            // Scanner beeps are switched off unless the scanner is a destination; for "Scanner" or
            // "Both" they are only switched on where the matching setting allows.
            if (value != "Scanner" && value != "Both") // audio destination is device only
            {
              Device.ExecuteMenuCommand("BEPBEP" + "0");
              Device.ExecuteMenuCommand("BEPTRG" + "0");
            } else // audio destination is scanner or scanner and device
            {
              if (settings.SoundOnSuccessfulScan)
                Device.ExecuteMenuCommand("BEPBEP" + "1");
              if (settings.SoundOnTrigger)
                Device.ExecuteMenuCommand("BEPTRG" + "1");
            }
            settings.AudioDestination = value;
            Settings.SaveSettings(settings);
          break;
          case "Beep sound on successful scan":
            Device.ExecuteMenuCommand("BEPBEP" + (value == "On" ? "1" : "0"));
            settings.SoundOnSuccessfulScan = (value == "On");
            Settings.SaveSettings(settings);
          break;
          case "Click sound on trigger":
            Device.ExecuteMenuCommand("BEPTRG" + (value == "On" ? "1" : "0"));
            settings.SoundOnTrigger = (value == "On");
            Settings.SaveSettings(settings);
          break;
          case "Project aimer target":
            // Not saved in settings; Open reads this state back from the scanner.
            Device.ExecuteMenuCommand("SCNAIM" + (value == "On" ? "2" : "0"));
          break;
          case "Send keys on successful scan":
            settings.SendKeysEnabled = (value == "On");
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
          case "Presentation mode enabled":
            settings.PresentationMode = (value == "On");
            Settings.SaveSettings(settings);
            Device.ExecuteMenuCommand(settings.PresentationMode ? "PAPTPR" : "PAPHHF"); // set presentation mode
          break;
          case "Communication mode":
            // Saved for the next Open and used by Close at once; nothing is sent to the scanner.
            Properties.Settings.Default["CommMode"] = commMode = value;
            Properties.Settings.Default.Save();
          break;
        }
        settings = Settings.GetSettings();
      }

      /// <summary>
      /// Gets the list of readings this sensor has acquired thus far.
      /// </summary>
      public ObservableCollection<SensorDataViewModel> Readings => readings;

      /// <summary>
      /// Walks all Plug and Play devices in the given class and treats the first whose id contains
      /// "32af" as the scanner, reading its PortName, such as "COM5", from the device's registry
      /// parameters.
      /// </summary>
      private bool IsSerialMode() {
        using (var searcher = new ManagementClass("Win32_PnPEntity")) {
          foreach (ManagementObject device in searcher.GetInstances()) {
            object classGuid = device.GetPropertyValue("ClassGuid");
            if (classGuid == null || classGuid.ToString().ToUpper() != "{4D36E978-E325-11CE-BFC1-08002BE10318}")
              continue;
            string deviceId = device.GetPropertyValue("PnpDeviceID").ToString();
            string path = @"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Enum\" + deviceId + @"\Device Parameters";
            if (deviceId.ToLower().Contains("32af")) { // vid
              portName = Registry.GetValue(path, "PortName", "")?.ToString();
              return true;
            }
          }
        }
        return false;
      }

      private bool IsKeyboardMode() {
        return IsDeviceIdentifierPresent("vid_32af&pid_0ec1");
      }

      private bool IsHIDMode() {
        return IsDeviceIdentifierPresent("vid_32af&pid_0ec7");
      }

      /// <summary>
      /// Scans USB controller-to-device links; the first Dependent reference containing the id,
      /// ignoring case, wins and also sets serialNumber.
      /// </summary>
      private bool IsDeviceIdentifierPresent(string id) {
        using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice")) {
          foreach (ManagementBaseObject device in searcher.Get()) {
            string dependentInfo = (string)device.GetPropertyValue("Dependent");
            if (dependentInfo.ToLower().Contains(id)) {
              // Dependent ends in a quoted device path with doubled backslashes; dropping the
              // closing quote and taking the text after the last doubled backslash gives the last
              // segment, so ...PID_0EC1\\ABC123" becomes ABC123.
              serialNumber = dependentInfo.Remove(dependentInfo.Length - 1).Substring(dependentInfo.LastIndexOf("\\\\") + 2);
              return true;
            }
          }
        }
        return false;
      }

    }
  }
