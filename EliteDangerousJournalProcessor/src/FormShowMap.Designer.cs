using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    partial class FormShowMap
    {
        private System.ComponentModel.IContainer? components = null;
        private Button btnSave;
        private Button btnClose;
        private SaveFileDialog saveFileDialog1;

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
            btnSave = new Button();
            btnClose = new Button();
            saveFileDialog1 = new SaveFileDialog();
            SuspendLayout();
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Top;
            btnSave.Location = new System.Drawing.Point(349, 12);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(73, 30);
            btnSave.TabIndex = 0;
            btnSave.Text = "Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            // 
            // btnClose
            // 
            btnClose.Anchor = AnchorStyles.Top;
            btnClose.Location = new System.Drawing.Point(428, 12);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(73, 30);
            btnClose.TabIndex = 1;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.DefaultExt = "png";
            saveFileDialog1.FileName = "edjp_map";
            saveFileDialog1.Filter = "PNG Files|*.png|All Files|*.*";
            saveFileDialog1.RestoreDirectory = true;
            // 
            // FormShowMap
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImageLayout = ImageLayout.Zoom;
            ClientSize = new System.Drawing.Size(875, 691);
            Controls.Add(btnClose);
            Controls.Add(btnSave);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "FormShowMap";
            FormClosing += FormShowMap_FormClosing;
            Load += FormShowMap_Load;
            ResizeBegin += FormShowMap_ResizeBegin;
            ResizeEnd += FormShowMap_ResizeEnd;
            MouseDown += FormShowMap_MouseDown;
            ResumeLayout(false);
        }
    }
}
