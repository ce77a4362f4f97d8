using System.Text.Json;
using System.Windows.Forms;
using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor.Tests;

/// <summary>
/// The main window's Boxel Explorer and Boxel Survey buttons and the windows they open, driven
/// as a user does. The services fixture knows Eol Prou RS-T d3-1, d3-2 and d3-94 (Colonia) in
/// one boxel and Eol Prou SS-T d3-5 in the next one along x.
/// </summary>
[Collection("services")]
public class BoxelTests
{
    // Eol Prou RS-T d3-N is this plus N << 35.
    const ulong RST_D3 = 8480690467;

    static string Jump(string theSystem, ulong theId64, string theTime) =>
        $"{{\"timestamp\":\"2024-05-01T{theTime}Z\",\"event\":\"FSDJump\",\"StarSystem\":\"{theSystem}\",\"SystemAddress\":{theId64},\"StarPos\":[-9530.5,-910.28125,19808.125]}}";

    static readonly string[] Journal =
    {
        "{\"timestamp\":\"2024-05-01T10:00:00Z\",\"event\":\"Fileheader\",\"part\":1,\"Odyssey\":true,\"gameversion\":\"4.0.0.1800\",\"build\":\"r300000/r0 \"}",
        "{\"timestamp\":\"2024-05-01T10:00:01Z\",\"event\":\"LoadGame\",\"FID\":\"F1234567\",\"Commander\":\"Jameson\",\"Odyssey\":true}",
        "{\"timestamp\":\"2024-05-01T10:00:02Z\",\"event\":\"Loadout\",\"Ship\":\"anaconda\",\"ShipID\":5,\"ShipName\":\"Far Horizon\",\"ShipIdent\":\"FH-01\"}",
        Jump("Eol Prou RS-T d3-0", RST_D3, "10:01:00"),
        Jump("Eol Prou RS-T d3-94", RST_D3 + (94UL << 35), "10:05:00"),
    };

    static string Text(Form theForm, string theControl) => UI.Find(theForm, theControl).Text;

    [Fact]
    public void ExplorerShowsTheCurrentBoxelMovesCopiesItsSystemsAndFindsOthersInEDSM()
    {
        using var main = new MainWindow(null, Journal).Start();
        UI.Click(main.Form, "btnBoxelExplorer");
        BoxelExplorer explorer = UI.Opened<BoxelExplorer>();
        UI.WaitFor(() => Text(explorer, "lblBoxel") == "Eol Prou RS-T d3-0");
        Assert.Equal("Eol Prou IW-W e1-0", Text(explorer, "lblBoxelContaining"));
        Assert.StartsWith("Eol Prou IL-N c7-0\nEol Prou JL-N c7-0\n", Text(explorer, "lblBoxelsContained"));
        Assert.Equal("Boxel Coordinates (9,4,4)", Text(explorer, "lblBoxelCoordinates"));
        Assert.Equal("Masscode: d", Text(explorer, "lblMasscode"));
        Assert.Equal("Coordinates (-9585,-985,19735) -> (-9505,-905,19815)", Text(explorer, "lblCoordinates"));

        // The neighbour along x: its systems 0 and 1, then those of the boxel containing it,
        // are added to the (internal) clipboard.
        UI.Click(explorer, "btnXup");
        Assert.Equal("Eol Prou SS-T d3-0", Text(explorer, "lblBoxel"));
        UI.Find(explorer, "txtN2End").Text = "1";
        UI.Click(explorer, "btnAddBoxel");
        UI.Click(explorer, "btnAddContaining");
        Assert.Equal("Eol Prou SS-T d3-0\nEol Prou SS-T d3-1\nEol Prou JW-W e1-0\nEol Prou JW-W e1-1\n", main.Clipboard);
        Assert.Equal("Systems in clipboard: 4", Text(explorer, "lblSystemCount"));

        // A name EDSM knows is placed by its id64; one it does not know, from the name itself.
        foreach ((string name, string status, string boxel) in new[]
        {
            ("Eol Prou RS-T d3-1", "System found!", "Eol Prou RS-T d3-0"),
            ("Eol Prou SS-T d3-7", "An error occurred during lookup\r\nBoxel position calculated instead", "Eol Prou SS-T d3-0"),
        })
        {
            UI.Find(explorer, "txtJumpTo").Text = name;
            UI.Click(explorer, "btnJump");
            UI.WaitFor(() => Text(explorer, "lblJumpTo") == status);
            Assert.Equal(boxel, Text(explorer, "lblBoxel"));
        }
    }

