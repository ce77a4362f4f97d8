/*
 * Finds a short visiting order over 3D points as a travelling-salesman heuristic. Distances are
 * computed once into a DistanceMatrix. Solve then runs several seeded starts in parallel. Each
 * start builds a randomized nearest-neighbour tour, then applies segment-reversal moves from
 * TryLKMove, built by ApplySimpleReconnection and TwoOptRebuild, until a pass finds no gain. Tours
 * are lists of point indices scored by TourLength, and optional forced start and end indices are
 * kept through construction, moves and the final result.
 */
using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor;

public sealed class LKSolver
{
    private readonly IList<Point3D> points;       // your waypoints
    private readonly DistanceMatrix dmat;        // precomputed distances
    private readonly int n;

    /// <summary>
    /// Tuning values; Solve overwrites any whose argument is passed, so those overrides stay on the
    /// instance for later calls.
    /// </summary>
    public int CandidateCount { get; set; } = 20;
    public int MaxIterPerStart { get; set; } = 1500;
    public int MaxKOpt { get; set; } = 6;
    public int NumStarts { get; set; } = 8;
    public int ParallelStarts { get; set; } = Environment.ProcessorCount;
    public int RandomSeed { get; set; } = Environment.TickCount;
    public bool UseClosedTourDefault { get; set; } = true;

    public LKSolver(IList<Point3D> points)
    {
        this.points = points;
        n = points.Count;
        dmat = new DistanceMatrix(points);
    }

    /// <summary>
    /// Tour indices match the order of route.RouteWaypoints, since points are added in that order.
    /// </summary>
    public LKSolver(Route route)
    {
        points = [];
        foreach (var waypoint in route.RouteWaypoints)
        {
            points.Add(new Point3D(waypoint.Coords.X, waypoint.Coords.Y, waypoint.Coords.Z));
        }

        n = points.Count;
        dmat = new DistanceMatrix(points);
    }

    /// <summary>
    /// Solve TSP with optional forced start/end indices and highly parallelised execution.
    /// </summary>
    public (List<int> tour, double length) Solve(
        int? startIndex = null,
        int? endIndex = null,
        bool? closed = null,
        int? numStarts = null,
        int? parallelStarts = null,
        int? candidateCount = null,
        int? maxIterPerStart = null,
        int? maxKOpt = null,
        int? randomSeed = null)
    {
        // Clamps overrides to at least 1 (MaxKOpt to at least 2); a passed ParallelStarts is also
        // capped by NumStarts.
        if (numStarts != null) NumStarts = Math.Max(1, numStarts.Value);
        if (parallelStarts != null) ParallelStarts = Math.Max(1, Math.Min(parallelStarts.Value, NumStarts));
        if (candidateCount != null) CandidateCount = Math.Max(1, candidateCount.Value);
        if (maxIterPerStart != null) MaxIterPerStart = Math.Max(1, maxIterPerStart.Value);
        if (maxKOpt != null) MaxKOpt = Math.Max(2, maxKOpt.Value);
        if (randomSeed != null) RandomSeed = randomSeed.Value;

        // An explicit closed flag wins; otherwise a given end makes the tour closed only when it
        // equals the start (start 0, end 0 gives a loop; start 0, end 5 an open path), and with no
        // end the default applies.
        var closedTour = closed ?? (endIndex != null ? endIndex == startIndex : UseClosedTourDefault);

        var forcedStart = startIndex ?? -1;
        var forcedEnd = endIndex ?? -1;

        var candidates = BuildCandidateLists(dmat, CandidateCount);

        List<int>? globalBestTour = null;
        var globalBestLen = double.PositiveInfinity;
        var bestLock = new object();

        var startIndexes = Enumerable.Range(0, NumStarts).ToArray();
        var po = new ParallelOptions { MaxDegreeOfParallelism = ParallelStarts };

        Parallel.ForEach(startIndexes, po, startIdx =>
        {
            // Deterministic seed per start; RandomSeed 7 and start 2 give 7*31+2*101 = 419.
            var localRnd = new Random(RandomSeed * 31 + startIdx * 101);

            var currentTour = BuildInitialTour(localRnd, forcedStart, forcedEnd, closedTour);
            var currentLen = TourLength(currentTour, closedTour);

            var iter = 0;
            var improved = true;

            // One iteration is a pass over all positions in shuffled order; a start stops after
            // MaxIterPerStart passes or after the first pass that accepts no move.
            while (iter++ < MaxIterPerStart && improved)
            {
                improved = false;
                var orderPositions = Enumerable.Range(0, n).OrderBy(_ => localRnd.Next()).ToArray();

                foreach (var pos in orderPositions)
                {
                    // Positions holding the forced start, or the forced end of an open tour, never
                    // begin a move.
                    if (forcedStart >= 0 && currentTour[pos] == forcedStart)
                    {
                        continue;
                    }

                    if (forcedEnd >= 0 && !closedTour && currentTour[pos] == forcedEnd)
                    {
                        continue;
                    }

                    // On success currentTour is rewritten in place and gain is an exact length
                    // difference, so currentLen keeps matching the tour.
                    if (TryLKMove(currentTour, pos, candidates, closedTour, forcedStart, forcedEnd, out var gain))
                    {
                        if (gain > 1e-12)
                        {
                            currentLen -= gain;
                            improved = true;
                        }
                    }
                }
            }

            // Keeps the strict minimum under the lock, copying the list because currentTour stays
            // with this start.
            lock (bestLock)
            {
                if (currentLen < globalBestLen)
                {
                    globalBestLen = currentLen;
                    globalBestTour = [..currentTour];
                }
            }
        });

        if (globalBestTour == null)
        {
            throw new InvalidOperationException("Solver failed to produce a tour.");
        }

        // Rotates so the forced start comes first; [3,0,1,2] with start 0 becomes [0,1,2,3].
        if (forcedStart >= 0 && globalBestTour[0] != forcedStart)
        {
            var idx = globalBestTour.IndexOf(forcedStart);
            if (idx >= 0)
            {
                var rotated = new List<int>(globalBestTour.Count);
                rotated.AddRange(globalBestTour.Skip(idx));
                rotated.AddRange(globalBestTour.Take(idx));
                globalBestTour = rotated;
            }
        }

        // For an open tour, a forced end found elsewhere is moved to the last slot; the returned
        // length is the one tracked during search.
        if (!closedTour && forcedEnd >= 0)
        {
            if (globalBestTour[^1] != forcedEnd && globalBestTour.Contains(forcedEnd))
            {
                globalBestTour.Remove(forcedEnd);
                globalBestTour.Add(forcedEnd);
            }
        }

        return (globalBestTour, globalBestLen);
    }

