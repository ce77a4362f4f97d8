using System.Text.Json.Serialization;

namespace EDJPLib.EDAstro
{
    /// <summary>
    /// Point of interest from EDAstro. The distance from the ship is held in a private field with
    /// method accessors rather than a property.
    /// </summary>
    public class EDAstroPOI
    {
        /// <summary>
        /// Link used to search for the system in the galaxy map.
        /// </summary>
        [JsonPropertyName("galMapSearch")]
        public string GalMapSearch { get; set; }

        /// <summary>
        /// Link the the EDAstro generated POI/system description page.
        /// </summary>
        [JsonPropertyName("poiUrl")]
        public string PoiUrl { get; set; }

        /// <summary>
        /// Name of system
        /// </summary>
        [JsonPropertyName("name")]
        public string Name { get; set; }

        /// <summary>
        /// Coordinates of the System.
        /// </summary>
        [JsonPropertyName("coordinates")]
        public double[] Coordinates { get; set; }

        /// <summary>
        /// Ratings of the POI (Points of Interest) given by the Elite Dangerous community.
        /// </summary>
        [JsonPropertyName("rating")]
        public double Rating { get; set; }

        /// <summary>
        /// Curation of the POI (Points of Interest).
        /// </summary>
        [JsonPropertyName("curation")]
        public double Curation { get; set; }

        /// <summary>
        /// Points of Interest review score - 0% - 100%
        /// </summary>
        [JsonPropertyName("avgStars")]
        public double AvgStars { get; set; }

        /// <summary>
        /// Total number of votes
        /// </summary>
        [JsonPropertyName("votes")]
        public int Votes { get; set; }

        /// <summary>
        /// If the POI is deemed rare.
        /// </summary>
        [JsonPropertyName("rare")]
        public bool Rare { get; set; }

        /// <summary>
        /// The ID code for the POI 
        /// </summary>
        [JsonPropertyName("categoryId")]
        public int CategoryId { get; set; }

        /// <summary>
        /// The Category of the POI
        /// </summary>
        [JsonPropertyName("type")]
        public string Category { get; set; }

        /// <summary>
        /// Current distance calculated from the current ship location.
        /// </summary>
        /// <returns>The distance in LightYears from the current ship location.</returns>
        public double CurrentDistance()
        {
            // Returns 0 until the setter overload has been called.
            return _currentdistance;
        }

        /// <summary>
        /// Sets the distance calculated from the current ship location.
        /// </summary>
        /// <param name="theDist">The distance in LightYears from the current ship location.</param>
        public void CurrentDistance(double theDist)
        {
            // Overload that stores the distance. Because this is a method and not a property, the
            // value is never serialised and is never read from JSON.
            _currentdistance = theDist;
        }

        /// <summary>
        /// Default 0 means no distance has been set yet.
        /// </summary>
        private double _currentdistance = default;
    }
}
