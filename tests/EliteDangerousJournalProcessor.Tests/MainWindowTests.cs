/*
 * Each test builds its own MainWindow over a short journal with one commander, a jump to Sol and a
 * later jump to Colonia's position, then clicks the main window's buttons and drives the forms
 * they open. Results are seen through the clipboard, text boxes, the last message box, and files
 * in the data folder. The "services" collection injects the shared ServicesServer so one test can
 * stop and restart it. Some assertions depend on formatting: the bulk lookup test switches to a
 * comma-decimal culture and restores it in finally.
 */
using System.Globalization;
using System.IO.Compression;
using System.Text.Json;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor.Tests;

/// <summary>
/// The main window's own jobs, clicked as a user clicks them.
/// </summary>
[Collection("services")]
public class MainWindowTests
{
    /// <summary>
    /// The server is shared by every test in the collection, so stopping it is only harmless
    /// because it is restarted in finally.
    /// </summary>
    private readonly EDJPLib.Tests.ServicesServer _server;

    public MainWindowTests(EDJPLib.Tests.ServicesServer theServer)
    {
        _server = theServer;
    }

    static readonly string[] Journal =
    {
        "{\"timestamp\":\"2024-05-01T10:00:00Z\",\"event\":\"Fileheader\",\"part\":1,\"Odyssey\":true,\"gameversion\":\"4.0.0.1800\",\"build\":\"r300000/r0 \"}",
        "{\"timestamp\":\"2024-05-01T10:00:01Z\",\"event\":\"LoadGame\",\"FID\":\"F1234567\",\"Commander\":\"Jameson\",\"Odyssey\":true}",
        "{\"timestamp\":\"2024-05-01T10:00:02Z\",\"event\":\"Loadout\",\"Ship\":\"anaconda\",\"ShipID\":5,\"ShipName\":\"Far Horizon\",\"ShipIdent\":\"FH-01\"}",
        "{\"timestamp\":\"2024-05-01T10:01:00Z\",\"event\":\"FSDJump\",\"StarSystem\":\"Sol\",\"SystemAddress\":10477373803,\"StarPos\":[0.0,0.0,0.0]}",
        "{\"timestamp\":\"2024-05-01T10:05:00Z\",\"event\":\"FSDJump\",\"StarSystem\":\"Eol Prou RS-T d3-94\",\"SystemAddress\":3238296097059,\"StarPos\":[-9530.5,-910.28125,19808.125]}",
    };

    [Fact]
    public void ReadsCommandersThenStartsAndStopsProcessing()
    {
        // Without Start, Core has only read the commanders, so its status is ReadCommanders.
        using var main = new MainWindow(null, Journal);
        Assert.Equal(Core.CoreStatus.ReadCommanders, main.Core.GetStatus());

        // The first btnCore click in this state prints each commander with its FID and leaves Core
        // stopped, not processing.
        UI.Click(main.Form, "btnCore");
        Assert.Contains("Jameson [F1234567]", main.Text("txtOutput"));
        Assert.Equal(Core.CoreStatus.isStopped, main.Core.GetStatus());

        main.Start();
        UI.WaitFor(() => main.Text("txtSystem") == "Eol Prou RS-T d3-94");
        Assert.Equal("Jameson", main.Text("txtCmdr"));

        UI.Click(main.Form, "btnCore");
        // A second click while processing stops Core; the config button is enabled only after the
        // stop has completed.
        UI.WaitFor(() => main.Core.GetStatus() == Core.CoreStatus.isStopped && UI.Find(main.Form, "btnConfig").Enabled);
    }

    [Fact]
    public void StartLeavesTheSeenJournalsUnlocked()
    {
        // The callback seeds journals.json with one seen journal; opening its .lck file with
        // FileShare.None then fails if any handle is still held, and FileMode.Open also requires
        // the lock file to exist.
        using var main = new MainWindow(cfg => File.WriteAllText(Path.Combine(Globals.DataLocation, "journals.json"),
            "{\"Filename\":\"Journal.2024-05-01T100000.01.log\",\"Filesize\":1,\"IsBeta\":false}\n"));
        // The next read (a Config rebuild, another start) takes the lock as FileLock does.
        File.Open(Path.Combine(main.Data, "journals.json.lck"), FileMode.Open, FileAccess.Read, FileShare.None).Dispose();
    }

