/*
 * Wraps a remote HTTP API in four lookups: the system nearest to a set of coordinates, system
 * names that start with a prefix, submitting a route job, and collecting that job's route. Every
 * call uses one shared HttpClient and first resets the inherited _helperResponse to Success. On a
 * bad status, an empty body or an exception, the call sets Error, stores a message in _lastError,
 * logs it and returns a default value instead of throwing. Callers must read that error state
 * before making the next call, because each call overwrites it. A route takes two calls in order:
 * GetRouteJob returns a job string, and FetchRoute polls with it until the route is ready.
 */
using EDJPLib.Spansh;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

using System.Text.Json.Serialization;

namespace EDJPLib
{
    public class SpanshHelper : ExternalHelperBase
    {
        /// <summary>
        /// One client is built in the constructor and reused by every request, so its default
        /// headers and 10-second timeout apply to all of them.
        /// </summary>
        private HttpClient client;
        private const int timeout_secs = 60;
        private const int retry_interval_ms = 2000;
        /// <summary>
        /// Number of extra polls FetchRoute makes while the job is still pending; with
        /// retry_interval_ms at 2000 this gives 30 × 2 s, at least 60 s of delay after the first
        /// request before it gives up.
        /// </summary>
        private int timeout_cnt = 30;

        /// <summary>
        /// Initialise is called before the headers are added, because the User-Agent header reads
        /// _userAgent.
        /// </summary>
        public SpanshHelper(string theUserAgent, Log theLog)
        {
            Initialise(theUserAgent, theLog);
            client = new HttpClient();
            // Each request gets 10 seconds; a slower one ends in an exception, which each method's
            // catch turns into an Error state.
            client.Timeout = new System.TimeSpan(0, 0, 10);
            client.DefaultRequestHeaders.Add("ContentType", "text/text");
            client.DefaultRequestHeaders.Add("User-Agent", _userAgent);
        }
        private static string SpanshAPINearest { get { return ServiceUrl("https://spansh.co.uk/api/nearest"); } }
        private static string SpanshGetSystems { get { return ServiceUrl("https://spansh.co.uk/api/systems"); } }
        private static string SpanshRoute { get { return ServiceUrl("https://spansh.co.uk/api/route"); } }
        private static string SpanshResults { get { return ServiceUrl("https://spansh.co.uk/api/results"); } }

