/*
 * A dialog that collects a route file path and one of three waypoint collection methods, then
 * passes them to the Core's route helper. The two Galaxy Map methods only arm the Core with a
 * status value and the options, then close, so collection happens after the form is gone. The
 * clipboard method parses the text right away, sets the options, and sends the parsed waypoints
 * before closing. The window position is read from settings on Load and saved on every close.
 */
using EDJPLib;
using System.Drawing;
using System.Globalization;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Chooses a route file and a waypoint collection method, then hands both to the route helper.
    /// </summary>
    public class FormMakeRoute : Form
    {
        /// <summary>
        /// Set only by the Core constructor; the handlers that read it assume that constructor was
        /// used.
        /// </summary>
        private Core _core = null;

        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Leaves _core null and the filename box empty, so checkForm rejects Process until a file
        /// is picked.
        /// </summary>
        public FormMakeRoute()
        {
            InitializeComponent();
            Icon = EliteDangerousJournalProcessor.Properties.Resources.edjp_icon_64a;
        }

        /// <summary>
        /// _core is stored before the filename is built, because the path depends on the current
        /// commander: working directory, then DATA, then that ID, then default.route.
        /// </summary>
        public FormMakeRoute(Core theCore)
        {
            _core = theCore;
            InitializeComponent();
            Icon = EliteDangerousJournalProcessor.Properties.Resources.edjp_icon_64a;

            // init filename
            txtFilename.Text = System.IO.Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID(), "default.route");
        }

        private void btnHelp1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Select systems on Galaxy Map to generate a route. This method does not capture coordinates.\r\n\r\n" +
                                "Start collecting waypoints by entering Galaxy Map, and finish by leaving Galaxy Map",
                                "Details", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnHelp2_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Plot routes on Galaxy Map to add waypoints. This method captures coordinates.\r\n\r\n" +
                            "Start collecting waypoints by entering Galaxy Map, and finish by leaving Galaxy Map",
                                "Details", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnHelp3_Click(object sender, EventArgs e)
        {
            // These four layouts are the ones the switch in ProcessClipboard accepts, keyed by
            // column count (1, 4, 5, 2). Changing one means changing the other.
            MessageBox.Show("Data should be copied to clipboard either tab or comma delimited without headers, and in one of these formats:\r\n\r\n" +
                            "System Name\r\n" +
                            "System Name,X,Y,Z\r\n" +
                            "System Name,X,Y,Z,ID64\r\n" +
                            "System Name,ID64\r\n" ,
                                "Details", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Closing this way still runs FormMakeRoute_FormClosing, so the position is saved, but the
        /// route helper receives no options.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The filename box is read-only, so it is only empty if no default was set and nothing was
        /// picked.
        /// </summary>
        private bool checkForm()
        {
            if (txtFilename.Text == string.Empty)
            {
                MessageBox.Show("No filename specified to save", "No file specified", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // All three radio buttons share gboxMethod, so at most one is checked and the branches
            // in btnProcess_Click cannot overlap.
            if (!(rbtnMethodGalmapClick.Checked || rbtnMethodGalmapPlot.Checked || rbtnClipboard.Checked ))
            {
                MessageBox.Show("No option for collecting waypoints selected", "No method selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private async void btnProcess_Click(object sender, EventArgs e)
        {
            // Disabled before the await so a second click can't start another run. Every path that
            // keeps the form open enables it again.
            btnProcess.Enabled = false;
            if (!checkForm()) { btnProcess.Enabled = true; return; }

            if (rbtnMethodGalmapClick.Checked) // Start waypoint collection, and wait for gal map entry
            {
                // The form only arms collection here; waypoints are gathered after it has closed.
                _core.WaitForGalMap(NavRoutePlotterStatus.CollectSystemsSelect);

                // setup processing
                _core.RouteHelper.SetCollectionOptions(chkEDSMLookup.Checked, chkEstimate.Checked, txtFilename.Text, rbtnOverwrite.Checked);
                Close();
            }
            else if (rbtnMethodGalmapPlot.Checked)
            {
                // This matches the select branch except for the status value passed, which arms
                // route plotting instead of system selection.
                _core.WaitForGalMap(NavRoutePlotterStatus.CollectSystemsPlotRoute);

                // setup processing
                _core.RouteHelper.SetCollectionOptions(chkEDSMLookup.Checked, chkEstimate.Checked, txtFilename.Text, rbtnOverwrite.Checked);

                Close();
            }
            else if (rbtnClipboard.Checked)
            {
                // On false the form stays open with Process enabled again, so the clipboard can be
                // corrected and retried. StopCollectingSystems runs only after a successful
                // import.
                if (await ProcessClipboard())
                {
                    _core.RouteHelper.StopCollectingSystems();
                    Close();
                }
                else btnProcess.Enabled = true;
            }
            else
            {
                // checkForm already requires one of the three methods, so this branch runs only if
                // that check and these branches fall out of step.
                MessageBox.Show("Unknown option", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnProcess.Enabled = true;
            }
        }

        /// <summary>
        /// Reads waypoints from clipboard text. The first line alone decides the delimiter and the
        /// column layout for every line, and true is returned whenever that layout is accepted,
        /// even if no line converts.
        /// </summary>
        private async Task<bool> ProcessClipboard()
        {
            // All three line endings are handled, and empty entries are kept. For example,
            // "Sol\r\nAlpha\r\n" gives "Sol", "Alpha", "", and the final empty string is what ends
            // the loop below. Empty clipboard text gives a single empty line and is rejected.
            string[] lines = Clipboard.GetText().Split(["\r\n", "\r", "\n"], StringSplitOptions.None);
            if (lines[0] == string.Empty)
            {
                MessageBox.Show("Not usable data found in clipboard", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            char delim;
            string[] cols;

            // A tab wins over a comma. "Sol, A\t123" is therefore tab-delimited with two columns,
            // and the comma stays inside the name.
            if (lines[0].Contains("\t"))
            {
                delim = '\t';
            }
            else if (lines[0].Contains(","))
            {
                delim = ',';
            }
            else
            {
                delim = '|';
            }

            // If the first line has neither a tab nor a comma, '|' is used, so a plain name
            // normally gives one column.
            cols = lines[0].Split(delim);

            bool dataused = false;
            bool coordsincluded = false;
            bool id64included = false;
            // Three columns, or more than five, match no layout and reject the whole clipboard.
            switch (cols.Length)
            {
                case 1: // System Name
                    dataused = true;
                    break;
                case 2: // System Name,ID64
                    dataused = true;
                    id64included = true;
                    break;
                case 4: // System Name,X,Y,Z
                    dataused = true;
                    coordsincluded = true;
                    break;
                case 5: // System Name,X,Y,Z,ID64
                    dataused = true;
                    id64included = true;
                    coordsincluded = true;
                    break;
                default:
                    break;
            }

            if (!dataused)
            {
                MessageBox.Show("Not usable data found in clipboard", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Options are set only after the first line passes the layout check, so rejected
            // clipboard data leaves them untouched.
            _core.RouteHelper.SetCollectionOptions(chkEDSMLookup.Checked, chkEstimate.Checked, txtFilename.Text, rbtnOverwrite.Checked);

            // processedcnt always ends equal to sysdata.Count, because both are updated only after
            // a line fully converts.
            int errcnt = 0;
            int processedcnt = 0;

            var sysdata = new List<JSON.RouteWaypoint>();

            foreach (string line in lines)
            {
                try
                {
                    // Each line gets a fresh waypoint. A conversion failure partway through is
                    // never added, because Add comes after every conversion.
                    var sys = new JSON.RouteWaypoint();
                    cols = line.Split(delim);

                    // An empty first column ends the loop, so a trailing newline stops it quietly
                    // and any lines after a blank line are ignored.
                    if (cols[0] == string.Empty) break;

                    sys.SystemName = cols[0];
                    // Comma-delimited coordinates cannot hold a decimal comma, so they are read
                    // with a decimal point whatever the locale; tab-delimited ones use the current
                    // culture. A failed conversion, or a line with too few columns, throws and
                    // counts as one error without stopping the loop.
                    IFormatProvider numbers = delim == ',' ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
                    // Example: "Sol,1.5,-2,3" under the four-column layout gives coordinates (1.5,
                    // -2, 3), with the invariant culture since the delimiter is a comma.
                    if (coordsincluded) sys.Coords = new(Convert.ToDouble(cols[1], numbers), Convert.ToDouble(cols[2], numbers), Convert.ToDouble(cols[3], numbers));
                    // The ID64 sits in column 4 after coordinates, otherwise in column 1; any
                    // extra columns are ignored.
                    if (id64included) sys.ID64 = Convert.ToUInt64(cols[coordsincluded ? 4 : 1]);

                    sysdata.Add(sys);

                    processedcnt++;
                }
                catch 
                {
                    // The bare catch counts any exception from a line as an error, including index
                    // errors from short lines.
                    errcnt++;
                }
            }

            // Nothing is sent when every line failed, but the counts are still shown and the form
            // still closes.
            if (sysdata.Count > 0) await _core.RouteHelper.AddRouteDestination(sysdata);

            // The counts cover only lines before the first empty one. Ignored trailing lines
            // appear in neither number.
            MessageBox.Show($"{processedcnt} lines successfully processed, {errcnt} errors", "Results", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // The layout was accepted, so the caller closes the form whatever the error count.
            return true;
        }

        private void btnImportExisting_Click(object sender, EventArgs e)
        {
            // The designer turns OverwritePrompt off because overwrite or append is chosen with
            // the radio buttons instead.
            saveFileDialog1.InitialDirectory = System.IO.Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID());
            // RestoreDirectory puts the process working directory back after the dialog. The
            // default filename and this initial directory are both built from
            // Environment.CurrentDirectory and depend on that.
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only OK replaces the path. Cancelling the dialog keeps the previous or default
                // filename.
                txtFilename.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// (0,0) is treated as "no saved position", so a window saved exactly at the screen origin
        /// is not restored.
        /// </summary>
        private void FormMakeRoute_Load(object sender, EventArgs e)
        {
            // load position
            if (Settings.Default.FormMakeRoutePosition.X != 0 || Settings.Default.FormMakeRoutePosition.Y != 0)
            {
                // Holding Shift while the form opens skips the saved position and keeps the
                // default one.
                if (!KeyPressHandler.ShiftPressed)
                {
                    // Location is set in Load, before the form is first shown, so it appears at
                    // the saved position.
                    Location = Settings.Default.FormMakeRoutePosition;
                }
            }
        }

        /// <summary>
        /// Location is read on every close, whichever button or path closed the form.
        /// </summary>
        private void FormMakeRoute_FormClosing(object sender, FormClosingEventArgs e)
        {
            // save position
            Settings.Default.FormMakeRoutePosition = Location;
            // Runs on every close, including after Process, so the position is always saved.
            Utils.SaveSettings(_core.Log);
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. rbtnOverwrite and rbtnMethodGalmapClick start checked, so checkForm's
        /// method test passes by default. gboxCoordOptions sits inside gboxMethod, and its two
        /// checkboxes stay enabled and are passed on for every method.
        /// </summary>
        private void InitializeComponent()
        {
            this.gboxRouteFile = new System.Windows.Forms.GroupBox();
            this.rbtnAppend = new System.Windows.Forms.RadioButton();
            this.rbtnOverwrite = new System.Windows.Forms.RadioButton();
            this.lblImportCreate = new System.Windows.Forms.Label();
            this.btnImportExisting = new System.Windows.Forms.Button();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.gboxMethod = new System.Windows.Forms.GroupBox();
            this.gboxCoordOptions = new System.Windows.Forms.GroupBox();
            this.chkEDSMLookup = new System.Windows.Forms.CheckBox();
            this.chkEstimate = new System.Windows.Forms.CheckBox();
            this.btnHelp3 = new System.Windows.Forms.Button();
            this.btnHelp2 = new System.Windows.Forms.Button();
            this.btnHelp1 = new System.Windows.Forms.Button();
            this.rbtnClipboard = new System.Windows.Forms.RadioButton();
            this.rbtnMethodGalmapPlot = new System.Windows.Forms.RadioButton();
            this.rbtnMethodGalmapClick = new System.Windows.Forms.RadioButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnProcess = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gboxRouteFile.SuspendLayout();
            this.gboxMethod.SuspendLayout();
            this.gboxCoordOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // gboxRouteFile
            // 
            this.gboxRouteFile.Controls.Add(this.rbtnAppend);
            this.gboxRouteFile.Controls.Add(this.rbtnOverwrite);
            this.gboxRouteFile.Controls.Add(this.lblImportCreate);
            this.gboxRouteFile.Controls.Add(this.btnImportExisting);
            this.gboxRouteFile.Controls.Add(this.txtFilename);
            this.gboxRouteFile.Location = new System.Drawing.Point(12, 12);
            this.gboxRouteFile.Name = "gboxRouteFile";
            this.gboxRouteFile.Size = new System.Drawing.Size(448, 109);
            this.gboxRouteFile.TabIndex = 0;
            this.gboxRouteFile.TabStop = false;
            this.gboxRouteFile.Text = "Route File";
            // 
            // rbtnAppend
            // 
            this.rbtnAppend.AutoSize = true;
            this.rbtnAppend.Location = new System.Drawing.Point(6, 81);
            this.rbtnAppend.Name = "rbtnAppend";
            this.rbtnAppend.Size = new System.Drawing.Size(167, 19);
            this.rbtnAppend.TabIndex = 6;
            this.rbtnAppend.Text = "Append to existing if exists";
            this.rbtnAppend.UseVisualStyleBackColor = true;
            // 
            // rbtnOverwrite
            // 
            this.rbtnOverwrite.AutoSize = true;
            this.rbtnOverwrite.Checked = true;
            this.rbtnOverwrite.Location = new System.Drawing.Point(6, 56);
            this.rbtnOverwrite.Name = "rbtnOverwrite";
            this.rbtnOverwrite.Size = new System.Drawing.Size(181, 19);
            this.rbtnOverwrite.TabIndex = 5;
            this.rbtnOverwrite.TabStop = true;
            this.rbtnOverwrite.Text = "Overwrite existing file if exists";
            this.rbtnOverwrite.UseVisualStyleBackColor = true;
            // 
            // lblImportCreate
            // 
            this.lblImportCreate.AutoSize = true;
            this.lblImportCreate.Location = new System.Drawing.Point(6, 30);
            this.lblImportCreate.Name = "lblImportCreate";
            this.lblImportCreate.Size = new System.Drawing.Size(168, 15);
            this.lblImportCreate.TabIndex = 4;
            this.lblImportCreate.Text = "Import Existing or Create New:";
            // 
            // btnImportExisting
            // 
            this.btnImportExisting.Location = new System.Drawing.Point(405, 28);
            this.btnImportExisting.Name = "btnImportExisting";
            this.btnImportExisting.Size = new System.Drawing.Size(29, 22);
            this.btnImportExisting.TabIndex = 3;
            this.btnImportExisting.Text = "...";
            this.btnImportExisting.UseVisualStyleBackColor = true;
            this.btnImportExisting.Click += new System.EventHandler(this.btnImportExisting_Click);
            // 
            // txtFilename
            // 
            this.txtFilename.Location = new System.Drawing.Point(180, 27);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.ReadOnly = true;
            this.txtFilename.Size = new System.Drawing.Size(219, 23);
            this.txtFilename.TabIndex = 2;
            // 
            // gboxMethod
            // 
            this.gboxMethod.Controls.Add(this.gboxCoordOptions);
            this.gboxMethod.Controls.Add(this.btnHelp3);
            this.gboxMethod.Controls.Add(this.btnHelp2);
            this.gboxMethod.Controls.Add(this.btnHelp1);
            this.gboxMethod.Controls.Add(this.rbtnClipboard);
            this.gboxMethod.Controls.Add(this.rbtnMethodGalmapPlot);
            this.gboxMethod.Controls.Add(this.rbtnMethodGalmapClick);
            this.gboxMethod.Location = new System.Drawing.Point(12, 127);
            this.gboxMethod.Name = "gboxMethod";
            this.gboxMethod.Size = new System.Drawing.Size(448, 189);
            this.gboxMethod.TabIndex = 1;
            this.gboxMethod.TabStop = false;
            this.gboxMethod.Text = "Waypoint Collection Method";
            // 
            // gboxCoordOptions
            // 
            this.gboxCoordOptions.Controls.Add(this.chkEDSMLookup);
            this.gboxCoordOptions.Controls.Add(this.chkEstimate);
            this.gboxCoordOptions.Location = new System.Drawing.Point(6, 105);
            this.gboxCoordOptions.Name = "gboxCoordOptions";
            this.gboxCoordOptions.Size = new System.Drawing.Size(436, 76);
            this.gboxCoordOptions.TabIndex = 8;
            this.gboxCoordOptions.TabStop = false;
            this.gboxCoordOptions.Text = "Coordinate Options";            
            // 
            // chkEDSMLookup
            // 
            this.chkEDSMLookup.AutoSize = true;
            this.chkEDSMLookup.Location = new System.Drawing.Point(6, 22);
            this.chkEDSMLookup.Name = "chkEDSMLookup";
            this.chkEDSMLookup.Size = new System.Drawing.Size(229, 19);
            this.chkEDSMLookup.TabIndex = 6;
            this.chkEDSMLookup.Text = "Look up missing coordinates on EDSM";
            this.chkEDSMLookup.UseVisualStyleBackColor = true;
            // 
            // chkEstimate
            // 
            this.chkEstimate.AutoSize = true;
            this.chkEstimate.Location = new System.Drawing.Point(6, 47);
            this.chkEstimate.Name = "chkEstimate";
            this.chkEstimate.Size = new System.Drawing.Size(216, 19);
            this.chkEstimate.TabIndex = 7;
            this.chkEstimate.Text = "Estimate coordinates if not available";
            this.chkEstimate.UseVisualStyleBackColor = true;
            // 
            // btnHelp3
            // 
            this.btnHelp3.Location = new System.Drawing.Point(408, 80);
            this.btnHelp3.Name = "btnHelp3";
            this.btnHelp3.Size = new System.Drawing.Size(26, 23);
            this.btnHelp3.TabIndex = 5;
            this.btnHelp3.Text = "?";
            this.btnHelp3.UseVisualStyleBackColor = true;
            this.btnHelp3.Click += new System.EventHandler(this.btnHelp3_Click);
            // 
            // btnHelp2
            // 
            this.btnHelp2.Location = new System.Drawing.Point(408, 49);
            this.btnHelp2.Name = "btnHelp2";
            this.btnHelp2.Size = new System.Drawing.Size(26, 23);
            this.btnHelp2.TabIndex = 4;
            this.btnHelp2.Text = "?";
            this.btnHelp2.UseVisualStyleBackColor = true;
            this.btnHelp2.Click += new System.EventHandler(this.btnHelp2_Click);
            // 
            // btnHelp1
            // 
            this.btnHelp1.Location = new System.Drawing.Point(408, 20);
            this.btnHelp1.Name = "btnHelp1";
            this.btnHelp1.Size = new System.Drawing.Size(26, 23);
            this.btnHelp1.TabIndex = 3;
            this.btnHelp1.Text = "?";
            this.btnHelp1.UseVisualStyleBackColor = true;
            this.btnHelp1.Click += new System.EventHandler(this.btnHelp1_Click);
            // 
            // rbtnClipboard
            // 
            this.rbtnClipboard.AutoSize = true;
            this.rbtnClipboard.Location = new System.Drawing.Point(6, 80);
            this.rbtnClipboard.Name = "rbtnClipboard";
            this.rbtnClipboard.Size = new System.Drawing.Size(145, 19);
            this.rbtnClipboard.TabIndex = 2;
            this.rbtnClipboard.Text = "Import from Clipboard";
            this.rbtnClipboard.UseVisualStyleBackColor = true;
            // 
            // rbtnMethodGalmapPlot
            // 
            this.rbtnMethodGalmapPlot.AutoSize = true;
            this.rbtnMethodGalmapPlot.Location = new System.Drawing.Point(6, 51);
            this.rbtnMethodGalmapPlot.Name = "rbtnMethodGalmapPlot";
            this.rbtnMethodGalmapPlot.Size = new System.Drawing.Size(223, 19);
            this.rbtnMethodGalmapPlot.TabIndex = 1;
            this.rbtnMethodGalmapPlot.Text = "Plot routes to systems on Galaxy Map";
            this.rbtnMethodGalmapPlot.UseVisualStyleBackColor = true;
            // 
            // rbtnMethodGalmapClick
            // 
            this.rbtnMethodGalmapClick.AutoSize = true;
            this.rbtnMethodGalmapClick.Checked = true;
            this.rbtnMethodGalmapClick.Location = new System.Drawing.Point(6, 22);
            this.rbtnMethodGalmapClick.Name = "rbtnMethodGalmapClick";
            this.rbtnMethodGalmapClick.Size = new System.Drawing.Size(183, 19);
            this.rbtnMethodGalmapClick.TabIndex = 0;
            this.rbtnMethodGalmapClick.TabStop = true;
            this.rbtnMethodGalmapClick.Text = "Select systems on Galaxy Map";
            this.rbtnMethodGalmapClick.UseVisualStyleBackColor = true;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "route";
            this.saveFileDialog1.Filter = "Waypoint Routes|*.route|All Files|*.*";
            this.saveFileDialog1.OverwritePrompt = false;
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(363, 322);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(97, 28);
            this.btnProcess.TabIndex = 2;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(260, 322);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormMakeRoute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(469, 355);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnProcess);
            this.Controls.Add(this.gboxMethod);
            this.Controls.Add(this.gboxRouteFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FormMakeRoute";
            this.Text = "Make Route";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMakeRoute_FormClosing);
            this.Load += new System.EventHandler(this.FormMakeRoute_Load);
            this.gboxRouteFile.ResumeLayout(false);
            this.gboxRouteFile.PerformLayout();
            this.gboxMethod.ResumeLayout(false);
            this.gboxMethod.PerformLayout();
            this.gboxCoordOptions.ResumeLayout(false);
            this.gboxCoordOptions.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Designer-created controls. Their event handlers are attached in InitializeComponent.
        /// </summary>
        private GroupBox gboxRouteFile;
        private Label lblImportCreate;
        private Button btnImportExisting;
        private TextBox txtFilename;
        private GroupBox gboxMethod;
        private CheckBox chkEstimate;
        private CheckBox chkEDSMLookup;
        private Button btnHelp3;
        private Button btnHelp2;
        private Button btnHelp1;
        private RadioButton rbtnClipboard;
        private RadioButton rbtnMethodGalmapPlot;
        private RadioButton rbtnMethodGalmapClick;
        private SaveFileDialog saveFileDialog1;
        private Button btnProcess;
        private Button btnCancel;
        /// <summary>
        /// rbtnAppend is never read. It shares gboxRouteFile with rbtnOverwrite, so append is
        /// simply the state where rbtnOverwrite is unchecked.
        /// </summary>
        private RadioButton rbtnAppend;
        private RadioButton rbtnOverwrite;
        private GroupBox gboxCoordOptions;
        #endregion
    }
}