    [Fact]
    public void SurveySkipsVisitedAndEDSMSystemsAndIsFollowedJumpByJump()
    {
        using var main = new MainWindow(null, Journal).Start();
        UI.Click(main.Form, "btnBoxelSurvey");
        FormBoxelSurvey form = UI.Opened<FormBoxelSurvey>();
        Assert.Equal("Use Current System (Eol Prou RS-T d3-94)", Text(form, "rbtnCurrent"));
        UI.Click(form, "btnStart");
        Assert.Equal("Eol Prou RS-T d3-", Text(form, "txtPrefix"));
        Assert.Equal("95", Text(form, "txtStartN2"));
        Assert.Equal(RST_D3.ToString(), Text(form, "txtBaseID64"));
        string file = Path.Combine(main.Data, "F1234567", "default.boxelsurvey");
        Assert.Equal(file, Text(form, "txtSaveFilename"));

        ((RadioButton)UI.Find(form, "rbtnZeroN2")).Checked = true;
        ((CheckBox)UI.Find(form, "chkIgnoreVisited")).Checked = true;
        ((CheckBox)UI.Find(form, "chkCheckEDSM")).Checked = true;
        ((CheckBox)UI.Find(form, "chkSendVoxStellar")).Checked = true;
        Assert.Null(UI.Click(form, "btnSaveAndStart"));
        UI.WaitFor(() => form.IsDisposed);

        // Visited: d3-0 and d3-94; in EDSM: d3-1, d3-2 and d3-94. The first left is d3-3.
        BoxelSurvey survey = JsonSerializer.Deserialize<BoxelSurvey>(File.ReadAllText(file))!;
        Assert.Equal(3, survey.CurrentN2);
        Assert.Equal(new ulong[] { 0, 1, 2, 94 }.Select(n => RST_D3 + (n << 35)).OrderBy(n => n), survey.Seen.OrderBy(n => n));
        Assert.Equal("Eol Prou RS-T d3-3", main.Clipboard);
        Assert.Contains("Boxel survey started at Eol Prou RS-T d3-3, 4 system(s) already seen", main.Text("txtOutput"));

        // Arriving there sends the boxel to VoxStellar and moves on to d3-4.
        File.AppendAllLines(Directory.GetFiles(main.Journals).Single(), new[] { Jump("Eol Prou RS-T d3-3", RST_D3 + (3UL << 35), "10:09:00") });
        UI.WaitFor(() => main.Clipboard == "Eol Prou RS-T d3-4");
        Assert.Contains("VoxStellar: Boxel Eol Prou RS-T d3- ", main.Text("txtOutput"));
        survey = JsonSerializer.Deserialize<BoxelSurvey>(File.ReadAllText(file))!;
        Assert.Equal(4, survey.CurrentN2);
        Assert.Contains(RST_D3 + (3UL << 35), survey.Seen);

        // Opened again, the window offers the survey being followed.
        UI.Click(main.Form, "btnBoxelSurvey");
        form = UI.Opened<FormBoxelSurvey>();
        Assert.True(((RadioButton)UI.Find(form, "rbtnExisting")).Checked);
        Assert.Equal(file, Text(form, "txtSurveyFilename"));
        UI.Click(form, "btnStart");
        Assert.Equal("4", Text(form, "txtStartN2"));
    }
}
