/*
 * One route stop: system name, optional ID64 and coordinates, notes and a jump count. Every
 * constructor sets Notes to an empty string, and the parameterless one leaves SystemName, Coords
 * and ID64 null. Route.AllWaypointsHaveCoords treats a null Coords as missing, and a null ID64
 * leaves Route.ReachedWaypoint matching by name.
 */
using EDJPLib;

namespace EliteDangerousJournalProcessor.JSON
{
    public class RouteWaypoint
    {
        public string SystemName { get; set; }

        public ulong? ID64 { get; set; }

        public Coords Coords { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Route.JumpsLeft sums this for waypoints after the current one.
        /// </summary>
        public int Jumps { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public RouteWaypoint() 
        { 
            Coords = null;
            ID64 = null;
            Notes = String.Empty;
            Jumps = 0;
        }

        public RouteWaypoint(string theSystem, ulong? theID64, Coords theCoords, int jumps) 
        {
            SystemName = theSystem;
            ID64 = theID64;
            Coords = theCoords;
            Notes = String.Empty;
            Jumps = jumps;
        }

        public RouteWaypoint(string theSystem, ulong? theID64, Coords theCoords, string theNotes, int jumps)
        {
            SystemName = theSystem;
            ID64 = theID64;
            Coords = theCoords;
            Notes = theNotes;
            Jumps = jumps;
        }
    }

}