    /// <summary>
    /// For each node, its min(k, N-1) nearest other nodes, closest first; TryLKMove only tries
    /// these as new neighbours, which bounds the work per position.
    /// </summary>
    private static int[][] BuildCandidateLists(DistanceMatrix dm, int k)
    {
        var N = dm.N;
        var res = new int[N][];
        for (var i = 0; i < N; i++)
        {
            res[i] = Enumerable.Range(0, N)
                .Where(j => j != i)
                .OrderBy(j => dm.Dist[i, j])
                .Take(Math.Min(k, N - 1)).ToArray();
        }

        return res;
    }

    /// <summary>
    /// From the forced or a random first node, each step picks uniformly among the up to six
    /// nearest unvisited nodes; n-i nodes remain at step i, so the choice is never empty.
    /// </summary>
    private List<int> BuildInitialTour(Random rnd, int forcedStart, int forcedEnd, bool closedTour)
    {
        var visited = new bool[n];
        var tour = new List<int>(n);
        var first = forcedStart >= 0 ? forcedStart : rnd.Next(n);
        tour.Add(first);
        visited[first] = true;

        for (var i = 1; i < n; i++)
        {
            var last = tour[^1];
            var candidates = Enumerable.Range(0, n).Where(x => !visited[x]).OrderBy(x => dmat.Dist[last, x])
                .Take(Math.Min(6, n - i)).ToArray();
            var pick = candidates[rnd.Next(candidates.Length)];
            visited[pick] = true;
            tour.Add(pick);
        }
 
        if (!closedTour && forcedEnd >= 0)
        {
            if (tour[^1] != forcedEnd)
            {
                if (tour.Contains(forcedEnd))
                {
                    tour.Remove(forcedEnd);
                    tour.Add(forcedEnd);
                }
                else
                {
                    tour[^1] = forcedEnd;
                }
            }
        }
        return tour;
    }

