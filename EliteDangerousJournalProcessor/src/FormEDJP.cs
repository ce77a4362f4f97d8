/*
 * Runs the main window that drives a Core journal processor and opens the tool windows built
 * around it. On load it creates the Core, reads or asks for the config, passes both the config and
 * this form to Core.Initialise, restores the saved window position and starts a one-shot timer
 * that checks for a newer release. Core reports back through the public UpdateProgress,
 * UpdateCoreButton, UpdateDetails, UpdateTextHistory and UpdateSysClipboard methods, and each of
 * them marshals to the UI thread when called from elsewhere. UpdateCoreButton reads the Core
 * status, caches it in coreStatus and enables the feature groups only while processing is caught
 * up; the click handlers then branch on that cached status or call Core directly. Each tool window
 * is kept in its own field, so LaunchForm can refocus an open window instead of opening a second
 * copy.
 */
using System.Diagnostics;
using System.Drawing;
using System.Net.Http;
using System.Text.Json;
using EDJPLib;
using CommandLine;
using EliteOverlay;
using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor
{
    public partial class FormEDJP : Form
    {
        Config? cfg;     // Use only after cfg is loaded by LoadCFG. Pass to other classes where you need to use it.
        /// <summary>
        /// Created in the constructor before InitializeComponent, so it exists for every later
        /// handler; the version check and Boxel Explorer each write to their own separate Log with
        /// a different section name.
        /// </summary>
        readonly Log log;
        /// <summary>
        /// Replaced by a new instance on load and after each config change; the handlers that use
        /// it depend on FormEDJP_Load having run first.
        /// </summary>
        Core? core;
        /// <summary>
        /// Last status read from core by UpdateCoreButton or _loadCfgAndInitialise; btnCore_Click
        /// decides what to do from this cached value rather than from a fresh read.
        /// </summary>
        Core.CoreStatus coreStatus;
        /// <summary>
        /// Kept so that a second click refocuses and retargets the open explorer, and so that
        /// UpdateDetails can push new ID64 values to it.
        /// </summary>
        BoxelExplorer? boxelExplorer = null;
        /// <summary>
        /// Each window field here starts null and is filled only by LaunchForm, which reuses the
        /// window while it can still take focus.
        /// </summary>
        FormELWList? formELWList = null;
        FormELWRarity? formELWRarity = null;
        /// <summary>
        /// ELW rarity data, fetched from the API on the first successful Rarity Checker click and
        /// reused by every later window.
        /// </summary>
        ELWRarity? elwRarity = null;
        FormBoxelSurvey? formBoxelSurvey = null;
        FormMakeRoute? formMakeRoute = null;
        FormFollowRoute? formFollowRoute = null;
        FormOptimizeRoute? formOptimizeRoute = null;
        FormNeutronRoute? formNeutronRoute = null;
        FormBulkLookup? formBulkLookup = null;
        FormReference? formReference = null;
        FormID64Convert? formID64Convert = null;
        FormFindGECPOI? formFindGECPOI = null;
        FormSysClipboard? formSysClipboard = null;
        FormNearestCarriers? formNearestCarriers = null;
        FormMakeMap? formMakeMap = null;
        FormDistanceCompare? formDistanceCompare = null;
        FormCoordBoxel? formCoordBoxel = null;
        FormCAPI? formCAPI = null;
        FormVSCToRoute? formVSCToRoute = null;

        readonly string EDJPURL = "https://edjp.example/";
        readonly string DONATEURL = "https://donate.example/";

        /// <summary>
        /// Entry assembly version, read in _loadCfgAndInitialise; IsBeta and CheckNewVersion both
        /// need it to be set first.
        /// </summary>
        private System.Version? _version = null;
        /// <summary>
        /// One-shot timer: its first tick stops it, so the version check runs once, about five
        /// seconds after load.
        /// </summary>
        private System.Windows.Forms.Timer? _timer;
        private string _stringVersion;
        /// <summary>
        /// Last non-empty system name without suffix received by UpdateDetails; it is empty until
        /// the first such update and is copied as it stands by btnCopySystemNoN2.
        /// </summary>
        private string _systemNoN2;

        public FormEDJP()
        {
            log = new Log(Globals.LogLocation, "EDJP", "UI", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            InitializeComponent();
            this.Icon = Properties.Resources.edjp_icon_64a;
        }

        private void FormEDJP_Load(object sender, EventArgs e)
        {
            _systemNoN2 = "";
            // The Core must exist before _loadCfgAndInitialise, because that method calls
            // core.Initialise and core.GetStatus.
            core = new Core();

            _loadCfgAndInitialise();

            log.WriteLog("Check window position");

            // A saved position of (0,0) counts as never saved. A restore also needs
            // LocationResetCount below 5 and RestoreWindowPosition on. The count rises by one on
            // each close and is reset to 0 by btnCore_Click, the Boxel Explorer button and every
            // LaunchForm call. With a count of 4 the position is restored; with 5 the values are
            // only logged and the default position stays.
            if (Settings.Default.FormEDJPPosition.X != 0 || Settings.Default.FormEDJPPosition.Y != 0)
            {
                if (Settings.Default.LocationResetCount < 5 && cfg.RestoreWindowPosition)
                {
                    // Only the saved top-left corner is tested. A window whose corner lies in some
                    // working area is restored even if most of it would be off-screen.
                    if (IsOnScreen(Settings.Default.FormEDJPPosition))
                    {
                        SetFormPosition(this, Settings.Default.FormEDJPPosition);
                        log.WriteLog($"Window set to ({Location.X},{Location.Y})");
                    }
                    else
                        log.WriteLog($"Not setting window position");
                }
                else
                    log.WriteLog($"{Settings.Default.FormEDJPPosition.X},{Settings.Default.FormEDJPPosition.Y},{Settings.Default.LocationResetCount},{cfg.RestoreWindowPosition}");
            }
            else
                log.WriteLog($"{Settings.Default.FormEDJPPosition.X},{Settings.Default.FormEDJPPosition.Y},{Settings.Default.LocationResetCount},{cfg.RestoreWindowPosition}");

            log.WriteLog($"Check '{Globals.CacheLocation}' exists");
            // A failure here only shows a message, and loading goes on without the cache folder.
            try
            {
                // Create cache location if it doesn't exist
                if (!Directory.Exists(Globals.CacheLocation))
                {
                    Directory.CreateDirectory(Globals.CacheLocation);
                    log.WriteLog($"'{Globals.CacheLocation}' created");
                }
            }
            catch (Exception ex) { MessageBox.Show("Unable to create directory: " + ex.Message); }

            log.WriteLog("Adding tooltips");
            AddToolTip(btnCopySystem, "Copy System name to clipboard");
            AddToolTip(btnCopySystemNoN2, "Copy System name without suffix to clipboard");
            AddToolTip(btnStopRouting, "Stop following route or boxel survey");
            AddToolTip(btnCopyWaypoint, "Copy current waypoint to clipboard");
            AddToolTip(btnWaypointNext, "Skip to next waypoint");
            AddToolTip(btnWaypointBack, "Back to previous waypoint");
            AddToolTip(btnSysClipboardCopy, "Copy from System Clipboard to clipboard");
            AddToolTip(btnSysClipboardNext, "Skip to next destination");
            AddToolTip(btnSysClipboardBack, "Back to previous destination");
            AddToolTip(btnSysClipboardClear, "Empty System Clipboard");
            AddToolTip(btnIncrementBoxel, "Increment Boxel");
            AddToolTip(btnCopyAllSys, "Copy all remaining systems to clipboard");

            _timer = new System.Windows.Forms.Timer();
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Interval = 5000;
            _timer.Start();
            log.WriteLog("_timer created");

            log.WriteLog("FormLoad complete");
        }

        /// <summary>
        /// Returns true if the point lies inside the working area (the screen minus taskbars) of
        /// any attached monitor, and false if no monitor contains it.
        /// </summary>
        private bool IsOnScreen(Point pt)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.Contains(pt))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Makes a new ToolTip for each button; ShowAlways lets the tip appear even when this form
        /// is not the active window.
        /// </summary>
        private void AddToolTip(Button theButton, string theToolTip)
        {
            ToolTip ttTip = new ToolTip();
            ttTip.ShowAlways = true;
            ttTip.SetToolTip(theButton, theToolTip);
        }

        /// <summary>
        /// Entry point used at load time; it is the same as passing true, so auto-start may apply.
        /// </summary>
        private void _loadCfgAndInitialise()
        {
            _loadCfgAndInitialise(true);
        }
        /// <summary>
        /// Rebuilds cfg and initialises the current core with it, so the caller must create a fresh
        /// core first. processstartbutton is true only on the first load, so a config change made
        /// through btnConfig_Click never starts processing by itself.
        /// </summary>
        private void _loadCfgAndInitialise(bool processstartbutton)
        {
            // If no config file exists, this default object is passed to FormConfig and is then
            // used after the dialog closes.
            cfg = new Config();
            if (!File.Exists(FormConfig.ConfigFile))
                new FormConfig(cfg).ShowDialog();
            else
            {
                try
                {
                    // The lines are joined with spaces before parsing, so a file spread over many
                    // lines parses as one JSON document. Any read or parse failure ends the
                    // process with exit code -1.
                    string[] lines = System.IO.File.ReadAllLines(FormConfig.ConfigFile);
                    cfg = JsonSerializer.Deserialize<Config>(String.Join(" ", lines));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Cannot read config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(-1);
                }
            }

            _version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            _stringVersion = $"{_version.Major}.{_version.Minor}.{_version.Build}";
            if (IsBeta())
                _stringVersion += " [beta]";
            _UpdateText(lblVersion, "v" + _stringVersion);

            core.Initialise(cfg, this);
            log.WriteLog("Version: " + _stringVersion);

            // The status is read right after Initialise so the button text and the groups match
            // the new core; for example, ReadCommanders shows "Read Commanders".
            coreStatus = core.GetStatus();
            UpdateCoreButton();

            _UpdateText(lblStatus, "");
            log.WriteLog($"Flags: {processstartbutton},{cfg.AutoStartOnRun},{coreStatus}");
            // Auto-start needs all three conditions: first load, AutoStartOnRun set, and a stopped
            // core. A core in ReadCommanders is left for the user to act on.
            if (processstartbutton && cfg.AutoStartOnRun && coreStatus == Core.CoreStatus.isStopped)
            {
                log.WriteLog("Set Processing True");
                core.SetProcessing(true);
                UpdateCoreButton();
                UpdateProgress("Checking Journals");
            }
            log.WriteLog("_loadCfgAndInitialise complete");
        }

        /// <summary>
        /// Declared async void so the timer handler can await the network check. The timer is
        /// stopped before the await, so a slow reply cannot overlap a second check. The update link
        /// becomes visible only when a newer build was found.
        /// </summary>
        private async void _timer_Tick(object sender, EventArgs e)
        {
            log.WriteLog("_timer_Tick invoked");
            _timer.Stop();
            _timer.Enabled = false;
            if (await CheckNewVersion())
                SetVisible(lnkUpdate, true);
            log.WriteLog("_timer_Tick finished");
        }

        private bool IsBeta()
        {
            // Odd build numbers mark beta releases: 2.3.5 is a beta, 2.3.4 is not.
            return _version.Build % 2 == 1;
        }

        /// <summary>
        /// Returns true when the published version is newer than this one, comparing Major, then
        /// Minor, then Build; Revision is ignored. A beta build also compares against the beta
        /// channel when the stable release is not newer. Any exception is logged to the
        /// version-check log and the result stays false.
        /// </summary>
        private async Task<bool> CheckNewVersion()
        {
            var ret = false;
            if (cfg.CheckNewVersion)
            {
                var vclog = new Log(Globals.LogLocation, "EDJP", "VC", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
                vclog.WriteLog("Checking for new version");
                try
                {
                    vclog.WriteLog($"This Version: {_version}");

                    var edjp = new EDJPHelper(cfg.Version, vclog);
                    // Because of ConfigureAwait(false), the rest of this method may run off the UI
                    // thread, so it only logs and returns; the caller shows the link.
                    var newVersion = new Version(await edjp.APICheckVersion(false).ConfigureAwait(false));
                    vclog.WriteLog($"Latest: {newVersion}");
                    // Example: running 2.3.5 with a latest release of 2.4.0, the Major values are
                    // equal and Minor 4 is greater than 3, so the result is true. A latest release
                    // of 1.9.9 passes none of the three tests.
                    if (newVersion.Major > _version.Major)
                    {
                        ret = true;
                    }
                    else if (newVersion.Major == _version.Major && newVersion.Minor > _version.Minor)
                    {
                        ret = true;
                    }
                    else if (newVersion.Major == _version.Major && newVersion.Minor == _version.Minor && newVersion.Build > _version.Build)
                    {
                        ret = true;
                    }
                    else if (IsBeta())
                    {
                        // Reached only by a beta build when the stable release is not newer.
                        // Running beta 2.3.5 with stable 2.3.4 and beta 2.3.7, this check finds
                        // Build 7 greater than 5 and returns true.
                        newVersion = new Version(await edjp.APICheckVersion(true).ConfigureAwait(false));
                        vclog.WriteLog($"Beta: {newVersion}");
                        if (newVersion.Major > _version.Major)
                        {
                            ret = true;
                        }
                        else if (newVersion.Major == _version.Major && newVersion.Minor > _version.Minor)
                        {
                            ret = true;
                        }
                        else if (newVersion.Major == _version.Major && newVersion.Minor == _version.Minor && newVersion.Build > _version.Build)
                        {
                            ret = true;
                        }
                    }
                }
                catch (Exception ex) { vclog.WriteLog("[EXCEPTION] " + ex.Message, LogLevel.Error); }
            }
            else
                log.WriteLog("Skipping new versin check");
            log.WriteLog($"CheckNewVersion finished [{ret}]");
            return ret;
        }

        /// <summary>
        /// Reachable only while btnConfig is enabled, which means stopped or ReadCommanders. After
        /// the dialog closes, the old core is disposed and a new one is built and initialised from
        /// the re-read config, without auto-start.
        /// </summary>
        private async void btnConfig_Click(object sender, EventArgs e)
        {
            FormConfig listForm = new FormConfig(cfg);
            listForm.ShowDialog();
            listForm.Dispose();
            if (core != null)
                core.Dispose();
            core = new Core();

            _loadCfgAndInitialise(false);
            GC.Collect();
        }

        /// <summary>
        /// Called by Core with the full output text; the box then scrolls to its last line.
        /// </summary>
        public void UpdateTextHistory(string theText)
        {
            _UpdateText(txtOutput, theText);
        }
        public void UpdateSysClipboard(string theText)
        {
            _UpdateText(txtSysClipboard, theText);
        }
        
        /// <summary>
        /// The Label and TextBox overloads ignore empty text, so an empty argument leaves the
        /// control's text as it was. When called from another thread, Invoke reruns the same
        /// overload on the UI thread and blocks the caller until it finishes.
        /// </summary>
        private void _UpdateText(System.Windows.Forms.Label theLabel, string theText)
        {
            if (theText != string.Empty)
            {
                // From https://social.msdn.microsoft.com/Forums/en-US/27906bb0-d5d5-459d-9238-3295323d3d7b/c-access-form-control-with-separate-thread-who-created-the-control?forum=netfxbcl
                if (theLabel.InvokeRequired)
                {
                    SafeCallDelegateLabel mydel = new(_UpdateText);
                    theLabel.Invoke(mydel, new object[] { theLabel, theText });
                }
                else
                    theLabel.Text = theText;
            }
        }
        private void _UpdateText(System.Windows.Forms.TextBox theBox, string theText)
        {
            if (theText != string.Empty)
            {
                // From https://social.msdn.microsoft.com/Forums/en-US/27906bb0-d5d5-459d-9238-3295323d3d7b/c-access-form-control-with-separate-thread-who-created-the-control?forum=netfxbcl
                if (theBox.InvokeRequired)
                {
                    SafeCallDelegateText mydel = new(_UpdateText);
                    theBox.Invoke(mydel, new object[] { theBox, theText });
                }
                else
                {
                    theBox.Text = theText;
                    // Moving the caret to the end and scrolling keeps the newest line in view in
                    // the multi-line output box.
                    theBox.SelectionStart = theBox.TextLength;
                    theBox.ScrollToCaret();
                }
            }
        }
        /// <summary>
        /// Sets visibility on the UI thread; the version-check tick uses it to show the update
        /// link.
        /// </summary>
        private void SetVisible(Control theControl, bool theVisibility)
        {
            if (theControl.InvokeRequired)
            {
                SafeCallDelegateVisibility mydel = new(SetVisible);
                theControl.Invoke(mydel, new object[] { theControl, theVisibility });
            }
            else
                theControl.Visible = theVisibility;
        }
        /// <summary>
        /// Can be called from any thread, because every control change below goes through an
        /// Invoke-aware helper. It logs only when the status changed since the last call, then
        /// caches the new status. The core button is enabled in every state except isStopping.
        /// Config is enabled only when stopped or in ReadCommanders. Each listed group is enabled
        /// only in isProcessingAndUpToDate. Misc Tools is not in the list, so it stays enabled in
        /// every state.
        /// </summary>
        public void UpdateCoreButton()
        {
            var newstatus = core.GetStatus();
            if (coreStatus != newstatus)
                log.WriteLog($"Core Status: {newstatus} (was {coreStatus}");
            coreStatus = core.GetStatus();
            // isProcessing and isProcessingAndUpToDate both show "Stop Processing"; any status not
            // matched here shows "Unknown Status".
            _UpdateCoreButton(coreStatus != Core.CoreStatus.isStopping,
                coreStatus == Core.CoreStatus.ReadCommanders ? "Read Commanders" :
                (coreStatus == Core.CoreStatus.isProcessing || coreStatus == Core.CoreStatus.isProcessingAndUpToDate) ? "Stop Processing" :
                coreStatus == Core.CoreStatus.isStopping ? "Stopping..." :
                coreStatus == Core.CoreStatus.isStopped ? "Start Processing" :
                "Unknown Status");
            _UpdateButton(btnConfig, coreStatus == Core.CoreStatus.isStopped || coreStatus == Core.CoreStatus.ReadCommanders);
            _UpdateGroup(gboxBoxelTools, coreStatus == Core.CoreStatus.isProcessingAndUpToDate);
            _UpdateGroup(gboxELW, coreStatus == Core.CoreStatus.isProcessingAndUpToDate);
            _UpdateGroup(gboxExplorationData, coreStatus == Core.CoreStatus.isProcessingAndUpToDate);
            _UpdateGroup(gboxRouteHelper, coreStatus == Core.CoreStatus.isProcessingAndUpToDate);
            _UpdateGroup(gboxCurrent, coreStatus == Core.CoreStatus.isProcessingAndUpToDate);
            _UpdateGroup(gboxReference, coreStatus == Core.CoreStatus.isProcessingAndUpToDate);
            _UpdateGroup(gboxFindNearest, coreStatus == Core.CoreStatus.isProcessingAndUpToDate);
            _UpdateGroup(gboxSysClipboard, coreStatus == Core.CoreStatus.isProcessingAndUpToDate);
        }

        /// <summary>
        /// Sets a button's Enabled on the UI thread, marshalling through Invoke when called from
        /// elsewhere.
        /// </summary>
        private void _UpdateButton(Button theButton, bool isEnabled)
        {
            if (theButton.InvokeRequired)
            {
                SafeCallDelegateButton mydel = new(_UpdateButton);
                theButton.Invoke(mydel, new object[] { theButton, isEnabled });
            }
            else
                theButton.Enabled = isEnabled;
        }

        /// <summary>
        /// Enabling or disabling a group box applies to every control inside it.
        /// </summary>
        private void _UpdateGroup(GroupBox theGroup, bool isEnabled)
        {
            if (theGroup.InvokeRequired)
            {
                SafeCallDelegateGroup mydel = new(_UpdateGroup);
                theGroup.Invoke(mydel, new object[] { theGroup, isEnabled });
            }
            else
                theGroup.Enabled = isEnabled;
        }

        /// <summary>
        /// Sets the core button's text and enabled state together on the UI thread.
        /// </summary>
        private void _UpdateCoreButton(bool isEnabled, string thetext)
        {
            // From https://social.msdn.microsoft.com/Forums/en-US/27906bb0-d5d5-459d-9238-3295323d3d7b/c-access-form-control-with-separate-thread-who-created-the-control?forum=netfxbcl
            if (btnCore.InvokeRequired)
            {
                SafeCallDelegate2 mydel = new(_UpdateCoreButton);
                btnCore.Invoke(mydel, new object[] { isEnabled, thetext });
            }
            else
            {
                btnCore.Text = thetext;
                btnCore.Enabled = isEnabled;
            }
        }

        /// <summary>
        /// Any click resets LocationResetCount. It acts on the cached coreStatus. In ReadCommanders
        /// it reads all commanders synchronously on the UI thread with both buttons disabled, shows
        /// the returned text, and then UpdateCoreButton sets the buttons from the new status.
        /// Stopped starts processing and either processing state stops it. isStopping reaches the
        /// message box, although UpdateCoreButton disables the button in that state.
        /// </summary>
        private void btnCore_Click(object sender, EventArgs e)
        {
            Settings.Default.LocationResetCount = 0;
            if (coreStatus == Core.CoreStatus.ReadCommanders)
            {
                btnCore.Enabled = false;
                btnConfig.Enabled = false;
                string msg = core.ReadAllCommanders();
                txtOutput.Text = msg;
                UpdateCoreButton();
            }
            else if (coreStatus == Core.CoreStatus.isStopped)
            {
                core.SetProcessing(true);
                UpdateCoreButton();
                UpdateProgress("Checking Journals");
            }
            else if (coreStatus == Core.CoreStatus.isProcessing || coreStatus == Core.CoreStatus.isProcessingAndUpToDate)
            {
                core.SetProcessing(false);
                UpdateCoreButton();
            }
            else
                MessageBox.Show($"unknown status : {coreStatus}");
        }

        /// <summary>
        /// Moves a form on the UI thread; the marshalling goes through lblStatus, which belongs to
        /// the same thread as this form.
        /// </summary>
        private void SetFormPosition(Form theForm, Point location)
        {
            if (theForm.InvokeRequired)
            {
                SafeCallDelegateFormPosition mydel = new(SetFormPosition);
                lblStatus.Invoke(mydel, new object[] { theForm, location });
            }
            else
            {
                theForm.Location = location;
            }
        }

        /// <summary>
        /// Returns early when the label already shows the text, which avoids repeated log lines and
        /// repaints. On the UI thread it logs empty text as "&lt;blank&gt;", sets the label, and
        /// calls Update so the form repaints at once, before further work on this thread continues.
        /// </summary>
        public void UpdateProgress(string theUpdate)
        {
            if (lblStatus.Text == theUpdate)
                return;
            // From https://social.msdn.microsoft.com/Forums/en-US/27906bb0-d5d5-459d-9238-3295323d3d7b/c-access-form-control-with-separate-thread-who-created-the-control?forum=netfxbcl
            if (this.lblStatus.InvokeRequired)
            {
                SafeCallDelegate mydel = new(UpdateProgress);
                lblStatus.Invoke(mydel, new object[] { theUpdate });
            }
            else
            {
                log.WriteLog("Status: " + (string.IsNullOrEmpty(theUpdate) ? "<blank>" : theUpdate));
                lblStatus.Text = theUpdate;
                Update();
            }
        }

        /// <summary>
        /// The designer hides and disables btnTest; when run, this handler only shows "False".
        /// </summary>
        private async void btnTest_Click(object sender, EventArgs e)
        {
            var ret = false; // Application.SetHighDpiMode does not exist on .NET Framework 4.8
            MessageBox.Show($"{ret}");
        }

        /// <summary>
        /// Handles three cases. With no explorer yet, one is created at the last seen system. An
        /// explorer that can no longer take focus, for example after being closed, is disposed and
        /// replaced. An open explorer is moved to the current system and brought forward.
        /// </summary>
        private void btnBoxelExplorer_Click(object sender, EventArgs e)
        {
            Settings.Default.LocationResetCount = 0;
            if (boxelExplorer == null)
            {
                var blog = new Log(Globals.LogLocation, "EDJP", "BoxelExplorer", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
                boxelExplorer = new BoxelExplorer(core.SeenLast.StarSystemID64, core.Version, blog, cfg.DisableDPIScalingBoxelExplorer, core.ClipboardHandler);
                boxelExplorer.Show();
            }
            else if (!boxelExplorer.CanFocus)
            {
                boxelExplorer.Dispose();
                boxelExplorer = null;
                var blog = new Log(Globals.LogLocation, "EDJP", "BoxelExplorer", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
                boxelExplorer = new BoxelExplorer(core.SeenLast.StarSystemID64, core.Version, blog, cfg.DisableDPIScalingBoxelExplorer, core.ClipboardHandler);
                boxelExplorer.Show();
            }
            else
            {
                boxelExplorer.UpdateID64(core.SeenLast.StarSystemID64, true);
                boxelExplorer.Focus();
            }
        }

        private void btnELWList_Click(object sender, EventArgs e)
        {
            LaunchForm<FormELWList>(formELWList);
        }

        /// <summary>
        /// An API error shows a message and returns before elwRarity is set, so the next click
        /// fetches the data again; once the data is stored, later clicks skip the fetch.
        /// </summary>
        private async void btnELWRarity_Click(object sender, EventArgs e)
        {
            if (elwRarity == null)
            {
                var edjp = new EDJPHelper(cfg.Version, log);
                var results = await edjp.APIGetELWRarityData();
                if (edjp.HasError)
                {
                    log.WriteLog("An error occurred talking to API: " + edjp.ErrorMessage, LogLevel.Error);
                    MessageBox.Show("An error occurred talking to API:\r\n" + edjp.ErrorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                log.WriteLog("ELWRarity data successfully retrieved from API");
                try
                {
                    elwRarity = JsonSerializer.Deserialize<ELWRarity>(results);
                    // The weighted scores are computed here, before FormELWRarity receives the
                    // data.
                    elwRarity.UpdateWeightedScores();
                }
                catch (Exception ex)
                {
                    log.WriteLog("An error occurred : " + ex.Message, LogLevel.Error);
                    MessageBox.Show("An error occurred : \r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            LaunchForm<FormELWRarity>(formELWRarity);
        }

        /// <summary>
        /// Saves the current system data before stopping and disposing core. The position is then
        /// stored and the count raised; any exception in that step is swallowed so the close goes
        /// on.
        /// </summary>
        private void FormEDJP_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (core != null && core.Log != null)
            {
                core.Log.WriteLog("Closing EDJP");
                core.SaveCurrentSystemData(true);
                core.SetProcessing(false);
                core.Dispose();
            }
            try
            {
                Settings.Default.FormEDJPPosition = this.Location;
                // Counts closes; FormEDJP_Load stops restoring the position once this reaches 5
                // with no reset in between.
                Settings.Default.LocationResetCount++;
                Utils.SaveSettings(core.Log);    // Bit ugly but first time the Dispose() from the constructor fires sometimes
            }
            catch { }
        }

        private void btnShowDataValue_Click(object sender, EventArgs e)
        {
            // The value is shown only while processing is caught up, formatted with "N0" thousands
            // separators, so 12345678 appears as 12,345,678 in an English culture.
            if (core.IsProcessingAndUpToDate)
                MessageBox.Show($"{core.SeenLast.CommanderName} outstanding data estimated value: {core.ExplorationValueHandler.GetOutstandingExplorationDataValue().ToString("N0")}", "Current Exploration Data Value", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show($"Ensure Processing is enabled and caught up", "Core Status", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnWipeData_Click(object sender, EventArgs e)
        {
            if (core.IsProcessingAndUpToDate)
            {
                // After a Yes answer the status is checked again, because processing may have
                // stopped or fallen behind while the dialog was open; in that case nothing is
                // wiped and no message appears.
                if (MessageBox.Show("Are you sure you want to wipe the current exploration value data?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    if (core.IsProcessingAndUpToDate)
                    {
                        core.ExplorationValueHandler.WipeUnsoldData();
                        MessageBox.Show($"Outstanding data wiped for {core.SeenLast.CommanderName}", "Data Wiped", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
            }
            else
                MessageBox.Show($"Ensure Processing is enabled and caught up", "Core Status", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnBoxelSurvey_Click(object sender, EventArgs e)
        {
            LaunchForm<FormBoxelSurvey>(formBoxelSurvey);
            // Shows the route helper's mode right away instead of waiting for the next
            // UpdateDetails call.
            _UpdateText(txtMode, core.RouteHelper.CurrentMode);
        }

        private void btnMakeRoute_Click(object sender, EventArgs e)
        {
            LaunchForm<FormMakeRoute>(formMakeRoute);
        }

        private void btnFollowRoute_Click(object sender, EventArgs e)
        {
            LaunchForm<FormFollowRoute>(formFollowRoute);
        }

        /// <summary>
        /// Short overload that updates only the commander, system and ship boxes, through the same
        /// empty-is-ignored rule.
        /// </summary>
        public void UpdateDetails(string theCMDR, string theSys, string theShipName)
        {
            _UpdateText(txtCmdr, theCMDR);
            _UpdateText(txtSystem, theSys);
            _UpdateText(txtShipName, theShipName);
        }
        public void UpdateDetails(string theCMDR, string theSys, string theSystemNoN2, string theRoutingMode, ulong theID64, string theShip)
        {
            _UpdateText(txtCmdr, theCMDR);
            _UpdateText(txtSystem, theSys);
            // Empty text means unchanged, as for the text boxes: the last name is kept.
            if (!string.IsNullOrEmpty(theSystemNoN2))
                _systemNoN2 = theSystemNoN2;
            _UpdateText(txtMode, theRoutingMode);
            _UpdateText(txtShipName, theShip);
            // An ID64 of 0 counts as none; a positive value moves an open Boxel Explorer to that
            // system.
            if (theID64 > 0 && boxelExplorer != null)
                boxelExplorer.UpdateID64(theID64, true);
        }

        private void btnCopySystem_Click(object sender, EventArgs e)
        {
            core.ClipboardHandler.SetText(txtSystem.Text);
            core.AddMessage("Clipboard set to " + txtSystem.Text, QueuePosition.BottomLeft, true);
        }

        /// <summary>
        /// The clipboard is set even when no suffix-free name is known yet, but the confirmation
        /// message appears only for a non-empty name.
        /// </summary>
        private void btnCopySystemNoN2_Click(object sender, EventArgs e)
        {
            core.ClipboardHandler.SetText(_systemNoN2);
            if (!string.IsNullOrEmpty(_systemNoN2))
                core.AddMessage("Clipboard set to " + _systemNoN2, QueuePosition.BottomLeft, true);
        }

        private void btnStopRouting_Click(object sender, EventArgs e)
        {
            core.RouteHelper.Stop();
        }

        private void btnCopyWaypoint_Click(object sender, EventArgs e)
        {
            // An empty string means there is no current destination; in that case the clipboard is
            // left untouched.
            string system = core.RouteHelper.GetCurrentDestinationSystem();
            if (system != string.Empty)
            {
                core.ClipboardHandler.SetText(system);
                core.AddMessage("Clipboard set to " + system, QueuePosition.BottomLeft, true);
            }
        }

        private void btnOptimizeRoute_Click(object sender, EventArgs e)
        {
            LaunchForm<FormOptimizeRoute>(formOptimizeRoute);
        }

        private void btnNeutronRoute_Click(object sender, EventArgs e)
        {
            LaunchForm<FormNeutronRoute>(formNeutronRoute);
        }

        /// <summary>
        /// Reuses the window held in the field for T while it can take focus; otherwise it disposes
        /// that window and builds a new one. theForm is a copy of the field's reference, so each
        /// branch stores the new window in both the field and theForm. Constructor arguments are
        /// taken only at creation: FormFindGECPOI and FormNearestCarriers get the current system's
        /// coords then, so refocusing an open one keeps the old coords.
        /// </summary>
        private void LaunchForm<T>(Form theForm)
        {
            Settings.Default.LocationResetCount = 0;
            if (theForm == null || !theForm.CanFocus)
            {
                theForm?.Dispose();
                // Object comparison does not work, so use types....
                if (typeof(T) == typeof(FormOptimizeRoute))
                    theForm = formOptimizeRoute = new FormOptimizeRoute(core);
                else if (typeof(T) == typeof(FormFollowRoute))
                    theForm = formFollowRoute = new FormFollowRoute(core);
                else if (typeof(T) == typeof(FormMakeRoute))
                    theForm = formMakeRoute = new FormMakeRoute(core);
                else if (typeof(T) == typeof(FormBoxelSurvey))
                    theForm = formBoxelSurvey = new FormBoxelSurvey(core, cfg);
                else if (typeof(T) == typeof(FormNeutronRoute))
                    theForm = formNeutronRoute = new FormNeutronRoute(core);
                else if (typeof(T) == typeof(FormELWRarity))
                    theForm = formELWRarity = new FormELWRarity(elwRarity, core.Version, cfg.Version);
                else if (typeof(T) == typeof(FormELWList))
                    theForm = formELWList = new FormELWList(Path.Combine(Globals.DataLocation, "elwsystems.jsonl"), Path.Combine(Globals.DataLocation, "elwlist.jsonl"), core.Version, cfg, core.ClipboardHandler);
                else if (typeof(T) == typeof(FormBulkLookup))
                    theForm = formBulkLookup = new FormBulkLookup();
                else if (typeof(T) == typeof(FormReference))
                    theForm = formReference = new FormReference(core);
                else if (typeof(T) == typeof(FormID64Convert))
                    theForm = formID64Convert = new FormID64Convert();
                else if (typeof(T) == typeof(FormFindGECPOI))
                    theForm = formFindGECPOI = new FormFindGECPOI(core, core.CurrentSystem.System.Coords);
                else if (typeof(T) == typeof(FormSysClipboard))
                    theForm = formSysClipboard = new FormSysClipboard(core);
                else if (typeof(T) == typeof(FormNearestCarriers))
                    theForm = formNearestCarriers = new FormNearestCarriers(core, core.CurrentSystem.System.Coords);
                else if (typeof(T) == typeof(FormMakeMap))
                    theForm = formMakeMap = new FormMakeMap(core);
                else if (typeof(T) == typeof(FormDistanceCompare))
                    theForm = formDistanceCompare = new FormDistanceCompare(core);
                else if (typeof(T) == typeof(FormCoordBoxel))
                    theForm = formCoordBoxel = new FormCoordBoxel();
                else if (typeof(T) == typeof(FormCAPI))
                    theForm = formCAPI = new FormCAPI();
                else if (typeof(T) == typeof(FormVSCToRoute))
                    theForm = formVSCToRoute = new FormVSCToRoute();
                theForm.Show();
            }
            else
                theForm.Focus();
        }

        /// <summary>
        /// Opens the link through the shell's default handler; a failure is logged as a warning and
        /// reported to the user.
        /// </summary>
        private void lnkUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                lnkUpdate.LinkVisited = true;
                Process.Start(new ProcessStartInfo { FileName = EDJPURL, UseShellExecute = true });
            }
            catch (Exception e1)
            {
                log.WriteLog("Link click gave error: " + e1.Message, LogLevel.Warning);
                MessageBox.Show("Unable to open link", "Error");
            }
        }

        private void btnBulkLookup_Click(object sender, EventArgs e)
        {
            LaunchForm<FormBulkLookup>(formBulkLookup);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            LaunchForm<FormReference>(formReference);
        }

        private void btnID64Convert_Click(object sender, EventArgs e)
        {
            LaunchForm<FormID64Convert>(formID64Convert);
        }

        private void btnFindGECPOI_Click(object sender, EventArgs e)
        {
            LaunchForm<FormFindGECPOI>(formFindGECPOI);
        }

        private async void btnWaypointBack_ClickAsync(object sender, EventArgs e)
        {
            // DecrementRoute is called synchronously; the mode text changes only when it returns
            // true.
            if (core.RouteHelper.DecrementRoute())
                _UpdateText(txtMode, core.RouteHelper.CurrentMode);
        }

        private async void btnWaypointNext_ClickAsync(object sender, EventArgs e)
        {
            // The await resumes on the UI thread, so the mode text update that follows runs there
            // too.
            if (await core.RouteHelper.IncrementRoute())
                _UpdateText(txtMode, core.RouteHelper.CurrentMode);
        }

        private void btnImportSystems_Click(object sender, EventArgs e)
        {
            LaunchForm<FormSysClipboard>(formSysClipboard);
        }

        private void btnSysClipboardClear_Click(object sender, EventArgs e)
        {
            // Passing an empty list empties the system clipboard.
            core.SetSystemClipboard(new List<string>());
        }

        private void btnSysClipboardNext_Click(object sender, EventArgs e)
        {
            SysClipboardIncrement(true);
        }

        private void btnSysClipboardBack_Click(object sender, EventArgs e)
        {
            SysClipboardIncrement(false);
        }
        /// <summary>
        /// true moves to the next destination and false to the previous one.
        /// </summary>
        private void SysClipboardIncrement(bool increment)
        {
            core.SystemClipboardNext(increment);
        }

        private void btnSysClipboardCopy_Click(object sender, EventArgs e)
        {
            string system = core.SystemClipboardHelper.CurrentSystem;
            if (!string.IsNullOrEmpty(system))
            {
                core.ClipboardHandler.SetText(system);
                core.AddMessage("Clipboard set to " + system, QueuePosition.BottomLeft, true);
            }
        }

        private async void btnIncrementBoxel_Click(object sender, EventArgs e)
        {
            if (await core.RouteHelper.IncrementBoxel())
                _UpdateText(txtMode, core.RouteHelper.CurrentMode);
        }

        private void btnNearestCarrier_Click(object sender, EventArgs e)
        {
            LaunchForm<FormNearestCarriers>(formNearestCarriers);
        }

        private void btnCopyAllSys_Click(object sender, EventArgs e)
        {
            // Builds one line per remaining system, each ending with CRLF, the last included:
            // ["A", "B"] becomes "A\r\nB\r\n" and the message reports 2 systems. When no systems
            // remain, nothing is copied.
            var systemlist = core.SystemClipboardHelper.GetAllRemainingSystems;
            if (systemlist.Count > 0)
            {
                string systems = "";
                foreach (var sys in systemlist)
                    systems += sys + "\r\n";
                core.ClipboardHandler.SetText(systems);
                core.AddMessage($"{systemlist.Count} systems copied to clipboard", QueuePosition.BottomLeft, true);
            }
        }

        private void btnMakeMap_Click(object sender, EventArgs e)
        {
            LaunchForm<FormMakeMap>(formMakeMap);
        }

        private void lnkDonate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                lnkDonate.LinkVisited = true;
                Process.Start(new ProcessStartInfo { FileName = DONATEURL, UseShellExecute = true });
            }
            catch (Exception e1)
            {
                log.WriteLog("Link click gave error: " + e1.Message, LogLevel.Warning);
                MessageBox.Show("Unable to open link", "Error");
            }
        }

        private void btnDistanceCompare_Click(object sender, EventArgs e)
        {
            LaunchForm<FormDistanceCompare>(formDistanceCompare);
        }

        private void btnCoordsBoxel_Click(object sender, EventArgs e)
        {
            LaunchForm<FormCoordBoxel>(formCoordBoxel);
        }

        private void btnCAPI_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first; a No answer leaves any open VSC window untouched.
            if (MessageBox.Show("The game now has the ability to retrieve your VSC, there is no need to do it manually.\r\n\r\nAre you sure you want to continue?", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                LaunchForm<FormCAPI>(formCAPI);
        }

        private void btnVscToRoute_Click(object sender, EventArgs e)
        {
            LaunchForm<FormVSCToRoute>(formVSCToRoute);
        }

        /// <summary>
        /// Delegate types whose signatures match the methods they call back, so Invoke can rerun
        /// each of those methods on the UI thread with the same arguments.
        /// </summary>
        private delegate void SafeCallDelegate(string text);
        private delegate void SafeCallDelegate2(bool thebool, string text);
        private delegate void SafeCallDelegateButton(Button theButton, bool thebool);
        private delegate void SafeCallDelegateFormPosition(Form theForm, Point location);
        private delegate void SafeCallDelegateGroup(GroupBox theGroup, bool thebool);
        private delegate void SafeCallDelegateLabel(System.Windows.Forms.Label theLabel, string theText);
        private delegate void SafeCallDelegateText(System.Windows.Forms.TextBox theTextBox, string theText);
        private delegate void SafeCallDelegateVisibility(Control theControl, bool theVisibility);
    }
}
