/*
 * Holds an ordered list of waypoints and the index of the current destination, and reports
 * progress along them. CurrentDestination is a plain index into RouteWaypoints that nothing here
 * advances or checks, so any code that moves it must keep it inside the list.
 */
namespace EliteDangerousJournalProcessor.JSON
{
    public class Route
    {
        public List<RouteWaypoint> RouteWaypoints { get; set; }

        public int CurrentDestination { get; set; }

        public bool AutoSetNextDestination { get; set; }
 
        public Route()
        {
            RouteWaypoints = new List<RouteWaypoint>();

            CurrentDestination = 0;

            AutoSetNextDestination = true;
        }

        /// <summary>
        /// True when the current waypoint's name matches without regard to case, or when its ID64
        /// equals the given one. A waypoint without an ID64 can match by name only.
        /// </summary>
        public bool ReachedWaypoint(string theWaypoint, ulong theID64)
        {
            if ((RouteWaypoints[CurrentDestination].SystemName.ToUpper() == theWaypoint.ToUpper()) ||
                (RouteWaypoints[CurrentDestination].ID64 != null && RouteWaypoints[CurrentDestination].ID64 == theID64)) 
            {
                return true;
            }

            return false;
        }

        public string CurrentDestinationAsString()
        {
            return RouteWaypoints.Count > 0 ? RouteWaypoints[CurrentDestination].SystemName : "";
        }

        /// <summary>
        /// With CurrentDestination 1, five waypoints, and later waypoints holding 3, 1 and 2 jumps,
        /// this gives "2/5, ~6 jumps". The jump part is left out when no jumps remain.
        /// </summary>
        public string ProgressAsString()
        {
            string result=$"{CurrentDestination + 1}/{RouteWaypoints.Count}";

            int jumpsLeft = JumpsLeft;
            if (jumpsLeft > 0) 
            {
                result += $", ~{jumpsLeft} jump{(jumpsLeft == 1 ? "" : "s")}";
            }

            return result;
        }

        /// <summary>
        /// Sums Jumps for waypoints after the current one only; the current waypoint's own Jumps is
        /// not counted.
        /// </summary>
        private int JumpsLeft
        {
            get
            {
                int result = 0;

                for (int i = CurrentDestination + 1; i < RouteWaypoints.Count; i++)
                {
                    result += RouteWaypoints[i].Jumps;
                }

                return result;
            }
        }

        public bool AllWaypointsHaveCoords()
        {
            // Returns true for an empty list.
            bool result = true;

            foreach (RouteWaypoint thisWaypoint in RouteWaypoints)
            {
                if (thisWaypoint.Coords is null)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
    }
}