    /// <summary>
    /// Tries moves that break the edge from tour[pos] to its successor. For each near neighbour t3
    /// of that successor and each offset k up to MaxKOpt, a cheap estimate filters the move, then
    /// the rebuilt tour is scored by full length. The best strictly improving tour that keeps the
    /// forced start at index 0, and the forced end last on open tours, replaces the list's
    /// contents, and totalGain is its length drop.
    /// </summary>
    private bool TryLKMove(List<int> tour, int pos, int[][] candidates, bool closedTour, int forcedStart, int forcedEnd, out double totalGain)
    {
        totalGain = 0.0;
        int N = tour.Count;
        // best gain and candidate move are local to this call (re-entrancy safe for parallel starts)
        double bestGain = 0.0;
        List<int>? bestMoveTour = null;

        int t1 = tour[pos];
        int t2 = tour[(pos + 1) % N];

        foreach (var t3 in candidates[t2])
        {
            if (t3 == t1 || t3 == t2) continue;
            int posX = tour.IndexOf(t3);
            int posXp1 = (posX + 1) % N;
            // Skips t3 when it or its successor sits at pos or pos+1, where the reversals would
            // overlap the broken edge.
            if (posX == pos || posX == ((pos + 1) % N) || posXp1 == pos || posXp1 == ((pos + 1) % N)) continue;

            for (var k = 1; k <= MaxKOpt; k++)
            {
                int segStart = (pos + k) % N;
                var t4 = tour[segStart];
                var t5 = tour[(segStart + 1) % N];

                var removedEdgeSum = dmat.Dist[t1, t2] + dmat.Dist[t4, t5];
                var addedEdgeSum = dmat.Dist[t1, t3] + dmat.Dist[t2, t5];
                var instantGain = removedEdgeSum - addedEdgeSum;
                // The negated comparison also rejects NaN; only a positive estimate leads to the
                // costly rebuild.
                if (!(instantGain > 1e-12)) continue;

                var candidateTour = ApplySimpleReconnection(tour, pos, posX, segStart);
                if (forcedStart >= 0 && candidateTour[0] != forcedStart) continue;
                if (!closedTour && forcedEnd >= 0 && candidateTour[^1] != forcedEnd) continue;

                // Exact gain from two full length sums under the caller's open or closed measure,
                // not the estimate.
                var lenBefore = TourLength(tour, closedTour);
                var lenAfter = TourLength(candidateTour, closedTour);
                var realGain = lenBefore - lenAfter;

                if (realGain > bestGain + 1e-12)
                {
                    bestGain = realGain;
                    bestMoveTour = candidateTour;
                }
            }
        }

        if (bestMoveTour != null)
        {
            tour.Clear();
            tour.AddRange(bestMoveTour);
            totalGain = bestGain;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds three variants and returns the one shortest as a closed loop: reverse positions
    /// pos+1..posX, reverse posX+1..segEnd, or both reversals applied in turn. Positions may wrap
    /// past the end, which TwoOptRebuild handles.
    /// </summary>
    private List<int> ApplySimpleReconnection(List<int> tour, int pos, int posX, int segEnd)
    {
        var N = tour.Count;
        var option = new List<List<int>>(3)
        {
            TwoOptRebuild(tour, (pos + 1) % N, posX)
        };
        var segStart = (pos + 1) % N; 
        var otherSeg = (posX + 1) % N;
        option.Add(TwoOptRebuild(tour, otherSeg, segEnd));
        var Combined = TwoOptRebuild(tour, segStart, posX);
        Combined = TwoOptRebuild(Combined, (posX + 1) % N, segEnd);
        option.Add(Combined);
        // closed length of each candidate, pick the shortest
        double bestLen = double.PositiveInfinity;
        List<int>? bestTour = null;
        foreach (var candidateTour in option)
        {
            double len = TourLength(candidateTour, true);
            if (len < bestLen)
            {
                bestLen = len;
                bestTour = candidateTour;
            }
        }

        return bestTour ?? [..tour];
    }

    /// <summary>
    /// Returns a new list with positions a through b reversed, wrapping when a &gt; b. Example:
    /// [0,1,2,3,4], a=3, b=1 rotates to [3,4,0,1,2], reverses the first b+n-a+1 = 4 to get
    /// [1,0,4,3,2], then rotates back by n-a = 2 to get [4,3,2,1,0].
    /// </summary>
    private List<int> TwoOptRebuild(List<int> tour, int a, int b)
    {
        var n = tour.Count;
        a = (a % n + n) % n;
        b = (b % n + n) % n;

        List<int> result;
        if (a <= b)
        {
            result = new List<int>(n);
            result.AddRange(tour.Take(a));
            result.AddRange(tour.Skip(a).Take(b - a + 1).Reverse());
            result.AddRange(tour.Skip(b + 1));
            return result;
        }
        result = new List<int>(n);
        result.AddRange(tour.Skip(a));
        result.AddRange(tour.Take(a));
        var endInTwo = b + n - a;
        var seg = new List<int>();
        seg.AddRange(result.Take(endInTwo + 1).Reverse());
        seg.AddRange(result.Skip(endInTwo + 1));
        var rebuilt = new List<int>(n);
        rebuilt.AddRange(seg.Skip(n - a));
        rebuilt.AddRange(seg.Take(n - a));
        return rebuilt;
    }

    /// <summary>
    /// Sum of consecutive edges; closed adds the edge from the last node back to the first.
    /// </summary>
    private double TourLength(IList<int> tour, bool closed)
    {
        double sum = 0;
        for (var i = 0; i < tour.Count - 1; i++)
        {
            sum += dmat.Dist[tour[i], tour[i + 1]];
        }
        if (closed) sum += dmat.Dist[tour[^1], tour[0]];
        return sum;
    }
}
