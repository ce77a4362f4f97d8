/*
 * Holds scan fields common to all bodies: name, arrival distance, radius, temperature, orbital
 * elements, parents and rings. Nullable members stay null when the JSON omits them. The system
 * controller returns a bare instance of this class for unknown keys.
 */
using System;
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalScanBase : IJournalScan
    {
        [JsonPropertyName("timestamp")]
        public DateTime TimeStamp { get; set; }

        public string BodyName { get; set; }

        public double DistanceFromArrivalLS { get; set; }

        public double Radius { get; set; }

        public double SurfaceTemperature { get; set; }
        public double SemiMajorAxis { get; set; }
        public double Eccentricity { get; set; }

        public double OrbitalInclination { get; set; }

        public double Periapsis { get; set; }

        public double OrbitalPeriod { get; set; }

        public double RotationPeriod { get; set; }
        public double? AxialTilt { get; set; }
        public bool? WasDiscovered { get; set; }
        public bool? WasMapped { get; set; }
        public int? BodyID { get; set; }
        public List<JournalScanParent> Parents { get; set; }

        public List<JournalScanRing> Rings { get; set; }
        public UInt64? SystemAddress { get; set; }

        /// <summary>
        /// Creates empty Parents and Rings lists. Nothing else in the class sets them, so they stay
        /// null until this runs or the JSON fills them.
        /// </summary>
        public void Initialise()
        {
            Parents = new List<JournalScanParent>();
            Rings = new List<JournalScanRing>();
        }
    }
}
