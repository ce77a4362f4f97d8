using System.Text.Json.Serialization;
using System.Text.Json;
using System.Collections.Generic;
using System;

namespace EDJPLib.EDSM
{
    /// <summary>
    /// Represents a celestial body (planet, star, etc.) returned from the EDSM API.
    /// </summary>
    public class EDSMBody
    {
        /// <summary>
        /// The name of the celestial body.
        /// </summary>
        [JsonPropertyName("name")]
        public string Name { get; set; }

        /// <summary>
        /// The type of the celestial body (e.g., "Planet", "Star").
        /// </summary>
        [JsonPropertyName("type")]
        public string Type { get; set; }

        /// <summary>
        /// The subtype of the celestial body (e.g., "Earth-like world", "Main Sequence Star").
        /// </summary>
        [JsonPropertyName("subType")]
        public string SubType { get; set; }

        /// <summary>
        /// The semi-major axis of the celestial body's orbit.
        /// </summary>
        [JsonPropertyName("semiMajorAxis")]
        public double? SemiMajorAxis { get; set; } // Made nullable as it might not be present for the star

        /// <summary>
        /// The distance from the system's arrival point to the celestial body.
        /// </summary>
        [JsonPropertyName("distanceToArrival")]
        public double DistanceToArrival { get; set; }

        /// <summary>
        /// The mass of the celestial body in solar masses (for stars).
        /// </summary>
        [JsonPropertyName("solarMasses")]
        public double? SolarMasses { get; set; } // Made nullable as it's not applicable for planets

        /// <summary>
        /// The mass of the celestial body in Earth masses (for planets).
        /// </summary>
        [JsonPropertyName("earthMasses")]
        public double? EarthMasses { get; set; } // Made nullable as it's not applicable for stars

        /// <summary>
        /// The radius of the celestial body in solar radii (for stars).
        /// </summary>
        [JsonPropertyName("solarRadius")]
        public double? SolarRadius { get; set; } // Made nullable as it's not applicable for planets

        /// <summary>
        /// The radius of the celestial body in meters (for planets).
        /// </summary>
        [JsonPropertyName("radius")]
        public double? Radius { get; set; } // Made nullable as it's not applicable for stars

        /// <summary>
        /// The surface temperature of the celestial body in Kelvin.
        /// </summary>
        [JsonPropertyName("surfaceTemperature")]
        public double? SurfaceTemperature { get; set; } // Made nullable as it could be 0 for some bodies

        /// <summary>
        /// The surface gravity of the celestial body in m/s².
        /// </summary>
        [JsonPropertyName("gravity")]
        public double? Gravity { get; set; } // Made nullable as it could be 0 for some bodies

        /// <summary>
        /// The unique identifier of the celestial body within the system.
        /// </summary>
        [JsonPropertyName("bodyId")]
        public int? BodyId { get; set; } // Made nullable as it might not always be present

        /// <summary>
        /// The terraforming state of the celestial body (e.g., "Not terraformable", "Terraformable").
        /// </summary>
        [JsonPropertyName("terraformingState")]
        public string TerraformingState { get; set; }

        /// <summary>
        /// The type of atmosphere on the celestial body (e.g., "thin Argon", "Thick CarbonDioxide").
        /// </summary>
        [JsonPropertyName("atmosphereType")]
        public string AtmosphereType { get; set; }

        /// <summary>
        /// One astronomical unit in metres, used to convert the semi-major axis, which is taken to
        /// be in AU.
        /// </summary>
        private static long AU_TO_METERS = 149597870700L; // 149597870.7 km, now in meters

        /// <summary>
        /// Gets the semi-major axis in meters.
        /// </summary>
        public long? SemiMajorAxisInMeters
        {
            get
            {
                if (SemiMajorAxis.HasValue)
                {
                    // 1.5 AU gives about 224396806050 m. This needs a long, because an int
                    // overflows above roughly 0.014 AU.
                    double val = (double)SemiMajorAxis * AU_TO_METERS;
                    return (long)val;
                }
                // Null when the semi-major axis was absent, for example on a body with no orbit
                // value.
                return null;
            }
        }

        /// <summary>
        /// The argument of periapsis of the celestial body's orbit.
        /// </summary>
        [JsonPropertyName("argOfPeriapsis")]
        public double? ArgOfPeriapsis { get; set; }

        /// <summary>
        /// The orbital period of the celestial body in years.
        /// </summary>
        [JsonPropertyName("orbitalPeriod")]
        public double? OrbitalPeriod { get; set; }

        /// <summary>
        /// The parent celestial bodies of the celestial body.
        /// </summary>
        [JsonPropertyName("parents")]
        public List<EDSMBodyParent> Parents { get; set; }

        /// <summary>
        /// The rings surrounding the celestial body.
        /// </summary>
        [JsonPropertyName("rings")]
        public List<EDSMBodyRing> Rings { get; set; }

        /// <summary>
        /// The discovery information for the celestial body.
        /// </summary>
        [JsonPropertyName("discovery")]
        public EDSMDiscovery Discovery { get; set; }

        /// <summary>
        /// Strings, lists and Discovery are pre-filled so that fields missing from the response
        /// read as empty rather than null. Name stays null.
        /// </summary>
        public EDSMBody()
        {
            Parents = new List<EDSMBodyParent>();
            Rings = new List<EDSMBodyRing>();
            Type = string.Empty;
            SubType = string.Empty;
            TerraformingState = string.Empty;
            AtmosphereType = string.Empty;
            DistanceToArrival = 0.0;
            Discovery = new EDSMDiscovery();
        }

    }

    /// <summary>
    /// Exactly one of the three keys is expected to be set, naming the kind of parent and holding
    /// its body id.
    /// </summary>
    public class EDSMBodyParent
    {
        public int? Planet { get; set; }
        public int? Star { get; set; }
        public int? Null { get; set; }

        /// <summary>
        /// Checks Planet, then Star, then Null, returning the first one that is set. Returns -1
        /// when none is set, so -1 must not be used as a real id.
        /// </summary>
        public int GetID()
        {
            if(Planet.HasValue)
            {
                return Planet.Value;
            }

            if(Star.HasValue)
            {
                return Star.Value;
            }

            if(Null.HasValue)
            {
                return Null.Value;
            }

            return -1;
        }

        /// <summary>
        /// Uses the same order as GetID. It returns "Null" both for an explicit Null parent and
        /// when nothing is set, so the two cases cannot be told apart here.
        /// </summary>
        public string GetParentType()
        {
            if(Planet.HasValue)
            {
                return "Planet";
            }

            if(Star.HasValue)
            {
                return "Star";
            }

            return "Null";
        }
    }
}
