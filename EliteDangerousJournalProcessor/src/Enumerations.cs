/*
 * Declares three enumerations for waypoint size, waypoint style and route plotter state. Each uses
 * the default numbering from zero, so Small, Circle and Idle are 0.
 */
namespace EliteDangerousJournalProcessor
{
    public enum MapWaypointSize
    {
        Small,
        Medium,
        Large
    }

    public enum MapWaypointStyle
    {
        Circle,
        CrossX,
        CrossT,
        Dot
    }

    public enum NavRoutePlotterStatus
    {
        Idle,
        WaitingForGalmap,
        CollectSystemsSelect,
        CollectSystemsPlotRoute
    }

}
