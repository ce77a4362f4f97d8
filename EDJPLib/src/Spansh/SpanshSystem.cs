using System.Text.Json.Serialization;

namespace EDJPLib.Spansh
{
    /// <summary>
    /// A system as the star-map service returns it; Name starts empty.
    /// </summary>
    public class SpanshSystem
    {
        [JsonPropertyName("name")]
        public string Name { get; set; } = "";
        [JsonPropertyName("id64")]
        public ulong? ID64 { get; set; }
        [JsonPropertyName("x")]
        public double X { get; set; }
        [JsonPropertyName("y")]
        public double Y { get; set; }
        [JsonPropertyName("z")]
        public double Z { get; set; }
        [JsonPropertyName("distance")]
        public double Distance { get; set; }
    }

    /// <summary>
    /// One system of a plotted route, with the jumps needed to reach it.
    /// </summary>
    public class SpanshRouteSystem
    {
        [JsonPropertyName("system")]
        public string System { get; set; } = "";
        [JsonPropertyName("id64")]
        public ulong? ID64 { get; set; }
        [JsonPropertyName("x")]
        public double X { get; set; }
        [JsonPropertyName("y")]
        public double Y { get; set; }
        [JsonPropertyName("z")]
        public double Z { get; set; }
        [JsonPropertyName("jumps")]
        public int Jumps { get; set; }
    }

    /// <summary>
    /// The job id a route request answers with.
    /// </summary>
    public class SpanshJob
    {
        [JsonPropertyName("job")]
        public string Job { get; set; }
    }
}
