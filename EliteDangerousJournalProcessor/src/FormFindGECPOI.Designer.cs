namespace EliteDangerousJournalProcessor
{
    partial class FormFindGECPOI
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
            btnGo = new Button();
            groupBox1 = new GroupBox();
            label4 = new Label();
            label3 = new Label();
            chkRareOnly = new CheckBox();
            cboxCategory = new ComboBox();
            cboxMinCurationScore = new ComboBox();
            cboxMinRating = new ComboBox();
            label2 = new Label();
            label1 = new Label();
            cboxMinAverageStars = new ComboBox();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // btnGo
            // 
            btnGo.Location = new Point(355, 145);
            btnGo.Name = "btnGo";
            btnGo.Size = new Size(90, 23);
            btnGo.TabIndex = 0;
            btnGo.Text = "Go";
            btnGo.UseVisualStyleBackColor = true;
            btnGo.Click += btnGo_Click;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(btnGo);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(chkRareOnly);
            groupBox1.Controls.Add(cboxCategory);
            groupBox1.Controls.Add(cboxMinCurationScore);
            groupBox1.Controls.Add(cboxMinRating);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(cboxMinAverageStars);
            groupBox1.Location = new Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(451, 174);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Search Options";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(6, 25);
            label4.Name = "label4";
            label4.Size = new Size(58, 15);
            label4.TabIndex = 8;
            label4.Text = "Category:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(6, 83);
            label3.Name = "label3";
            label3.Size = new Size(100, 15);
            label3.TabIndex = 6;
            label3.Text = "Minimum Rating:";
            // 
            // chkRareOnly
            // 
            chkRareOnly.Location = new Point(6, 138);
            chkRareOnly.Name = "chkRareOnly";
            chkRareOnly.Size = new Size(200, 19);
            chkRareOnly.TabIndex = 0;
            chkRareOnly.Text = "Only POIs marked Rare";
            chkRareOnly.UseVisualStyleBackColor = true;
            // 
            // cboxCategory
            // 
            cboxCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxCategory.FormattingEnabled = true;
            cboxCategory.Location = new Point(162, 22);
            cboxCategory.Name = "cboxCategory";
            cboxCategory.Size = new Size(278, 23);
            cboxCategory.TabIndex = 7;
            // 
            // cboxMinCurationScore
            // 
            cboxMinCurationScore.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxMinCurationScore.Enabled = false;
            cboxMinCurationScore.FormattingEnabled = true;
            cboxMinCurationScore.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
            cboxMinCurationScore.Location = new Point(162, 51);
            cboxMinCurationScore.Name = "cboxMinCurationScore";
            cboxMinCurationScore.Size = new Size(72, 23);
            cboxMinCurationScore.TabIndex = 2;
            // 
            // cboxMinRating
            // 
            cboxMinRating.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxMinRating.FormattingEnabled = true;
            cboxMinRating.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
            cboxMinRating.Location = new Point(162, 80);
            cboxMinRating.Name = "cboxMinRating";
            cboxMinRating.Size = new Size(72, 23);
            cboxMinRating.TabIndex = 5;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(6, 112);
            label2.Name = "label2";
            label2.Size = new Size(137, 15);
            label2.TabIndex = 3;
            label2.Text = "Minimum Average Stars:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 54);
            label1.Name = "label1";
            label1.Size = new Size(141, 15);
            label1.TabIndex = 1;
            label1.Text = "Minimum curation score:";
            // 
            // cboxMinAverageStars
            // 
            cboxMinAverageStars.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxMinAverageStars.FormattingEnabled = true;
            cboxMinAverageStars.Items.AddRange(new object[] { "0", "1", "2", "3", "4" });
            cboxMinAverageStars.Location = new Point(162, 109);
            cboxMinAverageStars.Name = "cboxMinAverageStars";
            cboxMinAverageStars.Size = new Size(72, 23);
            cboxMinAverageStars.TabIndex = 4;
            // 
            // FormFindGECPOI
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(469, 192);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Name = "FormFindGECPOI";
            Text = "Find GEC Point Of Interest";
            FormClosing += FormFindGECPOI_FormClosing;
            Load += FormFindGECPOI_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private Button btnGo;
        private GroupBox groupBox1;
        private ComboBox cboxMinAverageStars;
        private Label label2;
        private ComboBox cboxMinCurationScore;
        private Label label1;
        private CheckBox chkRareOnly;
        private Label label3;
        private ComboBox cboxMinRating;
        private Label label4;
        private ComboBox cboxCategory;
    }
}
