/*
 * Wraps the JSON object whose "carriers" array deserializes into carrier locations. A missing key
 * leaves the constructor's empty list.
 */
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace EDJPLib.EDAstro
{
    public class EDAstroCarrierLocations
    {
        [JsonPropertyName("carriers")]
        public List<EDAstroCarrierLocation> Carriers { get; set; }

        public EDAstroCarrierLocations()
        {
            Carriers = new List<EDAstroCarrierLocation>();
        }
    }
}
