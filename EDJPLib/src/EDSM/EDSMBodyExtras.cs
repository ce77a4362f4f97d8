using System.Text.Json.Serialization;

namespace EDJPLib.EDSM
{
    /// <summary>
    /// A ring of an EDSM body; the radii are in kilometres.
    /// </summary>
    public class EDSMBodyRing
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("type")]
        public string Type { get; set; }
        [JsonPropertyName("mass")]
        public double Mass { get; set; }
        [JsonPropertyName("innerRadius")]
        public double InnerRadius { get; set; }
        [JsonPropertyName("outerRadius")]
        public double OuterRadius { get; set; }

        public EDSMBodyRing()
        {
        }
    }

    /// <summary>
    /// Who reported a body first. The date stays a string, as EDSM writes "yyyy-MM-dd HH:mm:ss".
    /// </summary>
    public class EDSMDiscovery
    {
        [JsonPropertyName("commander")]
        public string Commander { get; set; }
        [JsonPropertyName("date")]
        public string Date { get; set; }

        public EDSMDiscovery()
        {
        }
    }
}
