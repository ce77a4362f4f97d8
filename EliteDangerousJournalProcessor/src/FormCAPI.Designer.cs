namespace EliteDangerousJournalProcessor
{
    partial class FormCAPI
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnGetVSC = new Button();
            lblToken = new Label();
            btnDo = new Button();
            btnClose = new Button();
            button1 = new Button();
            SuspendLayout();
            // 
            // btnGetVSC
            // 
            btnGetVSC.Location = new Point(12, 55);
            btnGetVSC.Name = "btnGetVSC";
            btnGetVSC.Size = new Size(166, 38);
            btnGetVSC.TabIndex = 0;
            btnGetVSC.Text = "Login";
            btnGetVSC.UseVisualStyleBackColor = true;
            btnGetVSC.Click += btnGetVSC_Click;
            // 
            // lblToken
            // 
            lblToken.AutoSize = true;
            lblToken.Location = new Point(12, 9);
            lblToken.Name = "lblToken";
            lblToken.Size = new Size(67, 25);
            lblToken.TabIndex = 1;
            lblToken.Text = "Token: ";
            // 
            // btnDo
            // 
            btnDo.Enabled = false;
            btnDo.Location = new Point(184, 55);
            btnDo.Name = "btnDo";
            btnDo.Size = new Size(149, 38);
            btnDo.TabIndex = 2;
            btnDo.Text = "Download";
            btnDo.UseVisualStyleBackColor = true;
            btnDo.Click += btnDo_Click;
            // 
            // btnClose
            // 
            btnClose.Location = new Point(339, 55);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(149, 38);
            btnClose.TabIndex = 3;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // button1
            // 
            button1.Enabled = false;
            button1.Location = new Point(184, 99);
            button1.Name = "button1";
            button1.Size = new Size(149, 38);
            button1.TabIndex = 4;
            button1.Text = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Visible = false;
            button1.Click += button1_Click;
            // 
            // FormCAPI
            // 
            AutoScaleDimensions = new SizeF(10F, 25F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(520, 163);
            Controls.Add(button1);
            Controls.Add(btnClose);
            Controls.Add(btnDo);
            Controls.Add(lblToken);
            Controls.Add(btnGetVSC);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCAPI";
            Text = "Download Visited Star Cache";
            Load += FormCAPI_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion   

        private Button btnGetVSC;
        private Label lblToken;
        private Button btnDo;
        private Button btnClose;
        private Button button1;
    }
}
