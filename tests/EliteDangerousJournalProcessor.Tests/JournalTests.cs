/*
 * Drives Core end to end against real files: each test builds a CoreRun, which points Globals and
 * a Config at fresh folders under a unique temp base and ties Core to a FormEDJP, then writes
 * journal lines and waits on what Core saves. Lines written before SetProcessing(true) are read
 * during catch-up, and lines appended afterwards are read as live lines. Progress is seen only
 * through the data folder (seenlast.json, the per-commander folder, the jsonl lists), Core's
 * exploration value and text history, and files appearing in the output folder. The key-press test
 * instead holds real keys and polls two KeyPressHandler instances.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Text.Json;
using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor.Tests;

/// <summary>
/// Journal processing through Core as the main window runs it: a data, log and journal folder
/// under a temp base, Core initialised with the main window as its parent, processing started,
/// the heartbeat left to catch up and then follow the newest journal.
/// </summary>
[Collection("services")]
public class JournalTests
{
    /// <summary>
    /// Shared journal: header, commander load, loadout, a jump into a system whose star is scanned
    /// and whose Earthlike body is scanned and mapped, then a jump to Sol. Tests that use Take(4)
    /// stop right after the first jump.
    /// </summary>
    static readonly string[] MainJournal =
    {
        "{\"timestamp\":\"2024-05-01T10:00:00Z\",\"event\":\"Fileheader\",\"part\":1,\"Odyssey\":true,\"gameversion\":\"4.0.0.1800\",\"build\":\"r300000/r0 \"}",
        "{\"timestamp\":\"2024-05-01T10:00:01Z\",\"event\":\"LoadGame\",\"FID\":\"F1234567\",\"Commander\":\"Test Cmdr\",\"Odyssey\":true}",
        "{\"timestamp\":\"2024-05-01T10:00:02Z\",\"event\":\"Loadout\",\"Ship\":\"anaconda\",\"ShipID\":5,\"ShipName\":\"Far Horizon\",\"ShipIdent\":\"FH-01\"}",
        "{\"timestamp\":\"2024-05-01T10:01:00Z\",\"event\":\"FSDJump\",\"StarSystem\":\"Test System A\",\"SystemAddress\":1000001,\"StarPos\":[10.0,20.0,30.0]}",
        "{\"timestamp\":\"2024-05-01T10:01:10Z\",\"event\":\"FSSDiscoveryScan\",\"Progress\":1.0,\"BodyCount\":2,\"NonBodyCount\":0,\"SystemName\":\"Test System A\",\"SystemAddress\":1000001}",
        "{\"timestamp\":\"2024-05-01T10:01:20Z\",\"event\":\"Scan\",\"ScanType\":\"AutoScan\",\"BodyName\":\"Test System A\",\"BodyID\":0,\"StarType\":\"K\",\"Subclass\":3,\"StellarMass\":0.7,\"Age_MY\":5000,\"Luminosity\":\"V\",\"WasDiscovered\":false,\"WasMapped\":false,\"SystemAddress\":1000001}",
        "{\"timestamp\":\"2024-05-01T10:01:30Z\",\"event\":\"Scan\",\"ScanType\":\"Detailed\",\"BodyName\":\"Test System A 1\",\"BodyID\":1,\"Parents\":[{\"Star\":0}],\"TerraformState\":\"\",\"PlanetClass\":\"Earthlike body\",\"MassEM\":1.0,\"SurfaceGravity\":9.8,\"WasDiscovered\":false,\"WasMapped\":false,\"SystemAddress\":1000001}",
        "{\"timestamp\":\"2024-05-01T10:02:00Z\",\"event\":\"SAAScanComplete\",\"BodyName\":\"Test System A 1\",\"SystemAddress\":1000001,\"BodyID\":1,\"ProbesUsed\":5,\"EfficiencyTarget\":7}",
        // Old journals give no SystemAddress: Sol's ID64 then comes from the hand-named list.
        "{\"timestamp\":\"2024-05-01T10:03:00Z\",\"event\":\"FSDJump\",\"StarSystem\":\"Sol\",\"StarPos\":[0.0,0.0,0.0]}",
    };

    [Fact]
    public void JournalFolder_IsCaughtUp_ThenFollowedLive()
    {
        using var run = new CoreRun();
        // This file's name is earlier than the main journal's, and its header reports a Beta game
        // version; the asserts below require that its commander never reaches commanders.jsonl.
        File.WriteAllLines(Path.Combine(run.Journals, "Journal.2024-04-30T090000.01.log"), new[]
        {
            "{\"timestamp\":\"2024-04-30T09:00:00Z\",\"event\":\"Fileheader\",\"part\":1,\"gameversion\":\"4.0.0.1900 Beta\",\"build\":\"r1/r0 \"}",
            "{\"timestamp\":\"2024-04-30T09:00:01Z\",\"event\":\"LoadGame\",\"FID\":\"F7654321\",\"Commander\":\"BetaTester\"}",
        });
        // Its name is later than the beta file's, so this is the newest journal and the one
        // followed live once catch-up ends.
        string journal = Path.Combine(run.Journals, "Journal.2024-05-01T100000.01.log");
        File.WriteAllLines(journal, MainJournal);

        // Processing starts only after both files exist, so everything written so far is read
        // during catch-up.
        run.Core.SetProcessing(true);
        string visited = Path.Combine(run.Data, "F1234567", "visited.dat");
        // The wait ends when seenlast.json holds 10477373803, the address the main window tests'
        // journal gives Sol, and visited.dat has reached 4 + 2 * 16 = 36 bytes, which the test
        // expects once both jumps are recorded.
        UI.WaitFor(() => run.SeenLast().GetProperty("StarSystemID64").GetUInt64() == 10477373803
            && new FileInfo(visited).Length == 4 + 2 * 16);

        Assert.Equal("Test Cmdr", run.SeenLast().GetProperty("CommanderName").GetString());
        Assert.Equal("Sol", run.SeenLast().GetProperty("StarSystem").GetString());
        Assert.Equal("Far Horizon", run.SeenLast().GetProperty("ShipName").GetString());
        string commanders = File.ReadAllText(Path.Combine(run.Data, "commanders.jsonl"));
        Assert.Contains("\"F1234567\"", commanders);
        Assert.DoesNotContain("BetaTester", commanders);
        // The SAAScanComplete on the Earthlike body is what is expected to put its system in
        // elwsystems.jsonl with HasMapped true.
        string elw = File.ReadAllText(Path.Combine(run.Data, "elwsystems.jsonl"));
        Assert.Contains("\"SystemName\":\"Test System A\"", elw);
        Assert.Contains("\"HasMapped\":true", elw);
        // The star and body scans leave unsold value above zero; the SellExplorationData line
        // appended below must bring it back to zero.
        Assert.True(run.Core.ExplorationValueHandler.GetOutstandingExplorationDataValue() > 0);

        // A real 64x36 bitmap is written to the screenshot folder so the Screenshot event has a
        // file to convert; the using block disposes the Bitmap once it is saved.
        string bmp = Path.Combine(run.Pictures, "Screenshot_0000.bmp");
        using (var image = new Bitmap(64, 36))
        {
            image.Save(bmp, ImageFormat.Bmp);
        }
        // Appended after catch-up, so Core reads both lines live: the Screenshot Filename carries
        // the game's \ED_Pictures\ prefix before the bare file name, and the sale names Test
        // System A, whose value is the outstanding one.
        File.AppendAllText(journal,
            "{\"timestamp\":\"2024-05-01T10:04:00Z\",\"event\":\"Screenshot\",\"Filename\":\"\\\\ED_Pictures\\\\Screenshot_0000.bmp\",\"Width\":64,\"Height\":36,\"System\":\"Sol\"}\n"
            + "{\"timestamp\":\"2024-05-01T10:05:00Z\",\"event\":\"SellExplorationData\",\"Systems\":[\"Test System A\"],\"BaseValue\":1000,\"Bonus\":0}\n");

        // The name format's backslash names a subfolder.
        UI.WaitFor(() => run.Core.ExplorationValueHandler.GetOutstandingExplorationDataValue() == 0
            && File.Exists(Path.Combine(run.Output, "Test Cmdr", "Sol.png")) && !File.Exists(bmp));
    }

    [Fact]
    public void TargetedSystem_IsLookedUpInEDSM_AndToldWhenTheFSDCharges()
    {
        using var run = new CoreRun();
        string journal = Path.Combine(run.Journals, "Journal.2024-05-01T100000.01.log");
        // Only the header, commander load, loadout and first jump, which is enough to have a
        // current system before the target is chosen.
        File.WriteAllLines(journal, MainJournal.Take(4));
        run.Core.SetProcessing(true);
        // Waiting for IsProcessingAndUpToDate makes the FSDTarget line below a live line rather
        // than part of catch-up.
        UI.WaitFor(() => run.Core.IsProcessingAndUpToDate);

        File.AppendAllText(journal, "{\"timestamp\":\"2024-05-01T10:02:00Z\",\"event\":\"FSDTarget\",\"Name\":\"Eol Prou RS-T d3-1\",\"SystemAddress\":42840428835,\"StarClass\":\"M\"}\n");
        // The heartbeat that reads the line saves the journal's size after the lookup.
        UI.WaitFor(() => run.SeenLast().GetProperty("Journal").GetProperty("Filesize").GetInt64() == new FileInfo(journal).Length);
        // Written only after the Filesize wait, so the EDSM lookup for the target has finished
        // before Core reads these status flags.
        File.WriteAllText(Path.Combine(run.Journals, "Status.json"), "{\"timestamp\":\"2024-05-01T10:02:05Z\",\"event\":\"Status\",\"Flags\":131072}");

        // Waits for any text mentioning EDSM, then requires that the history end with the target's
        // result, so that message must be the last one written.
        UI.WaitFor(() => run.Core.TextHistory.Contains("EDSM"));
        Assert.EndsWith("Eol Prou RS-T d3-1 is in EDSM", run.Core.TextHistory);
    }

    [Fact]
    public void FirstRun_WithNoJournalYet_KeepsTheHeartbeatGoing()
    {
        // No journal exists at all when processing starts.
        using var run = new CoreRun();
        run.Core.SetProcessing(true);
        UI.WaitFor(() => run.Core.IsProcessingAndUpToDate);
        // Several beats with no commander known: the current system is saved, hotkeys are polled.
        Thread.Sleep(500);

        // Written aside and moved in, so the heartbeat never sees half a journal.
        string written = Path.Combine(run.Base, "journal.tmp");
        File.WriteAllLines(written, MainJournal.Take(4));
        File.Move(written, Path.Combine(run.Journals, "Journal.2024-05-01T100000.01.log"));

        // Seeing this system name shows that the heartbeat kept running through the empty beats
        // and picked up a journal that appeared later.
        UI.WaitFor(() => run.SeenLast().GetProperty("StarSystem").GetString() == "Test System A");
    }

    [Fact]
    public void KeyPress_FiresOncePerPress_WithExactlyItsModifiers()
    {
        // Both handlers are built from Config defaults; because the loop pairs them with
        // ctrl+bracketright and ctrl+shift+bracketright, the test requires those to be the default
        // keys.
        var ctrlBracket = new KeyPressHandler(Config.GetDefaultKey("SystemIncrement"));
        var ctrlShiftBracket = new KeyPressHandler(Config.GetDefaultKey("SystemClipboardIncrement"));

        // Keys are held on the X display, whose key state the Windows API stand-in reports; the
        // X server lets them go when xdotool ends. Ctrl+] is pressed again to see it re-armed.
        foreach (var (keys, fires, other) in new[] { ("ctrl+bracketright", ctrlBracket, ctrlShiftBracket),
            ("ctrl+shift+bracketright", ctrlShiftBracket, ctrlBracket), ("ctrl+bracketright", ctrlBracket, ctrlShiftBracket) })
        {
            // Each pass holds the keys for one second in a child process; the using disposes only
            // the Process object, and WaitForExit at the end of the pass waits until the keys are
            // released.
            using var hold = Process.Start(new ProcessStartInfo("xdotool", $"keydown {keys} sleep 1 keyup {keys}") { UseShellExecute = false })!;
            // HasModifier turning true shows the modifier is seen as down; the 100 ms pause gives
            // the whole combination time to be down before the checks.
            UI.WaitFor(() => fires.HasModifier);
            Thread.Sleep(100);
            Assert.Equal(keys.Contains("shift"), KeyPressHandler.ShiftPressed);
            // The other handler must stay silent, so Ctrl+] never fires Ctrl+Shift+] and the
            // reverse: modifiers must match exactly, not merely include.
            Assert.False(other.JustPressed());
            // JustPressed is true once per press; the second call, made while the keys are still
            // held, must return false.
            Assert.True(fires.JustPressed());
            Assert.False(fires.JustPressed());
            hold.WaitForExit();
            // After release, the handler must drop HasModifier and stay unfired, which is what
            // lets the third pass fire Ctrl+] again.
            UI.WaitFor(() => !fires.HasModifier && !fires.JustPressed());
        }
    }

    /// <summary>
    /// A Core started under a temp base as FormEDJP starts it, with the main window as parent.
    /// </summary>
    sealed class CoreRun : IDisposable
    {
        /// <summary>
        /// A GUID-named base per run keeps leftover folders from an earlier run out of this one;
        /// every other folder is derived from it.
        /// </summary>
        public readonly string Base = Path.Combine(Path.GetTempPath(), "edjp-journal-" + Guid.NewGuid().ToString("N"));
        public string Data => Path.Combine(Base, "DATA");
        public string Journals => Path.Combine(Base, "Journals");
        public string Pictures => Path.Combine(Base, "Pictures");
        public string Output => Path.Combine(Base, "Output");
        /// <summary>
        /// The Core is created with the object but is only usable after Initialise in the
        /// constructor.
        /// </summary>
        public readonly Core Core = new Core();
        readonly FormEDJP _form;

        public CoreRun()
        {
            foreach (string dir in new[] { Data, Journals, Pictures, Output })
            {
                Directory.CreateDirectory(dir);
            }
            // Globals are static, so each CoreRun replaces the locations set by the previous one;
            // the Logs and Cache folders are not created here.
            Globals.DataLocation = Data;
            Globals.LogLocation = Path.Combine(Base, "Logs");
            Globals.CacheLocation = Path.Combine(Base, "Cache");

            // ScreenshotScanDelay 0 lets screenshots be handled at once, and with the name format
            // %c\%s the first test expects "Test Cmdr\Sol.png" in the output folder, commander
            // then system.
            var cfg = new Config
            {
                JournalPath = Journals, ScreenshotPath = Pictures, ScreenshotOutputPath = Output, ScreenshotScanDelay = 0,
                MoveConvertRenameScreenshot = true, UseFSSOverlay = false, UseMessageOverlay = false,
                CheckNewVersion = false, CheckSelectedSystemInEDSM = true, CheckSelectedSystemInEDSMAdvanced = false,
                ScreenshotNameFormat = @"%c\%s",
            };
            _form = new FormEDJP();
            // FormEDJP_Load keeps the Core it initialises in this field; the Core calls back into the window.
            typeof(FormEDJP).GetField("core", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(_form, Core);
            Core.Initialise(cfg, _form);
        }

        /// <summary>
        /// Reads and parses the file on every call, so each poll sees the last write; it throws if
        /// the file is missing or is not valid JSON.
        /// </summary>
        public JsonElement SeenLast() => JsonDocument.Parse(File.ReadAllText(Path.Combine(Data, "seenlast.json"))).RootElement;

        public void Dispose()
        {
            // Core is disposed before the window it calls back into; an IOException while deleting
            // the base is ignored so a file still held open does not fail the test.
            Core.Dispose();
            _form.Dispose();
            try { Directory.Delete(Base, true); } catch (IOException) { }
        }
    }
}
