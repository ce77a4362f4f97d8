/*
 * Stores a route file name, its FSDRouteMode and the last waypoint name. The constructor starts
 * with mode None and empty strings rather than nulls.
 */
using EDJPLib.JSON;

namespace EliteDangerousJournalProcessor.JSON
{
    public enum FSDRouteMode
    {
        None,
        BoxelSurvey,
        FollowRoute
    }

    public class FSDRoute
    {
        public string Filename { get; set; }

        public FSDRouteMode RouteMode { get; set; }

        public string LastWaypoint { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public FSDRoute() 
        { 
            RouteMode = FSDRouteMode.None;
            Filename = String.Empty;
            LastWaypoint = String.Empty;
        }

    }

}
