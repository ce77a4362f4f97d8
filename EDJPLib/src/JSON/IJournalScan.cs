using System;
using System.Linq;

namespace EDJPLib.JSON
{
    /// <summary>
    /// Shared shape of planet and star scans, so a grid can show both through one type.
    /// </summary>
    public interface IJournalScan
    {
        // NOTE: All Public Interface Items MUST be Set by the Class for use in Plugin.
        DateTime TimeStamp { get; set; } // Bubbling up to grid parent - Also always set from journal event - value not actually used for Scans - comes in via Sell Journal Event.

        // Body Information
        string BodyName { get; set; } // Bubbling up from grid parent.
        /// <summary>
        /// Measured in light-seconds from the system's arrival point.
        /// </summary>
        double DistanceFromArrivalLS { get; set; } // Bubbling up to grid parent - This will be set from Journal Event except for Edge Case Initialisation.
        double Radius { get; set; } // Bubbling up to grid parent - Radius is in Metres - This will be set from Journal Event except for Edge Case Initialisation.
        double SurfaceTemperature { get; set; } // Bubbling up to the grid

        // Orbital Features - These may not be used in deciding whether a body contains biological signals or genuses - just some useful data.
        // CAUTION: When called from status browser NOT all of these values are returned. Only a subset. Check Status Browser Extensions for Source.
        double SemiMajorAxis { get; set; }
        /// <summary>
        /// These orbital values may be zero when the scan came from the status browser, since only
        /// a subset is filled from that source.
        /// </summary>
        double Eccentricity { get; set; }
        double OrbitalInclination { get; set; }
        double Periapsis { get; set; }
        double OrbitalPeriod { get; set; }
        double RotationPeriod { get; set; }
        /// <summary>
        /// Nullable because the value can be absent; a null means it was not supplied, which is
        /// different from a tilt of zero.
        /// </summary>
        double? AxialTilt { get; set; }
        /// <summary>
        /// Null means the discovered or mapped state is unknown, as opposed to false.
        /// </summary>
        bool? WasDiscovered { get; set; }
        bool? WasMapped { get; set; }

    }
}
