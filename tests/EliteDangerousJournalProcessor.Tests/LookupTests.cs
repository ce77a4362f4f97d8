/*
 * Each test starts a MainWindow over a journal in which one commander scans an Earthlike world and
 * then jumps to Colonia's position, clicks one lookup button, and drives the form that opens.
 * Results are read back as text from grid columns and labels, while answers come from the services
 * server shared by the collection. Between searches the cache files under DATA\CACHE are read or
 * rewritten to show that later searches use them instead of the server. The UI helpers Click,
 * Modal, Opened, Find and WaitFor come from the statically imported UI class.
 */
using System.Windows.Forms;

using static EliteDangerousJournalProcessor.Tests.UI;

namespace EliteDangerousJournalProcessor.Tests;

/// <summary>
/// The main window's lookups: Nearest Carrier, GEC POI, ELW List and ELW Rarity, each clicked
/// from the main window and its form driven as a user does, against the replacement server.
/// </summary>
[Collection("services")]
public class LookupTests
{
    /// <summary>
    /// Jameson scans an Earth-like world in Eol Prou RS-T d3-1, then jumps to Colonia's position.
    /// </summary>
    static readonly string[] Journal =
    {
        "{\"timestamp\":\"2024-05-01T10:00:00Z\",\"event\":\"Fileheader\",\"part\":1,\"Odyssey\":true,\"gameversion\":\"4.0.0.1800\",\"build\":\"r300000/r0 \"}",
        "{\"timestamp\":\"2024-05-01T10:00:01Z\",\"event\":\"LoadGame\",\"FID\":\"F1234567\",\"Commander\":\"Jameson\",\"Odyssey\":true}",
        "{\"timestamp\":\"2024-05-01T10:01:00Z\",\"event\":\"FSDJump\",\"StarSystem\":\"Eol Prou RS-T d3-1\",\"SystemAddress\":42840428835,\"StarPos\":[-9550.2,-930.5,19760.8]}",
        "{\"timestamp\":\"2024-05-01T10:01:20Z\",\"event\":\"Scan\",\"ScanType\":\"AutoScan\",\"BodyName\":\"Eol Prou RS-T d3-1\",\"BodyID\":0,\"StarType\":\"K\",\"Subclass\":3,\"StellarMass\":0.7,\"Age_MY\":5000,\"Luminosity\":\"V\",\"WasDiscovered\":false,\"WasMapped\":false,\"SystemAddress\":42840428835}",
        "{\"timestamp\":\"2024-05-01T10:01:30Z\",\"event\":\"Scan\",\"ScanType\":\"Detailed\",\"BodyName\":\"Eol Prou RS-T d3-1 1\",\"BodyID\":1,\"Parents\":[{\"Star\":0}],\"TerraformState\":\"\",\"PlanetClass\":\"Earthlike body\",\"MassEM\":1.0,\"SurfaceGravity\":9.8,\"WasDiscovered\":false,\"WasMapped\":false,\"SystemAddress\":42840428835}",
        "{\"timestamp\":\"2024-05-01T10:05:00Z\",\"event\":\"FSDJump\",\"StarSystem\":\"Eol Prou RS-T d3-94\",\"SystemAddress\":3238296097059,\"StarPos\":[-9530.5,-910.28125,19808.125]}",
    };

    /// <summary>
    /// Formats each cell of one column through interpolation, so a null Value becomes "" and cells
    /// of any type compare as strings.
    /// </summary>
    private static string[] Column(DataGridView theGrid, int theColumn) =>
        theGrid.Rows.Cast<DataGridViewRow>().Select(r => $"{r.Cells[theColumn].Value}").ToArray();

