/*
 * Runs a 600x300 overlay, reads back the last saved frame and checks which screen regions show
 * message text on its grey background. Frame sets the overlay up, lets a test queue messages or
 * flags before Run, waits, and disposes the overlay before reading the frame file. Further tests
 * cover the thread-safety of MessageQueue and the size of the scanner guide image.
 */
using System.Drawing;
using EliteOverlay;

namespace EliteOverlay.Tests;

/// <summary>
/// Runs the overlay on a 600x300 window and reads back the last frame the renderer saved.
/// </summary>
public class OverlayTests
{
    /// <summary>
    /// Left and Right are the bottom 50 pixels of the outer thirds of the 600-wide frame; Centre is
    /// a 60-pixel band in the middle third, from y 120 to 180.
    /// </summary>
    private static readonly Rectangle Left = new Rectangle(0, 250, 200, 50);
    private static readonly Rectangle Centre = new Rectangle(200, 120, 200, 60);
    private static readonly Rectangle Right = new Rectangle(400, 250, 200, 50);

    /// <summary>
    /// Sets the overlay up (Config's font and colour), starts it, waits, stops it and returns the last frame.
    /// </summary>
    private static Bitmap Frame(Action<Overlay> theSteps, int theWaitMs = 500)
    {
        string file = Path.Combine(Path.GetTempPath(), "eliteoverlay-test-frame.png");
        // The fixed path is cleared first, so a run that saves no frame makes new Bitmap(file)
        // throw instead of reading a frame left by an earlier test.
        File.Delete(file);
        Environment.SetEnvironmentVariable("GAMEOVERLAY_FRAME_PNG", file);
        using (var overlay = new Overlay("Eurostile", 22f, 0, 0, 600, 300, new[] { 255, 111, 0 }, true, false, 50, 30, null, null, "", null, null))
        {
            // The steps run before Run, so flags and messages are set before the overlay starts.
            theSteps(overlay);
            overlay.Run();
            // The sleep gives the overlay time to draw, and leaving the using block disposes it
            // before the file is read.
            Thread.Sleep(theWaitMs);
        }
        // GDI+ keeps a file-backed Bitmap's file locked, so the returned copy lets png be disposed
        // and the next call delete the file.
        using (var png = new Bitmap(file)) return new Bitmap(png);
    }

    /// <summary>
    /// True when the region holds text in the message colour (255,111,0) and its grey background.
    /// </summary>
    private static bool Shows(Bitmap theFrame, Rectangle theRegion)
    {
        bool text = false, background = false;
        for (int x = theRegion.Left; x < theRegion.Right; x++)
            for (int y = theRegion.Top; y < theRegion.Bottom; y++)
            {
                Color c = theFrame.GetPixel(x, y);
                // This matches opaque orange like (255,111,0), with the green channel between 60
                // and 160.
                text |= c.A > 200 && c.R > 200 && c.G > 60 && c.G < 160 && c.B < 60;
                // This matches near-black pixels whose alpha is between 130 and 160.
                background |= c.A > 130 && c.A < 160 && c.R + c.G + c.B < 10;
            }
        // One pixel of each kind anywhere in the region is enough; a region with no pixels gives
        // false.
        return text && background;
    }

    private static void AddEverywhere(Overlay theOverlay, int theTTL)
    {
        theOverlay.AddMessage("Left one", theTTL, QueuePosition.BottomLeft, false);
        theOverlay.AddMessage("Centre one", theTTL, QueuePosition.CenterCenter, false);
        theOverlay.AddMessage("Right one", theTTL, QueuePosition.BottomRight, false);
    }

    [Fact]
    public void EachQueueIsDrawnAtItsPlace()
    {
        Bitmap frame = Frame(o => { o.DisplayOverride = true; AddEverywhere(o, 10000); });
        Assert.True(Shows(frame, Left));
        Assert.True(Shows(frame, Centre));
        Assert.True(Shows(frame, Right));
    }

