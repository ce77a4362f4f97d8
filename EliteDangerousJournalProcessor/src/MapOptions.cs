using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor;

/// <summary>
/// One route added to Make A Map, with the way it is drawn. Name is the text shown in the list of
/// routes.
/// </summary>
public class MapOptions
{
    public Route Route { get; set; }
    public MapWaypointStyle WaypointStyle { get; set; }
    public MapWaypointSize WaypointSize { get; set; }
    public Color WaypointColor { get; set; }

    /// <summary>
    /// Pen width in pixels; 0 draws no lines between waypoints.
    /// </summary>
    public int LineWidth { get; set; }

    public Color LineColor { get; set; }
    public bool AddSystemName { get; set; }
    public Font SystemNameFont { get; set; }
    public Color SystemNameColor { get; set; }
    public string Name { get; set; }
}