    [Fact]
    public void NearestCarriersListsBothAffiliationsByDistanceAndCachesThem()
    {
        using var main = new MainWindow(null, Journal).Start();
        Click(main.Form, "btnNearestCarrier");
        var form = Opened<FormNearestCarriers>();
        // The label wait covers both carrier sources being fetched: three carriers across the two
        // affiliations.
        WaitFor(() => form.Visible && Find(form, "lblMessage").Text == "3 carriers found");

        var grid = (DataGridView)Find(form, "dataGridView1");
        // Rows are ordered nearest first; the last jump was to Colonia's position, so Colonia's
        // carrier comes first.
        Assert.Equal(new[] { "Colonia", "Eol Prou RS-T d3-1", "Stepping Stone 2" }, Column(grid, 1));
        Assert.Equal(new[] { "DSSA", "IGAU", "DSSA" }, Column(grid, 3));
        Assert.Equal(new[] { "DSSA Far Lantern (FL2-02B)", "IGAU Field Tender (FT3-03C)", "DSSA Quiet Harbour (QH1-01A)" }, Column(grid, 4));
        // Built with the same N2 formatting as the form, so the 0.00 distance matches in any
        // culture.
        Assert.Equal(0.0.ToString("N2") + " LY", Column(grid, 2)[0]);
        // Each affiliation is cached in its own file under DATA\CACHE.
        Assert.Contains("Quiet Harbour", File.ReadAllText(Path.Combine(main.Data, "CACHE", "dssafc.json")));
        Assert.Contains("Field Tender", File.ReadAllText(Path.Combine(main.Data, "CACHE", "igaufc.json")));

        // A cached carrier without coordinates: the error is shown, the window closed and not shown again.
        Click(form, "btnClose");
        // Replaces the cache with a carrier that has no coordinates; the error on the next open
        // shows that the form read this cache and did not fetch again.
        File.WriteAllText(Path.Combine(main.Data, "CACHE", "dssafc.json"), "{\"carriers\":[{\"name\":\"DSSA Lost\",\"system\":\"Nowhere\"}]}");
        Assert.Equal("Error", Modal(main.Form, "btnNearestCarrier"));
        // The last FormNearestCarriers opened must end both disposed and hidden.
        WaitFor(() => Application.OpenForms.OfType<FormNearestCarriers>().Last() is { IsDisposed: true, Visible: false });
    }

    [Fact]
    public void GECPOIFiltersTheNearestPointsAndReadsThemBackFromTheCache()
    {
        using var main = new MainWindow(null, Journal).Start();
        Click(main.Form, "btnFindGECPOI");
        var form = Opened<FormFindGECPOI>();
        var category = (ComboBox)Find(form, "cboxCategory");
        // Categories arrive after the form opens; the wait expects "Any" plus the three categories
        // from the server.
        WaitFor(() => category.Items.Count == 4);
        Assert.Equal(new object[] { "Any", "Colony", "Planetary Feature", "Stellar Feature" }, category.Items.Cast<object>());

        string[]? systems = null, names = null, categories = null, curations = null;
        string? found = null;
        // Modal hands the results window to this callback before it closes; the captured columns
        // and label are checked after Modal returns.
        void Look(Form theResults)
        {
            var grid = (DataGridView)Find(theResults, "dataGridView1");
            systems = Column(grid, 0);
            names = Column(grid, 2);
            categories = Column(grid, 3);
            curations = Column(grid, 5);
            found = Find(theResults, "lblResults").Text;
        }

        // Rated 3 or more, nearest first.
        ((ComboBox)Find(form, "cboxMinRating")).SelectedIndex = 3;
        // A "GEC POIs" window with two rows is expected, ordered nearest first.
        Assert.Equal("GEC POIs", Modal(form, "btnGo", DialogResult.None, Look));
        Assert.Equal(new[] { "Colonia", "Eol Prou RS-T d3-1" }, systems);
        Assert.Equal(new[] { "Colony", "Planetary Feature" }, categories);
        Assert.Equal(new[] { "4", "3" }, curations);
        Assert.Equal("Found 2 result(s), showing 2", found);

        // The second search reads the cache the first wrote.
        string cache = Path.Combine(main.Data, "CACHE", "gecpoi.json");
        // Renaming one entry inside the cache file and then seeing the new name in the results
        // proves that the second search read the cache; with chkRareOnly only that row remains.
        File.WriteAllText(cache, File.ReadAllText(cache).Replace("Ringed Earth-like world", "Cached ring"));
        ((CheckBox)Find(form, "chkRareOnly")).Checked = true;
        Assert.Equal("GEC POIs", Modal(form, "btnGo", DialogResult.None, Look));
        Assert.Equal(new[] { "Cached ring" }, names);

        // A category with no matching points gives a "No data" message; geccats.json exists by
        // then because the categories were cached when first loaded.
        category.SelectedItem = "Stellar Feature";
        Assert.Equal("No data", Modal(form, "btnGo"));
        Assert.True(File.Exists(Path.Combine(main.Data, "CACHE", "geccats.json")));

        // Go before the categories have come searches every category.
        form.Close();
        // Without the category cache, the reopened form must fetch the categories again, so Go is
        // clicked before they arrive.
        File.Delete(Path.Combine(main.Data, "CACHE", "geccats.json"));
        ((Button)Find(main.Form, "btnFindGECPOI")).PerformClick();
        Assert.Equal("GEC POIs", Modal(Opened<FormFindGECPOI>(), "btnGo"));
    }

