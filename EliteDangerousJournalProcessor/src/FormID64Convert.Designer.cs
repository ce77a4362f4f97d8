using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    partial class FormID64Convert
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
            txtID64_1 = new TextBox();
            label1 = new Label();
            label2 = new Label();
            txtID64_2 = new TextBox();
            label3 = new Label();
            txtID64_3 = new TextBox();
            label4 = new Label();
            txtID64_4 = new TextBox();
            label5 = new Label();
            txtID64_5 = new TextBox();
            txtPGName_1 = new TextBox();
            label6 = new Label();
            label7 = new Label();
            txtPGName_2 = new TextBox();
            label8 = new Label();
            txtPGName_3 = new TextBox();
            label9 = new Label();
            txtPGName_4 = new TextBox();
            label10 = new Label();
            txtPGName_5 = new TextBox();
            btnQuit = new Button();
            btnConvert = new Button();
            SuspendLayout();
            // 
            // txtID64_1
            // 
            txtID64_1.Location = new System.Drawing.Point(48, 12);
            txtID64_1.Name = "txtID64_1";
            txtID64_1.Size = new System.Drawing.Size(241, 23);
            txtID64_1.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(30, 15);
            label1.TabIndex = 1;
            label1.Text = "ID64";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 44);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(30, 15);
            label2.TabIndex = 3;
            label2.Text = "ID64";
            // 
            // txtID64_2
            // 
            txtID64_2.Location = new System.Drawing.Point(48, 41);
            txtID64_2.Name = "txtID64_2";
            txtID64_2.Size = new System.Drawing.Size(241, 23);
            txtID64_2.TabIndex = 2;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 73);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(30, 15);
            label3.TabIndex = 5;
            label3.Text = "ID64";
            // 
            // txtID64_3
            // 
            txtID64_3.Location = new System.Drawing.Point(48, 70);
            txtID64_3.Name = "txtID64_3";
            txtID64_3.Size = new System.Drawing.Size(241, 23);
            txtID64_3.TabIndex = 4;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(12, 102);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(30, 15);
            label4.TabIndex = 7;
            label4.Text = "ID64";
            // 
            // txtID64_4
            // 
            txtID64_4.Location = new System.Drawing.Point(48, 99);
            txtID64_4.Name = "txtID64_4";
            txtID64_4.Size = new System.Drawing.Size(241, 23);
            txtID64_4.TabIndex = 6;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(12, 131);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(30, 15);
            label5.TabIndex = 9;
            label5.Text = "ID64";
            // 
            // txtID64_5
            // 
            txtID64_5.Location = new System.Drawing.Point(48, 128);
            txtID64_5.Name = "txtID64_5";
            txtID64_5.Size = new System.Drawing.Size(241, 23);
            txtID64_5.TabIndex = 8;
            // 
            // txtPGName_1
            // 
            txtPGName_1.Location = new System.Drawing.Point(418, 12);
            txtPGName_1.Name = "txtPGName_1";
            txtPGName_1.ReadOnly = true;
            txtPGName_1.Size = new System.Drawing.Size(229, 23);
            txtPGName_1.TabIndex = 10;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(322, 15);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(90, 15);
            label6.TabIndex = 11;
            label6.Text = "Proc Gen Name";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(322, 44);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(90, 15);
            label7.TabIndex = 13;
            label7.Text = "Proc Gen Name";
            // 
            // txtPGName_2
            // 
            txtPGName_2.Location = new System.Drawing.Point(418, 41);
            txtPGName_2.Name = "txtPGName_2";
            txtPGName_2.ReadOnly = true;
            txtPGName_2.Size = new System.Drawing.Size(229, 23);
            txtPGName_2.TabIndex = 12;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(322, 73);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(90, 15);
            label8.TabIndex = 15;
            label8.Text = "Proc Gen Name";
            // 
            // txtPGName_3
            // 
            txtPGName_3.Location = new System.Drawing.Point(418, 70);
            txtPGName_3.Name = "txtPGName_3";
            txtPGName_3.ReadOnly = true;
            txtPGName_3.Size = new System.Drawing.Size(229, 23);
            txtPGName_3.TabIndex = 14;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(322, 102);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(90, 15);
            label9.TabIndex = 17;
            label9.Text = "Proc Gen Name";
            // 
            // txtPGName_4
            // 
            txtPGName_4.Location = new System.Drawing.Point(418, 99);
            txtPGName_4.Name = "txtPGName_4";
            txtPGName_4.ReadOnly = true;
            txtPGName_4.Size = new System.Drawing.Size(229, 23);
            txtPGName_4.TabIndex = 16;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(322, 131);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(90, 15);
            label10.TabIndex = 19;
            label10.Text = "Proc Gen Name";
            // 
            // txtPGName_5
            // 
            txtPGName_5.Location = new System.Drawing.Point(418, 128);
            txtPGName_5.Name = "txtPGName_5";
            txtPGName_5.ReadOnly = true;
            txtPGName_5.Size = new System.Drawing.Size(229, 23);
            txtPGName_5.TabIndex = 18;
            // 
            // btnQuit
            // 
            btnQuit.Location = new System.Drawing.Point(561, 157);
            btnQuit.Name = "btnQuit";
            btnQuit.Size = new System.Drawing.Size(86, 29);
            btnQuit.TabIndex = 20;
            btnQuit.Text = "Quit";
            btnQuit.UseVisualStyleBackColor = true;
            btnQuit.Click += btnQuit_Click;
            // 
            // btnConvert
            // 
            btnConvert.Location = new System.Drawing.Point(418, 157);
            btnConvert.Name = "btnConvert";
            btnConvert.Size = new System.Drawing.Size(137, 29);
            btnConvert.TabIndex = 21;
            btnConvert.Text = "Convert";
            btnConvert.UseVisualStyleBackColor = true;
            btnConvert.Click += btnConvert_Click;
            // 
            // FormID64Convert
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(659, 199);
            Controls.Add(btnConvert);
            Controls.Add(btnQuit);
            Controls.Add(label10);
            Controls.Add(txtPGName_5);
            Controls.Add(label9);
            Controls.Add(txtPGName_4);
            Controls.Add(label8);
            Controls.Add(txtPGName_3);
            Controls.Add(label7);
            Controls.Add(txtPGName_2);
            Controls.Add(label6);
            Controls.Add(txtPGName_1);
            Controls.Add(label5);
            Controls.Add(txtID64_5);
            Controls.Add(label4);
            Controls.Add(txtID64_4);
            Controls.Add(label3);
            Controls.Add(txtID64_3);
            Controls.Add(label2);
            Controls.Add(txtID64_2);
            Controls.Add(label1);
            Controls.Add(txtID64_1);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Name = "FormID64Convert";
            Text = "Convert ID64 to ProcGen Name";
            FormClosing += FormID64Convert_FormClosing;
            Load += FormID64Convert_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private TextBox txtID64_1;
        private Label label1;
        private Label label2;
        private TextBox txtID64_2;
        private Label label3;
        private TextBox txtID64_3;
        private Label label4;
        private TextBox txtID64_4;
        private Label label5;
        private TextBox txtID64_5;
        private TextBox txtPGName_1;
        private Label label6;
        private Label label7;
        private TextBox txtPGName_2;
        private Label label8;
        private TextBox txtPGName_3;
        private Label label9;
        private TextBox txtPGName_4;
        private Label label10;
        private TextBox txtPGName_5;
        private Button btnQuit;
        private Button btnConvert;

    }
}
