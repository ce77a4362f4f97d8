// A stand-in for the companion API sign-in (OAuth). Sign-in is not rebuilt here: no browser page,
// no authorisation code. It asks the replacement server's token service for a token through the
// HttpClient it is handed, and returns that token.
using System.Text.Json;
using EDJPLib;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Stand-in for the sign-in used by FormCAPI: gets a bearer token for the companion API.
    /// </summary>
    public class OAuth
    {
        private readonly HttpClient _client;

        public OAuth(HttpClient theClient)
        {
            _client = theClient;
        }

        /// <summary>
        /// POSTs to the token service and returns its access_token. A cancelled or timed-out request
        /// throws OperationCanceledException; an answer without a usable token throws.
        /// </summary>
        public async Task<string> GetNewTokenAsync()
        {
            var content = new FormUrlEncodedContent(new Dictionary<string, string> { { "grant_type", "client_credentials" } });
            using HttpResponseMessage res = await _client.PostAsync(ExternalHelperBase.ServiceUrl("https://auth.frontierstore.net/token"), content);
            res.EnsureSuccessStatusCode();

            using JsonDocument doc = JsonDocument.Parse(await res.Content.ReadAsStringAsync());
            string? token = doc.RootElement.TryGetProperty("access_token", out JsonElement t) ? t.GetString() : null;
            // FormCAPI shows parts of the token and needs at least six characters.
            if (token is null || token.Length < 6)
                throw new InvalidOperationException("No access token in the sign-in answer");
            return token;
        }
    }
}
