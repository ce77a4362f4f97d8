/*
 * Turns typed galaxy coordinates, a masscode letter and a system number N2 into an ID64, then has
 * SectorName name both the boxel and the system from that ID64. All input is parsed and checked
 * before any conversion is tried. A conversion error is logged and shown to the user rather than
 * thrown. The window position is kept in Settings between openings.
 */
using EDJPLib;
using System;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Coordinates and a masscode to the boxel holding them: its name, and the name and ID64 of
    /// system N2 in it. The inverse of FormID64Convert.
    /// </summary>
    public class FormCoordBoxel : Form
    {
        /// <summary>
        /// Created in Load, so it exists before Convert can be clicked.
        /// </summary>
        private SectorName? sectorname;
        private Log? _log;

        private System.ComponentModel.IContainer? components = null;
        private Label lblCoords;
        private TextBox txtX;
        private TextBox txtY;
        private TextBox txtZ;
        private Label lblMasscode;
        private ComboBox cboxMasscode;
        private Label lblN2;
        private TextBox txtN2;
        private Label lblBoxel;
        private TextBox txtBoxel;
        private Label lblSystem;
        private TextBox txtSystem;
        private Label lblID64;
        private TextBox txtID64;
        private Button btnConvert;
        private Button btnQuit;

        public FormCoordBoxel()
        {
            InitializeComponent();
        }

        private void FormCoordBoxel_Load(object sender, EventArgs e)
        {
            _log = new Log(Globals.LogLocation, "EDJP", "CoordBoxel", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);

            // A saved position of (0,0) counts as never saved. Holding Shift also skips the
            // restore.
            if (Settings.Default.FormCoordBoxelPosition.X != 0 || Settings.Default.FormCoordBoxelPosition.Y != 0)
            {
                if (!KeyPressHandler.ShiftPressed)
                    Location = Settings.Default.FormCoordBoxelPosition;
            }

            Icon = Properties.Resources.edjp_icon_64a;

            sectorname = new SectorName();
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            // Cleared first so that a rejected or failed conversion leaves no stale result on
            // screen.
            txtBoxel.Text = txtSystem.Text = txtID64.Text = "";
            // Coordinates are parsed with the current culture's number format. N2 must be a whole
            // number of zero or more, so "-1" and "2.5" are both refused.
            if (!double.TryParse(txtX.Text, out double x) || !double.TryParse(txtY.Text, out double y) || !double.TryParse(txtZ.Text, out double z) || !int.TryParse(txtN2.Text, out int n2) || n2 < 0)
            {
                MessageBox.Show("Coordinates must be numbers and N2 a whole number from 0", "Invalid input", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The masscode list starts at 'a' and, being a drop-down list, always holds one of
                // 'a' to 'h', so the char cast always has an item.
                ID64 id = new ID64(new Coords(x, y, z), (char)cboxMasscode.SelectedItem, n2);
                // The same ID64 feeds both names: false fills the Boxel box and true fills the
                // System box.
                txtBoxel.Text = sectorname!.GetSystemName(id, false);
                txtSystem.Text = sectorname.GetSystemName(id, true);
                txtID64.Text = id.GetID64.ToString();
            }
            catch (Exception ex)
            {
                // Coordinates outside the galaxy's sectors have no name.
                _log!.WriteLog($"No boxel for {x},{y},{z}: {ex.Message}", LogLevel.Warning);
                MessageBox.Show("No boxel for these coordinates: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnQuit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormCoordBoxel_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stored on every close, whatever button or action closed the form.
            Settings.Default.FormCoordBoxelPosition = Location;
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
        /// The result boxes are read-only and skipped by Tab, so Tab moves through X, Y, Z,
        /// masscode, N2, Convert and Quit.
        /// </summary>
        private void InitializeComponent()
        {
            lblCoords = new Label();
            txtX = new TextBox();
            txtY = new TextBox();
            txtZ = new TextBox();
            lblMasscode = new Label();
            cboxMasscode = new ComboBox();
            lblN2 = new Label();
            txtN2 = new TextBox();
            lblBoxel = new Label();
            txtBoxel = new TextBox();
            lblSystem = new Label();
            txtSystem = new TextBox();
            lblID64 = new Label();
            txtID64 = new TextBox();
            btnConvert = new Button();
            btnQuit = new Button();
            SuspendLayout();
            // 
            // lblCoords, txtX, txtY, txtZ
            // 
            lblCoords.AutoSize = true;
            lblCoords.Location = new System.Drawing.Point(12, 15);
            lblCoords.Name = "lblCoords";
            lblCoords.Text = "Coords (x, y, z)";
            txtX.Location = new System.Drawing.Point(110, 12);
            txtX.Name = "txtX";
            txtX.Size = new System.Drawing.Size(90, 23);
            txtX.TabIndex = 0;
            txtY.Location = new System.Drawing.Point(206, 12);
            txtY.Name = "txtY";
            txtY.Size = new System.Drawing.Size(90, 23);
            txtY.TabIndex = 1;
            txtZ.Location = new System.Drawing.Point(302, 12);
            txtZ.Name = "txtZ";
            txtZ.Size = new System.Drawing.Size(90, 23);
            txtZ.TabIndex = 2;
            // 
            // lblMasscode, cboxMasscode
            // 
            lblMasscode.AutoSize = true;
            lblMasscode.Location = new System.Drawing.Point(12, 44);
            lblMasscode.Name = "lblMasscode";
            lblMasscode.Text = "Masscode";
            cboxMasscode.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxMasscode.Items.AddRange(new object[] { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h' });
            cboxMasscode.Location = new System.Drawing.Point(110, 41);
            cboxMasscode.Name = "cboxMasscode";
            cboxMasscode.SelectedIndex = 0;
            cboxMasscode.Size = new System.Drawing.Size(90, 23);
            cboxMasscode.TabIndex = 3;
            // 
            // lblN2, txtN2
            // 
            lblN2.AutoSize = true;
            lblN2.Location = new System.Drawing.Point(206, 44);
            lblN2.Name = "lblN2";
            lblN2.Text = "N2";
            txtN2.Location = new System.Drawing.Point(302, 41);
            txtN2.Name = "txtN2";
            txtN2.Size = new System.Drawing.Size(90, 23);
            txtN2.TabIndex = 4;
            txtN2.Text = "0";
            // 
            // lblBoxel, txtBoxel
            // 
            lblBoxel.AutoSize = true;
            lblBoxel.Location = new System.Drawing.Point(12, 81);
            lblBoxel.Name = "lblBoxel";
            lblBoxel.Text = "Boxel";
            txtBoxel.Location = new System.Drawing.Point(110, 78);
            txtBoxel.Name = "txtBoxel";
            txtBoxel.ReadOnly = true;
            txtBoxel.Size = new System.Drawing.Size(282, 23);
            txtBoxel.TabStop = false;
            // 
            // lblSystem, txtSystem
            // 
            lblSystem.AutoSize = true;
            lblSystem.Location = new System.Drawing.Point(12, 110);
            lblSystem.Name = "lblSystem";
            lblSystem.Text = "System";
            txtSystem.Location = new System.Drawing.Point(110, 107);
            txtSystem.Name = "txtSystem";
            txtSystem.ReadOnly = true;
            txtSystem.Size = new System.Drawing.Size(282, 23);
            txtSystem.TabStop = false;
            // 
            // lblID64, txtID64
            // 
            lblID64.AutoSize = true;
            lblID64.Location = new System.Drawing.Point(12, 139);
            lblID64.Name = "lblID64";
            lblID64.Text = "ID64";
            txtID64.Location = new System.Drawing.Point(110, 136);
            txtID64.Name = "txtID64";
            txtID64.ReadOnly = true;
            txtID64.Size = new System.Drawing.Size(282, 23);
            txtID64.TabStop = false;
            // 
            // btnConvert
            // 
            btnConvert.Location = new System.Drawing.Point(172, 172);
            btnConvert.Name = "btnConvert";
            btnConvert.Size = new System.Drawing.Size(108, 29);
            btnConvert.TabIndex = 5;
            btnConvert.Text = "Convert";
            btnConvert.UseVisualStyleBackColor = true;
            btnConvert.Click += btnConvert_Click;
            // 
            // btnQuit
            // 
            btnQuit.Location = new System.Drawing.Point(286, 172);
            btnQuit.Name = "btnQuit";
            btnQuit.Size = new System.Drawing.Size(106, 29);
            btnQuit.TabIndex = 6;
            btnQuit.Text = "Quit";
            btnQuit.UseVisualStyleBackColor = true;
            btnQuit.Click += btnQuit_Click;
            // 
            // FormCoordBoxel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(404, 213);
            Controls.Add(btnQuit);
            Controls.Add(btnConvert);
            Controls.Add(txtID64);
            Controls.Add(lblID64);
            Controls.Add(txtSystem);
            Controls.Add(lblSystem);
            Controls.Add(txtBoxel);
            Controls.Add(lblBoxel);
            Controls.Add(txtN2);
            Controls.Add(lblN2);
            Controls.Add(cboxMasscode);
            Controls.Add(lblMasscode);
            Controls.Add(txtZ);
            Controls.Add(txtY);
            Controls.Add(txtX);
            Controls.Add(lblCoords);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "FormCoordBoxel";
            Text = "Coords -> Boxel";
            FormClosing += FormCoordBoxel_FormClosing;
            Load += FormCoordBoxel_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