    [Fact]
    public void CopiesTheSystemNameWithAndWithoutN2()
    {
        // Starts with only the first four lines so that the second jump arrives live.
        using var main = new MainWindow(null, Journal.Take(4).ToArray()).Start();
        // A live jump, as the game writes it while the window follows the journal.
        File.AppendAllLines(Directory.GetFiles(main.Journals).Single(), Journal.Skip(4));
        UI.WaitFor(() => main.Text("txtSystem") == "Eol Prou RS-T d3-94");

        // Stopping the route passes an empty name without N2, meaning unchanged.
        UI.Click(main.Form, "btnStopRouting");
        // btnCopySystemNoN2 strips the number after the last dash: "Eol Prou RS-T d3-94" becomes
        // "Eol Prou RS-T d3-".
        UI.Click(main.Form, "btnCopySystem");
        Assert.Equal("Eol Prou RS-T d3-94", main.Clipboard);
        UI.Click(main.Form, "btnCopySystemNoN2");
        Assert.Equal("Eol Prou RS-T d3-", main.Clipboard);
    }

    [Fact]
    public void ShowsTheExplorationValueThenWipesItAfterYes()
    {
        // Sol's main star is scanned; the jump on saves Sol's data.
        string scan = "{\"timestamp\":\"2024-05-01T10:02:00Z\",\"event\":\"Scan\",\"ScanType\":\"AutoScan\",\"BodyName\":\"Sol\",\"BodyID\":0,\"StarSystem\":\"Sol\",\"SystemAddress\":10477373803,\"StarType\":\"G\",\"Subclass\":2,\"StellarMass\":1.0,\"WasDiscovered\":true,\"WasMapped\":false}";
        using var main = new MainWindow(null, Journal.Take(4).Append(scan).Concat(Journal.Skip(4)).ToArray()).Start();

        // The expected value is the single scanned star's worth, written with a comma group
        // separator.
        Assert.Equal("Current Exploration Data Value", UI.Click(main.Form, "btnShowDataValue"));
        Assert.Equal("Jameson outstanding data estimated value: 1,218", UI.Message);

        // No keeps the data; Yes wipes it.
        Assert.Equal("Are you sure?", UI.Click(main.Form, "btnWipeData", theAnswer: DialogResult.No));
        UI.Click(main.Form, "btnShowDataValue");
        Assert.EndsWith(": 1,218", UI.Message);
        // Only the Yes answer wipes the data; after it the shown value is 0.
        Assert.Equal("Data Wiped", UI.Click(main.Form, "btnWipeData", theAnswer: DialogResult.Yes));
        Assert.Equal("Outstanding data wiped for Jameson", UI.Message);
        UI.Click(main.Form, "btnShowDataValue");
        Assert.EndsWith(": 0", UI.Message);
    }

    [Fact]
    public void ShowsTheUpdateLinkWhenTheServerHasANewerVersion()
    {
        // The callback turns CheckNewVersion on for this test only.
        using var main = new MainWindow(cfg => cfg.CheckNewVersion = true);
        // Running beta 1.0.1: the server's release 1.0.0 is older, its beta 1.1.0 newer.
        UI.Set(main.Form, "_version", new Version(1, 0, 1));
        // The link stays hidden until the tick handler runs the check; the helper calls that
        // handler by name rather than waiting for the timer.
        Assert.False(UI.Find(main.Form, "lnkUpdate").Visible);
        UI.Click(main.Form, "_timer_Tick");
        UI.WaitFor(() => UI.Find(main.Form, "lnkUpdate").Visible);
    }

