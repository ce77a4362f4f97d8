using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    public partial class FormNeutronRoute : Form
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.cboxStart = new System.Windows.Forms.ComboBox();
            this.gboxStart = new System.Windows.Forms.GroupBox();
            this.btnUseCurrent = new System.Windows.Forms.Button();
            this.lblStartZ = new System.Windows.Forms.Label();
            this.txtStartZ = new System.Windows.Forms.TextBox();
            this.lblStartY = new System.Windows.Forms.Label();
            this.txtStartY = new System.Windows.Forms.TextBox();
            this.lblStartX = new System.Windows.Forms.Label();
            this.txtStartX = new System.Windows.Forms.TextBox();
            this.rbStartNearest = new System.Windows.Forms.RadioButton();
            this.rbStartSystem = new System.Windows.Forms.RadioButton();
            this.gboxFilename = new System.Windows.Forms.GroupBox();
            this.chkFollowRoute = new System.Windows.Forms.CheckBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.lblFilename = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.gboxEndSystem = new System.Windows.Forms.GroupBox();
            this.lblEndZ = new System.Windows.Forms.Label();
            this.txtEndZ = new System.Windows.Forms.TextBox();
            this.lblEndY = new System.Windows.Forms.Label();
            this.txtEndY = new System.Windows.Forms.TextBox();
            this.lblEndX = new System.Windows.Forms.Label();
            this.txtEndX = new System.Windows.Forms.TextBox();
            this.rbEndNearest = new System.Windows.Forms.RadioButton();
            this.rbEndSystem = new System.Windows.Forms.RadioButton();
            this.cboxEnd = new System.Windows.Forms.ComboBox();
            this.btnGenerateAndSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lnkSpansh = new System.Windows.Forms.LinkLabel();
            this.gboxOptions = new System.Windows.Forms.GroupBox();
            this.txtEfficiency = new System.Windows.Forms.TextBox();
            this.lblEfficiency = new System.Windows.Forms.Label();
            this.lblJumpRange = new System.Windows.Forms.Label();
            this.txtJumpRange = new System.Windows.Forms.TextBox();
            this.chkOverchargeSupercharge = new System.Windows.Forms.CheckBox();
            this.gboxStart.SuspendLayout();
            this.gboxFilename.SuspendLayout();
            this.gboxEndSystem.SuspendLayout();
            this.gboxOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboxStart
            // 
            this.cboxStart.FormattingEnabled = true;
            this.cboxStart.Location = new System.Drawing.Point(120, 19);
            this.cboxStart.Name = "cboxStart";
            this.cboxStart.Size = new System.Drawing.Size(261, 23);
            this.cboxStart.TabIndex = 0;
            this.cboxStart.TextUpdate += new System.EventHandler(this.cboxStart_TextUpdate);
            // 
            // gboxStart
            // 
            this.gboxStart.Controls.Add(this.btnUseCurrent);
            this.gboxStart.Controls.Add(this.lblStartZ);
            this.gboxStart.Controls.Add(this.txtStartZ);
            this.gboxStart.Controls.Add(this.lblStartY);
            this.gboxStart.Controls.Add(this.txtStartY);
            this.gboxStart.Controls.Add(this.lblStartX);
            this.gboxStart.Controls.Add(this.txtStartX);
            this.gboxStart.Controls.Add(this.rbStartNearest);
            this.gboxStart.Controls.Add(this.rbStartSystem);
            this.gboxStart.Controls.Add(this.cboxStart);
            this.gboxStart.Location = new System.Drawing.Point(12, 97);
            this.gboxStart.Name = "gboxStart";
            this.gboxStart.Size = new System.Drawing.Size(492, 93);
            this.gboxStart.TabIndex = 1;
            this.gboxStart.TabStop = false;
            this.gboxStart.Text = "Start System";
            // 
            // btnUseCurrent
            // 
            this.btnUseCurrent.Location = new System.Drawing.Point(387, 19);
            this.btnUseCurrent.Name = "btnUseCurrent";
            this.btnUseCurrent.Size = new System.Drawing.Size(94, 23);
            this.btnUseCurrent.TabIndex = 8;
            this.btnUseCurrent.Text = "Use Current";
            this.btnUseCurrent.UseVisualStyleBackColor = true;
            this.btnUseCurrent.Click += new System.EventHandler(this.btnUseCurrent_Click);
            // 
            // lblStartZ
            // 
            this.lblStartZ.AutoSize = true;
            this.lblStartZ.Location = new System.Drawing.Point(311, 54);
            this.lblStartZ.Name = "lblStartZ";
            this.lblStartZ.Size = new System.Drawing.Size(14, 15);
            this.lblStartZ.TabIndex = 8;
            this.lblStartZ.Text = "Z";
            // 
            // txtStartZ
            // 
            this.txtStartZ.Location = new System.Drawing.Point(331, 48);
            this.txtStartZ.Name = "txtStartZ";
            this.txtStartZ.Size = new System.Drawing.Size(50, 23);
            this.txtStartZ.TabIndex = 7;
            // 
            // lblStartY
            // 
            this.lblStartY.AutoSize = true;
            this.lblStartY.Location = new System.Drawing.Point(219, 54);
            this.lblStartY.Name = "lblStartY";
            this.lblStartY.Size = new System.Drawing.Size(14, 15);
            this.lblStartY.TabIndex = 6;
            this.lblStartY.Text = "Y";
            // 
            // txtStartY
            // 
            this.txtStartY.Location = new System.Drawing.Point(239, 48);
            this.txtStartY.Name = "txtStartY";
            this.txtStartY.Size = new System.Drawing.Size(50, 23);
            this.txtStartY.TabIndex = 5;
            // 
            // lblStartX
            // 
            this.lblStartX.AutoSize = true;
            this.lblStartX.Location = new System.Drawing.Point(120, 54);
            this.lblStartX.Name = "lblStartX";
            this.lblStartX.Size = new System.Drawing.Size(14, 15);
            this.lblStartX.TabIndex = 4;
            this.lblStartX.Text = "X";
            // 
            // txtStartX
            // 
            this.txtStartX.Location = new System.Drawing.Point(140, 48);
            this.txtStartX.Name = "txtStartX";
            this.txtStartX.Size = new System.Drawing.Size(50, 23);
            this.txtStartX.TabIndex = 3;
            // 
            // rbStartNearest
            // 
            this.rbStartNearest.AutoSize = true;
            this.rbStartNearest.Location = new System.Drawing.Point(6, 52);
            this.rbStartNearest.Name = "rbStartNearest";
            this.rbStartNearest.Size = new System.Drawing.Size(91, 19);
            this.rbStartNearest.TabIndex = 2;
            this.rbStartNearest.TabStop = true;
            this.rbStartNearest.Text = "Find Nearest";
            this.rbStartNearest.UseVisualStyleBackColor = true;
            this.rbStartNearest.CheckedChanged += new System.EventHandler(this.rbStartNearest_CheckedChanged);
            // 
            // rbStartSystem
            // 
            this.rbStartSystem.AutoSize = true;
            this.rbStartSystem.Location = new System.Drawing.Point(6, 23);
            this.rbStartSystem.Name = "rbStartSystem";
            this.rbStartSystem.Size = new System.Drawing.Size(85, 19);
            this.rbStartSystem.TabIndex = 1;
            this.rbStartSystem.TabStop = true;
            this.rbStartSystem.Text = "Use System";
            this.rbStartSystem.UseVisualStyleBackColor = true;
            this.rbStartSystem.CheckedChanged += new System.EventHandler(this.rbStartSystem_CheckedChanged);
            // 
            // gboxFilename
            // 
            this.gboxFilename.Controls.Add(this.chkFollowRoute);
            this.gboxFilename.Controls.Add(this.btnBrowse);
            this.gboxFilename.Controls.Add(this.txtFilename);
            this.gboxFilename.Controls.Add(this.lblFilename);
            this.gboxFilename.Location = new System.Drawing.Point(12, 12);
            this.gboxFilename.Name = "gboxFilename";
            this.gboxFilename.Size = new System.Drawing.Size(492, 79);
            this.gboxFilename.TabIndex = 2;
            this.gboxFilename.TabStop = false;
            this.gboxFilename.Text = "Save Neutron Route";
            // 
            // chkFollowRoute
            // 
            this.chkFollowRoute.AutoSize = true;
            this.chkFollowRoute.Checked = true;
            this.chkFollowRoute.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFollowRoute.Location = new System.Drawing.Point(10, 51);
            this.chkFollowRoute.Name = "chkFollowRoute";
            this.chkFollowRoute.Size = new System.Drawing.Size(223, 19);
            this.chkFollowRoute.TabIndex = 4;
            this.chkFollowRoute.Text = "Automatically follow generated route";
            this.chkFollowRoute.UseVisualStyleBackColor = true;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(456, 22);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(25, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtFilename
            // 
            this.txtFilename.Location = new System.Drawing.Point(67, 22);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.ReadOnly = true;
            this.txtFilename.Size = new System.Drawing.Size(383, 23);
            this.txtFilename.TabIndex = 1;
            // 
            // lblFilename
            // 
            this.lblFilename.AutoSize = true;
            this.lblFilename.Location = new System.Drawing.Point(6, 25);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(55, 15);
            this.lblFilename.TabIndex = 0;
            this.lblFilename.Text = "Filename";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "route";
            this.saveFileDialog1.Filter = "Waypoint Routes|*.route|All Files|*.*";
            // 
            // gboxEndSystem
            // 
            this.gboxEndSystem.Controls.Add(this.lblEndZ);
            this.gboxEndSystem.Controls.Add(this.txtEndZ);
            this.gboxEndSystem.Controls.Add(this.lblEndY);
            this.gboxEndSystem.Controls.Add(this.txtEndY);
            this.gboxEndSystem.Controls.Add(this.lblEndX);
            this.gboxEndSystem.Controls.Add(this.txtEndX);
            this.gboxEndSystem.Controls.Add(this.rbEndNearest);
            this.gboxEndSystem.Controls.Add(this.rbEndSystem);
            this.gboxEndSystem.Controls.Add(this.cboxEnd);
            this.gboxEndSystem.Location = new System.Drawing.Point(12, 196);
            this.gboxEndSystem.Name = "gboxEndSystem";
            this.gboxEndSystem.Size = new System.Drawing.Size(492, 93);
            this.gboxEndSystem.TabIndex = 3;
            this.gboxEndSystem.TabStop = false;
            this.gboxEndSystem.Text = "End System";
            // 
            // lblEndZ
            // 
            this.lblEndZ.AutoSize = true;
            this.lblEndZ.Location = new System.Drawing.Point(311, 54);
            this.lblEndZ.Name = "lblEndZ";
            this.lblEndZ.Size = new System.Drawing.Size(14, 15);
            this.lblEndZ.TabIndex = 8;
            this.lblEndZ.Text = "Z";
            // 
            // txtEndZ
            // 
            this.txtEndZ.Location = new System.Drawing.Point(331, 48);
            this.txtEndZ.Name = "txtEndZ";
            this.txtEndZ.Size = new System.Drawing.Size(50, 23);
            this.txtEndZ.TabIndex = 7;
            // 
            // lblEndY
            // 
            this.lblEndY.AutoSize = true;
            this.lblEndY.Location = new System.Drawing.Point(219, 54);
            this.lblEndY.Name = "lblEndY";
            this.lblEndY.Size = new System.Drawing.Size(14, 15);
            this.lblEndY.TabIndex = 6;
            this.lblEndY.Text = "Y";
            // 
            // txtEndY
            // 
            this.txtEndY.Location = new System.Drawing.Point(239, 48);
            this.txtEndY.Name = "txtEndY";
            this.txtEndY.Size = new System.Drawing.Size(50, 23);
            this.txtEndY.TabIndex = 5;
            // 
            // lblEndX
            // 
            this.lblEndX.AutoSize = true;
            this.lblEndX.Location = new System.Drawing.Point(120, 54);
            this.lblEndX.Name = "lblEndX";
            this.lblEndX.Size = new System.Drawing.Size(14, 15);
            this.lblEndX.TabIndex = 4;
            this.lblEndX.Text = "X";
            // 
            // txtEndX
            // 
            this.txtEndX.Location = new System.Drawing.Point(140, 48);
            this.txtEndX.Name = "txtEndX";
            this.txtEndX.Size = new System.Drawing.Size(50, 23);
            this.txtEndX.TabIndex = 3;
            // 
            // rbEndNearest
            // 
            this.rbEndNearest.AutoSize = true;
            this.rbEndNearest.Location = new System.Drawing.Point(6, 52);
            this.rbEndNearest.Name = "rbEndNearest";
            this.rbEndNearest.Size = new System.Drawing.Size(91, 19);
            this.rbEndNearest.TabIndex = 2;
            this.rbEndNearest.TabStop = true;
            this.rbEndNearest.Text = "Find Nearest";
            this.rbEndNearest.UseVisualStyleBackColor = true;
            this.rbEndNearest.CheckedChanged += new System.EventHandler(this.rbEndNearest_CheckedChanged);
            // 
            // rbEndSystem
            // 
            this.rbEndSystem.AutoSize = true;
            this.rbEndSystem.Location = new System.Drawing.Point(6, 23);
            this.rbEndSystem.Name = "rbEndSystem";
            this.rbEndSystem.Size = new System.Drawing.Size(85, 19);
            this.rbEndSystem.TabIndex = 1;
            this.rbEndSystem.TabStop = true;
            this.rbEndSystem.Text = "Use System";
            this.rbEndSystem.UseVisualStyleBackColor = true;
            this.rbEndSystem.CheckedChanged += new System.EventHandler(this.rbEndSystem_CheckedChanged);
            // 
            // cboxEnd
            // 
            this.cboxEnd.FormattingEnabled = true;
            this.cboxEnd.Location = new System.Drawing.Point(120, 19);
            this.cboxEnd.Name = "cboxEnd";
            this.cboxEnd.Size = new System.Drawing.Size(261, 23);
            this.cboxEnd.TabIndex = 0;
            this.cboxEnd.TextUpdate += new System.EventHandler(this.cboxEnd_TextUpdate);
            // 
            // btnGenerateAndSave
            // 
            this.btnGenerateAndSave.Location = new System.Drawing.Point(393, 512);
            this.btnGenerateAndSave.Name = "btnGenerateAndSave";
            this.btnGenerateAndSave.Size = new System.Drawing.Size(111, 40);
            this.btnGenerateAndSave.TabIndex = 4;
            this.btnGenerateAndSave.Text = "Generate and Save";
            this.btnGenerateAndSave.UseVisualStyleBackColor = true;
            this.btnGenerateAndSave.Click += new System.EventHandler(this.btnGenerateAndSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(276, 512);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 40);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lnkSpansh
            // 
            this.lnkSpansh.AutoSize = true;
            this.lnkSpansh.Location = new System.Drawing.Point(12, 537);
            this.lnkSpansh.Name = "lnkSpansh";
            this.lnkSpansh.Size = new System.Drawing.Size(249, 15);
            this.lnkSpansh.TabIndex = 6;
            this.lnkSpansh.TabStop = true;
            this.lnkSpansh.Text = "Routes generated by Spansh\'s Neutron Router";
            this.lnkSpansh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkSpansh_LinkClicked);
            // 
            // gboxOptions
            // 
            this.gboxOptions.Controls.Add(this.chkOverchargeSupercharge);
            this.gboxOptions.Controls.Add(this.txtEfficiency);
            this.gboxOptions.Controls.Add(this.lblEfficiency);
            this.gboxOptions.Controls.Add(this.lblJumpRange);
            this.gboxOptions.Controls.Add(this.txtJumpRange);
            this.gboxOptions.Location = new System.Drawing.Point(12, 295);
            this.gboxOptions.Name = "gboxOptions";
            this.gboxOptions.Size = new System.Drawing.Size(492, 75);
            this.gboxOptions.TabIndex = 7;
            this.gboxOptions.TabStop = false;
            this.gboxOptions.Text = "Options";
            // 
            // txtEfficiency
            // 
            this.txtEfficiency.Location = new System.Drawing.Point(357, 22);
            this.txtEfficiency.Name = "txtEfficiency";
            this.txtEfficiency.Size = new System.Drawing.Size(93, 23);
            this.txtEfficiency.TabIndex = 3;
            // 
            // lblEfficiency
            // 
            this.lblEfficiency.AutoSize = true;
            this.lblEfficiency.Location = new System.Drawing.Point(293, 25);
            this.lblEfficiency.Name = "lblEfficiency";
            this.lblEfficiency.Size = new System.Drawing.Size(58, 15);
            this.lblEfficiency.TabIndex = 2;
            this.lblEfficiency.Text = "Efficiency";
            // 
            // lblJumpRange
            // 
            this.lblJumpRange.AutoSize = true;
            this.lblJumpRange.Location = new System.Drawing.Point(6, 25);
            this.lblJumpRange.Name = "lblJumpRange";
            this.lblJumpRange.Size = new System.Drawing.Size(95, 15);
            this.lblJumpRange.TabIndex = 1;
            this.lblJumpRange.Text = "Jump Range (LY)";
            // 
            // txtJumpRange
            // 
            this.txtJumpRange.Location = new System.Drawing.Point(107, 22);
            this.txtJumpRange.Name = "txtJumpRange";
            this.txtJumpRange.Size = new System.Drawing.Size(93, 23);
            this.txtJumpRange.TabIndex = 0;
            // 
            // chkOverchargeSupercharge
            // 
            this.chkOverchargeSupercharge.AutoSize = true;
            this.chkOverchargeSupercharge.Location = new System.Drawing.Point(6, 51);
            this.chkOverchargeSupercharge.Name = "chkOverchargeSupercharge";
            this.chkOverchargeSupercharge.Size = new System.Drawing.Size(178, 19);
            this.chkOverchargeSupercharge.TabIndex = 4;
            this.chkOverchargeSupercharge.Text = "Use Overcharge Supercharge";
            this.chkOverchargeSupercharge.UseVisualStyleBackColor = true;
            // 
            // FormNeutronRoute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(519, 564);
            this.Controls.Add(this.gboxOptions);
            this.Controls.Add(this.lnkSpansh);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnGenerateAndSave);
            this.Controls.Add(this.gboxEndSystem);
            this.Controls.Add(this.gboxFilename);
            this.Controls.Add(this.gboxStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormNeutronRoute";
            this.Text = "Neutron Route Plotter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormNeutronRoute_FormClosing);
            this.Load += new System.EventHandler(this.FormNeutronRoute_Load);
            this.gboxStart.ResumeLayout(false);
            this.gboxStart.PerformLayout();
            this.gboxFilename.ResumeLayout(false);
            this.gboxFilename.PerformLayout();
            this.gboxEndSystem.ResumeLayout(false);
            this.gboxEndSystem.PerformLayout();
            this.gboxOptions.ResumeLayout(false);
            this.gboxOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cboxStart;
        private System.Windows.Forms.GroupBox gboxStart;
        private System.Windows.Forms.GroupBox gboxFilename;
        private System.Windows.Forms.Label lblFilename;
        private System.Windows.Forms.TextBox txtFilename;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.RadioButton rbStartNearest;
        private System.Windows.Forms.RadioButton rbStartSystem;
        private System.Windows.Forms.Label lblStartZ;
        private System.Windows.Forms.TextBox txtStartZ;
        private System.Windows.Forms.Label lblStartY;
        private System.Windows.Forms.TextBox txtStartY;
        private System.Windows.Forms.Label lblStartX;
        private System.Windows.Forms.TextBox txtStartX;
        private System.Windows.Forms.GroupBox gboxEndSystem;
        private System.Windows.Forms.Label lblEndZ;
        private System.Windows.Forms.TextBox txtEndZ;
        private System.Windows.Forms.Label lblEndY;
        private System.Windows.Forms.TextBox txtEndY;
        private System.Windows.Forms.Label lblEndX;
        private System.Windows.Forms.TextBox txtEndX;
        private System.Windows.Forms.RadioButton rbEndNearest;
        private System.Windows.Forms.RadioButton rbEndSystem;
        private System.Windows.Forms.ComboBox cboxEnd;
        private Button btnGenerateAndSave;
        private Button btnClose;
        private LinkLabel lnkSpansh;
        private GroupBox gboxOptions;
        private TextBox txtEfficiency;
        private Label lblEfficiency;
        private Label lblJumpRange;
        private TextBox txtJumpRange;
        private CheckBox chkFollowRoute;
        private Button btnUseCurrent;
        private CheckBox chkOverchargeSupercharge;
    }
}
