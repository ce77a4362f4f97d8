/*
 * Maps a file header's version and build strings. Odyssey stays false unless the JSON sets it
 * true.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalFileheader
    {
        [JsonPropertyName("gameversion")]
        public string GameVersion { get; set; }

        [JsonPropertyName("build")]
        public string Build { get; set; }

        public bool Odyssey { get; set; }

        public JournalFileheader()
        {
            Odyssey = false;
        }

    }
}
