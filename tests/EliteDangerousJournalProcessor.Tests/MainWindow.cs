using System.Diagnostics;
using System.Reflection;
using System.Text.Json;
using System.Windows.Forms;
using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor.Tests;

/// <summary>
/// The main window as Program starts it on a base folder made for the test: the current folder
/// and Globals point at it, its DATA folder holds a config file (a journal folder, the internal
/// clipboard, no version check, no overlay), and the window is shown, so its Load creates the Core
/// and initialises it. Buttons are clicked as a user clicks them.
/// </summary>
public sealed class MainWindow : IDisposable
{
    public readonly string Base = Path.Combine(Path.GetTempPath(), "edjp-main-" + Guid.NewGuid().ToString("N"));
    public string Data => Path.Combine(Base, "DATA");
    public string Journals => Path.Combine(Base, "Journals");
    public readonly FormEDJP Form;
    public Core Core => UI.Get<Core>(Form, "core");

    public MainWindow(Action<Config>? theSetup = null, params string[] theJournal)
    {
        Directory.CreateDirectory(Journals);
        Environment.CurrentDirectory = Base;
        Globals.DataLocation = Data;
        Globals.LogLocation = Path.Combine(Data, "LOGS");
        Globals.CacheLocation = Path.Combine(Data, "CACHE");
        Directory.CreateDirectory(Data);

        Config cfg = new Config
        {
            JournalPath = Journals, ScreenshotPath = Journals, ScreenshotOutputPath = Journals, UseInternalClipboard = true,
            CheckNewVersion = false, CheckSelectedSystemInEDSM = false, UseFSSOverlay = false, UseMessageOverlay = false,
        };
        theSetup?.Invoke(cfg);
        File.WriteAllText(FormConfig.ConfigFile, JsonSerializer.Serialize(cfg));
        if (theJournal.Length > 0)
            File.WriteAllLines(Path.Combine(Journals, "Journal.2024-05-01T100000.01.log"), theJournal);

        Form = new FormEDJP();
        Form.Show();
        UI.Pump();
    }

    /// <summary>
    /// Reads the commanders, starts processing and waits until the journals are caught up, as a
    /// user does with the core button.
    /// </summary>
    public MainWindow Start()
    {
        if (Core.GetStatus() == Core.CoreStatus.ReadCommanders)
            UI.Click(Form, "btnCore");
        UI.Click(Form, "btnCore");
        // The core's thread enables the tool groups one by one; the System Clipboard group is the last.
        UI.WaitFor(() => Core.IsProcessingAndUpToDate && UI.Find(Form, "gboxSysClipboard").Enabled);
        return this;
    }

    public string Text(string theControl) => UI.Find(Form, theControl).Text;

    public string Clipboard => Core.ClipboardHandler.InternalClipboard;

    public void Dispose()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            f.Close();
        Core?.Dispose();
        Form.Dispose();
        Environment.CurrentDirectory = Path.GetTempPath();
        try { Directory.Delete(Base, true); } catch (IOException) { }
    }
}

/// <summary>
/// Drives forms as a user does: clicks, typing into controls, answering the message boxes they
/// show.
/// </summary>
public static class UI
{
    public static T Get<T>(object theObject, string theField) =>
        (T)theObject.GetType().GetField(theField, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(theObject)!;

    public static void Set(object theObject, string theField, object? theValue) =>
        theObject.GetType().GetField(theField, BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(theObject, theValue);

    public static Control Find(Form theForm, string theName) => theForm.Controls.Find(theName, true).Single();

    /// <summary>
    /// The text of the last message box a click closed.
    /// </summary>
    public static string? Message;

    /// <summary>
    /// Clicks the named button, or calls the named private handler when it is not a control;
    /// each modal window opened meanwhile (a message box) is shown to theLook, then closed, or
    /// answered with theAnswer, and the caption of the last one returned. With theWait, it waits
    /// for one to open.
    /// </summary>
    public static string? Click(Form theForm, string theName, object? theSender = null, EventArgs? theArgs = null,
        DialogResult theAnswer = DialogResult.None, Action<Form>? theLook = null, bool theWait = false)
    {
        string? text = null;
        Message = null;
        using var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms)
                if (f.Modal)
                {
                    theLook?.Invoke(f);
                    text = f.Text;
                    Message = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) as string;
                    if (theAnswer == DialogResult.None)
                        f.Close();
                    else
                        f.DialogResult = theAnswer;
                    return;
                }
        };
        timer.Start();
        Control[] found = theForm.Controls.Find(theName, true);
        if (found.Length == 1 && found[0] is Button button)
            button.PerformClick();
        else
            theForm.GetType().GetMethod(theName, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(theForm, new[] { theSender, theArgs ?? EventArgs.Empty });
        if (theWait)
            WaitFor(() => text != null);
        else
            Pump();
        timer.Stop();
        return text;
    }

    /// <summary>
    /// Clicks the named button and waits for the modal window (a message box, a dialog) it opens,
    /// at once or after an await: theLook sees it, theAnswer answers it (else it is closed), and its
    /// caption is returned.
    /// </summary>
    public static string Modal(Form theForm, string theButton, DialogResult theAnswer = DialogResult.None, Action<Form>? theLook = null) =>
        Click(theForm, theButton, null, null, theAnswer, theLook, true)!;

    /// <summary>
    /// The window of the given type the last click opened.
    /// </summary>
    public static T Opened<T>() where T : Form
    {
        WaitFor(() => Application.OpenForms.OfType<T>().Any());
        return Application.OpenForms.OfType<T>().Last();
    }

    public static void Pump()
    {
        for (int i = 0; i < 5; i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Waits up to 30 s for the condition, letting the windows handle their messages meanwhile.
    /// </summary>
    public static void WaitFor(Func<bool> theCondition)
    {
        var clock = Stopwatch.StartNew();
        while (true)
        {
            try
            {
                if (theCondition()) return;
            }
            catch (Exception)
            {
                // Not there yet (a file being written, a control not made): look again.
            }
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "timed out");
            Pump();
        }
    }
}
