/*
 * Maps a load-game entry's commander and FID. An omitted FID stays an empty string, not null.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalLoadGame
    {
        [JsonPropertyName("Commander")]
        public string Commander { get; set; }

        [JsonPropertyName("FID")]
        public string FID { get; set; }

        public JournalLoadGame()
        {
            FID = string.Empty;
        }

    }
}
