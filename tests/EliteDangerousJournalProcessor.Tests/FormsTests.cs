/*
 * Opens the forms without showing them and points the Globals data, log and cache locations at a
 * fresh temp directory, so no real settings or caches are read or written. Controls are found by
 * name and event handlers are called directly through the UI helpers. Click's result is checked
 * against the message a handler should report, or null when there is none. Set and Get reach
 * private fields by name, which is how NewCore builds a minimal Core and how the route helper is
 * prepared.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text.Json;
using System.Windows.Forms;
using EDJPLib;
using EDJPLib.JSON;
using EliteDangerousJournalProcessor;
using EliteDangerousJournalProcessor.JSON;
using ICSharpCode.SharpZipLib.Zip;

using static EliteDangerousJournalProcessor.Tests.UI;

namespace EliteDangerousJournalProcessor.Tests;

/// <summary>
/// The forms of the main window's Config, Import, Distances, Coords -> Boxel and VSC -> Route
/// buttons, driven as a user does: typing into their controls and clicking their buttons.
/// </summary>
[Collection("services")]
public class FormsTests
{
    // Eol Prou RS-T d3-94
    private const ulong EOL_PROU = 3238296097059;

    /// <summary>
    /// Static, so all tests of the class share one directory, which is new for each run.
    /// </summary>
    private static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "edjp-forms-" + Guid.NewGuid().ToString("N"))).FullName;

    public FormsTests()
    {
        // xUnit builds the class anew for each test, so these are set again before every test.
        Globals.DataLocation = Dir;
        Globals.LogLocation = Dir;
        Globals.CacheLocation = Dir;
    }

    /// <summary>
    /// A Core holding only what the forms read of it.
    /// </summary>
    private static Core NewCore()
    {
        Core core = new Core();
        Set(core, "cfg", new Config());
        Set(core, "seenLast", new SeenLast());
        Set(core, "parent", new FormEDJP());
        // Each Core gets its own clipboard file, so systems imported in one test never reach
        // another.
        Set(core, "sysClipboardHelper", new SysClipboardHelper(core, Path.Combine(Dir, Guid.NewGuid() + ".jsonl")));
        return core;
    }

    [Fact]
    public void ConfigSavesEditsInPlaceToTheFileReadBackAndRefusesAnInvalidValue()
    {
        Config cfg = new Config();
        using FormConfig form = new FormConfig(cfg);
        Find(form, "MessageTTL").Text = "7000";
        Find(form, "DecimalSeparatorOverride").Text = ",";
        ((CheckBox)Find(form, "UseInternalClipboard")).Checked = true;
        // The key box control is passed as the sender, along with Ctrl+Shift+K.
        Click(form, "KeyBox_KeyDown", Find(form, "KeyPresses.IncrementBoxel"), new KeyEventArgs(Keys.Control | Keys.Shift | Keys.K));

        // One bad value: nothing is changed, nothing written, the dialog stays.
        string before = File.Exists(FormConfig.ConfigFile) ? File.ReadAllText(FormConfig.ConfigFile) : "";
        Find(form, "FSSOverlayAlpha").Text = "half";
        Assert.Equal("Invalid value", Click(form, "btnSave_Click"));
        // MessageTTL is still the default 5000, so the 7000 typed earlier was not applied.
        Assert.Equal(5000, cfg.MessageTTL);
        Assert.Equal(before, File.Exists(FormConfig.ConfigFile) ? File.ReadAllText(FormConfig.ConfigFile) : "");

        Find(form, "FSSOverlayAlpha").Text = "60";
        Assert.Null(Click(form, "btnSave_Click"));

        // Ctrl+Shift is 3 in the upper 32 bits and Keys.K (75) fills the lower ones: 3 * 2^32 + 75
        // = 12884901963.
        long ctrlShiftK = (3L << 32) | (long)Keys.K;
        // The file may span several lines, and joining them with spaces keeps the JSON valid.
        Config read = JsonSerializer.Deserialize<Config>(string.Join(" ", File.ReadAllLines(FormConfig.ConfigFile)))!;
        foreach (Config c in new[] { cfg, read })
        {
            Assert.Equal(7000, c.MessageTTL);
            Assert.Equal(60, c.FSSOverlayAlpha);
            Assert.Equal(',', c.DecimalSeparatorOverride);
            Assert.True(c.UseInternalClipboard);
            Assert.Equal(ctrlShiftK, c.KeyPresses["IncrementBoxel"]);
            Assert.Equal(Config.GetDefaultKey("SystemCopy"), c.KeyPresses["SystemCopy"]);
            Assert.Null(c.IndentLeftPopup);
        }
    }

    [Fact]
    public void SysClipboardImportsOneSystemALineAndRefusesAnEmptyList()
    {
        Core core = NewCore();
        using FormSysClipboard form = new FormSysClipboard(core);
        // Lines are trimmed and blank ones dropped, so the padding, the empty line and the
        // trailing newline leave only Sol and Colonia.
        Find(form, "txtSystems").Text = "  Sol \r\n\r\nColonia\r\n";
        Assert.Null(Click(form, "btnImport_Click"));
        Assert.Equal(new[] { "Sol", "Colonia" }, core.SystemClipboardHelper.Systems);

        using FormSysClipboard empty = new FormSysClipboard(core);
        Find(empty, "txtSystems").Text = " \r\n";
        Assert.Equal("Nothing to import", Click(empty, "btnImport_Click"));
        // A refused import leaves the earlier list unchanged.
        Assert.Equal(new[] { "Sol", "Colonia" }, core.SystemClipboardHelper.Systems);
    }

    [Fact]
    public void DistancesFromCurrentAndReferenceSystemToANamedSystem()
    {
        Core core = NewCore();
        // Sol is at the origin, so it is 5 ly from (3,4,0) and 12 ly from the reference at
        // (0,0,12).
        core.CurrentSystem = new SystemController { System = new EDJPSystem { SystemName = "Here", Coords = new Coords(3, 4, 0) } };
        core.SeenLast.ReferenceSystem = "There";
        core.SeenLast.ReferenceSystemCoords = new Coords(0, 0, 12);

        using FormDistanceCompare form = new FormDistanceCompare(core);
        Find(form, "txtSystem_1").Text = "Sol";
        Find(form, "txtSystem_2").Text = "No Such System Anywhere";
        Click(form, "btnCompare_Click");
        // The lookups run after the click returns; the button comes back when they are done.
        Stopwatch sw = Stopwatch.StartNew();
        // DoEvents pumps messages so the lookups can finish and re-enable the button.
        while (!Find(form, "btnCompare").Enabled && sw.Elapsed.TotalSeconds < 30)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }

        // The expected text is formatted in the current culture, so the test holds where the
        // decimal mark is a comma.
        Assert.Equal(5.0.ToString("0.00") + " ly", Find(form, "txtFromCurrent_1").Text);
        Assert.Equal(12.0.ToString("0.00") + " ly", Find(form, "txtFromReference_1").Text);
        Assert.Equal("not found", Find(form, "txtFromCurrent_2").Text);
    }

    [Fact]
    public void CoordinatesAndMasscodeGiveTheirBoxelName()
    {
        Coords c = new ID64(EOL_PROU).EstimateCoords(true);
        using FormCoordBoxel form = new FormCoordBoxel();
        // Load is not raised for a form that is never shown, so its handler is called directly
        // before the fields are filled.
        Click(form, "FormCoordBoxel_Load");
        Find(form, "txtX").Text = c.X.ToString();
        Find(form, "txtY").Text = c.Y.ToString();
        Find(form, "txtZ").Text = c.Z.ToString();
        ((ComboBox)Find(form, "cboxMasscode")).SelectedItem = 'd';
        Find(form, "txtN2").Text = "94";

        Assert.Null(Click(form, "btnConvert_Click"));
        Assert.Equal("Eol Prou RS-T d3-", Find(form, "txtBoxel").Text);
        Assert.Equal("Eol Prou RS-T d3-94", Find(form, "txtSystem").Text);
        Assert.Equal(EOL_PROU.ToString(), Find(form, "txtID64").Text);
    }

    [Fact]
    public void VisitedStarsZipBecomesARouteTheRouteHelperFollows()
    {
        // VisitedStarsCache.dat: five int32 (magic, version, first record, count, record length)
        // padded to 48, then 16-byte records starting with the id64.
        ulong second = new ID64(EOL_PROU) { N2 = 95 }.GetID64;
        using MemoryStream dat = new MemoryStream();
        // leaveOpen keeps dat usable after the writer is disposed and flushed.
        using (BinaryWriter w = new BinaryWriter(dat, System.Text.Encoding.ASCII, true))
        {
            foreach (int i in new[] { 0x7F00, 200, 48, 2, 16 })
                w.Write(i);
            // The 5 ints take 20 bytes, and 28 more pad the header to 48, the first-record offset
            // written above.
            w.Write(new byte[28]);
            foreach (ulong id in new[] { EOL_PROU, second })
            {
                w.Write(id);
                // The 8 bytes of the id64 plus these two 4-byte values make the 16-byte record
                // length.
                w.Write(3u);
                w.Write(9000u);
            }
        }
        string zip = Path.Combine(Dir, "vsc.zip");
        using (ZipOutputStream zos = new ZipOutputStream(File.Create(zip)))
        {
            zos.PutNextEntry(new ZipEntry("VisitedStarsCache.dat"));
            zos.Write(dat.ToArray(), 0, (int)dat.Length);
        }

        string routeFile = Path.Combine(Dir, "vsc.route");
        using FormVSCToRoute form = new FormVSCToRoute();
        Click(form, "FormVSCToRoute_Load");
        Find(form, "txtVSCFilename").Text = zip;
        Find(form, "txtRouteFilename").Text = routeFile;
        Assert.Equal("Route saved", Click(form, "btnConvert_Click"));

        Route route = JsonSerializer.Deserialize<Route>(File.ReadAllText(routeFile))!;
        Assert.Equal(new[] { "Eol Prou RS-T d3-94", "Eol Prou RS-T d3-95" }, route.RouteWaypoints.Select(r => r.SystemName));
        Assert.True(route.AllWaypointsHaveCoords());
        // Each waypoint gets coordinates estimated from its id64, within 1 ly of ID64's own
        // estimate.
        Assert.True(route.RouteWaypoints[0].Coords.DistanceTo(new ID64(EOL_PROU).EstimateCoords(true)) < 1);

        // The route helper follows it as it follows any saved route.
        FSDRouteHelper helper = new FSDRouteHelper();
        string helperFile = Path.Combine(Dir, "fsdroute.json");
        File.WriteAllText(helperFile, JsonSerializer.Serialize(new FSDRoute { Filename = routeFile, RouteMode = FSDRouteMode.FollowRoute }));
        // The helper's file, active flag and log are private, so they are set by reflection before
        // ReadFile.
        Set(helper, "_routehelperfilename", helperFile);
        Set(helper, "_active", true);
        Set(helper, "_log", new Log(Dir, "EDJP", "RouteHelper", false, true, LogLevel.Debug));
        helper.ReadFile();
        Assert.Equal(FSDRouteMode.FollowRoute, helper.RouteMode);
        Assert.Equal("Eol Prou RS-T d3-94", helper.GetCurrentDestinationSystem());
        // The waypoint is matched by id64 even when the name does not match.
        Assert.True(Get<Route>(helper, "_route").ReachedWaypoint("not by name", EOL_PROU));
    }
}
