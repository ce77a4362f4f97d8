/*
 * Builds a neutron route through the spansh helper and saves it as a waypoint file. The start and
 * end systems are each taken either by name, with suggestions fetched as the user types, or as the
 * system nearest to typed X/Y/Z coordinates. btnGenerateAndSave_Click checks the inputs, asks
 * spansh for a route job, fetches the finished route, converts it into JSON.Route waypoints and
 * writes them as indented JSON, then can hand the file to the core's route helper to follow. Load
 * fills the fields from Core state and the clipboard, and closing stores the window position. Only
 * the constructor that takes a Core sets _core, _log and spansh, which Load and the handlers all
 * use.
 */
using EDJPLib;
using EDJPLib.Spansh;
using EliteDangerousJournalProcessor.JSON;
using System.Diagnostics;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace EliteDangerousJournalProcessor
{
    public partial class FormNeutronRoute : Form
    {
        /// <summary>
        /// Supplies the commander FID for file paths, the last seen star system, the remembered
        /// jump range and overcharge choice, and the route helper that follows a saved file.
        /// </summary>
        private Core _core;
        /// <summary>
        /// Handles every system lookup and route request; after FindNearestSystem, GetRouteJob and
        /// FetchRoute the callers check its HasError and ErrorMessage rather than catching an
        /// exception.
        /// </summary>
        private SpanshHelper spansh;
        private Log _log;
        /// <summary>
        /// Opened in the default browser by the link label at the bottom of the form.
        /// </summary>
        private readonly string SpanshURL = "https://spansh.co.uk/plotter";

        /// <summary>
        /// Leaves _core, _log and spansh unset, so Load and the button handlers cannot run against
        /// a form built this way.
        /// </summary>
        public FormNeutronRoute()
        {
            InitializeComponent();
            Icon = Properties.Resources.edjp_icon_64a;
        }

        /// <summary>
        /// The log writes under Globals.LogLocation with the global level, and the same log is
        /// shared with the spansh helper, which also receives the core's version.
        /// </summary>
        public FormNeutronRoute(Core theCore)
        {
            InitializeComponent();
            Icon = Properties.Resources.edjp_icon_64a;
            _core = theCore;
            _log = new Log(Globals.LogLocation, "EDJP", "NeutronRoute", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            spansh = new SpanshHelper(_core.Version, _log);
        }

        /// <summary>
        /// A saved position of exactly (0,0) is treated as never saved and the default location is
        /// kept; holding Shift while the form loads also keeps the default location.
        /// </summary>
        private void FormNeutronRoute_Load(object sender, EventArgs e)
        {
            if ((Settings.Default.FormNeutronRoutePosition.X != 0) || (Settings.Default.FormNeutronRoutePosition.Y != 0))
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormNeutronRoutePosition;
                }
            }

            // Default output is DATA\<commander FID>\neutron.route under the current directory,
            // the same folder that the Browse dialog opens in.
            txtFilename.Text = Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID(), "neutron.route");

            // A remembered range of 0 means none has been stored yet, so the box stays empty and
            // Generate rejects it until the user types a range.
            txtJumpRange.Text = _core.LastNeutronRange == 0 ? "" : _core.LastNeutronRange.ToString();
            chkOverchargeSupercharge.Checked = _core.LastOverchargeSupercharge;

            // Both radio buttons start unchecked, so setting them here raises CheckedChanged, and
            // UpdateEnabled disables the coordinate boxes before the form is shown.
            rbStartSystem.Checked = true;
            rbEndSystem.Checked = true;
            txtEfficiency.Text = "60";
            cboxStart.Text = _core.SeenLast.StarSystem;
            // The clipboard text becomes the end system only if it is non-empty and made solely of
            // letters, digits, hyphens, periods and spaces; a copied name such as "Col 285 Sector"
            // passes, while text with a line break or a comma is ignored.
            string cboardValue = Clipboard.GetText();
            string pattern = @"^[A-Za-z0-9\-\. ]+$";

            if (Regex.Match(cboardValue, pattern, RegexOptions.None).Success)
            {
                cboxEnd.Text = cboardValue;
            }
        }

        private async void cboxStart_TextUpdate(object sender, EventArgs e)
        {
            await UpdateSystemList(cboxStart);
        }

        /// <summary>
        /// Runs only once the box holds more than two characters, e.g. "Sol" triggers a lookup and
        /// "So" does not. The text is captured before the await so that a reply for older text can
        /// be discarded.
        /// </summary>
        private async Task UpdateSystemList(ComboBox theBox)
        {
            if (theBox.Text.Length > 2)
            {
                string text = theBox.Text;
                List<string> systemsFound = await spansh.GetSystems(text);
                // A lookup for text that has changed since is stale; the newer lookup fills the list.
                if (theBox.Text != text) return;
                theBox.Items.Clear();
                // The typed text stays first in the list so that picking from the dropdown can
                // never replace it with something else.
                theBox.Items.Add(theBox.Text);

                foreach (string sys in systemsFound)
                {
                    theBox.Items.Add(sys);
                }

                // A count of one means the lookup returned nothing, so a "<not found>" entry is
                // added to show that.
                if (theBox.Items.Count == 1)
                {
                    theBox.Items.Add("<not found>");
                }
                // Rebuilding the item list can move the caret, so it goes back to the end with no
                // selection and typing carries on where it was.
                theBox.SelectionStart = theBox.Text.Length;
                theBox.SelectionLength = 0;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // RestoreDirectory puts the process current directory back after the dialog closes;
            // the default path and this folder are both built from Environment.CurrentDirectory.
            saveFileDialog1.InitialDirectory = Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID());
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The filename box is read-only, so the default path or this dialog are the only
                // ways to set it; Cancel leaves the current value.
                txtFilename.Text = saveFileDialog1.FileName;
            }
        }

        private async void cboxEnd_TextUpdate(object sender, EventArgs e)
        {
            await UpdateSystemList(cboxEnd);
        }

        /// <summary>
        /// Recomputed from all four radio buttons together: the name box is enabled for "Use
        /// System" and the three coordinate boxes for "Find Nearest", in each group separately.
        /// </summary>
        private void UpdateEnabled()
        {
            cboxStart.Enabled = rbStartSystem.Checked;
            txtStartX.Enabled = rbStartNearest.Checked;
            txtStartY.Enabled = rbStartNearest.Checked;
            txtStartZ.Enabled = rbStartNearest.Checked;

            cboxEnd.Enabled = rbEndSystem.Checked;
            txtEndX.Enabled = rbEndNearest.Checked;
            txtEndY.Enabled = rbEndNearest.Checked;
            txtEndZ.Enabled = rbEndNearest.Checked;

        }

        /// <summary>
        /// All four radio handlers call the same routine, since a change to either button in a
        /// group alters which inputs apply.
        /// </summary>
        private void rbStartSystem_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void rbStartNearest_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void rbEndSystem_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void rbEndNearest_CheckedChanged(object sender, EventArgs e)
        {
            UpdateEnabled();
        }

        private void lnkSpansh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                lnkSpansh.LinkVisited = true;
                // Inside a cmd command line & separates commands, so each one is escaped as ^& to
                // keep the whole URL as a single argument to start.
                string cleanURL = SpanshURL.Replace("&", "^&");
                ProcessStartInfo psi = new ProcessStartInfo("cmd", $"/c start {cleanURL}") { CreateNoWindow = true }; // Needed to use ^&, and CreateNoWindow for .NET Core 3 upgrade
                System.Diagnostics.Process.Start(psi);
            }
            catch (Exception ex)
            {
                // A failure to start the process is logged and shown, and the form stays open.
                _log.WriteLog($"Link click gave error: {ex.Message}", LogLevel.Error);
                MessageBox.Show("Unable to open link that was clicked.", "Error");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async void btnGenerateAndSave_Click(object sender, EventArgs e)
        {
            // Disabled to block a second click while the awaits below run; every early return
            // turns it back on, and only a successful save closes the form.
            btnGenerateAndSave.Enabled = false;

            string StartSystem = "undef";
            string EndSystem = "undef";

            // Range/efficiency
            if (!double.TryParse(txtJumpRange.Text.Trim(), out double JumpRange) || (JumpRange <= 0))
            {
                // Text that does not parse, and zero or negative values such as "0" or "-5", are
                // rejected.
                _log.WriteLog("Invalid JumpRange " + txtJumpRange.Text.Trim(), LogLevel.Warning);
                MessageBox.Show("Please enter a valid jump range", "Invalid Jump Range", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnGenerateAndSave.Enabled = true;
                return;
            }

            // Stored on the core before the remaining checks, so Load shows these values next time
            // even if a later step fails.
            _core.LastNeutronRange = JumpRange;
            _core.LastOverchargeSupercharge = chkOverchargeSupercharge.Checked;

            // This has to be 0<e<=100, so 60 for a typical SC. Also must be 40 min due to cargo/passenger etc.
            if (!double.TryParse(txtEfficiency.Text.Trim(), out double Efficiency) || (Efficiency <= 40) || (Efficiency > 100))
            {
                // Accepts values above 40 up to and including 100; for example 60 and 100 pass,
                // while 40, 100.5 or non-numeric text fail.
                _log.WriteLog("Invalid JumpRange " + txtEfficiency.Text.Trim(), LogLevel.Warning);
                MessageBox.Show("Please enter a valid efficiency - it should be between 40 and 100", "Invalid Efficiency", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnGenerateAndSave.Enabled = true;
                return;
            }

            #region Process Start
            if (rbStartSystem.Checked)
            {
                // Trimmed before the blank check, so a name made only of spaces counts as blank.
                StartSystem = cboxStart.Text.Trim();
                if (StartSystem == "")
                {
                    _log.WriteLog("Start system cannot be blank", LogLevel.Warning);
                    MessageBox.Show("Start system cannot be blank", "Invalid Start System", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnGenerateAndSave.Enabled = true;
                    return;
                }

                if (!await spansh.CheckSystemValid(StartSystem))
                {
                    _log.WriteLog("Cannot find start system " + StartSystem, LogLevel.Warning);
                    MessageBox.Show("Cannot find start system", "Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnGenerateAndSave.Enabled = true;
                    return;
                }
            }
            else
            {
                try
                {
                    // If any of the three coordinates fails to parse, no lookup happens and
                    // StartSystem keeps "undef" for the check after the end system.
                    if (double.TryParse(txtStartX.Text.Trim(), out double X) &&
                    double.TryParse(txtStartY.Text.Trim(), out double Y) &&
                    double.TryParse(txtStartZ.Text.Trim(), out double Z))
                    {
                        Coords position = new Coords(X, Y, Z);
                        SpanshSystem found = await spansh.FindNearestSystem(position);
                        // Lookup failures are reported through HasError after the call, so
                        // found.Name is read only when no error was flagged.
                        if (spansh.HasError)
                        {
                            _log.WriteLog($"Error doing lookup for {X},{Y},{Z}: {spansh.ErrorMessage}", LogLevel.Error);
                            MessageBox.Show($"Error doing lookup for {X},{Y},{Z}: {spansh.ErrorMessage}", "Lookup failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            btnGenerateAndSave.Enabled = true;
                            return;
                        }

                        StartSystem = found.Name;
                    }
                }
                catch (Exception ex)
                {
                    // Catches any exception thrown during the nearest-system lookup and reports it
                    // instead of leaving the async handler.
                    _log.WriteLog("An error occurred " + ex.Message, LogLevel.Error);
                    MessageBox.Show("An error occurred " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnGenerateAndSave.Enabled = true;
                    return;
                }
            }
            #endregion

            #region Process End
            // The end system follows the same two paths as the start: a name checked with spansh,
            // or the nearest system to parsed coordinates.
            if (rbEndSystem.Checked)
            {
                EndSystem = cboxEnd.Text.Trim();
                if (EndSystem == "")
                {
                    _log.WriteLog("End system cannot be blank", LogLevel.Warning);
                    MessageBox.Show("End system cannot be blank", "Invalid End System", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnGenerateAndSave.Enabled = true;
                    return;
                }

                if (!await spansh.CheckSystemValid(EndSystem))
                {
                    _log.WriteLog("Cannot find end system " + EndSystem, LogLevel.Warning);
                    MessageBox.Show("Cannot find end system", "Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    btnGenerateAndSave.Enabled = true;
                    return;
                }
            }
            else
            {
                try
                {
                    if (double.TryParse(txtEndX.Text.Trim(), out double X) &&
                    double.TryParse(txtEndY.Text.Trim(), out double Y) &&
                    double.TryParse(txtEndZ.Text.Trim(), out double Z))
                    {
                        Coords position = new Coords(X, Y, Z);
                        SpanshSystem found = await spansh.FindNearestSystem(position);
                        if (spansh.HasError)
                        {
                            _log.WriteLog($"Error doing lookup for {X},{Y},{Z}: {spansh.ErrorMessage}", LogLevel.Error);
                            MessageBox.Show($"Error doing lookup for {X},{Y},{Z}: {spansh.ErrorMessage}", "Lookup failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            btnGenerateAndSave.Enabled = true;
                            return;
                        }

                        EndSystem = found.Name;
                    }
                }
                catch (Exception ex)
                {
                    _log.WriteLog("An error occurred " + ex.Message, LogLevel.Error);
                    MessageBox.Show("An error occurred " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnGenerateAndSave.Enabled = true;
                    return;
                }
            }
            #endregion

            // Basic sanity check - anything could happen above in user input handling...
            if (StartSystem == "" || StartSystem == "undef" || EndSystem == "" || EndSystem == "undef")
            {
                // Reached when a coordinate path skipped its lookup because a value did not parse,
                // leaving "undef", or when a lookup returned an empty name.
                _log.WriteLog("Start or End system not valid", LogLevel.Error);
                MessageBox.Show("Start or End system not valid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnGenerateAndSave.Enabled = true;
                return;
            }

            // Actually get the route now - check errors first though

            bool OverchargeSupercharge = chkOverchargeSupercharge.Checked;

            // The job id is checked in two steps: a failure the helper flagged through HasError,
            // then an empty id returned without any flag.
            string jobId = await spansh.GetRouteJob(StartSystem, EndSystem, JumpRange, Efficiency, OverchargeSupercharge);
            if (spansh.HasError)
            {
                _log.WriteLog("An error occurred " + spansh.ErrorMessage, LogLevel.Error);
                MessageBox.Show("An error occurred " + spansh.ErrorMessage + ":\r\n", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnGenerateAndSave.Enabled = true;
                return;
            }

            if (jobId == "")
            {
                _log.WriteLog("An error occurred: spansh job id empty", LogLevel.Error);
                MessageBox.Show("An error occurred: spansh job id empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnGenerateAndSave.Enabled = true;
                return;
            }

            // This _should_ result in a file that can be loaded into this EDJournalProcessor later
            SpanshRoute route = await spansh.FetchRoute(jobId);
            // Fetch failures are flagged the same way; a route that comes back null or with no
            // jumps is then rejected separately.
            if (spansh.HasError)
            {
                _log.WriteLog("An error occurred reading route " + spansh.ErrorMessage, LogLevel.Error);
                MessageBox.Show("An error occurred reading route:\r\n " + spansh.ErrorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnGenerateAndSave.Enabled = true;
                return;
            }

            if (route == null || route.SystemJumps == null || route.SystemJumps.Count == 0)
            {
                _log.WriteLog("An error occurred: spansh route empty", LogLevel.Error);
                MessageBox.Show("An error occurred:\r\n spansh route empty", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnGenerateAndSave.Enabled = true;
                return;
            }

            #region Convert Route
            // Each jump becomes one waypoint in the same order, keeping its name, ID64,
            // coordinates and jump count.
            JSON.Route AppRoute = new JSON.Route();
            foreach (SpanshRouteSystem aJump in route.SystemJumps)
            {
                AppRoute.RouteWaypoints.Add(new JSON.RouteWaypoint(aJump.System, aJump.ID64, new Coords(aJump.X, aJump.Y, aJump.Z), aJump.Jumps));
            }
            #endregion

            #region Write the file
            try
            {
                // Indented output, and read-only properties are left out of the written JSON.
                var jsonoptions = new JsonSerializerOptions()
                {
                    WriteIndented = true,
                    IgnoreReadOnlyProperties = true,
                };

                string jsonString = JsonSerializer.Serialize(AppRoute, jsonoptions);
                // An existing file at this path is overwritten.
                File.WriteAllText(txtFilename.Text.Trim(), jsonString);

                if (chkFollowRoute.Checked)
                {
                    // Following starts only after the file has been written, because the route
                    // helper receives the file path and not the route in memory.
                    await _core.RouteHelper.StartFollowingRoute(txtFilename.Text.Trim());
                }
                Close();
            }
            catch (Exception ex)
            {
                // A failure while writing or while starting to follow the route keeps the form
                // open and turns the button back on so the user can retry.
                _log.WriteLog("Error writing " + txtFilename.Text.Trim() + ": " + ex.Message, LogLevel.Error);
                MessageBox.Show("An error occured writing " + txtFilename.Text.Trim() + ": " + ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnGenerateAndSave.Enabled = true;
            }
            #endregion
        }

        private void btnUseCurrent_Click(object sender, EventArgs e)
        {
            // Changes only the name box and not the radio buttons, so with "Find Nearest" selected
            // this text is not used.
            cboxStart.Text = _core.SeenLast.StarSystem;
        }

        private void FormNeutronRoute_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saved on every close so that Load can restore the position next time.
            Settings.Default.FormNeutronRoutePosition = Location;
            Utils.SaveSettings(_log);
        }
    }
}
