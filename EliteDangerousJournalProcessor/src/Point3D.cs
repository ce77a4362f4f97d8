namespace EliteDangerousJournalProcessor;

/// <summary>
/// A position in light years, as LKSolver takes its waypoints.
/// </summary>
public readonly struct Point3D
{
    public double X { get; }
    public double Y { get; }
    public double Z { get; }

    public Point3D(double theX, double theY, double theZ)
    {
        X = theX;
        Y = theY;
        Z = theZ;
    }
}
