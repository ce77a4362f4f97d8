/*
 * Holds planet scan fields on top of the shared JournalScanBase members and converts stored
 * surface gravity and pressure into Earth gravities and atmospheres. The constructor calls
 * Initialise before its own assignments.
 */
using System.Collections.Generic;
using EDJPLib.EDSM;

namespace EDJPLib.JSON
{
    public class JournalScanPlanet : JournalScanBase, IJournalScan
    {
        const double GRAVITY = 9.80665; // 1 g in m/s^2
        const double PA_IN_ATM = 101325.0; // Pascals in one atmosphere

        public bool TidalLock { get; set; }
        public string TerraformState { get; set; }
        public string PlanetClass { get; set; }
        public string Atmosphere { get; set; }
        public string AtmosphereType { get; set; } // This will be set via code - not actual data
        public string Volcanism { get; set; }
        public double MassEM { get; set; }
        public double SurfaceGravity { get; set; } // in m/s^2
        public double SurfacePressure { get; set; } // in Pa
        public bool Landable { get; set; }
        public Dictionary<string, double> Composition { get; set; }
        public List<JournalScanNamePercentPair> AtmosphereComposition { get; set; }
        public int? NumVolcanicSites { get; set; }
        public int? NumBiologicalSites { get; set; }
        public bool HasMapped { get; set; }
        public bool HasMappedWithEfficiency { get; set; }
        public bool IsOdyssey { get; set; }

        public JournalScanPlanet()
        {
            // Initialise runs first, so the collection and flag values set below take effect after
            // it.
            Initialise();
            Composition = new Dictionary<string, double>();
            AtmosphereComposition = new List<JournalScanNamePercentPair>();
            AtmosphereType = string.Empty; // never will be populated from a journal event but will be from EDSM data.
            HasMapped = false;
            HasMappedWithEfficiency = false;
            IsOdyssey = false;
        }

        public double EarthGravity()
        {
            // Divides by standard gravity. For example, 19.6133 m/s^2 gives 2.0 g, and an unset
            // gravity of 0 gives 0.
            return SurfaceGravity / GRAVITY;
        }

        public double PressureAsAtmospheres()
        {
            // Divides by one standard atmosphere. For example, 202650 Pa gives 2.0 atm, and a body
            // with no atmosphere reports 0.
            return SurfacePressure / PA_IN_ATM;
        }
    }
}
