/*
 * Lets the user choose whether a reference star system is set, stored on core.SeenLast as a name
 * plus X/Y/Z coordinates. On load the fields are filled from SeenLast, and SetEnabled ties the
 * text boxes and lookup button to the "Set Reference" choice. Lookup fetches coordinates for the
 * typed name through EDSMHelper and fills the three coordinate boxes. Save either clears the
 * reference or stores the parsed coordinates and name, persists with SaveJSON, then closes. Load
 * and the button handlers dereference core and _log, so the form must be built with the Core
 * constructor.
 */
using EDJPLib;
using EDJPLib.EDSM;
using System;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    public class FormReference : Form
    {
        /// <summary>
        /// Set only by the Core constructor; its SeenLast supplies the values shown at load and
        /// receives them on save.
        /// </summary>
        private Core? core;
        private Log? _log;

        private System.ComponentModel.IContainer? components = null;
        private RadioButton rbtnNoReference;
        private RadioButton rbtnUseReference;
        private TextBox txtSysName;
        private TextBox txtXC;
        private TextBox txtYC;
        private TextBox txtZC;
        private Button btnEDSMLookup;
        private Label lblSys;
        private Label lblCoords;
        private Button btnSave;

        public FormReference()
        {
            InitializeComponent();
        }

        public FormReference(Core theCore)
        {
            InitializeComponent();
            core = theCore;
            _log = new Log(Globals.LogLocation, "EDJP", "ReferenceSystem", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
        }

        /// <summary>
        /// Form Load 
        /// </summary>
        private void FormReference_Load(object sender, EventArgs e)
        {
            // A stored position of (0,0) counts as never saved, so the default placement is kept;
            // holding Shift also skips the restore.
            if ((Settings.Default.FormReferencePosition.X != 0) || (Settings.Default.FormReferencePosition.Y != 0))
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormReferencePosition;
                }
            }
            Icon = Properties.Resources.edjp_icon_64a;
            // An empty name is the "no reference" marker, the same value Save writes when
            // clearing.
            if (core!.SeenLast.ReferenceSystem == "")
            {
                rbtnNoReference.Checked = true;
                rbtnUseReference.Checked = false;
            }
            else
            {
                rbtnNoReference.Checked = false;
                rbtnUseReference.Checked = true;
                txtSysName.Text = core.SeenLast.ReferenceSystem;
                txtXC.Text = core.SeenLast.ReferenceSystemCoords.X.ToString();
                txtYC.Text = core.SeenLast.ReferenceSystemCoords.Y.ToString();
                txtZC.Text = core.SeenLast.ReferenceSystemCoords.Z.ToString();
            }
            // Runs after the radio buttons are set so the enabled state matches the loaded choice.
            SetEnabled();
        }

        /// <summary>
        /// EDSM Lookup
        /// </summary>
        private async void btnEDSMLookup_Click(object sender, EventArgs e)
        {
            // A blank name skips the lookup without any message.
            if (txtSysName.Text.Trim() != "")
            {
                EDSMHelper helper = new EDSMHelper(core!.Version, _log!);
                EDSMSystemBasic? esb = await helper.GetSystemBasic(txtSysName.Text);
                // A helper error, a missing result, an empty name or a missing or zero Id64 all
                // count as failure; the helper's own message is shown when it reported an error.
                if (helper.HasError || esb is null || esb.Name == System.String.Empty || System.String.IsNullOrEmpty(esb.Name) || esb.Id64 == null || esb.Id64 == 0)
                {
                    string ms = (helper.HasError ? helper.ErrorMessage : "An error occurred during lookup or system doesn't exist");
                    MessageBox.Show(ms, "Lookup failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _log!.WriteLog(ms, LogLevel.Info);
                }
                else
                {
                    // Only the coordinates are filled; the system name stays as typed.
                    txtXC.Text = esb.Coords!.X.ToString();
                    txtYC.Text = esb.Coords.Y.ToString();
                    txtZC.Text = esb.Coords.Z.ToString();
                }
            }
        }

        /// <summary>
        /// save location data 
        /// </summary>
        private async void btnSave_Click(object sender, EventArgs e)
        {
            // Any blank field, or the No Reference choice, clears the name; only the name is
            // cleared, so the old coordinates stay in SeenLast.
            if ((txtSysName.Text.Trim() == "") || (txtXC.Text.Trim() == "") || (txtYC.Text.Trim() == "") || (txtZC.Text.Trim() == "") || (rbtnNoReference.Checked))
            {
                core!.SeenLast.ReferenceSystem = "";
                await core.SeenLast.SaveJSON();
                // The warning appears only when Set Reference was chosen but something was left
                // blank.
                if (!rbtnNoReference.Checked)
                {
                    MessageBox.Show("Details missing, disabling Reference System", "Missing details", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                try
                {
                    // All three values are parsed before anything is assigned, so non-numeric text
                    // throws into the catch and leaves SeenLast unchanged.
                    Coords c = new Coords(System.Convert.ToDouble(txtXC.Text), System.Convert.ToDouble(txtYC.Text), System.Convert.ToDouble(txtZC.Text));
                    core!.SeenLast.ReferenceSystemCoords = c;
                    core.SeenLast.ReferenceSystem = txtSysName.Text;
                    await core.SeenLast.SaveJSON();
                }
                catch (Exception ex)
                {
                    _log!.WriteLog(ex.Message, LogLevel.Error);
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Reached in every branch, so the form closes even after an error.
            Close();
        }

        /// <summary>
        /// Use Reference state has changed
        /// </summary>
        private void rbtnUseReference_CheckedChanged(object sender, EventArgs e)
        {
            // Only this radio button is wired; checking No Reference unchecks this one, which
            // raises this handler too.
            SetEnabled();
        }

        /// <summary>
        /// enable controls in group
        /// </summary>
        private void SetEnabled()
        {
            // The chained assignment gives all five controls the value of
            // rbtnUseReference.Checked.
            txtSysName.Enabled = txtXC.Enabled = txtYC.Enabled = txtZC.Enabled = btnEDSMLookup.Enabled = rbtnUseReference.Checked;
        }

        /// <summary>
        /// Final cleanup when form closes
        /// </summary>
        private void FormReference_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The position written here is what Load restores next time.
            Settings.Default.FormReferencePosition = Location;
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

        private void InitializeComponent()
        {
            rbtnNoReference = new RadioButton();
            rbtnUseReference = new RadioButton();
            txtSysName = new TextBox();
            txtXC = new TextBox();
            txtYC = new TextBox();
            txtZC = new TextBox();
            btnEDSMLookup = new Button();
            lblSys = new Label();
            lblCoords = new Label();
            btnSave = new Button();
            SuspendLayout();
            // 
            // rbtnNoReference
            // 
            rbtnNoReference.AutoSize = true;
            rbtnNoReference.Location = new System.Drawing.Point(12, 12);
            rbtnNoReference.Name = "rbtnNoReference";
            rbtnNoReference.Size = new System.Drawing.Size(137, 19);
            rbtnNoReference.TabIndex = 0;
            rbtnNoReference.TabStop = true;
            rbtnNoReference.Text = "No Reference System";
            rbtnNoReference.UseVisualStyleBackColor = true;
            // 
            // rbtnUseReference
            // 
            rbtnUseReference.AutoSize = true;
            rbtnUseReference.Location = new System.Drawing.Point(12, 37);
            rbtnUseReference.Name = "rbtnUseReference";
            rbtnUseReference.Size = new System.Drawing.Size(99, 19);
            rbtnUseReference.TabIndex = 1;
            rbtnUseReference.TabStop = true;
            rbtnUseReference.Text = "Set Reference:";
            rbtnUseReference.UseVisualStyleBackColor = true;
            rbtnUseReference.CheckedChanged += rbtnUseReference_CheckedChanged;
            // 
            // txtSysName
            // 
            txtSysName.Location = new System.Drawing.Point(63, 56);
            txtSysName.Name = "txtSysName";
            txtSysName.Size = new System.Drawing.Size(172, 23);
            txtSysName.TabIndex = 2;
            // 
            // txtXC
            // 
            txtXC.Location = new System.Drawing.Point(63, 85);
            txtXC.Name = "txtXC";
            txtXC.Size = new System.Drawing.Size(83, 23);
            txtXC.TabIndex = 3;
            // 
            // txtYC
            // 
            txtYC.Location = new System.Drawing.Point(152, 85);
            txtYC.Name = "txtYC";
            txtYC.Size = new System.Drawing.Size(83, 23);
            txtYC.TabIndex = 4;
            // 
            // txtZC
            // 
            txtZC.Location = new System.Drawing.Point(241, 85);
            txtZC.Name = "txtZC";
            txtZC.Size = new System.Drawing.Size(83, 23);
            txtZC.TabIndex = 5;
            // 
            // btnEDSMLookup
            // 
            btnEDSMLookup.Location = new System.Drawing.Point(241, 55);
            btnEDSMLookup.Name = "btnEDSMLookup";
            btnEDSMLookup.Size = new System.Drawing.Size(83, 23);
            btnEDSMLookup.TabIndex = 6;
            btnEDSMLookup.Text = "Lookup";
            btnEDSMLookup.UseVisualStyleBackColor = true;
            btnEDSMLookup.Click += btnEDSMLookup_Click;
            // 
            // lblSys
            // 
            lblSys.AutoSize = true;
            lblSys.Location = new System.Drawing.Point(12, 59);
            lblSys.Name = "lblSys";
            lblSys.Size = new System.Drawing.Size(45, 15);
            lblSys.TabIndex = 7;
            lblSys.Text = "System";
            // 
            // lblCoords
            // 
            lblCoords.AutoSize = true;
            lblCoords.Location = new System.Drawing.Point(12, 88);
            lblCoords.Name = "lblCoords";
            lblCoords.Size = new System.Drawing.Size(45, 15);
            lblCoords.TabIndex = 8;
            lblCoords.Text = "Coords";
            // 
            // btnSave
            // 
            btnSave.Location = new System.Drawing.Point(231, 164);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(108, 27);
            btnSave.TabIndex = 9;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            // 
            // FormReference
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(351, 203);
            Controls.Add(btnSave);
            Controls.Add(lblCoords);
            Controls.Add(lblSys);
            Controls.Add(btnEDSMLookup);
            Controls.Add(txtZC);
            Controls.Add(txtYC);
            Controls.Add(txtXC);
            Controls.Add(txtSysName);
            Controls.Add(rbtnUseReference);
            Controls.Add(rbtnNoReference);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FormReference";
            Text = "Reference System";
            FormClosing += FormReference_FormClosing;
            Load += FormReference_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
