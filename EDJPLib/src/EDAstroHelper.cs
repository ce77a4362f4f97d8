using EDJPLib.EDAstro;

using System.Text.Json;

namespace EDJPLib
{
    /// <summary>
    /// Wraps EDAstro's lists: galactic points of interest, their categories and the carriers of
    /// DSSA and IGAU. Unlike the other helpers these throw on failure (after setting the response
    /// state and last error and logging them), because callers keep their cached copy then.
    /// LastDataFetch holds the raw answer of the last successful call, for the callers' caches.
    /// </summary>
    public class EDAstroHelper : ExternalHelperBase
    {
        private HttpClient client;

        public EDAstroHelper(string theUserAgent, Log theLog)
        {
            Initialise(theUserAgent, theLog);
            client = new HttpClient();
            client.Timeout = new System.TimeSpan(0, 0, 30);
            client.DefaultRequestHeaders.Add("User-Agent", _userAgent);
        }

        private static string EDAstroPOIs { get { return ServiceUrl("https://edastro.com/gec/json/all"); } }
        private static string EDAstroCategories { get { return ServiceUrl("https://edastro.com/gec/json/categories"); } }
        private static string EDAstroCarriersDSSA { get { return ServiceUrl("https://edastro.com/gec/json/carriers/dssa"); } }
        private static string EDAstroCarriersIGAU { get { return ServiceUrl("https://edastro.com/gec/json/carriers/igau"); } }

        /// <summary>
        /// The raw JSON of the last successful call.
        /// </summary>
        public string LastDataFetch { get; private set; } = "";

        public async Task<List<EDAstroPOI>> APIGetAllPOIs()
        {
            return await Get<List<EDAstroPOI>>(EDAstroPOIs);
        }

        public async Task<List<EDAstroCategory>> APIGetAllCats()
        {
            return await Get<List<EDAstroCategory>>(EDAstroCategories);
        }

        /// <summary>
        /// Only DSSA and IGAU have carrier lists; any other affiliation throws ArgumentException.
        /// </summary>
        public async Task<EDAstroCarrierLocations> APIGetCarrierLocations(CarrierAffiliation theAffiliation)
        {
            string target = theAffiliation == CarrierAffiliation.DSSA ? EDAstroCarriersDSSA
                : theAffiliation == CarrierAffiliation.IGAU ? EDAstroCarriersIGAU : "";
            if (target == "")
            {
                _helperResponse = HelperResponse.Error;
                _lastError = $"No carrier list for {theAffiliation}";
                _log.WriteLog(_lastError, LogLevel.Error);
                throw new ArgumentException(_lastError, nameof(theAffiliation));
            }
            return await Get<EDAstroCarrierLocations>(target);
        }

        /// <summary>
        /// Fetches and reads one answer; LastDataFetch is set only once the answer has been read.
        /// </summary>
        private async Task<T> Get<T>(string theTarget) where T : class
        {
            try
            {
                _helperResponse = HelperResponse.Success;

                HttpResponseMessage result = await client.GetAsync(theTarget);
                string resp = await result.Content.ReadAsStringAsync();
                if (!result.IsSuccessStatusCode)
                    throw new HttpRequestException($"{result.StatusCode}: {result.ReasonPhrase}");

                T ret = JsonSerializer.Deserialize<T>(resp) ?? throw new JsonException("Empty response");
                LastDataFetch = resp;
                return ret;
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                _helperResponse = HelperResponse.Error;
                _log.WriteLog(_lastError, LogLevel.Error);
                throw;
            }
        }
    }
}
