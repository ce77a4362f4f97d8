namespace EliteDangerousJournalProcessor
{
    partial class FormELWRarity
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            gboxFetchSystem = new System.Windows.Forms.GroupBox();
            btnCurrent = new System.Windows.Forms.Button();
            btnSubmit = new System.Windows.Forms.Button();
            lblSystem = new System.Windows.Forms.Label();
            txtSystem = new System.Windows.Forms.TextBox();
            dataGridView1 = new System.Windows.Forms.DataGridView();
            SystemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Body = new System.Windows.Forms.DataGridViewTextBoxColumn();
            LoneELW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            NumELW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            IsELM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ELWParent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            NumTopLevelParents = new System.Windows.Forms.DataGridViewTextBoxColumn();
            NumMoons = new System.Windows.Forms.DataGridViewTextBoxColumn();
            MainStar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            IsCatalogue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            IsRinged = new System.Windows.Forms.DataGridViewTextBoxColumn();
            IsTrojan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Score = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Rank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lblDate = new System.Windows.Forms.Label();
            gboxFetchSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            // 
            // gboxFetchSystem
            // 
            gboxFetchSystem.Controls.Add(btnCurrent);
            gboxFetchSystem.Controls.Add(btnSubmit);
            gboxFetchSystem.Controls.Add(lblSystem);
            gboxFetchSystem.Controls.Add(txtSystem);
            gboxFetchSystem.Location = new System.Drawing.Point(24, 15);
            gboxFetchSystem.Margin = new System.Windows.Forms.Padding(6);
            gboxFetchSystem.Name = "gboxFetchSystem";
            gboxFetchSystem.Padding = new System.Windows.Forms.Padding(6);
            gboxFetchSystem.Size = new System.Drawing.Size(800, 62);
            gboxFetchSystem.TabIndex = 1;
            gboxFetchSystem.TabStop = false;
            gboxFetchSystem.Text = "EDSM System";
            // 
            // btnCurrent
            // 
            btnCurrent.Location = new System.Drawing.Point(631, 24);
            btnCurrent.Name = "btnCurrent";
            btnCurrent.Size = new System.Drawing.Size(150, 23);
            btnCurrent.TabIndex = 3;
            btnCurrent.Text = "Use Current System";
            btnCurrent.UseVisualStyleBackColor = true;
            btnCurrent.Click += btnCurrent_Click;
            // 
            // btnSubmit
            // 
            btnSubmit.Location = new System.Drawing.Point(422, 25);
            btnSubmit.Name = "btnSubmit";
            btnSubmit.Size = new System.Drawing.Size(149, 23);
            btnSubmit.TabIndex = 3;
            btnSubmit.Text = "Check System";
            btnSubmit.UseVisualStyleBackColor = true;
            btnSubmit.Click += btnSubmit_Click;
            // 
            // lblSystem
            // 
            lblSystem.AutoSize = true;
            lblSystem.Location = new System.Drawing.Point(7, 28);
            lblSystem.Name = "lblSystem";
            lblSystem.Size = new System.Drawing.Size(48, 15);
            lblSystem.TabIndex = 1;
            lblSystem.Text = "System:";
            // 
            // txtSystem
            // 
            txtSystem.Location = new System.Drawing.Point(66, 25);
            txtSystem.Margin = new System.Windows.Forms.Padding(6);
            txtSystem.Name = "txtSystem";
            txtSystem.Size = new System.Drawing.Size(347, 23);
            txtSystem.TabIndex = 0;
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.ColumnHeadersHeight = 46;
            dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { SystemName, Body, LoneELW, NumELW, IsELM, ELWParent, NumTopLevelParents, NumMoons, MainStar, IsCatalogue, IsRinged, IsTrojan, Score, Rank });
            dataGridView1.Location = new System.Drawing.Point(24, 86);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.RowTemplate.Height = 25;
            dataGridView1.ShowEditingIcon = false;
            dataGridView1.Size = new System.Drawing.Size(800, 168);
            dataGridView1.TabIndex = 3;
            // 
            // SystemName
            // 
            SystemName.FillWeight = 140F;
            SystemName.HeaderText = "System";
            SystemName.Name = "SystemName";
            SystemName.ReadOnly = true;
            // 
            // Body
            // 
            Body.FillWeight = 50F;
            Body.HeaderText = "Body";
            Body.Name = "Body";
            Body.ReadOnly = true;
            // 
            // LoneELW
            // 
            LoneELW.FillWeight = 35F;
            LoneELW.HeaderText = "Lone ELW";
            LoneELW.Name = "LoneELW";
            LoneELW.ReadOnly = true;
            // 
            // NumELW
            // 
            NumELW.FillWeight = 35F;
            NumELW.HeaderText = "No. ELW";
            NumELW.Name = "NumELW";
            NumELW.ReadOnly = true;
            // 
            // IsELM
            // 
            IsELM.FillWeight = 40F;
            IsELM.HeaderText = "Is ELM?";
            IsELM.Name = "IsELM";
            IsELM.ReadOnly = true;
            // 
            // ELWParent
            // 
            ELWParent.FillWeight = 95F;
            ELWParent.HeaderText = "Parent";
            ELWParent.Name = "ELWParent";
            ELWParent.ReadOnly = true;
            // 
            // NumTopLevelParents
            // 
            NumTopLevelParents.FillWeight = 65F;
            NumTopLevelParents.HeaderText = "No. Star Parents";
            NumTopLevelParents.Name = "NumTopLevelParents";
            NumTopLevelParents.ReadOnly = true;
            // 
            // NumMoons
            // 
            NumMoons.FillWeight = 45F;
            NumMoons.HeaderText = "No. Moons";
            NumMoons.Name = "NumMoons";
            NumMoons.ReadOnly = true;
            // 
            // MainStar
            // 
            MainStar.FillWeight = 50F;
            MainStar.HeaderText = "Main Star";
            MainStar.Name = "MainStar";
            MainStar.ReadOnly = true;
            // 
            // IsCatalogue
            // 
            IsCatalogue.FillWeight = 35F;
            IsCatalogue.HeaderText = "Is HA?";
            IsCatalogue.Name = "IsCatalogue";
            IsCatalogue.ReadOnly = true;
            // 
            // IsRinged
            // 
            IsRinged.FillWeight = 40F;
            IsRinged.HeaderText = "Has Ring?";
            IsRinged.Name = "IsRinged";
            IsRinged.ReadOnly = true;
            // 
            // IsTrojan
            // 
            IsTrojan.FillWeight = 45F;
            IsTrojan.HeaderText = "Is Trojan?";
            IsTrojan.Name = "IsTrojan";
            IsTrojan.ReadOnly = true;
            // 
            // Score
            // 
            Score.FillWeight = 45F;
            Score.HeaderText = "Score";
            Score.Name = "Score";
            Score.ReadOnly = true;
            // 
            // Rank
            // 
            Rank.FillWeight = 60F;
            Rank.HeaderText = "Rank";
            Rank.Name = "Rank";
            Rank.ReadOnly = true;
            // 
            // lblDate
            // 
            lblDate.AutoSize = true;
            lblDate.Location = new System.Drawing.Point(24, 265);
            lblDate.Name = "lblDate";
            lblDate.Size = new System.Drawing.Size(91, 15);
            lblDate.TabIndex = 4;
            lblDate.Text = "Data Generated:";
            // 
            // FormELWRarity
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(851, 289);
            Controls.Add(lblDate);
            Controls.Add(dataGridView1);
            Controls.Add(gboxFetchSystem);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            Margin = new System.Windows.Forms.Padding(6);
            MaximizeBox = false;
            Name = "FormELWRarity";
            Text = "ELW Rarity Checker";
            FormClosing += FormELWRarity_FormClosing;
            Load += FormELWRarity_Load;
            gboxFetchSystem.ResumeLayout(false);
            gboxFetchSystem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox gboxFetchSystem;
        private System.Windows.Forms.TextBox txtSystem;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Label lblSystem;
        private System.Windows.Forms.Button btnCurrent;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn SystemName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Body;
        private System.Windows.Forms.DataGridViewTextBoxColumn LoneELW;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumELW;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsELM;
        private System.Windows.Forms.DataGridViewTextBoxColumn ELWParent;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumTopLevelParents;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumMoons;
        private System.Windows.Forms.DataGridViewTextBoxColumn MainStar;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsCatalogue;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsRinged;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsTrojan;
        private System.Windows.Forms.DataGridViewTextBoxColumn Score;
        private System.Windows.Forms.DataGridViewTextBoxColumn Rank;
    }
}
