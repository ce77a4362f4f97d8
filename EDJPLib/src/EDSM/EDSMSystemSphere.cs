using System.Text.Json.Serialization;

namespace EDJPLib.EDSM
{
    /// <summary>
    /// A system from an EDSM sphere or cube search: the basic system plus its distance from the
    /// search centre and the number of bodies EDSM holds for it.
    /// </summary>
    public class EDSMSystemSphere : EDSMSystemBasic
    {
        /// <summary>
        /// Distance in light years from the centre of the search.
        /// </summary>
        [JsonPropertyName("distance")]
        public double Distance { get; set; }
        /// <summary>
        /// Number of bodies EDSM holds for the system; null when EDSM does not say.
        /// </summary>
        [JsonPropertyName("bodyCount")]
        public int? BodyCount { get; set; }
    }
}
