using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor;

/// <summary>
/// Puts the waypoints of a route into a short visiting order with LKSolver. The order always
/// starts at the start waypoint. An end of -1 means any end (an open path), an end equal to the
/// start means a round trip (a closed tour, the start is listed again at the end), any other end
/// is kept last. Every waypoint needs coordinates.
/// </summary>
public class RouteOptimizer
{
    private readonly Route _route;
    private readonly int _start;
    private readonly int _end;
    private double _jumpRange;
    private double _densityPercent;

    /// <summary>
    /// Length of the last optimized order: light years, or jumps once SetModeFSDRange was called.
    /// </summary>
    public double Distance { get; private set; }

    public RouteOptimizer(Route theRoute, int theStart, int theEnd)
    {
        _route = theRoute;
        _start = theStart;
        _end = theEnd;
    }

    /// <summary>
    /// Counts the distance in jumps. Stars are seldom found at the full range, so a jump covers
    /// the range times the density percent (98 = 98% of the range); a leg takes that many jumps,
    /// rounded up. The order is still chosen by distance, as a leg's jumps grow with its length.
    /// </summary>
    public void SetModeFSDRange(double theJumpRange, double theDensityPercent)
    {
        _jumpRange = theJumpRange;
        _densityPercent = theDensityPercent;
    }

    /// <summary>
    /// Indexes into the route's waypoints in the new order, and sets Distance.
    /// </summary>
    public List<int> GetOptimizedList()
    {
        var solver = new LKSolver(_route);
        var (order, _) = _end < 0 ? solver.Solve(_start, null, closed: false) : solver.Solve(_start, _end);
        if (_end == _start)
        {
            order.Add(_start);
        }

        Distance = 0;
        for (var i = 0; i < order.Count - 1; i++)
        {
            var leg = _route.RouteWaypoints[order[i]].Coords.DistanceTo(_route.RouteWaypoints[order[i + 1]].Coords);
            Distance += _jumpRange > 0 ? Math.Ceiling(leg / (_jumpRange * _densityPercent / 100.0)) : leg;
        }

        return order;
    }
}
