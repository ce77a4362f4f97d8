namespace EliteDangerousJournalProcessor.Tests;

/// <summary>
/// The main window's own jobs, clicked as a user clicks them.
/// </summary>
public class MainWindowTests
{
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
        using var main = new MainWindow(null, Journal);
        Assert.Equal(Core.CoreStatus.ReadCommanders, main.Core.GetStatus());

        UI.Click(main.Form, "btnCore");
        Assert.Contains("Jameson [F1234567]", main.Text("txtOutput"));
        Assert.Equal(Core.CoreStatus.isStopped, main.Core.GetStatus());

        main.Start();
        UI.WaitFor(() => main.Text("txtSystem") == "Eol Prou RS-T d3-94");
        Assert.Equal("Jameson", main.Text("txtCmdr"));

        UI.Click(main.Form, "btnCore");
        UI.WaitFor(() => main.Core.GetStatus() == Core.CoreStatus.isStopped && UI.Find(main.Form, "btnConfig").Enabled);
    }

    [Fact]
    public void CopiesTheSystemNameWithAndWithoutN2()
    {
        using var main = new MainWindow(null, Journal.Take(4).ToArray()).Start();
        // A live jump, as the game writes it while the window follows the journal.
        File.AppendAllLines(Directory.GetFiles(main.Journals).Single(), Journal.Skip(4));
        UI.WaitFor(() => main.Text("txtSystem") == "Eol Prou RS-T d3-94");

        UI.Click(main.Form, "btnCopySystem");
        Assert.Equal("Eol Prou RS-T d3-94", main.Clipboard);
        UI.Click(main.Form, "btnCopySystemNoN2");
        Assert.Equal("Eol Prou RS-T d3-", main.Clipboard);
    }
}
