/*
 * Posts a sensor reading to the server API as JSON and returns the server's copy of it. When the
 * reading names an image file, that file is loaded and embedded as Base64 before serializing. Any
 * failure is logged together with the reading and yields null.
 */
using ZalroZa.SensorManager.Sensors;
using ZalroZa.SensorManager.Utilities;
using Newtonsoft.Json;
using NLog;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace ZalroZa.SensorManager.Services
{
    public class UploadService
    {
        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        public async Task<Reading> AddReading(Reading reading)
        {
            var settings = Utilities.Settings.GetSettings();
            try
            {
                // This overwrites the caller's Image path with Base64 text, so a second AddReading
                // on the same object would treat that text as a file name.
                if (!string.IsNullOrWhiteSpace(reading.Image))
                {
                    using (System.Drawing.Image image = System.Drawing.Image.FromFile(GetFullPath(reading.Image)))
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // Saving in RawFormat keeps the file's own encoding, such as PNG for
                            // thermal snapshots.
                            image.Save(ms, image.RawFormat);
                            byte[] imageBytes = ms.ToArray();
                            reading.Image = System.Convert.ToBase64String(imageBytes);
                        }
                    }
                }

                using var client = new HttpClient();

                var json = JsonConvert.SerializeObject(reading);

                var postData = new StringContent(json, Encoding.UTF8, "application/json");

                client.BaseAddress = new Uri(settings.ServerApiBaseUrl);

                var response = await client.PostAsync($"readings", postData);

                var responseString = await response.Content.ReadAsStringAsync();

                return JsonConvert.DeserializeObject<Reading>(responseString);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Reading upload failed. " + JsonConvert.SerializeObject(reading));
                return null;
            }
        }

        private string GetFullPath(string file)
        {
            // A rooted file name comes back unchanged from Path.Combine; a relative one is
            // resolved under the shared data folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ZalroZa", "SensorManager", file);
        }
    }
}
