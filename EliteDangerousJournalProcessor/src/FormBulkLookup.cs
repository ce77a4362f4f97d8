/*
 * Looks up coordinates for a list of star system names. The input list is read into an upper-cased
 * set plus an ordered list, and a line-per-record system dump (gzip or plain text) is streamed for
 * matches. Found systems are then written in input order as CSV rows or one-line JSON objects.
 * Start checks the paths, disables the controls and runs the work on a BackgroundWorker, which
 * posts status text to the UI through SetText. The read and write loops poll the isCancelling
 * flag, which an abort confirmed on close sets; completion re-enables the controls and finishes
 * that close.
 */
using EDJPLib;
using EDJPLib.EDSM;
using ICSharpCode.SharpZipLib.GZip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    public class FormBulkLookup : Form
    {
        private System.ComponentModel.BackgroundWorker worker;
        /// <summary>
        /// Created in the constructor, before Load runs, so every handler, FormClosing included,
        /// can write to it.
        /// </summary>
        private Log _log = null;
        /// <summary>
        /// Polled by the read and write loops, set only by a confirmed abort in FormClosing, and
        /// cleared again by Start.
        /// </summary>
        private bool isCancelling = false;
        /// <summary>
        /// Upper-cased names from ReadInputFile, so matching against the dump ignores case and
        /// repeated names count once.
        /// </summary>
        private HashSet<string> inputhash = null;
        /// <summary>
        /// Keeps the original spelling and order, repeats included, so the output follows the input
        /// file line by line.
        /// </summary>
        private List<string> inputlist = null;

        private System.ComponentModel.IContainer components = null;
        private OpenFileDialog openSystemJSON;
        private OpenFileDialog openFileInput;
        private Label lblSystemJSON;
        private TextBox txtSystemJSON;
        private Button btnSystemJSON;
        private TextBox txtInputSystemList;
        private Label lblInput;
        private Button btnInputSystemList;
        private RadioButton rbtnCSV;
        private RadioButton rbtnJSON;
        private Label lblOutputFormat;
        private TextBox txtOutputFile;
        private Button btnOutputFile;
        private Label lblOutputFile;
        private Button btnStart;
        private Button btnQuit;
        private Label lblProgress;
        private SaveFileDialog saveOutputFile;

        public FormBulkLookup()
        {
            InitializeComponent();

            this.Icon = Properties.Resources.edjp_icon_64a;

            _log = new Log(Globals.LogLocation, "EDJP", "BulkCoordLookup", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
        }

        private void FormBulkLookup_Load(object sender, EventArgs e)
        {
            // NB: Check Shift in case the settings were mangled and the Form is off screen
            if (Settings.Default.FormBulkLookupPosition.X != 0 || Settings.Default.FormBulkLookupPosition.Y != 0)
            {
                // A saved position of (0,0) is treated as unset and the default placement is kept.
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormBulkLookupPosition;
                }
            }

            rbtnCSV.Checked = true;

            lblProgress.Text = "";
            // The worker is built here rather than in the designer code, with both progress
            // reporting and cancellation turned on.
            worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.worker_ProgressChanged);
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            worker.WorkerSupportsCancellation = true;
            this.isCancelling = false;
        }

        #region Background Worker

        void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork ends normally, by cancel, or through the catch, so the controls
            // always come back. After an abort confirmed on close, the form closes now.
            SetState(true);
            if (isCancelling)
                Close();
        }

        void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                _log.WriteLog(@"Starting", LogLevel.Info);
                worker.ReportProgress(0);

                Dictionary<string, Coords> coord_dict = new Dictionary<string, Coords>();

                // ReadInputFile must run before the dump is read, because ReadSystemGeneric
                // filters on the inputhash field it fills.
                SetText(this, lblProgress, @"Reading input systems");
                ReadInputFile(txtInputSystemList.Text);

                SetText(this, lblProgress, @"Reading system JSON");
                // The extension test ignores case: ".gz" or ".gzip" is decompressed, and any other
                // file is read as plain text by the same line parser.
                if (txtSystemJSON.Text.ToUpper().EndsWith(".GZ") || txtSystemJSON.Text.ToUpper().EndsWith(".GZIP"))
                    coord_dict = ReadSystemGzip(txtSystemJSON.Text, inputhash);
                else
                    coord_dict = ReadSystemCSV(txtSystemJSON.Text, inputhash);

                int linesWritten = 0;
                // A cancel during the read skips writing entirely; a cancel during the write skips
                // the remaining names and leaves a partial file.
                if (!isCancelling)
                {
                    _log.WriteLog(@"Writing output file " + txtOutputFile.Text, LogLevel.Info);
                    string lbl = @"Writing output file";
                    SetText(this, lblProgress, lbl);
                    using (StreamWriter sw = new StreamWriter(txtOutputFile.Text, false))
                    {
                        foreach (string s in this.inputlist)
                        {
                            if (!isCancelling)
                            {
                                string outputLine = "";
                                string ss = s.ToUpper();
                                // Names missing from the dump are skipped without any output line,
                                // so the output can have fewer lines than the input.
                                if (coord_dict.ContainsKey(ss))
                                {
                                    Coords c = coord_dict[ss];
                                    if (rbtnJSON.Checked)
                                    {
                                        // Invariant formatting keeps the decimal point as '.'
                                        // whatever the culture; for "Sol" at 0,0,0 this gives
                                        // {"event":"FSDJump", "StarSystem":"Sol",
                                        // "StarPos":[0,0,0]}, and the CSV branch gives
                                        // "Sol",0,0,0.
                                        outputLine = FormattableString.Invariant($"\"event\":\"FSDJump\", \"StarSystem\":\"{s}\", \"StarPos\":[{c.X},{c.Y},{c.Z}]");
                                        outputLine = "{" + outputLine + "}";
                                    }
                                    else
                                        outputLine = FormattableString.Invariant($"\"{s}\",{c.X},{c.Y},{c.Z}");

                                    sw.WriteLine(outputLine);
                                    linesWritten++;

                                    if (linesWritten % 5000 == 0)
                                    {
                                        SetText(this, lblProgress, lbl);
                                        // The label grows one dot every 5000 lines and resets at
                                        // each 25000: it shows no dots at 5000, one at 10000, and
                                        // so on up to four at 25000, after which it starts again.
                                        lbl = linesWritten % 25000 == 0 ? lbl = @"Writing output file" : lbl += ".";
                                        GC.Collect();
                                    }
                                }
                            }
                        }
                        sw.Close();
                    }
                    _log.WriteLog($"Wrote {linesWritten} lines to output file", LogLevel.Info);
                    SetText(this, lblProgress, @"Done, " + linesWritten.ToString() + " lines written");
                }

                // Dropping these references lets the dictionary and both lists be collected once
                // the run ends.
                if (coord_dict != null)
                    coord_dict = null;

                if (inputhash != null)
                    inputhash = null;
                if (inputlist != null)
                    inputlist = null;
            }
            catch (Exception ex)
            {
                // The label is cleared, and RunWorkerCompleted still runs afterwards to re-enable
                // the controls.
                _log.WriteLog(@"An error occurred: " + ex.Message, LogLevel.Error);
                MessageBox.Show(@"An error occurred: " + ex.Message, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetText(this, lblProgress, @"");
            }
        }

        /// <summary>
        /// Wraps the file in a GZip stream and hands it to ReadSystemGeneric; the returned
        /// dictionary holds only the names that matched.
        /// </summary>
        public Dictionary<string, Coords> ReadSystemGzip(string theFile, HashSet<string> theInputSystems)
        {
            Dictionary<string, Coords> retval = new Dictionary<string, Coords>();

            using (var fi = new FileStream(theFile, FileMode.Open, FileAccess.Read))
            using (var g = new GZipInputStream(fi))
            using (StreamReader sr = new StreamReader(g))
            {
                ReadSystemGeneric(sr, retval);
            }

            return retval;
        }

        /// <summary>
        /// Same as the gzip path but reads the file uncompressed.
        /// </summary>
        public Dictionary<string, Coords> ReadSystemCSV(string theFile, HashSet<string> theInputSystems)
        {
            Dictionary<string, Coords> retval = new Dictionary<string, Coords>();

            using (var fi = new FileStream(theFile, FileMode.Open, FileAccess.Read))
            using (StreamReader sr = new StreamReader(fi))
            {
                ReadSystemGeneric(sr, retval);
            }

            return retval;
        }

        /// <summary>
        /// Reads one JSON object per line into ret, keyed by upper-cased name. It stops at end of
        /// stream, on cancel, or once every wanted name is found.
        /// </summary>
        public void ReadSystemGeneric(StreamReader sr, Dictionary<string, Coords> ret)
        {
            int line_no = 0;
            bool abandoned = false;

            while (!sr.EndOfStream && !isCancelling && !abandoned)
            {
                // Trailing commas are trimmed so each line of a JSON array parses on its own;
                // lines shorter than 3 characters, such as a lone bracket, are skipped.
                string json_str = sr.ReadLine().TrimEnd(',');
                if (json_str.Length < 3)
                    continue;

                var star = JsonSerializer.Deserialize<EDSMSystemBasic>(json_str);
                string name = star.Name.ToUpper();
                // The first record for a name wins, and later duplicates are ignored.
                if (!ret.ContainsKey(name) && inputhash.Contains(name))
                {
                    ret.Add(name, new Coords(star.Coords.X, star.Coords.Y, star.Coords.Z));

                    // With 3 wanted names, the third match ends the scan without reading the rest
                    // of the file. If no name is wanted, nothing is ever added, so the whole file
                    // is read.
                    if (ret.Count == inputhash.Count)
                        abandoned = true;
                }
                line_no++;

                // Status is posted every 10000 lines, and a collection is forced every 1000000
                // lines.
                if (line_no % 10000 == 0)
                {
                    if (line_no % 1000000 == 0)
                        GC.Collect();

                    SetText(this, lblProgress, @"Reading system JSON: " + line_no);
                }

                star = null;
            }
        }

        private delegate void SetTextCallback(Form f, Control ctrl, string text);
        /// <summary>
        /// Called from the worker thread, it re-invokes itself on the form's UI thread and blocks
        /// until the label is set; on the UI thread it sets the text directly.
        /// </summary>
        public static void SetText(Form form, Control ctrl, string text)
        {
            if (ctrl.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                form.Invoke(d, new object[] { form, ctrl, text });
            }
            else
            {
                ctrl.Text = text;
            }
        }
        #endregion

        // Buttons and Button-like-things

        private void btnSystemJSON_Click(object sender, EventArgs e)
        {
            openSystemJSON.RestoreDirectory = true;

            if (openSystemJSON.ShowDialog() == DialogResult.OK)
                txtSystemJSON.Text = openSystemJSON.FileName;
        }

        private void btnInputSystemList_Click(object sender, EventArgs e)
        {
            openFileInput.RestoreDirectory = true;

            if (openFileInput.ShowDialog() == DialogResult.OK)
                txtInputSystemList.Text = openFileInput.FileName;
        }

        private void btnOutputFile_Click(object sender, EventArgs e)
        {
            saveOutputFile.RestoreDirectory = true;
            // The default extension and filter follow whichever format button is selected when the
            // dialog opens.
            saveOutputFile.DefaultExt = rbtnJSON.Checked ? "json" : "csv";
            saveOutputFile.Filter = (rbtnJSON.Checked ? "JSON Files|*.json" : "CSV Files|*.csv") + "|All Files|*.*";

            if (saveOutputFile.ShowDialog() == DialogResult.OK)
                txtOutputFile.Text = saveOutputFile.FileName;
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // The locked controls stay locked until RunWorkerCompleted calls SetState(true).
            if (ValidateForm())
            {
                SetState(false);

                isCancelling = false;

                lblProgress.Visible = true;
                worker.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show(@"Input and output files must be specified", @"Missing filenames", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // Helpers

        private bool ValidateForm()
        {
            // Valid only when all three paths are non-empty and both the system dump and the input
            // list exist; the output file need not exist.
            bool retval = false;

            if (txtInputSystemList.Text != @"" && txtOutputFile.Text != @"" && txtSystemJSON.Text != "" &&
                File.Exists(txtSystemJSON.Text) && File.Exists(txtInputSystemList.Text))
            {
                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Start, the path boxes, their browse buttons and the format buttons are locked together
        /// so that none of the inputs change during a run; Quit stays enabled.
        /// </summary>
        private void SetState(bool theState)
        {
            btnStart.Enabled = theState;

            btnInputSystemList.Enabled = theState;
            btnSystemJSON.Enabled = theState;
            btnOutputFile.Enabled = theState;

            txtInputSystemList.Enabled = theState;
            txtSystemJSON.Enabled = theState;
            txtOutputFile.Enabled = theState;

            rbtnCSV.Enabled = theState;
            rbtnJSON.Enabled = theState;
        }

        private void ReadInputFile(string theFile)
        {
            inputhash = new HashSet<string>();
            inputlist = new List<string>();

            int line_no = 0;

            _log.WriteLog($@"Reading input from {theFile}", LogLevel.Debug);

            using (var fi = new FileStream(theFile, FileMode.Open, FileAccess.Read))
            using (StreamReader sr = new StreamReader(fi))
            {
                while (!sr.EndOfStream)
                {
                    // Only lines longer than 2 characters after trimming are kept. line_no counts
                    // every line, so the log shows total lines read against the unique names kept.
                    string s = sr.ReadLine().Trim().TrimEnd(',');
                    line_no++;
                    if (s.Length > 2)
                    {
                        inputhash.Add(s.ToUpper());
                        inputlist.Add(s);
                    }
                }
            }

            _log.WriteLog($@"Read {line_no} lines, hashset contains {inputhash.Count} entries", LogLevel.Debug);
        }

        private void FormBulkLookup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save position
            Settings.Default.FormBulkLookupPosition = Location;
            Utils.SaveSettings(_log);

            // Position is saved before this prompt, even if the close is then refused. OK sets the
            // flag the read and write loops poll, waits a second for the worker to notice, and keeps
            // the form open until the worker ends.
            if (worker.IsBusy)
            {
                if (MessageBox.Show("Are you sure?", "Abort", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    lblProgress.Text = @"Aborting";
                    btnQuit.Enabled = false;
                    _log.WriteLog(@"Cancelling", LogLevel.Info);
                    this.isCancelling = true;
                    try
                    {
                        worker.CancelAsync();
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch
                    {
                    }
                    // If the worker is still busy after the wait, the close is refused;
                    // RunWorkerCompleted then calls Close again, and with the worker idle this
                    // handler lets the form close.
                    e.Cancel = worker.IsBusy;
                }
                else
                {
                    // Declining the prompt keeps the form open and the run going.
                    e.Cancel = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, and then the base
            // form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the click, Load and FormClosing handlers; the
        /// dump dialog offers .gz and .json files, the input dialog .txt files.
        /// </summary>
        private void InitializeComponent()
        {
            this.openSystemJSON = new OpenFileDialog();
            this.openFileInput = new OpenFileDialog();
            this.lblSystemJSON = new Label();
            this.txtSystemJSON = new TextBox();
            this.btnSystemJSON = new Button();
            this.txtInputSystemList = new TextBox();
            this.lblInput = new Label();
            this.btnInputSystemList = new Button();
            this.rbtnCSV = new RadioButton();
            this.rbtnJSON = new RadioButton();
            this.lblOutputFormat = new Label();
            this.txtOutputFile = new TextBox();
            this.btnOutputFile = new Button();
            this.lblOutputFile = new Label();
            this.btnStart = new Button();
            this.btnQuit = new Button();
            this.lblProgress = new Label();
            this.saveOutputFile = new SaveFileDialog();
            this.SuspendLayout();
            // 
            // openSystemJSON
            // 
            this.openSystemJSON.Filter = "GZIP/JSON files|*.gz;*.json|All files|*.*";
            // 
            // openFileInput
            // 
            this.openFileInput.Filter = "Text files|*.txt|All files|*.*";
            // 
            // lblSystemJSON
            // 
            this.lblSystemJSON.AutoSize = true;
            this.lblSystemJSON.Location = new Point(12, 15);
            this.lblSystemJSON.Name = "lblSystemJSON";
            this.lblSystemJSON.Size = new Size(110, 15);
            this.lblSystemJSON.TabIndex = 0;
            this.lblSystemJSON.Text = "EDSM System JSON";
            // 
            // txtSystemJSON
            // 
            this.txtSystemJSON.Location = new Point(201, 12);
            this.txtSystemJSON.Name = "txtSystemJSON";
            this.txtSystemJSON.Size = new Size(281, 23);
            this.txtSystemJSON.TabIndex = 1;
            // 
            // btnSystemJSON
            // 
            this.btnSystemJSON.Location = new Point(488, 12);
            this.btnSystemJSON.Name = "btnSystemJSON";
            this.btnSystemJSON.Size = new Size(29, 23);
            this.btnSystemJSON.TabIndex = 2;
            this.btnSystemJSON.Text = "...";
            this.btnSystemJSON.UseVisualStyleBackColor = true;
            this.btnSystemJSON.Click += new EventHandler(this.btnSystemJSON_Click);
            // 
            // txtInputSystemList
            // 
            this.txtInputSystemList.Location = new Point(201, 41);
            this.txtInputSystemList.Name = "txtInputSystemList";
            this.txtInputSystemList.Size = new Size(281, 23);
            this.txtInputSystemList.TabIndex = 3;
            // 
            // lblInput
            // 
            this.lblInput.AutoSize = true;
            this.lblInput.Location = new Point(12, 44);
            this.lblInput.Name = "lblInput";
            this.lblInput.Size = new Size(97, 15);
            this.lblInput.TabIndex = 4;
            this.lblInput.Text = "Input System List";
            // 
            // btnInputSystemList
            // 
            this.btnInputSystemList.Location = new Point(488, 41);
            this.btnInputSystemList.Name = "btnInputSystemList";
            this.btnInputSystemList.Size = new Size(29, 23);
            this.btnInputSystemList.TabIndex = 5;
            this.btnInputSystemList.Text = "...";
            this.btnInputSystemList.UseVisualStyleBackColor = true;
            this.btnInputSystemList.Click += new EventHandler(this.btnInputSystemList_Click);
            // 
            // rbtnCSV
            // 
            this.rbtnCSV.AutoSize = true;
            this.rbtnCSV.Location = new Point(201, 70);
            this.rbtnCSV.Name = "rbtnCSV";
            this.rbtnCSV.Size = new Size(46, 19);
            this.rbtnCSV.TabIndex = 6;
            this.rbtnCSV.TabStop = true;
            this.rbtnCSV.Text = "CSV";
            this.rbtnCSV.UseVisualStyleBackColor = true;
            // 
            // rbtnJSON
            // 
            this.rbtnJSON.AutoSize = true;
            this.rbtnJSON.Location = new Point(253, 70);
            this.rbtnJSON.Name = "rbtnJSON";
            this.rbtnJSON.Size = new Size(53, 19);
            this.rbtnJSON.TabIndex = 7;
            this.rbtnJSON.TabStop = true;
            this.rbtnJSON.Text = "JSON";
            this.rbtnJSON.UseVisualStyleBackColor = true;
            // 
            // lblOutputFormat
            // 
            this.lblOutputFormat.AutoSize = true;
            this.lblOutputFormat.Location = new Point(12, 72);
            this.lblOutputFormat.Name = "lblOutputFormat";
            this.lblOutputFormat.Size = new Size(86, 15);
            this.lblOutputFormat.TabIndex = 8;
            this.lblOutputFormat.Text = "Output Format";
            // 
            // txtOutputFile
            // 
            this.txtOutputFile.Location = new Point(201, 95);
            this.txtOutputFile.Name = "txtOutputFile";
            this.txtOutputFile.Size = new Size(281, 23);
            this.txtOutputFile.TabIndex = 9;
            // 
            // btnOutputFile
            // 
            this.btnOutputFile.Location = new Point(488, 95);
            this.btnOutputFile.Name = "btnOutputFile";
            this.btnOutputFile.Size = new Size(29, 23);
            this.btnOutputFile.TabIndex = 10;
            this.btnOutputFile.Text = "...";
            this.btnOutputFile.UseVisualStyleBackColor = true;
            this.btnOutputFile.Click += new EventHandler(this.btnOutputFile_Click);
            // 
            // lblOutputFile
            // 
            this.lblOutputFile.AutoSize = true;
            this.lblOutputFile.Location = new Point(12, 99);
            this.lblOutputFile.Name = "lblOutputFile";
            this.lblOutputFile.Size = new Size(96, 15);
            this.lblOutputFile.TabIndex = 11;
            this.lblOutputFile.Text = "Output Filename";
            // 
            // btnStart
            // 
            this.btnStart.Location = new Point(408, 124);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(109, 29);
            this.btnStart.TabIndex = 12;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            // 
            // btnQuit
            // 
            this.btnQuit.Location = new Point(408, 159);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new Size(109, 29);
            this.btnQuit.TabIndex = 14;
            this.btnQuit.Text = "Quit";
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new EventHandler(this.btnQuit_Click);
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new Point(14, 124);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new Size(388, 23);
            this.lblProgress.TabIndex = 15;
            this.lblProgress.Text = "Progress";
            this.lblProgress.TextAlign = ContentAlignment.TopCenter;
            // 
            // FormBulkLookup
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(527, 216);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lblOutputFile);
            this.Controls.Add(this.btnOutputFile);
            this.Controls.Add(this.txtOutputFile);
            this.Controls.Add(this.lblOutputFormat);
            this.Controls.Add(this.rbtnJSON);
            this.Controls.Add(this.rbtnCSV);
            this.Controls.Add(this.btnInputSystemList);
            this.Controls.Add(this.lblInput);
            this.Controls.Add(this.txtInputSystemList);
            this.Controls.Add(this.btnSystemJSON);
            this.Controls.Add(this.txtSystemJSON);
            this.Controls.Add(this.lblSystemJSON);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Name = "FormBulkLookup";
            this.Text = "Bulk Coordinate Lookup";
            this.FormClosing += new FormClosingEventHandler(this.FormBulkLookup_FormClosing);
            this.Load += new EventHandler(this.FormBulkLookup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
