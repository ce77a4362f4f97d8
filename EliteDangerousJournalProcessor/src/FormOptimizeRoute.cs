/*
 * Lets the user pick a route file, reads and checks it, and rebuilds it in a new waypoint order
 * from RouteOptimizer before writing it back to the same path. A successful load stores the route
 * in _route and fills the start and end combos from its waypoints in file order, so each combo
 * index is also a waypoint index. Optimize passes those indexes to the optimizer, and optionally a
 * jump range plus a density from _densities. It then copies waypoints in the returned index order
 * into a fresh Route and serializes that over the loaded file. btnOptimize is first enabled only
 * at the end of a successful load, so load always comes before optimize. The window position is
 * restored on load and stored again on every close.
 */
using System;
using System.Text.Json;
using EDJPLib;
using System.Collections.Generic;
using System.IO;
using Route = EliteDangerousJournalProcessor.JSON.Route;
using RouteWaypoint = EliteDangerousJournalProcessor.JSON.RouteWaypoint;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Dialog that loads a .route file, reorders its waypoints with RouteOptimizer and writes the
    /// result back to the same file.
    /// </summary>
    public class FormOptimizeRoute : System.Windows.Forms.Form
    {
        /// <summary>
        /// Assigned as soon as the file deserializes, even if the checks below then reject it. The
        /// combo indexes and the positions returned by the optimizer all index into its
        /// RouteWaypoints list.
        /// </summary>
        private Route _route;
        private Core _core;
        /// <summary>
        /// Parallel to the four cboxDensity items, so combo index i picks _densities[i]; "Fair
        /// (95%)" at index 2 gives 95. Its order and count must match the items set in
        /// InitializeComponent.
        /// </summary>
        private List<double> _densities;
        private Log _log;

        #region Not my code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gboxSelectRoute;
        private System.Windows.Forms.Button btnLoadRoute;
        private System.Windows.Forms.TextBox txtFilename;
        private System.Windows.Forms.Label lblRoute;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.GroupBox gboxDetails;
        private System.Windows.Forms.Label lblEndSystem;
        private System.Windows.Forms.ComboBox cboxEndSystem;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.ComboBox cboxStartSystem;
        private System.Windows.Forms.Button btnOptimize;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblDensity;
        private System.Windows.Forms.ComboBox cboxDensity;
        private System.Windows.Forms.TextBox txtJumpRange;
        private System.Windows.Forms.Label lblJumpRange;
        private System.Windows.Forms.CheckBox chkFSDRange;

        /// <summary>
        /// This constructor leaves _core, _densities and _log unset, and the handlers below need
        /// all three.
        /// </summary>
        public FormOptimizeRoute()
        {
            InitializeComponent();
            Icon = Properties.Resources.edjp_icon_64a;
        }
        #endregion

        /// <summary>
        /// This is the constructor the handlers depend on. It supplies the Core used to find the
        /// commander folder and creates the density table and this dialog's log.
        /// </summary>
        public FormOptimizeRoute(Core theCore)
        {
            InitializeComponent();
            Icon = Properties.Resources.edjp_icon_64a;
            _core = theCore;
            _densities = new List<double>{99.5, 98, 95, 90};
            _log = new Log(Globals.LogLocation, "EDJP", "OptimizeRoute", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
        }

        /// <summary>
        /// Reads and validates the route, then fills the start and end combos. Every waypoint must
        /// have coordinates and there must be at least 3.
        /// </summary>
        private void btnLoadRoute_Click(object sender, EventArgs e)
        {
            // txtFilename is ReadOnly, so its text only changes through btnOpenFile_Click. Empty
            // means no file has been chosen yet.
            if (txtFilename.Text == String.Empty)
            {
                _log.WriteLog("No Filename Specified", LogLevel.Warning);
                System.Windows.Forms.MessageBox.Show("No filename specified", "Filename missing",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            try
            {
                string contents;
                // FileShare.ReadWrite allows the file to be read while another process has it open
                // for writing.
                using (var fs = new FileStream(txtFilename.Text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var sr = new StreamReader(fs))
                    {
                        contents = sr.ReadToEnd();
                    }
                }

                // Malformed JSON makes Deserialize throw a JsonException, which the catch at the
                // end of this method turns into an error box.
                _route = JsonSerializer.Deserialize<Route>(contents);

                // Rejected before the combos are filled, so the dialog stays on file selection.
                if (_route.RouteWaypoints.Count < 3)
                {
                    _log.WriteLog("Need at least 3 waypoints in route", LogLevel.Warning);
                    System.Windows.Forms.MessageBox.Show("Need at least 3 waypoints in route", "Empty route", 
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                // Runs after the count check, so a route that is both short and missing
                // coordinates reports the count problem.
                if (!_route.AllWaypointsHaveCoords())
                {
                    _log.WriteLog("All waypoints in route must have coordinates to optimize", LogLevel.Warning);
                    System.Windows.Forms.MessageBox.Show("All waypoints in route must have coordinates to optimize", 
                        "Missing Coordinates", System.Windows.Forms.MessageBoxButtons.OK, 
                        System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                // Set a valid selection so the density lookup has an index even if the user never
                // touches the combo.
                cboxDensity.SelectedIndex = 0;
                
                cboxStartSystem.Items.Clear();
                cboxEndSystem.Items.Clear();

                // Both combos list the systems in file order, which keeps each SelectedIndex equal
                // to the waypoint's position in RouteWaypoints.
                foreach (RouteWaypoint waypoint in _route.RouteWaypoints)
                {
                    cboxStartSystem.Items.Add(waypoint.SystemName);
                    cboxEndSystem.Items.Add(waypoint.SystemName);
                }
                
                // This entry sits after all the waypoints, at index RouteWaypoints.Count. With 5
                // waypoints it is index 5 in a 6-item list, and btnOptimize_Click turns it into an
                // end index of -1.
                cboxEndSystem.Items.Add("It doesn't matter");

                cboxStartSystem.SelectedIndex = 0;
                // The default end is the free choice, and the default start is the first waypoint
                // in the file.
                cboxEndSystem.SelectedIndex = cboxEndSystem.Items.Count - 1;
                
                // Once a route is loaded, file selection is locked and _route stays fixed for the
                // rest of the dialog.
                gboxSelectRoute.Enabled = false;
                gboxDetails.Enabled = true;
                btnOptimize.Enabled = true;
                
            }
            catch (Exception ex)
            {
                // Missing files, access errors and JSON errors all land here. The route group
                // stays enabled, so another file can be chosen and loaded.
                System.Windows.Forms.MessageBox.Show($"An error occurred reading {txtFilename.Text}: {ex.Message}", 
                    "Error", System.Windows.Forms.MessageBoxButtons.OK,  System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            // Starts browsing in the current commander's folder under DATA in the working
            // directory.
            openFileDialog1.InitialDirectory = Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID());
            // RestoreDirectory puts the working directory back after the dialog closes, so later
            // paths built from Environment.CurrentDirectory still start from the same place.
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtFilename.Text = openFileDialog1.FileName;
            }
        }

        private void cboxStartSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void cboxEndSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }
        

        /// <summary>
        /// The jump-range inputs start disabled in InitializeComponent, matching the unchecked box.
        /// This handler keeps their enabled state tied to the checkbox afterwards.
        /// </summary>
        private void chkFSDRange_CheckedChanged(object sender, EventArgs e)
        {
            lblDensity.Enabled = chkFSDRange.Checked;
            lblJumpRange.Enabled = chkFSDRange.Checked;
            cboxDensity.Enabled = chkFSDRange.Checked;
            txtJumpRange.Enabled = chkFSDRange.Checked;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the optimizer from the chosen start and end systems, optionally switches it to
        /// jump-count mode, saves the new order, reports the estimate and closes.
        /// </summary>
        private void btnOptimize_Click(object sender, EventArgs e)
        {
            _log.WriteLog($"Called with {cboxStartSystem.SelectedIndex},{cboxEndSystem.SelectedIndex}," +
                          $"{cboxEndSystem.Items.Count},{chkFSDRange.Checked},{txtJumpRange.Text}," +
                          $"{cboxDensity.SelectedIndex}", LogLevel.Debug);
            
            // Choosing the trailing "It doesn't matter" entry is passed as an end index of -1. Any
            // other choice is passed as a waypoint index.
            var optimizer = new RouteOptimizer(_route, cboxStartSystem.SelectedIndex, 
                cboxEndSystem.SelectedIndex == cboxEndSystem.Items.Count - 1 ? -1 : cboxEndSystem.SelectedIndex);

            // Without this call the optimizer stays in whatever mode its constructor sets. The
            // final message uses the same checkbox to pick its unit.
            if (chkFSDRange.Checked)
            {
                try
                {
                    // TryParse uses the current culture, so the decimal separator follows the
                    // user's locale.
                    if (txtJumpRange.Text == "" || !double.TryParse(txtJumpRange.Text, out var range))
                    {
                        // Returns before btnOptimize is disabled, so the user can correct the
                        // range and press Optimize again.
                        _log.WriteLog("Invalid FSD Range specified", LogLevel.Warning);
                        System.Windows.Forms.MessageBox.Show("Invalid FSD Range specified", "FSD Range",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }
                    // The density index is at least 0 because the load handler set it. The catch
                    // below also covers exceptions from this lookup and from SetModeFSDRange
                    // itself.
                    optimizer.SetModeFSDRange(range, _densities[cboxDensity.SelectedIndex]);
                }
                catch
                {
                    _log.WriteLog("An error occurred parsing FSD Range", LogLevel.Warning);
                    System.Windows.Forms.MessageBox.Show("An error occurred parsing FSD Range", "FSD Range",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }

            // Only the write-failure path turns this back on, because success closes the dialog.
            btnOptimize.Enabled = false;
            // The returned values are treated as positions in _route.RouteWaypoints. Each one is
            // used below to pick the waypoint to copy.
            var newOrder = optimizer.GetOptimizedList();

            // Only waypoints carry over. The loop adds the same waypoint objects from _route, and
            // nothing else from the loaded Route is copied into newRoute.
            var newRoute = new Route();
            foreach (var routePoint in newOrder)
            {
                // Waypoints named "$$depot$$" can take part in the ordering but are never written
                // to the saved route.
                if (_route.RouteWaypoints[routePoint].SystemName != "$$depot$$")
                {
                    newRoute.RouteWaypoints.Add(_route.RouteWaypoints[routePoint]);
                }
            }

            // Distance counts jumps when the jump-range box is ticked, otherwise light years.
            // Convert.ToInt32 rounds halves to even, so 12.5 shows as 12 and 13.5 as 14.
            var message = $"New route saved, estimated {Convert.ToInt32(optimizer.Distance)}" + (chkFSDRange.Checked ? " jumps" : " LYs");
            
            // The estimate is logged before the write, so it is recorded even if saving then
            // fails.
            _log.WriteLog(message, LogLevel.Info);
            
            try
            {
                // IgnoreReadOnlyProperties keeps get-only properties of Route out of the written
                // file.
                var options = new JsonSerializerOptions()
                {
                    WriteIndented = true, 
                    IgnoreReadOnlyProperties = true
                };
                var convertedRoute = JsonSerializer.Serialize(newRoute, options);
                // This overwrites the route file that was loaded, not a new file.
                File.WriteAllText(txtFilename.Text, convertedRoute);
            }
            catch (Exception ex)
            {
                _log.WriteLog("Error writing " + txtFilename.Text + ": " + ex.Message, LogLevel.Error);
                // The dialog stays open with the new order, so Optimize can save it once the file
                // is writable again.
                System.Windows.Forms.MessageBox.Show($"An error occurred writing {txtFilename.Text}: {ex.Message}",
                    "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                btnOptimize.Enabled = true;
                return;
            }
            
            // Reached only after the file write succeeds, so this message always means the file on
            // disk now holds the new order.
            System.Windows.Forms.MessageBox.Show(message);
            
            // Closing raises FormClosing, which stores the window position and saves the settings.
            Close();
        }

        private void FormOptimizeRoute_Load(object sender, EventArgs e)
        {
            // A saved position of (0,0) is treated as never saved. Holding Shift while opening
            // skips restoring the position.
            if (Settings.Default.FormOptimizeRoutePosition.X != 0 || Settings.Default.FormOptimizeRoutePosition.Y != 0)
            {
                // The Shift state is read once, at load time, through KeyPressHandler.
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormOptimizeRoutePosition;
                }
            }
        }

        private void FormOptimizeRoute_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // The position is saved on every close, including after a successful optimize.
            Settings.Default.FormOptimizeRoutePosition = Location;
            // The settings are saved as soon as the form closes, with errors reported through this
            // dialog's log.
            Utils.SaveSettings(_log);
        }

        #region Not my code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the opening state. gboxDetails, the jump-range inputs and btnOptimize start
        /// disabled, so only file selection is usable until a route loads. The start and end combos
        /// are DropDownList, so only listed systems can be chosen. The density items added here
        /// must stay in step with _densities.
        /// </summary>
        private void InitializeComponent()
        {
            this.gboxSelectRoute = new System.Windows.Forms.GroupBox();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnLoadRoute = new System.Windows.Forms.Button();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.lblRoute = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.gboxDetails = new System.Windows.Forms.GroupBox();
            this.lblDensity = new System.Windows.Forms.Label();
            this.cboxDensity = new System.Windows.Forms.ComboBox();
            this.txtJumpRange = new System.Windows.Forms.TextBox();
            this.lblJumpRange = new System.Windows.Forms.Label();
            this.chkFSDRange = new System.Windows.Forms.CheckBox();
            this.lblEndSystem = new System.Windows.Forms.Label();
            this.cboxEndSystem = new System.Windows.Forms.ComboBox();
            this.lblStart = new System.Windows.Forms.Label();
            this.cboxStartSystem = new System.Windows.Forms.ComboBox();
            this.btnOptimize = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.gboxSelectRoute.SuspendLayout();
            this.gboxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // gboxSelectRoute
            // 
            this.gboxSelectRoute.Controls.Add(this.btnOpenFile);
            this.gboxSelectRoute.Controls.Add(this.btnLoadRoute);
            this.gboxSelectRoute.Controls.Add(this.txtFilename);
            this.gboxSelectRoute.Controls.Add(this.lblRoute);
            this.gboxSelectRoute.Location = new System.Drawing.Point(12, 12);
            this.gboxSelectRoute.Name = "gboxSelectRoute";
            this.gboxSelectRoute.Size = new System.Drawing.Size(500, 90);
            this.gboxSelectRoute.TabIndex = 0;
            this.gboxSelectRoute.TabStop = false;
            this.gboxSelectRoute.Text = "Select Route";
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(467, 21);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(27, 23);
            this.btnOpenFile.TabIndex = 1;
            this.btnOpenFile.Text = "...";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnLoadRoute
            // 
            this.btnLoadRoute.Location = new System.Drawing.Point(381, 51);
            this.btnLoadRoute.Name = "btnLoadRoute";
            this.btnLoadRoute.Size = new System.Drawing.Size(113, 29);
            this.btnLoadRoute.TabIndex = 2;
            this.btnLoadRoute.Text = "Open Route";
            this.btnLoadRoute.UseVisualStyleBackColor = true;
            this.btnLoadRoute.Click += new System.EventHandler(this.btnLoadRoute_Click);
            // 
            // txtFilename
            // 
            this.txtFilename.Location = new System.Drawing.Point(50, 22);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.ReadOnly = true;
            this.txtFilename.Size = new System.Drawing.Size(411, 23);
            this.txtFilename.TabIndex = 1;
            // 
            // lblRoute
            // 
            this.lblRoute.AutoSize = true;
            this.lblRoute.Location = new System.Drawing.Point(6, 25);
            this.lblRoute.Name = "lblRoute";
            this.lblRoute.Size = new System.Drawing.Size(38, 15);
            this.lblRoute.TabIndex = 0;
            this.lblRoute.Text = "Route";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "route";
            this.openFileDialog1.Filter = "Waypoint Routes|*.route|All Files|*.*";
            // 
            // gboxDetails
            // 
            this.gboxDetails.Controls.Add(this.lblDensity);
            this.gboxDetails.Controls.Add(this.cboxDensity);
            this.gboxDetails.Controls.Add(this.txtJumpRange);
            this.gboxDetails.Controls.Add(this.lblJumpRange);
            this.gboxDetails.Controls.Add(this.chkFSDRange);
            this.gboxDetails.Controls.Add(this.lblEndSystem);
            this.gboxDetails.Controls.Add(this.cboxEndSystem);
            this.gboxDetails.Controls.Add(this.lblStart);
            this.gboxDetails.Controls.Add(this.cboxStartSystem);
            this.gboxDetails.Enabled = false;
            this.gboxDetails.Location = new System.Drawing.Point(12, 108);
            this.gboxDetails.Name = "gboxDetails";
            this.gboxDetails.Size = new System.Drawing.Size(500, 228);
            this.gboxDetails.TabIndex = 1;
            this.gboxDetails.TabStop = false;
            this.gboxDetails.Text = "Route Details";
            // 
            // lblDensity
            // 
            this.lblDensity.AutoSize = true;
            this.lblDensity.Enabled = false;
            this.lblDensity.Location = new System.Drawing.Point(240, 108);
            this.lblDensity.Name = "lblDensity";
            this.lblDensity.Size = new System.Drawing.Size(69, 15);
            this.lblDensity.TabIndex = 8;
            this.lblDensity.Text = "Star Density";
            // 
            // cboxDensity
            // 
            this.cboxDensity.Enabled = false;
            this.cboxDensity.FormattingEnabled = true;
            this.cboxDensity.Items.AddRange(new object[] {
            "Very Dense (99.5%)",
            "Dense (98%)",
            "Fair (95%)",
            "Poor (90%)"});
            this.cboxDensity.Location = new System.Drawing.Point(315, 105);
            this.cboxDensity.Name = "cboxDensity";
            this.cboxDensity.Size = new System.Drawing.Size(130, 23);
            this.cboxDensity.TabIndex = 7;
            // 
            // txtJumpRange
            // 
            this.txtJumpRange.Enabled = false;
            this.txtJumpRange.Location = new System.Drawing.Point(118, 105);
            this.txtJumpRange.Name = "txtJumpRange";
            this.txtJumpRange.Size = new System.Drawing.Size(79, 23);
            this.txtJumpRange.TabIndex = 6;
            // 
            // lblJumpRange
            // 
            this.lblJumpRange.AutoSize = true;
            this.lblJumpRange.Enabled = false;
            this.lblJumpRange.Location = new System.Drawing.Point(40, 108);
            this.lblJumpRange.Name = "lblJumpRange";
            this.lblJumpRange.Size = new System.Drawing.Size(72, 15);
            this.lblJumpRange.TabIndex = 5;
            this.lblJumpRange.Text = "Jump Range";
            // 
            // chkFSDRange
            // 
            this.chkFSDRange.AutoSize = true;
            this.chkFSDRange.Location = new System.Drawing.Point(6, 80);
            this.chkFSDRange.Name = "chkFSDRange";
            this.chkFSDRange.Size = new System.Drawing.Size(329, 19);
            this.chkFSDRange.TabIndex = 4;
            this.chkFSDRange.Text = "Use ship jump range instead of distance between systems";
            this.chkFSDRange.UseVisualStyleBackColor = true;
            this.chkFSDRange.CheckedChanged += new System.EventHandler(this.chkFSDRange_CheckedChanged);
            // 
            // lblEndSystem
            // 
            this.lblEndSystem.AutoSize = true;
            this.lblEndSystem.Location = new System.Drawing.Point(6, 54);
            this.lblEndSystem.Name = "lblEndSystem";
            this.lblEndSystem.Size = new System.Drawing.Size(68, 15);
            this.lblEndSystem.TabIndex = 3;
            this.lblEndSystem.Text = "End System";
            // 
            // cboxEndSystem
            // 
            this.cboxEndSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxEndSystem.FormattingEnabled = true;
            this.cboxEndSystem.Location = new System.Drawing.Point(92, 51);
            this.cboxEndSystem.Name = "cboxEndSystem";
            this.cboxEndSystem.Size = new System.Drawing.Size(353, 23);
            this.cboxEndSystem.TabIndex = 2;
            this.cboxEndSystem.SelectedIndexChanged += new System.EventHandler(this.cboxEndSystem_SelectedIndexChanged);
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(6, 25);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(72, 15);
            this.lblStart.TabIndex = 1;
            this.lblStart.Text = "Start System";
            // 
            // cboxStartSystem
            // 
            this.cboxStartSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxStartSystem.FormattingEnabled = true;
            this.cboxStartSystem.Location = new System.Drawing.Point(92, 22);
            this.cboxStartSystem.Name = "cboxStartSystem";
            this.cboxStartSystem.Size = new System.Drawing.Size(353, 23);
            this.cboxStartSystem.TabIndex = 0;
            this.cboxStartSystem.SelectedIndexChanged += new System.EventHandler(this.cboxStartSystem_SelectedIndexChanged);
            // 
            // btnOptimize
            // 
            this.btnOptimize.Enabled = false;
            this.btnOptimize.Location = new System.Drawing.Point(428, 413);
            this.btnOptimize.Name = "btnOptimize";
            this.btnOptimize.Size = new System.Drawing.Size(84, 31);
            this.btnOptimize.TabIndex = 2;
            this.btnOptimize.Text = "Optimize";
            this.btnOptimize.UseVisualStyleBackColor = true;
            this.btnOptimize.Click += new System.EventHandler(this.btnOptimize_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(338, 413);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(84, 31);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FormOptimizeRoute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(524, 456);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOptimize);
            this.Controls.Add(this.gboxDetails);
            this.Controls.Add(this.gboxSelectRoute);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormOptimizeRoute";
            this.Text = "Optimize Route";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOptimizeRoute_FormClosing);
            this.Load += new System.EventHandler(this.FormOptimizeRoute_Load);
            this.gboxSelectRoute.ResumeLayout(false);
            this.gboxSelectRoute.PerformLayout();
            this.gboxDetails.ResumeLayout(false);
            this.gboxDetails.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
