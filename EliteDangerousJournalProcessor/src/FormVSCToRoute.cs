/*
 * Converts a visited-stars cache, either the raw .dat or a zip holding it, into an indented JSON
 * route file with one waypoint per visited system. The order of steps is fixed: Load sets up the
 * log and fills in default paths, the two "..." buttons only change the paths, and Convert reads,
 * builds and writes everything in one go. ReadVisitedStars returns the raw ID64 list.
 * btnConvert_Click turns each ID64 into a name and estimated coordinates and serializes the route.
 * Closing the form stores its position through the shared user settings.
 */
using EDJPLib;
using EliteDangerousJournalProcessor.JSON;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Turns a visited-stars cache (the vsc.zip FormCAPI downloads, or the VisitedStarsCache.dat
    /// inside it) into a .route file of the visited systems, in the cache's order, that Follow
    /// Route, Optimize and Make A Map open. Names come from the ID64 through SectorName and
    /// positions are estimated from it (the centre of the system's boxel).
    /// </summary>
    public class FormVSCToRoute : Form
    {
        /// <summary>
        /// First int32 of a VisitedStarsCache.dat.
        /// </summary>
        private const int VSC_MAGIC = 0x7F00;

        /// <summary>
        /// Stays null until FormVSCToRoute_Load runs. The handlers that use it with "!" depend on
        /// Load having run first.
        /// </summary>
        private Log? _log;

        private System.ComponentModel.IContainer? components = null;
        private Label lblVSC;
        private TextBox txtVSCFilename;
        private Button btnOpenVSC;
        private Label lblRoute;
        private TextBox txtRouteFilename;
        private Button btnSaveRoute;
        private Button btnConvert;
        private Button btnClose;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;

        public FormVSCToRoute()
        {
            // Builds the controls and wires the Load, FormClosing and button handlers. Default
            // paths are filled in later, by Load.
            InitializeComponent();
        }

        private void FormVSCToRoute_Load(object sender, EventArgs e)
        {
            // The log is created here and not in the constructor, so it exists only once the form
            // is being shown.
            _log = new Log(Globals.LogLocation, "EDJP", "VSCToRoute", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);

            // A saved position of (0,0) counts as never saved. Holding Shift also skips the
            // restore.
            if (Settings.Default.FormVSCToRoutePosition.X != 0 || Settings.Default.FormVSCToRoutePosition.Y != 0)
            {
                if (!KeyPressHandler.ShiftPressed)
                    Location = Settings.Default.FormVSCToRoutePosition;
            }

            Icon = Properties.Resources.edjp_icon_64a;

            // Where FormCAPI saves the download.
            txtVSCFilename.Text = Path.Combine(Environment.CurrentDirectory, "DATA", "vsc.zip");
            // The default output sits in the same DATA folder as the default input. Writing to an
            // existing file replaces it.
            txtRouteFilename.Text = Path.Combine(Environment.CurrentDirectory, "DATA", "vsc.route");
        }

        /// <summary>
        /// The system addresses of a visited-stars cache: a header of five int32 (magic, version,
        /// offset of the first record, number of records, record length), then one record per
        /// system starting with its uint64 ID64. A zip is read through its first file.
        /// </summary>
        private static List<ulong> ReadVisitedStars(string theFilename)
        {
            // The whole file is read into memory, so the zip branch and the header parse both work
            // on a byte array.
            byte[] data = File.ReadAllBytes(theFilename);
            // A zip starts with the bytes 'P','K'. Any other file is taken to be the .dat itself.
            if (data.Length > 1 && data[0] == 'P' && data[1] == 'K')
            {
                using ZipFile zip = new ZipFile(new MemoryStream(data));
                // Only the first file entry is used, and directory entries are skipped. A zip with
                // no file entries leaves data as the zip bytes, which then fail the magic check
                // below.
                foreach (ZipEntry entry in zip)
                {
                    if (!entry.IsFile)
                        continue;
                    using Stream s = zip.GetInputStream(entry);
                    using MemoryStream ms = new MemoryStream();
                    s.CopyTo(ms);
                    data = ms.ToArray();
                    break;
                }
            }

            using BinaryReader reader = new BinaryReader(new MemoryStream(data));
            // Five int32 make a 20-byte header. The length test runs first, so a short file is
            // rejected before the header is read.
            if (data.Length < 20 || reader.ReadInt32() != VSC_MAGIC)
                throw new InvalidDataException("Not a visited stars cache");
            reader.ReadInt32(); // version
            int offset = reader.ReadInt32();
            int count = reader.ReadInt32();
            // The header gives a record length, so records can be longer than the 8 bytes read
            // from each.
            int recordLength = reader.ReadInt32();

            List<ulong> systems = new List<ulong>();
            for (int i = 0; i < count; i++)
            {
                // Each record is found by seeking, not by reading in sequence, so any bytes after
                // the ID64 are skipped. Example: offset 48, record length 24 puts record 2 at 48 +
                // 2*24 = 96. The long cast keeps i * recordLength from overflowing int.
                reader.BaseStream.Position = offset + (long)i * recordLength;
                // A count or offset that runs past the end of the data makes this read throw.
                // btnConvert_Click catches that and reports it.
                systems.Add(reader.ReadUInt64());
            }
            return systems;
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                List<ulong> visited = ReadVisitedStars(txtVSCFilename.Text);
                // An empty cache writes no file, so an existing route at the output path is left
                // as it was.
                if (visited.Count == 0)
                {
                    MessageBox.Show("No systems in the visited stars cache", "Empty cache", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                SectorName sectorname = new SectorName();
                Route route = new Route();
                foreach (ulong id64 in visited)
                {
                    ID64 id = new ID64(id64);
                    // Each waypoint holds the generated name, the raw ID64, and coordinates
                    // estimated from the ID64 and marked as estimates.
                    route.RouteWaypoints.Add(new RouteWaypoint(sectorname.GetSystemName(id, true), id64, id.EstimateCoords(true), "Estimated coordinates", 0));
                }

                // IgnoreReadOnlyProperties keeps get-only properties out of the written route.
                JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, IgnoreReadOnlyProperties = true };
                // The file is written only after every system has been converted, so a failure
                // while reading or converting leaves the output untouched.
                File.WriteAllText(txtRouteFilename.Text, JsonSerializer.Serialize(route, options));
                _log!.WriteLog($"{route.RouteWaypoints.Count} systems from {txtVSCFilename.Text} written to {txtRouteFilename.Text}", LogLevel.Info);
                MessageBox.Show($"{route.RouteWaypoints.Count} systems written to {txtRouteFilename.Text}", "Route saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any failure ends up here: a missing file, a bad header, truncated records or a
                // write error. It is logged and also shown to the user.
                _log!.WriteLog("Error converting " + txtVSCFilename.Text + ": " + ex.Message, LogLevel.Error);
                MessageBox.Show("An error occurred with " + txtVSCFilename.Text + ": " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOpenVSC_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = Path.Combine(Environment.CurrentDirectory, "DATA");
            // RestoreDirectory puts the working directory back after the dialog closes. The
            // default paths and InitialDirectory are built from Environment.CurrentDirectory, so a
            // changed directory would move them.
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtVSCFilename.Text = openFileDialog1.FileName;
        }

        private void btnSaveRoute_Click(object sender, EventArgs e)
        {
            saveFileDialog1.InitialDirectory = Path.Combine(Environment.CurrentDirectory, "DATA");
            saveFileDialog1.RestoreDirectory = true;
            // Only an OK result changes the path. Cancel keeps the previous output file name.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                txtRouteFilename.Text = saveFileDialog1.FileName;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormVSCToRoute_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The position is saved on every close, however the form is closed. A saved (0,0) is
            // skipped when the form next loads.
            Settings.Default.FormVSCToRoutePosition = Location;
            Utils.SaveSettings(_log!);
        }

        /// <summary>
        /// Clean up any resources being used.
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
        /// Designer-style layout. Besides placing the controls, it is the only place the button,
        /// Load and FormClosing handlers are attached.
        /// </summary>
        private void InitializeComponent()
        {
            lblVSC = new Label();
            txtVSCFilename = new TextBox();
            btnOpenVSC = new Button();
            lblRoute = new Label();
            txtRouteFilename = new TextBox();
            btnSaveRoute = new Button();
            btnConvert = new Button();
            btnClose = new Button();
            openFileDialog1 = new OpenFileDialog();
            saveFileDialog1 = new SaveFileDialog();
            SuspendLayout();
            // 
            // lblVSC, txtVSCFilename, btnOpenVSC
            // 
            lblVSC.AutoSize = true;
            lblVSC.Location = new System.Drawing.Point(12, 15);
            lblVSC.Name = "lblVSC";
            lblVSC.Text = "Visited stars cache:";
            txtVSCFilename.Location = new System.Drawing.Point(130, 12);
            txtVSCFilename.Name = "txtVSCFilename";
            txtVSCFilename.Size = new System.Drawing.Size(330, 23);
            txtVSCFilename.TabIndex = 0;
            btnOpenVSC.Location = new System.Drawing.Point(466, 11);
            btnOpenVSC.Name = "btnOpenVSC";
            btnOpenVSC.Size = new System.Drawing.Size(32, 25);
            btnOpenVSC.TabIndex = 1;
            btnOpenVSC.Text = "...";
            btnOpenVSC.UseVisualStyleBackColor = true;
            btnOpenVSC.Click += btnOpenVSC_Click;
            // 
            // lblRoute, txtRouteFilename, btnSaveRoute
            // 
            lblRoute.AutoSize = true;
            lblRoute.Location = new System.Drawing.Point(12, 44);
            lblRoute.Name = "lblRoute";
            lblRoute.Text = "Route to write:";
            txtRouteFilename.Location = new System.Drawing.Point(130, 41);
            txtRouteFilename.Name = "txtRouteFilename";
            txtRouteFilename.Size = new System.Drawing.Size(330, 23);
            txtRouteFilename.TabIndex = 2;
            btnSaveRoute.Location = new System.Drawing.Point(466, 40);
            btnSaveRoute.Name = "btnSaveRoute";
            btnSaveRoute.Size = new System.Drawing.Size(32, 25);
            btnSaveRoute.TabIndex = 3;
            btnSaveRoute.Text = "...";
            btnSaveRoute.UseVisualStyleBackColor = true;
            btnSaveRoute.Click += btnSaveRoute_Click;
            // 
            // btnConvert
            // 
            btnConvert.Location = new System.Drawing.Point(276, 76);
            btnConvert.Name = "btnConvert";
            btnConvert.Size = new System.Drawing.Size(108, 27);
            btnConvert.TabIndex = 4;
            btnConvert.Text = "Convert";
            btnConvert.UseVisualStyleBackColor = true;
            btnConvert.Click += btnConvert_Click;
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(390, 76);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(108, 27);
            btnClose.TabIndex = 5;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // openFileDialog1, saveFileDialog1
            // 
            openFileDialog1.Filter = "Visited Stars Cache|*.zip;*.dat|All Files|*.*";
            saveFileDialog1.DefaultExt = "route";
            saveFileDialog1.Filter = "Waypoint Routes|*.route|All Files|*.*";
            // 
            // FormVSCToRoute
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(510, 115);
            Controls.Add(btnClose);
            Controls.Add(btnConvert);
            Controls.Add(btnSaveRoute);
            Controls.Add(txtRouteFilename);
            Controls.Add(lblRoute);
            Controls.Add(btnOpenVSC);
            Controls.Add(txtVSCFilename);
            Controls.Add(lblVSC);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FormVSCToRoute";
            Text = "VSC -> Route";
            FormClosing += FormVSCToRoute_FormClosing;
            Load += FormVSCToRoute_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
