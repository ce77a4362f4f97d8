/*
 * Looks up to five named systems up at EDSM, one after another, and shows each one's distance from
 * the current system and from the stored reference system. The two origins are read from Core
 * again on every click rather than cached, so changes made while the form is open are picked up.
 * ROWS sets the size of the three text box arrays built in InitializeComponent. It also places the
 * buttons after the rows in tab order.
 */
using EDJPLib;
using EDJPLib.EDSM;
using System;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Distances from the current system and from the reference system (set in FormReference) to
    /// systems the user names, whose coordinates are looked up at EDSM.
    /// </summary>
    public class FormDistanceCompare : Form
    {
        /// <summary>
        /// Changing this changes the row count, the array sizes and the buttons' tab indexes
        /// together.
        /// </summary>
        private const int ROWS = 5;

        private Core? core;
        private Log? _log;

        private System.ComponentModel.IContainer? components = null;
        private Label lblCurrent;
        private Label lblReference;
        private Label lblSystem;
        private Label lblFromCurrent;
        private Label lblFromReference;
        private TextBox[] txtSystem;
        private TextBox[] txtFromCurrent;
        private TextBox[] txtFromReference;
        private Button btnCompare;
        private Button btnClose;

        public FormDistanceCompare()
        {
            InitializeComponent();
        }

        public FormDistanceCompare(Core theCore)
        {
            InitializeComponent();
            core = theCore;
            _log = new Log(Globals.LogLocation, "EDJP", "DistanceCompare", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
        }

        private void FormDistanceCompare_Load(object sender, EventArgs e)
        {
            // A stored position of (0,0) counts as never saved. Holding Shift keeps the default
            // placement.
            if ((Settings.Default.FormDistanceComparePosition.X != 0) || (Settings.Default.FormDistanceComparePosition.Y != 0))
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormDistanceComparePosition;
                }
            }
            Icon = Properties.Resources.edjp_icon_64a;
            ShowFromSystems();
        }

        private void ShowFromSystems()
        {
            // Each label shows "-" exactly when Distance would, because both test the same Coords
            // properties.
            lblCurrent.Text = "Current: " + (CurrentCoords is null ? "-" : core!.CurrentSystem.System.SystemName);
            lblReference.Text = "Reference: " + (ReferenceCoords is null ? "-" : core!.SeenLast.ReferenceSystem);
        }

        /// <summary>
        /// Coordinates of the current system, or null while none is known.
        /// </summary>
        private Coords? CurrentCoords => core!.CurrentSystem?.System?.Coords;

        /// <summary>
        /// Coordinates of the reference system, or null when none is set.
        /// </summary>
        private Coords? ReferenceCoords => core!.SeenLast.ReferenceSystem == "" ? null : core.SeenLast.ReferenceSystemCoords;

        /// <summary>
        /// Looks each named system up and fills in its two distances; a system not found, or no
        /// current/reference system, leaves "-".
        /// </summary>
        private async void btnCompare_Click(object sender, EventArgs e)
        {
            // Disabled for the whole async run, so a second click cannot start another pass
            // writing to the same boxes.
            btnCompare.Enabled = false;
            ShowFromSystems();
            // One helper serves every row of this click.
            EDSMHelper helper = new EDSMHelper(core!.Version, _log!);
            for (int i = 0; i < ROWS; i++)
            {
                // Both outputs are cleared first, so blank rows end up empty.
                txtFromCurrent[i].Text = txtFromReference[i].Text = "";
                if (txtSystem[i].Text.Trim() == "")
                    continue;

                // Awaited row by row, so lookups run in order and the window stays responsive
                // between them.
                EDSMSystemBasic esb = await helper.GetSystemBasic(txtSystem[i].Text.Trim());
                // Any of these conditions counts as a failed lookup and puts "not found" in both
                // columns.
                if (helper.HasError || esb is null || string.IsNullOrEmpty(esb.Name) || esb.Coords is null)
                {
                    _log!.WriteLog("Lookup failed for " + txtSystem[i].Text + ": " + helper.ErrorMessage, LogLevel.Warning);
                    txtFromCurrent[i].Text = txtFromReference[i].Text = "not found";
                    continue;
                }
                txtFromCurrent[i].Text = Distance(CurrentCoords, esb.Coords);
                txtFromReference[i].Text = Distance(ReferenceCoords, esb.Coords);
            }
            btnCompare.Enabled = true;
        }

        private static string Distance(Coords? theFrom, Coords theTo)
        {
            // Formatted to two decimals in the current culture; for example, 7.5 becomes "7.50
            // ly".
            return theFrom is null ? "-" : theFrom.DistanceTo(theTo).ToString("0.00") + " ly";
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormDistanceCompare_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FormDistanceComparePosition = Location;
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
        /// Row i sits at y 54 + 29·i, so the fifth row is at 170, above the buttons at 201. Control
        /// names count from 1.
        /// </summary>
        private void InitializeComponent()
        {
            lblCurrent = new Label();
            lblReference = new Label();
            lblSystem = new Label();
            lblFromCurrent = new Label();
            lblFromReference = new Label();
            txtSystem = new TextBox[ROWS];
            txtFromCurrent = new TextBox[ROWS];
            txtFromReference = new TextBox[ROWS];
            btnCompare = new Button();
            btnClose = new Button();
            SuspendLayout();
            // 
            // lblCurrent, lblReference
            // 
            lblCurrent.AutoSize = true;
            lblCurrent.Location = new System.Drawing.Point(12, 9);
            lblCurrent.Name = "lblCurrent";
            lblCurrent.Text = "Current: -";
            lblReference.AutoSize = true;
            lblReference.Location = new System.Drawing.Point(262, 9);
            lblReference.Name = "lblReference";
            lblReference.Text = "Reference: -";
            // 
            // column headings
            // 
            lblSystem.AutoSize = true;
            lblSystem.Location = new System.Drawing.Point(12, 34);
            lblSystem.Name = "lblSystem";
            lblSystem.Text = "System";
            lblFromCurrent.AutoSize = true;
            lblFromCurrent.Location = new System.Drawing.Point(262, 34);
            lblFromCurrent.Name = "lblFromCurrent";
            lblFromCurrent.Text = "From current";
            lblFromReference.AutoSize = true;
            lblFromReference.Location = new System.Drawing.Point(382, 34);
            lblFromReference.Name = "lblFromReference";
            lblFromReference.Text = "From reference";
            // 
            // one row per system: name, distance from current, distance from reference
            // 
            for (int i = 0; i < ROWS; i++)
            {
                txtSystem[i] = new TextBox { Location = new System.Drawing.Point(12, 54 + i * 29), Name = "txtSystem_" + (i + 1), Size = new System.Drawing.Size(240, 23), TabIndex = i };
                txtFromCurrent[i] = new TextBox { Location = new System.Drawing.Point(262, 54 + i * 29), Name = "txtFromCurrent_" + (i + 1), ReadOnly = true, Size = new System.Drawing.Size(110, 23), TabStop = false };
                txtFromReference[i] = new TextBox { Location = new System.Drawing.Point(382, 54 + i * 29), Name = "txtFromReference_" + (i + 1), ReadOnly = true, Size = new System.Drawing.Size(110, 23), TabStop = false };
                Controls.Add(txtSystem[i]);
                Controls.Add(txtFromCurrent[i]);
                Controls.Add(txtFromReference[i]);
            }
            // 
            // btnCompare
            // 
            btnCompare.Location = new System.Drawing.Point(262, 201);
            btnCompare.Name = "btnCompare";
            btnCompare.Size = new System.Drawing.Size(110, 27);
            btnCompare.TabIndex = ROWS;
            btnCompare.Text = "Compare";
            btnCompare.UseVisualStyleBackColor = true;
            btnCompare.Click += btnCompare_Click;
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(382, 201);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(110, 27);
            btnClose.TabIndex = ROWS + 1;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // FormDistanceCompare
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(504, 240);
            Controls.Add(btnClose);
            Controls.Add(btnCompare);
            Controls.Add(lblFromReference);
            Controls.Add(lblFromCurrent);
            Controls.Add(lblSystem);
            Controls.Add(lblReference);
            Controls.Add(lblCurrent);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FormDistanceCompare";
            Text = "Distances";
            FormClosing += FormDistanceCompare_FormClosing;
            Load += FormDistanceCompare_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
