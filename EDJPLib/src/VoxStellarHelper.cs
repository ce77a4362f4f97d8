/*
 * Posts a boxel submission as JSON to a remote service and returns the message text from the
 * reply. A debug flag fixed at construction picks both the endpoint and the matching authorization
 * header, so the two always pair. Each post uses a fresh client with an eight-second timeout. It
 * records success or error in the inherited response state and logs the outcome.
 */
using EDJPLib.VoxStellar;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace EDJPLib
{
    public class VoxStellarHelper : ExternalHelperBase
    {
        public const string VS_WEB_ADDRESS = "https://voxstellar.com/";

        private bool IsDebug = false;

        private static string VSSubmitBoxelDebug { get { return ServiceUrl("https://dev.voxstellar.com/api/v1/boxel/create"); } }
        private static string VSSubmitBoxel { get { return ServiceUrl("https://voxstellar.com/api/v1/boxel/create"); } }

        private static string AuthKeyDebug { get { return "Bearer <VOXSTELLAR_DEV_API_TOKEN>"; } }
        private static string AuthKey { get { return "Bearer <VOXSTELLAR_API_TOKEN>"; } }

        /// <summary>
        /// Stores the debug choice and then passes the user agent and log to Initialise.
        /// PerformPost later reads them as _userAgent and _log.
        /// </summary>
        public VoxStellarHelper(string theUserAgent, Log theLog, bool theDebug)
        {
            IsDebug = theDebug;
            Initialise(theUserAgent, theLog);
        }

        public async Task<string> SubmitBoxel(string theObject)
        {
            return await PerformPost(IsDebug ? VSSubmitBoxelDebug : VSSubmitBoxel, theObject);
        }

        /// <summary>
        /// Returns the parsed message. If parsing throws, it returns the raw reply body instead,
        /// and if the request itself throws it returns an empty string.
        /// </summary>
        public async Task<string> PerformPost(string theURL, string theObject)
        {

            string res = "";
            using (HttpClient client = new HttpClient())
            {
                client.Timeout = new TimeSpan(0, 0, 8);
                client.DefaultRequestHeaders.Add("ContentType", "application/json");
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                client.DefaultRequestHeaders.Add("User-Agent", _userAgent);
                client.DefaultRequestHeaders.Add("Authorization", IsDebug ? AuthKeyDebug : AuthKey);
                try
                {
                    // Success is set first and is overwritten on a non-success status or any
                    // exception.
                    _helperResponse = HelperResponse.Success;
                    var result = await client.PostAsync(theURL, new StringContent(theObject, Encoding.UTF8, "application/json"));
                    res = await result.Content.ReadAsStringAsync();
                    // A failed status is logged as a warning, but the body is still parsed, so the
                    // message from an error reply is returned as well.
                    if (!result.IsSuccessStatusCode)
                    {
                        _helperResponse = HelperResponse.Error;
                        _lastError = result.StatusCode.ToString() + ": "
                            + result.ReasonPhrase;
                        _log.WriteLog(_lastError, LogLevel.Warning);
                    }
                    VoxStellarResponse vsr = System.Text.Json.JsonSerializer.Deserialize<VoxStellarResponse>(res);
                    res = vsr.Message;
                    _log.WriteLog("VoxStellar Response:" + vsr.Message, LogLevel.Info);
                }
                catch (Exception e)
                {
                    _lastError = e.Message;
                    _helperResponse = HelperResponse.Error;
                    _log.WriteLog(_lastError, LogLevel.Error);
                }
            }
            return res;
        }
    }
}
