using System.Drawing;
using System.Reflection;
using EDJPLib;
using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor.Tests;

public class RouteTests
{
    private static Route MakeRoute(params double[][] thePositions)
    {
        var route = new Route();
        for (var i = 0; i < thePositions.Length; i++)
        {
            route.RouteWaypoints.Add(new RouteWaypoint("WP" + i, null, new Coords(thePositions[i]), 0));
        }
        return route;
    }

    private static double Length(Route theRoute, IList<int> theOrder)
    {
        double sum = 0;
        for (var i = 0; i < theOrder.Count - 1; i++)
        {
            sum += theRoute.RouteWaypoints[theOrder[i]].Coords.DistanceTo(theRoute.RouteWaypoints[theOrder[i + 1]].Coords);
        }
        return sum;
    }

    [Theory]
    [InlineData(-1)] // any end: open path
    [InlineData(7)]  // fixed end
    [InlineData(0)]  // end == start: round trip
    public void OptimizedOrderKeepsItsEndsVisitsEachWaypointOnceAndIsNoLonger(int theEnd)
    {
        // Waypoints zigzag along a line, so the input order is long; the last one lies inside,
        // so an open path from the first would not end there.
        var xs = new double[] { 0, 60, 10, 50, 20, 70, 30, 40 };
        var route = MakeRoute(xs.Select(x => new[] { x, x % 20, 5.0 }).ToArray());
        var input = Enumerable.Range(0, xs.Length).ToList();
        if (theEnd == 0)
        {
            input.Add(0);
        }

        var optimizer = new RouteOptimizer(route, 0, theEnd);
        var order = optimizer.GetOptimizedList();

        Assert.Equal(0, order.First());
        if (theEnd >= 0)
        {
            Assert.Equal(theEnd, order.Last());
        }
        Assert.Equal(input.Take(xs.Length), order.Take(xs.Length).OrderBy(i => i));
        Assert.Equal(input.Count, order.Count);
        Assert.Equal(Length(route, order), optimizer.Distance, 6);
        Assert.True(optimizer.Distance <= Length(route, input) + 1e-9);
    }

    [Fact]
    public void FSDModeCountsJumpsForTheRangeAndDensity()
    {
        // Legs of 20 and 25 ly at 10 ly range and 90% density (9 ly a jump): 3 + 3 jumps.
        var route = MakeRoute(new[] { 0.0, 0, 0 }, new[] { 20.0, 0, 0 }, new[] { 45.0, 0, 0 });
        var optimizer = new RouteOptimizer(route, 0, 2);
        optimizer.SetModeFSDRange(10, 90);

        Assert.Equal(new List<int> { 0, 1, 2 }, optimizer.GetOptimizedList());
        Assert.Equal(6, optimizer.Distance);
    }

    /// <summary>
    /// Calls one of FormMakeMap's private drawing helpers, as btnMakeMap_Click does. The click
    /// itself reads the images from the entry assembly, which under the test runner is not the
    /// program.
    /// </summary>
    private static void Draw(FormMakeMap theForm, string theName, params object[] theArgs)
    {
        typeof(FormMakeMap).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
            .Single(m => m.Name == theName && m.GetParameters().Length == theArgs.Length)
            .Invoke(theForm, theArgs);
    }

    [Fact]
    public void MapOfARouteHasTheWaypointColourAtTheWaypointPixel()
    {
        var opts = new MapOptions
        {
            Route = MakeRoute(new[] { 0.0, 0, 0 }, new[] { 4500.0, 10, -4500 }),
            WaypointStyle = MapWaypointStyle.Circle,
            WaypointSize = MapWaypointSize.Medium,
            WaypointColor = Color.LawnGreen,
            LineWidth = 1,
            LineColor = Color.White
        };
        using var form = new FormMakeMap();
        using var image = new Bitmap(typeof(FormMakeMap).Assembly
            .GetManifestResourceStream("EliteDangerousJournalProcessor.Resources.galaxy-edjp.png"));
        using (var g = Graphics.FromImage(image))
        {
            var wps = opts.Route.RouteWaypoints;
            Draw(form, "DrawLine", g, new Pen(opts.LineColor, opts.LineWidth), wps[0].Coords, wps[1].Coords);
            foreach (var wp in wps)
            {
                Draw(form, "DrawFilledCircle", g, new SolidBrush(opts.WaypointColor), wp.Coords.X, wp.Coords.Z, opts.WaypointSize);
            }
        }

        // 45 ly a pixel, Sol at pixel (1000, 1555): x 4500, z -4500 is pixel (1100, 1655).
        Assert.Equal(new Size(2000, 2000), image.Size);
        Assert.Equal(Color.LawnGreen.ToArgb(), image.GetPixel(1100, 1655).ToArgb());
    }
}
