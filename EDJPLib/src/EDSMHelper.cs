using EDJPLib.EDSM;

using System.Globalization;
using System.Net;
using System.Text.Json;

namespace EDJPLib
{
    /// <summary>
    /// Wraps EDSM: system lookup, bodies, the systems of a boxel's cube and how complete a system
    /// is. Methods do not throw; they set the response state and last error, log them, and return
    /// a default value. A system EDSM does not know gives EmptyResponse, which is not an error.
    /// </summary>
    public class EDSMHelper : ExternalHelperBase
    {
        private HttpClient client;

        /// <summary>
        /// EDSM's hourly allowance; the real figure comes from each answer's header.
        /// </summary>
        private int _rateLimitRemaining = 360;

        public EDSMHelper(string theUserAgent, Log theLog)
        {
            Initialise(theUserAgent, theLog);
            client = new HttpClient();
            client.Timeout = new System.TimeSpan(0, 0, 10);
            client.DefaultRequestHeaders.Add("User-Agent", _userAgent);
        }

        private static string EDSMSystemAPI { get { return ServiceUrl("https://www.edsm.net/api-v1/system"); } }
        private static string EDSMBodiesAPI { get { return ServiceUrl("https://www.edsm.net/api-system-v1/bodies"); } }
        private static string EDSMCubeAPI { get { return ServiceUrl("https://www.edsm.net/api-v1/cube-systems"); } }

        /// <summary>
        /// Requests EDSM still allows this hour, as its last answer's X-Rate-Limit-Remaining
        /// header said.
        /// </summary>
        public int RateLimitRemaining => _rateLimitRemaining;

        /// <summary>
        /// Name, id64 and coordinates of a system; Name "" and Id64 null when EDSM does not know it.
        /// </summary>
        public async Task<EDSMSystemBasic> GetSystemBasic(string theSystemName)
        {
            string target = EDSMSystemAPI + $"?systemName={WebUtility.UrlEncode(theSystemName)}&showId=1&showCoordinates=1";
            return await Get<EDSMSystemBasic>(target) ?? new EDSMSystemBasic();
        }

        /// <summary>
        /// A system with every body EDSM holds for it.
        /// </summary>
        public async Task<EDSMSystem> GetBodies(string theSystemName)
        {
            string target = EDSMBodiesAPI + $"?systemName={WebUtility.UrlEncode(theSystemName)}";
            return await Get<EDSMSystem>(target) ?? new EDSMSystem();
        }

        /// <summary>
        /// The systems EDSM knows inside the cube of the boxel that theBoxelId64 lies in; null when
        /// there are none or the call failed.
        /// </summary>
        public async Task<List<EDSMSystemSphere>?> GetVisitedCube(ulong theBoxelId64)
        {
            ID64 boxel = new ID64(theBoxelId64);
            Coords centre = boxel.EstimateCoords(true);
            string target = EDSMCubeAPI + "?x=" + centre.X.ToString(CultureInfo.InvariantCulture)
                + "&y=" + centre.Y.ToString(CultureInfo.InvariantCulture)
                + "&z=" + centre.Z.ToString(CultureInfo.InvariantCulture)
                + $"&size={boxel.BoxelSize}&showId=1&showCoordinates=1";
            return await Get<List<EDSMSystemSphere>>(target);
        }

        /// <summary>
        /// Complete when EDSM holds as many bodies as the system has, Found when it knows the system
        /// but not all its bodies, NotFound when it does not know it or the call failed.
        /// </summary>
        /// <param name="theId">The system's id64, or EDSM's own id when theIsId64 is false.</param>
        public async Task<EDSMHelperSystemStatus> IsSystemComplete(ulong theId, bool theIsId64)
        {
            EDSMHelperSystemStatus ret = new EDSMHelperSystemStatus();
            string target = EDSMBodiesAPI + (theIsId64 ? "?systemId64=" : "?systemId=") + theId.ToString();
            EDSMSystem? system = await Get<EDSMSystem>(target);
            if (system != null && system.Name != "")
            {
                ret.SystemStatus = system.BodyCount > 0 && system.Bodies.Count >= system.BodyCount
                    ? EDSMSystemStatus.Complete : EDSMSystemStatus.Found;
            }
            return ret;
        }

        /// <summary>
        /// Fetches and reads one answer. Returns null on an error or when EDSM answers with an
        /// empty object or list (EmptyResponse).
        /// </summary>
        private async Task<T?> Get<T>(string theTarget) where T : class
        {
            T? ret = null;
            try
            {
                _helperResponse = HelperResponse.Success;

                HttpResponseMessage result = await client.GetAsync(theTarget);
                if (int.TryParse(GetHeader("X-Rate-Limit-Remaining", result), out int remaining))
                    _rateLimitRemaining = remaining;

                string resp = (await result.Content.ReadAsStringAsync()).Trim();
                if (!result.IsSuccessStatusCode)
                {
                    _helperResponse = HelperResponse.Error;
                    _lastError = $"{result.StatusCode}: {result.ReasonPhrase}";
                    _log.WriteLog(_lastError, LogLevel.Warning);
                }
                else if (resp == "" || resp == "[]" || resp == "{}")
                {
                    _helperResponse = HelperResponse.EmptyResponse;
                    _lastError = "Not found in EDSM";
                    _log.WriteLog(_lastError + " " + theTarget, LogLevel.Info);
                }
                else
                {
                    ret = JsonSerializer.Deserialize<T>(resp);
                }
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                _helperResponse = HelperResponse.Error;
                _log.WriteLog(_lastError, LogLevel.Error);
            }
            return ret;
        }
    }
}
