/*
 * Each test builds a MainWindow over a journal whose only jump is to Sol, drives the routing
 * buttons and forms, and reads back the route files in the commander's folder, the mode text and
 * the clipboard. Follow writes a route of one jump per waypoint and starts it through the Follow
 * Route window, so tests begin from a known route and position. The mode text reads "Navigating
 * [name] (i/n, ~j jumps)", where j counts the jumps of the waypoints after the current one.
 * Culture changes and file locks are scoped with try/finally or using so that they end with the
 * step that needs them.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text.Json;
using System.Windows.Forms;
using EDJPLib;
using EliteDangerousJournalProcessor.JSON;

using static EliteDangerousJournalProcessor.Tests.UI;

namespace EliteDangerousJournalProcessor.Tests;

/// <summary>
/// The main window's routing jobs: the waypoint and System Clipboard rows, Make Route, Optimize,
/// Follow Route and Neutron Route, clicked as a user clicks them.
/// </summary>
[Collection("services")]
public class RoutingTests
{
    static readonly string[] Journal =
    {
        "{\"timestamp\":\"2024-05-01T10:00:00Z\",\"event\":\"Fileheader\",\"part\":1,\"Odyssey\":true,\"gameversion\":\"4.0.0.1800\",\"build\":\"r300000/r0 \"}",
        "{\"timestamp\":\"2024-05-01T10:00:01Z\",\"event\":\"LoadGame\",\"FID\":\"F1234567\",\"Commander\":\"Jameson\",\"Odyssey\":true}",
        "{\"timestamp\":\"2024-05-01T10:01:00Z\",\"event\":\"FSDJump\",\"StarSystem\":\"Sol\",\"SystemAddress\":10477373803,\"StarPos\":[0.0,0.0,0.0]}",
    };

    /// <summary>
    /// Route files live in a folder named after the FID from the journal's LoadGame.
    /// </summary>
    static string RouteFile(MainWindow theMain, string theName) => Path.Combine(theMain.Data, "F1234567", theName);

    static Route ReadRoute(string theFile) => JsonSerializer.Deserialize<Route>(File.ReadAllText(theFile))!;

    /// <summary>
    /// Writes a route of the given waypoints (one jump each) to the default route file and follows
    /// it from the given waypoint through the Follow Route window.
    /// </summary>
    static void Follow(MainWindow theMain, int theStart, params string[] theWaypoints)
    {
        // Each waypoint has no ID64 and no coordinates and counts one jump, which makes the jump
        // counts in the mode text easy to trace.
        Route route = new Route();
        foreach (string name in theWaypoints)
            route.RouteWaypoints.Add(new RouteWaypoint(name, null, null, 1));
        File.WriteAllText(RouteFile(theMain, "default.route"), JsonSerializer.Serialize(route));

        Click(theMain.Form, "btnFollowRoute");
        FormFollowRoute form = Opened<FormFollowRoute>();
        // Opens default.route, picks the starting index, and requires auto-next to be on by
        // default, which the live-jump test relies on.
        Click(form, "btnOpenRoute");
        ((ComboBox)Find(form, "cboxWaypoints")).SelectedIndex = theStart;
        Assert.True(((CheckBox)Find(form, "checkAutoNext")).Checked);
        Click(form, "btnFollow");
        // Following closes the window; waiting for disposal ensures the route is active before the
        // caller checks anything.
        WaitFor(() => form.IsDisposed);
    }

    [Fact]
    public void WaypointRowStepsCopiesAndStopsTheFollowedRoute()
    {
        using var main = new MainWindow(null, Journal).Start();
        Follow(main, 0, "Alpha", "Beta", "Gamma");
        Assert.Equal("Alpha", main.Clipboard);

        // Next moves to Beta, copies it, and saves CurrentDestination 1: at Beta (2/3) only Gamma
        // remains, so ~1 jump, while at Alpha (1/3) Beta and Gamma remain, so ~2 jumps.
        Click(main.Form, "btnWaypointNext");
        Assert.Equal("Navigating [Beta] (2/3, ~1 jump)", main.Text("txtMode"));
        Assert.Equal("Beta", main.Clipboard);
        Assert.Equal(1, ReadRoute(RouteFile(main, "default.route")).CurrentDestination);

        // Back twice: the second click, at the first waypoint, leaves it there.
        Click(main.Form, "btnWaypointBack");
        Click(main.Form, "btnWaypointBack");
        Assert.Equal("Navigating [Alpha] (1/3, ~2 jumps)", main.Text("txtMode"));

        // btnCopySystem first puts Sol on the clipboard, so Alpha afterwards can only have come
        // from btnCopyWaypoint.
        Click(main.Form, "btnCopySystem");
        Click(main.Form, "btnCopyWaypoint");
        Assert.Equal("Alpha", main.Clipboard);

        // Stopped, there is no waypoint to copy.
        Click(main.Form, "btnStopRouting");
        Assert.Equal("None", main.Text("txtMode"));
        // With routing stopped, btnCopyWaypoint copies nothing and Sol stays on the clipboard.
        Click(main.Form, "btnCopySystem");
        Click(main.Form, "btnCopyWaypoint");
        Assert.Equal("Sol", main.Clipboard);
    }

    [Fact]
    public void AnUnreadableHelperFileLeavesNoRoutingMode()
    {
        // A lone "{" in router.jsonl must not stop the start; the mode simply stays None.
        using var main = new MainWindow(cfg => File.WriteAllText(
            Path.Combine(Directory.CreateDirectory(Path.Combine(Globals.DataLocation, "F1234567")).FullName, "router.jsonl"), "{"), Journal).Start();
        Assert.Equal("None", main.Text("txtMode"));
    }

    [Fact]
    public void SystemClipboardRowStepsCopiesCopiesAllAndClearsTheImportedSystems()
    {
        using var main = new MainWindow(null, Journal).Start();
        Click(main.Form, "btnImportSystems");
        FormSysClipboard import = Opened<FormSysClipboard>();
        // The blank line is dropped and the spaces around Beta are trimmed, leaving three systems.
        Find(import, "txtSystems").Text = "Alpha\r\n  Beta \r\n\r\nGamma\r\n";
        Click(import, "btnImport");
        Assert.Equal("Alpha (1/3)", main.Text("txtSysClipboard"));

        Click(main.Form, "btnSysClipboardNext");
        Assert.Equal("Beta (2/3)", main.Text("txtSysClipboard"));
        Assert.Equal("Beta", main.Clipboard);
        // Back copies the entry too, just as Next does.
        Click(main.Form, "btnSysClipboardBack");
        Assert.Equal("Alpha (1/3)", main.Text("txtSysClipboard"));
        Assert.Equal("Alpha", main.Clipboard);

        Click(main.Form, "btnSysClipboardNext");
        // Sol is copied first, so Beta on the clipboard can only come from btnSysClipboardCopy.
        Click(main.Form, "btnCopySystem");
        Click(main.Form, "btnSysClipboardCopy");
        Assert.Equal("Beta", main.Clipboard);
        // Copy all takes the current entry and those after it, each followed by CRLF, so Alpha is
        // left out.
        Click(main.Form, "btnCopyAllSys");
        Assert.Equal("Beta\r\nGamma\r\n", main.Clipboard);

        Click(main.Form, "btnSysClipboardClear");
        Assert.Equal("<none>", main.Text("txtSysClipboard"));
    }

    [Fact]
    public void MakeRouteWritesTheClipboardsWaypointsToTheRouteFile()
    {
        using var main = new MainWindow(null, Journal).Start();
        // Copied from a spreadsheet: name, coordinates, ID64.
        Clipboard.SetText("Alpha,1.5,-2,3,123\r\nBeta,4,5,6,456\r\n");

        Click(main.Form, "btnMakeRoute");
        FormMakeRoute form = Opened<FormMakeRoute>();
        ((RadioButton)Find(form, "rbtnClipboard")).Checked = true;
        // On a machine whose locale writes a decimal comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Switches only this thread's culture around Process and restores it in finally; "1.5"
        // must still be read as 1.5 under de-DE.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Assert.Equal("Results", Click(form, "btnProcess")); }
        finally { CultureInfo.CurrentCulture = culture; }
        WaitFor(() => form.IsDisposed);

        // Fields are read as name, X, Y, Z, then ID64, as the spreadsheet lines give them.
        Route route = ReadRoute(RouteFile(main, "default.route"));
        Assert.Equal(new[] { "Alpha", "Beta" }, route.RouteWaypoints.Select(w => w.SystemName));
        Assert.Equal(new ulong?[] { 123, 456 }, route.RouteWaypoints.Select(w => w.ID64));
        Assert.Equal(new[] { 1.5, -2, 3 }, new[] { route.RouteWaypoints[0].Coords.X, route.RouteWaypoints[0].Coords.Y, route.RouteWaypoints[0].Coords.Z });
        // Making a route does not start following it.
        Assert.Equal("None", main.Text("txtMode"));
    }

    [Fact]
    public void OptimizeSavesTheShorterOrderOnceTheRouteFileIsNoLongerLocked()
    {
        using var main = new MainWindow(null, Journal).Start();
        string file = RouteFile(main, "default.route");
        Route route = new Route();
        // All four points lie on one axis; from Alpha the order Near, Mid, Far covers 10 + 40 + 50
        // = 100 LY, against 100 + 90 + 40 = 230 for the order given.
        foreach (var (name, x) in new[] { ("Alpha", 0.0), ("Far", 100.0), ("Near", 10.0), ("Mid", 50.0) })
            route.RouteWaypoints.Add(new RouteWaypoint(name, null, new Coords(x, 0, 0), 0));
        File.WriteAllText(file, JsonSerializer.Serialize(route));

        Click(main.Form, "btnOptimizeRoute");
        FormOptimizeRoute form = Opened<FormOptimizeRoute>();
        Find(form, "txtFilename").Text = file;
        Click(form, "btnLoadRoute");
        // Another program holds the file open: the error is shown and the dialog stays open.
        using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            Assert.Equal("Error", Click(form, "btnOptimize"));
        // The dialog stays open after the failed save, so the same form can retry.
        Assert.False(form.IsDisposed);

        // The retry succeeds once the file is released and writes the shorter order.
        Click(form, "btnOptimize");
        WaitFor(() => form.IsDisposed);
        Assert.Equal(new[] { "Alpha", "Near", "Mid", "Far" }, ReadRoute(file).RouteWaypoints.Select(w => w.SystemName));
    }

    [Fact]
    public void FollowRouteStartsAtTheChosenWaypointAndALiveJumpThereAdvancesIt()
    {
        using var main = new MainWindow(null, Journal).Start();
        // Starting at index 1 makes the second waypoint the first destination and copies it.
        Follow(main, 1, "Alpha", "Eol Prou RS-T d3-94", "Beta");
        Assert.Equal("Navigating [Eol Prou RS-T d3-94] (2/3, ~1 jump)", main.Text("txtMode"));
        Assert.Equal("Eol Prou RS-T d3-94", main.Clipboard);

        File.AppendAllLines(Directory.GetFiles(main.Journals).Single(), new[]
        {
            "{\"timestamp\":\"2024-05-01T10:05:00Z\",\"event\":\"FSDJump\",\"StarSystem\":\"Eol Prou RS-T d3-94\",\"SystemAddress\":3238296097059,\"StarPos\":[-9530.5,-910.28125,19808.125]}",
        });
        // The live jump into the destination advances to Beta; at the last waypoint no jump count
        // is shown.
        WaitFor(() => main.Text("txtMode") == "Navigating [Beta] (3/3)");
        Assert.Equal("Beta", main.Clipboard);
        // The route file keeps the progress and the coordinates of the waypoint reached.
        Route route = ReadRoute(RouteFile(main, "default.route"));
        // The reached waypoint's coordinates, unknown when the route was written, are filled in
        // from the jump.
        Assert.Equal(2, route.CurrentDestination);
        Assert.Equal(19808.125, route.RouteWaypoints[1].Coords.Z);
    }

    [Fact]
    public void NeutronRoutePlansFromTheCurrentSystemToTheCopiedOneAndFollowsIt()
    {
        using var main = new MainWindow(null, Journal).Start();
        // The clipboard is where the form takes its end system from, and the start comes from the
        // current system.
        Clipboard.SetText("Colonia");

        Click(main.Form, "btnNeutronRoute");
        FormNeutronRoute form = Opened<FormNeutronRoute>();
        Assert.Equal("Sol", Find(form, "cboxStart").Text);
        Assert.Equal("Colonia", Find(form, "cboxEnd").Text);
        Find(form, "txtJumpRange").Text = "500";
        ((CheckBox)Find(form, "chkFollowRoute")).Checked = true;
        Click(form, "btnGenerateAndSave");
        // The service answers 202 first and the route is asked for again 2 s later; the windows go
        // on handling their messages meanwhile.
        Stopwatch clock = Stopwatch.StartNew();
        // Tracks the longest gap between two polls of the condition: each poll records the time
        // since the previous one and restarts the clock.
        TimeSpan longest = TimeSpan.Zero;
        WaitFor(() =>
        {
            longest = clock.Elapsed > longest ? clock.Elapsed : longest;
            clock.Restart();
            return form.IsDisposed;
        });
        // A gap under 1 s, even though the service's reply is fetched again after 2 s, shows that
        // the windows kept handling their messages while waiting.
        Assert.True(longest < TimeSpan.FromSeconds(1), longest.ToString());

        // The neutron route is saved to its own file, not to default.route.
        Route route = ReadRoute(RouteFile(main, "neutron.route"));
        Assert.Equal(new[] { "Sol", "Stepping Stone 1", "Stepping Stone 2", "Stepping Stone 3", "Colonia" },
            route.RouteWaypoints.Select(w => w.SystemName));
        // Following starts in Sol, the first waypoint, so the next one is the destination.
        Assert.Equal("Navigating [Stepping Stone 1] (2/5, ~9 jumps)", main.Text("txtMode"));
        Assert.Equal("Stepping Stone 1", main.Clipboard);
    }
}
