using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    partial class FormMakeMap
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboxWaypointStyle = new System.Windows.Forms.ComboBox();
            this.txtRouteFilename = new System.Windows.Forms.TextBox();
            this.gboxAddRoute = new System.Windows.Forms.GroupBox();
            this.lblFontColor = new System.Windows.Forms.Label();
            this.btnFont = new System.Windows.Forms.Button();
            this.chkSystemNames = new System.Windows.Forms.CheckBox();
            this.lblLineColor = new System.Windows.Forms.Label();
            this.lblLineWidth = new System.Windows.Forms.Label();
            this.cboxLineWidth = new System.Windows.Forms.ComboBox();
            this.lblWaypointColor = new System.Windows.Forms.Label();
            this.lblWaypointSize = new System.Windows.Forms.Label();
            this.cboxWaypointSize = new System.Windows.Forms.ComboBox();
            this.btnAddRoute = new System.Windows.Forms.Button();
            this.btnRouteFilename = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblRouteFilename = new System.Windows.Forms.Label();
            this.chkAntiAlias = new System.Windows.Forms.CheckBox();
            this.lboxRoutes = new System.Windows.Forms.ListBox();
            this.gboxRoutes = new System.Windows.Forms.GroupBox();
            this.cboxRegion = new System.Windows.Forms.ComboBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnRemoveSelected = new System.Windows.Forms.Button();
            this.btnMakeMap = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.colorDialogWaypoint = new System.Windows.Forms.ColorDialog();
            this.colorDialogLine = new System.Windows.Forms.ColorDialog();
            this.colorDialogFont = new System.Windows.Forms.ColorDialog();
            this.fontDialogSystemName = new System.Windows.Forms.FontDialog();
            this.gboxAddRoute.SuspendLayout();
            this.gboxRoutes.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboxWaypointStyle
            // 
            this.cboxWaypointStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxWaypointStyle.FormattingEnabled = true;
            this.cboxWaypointStyle.Location = new System.Drawing.Point(115, 51);
            this.cboxWaypointStyle.Name = "cboxWaypointStyle";
            this.cboxWaypointStyle.Size = new System.Drawing.Size(91, 23);
            this.cboxWaypointStyle.TabIndex = 0;
            // 
            // txtRouteFilename
            // 
            this.txtRouteFilename.Location = new System.Drawing.Point(115, 22);
            this.txtRouteFilename.Name = "txtRouteFilename";
            this.txtRouteFilename.ReadOnly = true;
            this.txtRouteFilename.Size = new System.Drawing.Size(241, 23);
            this.txtRouteFilename.TabIndex = 1;
            // 
            // gboxAddRoute
            // 
            this.gboxAddRoute.Controls.Add(this.lblFontColor);
            this.gboxAddRoute.Controls.Add(this.btnFont);
            this.gboxAddRoute.Controls.Add(this.chkSystemNames);
            this.gboxAddRoute.Controls.Add(this.lblLineColor);
            this.gboxAddRoute.Controls.Add(this.lblLineWidth);
            this.gboxAddRoute.Controls.Add(this.cboxLineWidth);
            this.gboxAddRoute.Controls.Add(this.lblWaypointColor);
            this.gboxAddRoute.Controls.Add(this.lblWaypointSize);
            this.gboxAddRoute.Controls.Add(this.cboxWaypointSize);
            this.gboxAddRoute.Controls.Add(this.btnAddRoute);
            this.gboxAddRoute.Controls.Add(this.btnRouteFilename);
            this.gboxAddRoute.Controls.Add(this.label1);
            this.gboxAddRoute.Controls.Add(this.lblRouteFilename);
            this.gboxAddRoute.Controls.Add(this.txtRouteFilename);
            this.gboxAddRoute.Controls.Add(this.cboxWaypointStyle);
            this.gboxAddRoute.Location = new System.Drawing.Point(12, 21);
            this.gboxAddRoute.Name = "gboxAddRoute";
            this.gboxAddRoute.Size = new System.Drawing.Size(399, 220);
            this.gboxAddRoute.TabIndex = 2;
            this.gboxAddRoute.TabStop = false;
            this.gboxAddRoute.Text = "Add Route";
            // 
            // lblFontColor
            // 
            this.lblFontColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFontColor.Location = new System.Drawing.Point(362, 110);
            this.lblFontColor.Name = "lblFontColor";
            this.lblFontColor.Size = new System.Drawing.Size(28, 23);
            this.lblFontColor.TabIndex = 15;
            this.lblFontColor.DoubleClick += new System.EventHandler(this.lblFontColor_DoubleClick);
            // 
            // btnFont
            // 
            this.btnFont.Location = new System.Drawing.Point(150, 110);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(206, 23);
            this.btnFont.TabIndex = 14;
            this.btnFont.Text = "Font Name";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // chkSystemNames
            // 
            this.chkSystemNames.Location = new System.Drawing.Point(6, 109);
            this.chkSystemNames.Name = "chkSystemNames";
            this.chkSystemNames.Size = new System.Drawing.Size(138, 33);
            this.chkSystemNames.TabIndex = 13;
            this.chkSystemNames.Text = "Add System Names";
            this.chkSystemNames.UseVisualStyleBackColor = true;
            this.chkSystemNames.CheckedChanged += new System.EventHandler(this.chkSystemNames_CheckedChanged);
            // 
            // lblLineColor
            // 
            this.lblLineColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLineColor.Location = new System.Drawing.Point(212, 80);
            this.lblLineColor.Name = "lblLineColor";
            this.lblLineColor.Size = new System.Drawing.Size(28, 23);
            this.lblLineColor.TabIndex = 11;
            this.lblLineColor.DoubleClick += new System.EventHandler(this.lblLineColor_DoubleClick);
            // 
            // lblLineWidth
            // 
            this.lblLineWidth.AutoSize = true;
            this.lblLineWidth.Location = new System.Drawing.Point(6, 83);
            this.lblLineWidth.Name = "lblLineWidth";
            this.lblLineWidth.Size = new System.Drawing.Size(67, 15);
            this.lblLineWidth.TabIndex = 10;
            this.lblLineWidth.Text = "Line Width:";
            // 
            // cboxLineWidth
            // 
            this.cboxLineWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxLineWidth.FormattingEnabled = true;
            this.cboxLineWidth.Location = new System.Drawing.Point(115, 80);
            this.cboxLineWidth.Name = "cboxLineWidth";
            this.cboxLineWidth.Size = new System.Drawing.Size(91, 23);
            this.cboxLineWidth.TabIndex = 9;
            // 
            // lblWaypointColor
            // 
            this.lblWaypointColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblWaypointColor.Location = new System.Drawing.Point(362, 51);
            this.lblWaypointColor.Name = "lblWaypointColor";
            this.lblWaypointColor.Size = new System.Drawing.Size(28, 23);
            this.lblWaypointColor.TabIndex = 8;
            this.lblWaypointColor.DoubleClick += new System.EventHandler(this.lblWaypointColor_DoubleClick);
            // 
            // lblWaypointSize
            // 
            this.lblWaypointSize.AutoSize = true;
            this.lblWaypointSize.Location = new System.Drawing.Point(238, 54);
            this.lblWaypointSize.Name = "lblWaypointSize";
            this.lblWaypointSize.Size = new System.Drawing.Size(27, 15);
            this.lblWaypointSize.TabIndex = 7;
            this.lblWaypointSize.Text = "Size";
            // 
            // cboxWaypointSize
            // 
            this.cboxWaypointSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxWaypointSize.FormattingEnabled = true;
            this.cboxWaypointSize.Location = new System.Drawing.Point(271, 51);
            this.cboxWaypointSize.Name = "cboxWaypointSize";
            this.cboxWaypointSize.Size = new System.Drawing.Size(85, 23);
            this.cboxWaypointSize.TabIndex = 6;
            // 
            // btnAddRoute
            // 
            this.btnAddRoute.Location = new System.Drawing.Point(300, 182);
            this.btnAddRoute.Name = "btnAddRoute";
            this.btnAddRoute.Size = new System.Drawing.Size(93, 32);
            this.btnAddRoute.TabIndex = 5;
            this.btnAddRoute.Text = "Add";
            this.btnAddRoute.UseVisualStyleBackColor = true;
            this.btnAddRoute.Click += new System.EventHandler(this.btnAddRoute_Click);
            // 
            // btnRouteFilename
            // 
            this.btnRouteFilename.Location = new System.Drawing.Point(362, 22);
            this.btnRouteFilename.Name = "btnRouteFilename";
            this.btnRouteFilename.Size = new System.Drawing.Size(28, 23);
            this.btnRouteFilename.TabIndex = 4;
            this.btnRouteFilename.Text = "...";
            this.btnRouteFilename.UseVisualStyleBackColor = true;
            this.btnRouteFilename.Click += new System.EventHandler(this.btnRouteFilename_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "Waypoint Style:";
            // 
            // lblRouteFilename
            // 
            this.lblRouteFilename.AutoSize = true;
            this.lblRouteFilename.Location = new System.Drawing.Point(6, 30);
            this.lblRouteFilename.Name = "lblRouteFilename";
            this.lblRouteFilename.Size = new System.Drawing.Size(58, 15);
            this.lblRouteFilename.TabIndex = 2;
            this.lblRouteFilename.Text = "Filename:";
            // 
            // chkAntiAlias
            // 
            this.chkAntiAlias.Checked = true;
            this.chkAntiAlias.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAntiAlias.Location = new System.Drawing.Point(281, 142);
            this.chkAntiAlias.Name = "chkAntiAlias";
            this.chkAntiAlias.Size = new System.Drawing.Size(112, 19);
            this.chkAntiAlias.TabIndex = 12;
            this.chkAntiAlias.Text = "Anti-Aliasing";
            this.chkAntiAlias.UseVisualStyleBackColor = true;
            // 
            // lboxRoutes
            // 
            this.lboxRoutes.FormattingEnabled = true;
            this.lboxRoutes.ItemHeight = 15;
            this.lboxRoutes.Location = new System.Drawing.Point(6, 22);
            this.lboxRoutes.Name = "lboxRoutes";
            this.lboxRoutes.Size = new System.Drawing.Size(253, 109);
            this.lboxRoutes.TabIndex = 3;
            this.lboxRoutes.SelectedValueChanged += new System.EventHandler(this.lboxRoutes_SelectedValueChanged);
            // 
            // gboxRoutes
            // 
            this.gboxRoutes.Controls.Add(this.cboxRegion);
            this.gboxRoutes.Controls.Add(this.btnClose);
            this.gboxRoutes.Controls.Add(this.btnRemoveSelected);
            this.gboxRoutes.Controls.Add(this.chkAntiAlias);
            this.gboxRoutes.Controls.Add(this.btnMakeMap);
            this.gboxRoutes.Controls.Add(this.lboxRoutes);
            this.gboxRoutes.Location = new System.Drawing.Point(12, 251);
            this.gboxRoutes.Name = "gboxRoutes";
            this.gboxRoutes.Size = new System.Drawing.Size(399, 167);
            this.gboxRoutes.TabIndex = 4;
            this.gboxRoutes.TabStop = false;
            this.gboxRoutes.Text = "Routes";
            // 
            // cboxRegion
            // 
            this.cboxRegion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxRegion.FormattingEnabled = true;
            this.cboxRegion.Items.AddRange(new object[] {
            "No region lines",
            "Region lines",
            "Region lines(white)",
            "Region lines with names"});
            this.cboxRegion.Location = new System.Drawing.Point(6, 138);
            this.cboxRegion.Name = "cboxRegion";
            this.cboxRegion.Size = new System.Drawing.Size(253, 23);
            this.cboxRegion.TabIndex = 17;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(265, 61);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(125, 32);
            this.btnClose.TabIndex = 16;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRemoveSelected
            // 
            this.btnRemoveSelected.Enabled = false;
            this.btnRemoveSelected.Location = new System.Drawing.Point(265, 22);
            this.btnRemoveSelected.Name = "btnRemoveSelected";
            this.btnRemoveSelected.Size = new System.Drawing.Size(125, 32);
            this.btnRemoveSelected.TabIndex = 5;
            this.btnRemoveSelected.Text = "Remove Selected";
            this.btnRemoveSelected.UseVisualStyleBackColor = true;
            this.btnRemoveSelected.Click += new System.EventHandler(this.btnRemoveSelected_Click);
            // 
            // btnMakeMap
            // 
            this.btnMakeMap.Location = new System.Drawing.Point(265, 99);
            this.btnMakeMap.Name = "btnMakeMap";
            this.btnMakeMap.Size = new System.Drawing.Size(125, 32);
            this.btnMakeMap.TabIndex = 4;
            this.btnMakeMap.Text = "Make Map";
            this.btnMakeMap.UseVisualStyleBackColor = true;
            this.btnMakeMap.Click += new System.EventHandler(this.btnMakeMap_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "route";
            this.openFileDialog1.Filter = "Waypoint Routes|*.route|All Files|*.*";
            // 
            // colorDialogWaypoint
            // 
            this.colorDialogWaypoint.Color = System.Drawing.Color.LawnGreen;
            // 
            // colorDialogLine
            // 
            this.colorDialogLine.Color = System.Drawing.Color.White;
            // 
            // colorDialogFont
            // 
            this.colorDialogFont.Color = System.Drawing.Color.LightGray;
            // 
            // FormMakeMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 428);
            this.Controls.Add(this.gboxRoutes);
            this.Controls.Add(this.gboxAddRoute);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormMakeMap";
            this.Text = "Make Map";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMakeMap_FormClosing);
            this.Load += new System.EventHandler(this.FormMakeMap_Load);
            this.gboxAddRoute.ResumeLayout(false);
            this.gboxAddRoute.PerformLayout();
            this.gboxRoutes.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cboxWaypointStyle;
        private System.Windows.Forms.TextBox txtRouteFilename;
        private System.Windows.Forms.GroupBox gboxAddRoute;
        private System.Windows.Forms.Label lblRouteFilename;
        private System.Windows.Forms.ListBox lboxRoutes;
        private System.Windows.Forms.GroupBox gboxRoutes;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnRouteFilename;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnAddRoute;
        private System.Windows.Forms.Button btnMakeMap;
        private System.Windows.Forms.Label lblWaypointSize;
        private System.Windows.Forms.ComboBox cboxWaypointSize;
        private System.Windows.Forms.Label lblWaypointColor;
        private ColorDialog colorDialogWaypoint;
        private System.Windows.Forms.Label lblLineColor;
        private System.Windows.Forms.Label lblLineWidth;
        private System.Windows.Forms.ComboBox cboxLineWidth;
        private ColorDialog colorDialogLine;
        private System.Windows.Forms.CheckBox chkAntiAlias;
        private System.Windows.Forms.Button btnRemoveSelected;
        private System.Windows.Forms.CheckBox chkSystemNames;
        private Label lblFontColor;
        private System.Windows.Forms.Button btnFont;
        private ColorDialog colorDialogFont;
        private FontDialog fontDialogSystemName;
        private Button btnClose;
        private ComboBox cboxRegion;
    }
}
