namespace EliteDangerousJournalProcessor
{
    partial class FormNearestCarriers
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DataGridView dataGridView1;
        private Button btnClose;
        private Label lblImportant;
        private DataGridViewTextBoxColumn Order;
        private DataGridViewTextBoxColumn SystemX;
        private DataGridViewTextBoxColumn Distance;
        private DataGridViewTextBoxColumn Affiliation;
        private DataGridViewTextBoxColumn CarrierName;
        private Label lblWarning;
        private Label lblMessage;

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
            dataGridView1 = new DataGridView();
            Order = new DataGridViewTextBoxColumn();
            SystemX = new DataGridViewTextBoxColumn();
            Distance = new DataGridViewTextBoxColumn();
            Affiliation = new DataGridViewTextBoxColumn();
            CarrierName = new DataGridViewTextBoxColumn();
            lblImportant = new Label();
            lblWarning = new Label();
            lblMessage = new Label();
            btnClose = new Button();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Order, SystemX, Distance, Affiliation, CarrierName });
            dataGridView1.Location = new Point(12, 93);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.RowTemplate.Height = 25;
            dataGridView1.Size = new Size(853, 368);
            dataGridView1.TabIndex = 1;
            dataGridView1.CellContentDoubleClick += dataGridView1_CellContentDoubleClick;
            // 
            // Order
            // 
            Order.FillWeight = 40F;
            Order.HeaderText = "#";
            Order.Name = "Order";
            Order.ReadOnly = true;
            Order.Width = 40;
            // 
            // SystemX
            // 
            SystemX.HeaderText = "System";
            SystemX.Name = "SystemX";
            SystemX.ReadOnly = true;
            SystemX.Width = 200;
            // 
            // Distance
            // 
            Distance.HeaderText = "Distance (LY)";
            Distance.Name = "Distance";
            Distance.ReadOnly = true;
            Distance.Width = 80;
            // 
            // Affiliation
            // 
            Affiliation.HeaderText = "Affiliation";
            Affiliation.Name = "Affiliation";
            Affiliation.ReadOnly = true;
            Affiliation.Width = 70;
            // 
            // CarrierName
            // 
            CarrierName.HeaderText = "Carrier Name";
            CarrierName.Name = "CarrierName";
            CarrierName.ReadOnly = true;
            CarrierName.Width = 400;
            // 
            // lblImportant
            // 
            lblImportant.AutoSize = true;
            lblImportant.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point);
            lblImportant.Location = new Point(12, 9);
            lblImportant.Name = "lblImportant";
            lblImportant.Size = new Size(129, 21);
            lblImportant.TabIndex = 2;
            lblImportant.Text = "*** Important ***";
            // 
            // lblWarning
            // 
            lblWarning.Location = new Point(12, 40);
            lblWarning.Name = "lblWarning";
            lblWarning.Size = new Size(850, 50);
            lblWarning.TabIndex = 3;
            lblWarning.Text = "warning text";
            lblWarning.Visible = false;
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.Location = new Point(12, 464);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(62, 15);
            lblMessage.TabIndex = 4;
            lblMessage.Text = "Fetching...";
            // 
            // btnClose
            // 
            btnClose.Location = new Point(771, 464);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(95, 30);
            btnClose.TabIndex = 5;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // FormNearestCarriers
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(878, 497);
            Controls.Add(btnClose);
            Controls.Add(lblMessage);
            Controls.Add(lblWarning);
            Controls.Add(lblImportant);
            Controls.Add(dataGridView1);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Name = "FormNearestCarriers";
            Text = "Nearest IGAU and DSSA Carriers";
            FormClosing += FormNearestCarriers_FormClosing;
            Load += FormNearestCarriers_Load;
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
