namespace EliteDangerousJournalProcessor;

/// <summary>
/// Straight-line distances between every pair of points, worked out once. Dist[i, j] is the
/// distance from points[i] to points[j]; N is the number of points.
/// </summary>
public sealed class DistanceMatrix
{
    public int N { get; }
    public double[,] Dist { get; }

    public DistanceMatrix(IList<Point3D> thePoints)
    {
        N = thePoints.Count;
        Dist = new double[N, N];
        for (var i = 0; i < N; i++)
        {
            for (var j = i + 1; j < N; j++)
            {
                var dx = thePoints[i].X - thePoints[j].X;
                var dy = thePoints[i].Y - thePoints[j].Y;
                var dz = thePoints[i].Z - thePoints[j].Z;
                Dist[i, j] = Dist[j, i] = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
        }
    }
}
