/*
 * Lets the user pick a route file, load it as a Route, choose the starting waypoint and set
 * whether the next waypoint is copied to the clipboard on arrival. Opening a route fills the
 * waypoint list, locks the file selection and enables the details and follow button, so following
 * is only possible after a successful load. Following writes the edited route back to the same
 * file, hands that path to the core's route helper, then closes the form.
 */
using EliteDangerousJournalProcessor.JSON;
using EliteDangerousJournalProcessor.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    public class FormFollowRoute : Form
    {
        private Core _core;
        /// <summary>
        /// Loaded by btnOpenRoute_Click; the follow handler updates and reserialises this same
        /// object.
        /// </summary>
        private Route _route;

        private IContainer components;
        private GroupBox gboxSelectRoute;
        private Button btnOpenFile;
        private TextBox txtFilename;
        private Label lblFilename;
        private Button btnFollow;
        private Button btnCancel;
        private OpenFileDialog openFileDialog1;
        private Button btnOpenRoute;
        private GroupBox gboxDetails;
        private Label label1;
        private CheckBox checkAutoNext;
        private ComboBox cboxWaypoints;

        public FormFollowRoute()
        {
            InitializeComponent();
        }

        public FormFollowRoute(Core theCore) 
        {
            InitializeComponent();

            _core = theCore;
            // The default route is default.route in the current commander's folder under DATA in
            // the working directory.
            txtFilename.Text = Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID(), "default.route");

            Icon = Resources.edjp_icon_64a;
        }

        private async void btnFollow_Click(object sender, EventArgs e)
        {
            try
            {
                var options = new JsonSerializerOptions()
                {
                    WriteIndented = true,
                    IgnoreReadOnlyProperties = true
                };
                // The dialog choices are copied into the route before writing, so the file passed
                // to StartFollowingRoute already carries the chosen starting index and auto-next
                // flag.
                _route.CurrentDestination = cboxWaypoints.SelectedIndex;
                _route.AutoSetNextDestination = checkAutoNext.Checked;

                string jsonString = JsonSerializer.Serialize(_route, options);
                // This overwrites the opened file; on any exception the form stays open and shows
                // the error instead of closing.
                File.WriteAllText(txtFilename.Text, jsonString);

                await _core.RouteHelper.StartFollowingRoute(txtFilename.Text);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred with " + txtFilename.Text + ": " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID());
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtFilename.Text = openFileDialog1.FileName;
            }
        }

        private void btnOpenRoute_Click(object sender, EventArgs e)
        {
            if (txtFilename.Text == string.Empty)
            {
                MessageBox.Show("No filename specified", "Filename missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                string jsonString;
                // FileShare.ReadWrite lets the file be read even while another process has it open
                // for writing.
                using (var stream = new FileStream(txtFilename.Text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                {
                    jsonString = reader.ReadToEnd();
                }
                _route = JsonSerializer.Deserialize<Route>(jsonString);
                // With no waypoints, the details group and follow button stay disabled, so the
                // route cannot be followed.
                if (_route.RouteWaypoints.Count == 0)
                {
                    MessageBox.Show("No waypoints in route", "Empty route", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                cboxWaypoints.Items.Clear();
                foreach (var waypoint in _route.RouteWaypoints)
                {
                    cboxWaypoints.Items.Add(waypoint.SystemName);
                }

                // A stored index past the end falls back to the first waypoint, e.g.
                // CurrentDestination 5 with 3 waypoints selects index 0.
                cboxWaypoints.SelectedIndex = _route.CurrentDestination < _route.RouteWaypoints.Count ? _route.CurrentDestination : 0;
                checkAutoNext.Checked = _route.AutoSetNextDestination;

                // Locking the selection group keeps the loaded route tied to the filename that the
                // follow handler writes to.
                gboxSelectRoute.Enabled = false;
                gboxDetails.Enabled = true;
                btnFollow.Enabled = true;
            }
            catch(Exception ex)
            {
                MessageBox.Show("An error occurred reading " + txtFilename.Text + ": " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FormFollowRoute_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FormFollowRoutePosition = Location;
            Utils.SaveSettings(_core.Log);
        }

        private void FormFollowRoute_Load(object sender, EventArgs e)
        {
            // A saved position of (0,0) is treated as never saved; holding Shift while the form
            // loads keeps the default placement.
            if (Settings.Default.FormFollowRoutePosition.X != 0 || Settings.Default.FormFollowRoutePosition.Y != 0)
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormFollowRoutePosition;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// txtFilename is read-only, so the path changes only through the file dialog; the details
        /// group and follow button start disabled until a route loads.
        /// </summary>
        private void InitializeComponent()
        {
            gboxSelectRoute = new GroupBox();
            btnOpenRoute = new Button();
            btnOpenFile = new Button();
            txtFilename = new TextBox();
            lblFilename = new Label();
            btnFollow = new Button();
            btnCancel = new Button();
            openFileDialog1 = new OpenFileDialog();
            gboxDetails = new GroupBox();
            label1 = new Label();
            checkAutoNext = new CheckBox();
            cboxWaypoints = new ComboBox();
            gboxSelectRoute.SuspendLayout();
            gboxDetails.SuspendLayout();
            SuspendLayout();
            // 
            // gboxSelectRoute
            // 
            gboxSelectRoute.Controls.Add(btnOpenRoute);
            gboxSelectRoute.Controls.Add(btnOpenFile);
            gboxSelectRoute.Controls.Add(txtFilename);
            gboxSelectRoute.Controls.Add(lblFilename);
            gboxSelectRoute.Location = new Point(12, 12);
            gboxSelectRoute.Name = "gboxSelectRoute";
            gboxSelectRoute.Size = new Size(493, 107);
            gboxSelectRoute.TabIndex = 0;
            gboxSelectRoute.TabStop = false;
            gboxSelectRoute.Text = "Select route";
            // 
            // btnOpenRoute
            // 
            btnOpenRoute.Location = new Point(354, 75);
            btnOpenRoute.Name = "btnOpenRoute";
            btnOpenRoute.Size = new Size(133, 26);
            btnOpenRoute.TabIndex = 4;
            btnOpenRoute.Text = "Open Route";
            btnOpenRoute.UseVisualStyleBackColor = true;
            btnOpenRoute.Click += btnOpenRoute_Click;
            // 
            // btnOpenFile
            // 
            btnOpenFile.Location = new Point(424, 28);
            btnOpenFile.Name = "btnOpenFile";
            btnOpenFile.Size = new Size(26, 23);
            btnOpenFile.TabIndex = 1;
            btnOpenFile.Text = "...";
            btnOpenFile.UseVisualStyleBackColor = true;
            btnOpenFile.Click += btnOpenFile_Click;
            // 
            // txtFilename
            // 
            txtFilename.Location = new Point(103, 28);
            txtFilename.Name = "txtFilename";
            txtFilename.ReadOnly = true;
            txtFilename.Size = new Size(315, 23);
            txtFilename.TabIndex = 1;
            // 
            // lblFilename
            // 
            lblFilename.AutoSize = true;
            lblFilename.Location = new Point(6, 31);
            lblFilename.Name = "lblFilename";
            lblFilename.Size = new Size(91, 15);
            lblFilename.TabIndex = 0;
            lblFilename.Text = "Route to follow:";
            // 
            // btnFollow
            // 
            btnFollow.Enabled = false;
            btnFollow.Location = new Point(372, 211);
            btnFollow.Name = "btnFollow";
            btnFollow.Size = new Size(133, 26);
            btnFollow.TabIndex = 1;
            btnFollow.Text = "Follow Route";
            btnFollow.UseVisualStyleBackColor = true;
            btnFollow.Click += btnFollow_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new Point(233, 211);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(133, 26);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // openFileDialog1
            // 
            openFileDialog1.DefaultExt = "route";
            openFileDialog1.Filter = "Waypoint Routes|*.route|All Files|*.*";
            // 
            // gboxDetails
            // 
            gboxDetails.Controls.Add(label1);
            gboxDetails.Controls.Add(checkAutoNext);
            gboxDetails.Controls.Add(cboxWaypoints);
            gboxDetails.Enabled = false;
            gboxDetails.Location = new Point(12, 125);
            gboxDetails.Name = "gboxDetails";
            gboxDetails.Size = new Size(493, 80);
            gboxDetails.TabIndex = 3;
            gboxDetails.TabStop = false;
            gboxDetails.Text = "Route Details";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 25);
            label1.Name = "label1";
            label1.Size = new Size(100, 15);
            label1.TabIndex = 4;
            label1.Text = "Starting waypoint";
            // 
            // checkAutoNext
            // 
            checkAutoNext.AutoSize = true;
            checkAutoNext.Location = new Point(6, 51);
            checkAutoNext.Name = "checkAutoNext";
            checkAutoNext.Size = new Size(326, 19);
            checkAutoNext.TabIndex = 1;
            checkAutoNext.Text = "Automatically copy next waypoint to clipboard on arrival";
            checkAutoNext.UseVisualStyleBackColor = true;
            // 
            // cboxWaypoints
            // 
            cboxWaypoints.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxWaypoints.FormattingEnabled = true;
            cboxWaypoints.Location = new Point(112, 22);
            cboxWaypoints.Name = "cboxWaypoints";
            cboxWaypoints.Size = new Size(254, 23);
            cboxWaypoints.TabIndex = 0;
            // 
            // FormFollowRoute
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(517, 249);
            Controls.Add(gboxDetails);
            Controls.Add(btnCancel);
            Controls.Add(btnFollow);
            Controls.Add(gboxSelectRoute);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FormFollowRoute";
            Text = "Follow Route";
            FormClosing += FormFollowRoute_FormClosing;
            Load += FormFollowRoute_Load;
            gboxSelectRoute.ResumeLayout(false);
            gboxSelectRoute.PerformLayout();
            gboxDetails.ResumeLayout(false);
            gboxDetails.PerformLayout();
            ResumeLayout(false);
        }
    }
}