    [Fact]
    public void ConvertsID64sToProcGenNames()
    {
        using var main = new MainWindow();
        UI.Click(main.Form, "btnID64Convert");
        var form = UI.Opened<FormID64Convert>();
        // Two numeric ID64s are converted to names; the third box holds a name, so its result box
        // must be cleared, replacing the "stale" text set just before.
        UI.Find(form, "txtID64_1").Text = "3238296097059";
        UI.Find(form, "txtID64_2").Text = "42840428835";
        UI.Find(form, "txtID64_3").Text = "Colonia";
        UI.Find(form, "txtPGName_3").Text = "stale";
        UI.Click(form, "btnConvert");
        Assert.Equal("Eol Prou RS-T d3-94", UI.Find(form, "txtPGName_1").Text);
        Assert.Equal("Eol Prou RS-T d3-1", UI.Find(form, "txtPGName_2").Text);
        Assert.Equal("", UI.Find(form, "txtPGName_3").Text);
    }

    [Fact]
    public void IncrementsTheBoxelOfASurvey()
    {
        using var main = new MainWindow(null, Journal).Start();
        // A survey of the current boxel, set up in the Boxel Survey window.
        UI.Click(main.Form, "btnBoxelSurvey");
        var survey = UI.Opened<FormBoxelSurvey>();
        // Start then Save and Start begin a survey of the current boxel: "Eol Prou RS-T d3-94" is
        // put on the clipboard as "Eol Prou RS-T d3-0".
        UI.Click(survey, "btnStart");
        UI.Click(survey, "btnSaveAndStart");
        UI.WaitFor(() => survey.IsDisposed && main.Clipboard == "Eol Prou RS-T d3-0");

        // Incrementing moves RS-T to SS-T and keeps d3-0, which is what the clipboard and mode
        // text must show.
        UI.Click(main.Form, "btnIncrementBoxel");
        UI.WaitFor(() => main.Clipboard == "Eol Prou SS-T d3-0");
        Assert.Equal("Surveying [Eol Prou SS-T d3-0]", main.Text("txtMode"));
    }

    [Fact]
    public void LooksUpCoordinatesInAnEDSMDump()
    {
        using var main = new MainWindow();
        string dump = Path.Combine(main.Base, "systemsWithCoordinates.json.gz");
        // A gzipped array dump with one system per line and a comma after every line except the
        // last; Sol and Colonia are present, "Nowhere" is not.
        using (var gz = new StreamWriter(new GZipStream(File.Create(dump), CompressionMode.Compress)))
        {
            gz.WriteLine("[");
            gz.WriteLine("{\"id\":1,\"id64\":10477373803,\"name\":\"Sol\",\"coords\":{\"x\":0,\"y\":0,\"z\":0},\"date\":\"2015-05-12 15:29:33\"},");
            gz.WriteLine("{\"id\":2,\"id64\":3238296097059,\"name\":\"Colonia\",\"coords\":{\"x\":-9530.5,\"y\":-910.28125,\"z\":19808.125},\"date\":\"2016-01-01 00:00:00\"}");
            gz.WriteLine("]");
        }
        string list = Path.Combine(main.Base, "systems.txt");
        // The list includes "colonia" in lower case and one unknown name, so the lookup must match
        // case-insensitively, keep the user's spelling, and skip the unknown name, giving 2 lines.
        File.WriteAllLines(list, new[] { "colonia", "Nowhere", "Sol" });
        string output = Path.Combine(main.Base, "out.csv");

        UI.Click(main.Form, "btnBulkLookup");
        var form = UI.Opened<FormBulkLookup>();
        UI.Find(form, "txtSystemJSON").Text = dump;
        UI.Find(form, "txtInputSystemList").Text = list;
        UI.Find(form, "txtOutputFile").Text = output;
        // A user whose culture writes decimal commas gets the same files.
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
        try
        {
            UI.Click(form, "btnStart");
            UI.WaitFor(() => UI.Find(form, "lblProgress").Text == "Done, 2 lines written" && UI.Find(form, "btnStart").Enabled);
            // The coordinates must be written with decimal dots despite de-DE.
            Assert.Equal(new[] { "\"colonia\",-9530.5,-910.28125,19808.125", "\"Sol\",0,0,0" }, File.ReadAllLines(output));

            // An unpacked dump, written out as journal-like JSON lines.
            string plain = Path.Combine(main.Base, "systems.json");
            File.WriteAllLines(plain, new[] { "{\"id64\":3238296097059,\"name\":\"Colonia\",\"coords\":{\"x\":-9530.5,\"y\":-910.28125,\"z\":19808.125}}" });
            UI.Find(form, "txtSystemJSON").Text = plain;
            ((RadioButton)UI.Find(form, "rbtnJSON")).Checked = true;
            UI.Click(form, "btnStart");
            UI.WaitFor(() => UI.Find(form, "lblProgress").Text == "Done, 1 lines written" && UI.Find(form, "btnStart").Enabled);
            // The output file is overwritten, so it holds only the one FSDJump line.
            Assert.Equal(new[] { "{\"event\":\"FSDJump\", \"StarSystem\":\"colonia\", \"StarPos\":[-9530.5,-910.28125,19808.125]}" }, File.ReadAllLines(output));
        }
        finally
        {
            CultureInfo.DefaultThreadCurrentCulture = null;
        }
    }

