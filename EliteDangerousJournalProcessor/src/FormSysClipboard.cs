/*
 * Collects system names from a multi-line box and hands them to Core as the new System Clipboard,
 * then closes. Both Cancel and an empty import leave Core untouched. The window position is kept
 * in Settings between openings.
 */
using EDJPLib;
using System;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Dialog that imports systems, typed or pasted one a line, as the System Clipboard.
    /// </summary>
    public class FormSysClipboard : Form
    {
        private Core? core;
        private Log? _log;

        private System.ComponentModel.IContainer? components = null;
        private Label lblSystems;
        private TextBox txtSystems;
        private Button btnImport;
        private Button btnCancel;

        public FormSysClipboard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor sets core and _log, which Import and closing depend on.
        /// </summary>
        public FormSysClipboard(Core theCore)
        {
            InitializeComponent();
            core = theCore;
            _log = new Log(Globals.LogLocation, "EDJP", "SysClipboardImport", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
        }

        private void FormSysClipboard_Load(object sender, EventArgs e)
        {
            // A stored position of (0,0) counts as never saved. Holding Shift keeps the default
            // placement.
            if ((Settings.Default.FormSysClipboardPosition.X != 0) || (Settings.Default.FormSysClipboardPosition.Y != 0))
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormSysClipboardPosition;
                }
            }
            Icon = Properties.Resources.edjp_icon_64a;
        }

        /// <summary>
        /// Each non-blank line, trimmed, is one system, in the order given. No system at all is
        /// refused, leaving the System Clipboard as it was.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            List<string> systems = new List<string>();
            foreach (string line in txtSystems.Lines)
            {
                // Trimmed before both the test and the add, so "  Sol  " is stored as "Sol".
                // Duplicates are kept.
                if (line.Trim() != "")
                    systems.Add(line.Trim());
            }

            if (systems.Count == 0)
            {
                MessageBox.Show("No systems entered, one system a line", "Nothing to import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Core receives the list only after every line has been read, and the log then records
            // how many systems were passed.
            core!.SetSystemClipboard(systems);
            _log!.WriteLog($"{systems.Count} systems imported", LogLevel.Info);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormSysClipboard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stored on every close, whether the user imported or cancelled.
            Settings.Default.FormSysClipboardPosition = Location;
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
        /// AcceptsReturn lets Enter add a new line in the box, and the vertical scrollbar handles
        /// long lists.
        /// </summary>
        private void InitializeComponent()
        {
            lblSystems = new Label();
            txtSystems = new TextBox();
            btnImport = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblSystems
            // 
            lblSystems.AutoSize = true;
            lblSystems.Location = new System.Drawing.Point(12, 9);
            lblSystems.Name = "lblSystems";
            lblSystems.Size = new System.Drawing.Size(160, 15);
            lblSystems.TabIndex = 0;
            lblSystems.Text = "Systems (one system a line)";
            // 
            // txtSystems
            // 
            txtSystems.AcceptsReturn = true;
            txtSystems.Location = new System.Drawing.Point(12, 27);
            txtSystems.Multiline = true;
            txtSystems.Name = "txtSystems";
            txtSystems.ScrollBars = ScrollBars.Vertical;
            txtSystems.Size = new System.Drawing.Size(330, 300);
            txtSystems.TabIndex = 1;
            // 
            // btnImport
            // 
            btnImport.Location = new System.Drawing.Point(132, 335);
            btnImport.Name = "btnImport";
            btnImport.Size = new System.Drawing.Size(102, 27);
            btnImport.TabIndex = 2;
            btnImport.Text = "Import";
            btnImport.UseVisualStyleBackColor = true;
            btnImport.Click += btnImport_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(240, 335);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(102, 27);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // FormSysClipboard
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(354, 374);
            Controls.Add(btnCancel);
            Controls.Add(btnImport);
            Controls.Add(txtSystems);
            Controls.Add(lblSystems);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FormSysClipboard";
            Text = "Import System Clipboard";
            FormClosing += FormSysClipboard_FormClosing;
            Load += FormSysClipboard_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
