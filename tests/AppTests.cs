/*
 * Tests settings, the upload and update services and the thermal camera against a loopback HTTP
 * server and the stubs' Attached lists, which stand in for the API and the hardware. Every class
 * here reads or writes the settings file, so each is in the "Settings file" collection and derives
 * from SettingsFileTests, which makes the data folder first. An HTTP test saves settings that
 * point ServerApiBaseUrl at its server and calls Answer before it calls the service. It then
 * awaits Answered before it reads Request or Body. Camera tests add a device to the static
 * CCI.Attached and remove it in finally, so later tests see no camera.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Lepton;
using Newtonsoft.Json;
using OpenCvSharp;
using Xunit;
using ZalroZa.SensorManager.Sensors;
using ZalroZa.SensorManager.Services;
using ZalroZa.SensorManager.Utilities;

namespace Tests
{
    /// <summary>
    /// The app keeps one settings file, so every test that reads or writes it is in this
    /// collection, and none of them run at once.
    /// </summary>
    [CollectionDefinition("Settings file")]
    public class SettingsFileCollection
    {
    }

    public abstract class SettingsFileTests
    {
        /// <summary>
        /// The upload test writes its image here and passes only the file name, so it relies on the
        /// service reading images from this folder.
        /// </summary>
        protected static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager");

        // The app makes its data folder at start; Settings does not.
        protected SettingsFileTests() => Directory.CreateDirectory(Folder);
    }

    /// <summary>
    /// An HTTP server on a free loopback port, with the settings file pointing the app at it; it
    /// answers one request.
    /// </summary>
    sealed class LoopbackServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        /// <summary>
        /// These are set on the answering task's thread; they stay null until a request arrives, so
        /// they are read only after Answered gives true.
        /// </summary>
        public string Request, Body;
        /// <summary>
        /// Null until Answer runs; Answered hands it to Task.WhenAny, so Answer has to be called
        /// first.
        /// </summary>
        Task answering;

        public LoopbackServer()
        {
            var url = FreeUrl();
            listener.Prefixes.Add(url);
            listener.Start();
            // The listener is already started when the settings point the app here, so the
            // service's first request finds it listening.
            Settings.SaveSettings(new Settings { ServerApiBaseUrl = url });
        }

        /// <summary>
        /// Binding port 0 lets the system pick a free loopback port, and stopping the probe frees
        /// it for the caller; the trailing slash is needed because HttpListener prefixes must end
        /// in one.
        /// </summary>
        public static string FreeUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        /// <summary>
        /// GetContext blocks until one request comes and then answers it with the given body and
        /// the default status, 200; a second request is never answered.
        /// </summary>
        public void Answer(string body) => answering = Task.Run(() =>
        {
            var context = listener.GetContext();
            // The method and the path without a query, for example "POST /readings".
            Request = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
            // The whole body is read before the reply is written.
            Body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        });

        // Whether the request came and was answered, waiting ten seconds at most.
        public async Task<bool> Answered() => await Task.WhenAny(answering, Task.Delay(10000)) == answering;

        public void Dispose() => listener.Close();
    }

    [Collection("Settings file")]
    public class SettingsTests : SettingsFileTests
    {
        [Fact]
        public void FirstReadWritesDefaultsFile()
        {
            var file = Path.Combine(Folder, "sensor_settings.txt");
            File.Delete(file);

            // The file was just deleted, so this read has to make it, and the defaults give the
            // colour map "Hot".
            Assert.Equal("Hot", Settings.GetSettings().ThermalColorMap);
            // The file written holds exactly a default Settings serialized with Json.NET's default
            // options.
            Assert.Equal(JsonConvert.SerializeObject(new Settings()), File.ReadAllText(file));
        }

        [Fact]
        public void SavedValueIsReadBack()
        {
            Settings.SaveSettings(new Settings { Prefix = "{TAB}" });

            Assert.Equal("{TAB}", Settings.GetSettings().Prefix);
        }
    }

    [Collection("Settings file")]
    public class UploadServiceTests : SettingsFileTests
    {
        // A 1x1 PNG.
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

        [Fact]
        public async Task AddReadingPostsReadingWithImageAndGivesServerCopy()
        {
            // A fresh name on each run, so the file cannot clash with one left from an earlier
            // run.
            var image = $"{Guid.NewGuid()}.png";
            File.WriteAllBytes(Path.Combine(Folder, image), Png);
            using (var server = new LoopbackServer())
            {
                server.Answer("{\"Id\":7,\"Value\":\"12345\"}");

                var copy = await new UploadService().AddReading(new Reading { Value = "12345", Type = "Barcode", SubType = "EAN-13", Image = image });

                // A null copy gives a null Id here, which fails against 7; the 7 can only come
                // from the server's reply.
                Assert.Equal(7, copy?.Id);
                Assert.True(await server.Answered());
                Assert.Equal("POST /readings", server.Request);
                var posted = JsonConvert.DeserializeObject<Reading>(server.Body);
                // The reading's value, type and subtype reach the server unchanged.
                Assert.Equal(("12345", "Barcode", "EAN-13"), (posted.Value, posted.Type, posted.SubType));
                // The PNG signature and header: a PNG of the same size.
                Assert.Equal(Png.Take(24), Convert.FromBase64String(posted.Image).Take(24));
            }
            File.Delete(Path.Combine(Folder, image));
        }

        [Fact]
        public async Task AddReadingGivesNullWhenRefused()
        {
            // Nothing listens on this free port, so the connection is refused, and AddReading has
            // to catch that and give null.
            Settings.SaveSettings(new Settings { ServerApiBaseUrl = LoopbackServer.FreeUrl() });

            Assert.Null(await new UploadService().AddReading(new Reading { Value = "12345" }));
        }
    }

    [Collection("Settings file")]
    public class ClientUpdateServiceTests : SettingsFileTests
    {
        [Fact]
        public async Task GetLatestVersionGivesUrlFromBody()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("{\"Url\":\"https://downloads.example/SensorManager_v1.2.3.msi\"}");

                // The Url field of the reply is given back as it stands.
                Assert.Equal("https://downloads.example/SensorManager_v1.2.3.msi", await new ClientUpdateService().GetLatestVersion());
                Assert.True(await server.Answered());
                Assert.Equal("GET /clientversions/latest", server.Request);
            }
        }

        [Fact]
        public async Task GetLatestVersionGivesNullForBodyNotJson()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("<html>Not found</html>");

                Assert.Null(await new ClientUpdateService().GetLatestVersion());
                // The request did arrive, so the null comes from the body failing to parse as JSON
                // and not from a failed request.
                Assert.True(await server.Answered());
            }
        }
    }

    [Collection("Settings file")]
    public class FlirLeptonCameraTests : SettingsFileTests
    {
        [Fact]
        public async Task OpenWithCameraOffersColorMapWithSavedMap()
        {
            // Saved before Open, so Open can only take "Jet" from the settings file.
            Settings.SaveSettings(new Settings { ThermalColorMap = "Jet" });
            var device = new CCI.Device("Thermal camera");
            // CCI.Attached is static and shared by every test, so the device is removed in finally
            // even when an assertion fails.
            CCI.Attached.Add(device);
            try
            {
                var camera = new FlirLeptonCamera();
                await camera.Open();

                Assert.True(camera.IsConnected);
                var option = Assert.Single(camera.Options);
                Assert.Equal(("Color map", "select", "Jet"), (option.Name, option.ControlType, option.CurrentValue));
                // The choices are the names of OpenCvSharp's ColormapTypes, in declaration order.
                Assert.Equal(Enum.GetNames(typeof(ColormapTypes)), option.Values);
            }
            finally
            {
                CCI.Attached.Remove(device);
            }
        }

        [Fact]
        public async Task ActivateCapturesNothingWhenNoVideoInputHasTheCameraName()
        {
            // No DsDevice is attached under VideoInputDevice, so no video input can match the
            // camera's name.
            var device = new CCI.Device("Thermal camera");
            CCI.Attached.Add(device);
            try
            {
                var camera = new FlirLeptonCamera();
                await camera.Open();
                var acquired = false;
                camera.DataAcquired += (s, e) => acquired = true;
                await camera.Activate();

                // The event never fired and no reading was stored, so Activate found no video
                // stream to read.
                Assert.False(acquired);
                Assert.Empty(camera.Readings);
            }
            finally
            {
                CCI.Attached.Remove(device);
            }
        }

        [Fact]
        public async Task OpenWithNoCameraOffersNoOption()
        {
            var camera = new FlirLeptonCamera();
            await camera.Open();

            // Only a device in CCI.Attached makes Open connect, and with none it offers no options
            // at all.
            Assert.False(camera.IsConnected);
            Assert.Empty(camera.Options);
        }

        [Fact]
        public async Task SetOptionSavesColorMap()
        {
            var camera = new FlirLeptonCamera();
            await camera.Open();
            // No camera is attached, so Options is empty, yet SetOption still saves the colour
            // map.
            await camera.SetOption("Color map", "Winter");

            Assert.Equal("Winter", Settings.GetSettings().ThermalColorMap);
        }
    }
}