    [Fact]
    public void DownloadsTheVisitedStarsCacheAgainAfterALoginThatFailed()
    {
        using var main = new MainWindow();
        // Yes must be answered before FormCAPI opens.
        Assert.Equal("Are you sure?", UI.Click(main.Form, "btnCAPI", theAnswer: DialogResult.Yes));
        var form = UI.Opened<FormCAPI>();

        // The sign-in service is down: Login says so, and works once it is back.
        _server.Stop();
        try
        {
            // Modal waits for the message box that the failed login raises; the finally brings the
            // server back even if none appears.
            UI.Modal(form, "btnGetVSC");
        }
        finally
        {
            _server.Start();
        }
        Assert.StartsWith("Error: ", UI.Message);
        // The second login succeeds, and btnDo becoming enabled marks it done.
        UI.Click(form, "btnGetVSC");
        UI.WaitFor(() => UI.Find(form, "btnDo").Enabled);

        // The file is ready at the second ask; then Download can be clicked again.
        Assert.Equal("Success", UI.Modal(form, "btnDo"));
        // Waiting again shows that btnDo is re-enabled after the download, and the file is saved
        // as vsc.zip in the data folder.
        UI.WaitFor(() => UI.Find(form, "btnDo").Enabled);
        Assert.True(File.Exists(Path.Combine(main.Data, "vsc.zip")));
    }

    [Fact]
    public void SetsTheReferenceSystemFromAnEDSMLookup()
    {
        using var main = new MainWindow(null, Journal).Start();
        // "button1" is the button that opens FormReference.
        UI.Click(main.Form, "button1");
        var form = UI.Opened<FormReference>();
        ((RadioButton)UI.Find(form, "rbtnUseReference")).Checked = true;
        UI.Find(form, "txtSysName").Text = "Colonia";
        UI.Click(form, "btnEDSMLookup");
        // The lookup is asynchronous, so the wait is on Z, after which X and Y are checked as they
        // are shown.
        UI.WaitFor(() => UI.Find(form, "txtZC").Text == "19808.125");
        Assert.Equal("-9530.5", UI.Find(form, "txtXC").Text);
        Assert.Equal("-910.28125", UI.Find(form, "txtYC").Text);
        UI.Click(form, "btnSave");
        UI.WaitFor(() => form.IsDisposed);

        // The saved reference is read back through the SeenLast type, not as raw text.
        var saved = JsonSerializer.Deserialize<SeenLast>(File.ReadAllText(Path.Combine(main.Data, "seenlast.json")))!;
        Assert.Equal("Colonia", saved.ReferenceSystem);
        Assert.Equal(-910.28125, saved.ReferenceSystemCoords.Y);

        // No Reference System is saved too, so a restart does not bring Colonia back.
        UI.Click(main.Form, "button1");
        form = UI.Opened<FormReference>();
        ((RadioButton)UI.Find(form, "rbtnNoReference")).Checked = true;
        UI.Click(form, "btnSave");
        UI.WaitFor(() => form.IsDisposed);
        // Saving No Reference writes an empty ReferenceSystem; polling is used because the write
        // may land after the form has closed.
        UI.WaitFor(() => JsonSerializer.Deserialize<SeenLast>(File.ReadAllText(Path.Combine(main.Data, "seenlast.json")))!.ReferenceSystem == "");
    }
}
