/*
 * Watches the game's journal folder and Status.json and turns what it finds into state, saved
 * files, overlay messages and hotkey actions. Initialise builds every helper, loads the saved
 * last-seen state and starts a background loop that calls Heartbeat every HEARTBEAT_INTERVAL ms.
 * Heartbeat either catches up by reading every journal in name order or, once up to date, tails
 * the newest journal from its stored byte offset. Each line goes to JournalEventHandler, which
 * calls back into the public methods here (ProcessVisited, SetCurrentCommander, SetCurrentShip,
 * MarkSystemsSold). The flags isProcessing, isUpdateToDate and isStopping are shared by the loop,
 * the form and power events, and they gate messages, saving and hotkeys.
 */
using EDJPLib;
using Google.OrTools.LinearSolver;
using System.IO;
using System.Numerics;
using System.Text.Json;
using System.Text.RegularExpressions;
using EliteOverlay;
using EDJPLib.JSON;
using System.Windows.Forms;
using System.Collections.Concurrent;
using ICSharpCode.SharpZipLib.Zip;
using static EliteDangerousJournalProcessor.Core;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Owns all per-commander handlers and swaps them when the commander changes, so callers should
    /// read them through the properties rather than keep their own references.
    /// </summary>
    public class Core
    {
        /// <summary>
        /// Delay between the end of one heartbeat and the start of the next; together with the
        /// counters below it sets how often the folder and Status.json are polled.
        /// </summary>
        private const int HEARTBEAT_INTERVAL = 50;      // ms
        /// <summary>
        /// While up to date, the journal folder is scanned for a newer file once the counter goes
        /// past this, which is every 21st heartbeat, roughly 21 × 50 = 1050 ms.
        /// </summary>
        private const int HEARTBEAT_NEW_FILE_CHK = 20;  // x HEARTBEAT_INTERVAL
        /// <summary>
        /// Compared with the GuiFocus value read from Status.json to detect entering and leaving
        /// the galaxy map.
        /// </summary>
        private const int GUIFOCUS_GALMAP = 6;
        /// <summary>
        /// GuiFocus value passed to the overlay as the FSS-view flag.
        /// </summary>
        private const int GUIFOCUS_FSS = 9;
        /// <summary>
        /// Single-bit mask tested against the Status.json Flags word; ProcessFlags acts only when
        /// this bit goes from clear to set.
        /// </summary>
        private const uint FLAGS_FSDCHARGING = 0x00000000_00020000;

        private JSON.Config? cfg;
        private EDJPLib.Log? log;
        private SectorName? sectorName;
        private SeenJournalHandler? journalHandler;
        private CommanderHandler? commanderHandler;
        private VisitedSystemHandler? visitedSystemHandler;
        private ELWSystemHandler? elwSystemHandler;
        private ImageHelper? imageHelper;
        /// <summary>
        /// Current route-plotter state; WaitForGalMap and CheckGuiFocus move it between Idle,
        /// WaitingForGalmap and the collecting states.
        /// </summary>
        private NavRoutePlotterStatus navRoutePlotterStatus;
        /// <summary>
        /// The state to switch to once the galaxy map opens, stored while navRoutePlotterStatus is
        /// WaitingForGalmap.
        /// </summary>
        private NavRoutePlotterStatus statusAfterGalmap;
        private Overlay? overlay;
        /// <summary>
        /// Screen index for the overlay, or null to use the primary screen; only a non-null value
        /// can be cycled by hotkey.
        /// </summary>
        private int? overlayMonitor;

        private ExplorationValueHandler? explorationValueHandler;

        private FSDRouteHelper? routeHelper;

        private KeyPressHandler? kpIncrementRoute;
        private KeyPressHandler? kpDecrementRoute;
        private KeyPressHandler? kpRouteCopy;
        private KeyPressHandler? kpCycleDisplay;
        private KeyPressHandler? kpEnhanceNext;
        private KeyPressHandler? kpInternalPaste;
        private KeyPressHandler? kpSysClipboardIncrement;
        private KeyPressHandler? kpSysClipboardDecrement;
        private KeyPressHandler? kpSysClipboardCopy;
        private KeyPressHandler? kpIncrementBoxel;

        private SeenLast? seenLast;
        private SystemController? currentSystem;

        private FormEDJP? parent;

        // Create other handlers
        JournalEventHandler? journalEventHandler;
        /// <summary>
        /// Replaced by a new instance after catch-up if it has already loaded, so lookups start
        /// fresh once live processing begins.
        /// </summary>
        NonPgSystemHelper? nonPgSystemHelper;
        ClipboardHandler? clipboardHandler;
        /// <summary>
        /// Starts with a shared list file and is replaced by one in the commander's FID folder once
        /// a commander is known.
        /// </summary>
        SysClipboardHelper? sysClipboardHelper;

        // Private variables to contain the processing state of the EDJP system
        private bool isProcessing = false;
        /// <summary>
        /// Holds isProcessing across a suspend so that resume can restore it; null when no suspend
        /// is pending.
        /// </summary>
        private bool? sleepIsProcessing;
        /// <summary>
        /// False while the journals are being caught up; messages, hotkeys, Status.json polling and
        /// most UI updates wait until it is true.
        /// </summary>
        private bool isUpdateToDate = false;
        /// <summary>
        /// Set by SetProcessing(false); the heartbeat does the actual stop so that the final flush
        /// and button update happen on the loop.
        /// </summary>
        private bool isStopping = false;
        private bool isEliteActiveWindow = false;
        /// <summary>
        /// Marks a heartbeat in progress; Heartbeat skips a pass while it is set, and Dispose waits
        /// for it to clear.
        /// </summary>
        private bool isDoingHeartbeat = false;
        private bool isDisposing = false;
        /// <summary>
        /// Counts up-to-date heartbeats since the last scan for a newer journal file.
        /// </summary>
        private int heartbeatNewFileChkCnt;

        // GUI Stuff
        int guiFocus = 0;
        /// <summary>
        /// Heartbeats left before another Status.json read error may be logged, so a persistent
        /// error is logged about once per 600 ticks instead of every tick.
        /// </summary>
        int guiErrorCountdown = 0;

        // Used in ProcessFlags
        uint oldFlags = 0;

        /// <summary>
        /// Must be called once before anything else: every other member dereferences fields set
        /// here. Steps run in dependency order: log, journal and commander stores, saved state,
        /// per-commander handlers, overlay, hotkeys, then the heartbeat loop.
        /// </summary>
        public void Initialise(JSON.Config theCfg, FormEDJP theParent)
        {
            // Initialise state
            IsOdyssey = true;
            // The clicked and plotted system pairs start with the same ID64 and name so route code
            // has a valid starting point before any click or plot is seen.
            LastNeutronRange = 0;
            EnhanceImage = false;
            LastClickedSystemID64 = 10477373803;
            LastClickedSystemName = "Sol";
            LastPlottedSystemID64 = 10477373803;
            LastPlottedSystemName = "Sol";

            // Kept true during setup so a Dispose that runs early waits, and cleared just before
            // the heartbeat loop starts.
            isDoingHeartbeat = true;

            cfg = theCfg;
            log = new EDJPLib.Log(Globals.LogLocation, "EDJP", "Core", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            log.WriteLine("\r\n-----------------------------------------------------------------------------------------");
            log.WriteLog("Core Initialised [EDJP v" + cfg.EDJPVersion() + "]", EDJPLib.LogLevel.Info);
            // ProcessorAffinity is a bit mask of allowed CPUs; it is logged in hex so each set bit
            // maps to one core.
            long cpuAffinity = Process.GetCurrentProcess().ProcessorAffinity.ToInt64();
            log.WriteLog("Processor Affinity: 0x" + cpuAffinity.ToString("X"), EDJPLib.LogLevel.Info);
            log.WriteLog($"Windows: {Environment.OSVersion}", EDJPLib.LogLevel.Info);
            sectorName = new SectorName();
            parent = theParent;
            journalHandler = new SeenJournalHandler(Path.Combine(Globals.DataLocation, "journals.json"), this);
            log.WriteLog("SeenJournalHandler initialised", EDJPLib.LogLevel.Info);
            commanderHandler = new CommanderHandler(Path.Combine(Globals.DataLocation, "commanders.jsonl"), this);
            log.WriteLog("CommanderHandler initialised", EDJPLib.LogLevel.Info);
            isProcessing = false;
            isUpdateToDate = false;
            isStopping = false;

            journalEventHandler = new JournalEventHandler(this, cfg);

            sysClipboardHelper = new SysClipboardHelper(this, Path.Combine(Globals.DataLocation, "sysclipboard.jsonl"));

            // Load saved state
            seenLast = new SeenLast();
            // Loads the last journal, position, commander and system from disk; the version lets
            // SeenLast handle files written by another version.
            seenLast.Initialise(Path.Combine(Globals.DataLocation, "seenlast.json"), log, cfg.EDJPVersion());
            // Only show the details panel when a system has been recorded; zero means nothing has
            // been seen yet.
            if (seenLast.StarSystemID64 > 0)
            {
                UpdateParentDetails(seenLast, string.Empty);
            }
            log.WriteLog("SeenLast initialised", EDJPLib.LogLevel.Info);

            elwSystemHandler = new ELWSystemHandler(Path.Combine(Globals.DataLocation, "elwsystems.jsonl"), this);
            log.WriteLog("ELWSystemHandler initialised", EDJPLib.LogLevel.Info);
            // Path-less handlers are placeholders so the fields are never null when no commander
            // is known yet; they are replaced below or in SetCurrentCommander.
            visitedSystemHandler = new VisitedSystemHandler();
            explorationValueHandler = new ExplorationValueHandler();

            currentSystem = new SystemController();

            // When the last commander is known, every per-commander file lives under a folder
            // named by that commander's FID, and the saved current system is reloaded from there.
            if (commanderHandler.Exists(seenLast!.CommanderName))
            {
                visitedSystemHandler = new VisitedSystemHandler(Path.Combine(Globals.DataLocation, commanderHandler.Get(seenLast.CommanderName).FID, "visited.dat"));
                explorationValueHandler = new ExplorationValueHandler(Path.Combine(Globals.DataLocation, commanderHandler.Get(seenLast.CommanderName).FID, "exploration_data.dat"),
                    Path.Combine(Globals.DataLocation, commanderHandler.Get(seenLast.CommanderName).FID, "exploration_sold.dat"),
                    cfg.TerraformablePercentageWW, cfg.TerraformablePercentageHMC, cfg.TerraformablePercentageOther);
                routeHelper = new FSDRouteHelper(Path.Combine(Globals.DataLocation, commanderHandler.Get(seenLast.CommanderName).FID, "router.jsonl"), this, cfg);

                sysClipboardHelper = new SysClipboardHelper(this, Path.Combine(Globals.DataLocation, commanderHandler.Get(seenLast.CommanderName).FID, "sysclipboard.jsonl"));

                ReadCurrentSystem();
            }
            log.WriteLog("VisitedSystemHandler initialised", EDJPLib.LogLevel.Info);

            UpdateSysClipboard();

            // A configured monitor index that is not below the screen count falls back to null,
            // which means the primary screen. For example, DisplayMonitor 2 with two screens gives
            // null, while 1 stays 1.
            overlayMonitor = (cfg.DisplayMonitor.HasValue && cfg.DisplayMonitor >= Screen.AllScreens.Count()) ? null : cfg.DisplayMonitor;
            // The overlay is only created when either the FSS or the message overlay is enabled;
            // otherwise the overlay field stays null and every overlay call is skipped.
            if (cfg.UseFSSOverlay | cfg.UseMessageOverlay)
            {
                InitialiseOverlay(overlayMonitor);
            }

            // Setup key presses
            kpIncrementRoute = cfg.KeyPresses.ContainsKey("SystemIncrement") ? new KeyPressHandler(cfg.KeyPresses["SystemIncrement"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("SystemIncrement"));
            kpDecrementRoute = cfg.KeyPresses.ContainsKey("SystemDecrement") ? new KeyPressHandler(cfg.KeyPresses["SystemDecrement"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("SystemDecrement"));
            kpCycleDisplay = cfg.KeyPresses.ContainsKey("CycleDisplay") ? new KeyPressHandler(cfg.KeyPresses["CycleDisplay"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("CycleDisplay"));
            kpEnhanceNext = cfg.KeyPresses.ContainsKey("EnhanceNextImage") ? new KeyPressHandler(cfg.KeyPresses["EnhanceNextImage"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("EnhanceNextImage"));
            kpInternalPaste = cfg.KeyPresses.ContainsKey("InternalPaste") ? new KeyPressHandler(cfg.KeyPresses["InternalPaste"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("InternalPaste"));
            kpRouteCopy = cfg.KeyPresses.ContainsKey("SystemCopy") ? new KeyPressHandler(cfg.KeyPresses["SystemCopy"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("SystemCopy"));
            kpSysClipboardCopy = cfg.KeyPresses.ContainsKey("SystemClipboardCopy") ? new KeyPressHandler(cfg.KeyPresses["SystemClipboardCopy"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("SystemClipboardCopy"));
            kpSysClipboardIncrement = cfg.KeyPresses.ContainsKey("SystemClipboardIncrement") ? new KeyPressHandler(cfg.KeyPresses["SystemClipboardIncrement"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("SystemClipboardIncrement"));
            kpSysClipboardDecrement = cfg.KeyPresses.ContainsKey("SystemClipboardDecrement") ? new KeyPressHandler(cfg.KeyPresses["SystemClipboardDecrement"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("SystemClipboardDecrement"));
            kpIncrementBoxel = cfg.KeyPresses.ContainsKey("IncrementBoxel") ? new KeyPressHandler(cfg.KeyPresses["IncrementBoxel"]) : new KeyPressHandler(JSON.Config.GetDefaultKey("IncrementBoxel"));

            imageHelper = new ImageHelper(this, cfg.ScreenshotPath, cfg.ScreenshotOutputPath, cfg.EnhancedImageFontFamily, cfg.ScreenshotNameFormat, cfg.FormatDateTime);
            log.WriteLog("ImageHelper initialised", EDJPLib.LogLevel.Info);

            clipboardHandler = new ClipboardHandler(cfg.UseInternalClipboard);
            log.WriteLog($"ClipboardHandler initialised (interal = {cfg.UseInternalClipboard})", EDJPLib.LogLevel.Info);

            // TextHistory holds every shown message joined with CRLF and is mirrored to the form
            // by AddMessage.
            TextHistory = "";
            nonPgSystemHelper = new NonPgSystemHelper(this);

            // Heartbeat
            bool noError = true;
            isDisposing = false;
            isEliteActiveWindow = false;

            isDoingHeartbeat = false;

            navRoutePlotterStatus = NavRoutePlotterStatus.Idle;
            // Suspend and resume are tracked so processing can be restored after sleep; Dispose
            // removes this handler.
            Microsoft.Win32.SystemEvents.PowerModeChanged += OnPowerChange;
            // Fire-and-forget loop: each pass waits HEARTBEAT_INTERVAL and then awaits a whole
            // heartbeat, so passes run one after another. Any exception shows a box and ends the
            // loop for good; restarting needs a new Initialise.
            Task.Run(async () =>
            {
                while (noError && !isDisposing)
                {
                    try
                    {
                        await Task.Delay(HEARTBEAT_INTERVAL);
                        await Heartbeat();
                    }
                    catch (TaskCanceledException ex)
                    {
                        log.WriteLog(ex.Message, EDJPLib.LogLevel.Fatal);
                        MessageBox.Show("An error occurred: " + ex.Message);
                        isProcessing = false;
                        noError = false;
                    }
                    catch (Exception ex)
                    {
                        log.WriteLog(ex.Message, EDJPLib.LogLevel.Fatal);
                        log.WriteLog(ex.StackTrace ?? "", EDJPLib.LogLevel.Fatal);
                        MessageBox.Show("An error occurred: " + ex.Message);
                        isProcessing = false;
                        noError = false;
                    }
                }
            });
        }

        public bool EnhanceImage { get; set; }
        public string TextHistory { get; set; }
        public bool IsOdyssey { get; set; }
        public double LastNeutronRange { get; set; }
        public bool LastOverchargeSupercharge { get; set; }
        public ulong LastClickedSystemID64 { get; set; }
        public ulong LastPlottedSystemID64 { get; set; }
        public string LastClickedSystemName { get; set; }
        public string LastPlottedSystemName { get; set; }

        /// <summary>
        /// Null-forgiving getter; valid only between Initialise and Dispose, like the other handler
        /// properties below.
        /// </summary>
        public SectorName SectorName { get { return sectorName!; } }

        public string GetDebug()
        {
            return explorationValueHandler!.GetDebug();
        }

        /// <summary>
        /// Called with the finished system's data. Systems with an Earth-like world are also logged
        /// per commander, and every system is added to exploration value. theFlush forces the
        /// values to disk now. The running value text file is rewritten only when live and enabled
        /// in the config, so it is skipped during catch-up. Errors are logged and never rethrown.
        /// </summary>
        public void SaveCurrentSystemData(bool theFlush)
        {
            try
            {
                if (this.CurrentSystem.ContainsELW)
                {
                    elwSystemHandler!.Add(this.seenLast!.CommanderName, this.currentSystem!);
                }

                explorationValueHandler!.Add(this.CurrentSystem);

                if (theFlush)
                {
                    explorationValueHandler!.Flush();
                }

                if (isUpdateToDate && cfg!.WriteExplorationDataValue)
                {
                    explorationValueHandler!.WriteExplorationDataValue(Path.Combine(Globals.DataLocation, "current_exploration_value.txt"));
                }
            }
            catch (Exception ex)
            {
                log!.WriteLog("An error occurred [SaveCurrentSystemData]: " + ex.Message, EDJPLib.LogLevel.Error);
            }
        }

        /// <summary>
        /// Passes the sold systems and the current location to the value handler. It flushes only
        /// when something was marked and processing is live, which keeps catch-up from writing on
        /// every sale event.
        /// </summary>
        public void MarkSystemsSold(List<string> theSystems, DateTime theStamp)
        {
            if (explorationValueHandler!.MarkDataSold(theSystems, theStamp, this.currentSystem!.System.SystemName, this.currentSystem.System.id64) && this.IsProcessingAndUpToDate)
            {
                explorationValueHandler.Flush();
            }
        }

        /// <summary>
        /// Replaced wholesale by ReadCurrentSystem and by callers through the setter;
        /// SaveCurrentSystem serializes whatever instance is here.
        /// </summary>
        public SystemController CurrentSystem
        {
            get
            {
                return currentSystem!;
            }
            set
            {
                currentSystem = value;
            }
        }

        public NavRoutePlotterStatus NavRoutePlotterStatus
        {
            get { return navRoutePlotterStatus; }
            set { navRoutePlotterStatus = value; }
        }


        public NonPgSystemHelper NonPgSystemHelper
        {
            get
            {
                return nonPgSystemHelper!;
            }
        }

        /// <summary>
        /// Win32 calls used only to read the foreground window title once per heartbeat.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int count);

        /// <summary>
        /// Sets isEliteActiveWindow from the foreground window title. The title must start with
        /// "Elite" and contain "CLIENT". When GetWindowText returns 0 characters, the placeholder
        /// title matches neither test, so the result is false. Titles longer than 255 characters
        /// are cut off at the 256-char buffer.
        /// </summary>
        private void UpdateActiveWindowTitle()
        {
            const int nChars = 256;
            System.Text.StringBuilder Buff = new(nChars);
            IntPtr handle = GetForegroundWindow();
            string windowString = "Unicorn";

            if (GetWindowText(handle, Buff, nChars) > 0)
            {
                windowString = Buff.ToString();
            }

            isEliteActiveWindow = windowString.StartsWith("Elite") && windowString.Contains("CLIENT");
        }

        public SeenLast SeenLast
        {
            get
            {
                return seenLast!;
            }
        }

        public EDJPLib.Log Log
        {
            get
            {
                return log!;
            }
        }

        /// <summary>
        /// Reads the first line of Status.json as GameStatus and reacts to GuiFocus transitions and
        /// Flags changes. It runs once per heartbeat, only while live. The file is opened with
        /// ReadWrite sharing so the game can keep writing it. Any error, including a half-written
        /// file, is swallowed and logged at most once per 600 calls.
        /// </summary>
        private void CheckGuiFocus()
        {
            if (guiErrorCountdown > 0)
            {
                guiErrorCountdown--;
            }

            FileStream? fs = null;
            try
            {
                if (cfg != null)
                {
                    fs = new FileStream(Path.Combine(cfg.JournalPath!, "Status.json"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                    using (StreamReader sr = new(fs))
                    {
                        string? line = sr.ReadLine();

                        if (!string.IsNullOrEmpty(line))
                        {
                            var gs = JsonSerializer.Deserialize<EDJPLib.JSON.GameStatus>(line)!;
                            if (gs.GuiFocus != null)
                            {
                                int focus = (int)gs.GuiFocus;
                                if (guiFocus != focus)
                                {
                                    // Changed
                                    if (focus == GUIFOCUS_GALMAP && navRoutePlotterStatus == NavRoutePlotterStatus.WaitingForGalmap)
                                    {
                                        navRoutePlotterStatus = statusAfterGalmap;
                                        ShowMessageEnteringGalmap(statusAfterGalmap);
                                    }
                                    else if (focus == GUIFOCUS_GALMAP)
                                    {
                                        if (this.cfg!.UpdateClipboardWhenEnteringGalMap && !string.IsNullOrEmpty(this.routeHelper!.GetCurrentDestinationSystem()))
                                        {
                                            this.routeHelper!.ClipboardSetText(this.routeHelper!.GetCurrentDestinationSystem()!, false);
                                        }
                                    }
                                    else if (guiFocus == GUIFOCUS_GALMAP)
                                    {
                                        navRoutePlotterStatus = NavRoutePlotterStatus.Idle;
                                        if (RouteHelper!.StopCollectingSystems())
                                        {
                                            AddMessage("No longer capturing systems for route", QueuePosition.BottomLeft);
                                        }
                                    }
                                    // Stored only on change, so each transition is handled once
                                    // even though the file is polled every tick.
                                    guiFocus = focus;
                                }
                            }
                            // Flags are checked separately from focus, so an FSD charge is noticed
                            // even when focus has not changed.
                            if (oldFlags != gs.Flags)
                            {
                                ProcessFlags(gs.Flags);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (guiErrorCountdown == 0)
                {
                    Log!.WriteLog("Error reading status.json: " + ex.Message, EDJPLib.LogLevel.Error);
                    guiErrorCountdown = 600;  // x HEARTBEAT_INTERVAL
                }
            }
            finally
            {
                if (fs != null)
                {
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// Update EDJP state from flags from Status.json
        /// </summary>
        /// <param name="newFlags"></param>
        private void ProcessFlags(uint newFlags)
        {
            // Rising edge only. With oldFlags lacking the bit and newFlags having it, the message
            // is sent once; while the bit stays set on later reads, nothing is sent again.
            if ((newFlags & FLAGS_FSDCHARGING) == FLAGS_FSDCHARGING && (this.oldFlags & FLAGS_FSDCHARGING) == 0)
            {
                // Switch to FSD = FSD charging
                journalEventHandler!.SendLastEDSMSystemMessage();
            }

            oldFlags = newFlags;
        }

        /// <summary>
        /// Only the two collecting states have a message; any other state shows nothing.
        /// </summary>
        private void ShowMessageEnteringGalmap(NavRoutePlotterStatus theStatus)
        {
            switch (theStatus)
            {
                case NavRoutePlotterStatus.CollectSystemsSelect:
                    AddMessage("Capturing clicked systems, leave Galaxy Map to finish", QueuePosition.BottomLeft);
                    return;
                case NavRoutePlotterStatus.CollectSystemsPlotRoute:
                    AddMessage("Capturing plotted routes, leave Galaxy Map to finish", QueuePosition.BottomLeft);
                    return;
            }
        }

        /// <summary>
        /// Starts a galaxy-map capture. If the map is already open it takes effect at once;
        /// otherwise CheckGuiFocus applies it when GuiFocus next changes to the map.
        /// </summary>
        public void WaitForGalMap(NavRoutePlotterStatus theNextStatus)
        {
            if (guiFocus == GUIFOCUS_GALMAP)
            {
                navRoutePlotterStatus = theNextStatus;
                statusAfterGalmap = theNextStatus;
                ShowMessageEnteringGalmap(theNextStatus);
            }
            else
            {
                // Set WaitForGalMap processing flag
                navRoutePlotterStatus = NavRoutePlotterStatus.WaitingForGalmap;
                statusAfterGalmap = theNextStatus;
            }
        }

        // Worker section
        private async Task Heartbeat()
        {
            if (isProcessing)
            {
                if (isDoingHeartbeat)
                {
                    Log!.WriteLog("Heartbeat murmur", EDJPLib.LogLevel.Debug);
                    return;
                }

                // Cleared at the end of the method; an exception in between leaves it set, but
                // that also ends the heartbeat loop.
                isDoingHeartbeat = true;

                UpdateActiveWindowTitle();

                bool  doSave = false;

                // Live mode needs the recorded journal to still exist; otherwise this tick falls
                // through to the catch-up scan in the else branch.
                if (isUpdateToDate && File.Exists(this.SeenLast.JournalFullPath))
                {
                    // Prime
                    var fs1 = new FileStream(seenLast!.JournalFullPath!, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    fs1.Close();
                    fs1.Dispose();
                    var currentJournal = new FileInfo(seenLast.JournalFullPath!);
                    // Only the bytes after the stored Filesize are new. Seeking there means each
                    // line is handed to ProcessLine once across ticks.
                    if (currentJournal.Length > seenLast.Journal!.Filesize)
                    {
                        // Read this one
                        fs1 = new FileStream(currentJournal.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        fs1.Seek(seenLast.Journal.Filesize, SeekOrigin.Begin);

                        parent!.UpdateProgress("Processing " + currentJournal.Name);
                        bool isBeta = seenLast.Journal.IsBeta;
                        using (StreamReader fh = new StreamReader(fs1))
                        {
                            string? s;
                            while ((s = fh.ReadLine()) != null)
                            {
                                // After a line reports the journal as beta, the rest are still
                                // read so the stored position reaches the end, but none of them
                                // are processed. The beta flag is saved with the journal, so a
                                // beta file is skipped from then on.
                                if (!isBeta)
                                {
                                    isBeta = await journalEventHandler!.ProcessLine(s);
                                }
                            }
                            seenLast.Journal.Filesize = fs1.Position;
                            seenLast.Journal.IsBeta = isBeta;
                        }

                        // Records the new size and beta flag in the seen-journals store before
                        // seenLast is saved below.
                        journalHandler!.Update(this.seenLast!.Journal);

                        doSave = true;
                        fs1.Dispose();
                    }

                    heartbeatNewFileChkCnt++;
                    // Every 21st live tick, for example, the folder is checked for a newer journal
                    // by parsed name. The old file's tail has already been read above in this same
                    // tick.
                    if (heartbeatNewFileChkCnt > HEARTBEAT_NEW_FILE_CHK)
                    {
                        heartbeatNewFileChkCnt = 0;
                        // Check directory for new files
                        currentJournal = GetNewestJournal();
                        if (currentJournal.FullName != seenLast.JournalFullPath)
                        {
                            log!.WriteLog($"New Journal seen: {currentJournal.Name} [{currentJournal.FullName},{seenLast.JournalFullPath},{seenLast.Journal.Filename}]", EDJPLib.LogLevel.Info);
                            seenLast.Journal.Filename = currentJournal.Name;
                            seenLast.JournalFullPath = currentJournal.FullName;
                            // A new journal is read from offset 0 in full and then added to the
                            // seen store as a new entry.
                            seenLast.Journal.Filesize = 0;

                            // Read this one from the start
                            fs1 = new FileStream(currentJournal.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            parent!.UpdateProgress("Processing " + currentJournal.Name);

                            bool isBeta = false;
                            using (StreamReader fh = new StreamReader(fs1))
                            {
                                string? s;
                                while ((s = fh.ReadLine()) != null)
                                {
                                    if (!isBeta)
                                    {
                                        isBeta = await journalEventHandler!.ProcessLine(s);
                                    }
                                }
                                seenLast.Journal.Filesize = fs1.Position;
                                seenLast.Journal.IsBeta = isBeta;
                            }

                            journalHandler!.Add(new JSON.Journal(currentJournal.Name, seenLast.Journal.Filesize, isBeta));
                            doSave = true;
                            fs1.Dispose();
                        }
                    }

                    // The stop requested by SetProcessing finishes here: exploration values are
                    // flushed and the form button refreshed before the flags clear.
                    if (isStopping)
                    {
                        log!.WriteLog("isProcessing set false", EDJPLib.LogLevel.Debug);
                        isProcessing = false;
                        isStopping = false;
                        explorationValueHandler!.Flush();
                        if (this.parent != null)
                        {
                            this.parent.UpdateCoreButton();
                        }

                        GC.Collect();
                    }

                    if (this.parent != null)
                    {
                        this.parent.UpdateProgress(isProcessing ? "Waiting" : "");
                    }
                }
                else
                {
                    // Catch-up: journals are taken oldest first by parsed name. Unseen files are
                    // read from the start, while seen ones only load their stored size into
                    // seenLast.Journal, so the tail is picked up in live mode.
                    List<FileInfo> filesInDir = GetJournalList();
                    foreach (FileInfo currentJournal in filesInDir)
                    {
                        // Checked on every file so a stop requested mid-scan takes effect before
                        // the next file.
                        if (isProcessing)
                        {
                            if (!journalHandler!.Exists(currentJournal.Name))
                            {
                                // NEW one, need to read this one from the start
                                seenLast.Journal!.Filename = currentJournal.Name;
                                seenLast.Journal.Filesize = 0;
                                seenLast.JournalFullPath = currentJournal.FullName;

                                FileStream fs = new FileStream(currentJournal.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                                bool isBeta = false;
                                this.parent!.UpdateProgress("Processing " + currentJournal.Name);
                                log!.WriteLog("Processing " + currentJournal.Name, EDJPLib.LogLevel.Info);

                                using (StreamReader fh = new StreamReader(fs))
                                {
                                    string? s;
                                    while ((s = fh.ReadLine()) != null)
                                    {
                                        if (!isBeta)
                                        {
                                            isBeta = await journalEventHandler!.ProcessLine(s);
                                        }
                                    }
                                    seenLast.Journal.Filesize = fs.Position;
                                    seenLast.Journal.IsBeta = isBeta;
                                }
                                fs.Dispose();

                                journalHandler!.Add(new JSON.Journal(currentJournal.Name, seenLast.Journal.Filesize, isBeta));
                                doSave = true;
                            }
                            else
                            {
                                seenLast.Journal!.Filesize = journalHandler!.Get(currentJournal.Name).Filesize;
                            }

                            if (isStopping)
                            {
                                log!.WriteLog("isProcessing set false", EDJPLib.LogLevel.Debug);
                                isStopping = false;
                                isProcessing = false;
                                explorationValueHandler!.Flush();
                                parent!.UpdateCoreButton();
                            }
                        }
                    }

                    // Reaching here while still processing means every journal has been handled,
                    // so live mode starts on the next tick. The current system is saved and the
                    // details refreshed now that the data reflects the latest journal.
                    if (isProcessing)
                    {
                        isUpdateToDate = true;
                        if (this.NonPgSystemHelper.IsLoaded)
                        {
                            nonPgSystemHelper = null;
                            nonPgSystemHelper = new NonPgSystemHelper(this);
                        }

                        SaveCurrentSystem();
                        parent!.UpdateCoreButton();
                        UpdateParentDetails(seenLast.CommanderName, seenLast.StarSystem, seenLast.ShipName);
                        GC.Collect();
                    }
                    parent!.UpdateProgress(isProcessing ? "Waiting" : "");
                }
                // Journal sizes, the visited-system buffer and seenLast are written only when a
                // journal was actually read this tick.
                if (doSave)
                {
                    await SaveSeenData();
                }

                // Status.json and hotkeys are ignored during catch-up, so game state from old
                // journals cannot trigger UI actions.
                if (isUpdateToDate && isProcessing)
                {
                    CheckGuiFocus();
                    await CheckKeypresses();
                }

                if (overlay != null && isProcessing)
                {
                    overlay.UpdateOverlay(this.IsProcessingAndUpToDate, this.isEliteActiveWindow, guiFocus == GUIFOCUS_FSS);
                }
                isDoingHeartbeat = false;
            }
        }

        /// <summary>
        /// Persists the seen-journal list, buffered visited systems and the last-seen state, in
        /// that order.
        /// </summary>
        private async Task SaveSeenData()
        {
            journalHandler!.WriteAll();
            visitedSystemHandler!.WriteBuffer();
            await this.SeenLast.SaveJSON();
        }

        /// <summary>
        /// Returns file list based on Journal.YYYY-MM-DDTHHMMSS.VV.log & Journal.YYMMDDHHMMSS.VV.log
        /// </summary>
        /// <returns></returns>
        private List<FileInfo> GetJournalList()
        {
            List<FileInfo> flist = new List<FileInfo>();
            try
            {
                flist = Directory.EnumerateFiles(cfg!.JournalPath!, "Journal.*.log")
                    .Where((f) => { return ULongFromJournalName(new FileInfo(f).Name) != 0; })
                    .OrderBy((f) => { return ULongFromJournalName(new FileInfo(f).Name); })
                    .Select((f) => { return new FileInfo(f); })
                    .ToList<FileInfo>();
            }
            catch (Exception ex)
            {
                log!.WriteLog("[GetJournalList] " + ex.Message, EDJPLib.LogLevel.Error);
                isProcessing = false;
                this.parent!.UpdateCoreButton();
            }
            return flist;
        }

        /// <summary>
        /// Turns both journal name styles into the same 16-digit number, or 0 if neither pattern
        /// matches. Short names gain a "20" century prefix: digits 123456789012 with version 01
        /// give 2012345678901201. Long names drop the dashes and the T, so equal timestamps give
        /// equal numbers.
        /// </summary>
        public ulong ULongFromJournalName(string theFilename)
        {
            // Journal.[YYMMDDHHMMSS].[VV].log
            ulong flong = 0;
            if (Regex.Match(theFilename, "^Journal\\.[0-9]{12}\\.[0-9]{2}\\.log$").Success)
            {
                ulong.TryParse("20" + theFilename.Substring(8, 12) + theFilename.Substring(21, 2), out flong);
            }
            // Journal.[YYYY-MM-DD]T[HHMMSS].[VV].log
            if (flong == 0 && Regex.Match(theFilename, "^Journal\\.[0-9]{4}-[0-9]{2}-[0-9]{2}T[0-9]{6}\\.[0-9]{2}\\.log$").Success)
            {
                ulong.TryParse(
                    theFilename.Substring(8, 4) + theFilename.Substring(13, 2) + theFilename.Substring(16, 2) + // YYYYMMDD
                    theFilename.Substring(19, 6) + theFilename.Substring(26, 2), out flong);                    // HHMMSSVV
            }
            // A 0 result is logged at Info and makes callers skip the file.
            if (flong == 0)
            {
                log!.WriteLog("Failed to parse Journal " + theFilename, EDJPLib.LogLevel.Info);
            }
            return flong;
        }

        /// <summary>
        /// Same filter and order as GetJournalList but returns only the newest. Last throws when no
        /// name parses, and that exception reaches the heartbeat loop's catch.
        /// </summary>
        private FileInfo GetNewestJournal()
        {
            return Directory.EnumerateFiles(cfg!.JournalPath!, "Journal.*.log")
                .Where((f) => { return ULongFromJournalName(new FileInfo(f).Name) != 0; })
                .OrderBy((f) => { return ULongFromJournalName(new FileInfo(f).Name); })
                .Select((f) => { return new FileInfo(f); })
                .Last<FileInfo>();
        }

        /// <summary>
        /// Polls every hotkey once per tick. JustPressed is used so that holding a key acts once,
        /// not on every 50 ms tick. Route keys need an active route mode, and system-clipboard keys
        /// need a non-empty list. Both groups also need live processing.
        /// </summary>
        private async Task CheckKeypresses()
        {
            if (this.routeHelper != null && (this.routeHelper.RouteMode != JSON.FSDRouteMode.None) && IsProcessingAndUpToDate)
            {
                // Skips the rest of the current boxel. The mode display is refreshed even when the
                // skip fails.
                if (kpIncrementBoxel!.JustPressed())
                {
                    if (await this.routeHelper.IncrementBoxel())
                    {
                        this.AddMessage("Boxel skipped, Clipboard set to " + this.routeHelper.GetCurrentDestinationSystem(), QueuePosition.BottomLeft);
                    }
                    this.UpdateParentDetails(string.Empty, string.Empty, string.Empty, this.routeHelper.CurrentMode, 0, string.Empty);
                }

                if (kpIncrementRoute!.JustPressed())
                {
                    if (await this.routeHelper.IncrementRoute())
                    {
                        this.AddMessage("Clipboard set to " + this.routeHelper.GetCurrentDestinationSystem(), QueuePosition.BottomLeft);
                    }
                    else
                    {
                        this.AddMessage("Cannot target next system", QueuePosition.BottomLeft, false);
                    }
                    this.UpdateParentDetails(string.Empty, string.Empty, string.Empty, this.routeHelper.CurrentMode, 0, string.Empty);
                }

                // Unlike IncrementRoute, DecrementRoute is not awaited.
                if (kpDecrementRoute!.JustPressed())
                {
                    if (this.routeHelper.DecrementRoute())
                    {
                        this.AddMessage("Clipboard set to " + this.routeHelper.GetCurrentDestinationSystem(), QueuePosition.BottomLeft);
                    }
                    else
                    {
                        this.AddMessage("Cannot target previous system", QueuePosition.BottomLeft, false);
                    }
                    this.UpdateParentDetails(string.Empty, string.Empty, string.Empty, this.routeHelper.CurrentMode, 0, string.Empty);
                }

                if (kpRouteCopy!.JustPressed())
                {
                    string str = this.routeHelper.GetCurrentDestinationSystem()!;
                    this.clipboardHandler!.SetText(str);
                    this.AddMessage("Clipboard set to " + str, QueuePosition.BottomLeft, false);
                }
            }

            if (kpCycleDisplay!.JustPressed())
            {
                // Cycles through screens with wrap-around: index 1 with two screens becomes (1 +
                // 1) % 2 = 0. The overlay is rebuilt on the new screen.
                if (overlayMonitor != null)
                {
                    overlayMonitor = (overlayMonitor + 1) % Screen.AllScreens.Count();
                    InitialiseOverlay(overlayMonitor);
                    this.AddMessage($"OverlayMonitor set to {overlayMonitor}", QueuePosition.BottomLeft);
                }
                else
                {
                    this.AddMessage("OverlayMonitor cannot be cycled when DisplayMonitor is default, amend config", QueuePosition.BottomLeft);
                }
            }

            if (kpEnhanceNext!.JustPressed())
            {
                EnhanceImage = !EnhanceImage;
                this.AddMessage("Next screenshot will " + (EnhanceImage ? "be" : "not be") + " enhanced", QueuePosition.BottomLeft);
            }

            // Internal paste works in two steps. The press only arms it, and the text is typed by
            // the check below once HasModifier is false. This way it is sent after the modifier is
            // released rather than while it is held.
            if (cfg!.UseInternalClipboard && kpInternalPaste!.JustPressed())
            {
                kpInternalPaste.ActivateOnRelease = true;
            }

            if (cfg.UseInternalClipboard && kpInternalPaste!.ActivateOnRelease && !kpInternalPaste.HasModifier)
            {
                kpInternalPaste.ActivateOnRelease = false;
                if (!string.IsNullOrEmpty(this.ClipboardHandler.InternalClipboard))
                {
                    // SendWait types the stored text into the foreground window as keystrokes and
                    // blocks until they are processed.
                    System.Windows.Forms.SendKeys.SendWait(this.ClipboardHandler.InternalClipboard);
                }
            }

            if (IsProcessingAndUpToDate && sysClipboardHelper!.Systems.Count > 0)
            {
                if (kpSysClipboardCopy!.JustPressed())
                {
                    string str = this.sysClipboardHelper.CurrentSystem!;
                    this.clipboardHandler!.SetText(str);
                    this.AddMessage("Clipboard set to " + str, QueuePosition.BottomLeft, false);
                }

                // Next(true) moves forward and Next(false) back. The clipboard and form are
                // updated only when the position actually moved.
                if (kpSysClipboardIncrement!.JustPressed())
                {
                    if (sysClipboardHelper!.Next(true))
                    {
                        string str = this.sysClipboardHelper.CurrentSystem!;
                        this.clipboardHandler!.SetText(str);
                        this.AddMessage("Clipboard set to " + str, QueuePosition.BottomLeft, false);
                        UpdateSysClipboard();
                    }
                    else
                    {
                        this.AddMessage("Cannot increment System Clipboard", QueuePosition.BottomLeft, false);
                    }
                }

                if (kpSysClipboardDecrement!.JustPressed())
                {
                    if (sysClipboardHelper!.Next(false))
                    {
                        string str = this.sysClipboardHelper.CurrentSystem!;
                        this.clipboardHandler!.SetText(str);
                        this.AddMessage("Clipboard set to " + str, QueuePosition.BottomLeft, false);
                        UpdateSysClipboard();
                    }
                    else
                    {
                        this.AddMessage("Cannot decrement System Clipboard", QueuePosition.BottomLeft, false);
                    }
                }
            }
        }

        /// <summary>
        /// Finds every commander and FID by scanning at most the first 200 lines of each journal
        /// for LoadGame events. A bad line is logged at Debug and skipped. A file that cannot be
        /// opened raises a fatal error that ends the process. It returns the handler's formatted
        /// list after writing it to disk.
        /// </summary>
        public string ReadAllCommanders()
        {
            List<FileInfo> flist = GetJournalList();

            foreach (FileInfo journal in flist)
            {
                try
                {
                    FileStream fs1 = new FileStream(journal.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    using StreamReader fh = new StreamReader(fs1);
                    string? s;
                    int cnt = 0;
                    parent!.UpdateProgress("Reading " + journal.Name);
                    while ((s = fh.ReadLine()) != null && cnt < 200)
                    {
                        try
                        {
                            var j = JsonSerializer.Deserialize<EDJPLib.JSON.JournalEvent>(s);
                            if (j!.Event == "LoadGame")
                            {
                                EDJPLib.JSON.JournalLoadGame json = JsonSerializer.Deserialize<EDJPLib.JSON.JournalLoadGame>(s)!;
                                commanderHandler!.AddOrUpdate(json.Commander, json.FID);
                            }
                        }
                        catch (Exception ex)
                        {
                            log!.WriteLog("Error deserializing JSON: " + ex.Message, EDJPLib.LogLevel.Debug);
                        }
                        cnt++;
                    }
                    fs1.Dispose();
                }
                catch (Exception ex)
                {
                    this.RaiseFatalError("An error occurred " + journal.FullName + ": " + ex.Message);
                }
            }
            parent!.UpdateProgress("Finished reading commanders");
            commanderHandler!.WriteAll();
            return commanderHandler.NiceOutput();
        }

        public ClipboardHandler ClipboardHandler { get { return clipboardHandler!; } }

        /// <summary>
        /// Assumes the last-seen commander is registered in the commander store.
        /// </summary>
        public string GetCurrentCommanderFID()
        {
            return commanderHandler!.Get(seenLast!.CommanderName).FID;
        }

        /// <summary>
        /// Records the commander and, only when the name differs from the last one seen, rebuilds
        /// every per-commander handler on that FID's folder. The old exploration handler is flushed
        /// before it is replaced so its buffered values are not lost. The UI and current system
        /// refresh only when live.
        /// </summary>
        public void SetCurrentCommander(string theCommanderName, string theFID)
        {
            commanderHandler!.AddOrUpdate(theCommanderName, theFID);

            if (seenLast!.CommanderName != theCommanderName)
            {
                visitedSystemHandler!.Dispose();
                visitedSystemHandler = new VisitedSystemHandler(Path.Combine(Globals.DataLocation, commanderHandler.Get(theCommanderName).FID, "visited.dat"));
                seenLast.CommanderName = theCommanderName;
                explorationValueHandler!.Flush();
                explorationValueHandler = new ExplorationValueHandler(Path.Combine(Globals.DataLocation, commanderHandler.Get(theCommanderName).FID, "exploration_data.dat"),
                    Path.Combine(Globals.DataLocation, commanderHandler.Get(theCommanderName).FID, "exploration_sold.dat"), cfg!.TerraformablePercentageWW,
                    cfg.TerraformablePercentageHMC, cfg.TerraformablePercentageOther);

                log!.WriteLog("New Commander Seen - VisitedSystemHandler/ExplorationValueHandler initialised [" + commanderHandler.Get(theCommanderName).FID + "]", EDJPLib.LogLevel.Info);

                this.routeHelper = new FSDRouteHelper(Path.Combine(Globals.DataLocation, commanderHandler.Get(seenLast.CommanderName).FID, "router.jsonl"), this, cfg!);

                sysClipboardHelper = new SysClipboardHelper(this, Path.Combine(Globals.DataLocation, commanderHandler.Get(seenLast.CommanderName).FID, "sysclipboard.jsonl"));

                if (this.IsProcessingAndUpToDate)
                {
                    this.UpdateParentDetails(this.SeenLast, routeHelper.CurrentMode);
                    this.UpdateSysClipboard();
                    ReadCurrentSystem();
                }
            }
        }

        /// <summary>
        /// Empty values fall back: no type becomes "-", and no name takes the type. Empty type and
        /// name both end up as "-".
        /// </summary>
        public void SetCurrentShip(string theShipType, string theShipName, string theShipID)
        {
            this.SeenLast!.ShipType = string.IsNullOrEmpty(theShipType) ? "-" : theShipType;
            this.SeenLast.ShipName = string.IsNullOrEmpty(theShipName) ? this.SeenLast.ShipType : theShipName;
            this.SeenLast.ShipID = theShipID;
            log!.WriteLog($"Ship loudout {theShipType}/{theShipName}/{theShipID}]", EDJPLib.LogLevel.Debug);

            if (this.IsProcessingAndUpToDate)
            {
                this.UpdateParentDetails(this.SeenLast, routeHelper!.CurrentMode);
            }
        }

        /// <summary>
        /// Records a jump. A missing ID64 is derived from the name: procedural names are turned
        /// into an ID64 from coordinates and name parts, and other names are looked up. An ID64
        /// that stays 0 is not added to visited systems, but the name and ID64 are still stored as
        /// the current system.
        /// </summary>
        public void ProcessVisited(DateTime theVisitedDateTime, ulong theId64, string theSystemName, Coords? theCoords)
        {
            // SystemDetails didn't have ID64
            if (theId64 == 0)
            {
                SystemNameComponents sysname = new(theSystemName);
                if (sysname.IsProcGen)
                {
                    // Only procedural names reach this call, and they need coordinates, so
                    // theCoords must be set here.
                    theId64 = new ID64(theCoords!, sysname.MasscodeLetter, sysname.N2).GetID64;
                }
                else
                {
                    theId64 = nonPgSystemHelper!.Lookup(theSystemName);
                }
            }

            // SystemDetails may remain unknown
            if (theId64 > 0)
            {
                visitedSystemHandler!.Add(theVisitedDateTime, theId64);
            }
            seenLast!.StarSystem = theSystemName;
            seenLast!.StarSystemID64 = theId64;
            theCoords = null;

            // Route progress and the details panel follow only live jumps, not ones replayed
            // during catch-up.
            if (this.IsProcessingAndUpToDate)
            {
                routeHelper!.ProcessSystem(theSystemName, theId64);
                this.UpdateParentDetails(this.SeenLast, this.routeHelper.CurrentMode);
            }
        }

        /// <summary>
        /// Shows both the full system name and the sector's name for the same ID64 without the
        /// final number, built from theLast.StarSystemID64.
        /// </summary>
        public void UpdateParentDetails(SeenLast theLast, string theMode)
        {
            this.UpdateParentDetails(theLast.CommanderName, theLast.StarSystem, sectorName!.GetSystemName(new ID64(theLast.StarSystemID64), false), theMode, theLast.StarSystemID64, theLast.ShipName);
        }

        public void UpdateParentDetails(string theCmdr, string theSystem, string theShipName)
        {
            parent!.UpdateDetails(theCmdr, theSystem, theShipName);
        }

        public void UpdateParentDetails(string theCmdr, string theSystem, string theSystemNoN2, string theMode, ulong theID64, string theShipName)
        {
            this.parent!.UpdateDetails(theCmdr, theSystem, theSystemNoN2, theMode, theID64, theShipName);
        }

        /// <summary>
        /// Start clears isUpdateToDate, so the next heartbeat runs a full catch-up scan before
        /// going live. Stop only raises isStopping and clears the overlay at once. While a stop is
        /// pending, every call is ignored, including a new start.
        /// </summary>
        public void SetProcessing(bool theValue)
        {
            if (!isStopping)   // If isStopping true, panic
            {
                if (theValue)
                {
                    // Start processing if not already processing
                    isProcessing = theValue;
                    isUpdateToDate = false;
                }
                else
                {
                    // Flag stopping; the heartbeat finishes the stop so that the persist/overlay is still updated
                    isStopping = true;
                    if (overlay != null && overlay.Active)
                    {
                        overlay.PurgeAllAndDeactivate();
                    }
                }
                log!.WriteLog($"isProcessing is {isProcessing}, isUpdateToDate is {isUpdateToDate}, isStopping is {isStopping}", EDJPLib.LogLevel.Info);
            }
        }

        /// <summary>
        /// Saves isProcessing on suspend and restores it on resume. A resume without a saved value
        /// changes nothing.
        /// </summary>
        private void OnPowerChange(object s, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            switch (e.Mode)
            {
                case Microsoft.Win32.PowerModes.Resume:
                    if (sleepIsProcessing != null)
                    {
                        isProcessing = (bool)sleepIsProcessing;
                        sleepIsProcessing = null;
                    }
                    break;
                case Microsoft.Win32.PowerModes.Suspend:
                    sleepIsProcessing = isProcessing;
                    break;
            }
        }

        /// <summary>
        /// True only when running and caught up; most live-only behaviour checks this.
        /// </summary>
        public bool IsProcessingAndUpToDate { get { return isProcessing && isUpdateToDate; } }

        /// <summary>
        /// Adds a message at the default position, purging as the config says.
        /// </summary>
        public void AddMessage(string theMessage)
        {
            AddMessage(theMessage, QueuePosition.BottomLeft);
        }

        public void AddMessage(string theMessage, QueuePosition thePosition)
        {
            AddMessage(theMessage, thePosition, cfg!.PurgeMessageQueueOnNewMessage);
        }

        /// <summary>
        /// Dropped completely during catch-up, so events replayed from old journals never reach the
        /// overlay or the history. With thePurgeQueue, older messages at the same position are
        /// cleared first.
        /// </summary>
        public void AddMessage(string theMessage, QueuePosition thePosition, bool thePurgeQueue)
        {
            if (isUpdateToDate)
            {
                if (overlay != null)
                {
                    if (thePurgeQueue)
                    {
                        overlay.PurgeQueue(thePosition);
                    }
                    overlay.AddMessage(theMessage, cfg!.MessageTTL, thePosition, true);
                }

                TextHistory += (string.IsNullOrEmpty(TextHistory) ? "" : "\r\n") + theMessage;
                parent!.UpdateTextHistory(TextHistory);
            }
        }

        /// <summary>
        /// The stored history is always cleared, but the form is told only when live.
        /// </summary>
        public void EmptyHistory()
        {
            if (isUpdateToDate)
            {
                parent!.UpdateTextHistory("");
            }

            TextHistory = "";
        }

        /// <summary>
        /// Returns an empty string when no commander is known, and callers treat that as "do not
        /// save or load".
        /// </summary>
        private string CurrentSystemFilename()
        {
            if (seenLast != null && commanderHandler!.Exists(seenLast.CommanderName))
            {
                return Path.Combine(Globals.DataLocation, commanderHandler!.Get(seenLast.CommanderName).FID, "current.dat");
            }

            return "";
        }

        /// <summary>
        /// theOverride saves even when not live; Dispose uses it after processing has been switched
        /// off. Both sides of the | are always evaluated.
        /// </summary>
        public void SaveCurrentSystem(bool theOverride = false)
        {
            if (IsProcessingAndUpToDate | theOverride)
            {
                try
                {
                    // Read-only properties are skipped so the file holds only data that
                    // deserialization can set back.
                    var cSysJSONOptions = new JsonSerializerOptions()
                    {
                        WriteIndented = false,
                        IgnoreReadOnlyProperties = true,
                    };

                    if (CurrentSystemFilename() != "")
                    {
                        string csysjson = JsonSerializer.Serialize(currentSystem, cSysJSONOptions);
                        File.WriteAllText(CurrentSystemFilename(), csysjson);
                    }
                }
                catch (Exception ex)
                {
                    log!.WriteLog("Failed to write current system data [" + CurrentSystemFilename() + "]: " + ex.Message, EDJPLib.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Replaces currentSystem from the commander's current.dat. If the JSON cannot be parsed,
        /// the error is logged and the existing instance is kept.
        /// </summary>
        public void ReadCurrentSystem()
        {
            string fn = CurrentSystemFilename();
            if (File.Exists(fn))
            {
                string csysjson = File.ReadAllText(fn);
                try
                {
                    currentSystem = JsonSerializer.Deserialize<SystemController>(csysjson)!;
                    log!.WriteLog("CurrentSystem read [" + fn + "]", EDJPLib.LogLevel.Debug);
                }
                catch (Exception ex)
                {
                    log!.WriteLog("Failed to read current system data [" + fn + "]: " + ex.Message, EDJPLib.LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Replaces the whole system-clipboard list and refreshes the form's description.
        /// </summary>
        public void SetSystemClipboard(List<string> systems)
        {
            this.sysClipboardHelper!.SetList(systems);
            this.UpdateSysClipboard();
        }

        /// <summary>
        /// Moves forward or back in the system clipboard and, on success, copies the new system and
        /// shows a message that clears older ones at the same position. Returns whether it moved.
        /// </summary>
        public bool SystemClipboardNext(bool increment)
        {
            bool moved = this.sysClipboardHelper!.Next(increment);
            if (moved)
            {
                this.ClipboardHandler.SetText(sysClipboardHelper!.CurrentSystem);
                this.UpdateSysClipboard();
                this.AddMessage($"Clipboard set to {sysClipboardHelper!.CurrentSystem}", QueuePosition.BottomLeft, true);
            }
            return moved;
        }

        public SysClipboardHelper SystemClipboardHelper { get { return sysClipboardHelper!; } }
        public void UpdateSysClipboard()
        {
            this.parent!.UpdateSysClipboard(sysClipboardHelper!.CurrentSystemDesc);
        }

        /// <summary>
        /// Shows a modal error box, logs if the log still exists (errors from logging are ignored),
        /// and ends the process with exit code -1. It never returns.
        /// </summary>
        public void RaiseFatalError(string theMessage)
        {
            MessageBox.Show(theMessage, "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            try { Log.WriteLog(theMessage, EDJPLib.LogLevel.Fatal); } catch { };
            Environment.Exit(-1);
        }

        /// <summary>
        /// Checks run in order: no known commanders comes first, then running, then a pending stop,
        /// then stopped.
        /// </summary>
        public CoreStatus GetStatus()
        {
            CoreStatus status = CoreStatus.Unknown;

            if (commanderHandler!.Count == 0)
            {
                status = CoreStatus.ReadCommanders;
            }
            else if (isProcessing)
            {
                status = isUpdateToDate ? CoreStatus.isProcessingAndUpToDate : CoreStatus.isProcessing;
            }
            else if (isStopping)
            {
                status = CoreStatus.isStopping;
            }
            else if (!isProcessing)
            {
                status = CoreStatus.isStopped;
            }

            return status;
        }

        /// <summary>
        /// Rebuilds the overlay on the given screen, or on the primary screen for null. A non-null
        /// index must be below the screen count. The overlay log file gets a new name each calendar
        /// day.
        /// </summary>
        public void InitialiseOverlay(int? theMonitor)
        {
            var monitor = (theMonitor == null) ? Screen.PrimaryScreen!.Bounds : Screen.AllScreens[(int)theMonitor].Bounds;

            // Dispose overlay AFTER getting monitor boundaries
            overlay?.Dispose();

            // Set up overlay
            string overlayLog = Path.Combine(Globals.LogLocation, "Overlay_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            overlay = new Overlay(cfg!.OverlayFont, cfg.OverlayFontSize, monitor.X, monitor.Y, monitor.Width, monitor.Height, cfg!.OverlayFontColour,
               cfg.UseMessageOverlay, cfg.UseFSSOverlay, cfg.FSSOverlayAlpha, cfg.OverlayFPS, cfg.IndentLeftPopup, cfg.IndentRightPopup, overlayLog,
                    cfg.OverlayFPSMeasure, cfg.OverlayVSync);
            log!.WriteLog($"Overlay initialised [{cfg.UseFSSOverlay},{cfg.UseMessageOverlay}]", EDJPLib.LogLevel.Info);
            // AlwaysShowOverlay forces display on; OverlayOverride can change this later.
            if (cfg!.AlwaysShowOverlay)
            {
                overlay.DisplayOverride = true;
                log!.WriteLog("Overlay set to AlwaysOn is true", EDJPLib.LogLevel.Info);
            }
            overlay.Run();
        }

        /// <summary>
        /// Set-only; ignored while no overlay exists.
        /// </summary>
        public bool OverlayOverride
        {
            set
            {
                if (overlay != null) { overlay.DisplayOverride = value; }
            }
        }

        public ELWSystemHandler ELWSystemHandler
        {
            get
            {
                return elwSystemHandler!;
            }
        }
        public VisitedSystemHandler VisitedSystemHandler
        {
            get
            {
                return visitedSystemHandler!;
            }
        }

        public ImageHelper ImageHelper
        {
            get
            {
                return imageHelper!;
            }
        }

        public ExplorationValueHandler ExplorationValueHandler
        {
            get
            {
                return explorationValueHandler!;
            }
        }

        public FSDRouteHelper RouteHelper
        {
            get { return routeHelper!; }
        }

        public string Version
        {
            get
            {
                return "EDJP v" + cfg!.EDJPVersion();
            }
        }

        /// <summary>
        /// Shutdown order matters. The flags stop the loop and heartbeat work. The loop then spins
        /// until the running heartbeat clears isDoingHeartbeat, or 10,000,000 iterations pass.
        /// After that the data is flushed and saved with the override, before the fields are
        /// cleared. Any member that needs these fields is unusable afterwards.
        /// </summary>
        public void Dispose()
        {
            isDisposing = true;
            isProcessing = false;

            // Busy-waits instead of sleeping, so the wait is bounded by the iteration count, not
            // by time.
            for (int i = 0; isDoingHeartbeat && i < 10000000; i++)
            {
                // burn baby burn
            }

            if (explorationValueHandler != null)
            {
                explorationValueHandler.Flush();
            }

            Microsoft.Win32.SystemEvents.PowerModeChanged -= OnPowerChange;
            overlay?.Dispose();
            try
            {
                // Errors while saving are ignored so that the remaining cleanup still runs.
                SaveCurrentSystem(true);
            }
            catch
            {
                // se la vie
            }
            parent = null;
            log = null;
            sectorName = null;
            journalHandler = null;
            commanderHandler = null;
            visitedSystemHandler?.Dispose();
            visitedSystemHandler = null;
            elwSystemHandler = null;
            seenLast = null;
            currentSystem = null;
            explorationValueHandler = null;
            journalEventHandler = null;
            nonPgSystemHelper = null;
            cfg = null;
        }

        /// <summary>
        /// Returned by GetStatus; the numbers are explicit, so callers that store or compare them
        /// keep their meaning.
        /// </summary>
        public enum CoreStatus
        {
            ReadCommanders = 0,
            isProcessing = 1,
            isProcessingAndUpToDate = 2,
            isStopping = 3,
            isStopped = 4,
            Unknown = 5
        }
    }
}
