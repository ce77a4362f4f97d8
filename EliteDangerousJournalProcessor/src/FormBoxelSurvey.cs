/*
 * Sets up a boxel survey file in two stages. Go reads the chosen source (current, last selected,
 * last plotted or next system, or an existing survey file) and fills the details group through one
 * of two InitialiseDetails overloads, which then disable the start group. The save buttons
 * validate with checkForm. saveBoxelFile then builds the boxel list by depth, collects seen
 * systems from visited history and optionally EDSM, picks the start N2 and writes indented JSON.
 * Save and Start passes the written file to the core's route helper. The fields nextBoxel,
 * nextSystem, boxelToSurvey and lastcount carry state from Load or Go through to the save step.
 */
using EDJPLib;
using EDJPLib.EDSM;
using EliteDangerousJournalProcessor.JSON;
using EliteDangerousJournalProcessor.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Window for setting up a boxel survey file. Pick a start in gboxStart, then review the
    /// options in gboxSurveyDetails, then save and optionally start navigating.
    /// </summary>
    public class FormBoxelSurvey : Form
    {
        /// <summary>
        /// Source of the current, selected and plotted systems, visited history, the route helper
        /// and overlay messages. It stays null when the parameterless constructor is used.
        /// </summary>
        private Core _core;
        /// <summary>
        /// Size of the Seen set at save time, reported in the message once the survey starts.
        /// </summary>
        private int lastcount;
        /// <summary>
        /// Created only by the two-argument constructor. Every warning and error path in the form
        /// writes here.
        /// </summary>
        private Log _log;
        /// <summary>
        /// Holds the current system's ID64 after IncrementBoxel has changed it in place. Go uses it
        /// only when the next-boxel option is checked.
        /// </summary>
        private ID64 nextBoxel;
        /// <summary>
        /// Stays empty when IncrementBoxel returns false. The parameter of the second
        /// InitialiseDetails overload has the same name and hides this field inside that method.
        /// </summary>
        private string nextSystem;
        /// <summary>
        /// Boxels read from an existing survey, kept in the same order as the cboxCurrentBoxel
        /// items so a selected index maps to an entry here.
        /// </summary>
        private List<ulong> boxelToSurvey;
        /// <summary>
        /// Shared name builder for the prefix box and the combo entries. Load uses its own local
        /// instance instead.
        /// </summary>
        private SectorName sn;
        /// <summary>
        /// Supplies checkbox defaults only for a new survey. A reopened survey takes these values
        /// from its file.
        /// </summary>
        private Config _cfg;

        private IContainer components;
        private GroupBox gboxStart;
        private RadioButton rbtnSelected;
        private RadioButton rbtnCurrent;
        private Button btnStart;
        private Button btnExistingBrowse;
        private TextBox txtSurveyFilename;
        private RadioButton rbtnExisting;
        private Button btnRefresh;
        private OpenFileDialog openFileDialog1;
        private GroupBox gboxSurveyDetails;
        private Label lblPrefix;
        private TextBox txtPrefix;
        private Button btnQuit;
        private TextBox txtStartN2;
        private Label lblBaseID64;
        private TextBox txtBaseID64;
        private Button btnBrowseSave;
        private TextBox txtSaveFilename;
        private Button btnSaveAndStart;
        private Button btnSaveOnly;
        private SaveFileDialog saveFileDialog1;
        private RadioButton rbtnJumpN2;
        private RadioButton rbtnZeroN2;
        private GroupBox gboxStartSystem;
        private GroupBox gboxEDSM;
        private CheckBox chkCheckEDSM;
        private GroupBox gboxFilename;
        private CheckBox chkSkipComplete;
        private CheckBox chkIgnoreVisited;
        private CheckBox chkReverseOrder;
        private RadioButton rbtnPlotted;
        private RadioButton rbtnNextBoxel;
        private GroupBox gboxContainedBoxels;
        private RadioButton rbtnLayer3;
        private RadioButton rbtnLayer2;
        private RadioButton rbtnLayer1;
        private RadioButton rbtnLayer0;
        private Label lblCurrentBoxel;
        private ComboBox cboxCurrentBoxel;
        private CheckBox chkSendVoxStellar;
        private LinkLabel lblVSLink;
        private CheckBox chkBoxelsReverseOrder;

        /// <summary>
        /// Only the controls and icon are set up here, so every working field keeps its default
        /// value.
        /// </summary>
        public FormBoxelSurvey()
        {
            InitializeComponent();
            this.Icon = EliteDangerousJournalProcessor.Properties.Resources.edjp_icon_64a;
        }

        /// <summary>
        /// The Load handler reads _core, and only this constructor sets it, so a form that will be
        /// shown must be built this way.
        /// </summary>
        public FormBoxelSurvey(Core theCore, Config cfg)
        {
            InitializeComponent();
            this.Icon = EliteDangerousJournalProcessor.Properties.Resources.edjp_icon_64a;
            _core = theCore;
            _cfg = cfg;
            _log = new Log(Globals.LogLocation, "EDJP", "BoxelSurvey", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            lastcount = 0;
            // Filled only by the file-based InitialiseDetails. saveBoxelFile reads it only while
            // the boxel combo is enabled.
            boxelToSurvey = new List<ulong>();
            sn = new EDJPLib.SectorName();
        }

        /// <summary>
        /// Builds the start choices from the core's live state in order: saved position, next
        /// boxel, radio labels, then any survey that is already running.
        /// </summary>
        private void FormBoxelSurvey_Load(object sender, EventArgs e)
        {
            // A stored position of (0,0) counts as never saved, so the designer location is kept.
            if (Settings.Default.FormBoxelSurveyPosition.X != 0 || Settings.Default.FormBoxelSurveyPosition.Y != 0)
            {
                // Holding Shift while the window opens skips the saved position, which recovers a
                // window placed off-screen.
                if (!KeyPressHandler.ShiftPressed)
                {
                    this.Location = Settings.Default.FormBoxelSurveyPosition;
                }
            }

            nextSystem = "";
            // IncrementBoxel changes this object in place, so it names the next boxel only when
            // the call below returns true.
            nextBoxel = new ID64(_core.SeenLast.StarSystemID64);
            // When there is no next boxel to move to, the option is disabled rather than offered
            // with an empty name.
            if (nextBoxel.IncrementBoxel())
            {
                // This local instance hides the sn field for the rest of the block.
                var sn = new SectorName();
                nextSystem = sn.GetSystemName(nextBoxel, true);
            }
            else
            {
                // The disabled option keeps its initial text, because _updateText relabels it only
                // while it is enabled.
                rbtnNextBoxel.Enabled = false;
            }

            // This runs before the route-mode check because it forces "current system" on; an
            // active survey then overrides that with the existing-file option.
            _updateText();

            if (_core.RouteHelper.RouteMode == FSDRouteMode.BoxelSurvey)
            {
                // Checking this radio fires rbtnExisting_CheckedChanged, which re-enables the
                // filename box and browse button that _updateText just disabled.
                rbtnExisting.Checked = true;
                // Go reopens this file through the same path as a file picked by hand.
                txtSurveyFilename.Text = _core.RouteHelper.CurrentFilename;
            }

            // Each AddToolTip call creates its own ToolTip instance.
            AddToolTip(chkSendVoxStellar, "Create boxels in VoxStellar. You must be registered and you will need the VoxStellar EDMC plugin to send body data");
            AddToolTip(chkIgnoreVisited, "Ignore systems you've already visited");
            AddToolTip(chkCheckEDSM, "Skip systems already present in EDSM");
            AddToolTip(chkSkipComplete, "Attempt to skip systems marked complete in EDSM (max 10 at a time)");
            AddToolTip(chkReverseOrder, "Attempt to go backwards through boxel, starting at the 'Jump To' system");

            // This handler fires only on a change, so the boxel-order checkbox keeps its initial
            // state until layer 0 is first checked or cleared.
            rbtnLayer0.CheckedChanged += RbtnLayer0_CheckedChanged;
        }

        private void RbtnLayer0_CheckedChanged(object? sender, EventArgs e)
        {
            // Enabled exactly while layer 0 is checked. saveBoxelFile still stores the checkbox
            // value when it is disabled.
            chkBoxelsReverseOrder.Enabled = rbtnLayer0.Checked;
        }

        /// <summary>
        /// Reads the core's values fresh on each call, so Refresh shows any system change made
        /// since Load.
        /// </summary>
        private void _updateText()
        {
            // Refresh also resets the choice to the current system and locks the existing-file
            // controls to match.
            rbtnCurrent.Checked = true;
            // The labels only display names; Go reads each ID64 from _core at the moment it is
            // clicked.
            rbtnCurrent.Text = "Use Current System (" + _core.SeenLast.StarSystem + ")";
            rbtnSelected.Text = "Use Last Selected System (" + _core.LastClickedSystemName + ")";
            rbtnPlotted.Text = "Use Last Plotted System (" + _core.LastPlottedSystemName + ")";
            txtSurveyFilename.Enabled = false;
            btnExistingBrowse.Enabled = false;
            // nextSystem is computed only in Load, so Refresh updates this label but does not
            // recompute the next boxel.
            if (rbtnNextBoxel.Enabled) { rbtnNextBoxel.Text = "Use \"Next\" Boxel (" + nextSystem + ")"; }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            _updateText();
        }

        private void rbtnExisting_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when _updateText checks rbtnCurrent, because that clears this radio and
            // locks both controls.
            txtSurveyFilename.Enabled = (rbtnExisting.Checked ? true : false);
            btnExistingBrowse.Enabled = (rbtnExisting.Checked ? true : false);
        }

        private void btnExistingBrowse_Click(object sender, EventArgs e)
        {
            // The dialog starts in DATA under the process working directory, in a folder named by
            // GetCurrentCommanderFID.
            openFileDialog1.InitialDirectory = System.IO.Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID());
            // RestoreDirectory puts the working directory back after the dialog closes, so later
            // paths built from Environment.CurrentDirectory still resolve the same way.
            openFileDialog1.RestoreDirectory = true;

            // Cancel leaves the box unchanged. The box is read-only, so this dialog and Load are
            // the only ways to fill it.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtSurveyFilename.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// Loads an existing survey. Depth and the boxel list come from the file, so the
        /// contained-boxel choice is locked and the stored boxels are listed for selection.
        /// </summary>
        private void InitialiseDetails(BoxelSurvey bs)
        {
            // The base name, saved N2 and base ID64 are all taken from the file rather than from
            // the core.
            txtPrefix.Text = sn.GetSystemName(bs.ID64, false);
            txtStartN2.Text = bs.CurrentN2.ToString();
            txtBaseID64.Text = bs.ID64.ToString();
            // Saving defaults to the opened path, so the file is overwritten unless another name
            // is browsed.
            txtSaveFilename.Text = txtSurveyFilename.Text;
            // Jump to is preselected so that saving keeps the file's CurrentN2 instead of
            // searching for the first unseen system.
            rbtnJumpN2.Checked = true;

            // Both overloads lock the start choice once details are shown, so a form only ever
            // sets up one survey.
            gboxStart.Enabled = false;
            gboxSurveyDetails.Enabled = true;
            chkSkipComplete.Checked = bs.SkipCompleteSystems;
            chkCheckEDSM.Checked = bs.SkipEDSMSystems;
            // The visited-system filter is always on for a reopened survey, whatever the file or
            // config says.
            chkIgnoreVisited.Checked = true;
            chkReverseOrder.Checked = !bs.IncrementForwards;
            chkSendVoxStellar.Checked = bs.SendToVoxStellar;
            // Exactly one radio is checked for depths 0 to 3. Any other depth leaves none checked,
            // and because the group is then locked, saving stores depth 0.
            rbtnLayer0.Checked = (bs.SurveyDepth == 0);
            rbtnLayer1.Checked = (bs.SurveyDepth == 1);
            rbtnLayer2.Checked = (bs.SurveyDepth == 2);
            rbtnLayer3.Checked = (bs.SurveyDepth == 3);
            gboxContainedBoxels.Enabled = false;
            // The file stores a forwards flag, so the reverse checkbox shows its inverse.
            chkBoxelsReverseOrder.Checked = !bs.IncrementBoxelForwards;

            // The selector only appears when the survey spans more than one boxel. Otherwise it
            // stays disabled, and saving then rebuilds the list from depth.
            if (bs.BoxelsToSurvey.Count > 1)
            {
                foreach (ulong b in bs.BoxelsToSurvey)
                {
                    // The list and the combo items are filled in the same loop, so index i in one
                    // matches index i in the other.
                    boxelToSurvey.Add(b);
                    cboxCurrentBoxel.Items.Add(sn.GetSystemName(b, false));
                }
                // An out-of-range pointer makes the SelectedIndex setter throw
                // ArgumentOutOfRangeException, which btnStart_Click's catch then reports.
                cboxCurrentBoxel.SelectedIndex = bs.BoxelsToSurveyPtr;
                cboxCurrentBoxel.Enabled = true;
                cboxCurrentBoxel.Visible = true;
                // The handler is attached after SelectedIndex is set, so the initial selection
                // does not switch the start to zero.
                cboxCurrentBoxel.SelectedIndexChanged += cboxCurrentBoxel_SelectedIndexChanged;
                lblCurrentBoxel.Visible = true;
            }
        }

        /// <summary>
        /// Starts a new survey from a single system. The base ID64 is that system's boxel with N2
        /// forced to 0.
        /// </summary>
        private void InitialiseDetails(ulong theId64, bool nextSystem)
        {
            // There are two copies because the prefix uses the system's own N2 while the base copy
            // has its N2 set to zero.
            ID64 id64 = new ID64(theId64);
            ID64 id64base = new ID64(theId64);
            id64base.N2 = 0;
            txtPrefix.Text = sn.GetSystemName(id64, false);
            // From the current system the survey starts one system further on, since that one is
            // already being visited. For example, N2 5 gives a start N2 of 6.
            txtStartN2.Text = (id64.N2 + (nextSystem ? 1 : 0)).ToString();
            // GetID64 reads back the packed value after N2 has been cleared.
            txtBaseID64.Text = id64base.GetID64.ToString();
            gboxStart.Enabled = false;
            gboxSurveyDetails.Enabled = true;
            // Every new survey defaults to default.boxelsurvey, so successive new surveys replace
            // one another unless a different name is chosen.
            txtSaveFilename.Text = System.IO.Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID(), "default.boxelsurvey");
            
            chkSkipComplete.Checked = _cfg.DefaultBoxelSkipComplete;
            chkIgnoreVisited.Checked = _cfg.DefaultBoxelIgnoreVisited;
            chkCheckEDSM.Checked = _cfg.DefaultBoxelIgnoreEDSM;
            chkSendVoxStellar.Checked = _cfg.DefaultBoxelSendVoxStellar;

            // Reverse order has no config default and always starts off for a new survey.
            chkReverseOrder.Checked  = false;
            // If layer 0 was not already checked, this fires RbtnLayer0_CheckedChanged and enables
            // the boxel-order checkbox.
            rbtnLayer0.Checked = true;
        }

        /// <summary>
        /// FormClosing still runs on this path, so the window position is saved even though the
        /// survey is not.
        /// </summary>
        private void btnCloseNoSave_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each successful branch ends in an InitialiseDetails overload that locks the start group.
        /// The error paths return first, so the user can pick again.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (rbtnExisting.Checked)
            {
                // Only empty text is rejected here. A missing or unreadable file throws from the
                // FileStream and is reported by the catch.
                if (txtSurveyFilename.Text == string.Empty)
                {
                    _log.WriteLog("No filename specified", LogLevel.Warning);
                    _ = MessageBox.Show("No filename specified", "Filename missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                try
                {
                    string json;
                    // ReadWrite sharing lets the file open even while another handle has it open
                    // for writing.
                    using (FileStream filestream = new FileStream(txtSurveyFilename.Text, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        using (StreamReader sr = new StreamReader(filestream))
                        {
                            json = sr.ReadToEnd();
                        }
                    }
                    // A file containing JSON null deserializes to null. The Version access then
                    // throws, and the catch below reports it.
                    BoxelSurvey bs = System.Text.Json.JsonSerializer.Deserialize<BoxelSurvey>(json);
                    // Old-format files are converted in memory before they fill the form. They are
                    // written in the new format only when saved.
                    if (bs.Version == 1) { bs.ConvertVersion1ToVersion2(); }

                    // The Version 1 check runs first, so the form always receives a version 2
                    // layout.
                    InitialiseDetails(bs);
                }
                catch (Exception err)
                {
                    _log.WriteLog("An error occurred reading " + txtSurveyFilename.Text + ": " + err.Message, LogLevel.Error);
                    _ = MessageBox.Show("An error occurred reading " + txtSurveyFilename.Text + ": " + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A failure before InitialiseDetails leaves the start group enabled, so
                    // another file can be chosen.
                    return;
                }
            }
            else if (rbtnSelected.Checked)
            {
                // The selected, next-boxel and plotted sources pass false, so the start N2 shown
                // is that system's own N2.
                this.InitialiseDetails(_core.LastClickedSystemID64, false);
            }
            else if (rbtnNextBoxel.Checked)
            {
                this.InitialiseDetails(nextBoxel.GetID64, false);
            }
            else if (rbtnPlotted.Checked)
            {
                this.InitialiseDetails(_core.LastPlottedSystemID64, false);
            }
            else if (rbtnCurrent.Checked)
            {
                // This is the only source that passes true, which moves the start one system past
                // the current one.
                this.InitialiseDetails(_core.SeenLast.StarSystemID64, true);
            }
            else
            {
                // Reached only when no start radio is checked. Load normally prevents this by
                // checking rbtnCurrent.
                MessageBox.Show("No option selected", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks only the N2 box and the save path. The base ID64 is parsed later inside
        /// saveBoxelFile's try, where a failure is reported as a write error.
        /// </summary>
        private bool checkForm()
        {
            try
            {
                // int.Parse throws on empty, non-numeric or out-of-range text, and the catch
                // reports that the same way as a negative value.
                if (int.Parse(txtStartN2.Text) < 0)
                {
                    _log.WriteLog("N2 must be a positive integer", LogLevel.Warning);
                    _ = MessageBox.Show("N2 must be a positive integer", "Parse Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            catch
            {
                _log.WriteLog("N2 must be a positive integer", LogLevel.Warning);
                _ = MessageBox.Show("N2 must be a positive integer", "Parse Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Only emptiness is checked here. A bad or unwritable path fails at File.WriteAllText
            // and is reported by saveBoxelFile.
            if (txtSaveFilename.Text == string.Empty)
            {
                _log.WriteLog("No filename specified to save", LogLevel.Warning);
                _ = MessageBox.Show("No filename specified to save", "No file specified", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// saveBoxelFile catches its own exceptions and returns false, so this async void handler
        /// does not throw from the await.
        /// </summary>
        private async void btnSaveOnly_Click(object sender, EventArgs e)
        {
            if (checkForm())
            {
                ButtonStatus(false);
                // Buttons stay disabled while the EDSM lookup is awaited, so a second click cannot
                // start a parallel save. On failure the form stays open and the buttons come back.
                if (await saveBoxelFile()) this.Close();
                ButtonStatus(true);
            }
        }

        /// <summary>
        /// Builds a new version 2 BoxelSurvey from the form controls, not from the opened file
        /// object, so file fields that the form does not show take BoxelSurvey's defaults. Returns
        /// true only after the JSON is written; each failure is logged, shown and returns false.
        /// </summary>
        private async Task<bool> saveBoxelFile()
        {
            try
            {
                BoxelSurvey bs = new BoxelSurvey();
                bs.Version = 2;
                // Convert.ToUInt64 throws on empty or non-numeric text, and the catch at the end
                // reports that.
                bs.ID64 = Convert.ToUInt64(txtBaseID64.Text);
                // The base boxel sits at index 0 so the expansion below starts from it.
                if (bs.BoxelsToSurvey.Count == 0)
                {
                    bs.BoxelsToSurvey.Add(bs.ID64);
                    bs.BoxelsToSurveyPtr = 0;
                }
                // Used only in the depth test, to measure how many masscode steps each boxel sits
                // below the base.
                ID64 id64base = new ID64(bs.ID64);
                // The highest checked layer wins. If no layer is checked the depth is 0.
                bs.SurveyDepth = (rbtnLayer3.Checked ? 3 : rbtnLayer2.Checked ? 2 : rbtnLayer1.Checked ? 1 : 0);

                // Add the contained boxels if not already in a contained boxel
                if (cboxCurrentBoxel.Enabled)
                {
                    // Using what is contained if given
                    foreach (ulong b in boxelToSurvey)
                    {
                        // The base was already added at index 0, so it is skipped here to avoid
                        // listing it twice.
                        if (b != bs.ID64) { bs.BoxelsToSurvey.Add(b); }
                    }
                    // This pointer is the combo index, so it only names the intended boxel while
                    // the two lists share their order.
                    bs.BoxelsToSurveyPtr = cboxCurrentBoxel.SelectedIndex;
                }
                else if (bs.SurveyDepth > 0)
                {
                    // Count is read on every pass, so children appended below are expanded in
                    // turn. This walks the tree breadth-first until the depth limit.
                    for (int i = 0; i < bs.BoxelsToSurvey.Count; i++)
                    {
                        // A boxel is split only while its masscode is above zero and it sits fewer
                        // than SurveyDepth levels below the base. For example, base masscode 3
                        // with depth 2 gives 1 + 8 + 64 = 73 boxels, and the masscode 1 leaves are
                        // not split.
                        ID64 boxel = new ID64(bs.BoxelsToSurvey[i]);
                        // Boxel masscode must be nonzero, and its difference from current must be less than depth
                        if ((boxel.Masscode > 0) && (id64base.Masscode - boxel.Masscode < bs.SurveyDepth))
                        {
                            // The eight children sit one masscode lower, at doubled coordinates
                            // plus 0 or 1 on each axis, always added in this order.
                            ID64 id = new ID64(boxel.Sector, new Triplet(boxel.Boxel.X * 2, boxel.Boxel.Y * 2, boxel.Boxel.Z * 2), 0, boxel.Masscode - 1);
                            // For example, parent boxel (1,0,2) at masscode 3 yields eight
                            // masscode 2 boxels with X in {2,3}, Y in {0,1} and Z in {4,5}, each
                            // with N2 0.
                            bs.BoxelsToSurvey.Add(id.GetID64);
                            id = new ID64(boxel.Sector, new Triplet((boxel.Boxel.X * 2) + 1, boxel.Boxel.Y * 2, boxel.Boxel.Z * 2), 0, boxel.Masscode - 1);
                            bs.BoxelsToSurvey.Add(id.GetID64);
                            id = new ID64(boxel.Sector, new Triplet((boxel.Boxel.X * 2) + 1, boxel.Boxel.Y * 2, (boxel.Boxel.Z * 2) + 1), 0, boxel.Masscode - 1);
                            bs.BoxelsToSurvey.Add(id.GetID64);
                            id = new ID64(boxel.Sector, new Triplet(boxel.Boxel.X * 2, boxel.Boxel.Y * 2, (boxel.Boxel.Z * 2) + 1), 0, boxel.Masscode - 1);
                            bs.BoxelsToSurvey.Add(id.GetID64);
                            id = new ID64(boxel.Sector, new Triplet(boxel.Boxel.X * 2, (boxel.Boxel.Y * 2) + 1, (boxel.Boxel.Z * 2) + 1), 0, boxel.Masscode - 1);
                            bs.BoxelsToSurvey.Add(id.GetID64);
                            id = new ID64(boxel.Sector, new Triplet((boxel.Boxel.X * 2) + 1, (boxel.Boxel.Y * 2) + 1, (boxel.Boxel.Z * 2) + 1), 0, boxel.Masscode - 1);
                            bs.BoxelsToSurvey.Add(id.GetID64);
                            id = new ID64(boxel.Sector, new Triplet((boxel.Boxel.X * 2) + 1, (boxel.Boxel.Y * 2) + 1, boxel.Boxel.Z * 2), 0, boxel.Masscode - 1);
                            bs.BoxelsToSurvey.Add(id.GetID64);
                            id = new ID64(boxel.Sector, new Triplet(boxel.Boxel.X * 2, (boxel.Boxel.Y * 2) + 1, boxel.Boxel.Z * 2), 0, boxel.Masscode - 1);
                            bs.BoxelsToSurvey.Add(id.GetID64);
                        }
                    }
                }

                // The seen set is always rebuilt here, so skips recorded in a reopened file are
                // replaced by fresh lookups.
                bs.Seen = new HashSet<ulong>();

                // When this is unchecked, Seen holds only EDSM results, or nothing at all.
                if (chkIgnoreVisited.Checked)
                {
                    foreach (ulong b in bs.BoxelsToSurvey)
                    {
                        // Visited systems are gathered for every boxel in the list, nested ones
                        // included.
                        bs.Seen.UnionWith(_core.VisitedSystemHandler.FindMatchingBoxels(b));
                    }
                }

                // Both reverse checkboxes are stored inverted as forwards flags.
                bs.SkipCompleteSystems = chkSkipComplete.Checked;
                bs.SkipEDSMSystems = chkCheckEDSM.Checked;
                bs.IncrementForwards = !chkReverseOrder.Checked;
                bs.SendToVoxStellar = chkSendVoxStellar.Checked;
                bs.IncrementBoxelForwards = !chkBoxelsReverseOrder.Checked;

                // Used only to build the text of the message box.
                string _LastEDSMMessage = "";
                // EDSM is asked only about the base boxel cube. A failed or empty reply is shown
                // but the save still goes ahead.
                if (chkCheckEDSM.Checked && (bs.ID64 > 0))
                {
                    // A new helper is created for each save, and HasError is read from this
                    // instance after the await.
                    EDSMHelper _edsmHelper = new EDSMHelper(_core.Version, _log);
                    List<EDSMSystemSphere> vis_result = await _edsmHelper.GetVisitedCube(bs.ID64);
                    // The error is tested before null, so a failed call reports its own message
                    // rather than an empty response.
                    if (_edsmHelper.HasError)
                    {
                        _log.WriteLog("An error occurred in EDSM call: " + _edsmHelper.ErrorMessage, LogLevel.Error);
                        _LastEDSMMessage = "An error occurred in EDSM call: " + _edsmHelper.ErrorMessage + "\r\nClick OK to continue";
                        MessageBox.Show(_LastEDSMMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (vis_result == null)
                    {
                        _log.WriteLog("EDSM returned an empty response", LogLevel.Warning);
                        _LastEDSMMessage = "EDSM returned an empty response for initial system check";
                        MessageBox.Show(_LastEDSMMessage + "\r\n\r\nClick OK to continue", "Empty Response", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Each returned ID64 is added as a whole system ID, so later Contains
                        // checks match exact systems only.
                        foreach (EDSMSystemSphere s in vis_result)
                        {
                            if (s.Id64.HasValue)
                            {
                                // Entries without an ID64, or with zero, are ignored.
                                if (s.Id64 > 0) { bs.Seen.Add((ulong)s.Id64); }
                            }
                        }
                    }
                }

                // The N2 is overwritten straight away, so only the boxel part of CurrentID64
                // matters to the search below.
                ID64 id64 = new ID64(bs.CurrentID64);
                // Counts every Seen entry across all listed boxels, not only those in the starting
                // boxel.
                lastcount = bs.Seen.Count;   // Global variable that we use later
                int i2 = 0;

                // The search always starts at N2 0, whatever number was typed in the box.
                id64.N2 = i2;

                // Finds the first unseen N2 from 0 upward. For example, if systems 0, 1 and 2 are
                // seen, the search stops at 3.
                while (bs.Seen.Contains(id64.GetID64))
                {
                    // With an empty Seen the loop never runs and the start is 0.
                    i2++;
                    id64.N2 = i2;
                }

                // Jump to uses the typed N2 as it is, even if that system is seen. checkForm has
                // already rejected text that does not parse.
                bs.CurrentN2 = (rbtnJumpN2.Checked) ? Convert.ToInt32(txtStartN2.Text) : i2;

                // IgnoreReadOnlyProperties writes only settable properties, which btnStart_Click's
                // Deserialize can read back.
                var options = new System.Text.Json.JsonSerializerOptions
                {
                    WriteIndented = true,
                    IgnoreReadOnlyProperties = true,
                };

                string rawJson = System.Text.Json.JsonSerializer.Serialize(bs, options);
                // WriteAllText creates the file or replaces an existing one completely.
                File.WriteAllText(txtSaveFilename.Text, rawJson);
            }
            catch (Exception err)
            {
                _log.WriteLog("An error occurred writing boxel file: " + err.Message, LogLevel.Error);
                _ = MessageBox.Show("An error occurred writing boxel file: " + err.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private void btnBrowseSave_Click(object sender, EventArgs e)
        {
            // Uses the same starting folder as the open dialog, and RestoreDirectory protects the
            // working directory for the same reason.
            saveFileDialog1.InitialDirectory = System.IO.Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID());
            saveFileDialog1.RestoreDirectory = true;

            // Cancel keeps the current path. The box is read-only, so this dialog is the only way
            // to change it after Go.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                txtSaveFilename.Text = saveFileDialog1.FileName;
        }

        /// <summary>
        /// Covers only the three action buttons. Browse and the option controls stay usable during
        /// the await.
        /// </summary>
        private void ButtonStatus(bool status)
        {
            btnSaveAndStart.Enabled = status;
            btnSaveOnly.Enabled = status;
            btnQuit.Enabled = status;
        }

        /// <summary>
        /// Save is followed by start only when the write succeeded. A failed save leaves the form
        /// open with its buttons enabled again.
        /// </summary>
        private async void btnSaveAndStart_Click(object sender, EventArgs e)
        {
            if (checkForm())
            {
                ButtonStatus(false);
                if (await saveBoxelFile())
                {
                    // The route helper reads the file just written, so it must be saved first. The
                    // window closes whether or not the start succeeds.
                    if (await _core.RouteHelper.StartBoxelSurvey(txtSaveFilename.Text))
                    {
                        // Read only after StartBoxelSurvey returns true, so it names the system
                        // the route helper is now heading to.
                        string startsys = _core.RouteHelper.GetCurrentDestinationSystem();
                        string mess = $"Boxel survey started at {startsys}, " + lastcount.ToString() + " system(s) already seen";
                        _log.WriteLog(mess, LogLevel.Info);
                        // The same text goes to the log and to the bottom-left overlay queue.
                        _core.AddMessage(mess ?? "", EliteOverlay.QueuePosition.BottomLeft, false);
                        // The start system goes to the clipboard, ready to paste.
                        _core.ClipboardHandler.SetText(startsys);
                    }
                    else
                    {
                        _log.WriteLog("An error occurred reading boxel survey", LogLevel.Error);
                        _core.AddMessage("An error occurred reading boxel survey", EliteOverlay.QueuePosition.BottomLeft, false);
                    }
                    this.Close();
                }
                ButtonStatus(true);
            }
        }

        private void btnEDSMHelp_Click(object sender, EventArgs e)
        {
            string message = "'Ignore systems currently in EDSM' will check for any known systems and exclude them from survey. Only properly effective for masscodes a-e" + "\r\n\r\n";
            message += "'Attempt to skip completed systems in EDSM' will check if the next system is present and complete in EDSM already - if so it will be skipped. Consumes EDSM API so limited to 10 EDSM lookups per skip";
            MessageBox.Show(message, "Checking EDSM", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Runs on every close path, including the Close calls after a save, so the last position
        /// is always stored.
        /// </summary>
        private void FormBoxelSurvey_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FormBoxelSurveyPosition = this.Location;
            Utils.SaveSettings(_log);
        }

        /// <summary>
        /// Attached only by the file-based InitialiseDetails, after the initial selection has been
        /// set.
        /// </summary>
        private void cboxCurrentBoxel_SelectedIndexChanged(object? sender, EventArgs e)
        {
            // Picking a different boxel resets the start to zero, since the N2 shown belonged to
            // the boxel selected at load.
            rbtnZeroN2.Checked = true;
        }

        private void lblVSLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Resetting LinkVisited keeps the link in its unvisited colour after each click.
                lblVSLink.LinkVisited = false;
                // UseShellExecute must be true on .NET for a URL to open in the default browser.
                // Without it Process.Start treats the URL as a file to run.
                Process.Start(new ProcessStartInfo { FileName = "https://voxstellar.com/", UseShellExecute = true });
            }
            catch (Exception ex)
            {
                _log.WriteLog("Link click gave error: " + ex.Message, LogLevel.Warning);
                // The user sees a short message, while the exception text goes only to the log.
                _ = MessageBox.Show("Unable to open link", "Error");
            }
        }

        /// <summary>
        /// Each call creates a new ToolTip. ShowAlways shows the tip even when the form is not the
        /// active window.
        /// </summary>
        private void AddToolTip(Control theControl, string theToolTip)
        {
            ToolTip _ToolTip = new ToolTip() { ShowAlways = true, };
            _ToolTip.SetToolTip(theControl, theToolTip);
        }

        /// <summary>
        /// components is disposed only when it has been set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with the details group disabled and the boxel combo and its label
        /// hidden until Go. The filename, prefix and base ID64 boxes are read-only, so only code
        /// and the file dialogs fill them. Beginning of boxel starts checked. The click, Load and
        /// FormClosing handlers are wired here, but not the layer 0 and combo handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.gboxStart = new GroupBox();
            this.rbtnNextBoxel = new RadioButton();
            this.rbtnPlotted = new RadioButton();
            this.btnRefresh = new Button();
            this.btnStart = new Button();
            this.btnExistingBrowse = new Button();
            this.txtSurveyFilename = new TextBox();
            this.rbtnExisting = new RadioButton();
            this.rbtnSelected = new RadioButton();
            this.rbtnCurrent = new RadioButton();
            this.openFileDialog1 = new OpenFileDialog();
            this.gboxSurveyDetails = new GroupBox();
            this.lblCurrentBoxel = new Label();
            this.cboxCurrentBoxel = new ComboBox();
            this.gboxContainedBoxels = new GroupBox();
            this.rbtnLayer3 = new RadioButton();
            this.rbtnLayer2 = new RadioButton();
            this.rbtnLayer1 = new RadioButton();
            this.rbtnLayer0 = new RadioButton();
            this.gboxFilename = new GroupBox();
            this.txtSaveFilename = new TextBox();
            this.btnBrowseSave = new Button();
            this.gboxEDSM = new GroupBox();
            this.lblVSLink = new LinkLabel();
            this.chkSendVoxStellar = new CheckBox();
            this.chkReverseOrder = new CheckBox();
            this.chkSkipComplete = new CheckBox();
            this.chkIgnoreVisited = new CheckBox();
            this.chkCheckEDSM = new CheckBox();
            this.gboxStartSystem = new GroupBox();
            this.rbtnZeroN2 = new RadioButton();
            this.rbtnJumpN2 = new RadioButton();
            this.txtStartN2 = new TextBox();
            this.btnSaveAndStart = new Button();
            this.btnSaveOnly = new Button();
            this.lblBaseID64 = new Label();
            this.txtBaseID64 = new TextBox();
            this.btnQuit = new Button();
            this.lblPrefix = new Label();
            this.txtPrefix = new TextBox();
            this.saveFileDialog1 = new SaveFileDialog();
            this.chkBoxelsReverseOrder = new CheckBox();
            this.gboxStart.SuspendLayout();
            this.gboxSurveyDetails.SuspendLayout();
            this.gboxContainedBoxels.SuspendLayout();
            this.gboxFilename.SuspendLayout();
            this.gboxEDSM.SuspendLayout();
            this.gboxStartSystem.SuspendLayout();
            this.SuspendLayout();
            // 
            // gboxStart
            // 
            this.gboxStart.Controls.Add(this.rbtnNextBoxel);
            this.gboxStart.Controls.Add(this.rbtnPlotted);
            this.gboxStart.Controls.Add(this.btnRefresh);
            this.gboxStart.Controls.Add(this.btnStart);
            this.gboxStart.Controls.Add(this.btnExistingBrowse);
            this.gboxStart.Controls.Add(this.txtSurveyFilename);
            this.gboxStart.Controls.Add(this.rbtnExisting);
            this.gboxStart.Controls.Add(this.rbtnSelected);
            this.gboxStart.Controls.Add(this.rbtnCurrent);
            this.gboxStart.Location = new Point(12, 12);
            this.gboxStart.Name = "gboxStart";
            this.gboxStart.Size = new Size(754, 154);
            this.gboxStart.TabIndex = 0;
            this.gboxStart.TabStop = false;
            this.gboxStart.Text = "Survey Boxel";
            // 
            // rbtnNextBoxel
            // 
            this.rbtnNextBoxel.AutoSize = true;
            this.rbtnNextBoxel.Location = new Point(6, 97);
            this.rbtnNextBoxel.Name = "rbtnNextBoxel";
            this.rbtnNextBoxel.Size = new Size(114, 19);
            this.rbtnNextBoxel.TabIndex = 0;
            this.rbtnNextBoxel.TabStop = true;
            this.rbtnNextBoxel.Text = "Use \"Next\" Boxel";
            this.rbtnNextBoxel.UseVisualStyleBackColor = true;
            // 
            // rbtnPlotted
            // 
            this.rbtnPlotted.AutoSize = true;
            this.rbtnPlotted.Location = new Point(6, 72);
            this.rbtnPlotted.Name = "rbtnPlotted";
            this.rbtnPlotted.Size = new Size(150, 19);
            this.rbtnPlotted.TabIndex = 0;
            this.rbtnPlotted.TabStop = true;
            this.rbtnPlotted.Text = "Use Last Plotted System";
            this.rbtnPlotted.UseVisualStyleBackColor = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(612, 32);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(136, 26);
            this.btnRefresh.TabIndex = 7;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new Point(612, 64);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(136, 27);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "Go";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnExistingBrowse
            // 
            this.btnExistingBrowse.Location = new Point(525, 118);
            this.btnExistingBrowse.Name = "btnExistingBrowse";
            this.btnExistingBrowse.Size = new Size(24, 23);
            this.btnExistingBrowse.TabIndex = 6;
            this.btnExistingBrowse.Text = "...";
            this.btnExistingBrowse.UseVisualStyleBackColor = true;
            this.btnExistingBrowse.Click += new EventHandler(this.btnExistingBrowse_Click);
            // 
            // txtSurveyFilename
            // 
            this.txtSurveyFilename.Location = new Point(186, 118);
            this.txtSurveyFilename.Name = "txtSurveyFilename";
            this.txtSurveyFilename.ReadOnly = true;
            this.txtSurveyFilename.Size = new Size(333, 23);
            this.txtSurveyFilename.TabIndex = 5;
            // 
            // rbtnExisting
            // 
            this.rbtnExisting.AutoSize = true;
            this.rbtnExisting.Location = new Point(6, 122);
            this.rbtnExisting.Name = "rbtnExisting";
            this.rbtnExisting.Size = new Size(136, 19);
            this.rbtnExisting.TabIndex = 0;
            this.rbtnExisting.TabStop = true;
            this.rbtnExisting.Text = "Open Existing Survey";
            this.rbtnExisting.UseVisualStyleBackColor = true;
            this.rbtnExisting.CheckedChanged += new EventHandler(this.rbtnExisting_CheckedChanged);
            // 
            // rbtnSelected
            // 
            this.rbtnSelected.AutoSize = true;
            this.rbtnSelected.Location = new Point(6, 47);
            this.rbtnSelected.Name = "rbtnSelected";
            this.rbtnSelected.Size = new Size(156, 19);
            this.rbtnSelected.TabIndex = 0;
            this.rbtnSelected.TabStop = true;
            this.rbtnSelected.Text = "Use Last Selected System";
            this.rbtnSelected.UseVisualStyleBackColor = true;
            // 
            // rbtnCurrent
            // 
            this.rbtnCurrent.AutoSize = true;
            this.rbtnCurrent.Location = new Point(6, 22);
            this.rbtnCurrent.Name = "rbtnCurrent";
            this.rbtnCurrent.Size = new Size(128, 19);
            this.rbtnCurrent.TabIndex = 0;
            this.rbtnCurrent.TabStop = true;
            this.rbtnCurrent.Text = "Use Current System";
            this.rbtnCurrent.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "boxelsurvey";
            this.openFileDialog1.Filter = "Boxel Surveys|*.boxelsurvey|All Files|*.*";
            // 
            // gboxSurveyDetails
            // 
            this.gboxSurveyDetails.Controls.Add(this.lblCurrentBoxel);
            this.gboxSurveyDetails.Controls.Add(this.cboxCurrentBoxel);
            this.gboxSurveyDetails.Controls.Add(this.gboxContainedBoxels);
            this.gboxSurveyDetails.Controls.Add(this.gboxFilename);
            this.gboxSurveyDetails.Controls.Add(this.gboxEDSM);
            this.gboxSurveyDetails.Controls.Add(this.gboxStartSystem);
            this.gboxSurveyDetails.Controls.Add(this.btnSaveAndStart);
            this.gboxSurveyDetails.Controls.Add(this.btnSaveOnly);
            this.gboxSurveyDetails.Controls.Add(this.lblBaseID64);
            this.gboxSurveyDetails.Controls.Add(this.txtBaseID64);
            this.gboxSurveyDetails.Controls.Add(this.btnQuit);
            this.gboxSurveyDetails.Controls.Add(this.lblPrefix);
            this.gboxSurveyDetails.Controls.Add(this.txtPrefix);
            this.gboxSurveyDetails.Enabled = false;
            this.gboxSurveyDetails.Location = new Point(12, 172);
            this.gboxSurveyDetails.Name = "gboxSurveyDetails";
            this.gboxSurveyDetails.Size = new Size(754, 382);
            this.gboxSurveyDetails.TabIndex = 1;
            this.gboxSurveyDetails.TabStop = false;
            this.gboxSurveyDetails.Text = "Survey Details";
            // 
            // lblCurrentBoxel
            // 
            this.lblCurrentBoxel.AutoSize = true;
            this.lblCurrentBoxel.Location = new Point(6, 83);
            this.lblCurrentBoxel.Name = "lblCurrentBoxel";
            this.lblCurrentBoxel.Size = new Size(79, 15);
            this.lblCurrentBoxel.TabIndex = 21;
            this.lblCurrentBoxel.Text = "Current Boxel";
            this.lblCurrentBoxel.Visible = false;
            // 
            // cboxCurrentBoxel
            // 
            this.cboxCurrentBoxel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxCurrentBoxel.Enabled = false;
            this.cboxCurrentBoxel.FormattingEnabled = true;
            this.cboxCurrentBoxel.Location = new Point(171, 80);
            this.cboxCurrentBoxel.Name = "cboxCurrentBoxel";
            this.cboxCurrentBoxel.Size = new Size(226, 23);
            this.cboxCurrentBoxel.TabIndex = 20;
            this.cboxCurrentBoxel.Visible = false;
            // 
            // gboxContainedBoxels
            // 
            this.gboxContainedBoxels.Controls.Add(this.rbtnLayer3);
            this.gboxContainedBoxels.Controls.Add(this.rbtnLayer2);
            this.gboxContainedBoxels.Controls.Add(this.rbtnLayer1);
            this.gboxContainedBoxels.Controls.Add(this.rbtnLayer0);
            this.gboxContainedBoxels.Location = new Point(403, 22);
            this.gboxContainedBoxels.Name = "gboxContainedBoxels";
            this.gboxContainedBoxels.Size = new Size(345, 128);
            this.gboxContainedBoxels.TabIndex = 19;
            this.gboxContainedBoxels.TabStop = false;
            this.gboxContainedBoxels.Text = "Contained Boxels";
            // 
            // rbtnLayer3
            // 
            this.rbtnLayer3.AutoSize = true;
            this.rbtnLayer3.Location = new Point(6, 97);
            this.rbtnLayer3.Name = "rbtnLayer3";
            this.rbtnLayer3.Size = new Size(168, 19);
            this.rbtnLayer3.TabIndex = 3;
            this.rbtnLayer3.TabStop = true;
            this.rbtnLayer3.Text = "Survey boxels 3 layers deep";
            this.rbtnLayer3.UseVisualStyleBackColor = true;
            // 
            // rbtnLayer2
            // 
            this.rbtnLayer2.AutoSize = true;
            this.rbtnLayer2.Location = new Point(6, 72);
            this.rbtnLayer2.Name = "rbtnLayer2";
            this.rbtnLayer2.Size = new Size(168, 19);
            this.rbtnLayer2.TabIndex = 2;
            this.rbtnLayer2.TabStop = true;
            this.rbtnLayer2.Text = "Survey boxels 2 layers deep";
            this.rbtnLayer2.UseVisualStyleBackColor = true;
            // 
            // rbtnLayer1
            // 
            this.rbtnLayer1.AutoSize = true;
            this.rbtnLayer1.Location = new Point(6, 47);
            this.rbtnLayer1.Name = "rbtnLayer1";
            this.rbtnLayer1.Size = new Size(163, 19);
            this.rbtnLayer1.TabIndex = 1;
            this.rbtnLayer1.TabStop = true;
            this.rbtnLayer1.Text = "Survey boxels 1 layer deep";
            this.rbtnLayer1.UseVisualStyleBackColor = true;
            // 
            // rbtnLayer0
            // 
            this.rbtnLayer0.AutoSize = true;
            this.rbtnLayer0.Location = new Point(6, 22);
            this.rbtnLayer0.Name = "rbtnLayer0";
            this.rbtnLayer0.Size = new Size(191, 19);
            this.rbtnLayer0.TabIndex = 0;
            this.rbtnLayer0.TabStop = true;
            this.rbtnLayer0.Text = "Do not survey contained boxels";
            this.rbtnLayer0.UseVisualStyleBackColor = true;
            // 
            // gboxFilename
            // 
            this.gboxFilename.Controls.Add(this.txtSaveFilename);
            this.gboxFilename.Controls.Add(this.btnBrowseSave);
            this.gboxFilename.Location = new Point(403, 158);
            this.gboxFilename.Name = "gboxFilename";
            this.gboxFilename.Size = new Size(345, 60);
            this.gboxFilename.TabIndex = 18;
            this.gboxFilename.TabStop = false;
            this.gboxFilename.Text = "Filename";
            // 
            // txtSaveFilename
            // 
            this.txtSaveFilename.Location = new Point(6, 22);
            this.txtSaveFilename.Name = "txtSaveFilename";
            this.txtSaveFilename.ReadOnly = true;
            this.txtSaveFilename.Size = new Size(303, 23);
            this.txtSaveFilename.TabIndex = 11;
            // 
            // btnBrowseSave
            // 
            this.btnBrowseSave.Location = new Point(315, 22);
            this.btnBrowseSave.Name = "btnBrowseSave";
            this.btnBrowseSave.Size = new Size(24, 23);
            this.btnBrowseSave.TabIndex = 12;
            this.btnBrowseSave.Text = "...";
            this.btnBrowseSave.UseVisualStyleBackColor = true;
            this.btnBrowseSave.Click += new EventHandler(this.btnBrowseSave_Click);
            // 
            // gboxEDSM
            // 
            this.gboxEDSM.Controls.Add(this.chkBoxelsReverseOrder);
            this.gboxEDSM.Controls.Add(this.lblVSLink);
            this.gboxEDSM.Controls.Add(this.chkSendVoxStellar);
            this.gboxEDSM.Controls.Add(this.chkReverseOrder);
            this.gboxEDSM.Controls.Add(this.chkSkipComplete);
            this.gboxEDSM.Controls.Add(this.chkIgnoreVisited);
            this.gboxEDSM.Controls.Add(this.chkCheckEDSM);
            this.gboxEDSM.Location = new Point(6, 203);
            this.gboxEDSM.Name = "gboxEDSM";
            this.gboxEDSM.Size = new Size(391, 173);
            this.gboxEDSM.TabIndex = 17;
            this.gboxEDSM.TabStop = false;
            this.gboxEDSM.Text = "Options";
            // 
            // lblVSLink
            // 
            this.lblVSLink.AutoSize = true;
            this.lblVSLink.Location = new Point(175, 121);
            this.lblVSLink.Margin = new Padding(0);
            this.lblVSLink.Name = "lblVSLink";
            this.lblVSLink.Size = new Size(58, 15);
            this.lblVSLink.TabIndex = 6;
            this.lblVSLink.TabStop = true;
            this.lblVSLink.Text = "VoxStellar";
            this.lblVSLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblVSLink_LinkClicked);
            // 
            // chkSendVoxStellar
            // 
            this.chkSendVoxStellar.AutoSize = true;
            this.chkSendVoxStellar.Location = new Point(6, 122);
            this.chkSendVoxStellar.Margin = new Padding(3, 0, 0, 3);
            this.chkSendVoxStellar.Name = "chkSendVoxStellar";
            this.chkSendVoxStellar.Size = new Size(169, 19);
            this.chkSendVoxStellar.TabIndex = 5;
            this.chkSendVoxStellar.Text = "Attempt to create boxels in";
            this.chkSendVoxStellar.UseVisualStyleBackColor = true;
            // 
            // chkReverseOrder
            // 
            this.chkReverseOrder.AutoSize = true;
            this.chkReverseOrder.Location = new Point(6, 97);
            this.chkReverseOrder.Name = "chkReverseOrder";
            this.chkReverseOrder.Size = new Size(200, 19);
            this.chkReverseOrder.TabIndex = 4;
            this.chkReverseOrder.Text = "Process systems in Reverse Order";
            this.chkReverseOrder.UseVisualStyleBackColor = true;
            // 
            // chkSkipComplete
            // 
            this.chkSkipComplete.AutoSize = true;
            this.chkSkipComplete.Location = new Point(6, 72);
            this.chkSkipComplete.Name = "chkSkipComplete";
            this.chkSkipComplete.Size = new Size(260, 19);
            this.chkSkipComplete.TabIndex = 3;
            this.chkSkipComplete.Text = "Attempt to skip completed systems in EDSM";
            this.chkSkipComplete.UseVisualStyleBackColor = true;
            // 
            // chkIgnoreVisited
            // 
            this.chkIgnoreVisited.AutoSize = true;
            this.chkIgnoreVisited.Location = new Point(6, 22);
            this.chkIgnoreVisited.Name = "chkIgnoreVisited";
            this.chkIgnoreVisited.Size = new Size(204, 19);
            this.chkIgnoreVisited.TabIndex = 2;
            this.chkIgnoreVisited.Text = "Ignore systems I've already visited";
            this.chkIgnoreVisited.UseVisualStyleBackColor = true;
            // 
            // chkCheckEDSM
            // 
            this.chkCheckEDSM.AutoSize = true;
            this.chkCheckEDSM.Location = new Point(6, 47);
            this.chkCheckEDSM.Name = "chkCheckEDSM";
            this.chkCheckEDSM.Size = new Size(202, 19);
            this.chkCheckEDSM.TabIndex = 0;
            this.chkCheckEDSM.Text = "Ignore systems currently in EDSM";
            this.chkCheckEDSM.UseVisualStyleBackColor = true;
            // 
            // gboxStartSystem
            // 
            this.gboxStartSystem.Controls.Add(this.rbtnZeroN2);
            this.gboxStartSystem.Controls.Add(this.rbtnJumpN2);
            this.gboxStartSystem.Controls.Add(this.txtStartN2);
            this.gboxStartSystem.Location = new Point(6, 111);
            this.gboxStartSystem.Name = "gboxStartSystem";
            this.gboxStartSystem.Size = new Size(391, 86);
            this.gboxStartSystem.TabIndex = 16;
            this.gboxStartSystem.TabStop = false;
            this.gboxStartSystem.Text = "Start System";
            // 
            // rbtnZeroN2
            // 
            this.rbtnZeroN2.AutoSize = true;
            this.rbtnZeroN2.Checked = true;
            this.rbtnZeroN2.Location = new Point(6, 22);
            this.rbtnZeroN2.Margin = new Padding(3, 5, 3, 3);
            this.rbtnZeroN2.Name = "rbtnZeroN2";
            this.rbtnZeroN2.Size = new Size(125, 19);
            this.rbtnZeroN2.TabIndex = 14;
            this.rbtnZeroN2.TabStop = true;
            this.rbtnZeroN2.Text = "Beginning of boxel";
            this.rbtnZeroN2.UseVisualStyleBackColor = true;
            // 
            // rbtnJumpN2
            // 
            this.rbtnJumpN2.AutoSize = true;
            this.rbtnJumpN2.Location = new Point(6, 47);
            this.rbtnJumpN2.Name = "rbtnJumpN2";
            this.rbtnJumpN2.Size = new Size(68, 19);
            this.rbtnJumpN2.TabIndex = 15;
            this.rbtnJumpN2.Text = "Jump to";
            this.rbtnJumpN2.UseVisualStyleBackColor = true;
            // 
            // txtStartN2
            // 
            this.txtStartN2.BorderStyle = BorderStyle.FixedSingle;
            this.txtStartN2.Location = new Point(80, 47);
            this.txtStartN2.MaxLength = 8;
            this.txtStartN2.MinimumSize = new Size(92, 23);
            this.txtStartN2.Name = "txtStartN2";
            this.txtStartN2.Size = new Size(92, 23);
            this.txtStartN2.TabIndex = 2;
            // 
            // btnSaveAndStart
            // 
            this.btnSaveAndStart.Location = new Point(604, 302);
            this.btnSaveAndStart.Name = "btnSaveAndStart";
            this.btnSaveAndStart.Size = new Size(144, 33);
            this.btnSaveAndStart.TabIndex = 10;
            this.btnSaveAndStart.Text = "Save and Start";
            this.btnSaveAndStart.UseVisualStyleBackColor = true;
            this.btnSaveAndStart.Click += new EventHandler(this.btnSaveAndStart_Click);
            // 
            // btnSaveOnly
            // 
            this.btnSaveOnly.Location = new Point(604, 263);
            this.btnSaveOnly.Name = "btnSaveOnly";
            this.btnSaveOnly.Size = new Size(144, 33);
            this.btnSaveOnly.TabIndex = 9;
            this.btnSaveOnly.Text = "Save Only";
            this.btnSaveOnly.UseVisualStyleBackColor = true;
            this.btnSaveOnly.Click += new EventHandler(this.btnSaveOnly_Click);
            // 
            // lblBaseID64
            // 
            this.lblBaseID64.AutoSize = true;
            this.lblBaseID64.Location = new Point(6, 54);
            this.lblBaseID64.Name = "lblBaseID64";
            this.lblBaseID64.Size = new Size(57, 15);
            this.lblBaseID64.TabIndex = 8;
            this.lblBaseID64.Text = "Base ID64";
            // 
            // txtBaseID64
            // 
            this.txtBaseID64.Location = new Point(171, 51);
            this.txtBaseID64.Name = "txtBaseID64";
            this.txtBaseID64.ReadOnly = true;
            this.txtBaseID64.Size = new Size(226, 23);
            this.txtBaseID64.TabIndex = 7;
            // 
            // btnQuit
            // 
            this.btnQuit.Location = new Point(604, 224);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new Size(144, 33);
            this.btnQuit.TabIndex = 6;
            this.btnQuit.Text = "Close without saving";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new EventHandler(this.btnCloseNoSave_Click);
            // 
            // lblPrefix
            // 
            this.lblPrefix.AutoSize = true;
            this.lblPrefix.Location = new Point(6, 25);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Size = new Size(36, 15);
            this.lblPrefix.TabIndex = 1;
            this.lblPrefix.Text = "Boxel";
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new Point(171, 22);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.ReadOnly = true;
            this.txtPrefix.Size = new Size(226, 23);
            this.txtPrefix.TabIndex = 0;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "boxelsurvey";
            this.saveFileDialog1.Filter = "Boxel Surveys|*.boxelsurvey|All Files|*.*";
            // 
            // chkBoxelsReverseOrder
            // 
            this.chkBoxelsReverseOrder.AutoSize = true;
            this.chkBoxelsReverseOrder.Location = new Point(6, 147);
            this.chkBoxelsReverseOrder.Name = "chkBoxelsReverseOrder";
            this.chkBoxelsReverseOrder.Size = new Size(201, 19);
            this.chkBoxelsReverseOrder.TabIndex = 7;
            this.chkBoxelsReverseOrder.Text = "Increment Boxels in reverse order";
            this.chkBoxelsReverseOrder.UseVisualStyleBackColor = true;
            // 
            // FormBoxelSurvey
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(774, 558);
            this.Controls.Add(this.gboxSurveyDetails);
            this.Controls.Add(this.gboxStart);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Name = "FormBoxelSurvey";
            this.Text = "Boxel Survey";
            this.FormClosing += new FormClosingEventHandler(this.FormBoxelSurvey_FormClosing);
            this.Load += new EventHandler(this.FormBoxelSurvey_Load);
            this.gboxStart.ResumeLayout(false);
            this.gboxStart.PerformLayout();
            this.gboxSurveyDetails.ResumeLayout(false);
            this.gboxSurveyDetails.PerformLayout();
            this.gboxContainedBoxels.ResumeLayout(false);
            this.gboxContainedBoxels.PerformLayout();
            this.gboxFilename.ResumeLayout(false);
            this.gboxFilename.PerformLayout();
            this.gboxEDSM.ResumeLayout(false);
            this.gboxEDSM.PerformLayout();
            this.gboxStartSystem.ResumeLayout(false);
            this.gboxStartSystem.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
