/*
 * Asks the server API for the latest client version and returns the download URL from its JSON
 * reply, or null when anything fails.
 */
using ZalroZa.SensorManager.Utilities;
using Newtonsoft.Json;
using NLog;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalroZa.SensorManager.Services
{
    public class ClientUpdateService
    {
        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        public async Task<string> GetLatestVersion()
        {
            var settings = Utilities.Settings.GetSettings();

            using var client = new HttpClient()
            {
                BaseAddress = new Uri(settings.ServerApiBaseUrl)
            };

            try
            {
                // Whatever the status code, the body is parsed; an empty body deserializes to
                // null, so reading Url throws and the catch returns null.
                var response = await client.GetAsync($"clientversions/latest");

                var responseString = await response.Content.ReadAsStringAsync();

                var version = JsonConvert.DeserializeObject<LatestVersion>(responseString);

                return version.Url;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Failed to retrieve latest client version.");
                return null;
            }
        }

        public class LatestVersion
        {
            public string Url { get; set; }
        }
    }
}