    [Fact]
    public void PurgesEmptyTheQueues()
    {
        Bitmap frame = Frame(o =>
        {
            o.DisplayOverride = true;
            AddEverywhere(o, 10000);
            o.AddMessage("Left two", 10000, QueuePosition.BottomLeft, false);
            o.PurgeQueue(QueuePosition.BottomLeft);
        });
        // The BottomLeft purge removes both left messages, while the other queues keep drawing.
        Assert.False(Shows(frame, Left));
        Assert.True(Shows(frame, Right));

        frame = Frame(o =>
        {
            o.DisplayOverride = true;
            AddEverywhere(o, 10000);
            AddEverywhere(o, 10000);
            o.PurgeAllAndDeactivate();
        });
        Assert.False(Shows(frame, Left) || Shows(frame, Centre) || Shows(frame, Right));
    }

    [Fact]
    public void AMessageGoesAfterItsTTL()
    {
        // With a 300 ms TTL and a 1000 ms wait, the message should be gone from the last frame.
        Bitmap frame = Frame(o => { o.DisplayOverride = true; o.AddMessage("Short", 300, QueuePosition.BottomLeft, true); }, 1000);
        Assert.False(Shows(frame, Left));
    }

    [Fact]
    public void AQueueTakesMessagesWhileTheRenderThreadAgesThem()
    {
        string log = Path.Combine(Path.GetTempPath(), "eliteoverlay-test-queue.log");
        File.Delete(log);
        var queue = new MessageQueue(QueuePosition.BottomLeft, 250, System.Diagnostics.Stopwatch.StartNew(), log);
        Task adding = Task.Run(() =>
        {
            for (int i = 0; i < 200000; i++)
                queue.Add(new Message("Gone at once", 0, "elite", true, false));
        });
        // Only this thread removes, so each Process on a non-empty queue drops one message.
        int removed = 0;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // The 30-second limit ends a stalled run; it then fails the count check instead of
        // hanging.
        while ((!adding.IsCompleted || queue.Count > 0) && clock.Elapsed < TimeSpan.FromSeconds(30))
            if (queue.Count > 0)
            {
                queue.Process();
                removed++;
            }
        // Each of the 200000 messages has TTL 0, so one Process removes each one, and the count
        // matches only when none were lost or counted twice.
        Assert.Equal(200000, removed);
        // The assertion message shows the log's text when a log was written.
        Assert.False(File.Exists(log), File.Exists(log) ? File.ReadAllText(log) : "");
    }

    /// <summary>
    /// Only active with focus (both true), or the override alone, lead to a drawn message.
    /// </summary>
    [Theory]
    [InlineData(false, false, false, false)]
    [InlineData(true, false, false, false)]
    [InlineData(false, true, false, false)]
    [InlineData(true, true, false, true)]
    [InlineData(false, false, true, true)]
    public void DrawsOnlyWhenActiveWithFocusOrOverridden(bool theActive, bool theFocus, bool theOverride, bool theDrawn)
    {
        Bitmap frame = Frame(o =>
        {
            o.UpdateOverlay(theActive, theFocus, false);
            o.DisplayOverride = theOverride;
            o.AddMessage("Here", 10000, QueuePosition.CenterCenter, false);
        });
        Assert.Equal(theDrawn, Shows(frame, Centre));
    }

    [Theory]
    [InlineData(1920, 1080, 1920, 1080)]
    [InlineData(3440, 1440, 2560, 1440)]
    public void TheScannerGuideIsSizedForTheScreen(int theWidth, int theHeight, int theImageWidth, int theImageHeight)
    {
        using var image = new Bitmap(new MemoryStream(new ImageResizer().GetFSSOverlay(theWidth, theHeight)));
        // Both expected sizes keep the screen height and a 16:9 width: 1440 × 16 / 9 = 2560.
        Assert.Equal(new Size(theImageWidth, theImageHeight), image.Size);
    }
}
