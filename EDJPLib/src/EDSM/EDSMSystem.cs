using System.Collections.Generic;
using System.Text.Json.Serialization;
using System;

namespace EDJPLib.EDSM
{
    /// <summary>
    /// System record from EDSM. Coords and Bodies are created up front so a response without them
    /// still reads as an empty system.
    /// </summary>
    public class EDSMSystem : EDSMSystemBasic
    {
        /// <summary>
        /// Total number of body in system from EDSM, including stars
        /// </summary>
        [JsonPropertyName("bodyCount")]
        public int? BodyCount { get; set; }
        /// <summary>
        /// List of bodies in the system
        /// </summary>
        [JsonPropertyName("bodies")]
        public List<EDSMBody> Bodies { get; set; }

        public EDSMSystem()
        {
            // Coordinates default to a fresh Coords object, so a missing coords key cannot be told
            // apart from one with default values.
            this.Coords = new Coords();
            Bodies = new List<EDSMBody>();
        }
    }
}
