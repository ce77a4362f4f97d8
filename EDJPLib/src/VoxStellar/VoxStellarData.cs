/*
 * Carries one boxel name, serialised under the boxel_name key.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.VoxStellar
{
    public class VoxStellarData
    {
        [JsonPropertyName("boxel_name")]
        public string BoxelName { get; set; }
    }
}
