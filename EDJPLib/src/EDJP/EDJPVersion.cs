/*
 * Holds the version string read from a JSON object's "Version" key.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.EDJP
{
    public class EDJPVersion
    {
        [JsonPropertyName("Version")]
        public string Version { get; set; }
    }
}
