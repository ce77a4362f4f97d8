using EDJPLib.EDJP;

using System.Text;
using System.Text.Json;

namespace EDJPLib
{
    /// <summary>
    /// Wraps the program's own web service: latest version, ELW rarity data and the ELW list
    /// check. Methods do not throw; they set the response state and last error, log them, and
    /// return a default value.
    /// </summary>
    public class EDJPHelper : ExternalHelperBase
    {
        private HttpClient client;

        public EDJPHelper(string theUserAgent, Log theLog)
        {
            Initialise(theUserAgent, theLog);
            client = new HttpClient();
            client.Timeout = new System.TimeSpan(0, 0, 10);
            client.DefaultRequestHeaders.Add("User-Agent", _userAgent);
        }

        private static string EDJPVersionAPI { get { return ServiceUrl("https://edjp.example/api/version"); } }
        private static string EDJPELWRarityAPI { get { return ServiceUrl("https://edjp.example/api/elwrarity"); } }
        private static string EDJPELWListCheckAPI { get { return ServiceUrl("https://edjp.example/api/elwlist/check"); } }

        /// <summary>
        /// The latest released (or, with theBeta, beta) version as "major.minor.build"; "" on failure.
        /// </summary>
        public async Task<string> APICheckVersion(bool theBeta)
        {
            string resp = await Send(new HttpRequestMessage(HttpMethod.Get, EDJPVersionAPI + (theBeta ? "?beta=1" : "?beta=0")));
            if (resp == "")
                return "";
            try
            {
                return JsonSerializer.Deserialize<EDJPVersion>(resp)?.Version ?? "";
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, "");
            }
        }

        /// <summary>
        /// The ELW rarity data as raw JSON; "" on failure.
        /// </summary>
        public async Task<string> APIGetELWRarityData()
        {
            return await Send(new HttpRequestMessage(HttpMethod.Get, EDJPELWRarityAPI));
        }

        /// <summary>
        /// Of the given system names, those already on the ELW list (upper case); empty on failure.
        /// </summary>
        public async Task<List<string>> APICheckELWListSystems(List<string> theSystems)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, EDJPELWListCheckAPI);
            request.Content = new StringContent(JsonSerializer.Serialize(theSystems), Encoding.UTF8, "application/json");
            string resp = await Send(request);
            if (resp == "")
                return new List<string>();
            try
            {
                return JsonSerializer.Deserialize<List<string>>(resp) ?? new List<string>();
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, new List<string>());
            }
        }

        /// <summary>
        /// Sends one request and returns its body; "" on failure or an empty answer.
        /// </summary>
        private async Task<string> Send(HttpRequestMessage theRequest)
        {
            try
            {
                _helperResponse = HelperResponse.Success;

                HttpResponseMessage result = await client.SendAsync(theRequest);
                string resp = await result.Content.ReadAsStringAsync();
                if (!result.IsSuccessStatusCode)
                    return Fail($"{result.StatusCode}: {result.ReasonPhrase}", "");
                if (resp == "")
                    return Fail("Error fetching data", "");
                return resp;
            }
            catch (Exception ex)
            {
                return Fail(ex.Message, "");
            }
        }

        private T Fail<T>(string theError, T theDefault)
        {
            _helperResponse = HelperResponse.Error;
            _lastError = theError;
            _log.WriteLog(_lastError, LogLevel.Error);
            return theDefault;
        }
    }
}