    [Fact]
    public void ELWListFindsTheRecordedWorldsHidesThoseListedAndSavesThem()
    {
        using var main = new MainWindow(null, Journal).Start();
        Click(main.Form, "btnELWList");
        var form = Opened<FormELWList>();
        // btnFindNew collects the Earthlike worlds recorded from the journal: one system, one
        // world and one commander.
        Click(form, "btnFindNew");
        var grid = (DataGridView)Find(form, "dataGridView1");
        Assert.Equal(new[] { "Eol Prou RS-T d3-1" }, Column(grid, 1));
        Assert.Equal(new[] { "1" }, Column(grid, 2));
        Assert.Equal(new[] { "Jameson" }, Column(grid, 4));
        Assert.Equal("Showing 1 of 1 entries", Find(form, "lblELWCount").Text);

        // The service already lists the system: the user marks it hidden.
        Click(form, "btnSelectAll");
        // Answering Yes to the check's question marks the selected rows hidden, so the shown count
        // drops to 0 while the total stays 1.
        Assert.Equal("Results", Modal(form, "btnCheckList", DialogResult.Yes));
        Assert.Equal("Showing 0 of 1 entries", Find(form, "lblELWCount").Text);

        // While another program holds the list file, the save fails: the user is told and the form
        // stays open with the edits.
        using (new FileStream(Path.Combine(main.Data, "elwlist.jsonl"), FileMode.Create, FileAccess.Write, FileShare.None))
            Modal(form, "btnQuitSave");
        // UI.Message holds the text of the message box raised during the save that was blocked.
        Assert.StartsWith("An error occurred in writing ELWList", UI.Message);
        Assert.True(form.Visible);

        // Once the lock is gone the save succeeds, and reopening the list shows that the hidden
        // state was read back from the file.
        Click(form, "btnQuitSave");
        Assert.Contains("\"Hidden\":true", File.ReadAllText(Path.Combine(main.Data, "elwlist.jsonl")));
        Click(main.Form, "btnELWList");
        Assert.Equal("Showing 0 of 1 entries", Find(Opened<FormELWList>(), "lblELWCount").Text);
    }

    [Fact]
    public void ELWSystemsRecordedInAnEarlierSessionAreKnownAtStart()
    {
        // The setup callback writes one elwsystems.jsonl line into the data folder; with no
        // journal and no Start, that file is the only possible source of the entry.
        using var main = new MainWindow(cfg => File.WriteAllText(Path.Combine(Globals.DataLocation, "elwsystems.jsonl"),
            "{\"Commander\":\"Jameson\",\"System\":{\"System\":{\"SystemName\":\"Eol Prou RS-T d3-1\",\"id64\":42840428835}}}\n"));
        Assert.Equal(new[] { "Eol Prou RS-T d3-1" }, main.Core.ELWSystemHandler.GetAll().Keys);
    }

    [Fact]
    public void ELWRarityScoresEachEarthLikeWorldOfASystemFromItsEDSMBodies()
    {
        using var main = new MainWindow(null, Journal).Start();
        Click(main.Form, "btnELWRarity");
        var form = Opened<FormELWRarity>();
        // The date label is built with the current culture's month name, as the expected string
        // is.
        Assert.Equal("Data Generated: " + new DateTime(2024, 6, 1).ToString("MMMM dd yyyy"), Find(form, "lblDate").Text);

        Find(form, "txtSystem").Text = "Eol Prou RS-T d3-1";
        ((Button)Find(form, "btnSubmit")).PerformClick();
        var grid = (DataGridView)Find(form, "dataGridView1");
        // Submit runs in the background: rows being present and the button enabled again together
        // mark its end.
        WaitFor(() => grid.Rows.Count > 0 && Find(form, "btnSubmit").Enabled);
        // The expected values come from the bodies the test server returns for this system, and
        // because whole columns are compared, the row order is part of the expectation.
        Assert.Equal(new[] { "1", "2 a", "4" }, Column(grid, 1));
        Assert.Equal(new[] { "Yes", "No", "No" }, Column(grid, 10));
        Assert.Equal(new[] { "FALSE", "TRUE", "FALSE" }, Column(grid, 4));
        Assert.Equal(new[] { "K (Yellow-Orange) Star", "Class I gas giant", "K (Yellow-Orange) Star" }, Column(grid, 5));
        Assert.Equal("Yes", Column(grid, 11)[2]);
        // Three ELWs, ringed, one moon: 1 / (300/8000 * 500/9300 * 2500/6000)^0.2.
        Assert.Equal(4.122.ToString("0.###"), Column(grid, 12)[0]);
        Assert.Equal("Ultra Rare", Column(grid, 13)[0]);

        Find(form, "txtSystem").Text = "Eol Prou SS-T d3-5";
        // A system with no Earthlike world raises a "No ELWs" message and leaves the previous
        // three rows in the grid.
        Assert.Equal("No ELWs", Modal(form, "btnSubmit"));
        Assert.Equal(3, grid.Rows.Count);
    }
}
