using System.Text.Json.Serialization;
using System;

namespace EDJPLib.EDAstro
{
    /// <summary>
    /// Unknown is the first member and therefore the default value.
    /// </summary>
    public enum CarrierAffiliation
    {
        Unknown,
        DSSA,
        IGAU
    }


    /// <summary>
    /// Carrier entry from EDAstro. Affiliation and CurrentDistance are ignored by the serializer
    /// and are filled in locally after loading.
    /// </summary>
    public class EDAstroCarrierLocation
    {
        /// <summary>
        /// The name of the carrier.
        /// </summary>
        [JsonPropertyName("name")]
        public string? Name { get; set; }
        /// <summary>
        /// The name of the star system.
        /// </summary>
        [JsonPropertyName("system")]
        public string? System { get; set; }
        /// <summary>
        /// The coordinates of the star system.
        /// </summary>
        [JsonPropertyName("coords")]
        public Coords Coordinates { get; set; }
        /// <summary>
        /// The Address ID of the star system.
        /// </summary>
        [JsonPropertyName("id64")]
        public UInt64? Id64 { get; set; }

        /// <summary>
        /// Not part of the response, so it keeps Unknown until code assigns it.
        /// </summary>
        [JsonIgnore]
        public CarrierAffiliation Affiliation { get; set; }
        /// <summary>
        /// Set locally after loading; stays 0 until code computes it.
        /// </summary>
        [JsonIgnore]
        public double CurrentDistance { get; set; }

        public EDAstroCarrierLocation()
        {
            Affiliation = CarrierAffiliation.Unknown;
            CurrentDistance = 0.0;
        }
    }
}
