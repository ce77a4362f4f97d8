/*
 * Models a navigation route as an array of systems, each with an address, name, position and star
 * class. Route and most fields are nullable, so callers must check them.
 */
using System;
using System.Text.Json.Serialization;
using System.Text.Json;
using EDJPLib;

namespace EDJPLib.JSON
{
    public class NavRoute
    {
        [JsonPropertyName("Route")]
        public NavRouteSystem[]? Route { get; set; }
    }

    public class NavRouteSystem
    {
        [JsonPropertyName("SystemAddress")]
        public UInt64 SystemAddress { get; set; }
        [JsonPropertyName("StarSystem")]
        public string? StarSystem { get; set; }
        /// <summary>
        /// No array length is enforced on StarPos here.
        /// </summary>
        [JsonPropertyName("StarPos")]
        public double[]? StarPos { get; set; }
        [JsonPropertyName("StarClass")]
        public string? StarClass { get; set; }
    }
}
