namespace EliteDangerousJournalProcessor
{
    partial class BoxelExplorer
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
            this.button1 = new System.Windows.Forms.Button();
            this.btnXdown = new System.Windows.Forms.Button();
            this.btnXup = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnZUp = new System.Windows.Forms.Button();
            this.btnZDown = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnYUp = new System.Windows.Forms.Button();
            this.btnYDown = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnClearClipboard = new System.Windows.Forms.Button();
            this.lblBoxel = new System.Windows.Forms.Label();
            this.btnAddBoxel = new System.Windows.Forms.Button();
            this.lblDescCurrent = new System.Windows.Forms.Label();
            this.lblDescContaining = new System.Windows.Forms.Label();
            this.btnAddContaining = new System.Windows.Forms.Button();
            this.lblBoxelContaining = new System.Windows.Forms.Label();
            this.lblDescContained = new System.Windows.Forms.Label();
            this.btnAddContained = new System.Windows.Forms.Button();
            this.lblBoxelsContained = new System.Windows.Forms.Label();
            this.lblBoxelCoordinates = new System.Windows.Forms.Label();
            this.btnAddXRowBoxels = new System.Windows.Forms.Button();
            this.btnAddZRowBoxels = new System.Windows.Forms.Button();
            this.btnAddYRowBoxels = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtN2Start = new System.Windows.Forms.TextBox();
            this.txtN2End = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnN2Help = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblMasscode = new System.Windows.Forms.Label();
            this.btnMasscodeDec = new System.Windows.Forms.Button();
            this.btnMasscodeInc = new System.Windows.Forms.Button();
            this.lblSystemCount = new System.Windows.Forms.Label();
            this.btnJump = new System.Windows.Forms.Button();
            this.txtJumpTo = new System.Windows.Forms.TextBox();
            this.lblJumpTo = new System.Windows.Forms.Label();
            this.gboxJumpTo = new System.Windows.Forms.GroupBox();
            this.chkLiveUpdates = new System.Windows.Forms.CheckBox();
            this.btnAddContainingRecursive = new System.Windows.Forms.Button();
            this.btnAddContainedRecursive = new System.Windows.Forms.Button();
            this.lblCoordinates = new System.Windows.Forms.Label();
            this.lblSectorCoordinates = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gboxJumpTo.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(1196, 647);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(55, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnXdown
            // 
            this.btnXdown.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnXdown.Location = new System.Drawing.Point(541, 581);
            this.btnXdown.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnXdown.Name = "btnXdown";
            this.btnXdown.Size = new System.Drawing.Size(34, 31);
            this.btnXdown.TabIndex = 1;
            this.btnXdown.Text = "⇐";
            this.btnXdown.UseVisualStyleBackColor = true;
            this.btnXdown.Click += new System.EventHandler(this.btnXdown_Click);
            // 
            // btnXup
            // 
            this.btnXup.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnXup.Location = new System.Drawing.Point(607, 581);
            this.btnXup.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnXup.Name = "btnXup";
            this.btnXup.Size = new System.Drawing.Size(34, 31);
            this.btnXup.TabIndex = 2;
            this.btnXup.Text = "⇒";
            this.btnXup.UseVisualStyleBackColor = true;
            this.btnXup.Click += new System.EventHandler(this.btnXup_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.LightGray;
            this.label1.Location = new System.Drawing.Point(583, 589);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "X";
            // 
            // btnZUp
            // 
            this.btnZUp.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnZUp.Location = new System.Drawing.Point(86, 599);
            this.btnZUp.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnZUp.Name = "btnZUp";
            this.btnZUp.Size = new System.Drawing.Size(34, 31);
            this.btnZUp.TabIndex = 4;
            this.btnZUp.Text = "⇖";
            this.btnZUp.UseVisualStyleBackColor = true;
            this.btnZUp.Click += new System.EventHandler(this.btnZUp_Click);
            // 
            // btnZDown
            // 
            this.btnZDown.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnZDown.Location = new System.Drawing.Point(151, 599);
            this.btnZDown.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnZDown.Name = "btnZDown";
            this.btnZDown.Size = new System.Drawing.Size(34, 31);
            this.btnZDown.TabIndex = 5;
            this.btnZDown.Text = "⇘";
            this.btnZDown.UseVisualStyleBackColor = true;
            this.btnZDown.Click += new System.EventHandler(this.btnZDown_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.LightGray;
            this.label2.Location = new System.Drawing.Point(127, 607);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "Z";
            // 
            // btnYUp
            // 
            this.btnYUp.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnYUp.Location = new System.Drawing.Point(666, 297);
            this.btnYUp.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnYUp.Name = "btnYUp";
            this.btnYUp.Size = new System.Drawing.Size(34, 31);
            this.btnYUp.TabIndex = 7;
            this.btnYUp.Text = "⇑";
            this.btnYUp.UseVisualStyleBackColor = true;
            this.btnYUp.Click += new System.EventHandler(this.btnYUp_Click);
            // 
            // btnYDown
            // 
            this.btnYDown.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.btnYDown.Location = new System.Drawing.Point(666, 351);
            this.btnYDown.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnYDown.Name = "btnYDown";
            this.btnYDown.Size = new System.Drawing.Size(34, 31);
            this.btnYDown.TabIndex = 8;
            this.btnYDown.Text = "⇓";
            this.btnYDown.UseVisualStyleBackColor = true;
            this.btnYDown.Click += new System.EventHandler(this.btnYDown_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.LightGray;
            this.label3.Location = new System.Drawing.Point(671, 332);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 15);
            this.label3.TabIndex = 9;
            this.label3.Text = "Y";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClearClipboard
            // 
            this.btnClearClipboard.Location = new System.Drawing.Point(328, 19);
            this.btnClearClipboard.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnClearClipboard.Name = "btnClearClipboard";
            this.btnClearClipboard.Size = new System.Drawing.Size(78, 25);
            this.btnClearClipboard.TabIndex = 10;
            this.btnClearClipboard.Text = "Clear";
            this.btnClearClipboard.UseVisualStyleBackColor = true;
            this.btnClearClipboard.Click += new System.EventHandler(this.btnClearClipboard_Click);
            // 
            // lblBoxel
            // 
            this.lblBoxel.BackColor = System.Drawing.Color.LightGray;
            this.lblBoxel.Location = new System.Drawing.Point(40, 158);
            this.lblBoxel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBoxel.Name = "lblBoxel";
            this.lblBoxel.Size = new System.Drawing.Size(364, 20);
            this.lblBoxel.TabIndex = 11;
            this.lblBoxel.Text = "current boxel";
            // 
            // btnAddBoxel
            // 
            this.btnAddBoxel.Location = new System.Drawing.Point(7, 133);
            this.btnAddBoxel.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnAddBoxel.Name = "btnAddBoxel";
            this.btnAddBoxel.Size = new System.Drawing.Size(26, 23);
            this.btnAddBoxel.TabIndex = 12;
            this.btnAddBoxel.Text = "+";
            this.btnAddBoxel.UseVisualStyleBackColor = true;
            this.btnAddBoxel.Click += new System.EventHandler(this.btnAddBoxel_Click);
            this.btnAddBoxel.MouseHover += new System.EventHandler(this.btnAddBoxel_MouseHover);
            // 
            // lblDescCurrent
            // 
            this.lblDescCurrent.AutoSize = true;
            this.lblDescCurrent.BackColor = System.Drawing.Color.LightGray;
            this.lblDescCurrent.Location = new System.Drawing.Point(40, 133);
            this.lblDescCurrent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDescCurrent.Name = "lblDescCurrent";
            this.lblDescCurrent.Size = new System.Drawing.Size(79, 15);
            this.lblDescCurrent.TabIndex = 13;
            this.lblDescCurrent.Text = "Current Boxel";
            // 
            // lblDescContaining
            // 
            this.lblDescContaining.AutoSize = true;
            this.lblDescContaining.BackColor = System.Drawing.Color.LightGray;
            this.lblDescContaining.Location = new System.Drawing.Point(40, 217);
            this.lblDescContaining.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDescContaining.Name = "lblDescContaining";
            this.lblDescContaining.Size = new System.Drawing.Size(98, 15);
            this.lblDescContaining.TabIndex = 13;
            this.lblDescContaining.Text = "Containing Boxel";
            // 
            // btnAddContaining
            // 
            this.btnAddContaining.Location = new System.Drawing.Point(7, 217);
            this.btnAddContaining.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnAddContaining.Name = "btnAddContaining";
            this.btnAddContaining.Size = new System.Drawing.Size(26, 23);
            this.btnAddContaining.TabIndex = 12;
            this.btnAddContaining.Text = "+";
            this.btnAddContaining.UseVisualStyleBackColor = true;
            this.btnAddContaining.Click += new System.EventHandler(this.button2_Click);
            // 
            // lblBoxelContaining
            // 
            this.lblBoxelContaining.BackColor = System.Drawing.Color.LightGray;
            this.lblBoxelContaining.Location = new System.Drawing.Point(40, 241);
            this.lblBoxelContaining.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBoxelContaining.Name = "lblBoxelContaining";
            this.lblBoxelContaining.Size = new System.Drawing.Size(364, 20);
            this.lblBoxelContaining.TabIndex = 11;
            this.lblBoxelContaining.Text = "containing boxels";
            // 
            // lblDescContained
            // 
            this.lblDescContained.AutoSize = true;
            this.lblDescContained.BackColor = System.Drawing.Color.LightGray;
            this.lblDescContained.Location = new System.Drawing.Point(40, 295);
            this.lblDescContained.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDescContained.Name = "lblDescContained";
            this.lblDescContained.Size = new System.Drawing.Size(99, 15);
            this.lblDescContained.TabIndex = 13;
            this.lblDescContained.Text = "Contained Boxels";
            // 
            // btnAddContained
            // 
            this.btnAddContained.Location = new System.Drawing.Point(7, 295);
            this.btnAddContained.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnAddContained.Name = "btnAddContained";
            this.btnAddContained.Size = new System.Drawing.Size(26, 23);
            this.btnAddContained.TabIndex = 12;
            this.btnAddContained.Text = "+";
            this.btnAddContained.UseVisualStyleBackColor = true;
            this.btnAddContained.Click += new System.EventHandler(this.button3_Click);
            // 
            // lblBoxelsContained
            // 
            this.lblBoxelsContained.BackColor = System.Drawing.Color.LightGray;
            this.lblBoxelsContained.Location = new System.Drawing.Point(40, 320);
            this.lblBoxelsContained.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBoxelsContained.Name = "lblBoxelsContained";
            this.lblBoxelsContained.Size = new System.Drawing.Size(364, 137);
            this.lblBoxelsContained.TabIndex = 11;
            this.lblBoxelsContained.Text = "current boxel";
            // 
            // lblBoxelCoordinates
            // 
            this.lblBoxelCoordinates.AutoSize = true;
            this.lblBoxelCoordinates.Location = new System.Drawing.Point(7, 37);
            this.lblBoxelCoordinates.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBoxelCoordinates.Name = "lblBoxelCoordinates";
            this.lblBoxelCoordinates.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblBoxelCoordinates.Size = new System.Drawing.Size(103, 17);
            this.lblBoxelCoordinates.TabIndex = 15;
            this.lblBoxelCoordinates.Text = "Boxel Coordinates";
            // 
            // btnAddXRowBoxels
            // 
            this.btnAddXRowBoxels.Location = new System.Drawing.Point(541, 618);
            this.btnAddXRowBoxels.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnAddXRowBoxels.Name = "btnAddXRowBoxels";
            this.btnAddXRowBoxels.Size = new System.Drawing.Size(100, 31);
            this.btnAddXRowBoxels.TabIndex = 16;
            this.btnAddXRowBoxels.Text = "+";
            this.btnAddXRowBoxels.UseVisualStyleBackColor = true;
            this.btnAddXRowBoxels.Click += new System.EventHandler(this.btnAddXRowBoxels_Click);
            // 
            // btnAddZRowBoxels
            // 
            this.btnAddZRowBoxels.Location = new System.Drawing.Point(86, 636);
            this.btnAddZRowBoxels.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnAddZRowBoxels.Name = "btnAddZRowBoxels";
            this.btnAddZRowBoxels.Size = new System.Drawing.Size(100, 31);
            this.btnAddZRowBoxels.TabIndex = 17;
            this.btnAddZRowBoxels.Text = "+";
            this.btnAddZRowBoxels.UseVisualStyleBackColor = true;
            this.btnAddZRowBoxels.Click += new System.EventHandler(this.btnAddZRowBoxels_Click);
            // 
            // btnAddYRowBoxels
            // 
            this.btnAddYRowBoxels.Location = new System.Drawing.Point(706, 297);
            this.btnAddYRowBoxels.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnAddYRowBoxels.Name = "btnAddYRowBoxels";
            this.btnAddYRowBoxels.Size = new System.Drawing.Size(34, 84);
            this.btnAddYRowBoxels.TabIndex = 18;
            this.btnAddYRowBoxels.Text = "+";
            this.btnAddYRowBoxels.UseVisualStyleBackColor = true;
            this.btnAddYRowBoxels.Click += new System.EventHandler(this.btnAddYRowBoxels_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 83);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(129, 15);
            this.label4.TabIndex = 19;
            this.label4.Text = "Generate Systems from";
            // 
            // txtN2Start
            // 
            this.txtN2Start.Location = new System.Drawing.Point(171, 80);
            this.txtN2Start.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtN2Start.Name = "txtN2Start";
            this.txtN2Start.Size = new System.Drawing.Size(65, 23);
            this.txtN2Start.TabIndex = 20;
            // 
            // txtN2End
            // 
            this.txtN2End.Location = new System.Drawing.Point(273, 80);
            this.txtN2End.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtN2End.Name = "txtN2End";
            this.txtN2End.Size = new System.Drawing.Size(61, 23);
            this.txtN2End.TabIndex = 21;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(244, 83);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 15);
            this.label5.TabIndex = 22;
            this.label5.Text = "to";
            // 
            // btnN2Help
            // 
            this.btnN2Help.Location = new System.Drawing.Point(343, 80);
            this.btnN2Help.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnN2Help.Name = "btnN2Help";
            this.btnN2Help.Size = new System.Drawing.Size(33, 23);
            this.btnN2Help.TabIndex = 23;
            this.btnN2Help.Text = "?";
            this.btnN2Help.UseVisualStyleBackColor = true;
            this.btnN2Help.Click += new System.EventHandler(this.btnN2Help_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(7, 41);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(279, 20);
            this.lblStatus.TabIndex = 24;
            this.lblStatus.Text = "Status";
            // 
            // lblMasscode
            // 
            this.lblMasscode.AutoSize = true;
            this.lblMasscode.Location = new System.Drawing.Point(666, 482);
            this.lblMasscode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMasscode.Name = "lblMasscode";
            this.lblMasscode.Size = new System.Drawing.Size(72, 15);
            this.lblMasscode.TabIndex = 25;
            this.lblMasscode.Text = "Masscode: x";
            // 
            // btnMasscodeDec
            // 
            this.btnMasscodeDec.Location = new System.Drawing.Point(721, 501);
            this.btnMasscodeDec.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnMasscodeDec.Name = "btnMasscodeDec";
            this.btnMasscodeDec.Size = new System.Drawing.Size(33, 23);
            this.btnMasscodeDec.TabIndex = 26;
            this.btnMasscodeDec.Text = "v";
            this.btnMasscodeDec.UseVisualStyleBackColor = true;
            this.btnMasscodeDec.Click += new System.EventHandler(this.btnMasscodeDec_Click);
            // 
            // btnMasscodeInc
            // 
            this.btnMasscodeInc.Location = new System.Drawing.Point(721, 456);
            this.btnMasscodeInc.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnMasscodeInc.Name = "btnMasscodeInc";
            this.btnMasscodeInc.Size = new System.Drawing.Size(33, 23);
            this.btnMasscodeInc.TabIndex = 27;
            this.btnMasscodeInc.Text = "^";
            this.btnMasscodeInc.UseVisualStyleBackColor = true;
            this.btnMasscodeInc.Click += new System.EventHandler(this.btnMasscodeInc_Click);
            // 
            // lblSystemCount
            // 
            this.lblSystemCount.AutoSize = true;
            this.lblSystemCount.Location = new System.Drawing.Point(7, 19);
            this.lblSystemCount.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSystemCount.Name = "lblSystemCount";
            this.lblSystemCount.Size = new System.Drawing.Size(128, 15);
            this.lblSystemCount.TabIndex = 28;
            this.lblSystemCount.Text = "Systems in clipboard: 0";
            // 
            // btnJump
            // 
            this.btnJump.Location = new System.Drawing.Point(194, 23);
            this.btnJump.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.btnJump.Name = "btnJump";
            this.btnJump.Size = new System.Drawing.Size(47, 23);
            this.btnJump.TabIndex = 29;
            this.btnJump.Text = "Go";
            this.btnJump.UseVisualStyleBackColor = true;
            this.btnJump.Click += new System.EventHandler(this.btnJump_Click);
            // 
            // txtJumpTo
            // 
            this.txtJumpTo.Location = new System.Drawing.Point(7, 23);
            this.txtJumpTo.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.txtJumpTo.Name = "txtJumpTo";
            this.txtJumpTo.Size = new System.Drawing.Size(178, 23);
            this.txtJumpTo.TabIndex = 30;
            // 
            // lblJumpTo
            // 
            this.lblJumpTo.Location = new System.Drawing.Point(7, 50);
            this.lblJumpTo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblJumpTo.Name = "lblJumpTo";
            this.lblJumpTo.Size = new System.Drawing.Size(233, 28);
            this.lblJumpTo.TabIndex = 31;
            this.lblJumpTo.Text = "...";
            // 
            // gboxJumpTo
            // 
            this.gboxJumpTo.Controls.Add(this.lblJumpTo);
            this.gboxJumpTo.Controls.Add(this.btnJump);
            this.gboxJumpTo.Controls.Add(this.chkLiveUpdates);
            this.gboxJumpTo.Controls.Add(this.txtJumpTo);
            this.gboxJumpTo.Location = new System.Drawing.Point(838, 482);
            this.gboxJumpTo.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.gboxJumpTo.Name = "gboxJumpTo";
            this.gboxJumpTo.Padding = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.gboxJumpTo.Size = new System.Drawing.Size(414, 81);
            this.gboxJumpTo.TabIndex = 32;
            this.gboxJumpTo.TabStop = false;
            this.gboxJumpTo.Text = "Jump To";
            // 
            // chkLiveUpdates
            // 
            this.chkLiveUpdates.AutoSize = true;
            this.chkLiveUpdates.Checked = true;
            this.chkLiveUpdates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLiveUpdates.Location = new System.Drawing.Point(311, 50);
            this.chkLiveUpdates.Name = "chkLiveUpdates";
            this.chkLiveUpdates.Size = new System.Drawing.Size(93, 19);
            this.chkLiveUpdates.TabIndex = 33;
            this.chkLiveUpdates.Text = "Live Updates";
            this.chkLiveUpdates.UseVisualStyleBackColor = true;
            // 
            // btnAddContainingRecursive
            // 
            this.btnAddContainingRecursive.Location = new System.Drawing.Point(7, 245);
            this.btnAddContainingRecursive.Name = "btnAddContainingRecursive";
            this.btnAddContainingRecursive.Size = new System.Drawing.Size(26, 23);
            this.btnAddContainingRecursive.TabIndex = 34;
            this.btnAddContainingRecursive.Text = "#";
            this.btnAddContainingRecursive.UseVisualStyleBackColor = true;
            this.btnAddContainingRecursive.Click += new System.EventHandler(this.btnAddContainingRecursive_Click);
            // 
            // btnAddContainedRecursive
            // 
            this.btnAddContainedRecursive.Location = new System.Drawing.Point(7, 323);
            this.btnAddContainedRecursive.Name = "btnAddContainedRecursive";
            this.btnAddContainedRecursive.Size = new System.Drawing.Size(26, 23);
            this.btnAddContainedRecursive.TabIndex = 35;
            this.btnAddContainedRecursive.Text = "#";
            this.btnAddContainedRecursive.UseVisualStyleBackColor = true;
            this.btnAddContainedRecursive.Click += new System.EventHandler(this.btnAddContainedRecursive_Click);
            // 
            // lblCoordinates
            // 
            this.lblCoordinates.AutoSize = true;
            this.lblCoordinates.Location = new System.Drawing.Point(7, 54);
            this.lblCoordinates.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCoordinates.Name = "lblCoordinates";
            this.lblCoordinates.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblCoordinates.Size = new System.Drawing.Size(71, 17);
            this.lblCoordinates.TabIndex = 36;
            this.lblCoordinates.Text = "Coordinates";
            // 
            // lblSectorCoordinates
            // 
            this.lblSectorCoordinates.AutoSize = true;
            this.lblSectorCoordinates.Location = new System.Drawing.Point(7, 19);
            this.lblSectorCoordinates.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSectorCoordinates.Name = "lblSectorCoordinates";
            this.lblSectorCoordinates.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblSectorCoordinates.Size = new System.Drawing.Size(107, 17);
            this.lblSectorCoordinates.TabIndex = 37;
            this.lblSectorCoordinates.Text = "Sector Coordinates";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblSectorCoordinates);
            this.groupBox1.Controls.Add(this.lblBoxel);
            this.groupBox1.Controls.Add(this.lblCoordinates);
            this.groupBox1.Controls.Add(this.btnAddBoxel);
            this.groupBox1.Controls.Add(this.btnAddContainedRecursive);
            this.groupBox1.Controls.Add(this.lblDescCurrent);
            this.groupBox1.Controls.Add(this.btnAddContainingRecursive);
            this.groupBox1.Controls.Add(this.lblDescContaining);
            this.groupBox1.Controls.Add(this.btnAddContaining);
            this.groupBox1.Controls.Add(this.lblBoxelContaining);
            this.groupBox1.Controls.Add(this.lblDescContained);
            this.groupBox1.Controls.Add(this.btnAddContained);
            this.groupBox1.Controls.Add(this.lblBoxelsContained);
            this.groupBox1.Controls.Add(this.lblBoxelCoordinates);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnN2Help);
            this.groupBox1.Controls.Add(this.txtN2Start);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtN2End);
            this.groupBox1.Location = new System.Drawing.Point(838, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(414, 465);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Details";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblSystemCount);
            this.groupBox2.Controls.Add(this.btnClearClipboard);
            this.groupBox2.Controls.Add(this.lblStatus);
            this.groupBox2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.groupBox2.Location = new System.Drawing.Point(839, 568);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(413, 72);
            this.groupBox2.TabIndex = 39;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Clipboard";
            // 
            // BoxelExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1264, 681);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gboxJumpTo);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnMasscodeInc);
            this.Controls.Add(this.btnMasscodeDec);
            this.Controls.Add(this.lblMasscode);
            this.Controls.Add(this.btnAddYRowBoxels);
            this.Controls.Add(this.btnAddZRowBoxels);
            this.Controls.Add(this.btnAddXRowBoxels);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnYDown);
            this.Controls.Add(this.btnYUp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnZDown);
            this.Controls.Add(this.btnZUp);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnXup);
            this.Controls.Add(this.btnXdown);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 2, 4, 2);
            this.Name = "BoxelExplorer";
            this.Text = "EDJP Boxel Explorer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BoxelExplorer_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.BoxelExplorer_Shown);
            this.gboxJumpTo.ResumeLayout(false);
            this.gboxJumpTo.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnXdown;
        private System.Windows.Forms.Button btnXup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnZUp;
        private System.Windows.Forms.Button btnZDown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnYUp;
        private System.Windows.Forms.Button btnYDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnClearClipboard;
        private System.Windows.Forms.Label lblBoxel;
        private System.Windows.Forms.Button btnAddBoxel;
        private System.Windows.Forms.Label lblDescCurrent;
        private System.Windows.Forms.Label lblDescContaining;
        private System.Windows.Forms.Button btnAddContaining;
        private System.Windows.Forms.Label lblBoxelContaining;
        private System.Windows.Forms.Label lblDescContained;
        private System.Windows.Forms.Button btnAddContained;
        private System.Windows.Forms.Label lblBoxelsContained;
        private System.Windows.Forms.Label lblBoxelCoordinates;
        private System.Windows.Forms.Button btnAddXRowBoxels;
        private System.Windows.Forms.Button btnAddZRowBoxels;
        private System.Windows.Forms.Button btnAddYRowBoxels;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtN2Start;
        private System.Windows.Forms.TextBox txtN2End;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnN2Help;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblMasscode;
        private System.Windows.Forms.Button btnMasscodeDec;
        private System.Windows.Forms.Button btnMasscodeInc;
        private System.Windows.Forms.Label lblSystemCount;
        private System.Windows.Forms.Button btnJump;
        private System.Windows.Forms.TextBox txtJumpTo;
        private System.Windows.Forms.Label lblJumpTo;
        private System.Windows.Forms.GroupBox gboxJumpTo;
        private System.Windows.Forms.CheckBox chkLiveUpdates;
        private System.Windows.Forms.Button btnAddContainingRecursive;
        private System.Windows.Forms.Button btnAddContainedRecursive;
        private System.Windows.Forms.Label lblCoordinates;
        private System.Windows.Forms.Label lblSectorCoordinates;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