        public async Task<SpanshSystem> FindNearestSystem(Coords theCoords)
        {
            _log.WriteLog($"FindNearestSystem called for {theCoords.X},{theCoords.Y},{theCoords.Z}", LogLevel.Debug);

            // Coordinates are formatted with the invariant culture, so the decimal separator is a dot
            // whatever the machine's locale.
            string target = SpanshAPINearest
                + $"?x={WebUtility.UrlEncode(theCoords.X.ToString(CultureInfo.InvariantCulture))}&y={WebUtility.UrlEncode(theCoords.Y.ToString(CultureInfo.InvariantCulture))}&z={WebUtility.UrlEncode(theCoords.Z.ToString(CultureInfo.InvariantCulture))}";

            // Returned unchanged when the lookup fails, so a failure yields a fresh empty
            // SpanshSystem rather than null.
            SpanshSystem ret = new SpanshSystem();

            try
            {
                _helperResponse = HelperResponse.Success;

                HttpResponseMessage result = await client.GetAsync(target);
                string resp = await result.Content.ReadAsStringAsync();
                if (!result.IsSuccessStatusCode)
                {
                    _helperResponse = HelperResponse.Error;
                    _lastError = $"{result.StatusCode}: {result.ReasonPhrase}";
                    _log.WriteLog(_lastError, LogLevel.Warning);
                }
                else
                {
                    // A successful status with an empty body or an empty JSON array still counts
                    // as a failed lookup.
                    if (resp == "" || resp == "[]")
                    {
                        _helperResponse = HelperResponse.Error;
                        _lastError = "Error fetching data";
                        _log.WriteLog(_lastError, LogLevel.Warning);
                    }
                    else
                    {
                        // The body wraps the system in an outer object, so the container is
                        // deserialized and only its System property is returned.
                        SpanshSystemContainer parentret = JsonSerializer.Deserialize<SpanshSystemContainer>(resp);
                        ret = parentret.System;
                    }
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

        public async Task<List<string>> GetSystems(string thePrefix)
        {
            // The prefix is URL-encoded so that spaces and symbols in system names survive in the
            // query string.
            string target = SpanshGetSystems + "?q=" + WebUtility.UrlEncode(thePrefix);

            // Stays empty on every failure path, which CheckSystemValid relies on through its
            // Count check.
            List<string> ret = new List<string>();

            try
            {
                _helperResponse = HelperResponse.Success;

                HttpResponseMessage result = await client.GetAsync(target);
                string resp = await result.Content.ReadAsStringAsync();
                if (!result.IsSuccessStatusCode)
                {
                    _helperResponse = HelperResponse.Error;
                    _lastError = $"{result.StatusCode}: {result.ReasonPhrase}";
                    _log.WriteLog(_lastError, LogLevel.Warning);
                }
                else
                {
                    if (resp == "" || resp == "[]")
                    {
                        _helperResponse = HelperResponse.Error;
                        _lastError = "Error fetching data";
                        _log.WriteLog(_lastError, LogLevel.Warning);
                    }
                    else
                    {
                        // The body is expected to be a JSON array of name strings.
                        ret = JsonSerializer.Deserialize<List<string>>(resp);
                    }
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

        /// <summary>
        /// Returns true only when the prefix search lists a name equal to theSystem, ignoring case;
        /// for example "sol" matches a returned "Sol", but does not match a list that holds only
        /// "Solati".
        /// </summary>
        public async Task<bool> CheckSystemValid(string theSystem)
        {
            //we will try and check the starts with string to get a list of systems
            bool ret = false;
            List<string> resp = await GetSystems(theSystem);
            // HasError is checked straight after GetSystems so that it reflects that call's
            // outcome; an empty result also returns false.
            if (HasError || resp.Count == 0)
                return false;

            foreach (string r in resp)
            {
                // Every entry is compared lower-cased; the loop carries on after a match, but the
                // result can only change to true.
                if (r.ToLower() == theSystem.ToLower())
                    ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Submits a route request and returns the job string from the reply, or an empty string on
        /// any failure; pass that string to FetchRoute to get the route.
        /// </summary>
        public async Task<string> GetRouteJob(string theStart, string theEnd, double theRange, double theEfficiency, bool overchargeSupercharge)
        {
            // Range and efficiency use the invariant culture, so the decimal separator is a dot
            // whatever the machine's locale.
            string target = SpanshRoute + $"?from={WebUtility.UrlEncode(theStart)}&to={WebUtility.UrlEncode(theEnd)}&range={WebUtility.UrlEncode(theRange.ToString(CultureInfo.InvariantCulture))}&efficiency={WebUtility.UrlEncode(theEfficiency.ToString(CultureInfo.InvariantCulture))}";

            // The multiplier parameter is sent only when the flag is set; otherwise the query
            // carries just start, end, range and efficiency.
            if (overchargeSupercharge)
                target = target + "&supercharge_multiplier=6";

            string ret = string.Empty;

            try
            {
                _helperResponse = HelperResponse.Success;

                HttpResponseMessage result = await client.GetAsync(target);
                string resp = await result.Content.ReadAsStringAsync();
                if (!result.IsSuccessStatusCode)
                {
                    _helperResponse = HelperResponse.Error;
                    _lastError = $"{result.StatusCode}: {result.ReasonPhrase}";
                    _log.WriteLog(_lastError, LogLevel.Warning);
                }
                else
                {
                    if (resp == "" || resp == "[]")
                    {
                        _helperResponse = HelperResponse.Error;
                        _lastError = $"Error fetching data [empty response] [{result.StatusCode},{result.ReasonPhrase}]";
                        _log.WriteLog(_lastError, LogLevel.Warning);
                    }
                    else
                    {
                        SpanshJob parentret = JsonSerializer.Deserialize<SpanshJob>(resp);
                        // Only the Job property of the reply is kept.
                        ret = parentret.Job;
                    }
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

        /// <summary>
        /// Polls the results endpoint for a job: a 202 Accepted reply means the route is not ready
        /// yet, so the request is repeated every 2 s, up to timeout_cnt times.
        /// </summary>
        public async Task<SpanshRoute> FetchRoute(string theJob)
        {
            string target = SpanshResults + $"/{WebUtility.UrlEncode(theJob)}";
            // This default container is returned through its Route property when a non-200 status,
            // an empty body or an exception leaves it unset; only the timeout path returns null
            // directly.
            SpanshRouteContainer parentret = new SpanshRouteContainer();

            try
            {
                _helperResponse = HelperResponse.Success;

                HttpResponseMessage result = await client.GetAsync(target);
                // retrycnt counts repeats after the first request, so up to 31 requests are made
                // in total.
                int retrycnt = 0;

                while (retrycnt < timeout_cnt && result.StatusCode == System.Net.HttpStatusCode.Accepted)
                {
                    await Task.Delay(retry_interval_ms);
                    result = await client.GetAsync(target);
                    retrycnt++;
                }

                // Still Accepted after the last poll is the give-up case; the caller gets null
                // rather than an empty route.
                if (result.StatusCode == System.Net.HttpStatusCode.Accepted)
                {
                    _helperResponse = HelperResponse.Error;
                    _lastError = "Timed out waiting for a response - retry the request";
                    _log.WriteLog(_lastError, LogLevel.Warning);
                    return null;
                }

                // The body is read only after polling ends, so it belongs to the final response.
                string resp = await result.Content.ReadAsStringAsync();
                // Only 200 counts as a finished route here; any other status is recorded as an
                // error.
                if (result.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    _helperResponse = HelperResponse.Error;
                    _lastError = $"{result.StatusCode}: {result.ReasonPhrase}";
                    _log.WriteLog(_lastError, LogLevel.Warning);
                }
                else
                {
                    if (resp == "" || resp == "[]")
                    {
                        _helperResponse = HelperResponse.Error;
                        _lastError = $"Error fetching data [empty response] [{result.StatusCode},{result.ReasonPhrase}]";
                        _log.WriteLog(_lastError, LogLevel.Warning);
                    }
                    else
                    {
                        // Deserializes the whole container; the method then hands back its Route.
                        parentret = JsonSerializer.Deserialize<SpanshRouteContainer>(resp);
                    }
                }
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                _helperResponse = HelperResponse.Error;
                _log.WriteLog(_lastError, LogLevel.Error);
            }
            return parentret.Route;
        }
    }
}
