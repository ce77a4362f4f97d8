using System.Text.Json.Serialization;

namespace EDJPLib.EDAstro
{
    /// <summary>
    /// A point-of-interest category from EDAstro; Id is what EDAstroPOI.CategoryId refers to.
    /// </summary>
    public class EDAstroCategory
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }
        [JsonPropertyName("name")]
        public string? Name { get; set; }
    }
}
