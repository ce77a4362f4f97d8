namespace EliteDangerousJournalProcessor
{
  partial class FormELWList
  {
    private System.ComponentModel.IContainer components = null;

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
      components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      dataGridView1 = new System.Windows.Forms.DataGridView();
      Checkbox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      SystemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      PlanetID = new System.Windows.Forms.DataGridViewTextBoxColumn();
      SolDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
      FirstDiscoverer = new System.Windows.Forms.DataGridViewTextBoxColumn();
      Submitter = new System.Windows.Forms.DataGridViewTextBoxColumn();
      SystemStars = new System.Windows.Forms.DataGridViewTextBoxColumn();
      Ringed = new System.Windows.Forms.DataGridViewTextBoxColumn();
      IsMoon = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ELMParent = new System.Windows.Forms.DataGridViewTextBoxColumn();
      NumMoons = new System.Windows.Forms.DataGridViewTextBoxColumn();
      Notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ScreenshotURL = new System.Windows.Forms.DataGridViewTextBoxColumn();
      Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
      btnFindNew = new System.Windows.Forms.Button();
      btnToggleHidden = new System.Windows.Forms.Button();
      btnHideSelection = new System.Windows.Forms.Button();
      btnUnhideSelection = new System.Windows.Forms.Button();
      btnSelectAll = new System.Windows.Forms.Button();
      btnUnselectAll = new System.Windows.Forms.Button();
      lblELWCount = new System.Windows.Forms.Label();
      btnQuitSave = new System.Windows.Forms.Button();
      btnQuitNoSave = new System.Windows.Forms.Button();
      btnCopyExcel = new System.Windows.Forms.Button();
      btnCopyForum = new System.Windows.Forms.Button();
      btnCheckList = new System.Windows.Forms.Button();
      contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
      toolSelect = new System.Windows.Forms.ToolStripMenuItem();
      toolDeselect = new System.Windows.Forms.ToolStripMenuItem();
      ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
      contextMenuStrip1.SuspendLayout();
      SuspendLayout();
      // 
      // dataGridView1
      // 
      dataGridView1.AllowUserToAddRows = false;
      dataGridView1.AllowUserToDeleteRows = false;
      dataGridView1.AllowUserToResizeRows = false;
      dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Checkbox, SystemName, PlanetID, SolDistance, FirstDiscoverer, Submitter, SystemStars, Ringed, IsMoon, ELMParent, NumMoons, Notes, ScreenshotURL, Date });
      dataGridView1.Location = new System.Drawing.Point(18, 15);
      dataGridView1.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      dataGridView1.Name = "dataGridView1";
      dataGridView1.RowHeadersVisible = false;
      dataGridView1.RowHeadersWidth = 62;
      dataGridView1.RowTemplate.Height = 25;
      dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      dataGridView1.Size = new System.Drawing.Size(1575, 767);
      dataGridView1.TabIndex = 0;
      dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridView1_CellValueChanged);
      dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(dataGridView1_MouseClick);
      // 
      // Checkbox
      // 
      Checkbox.HeaderText = "";
      Checkbox.MinimumWidth = 8;
      Checkbox.Name = "Checkbox";
      Checkbox.Width = 30;
      // 
      // SystemName
      // 
      SystemName.DataPropertyName = "SystemName";
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Silver;
      SystemName.DefaultCellStyle = dataGridViewCellStyle1;
      SystemName.HeaderText = "System Name";
      SystemName.MinimumWidth = 8;
      SystemName.Name = "SystemName";
      SystemName.ReadOnly = true;
      SystemName.Width = 180;
      // 
      // PlanetID
      // 
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Silver;
      PlanetID.DefaultCellStyle = dataGridViewCellStyle2;
      PlanetID.HeaderText = "Planet ID";
      PlanetID.MinimumWidth = 8;
      PlanetID.Name = "PlanetID";
      PlanetID.ReadOnly = true;
      PlanetID.Width = 50;
      // 
      // SolDistance
      // 
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Silver;
      SolDistance.DefaultCellStyle = dataGridViewCellStyle3;
      SolDistance.HeaderText = "Dist. to Sol";
      SolDistance.MinimumWidth = 8;
      SolDistance.Name = "SolDistance";
      SolDistance.ReadOnly = true;
      SolDistance.Width = 65;
      // 
      // FirstDiscoverer
      // 
      FirstDiscoverer.HeaderText = "First Discoverer";
      FirstDiscoverer.MinimumWidth = 8;
      FirstDiscoverer.Name = "FirstDiscoverer";
      FirstDiscoverer.Width = 150;
      // 
      // Submitter
      // 
      Submitter.HeaderText = "Submitter";
      Submitter.MinimumWidth = 8;
      Submitter.Name = "Submitter";
      Submitter.Width = 150;
      // 
      // SystemStars
      // 
      SystemStars.HeaderText = "System Star Types";
      SystemStars.MinimumWidth = 8;
      SystemStars.Name = "SystemStars";
      SystemStars.Width = 180;
      // 
      // Ringed
      // 
      Ringed.HeaderText = "Ringed EL?";
      Ringed.MinimumWidth = 8;
      Ringed.Name = "Ringed";
      Ringed.Width = 50;
      // 
      // IsMoon
      // 
      IsMoon.HeaderText = "Moon EL?";
      IsMoon.MinimumWidth = 8;
      IsMoon.Name = "IsMoon";
      IsMoon.Width = 50;
      // 
      // ELMParent
      // 
      ELMParent.HeaderText = "ELM Parent?";
      ELMParent.MinimumWidth = 8;
      ELMParent.Name = "ELMParent";
      ELMParent.Width = 150;
      // 
      // NumMoons
      // 
      NumMoons.HeaderText = "Num moons";
      NumMoons.MinimumWidth = 8;
      NumMoons.Name = "NumMoons";
      NumMoons.Width = 50;
      // 
      // Notes
      // 
      Notes.HeaderText = "Notes";
      Notes.MinimumWidth = 8;
      Notes.Name = "Notes";
      Notes.Width = 180;
      // 
      // ScreenshotURL
      // 
      ScreenshotURL.HeaderText = "Screenshot URL";
      ScreenshotURL.MinimumWidth = 8;
      ScreenshotURL.Name = "ScreenshotURL";
      ScreenshotURL.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      ScreenshotURL.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      ScreenshotURL.Width = 140;
      // 
      // Date
      // 
      dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Silver;
      Date.DefaultCellStyle = dataGridViewCellStyle4;
      Date.HeaderText = "Discovery Date";
      Date.MinimumWidth = 8;
      Date.Name = "Date";
      Date.ReadOnly = true;
      Date.Width = 130;
      // 
      // btnFindNew
      // 
      btnFindNew.Location = new System.Drawing.Point(1228, 802);
      btnFindNew.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnFindNew.Name = "btnFindNew";
      btnFindNew.Size = new System.Drawing.Size(207, 64);
      btnFindNew.TabIndex = 1;
      btnFindNew.Text = "Find new entries";
      btnFindNew.UseVisualStyleBackColor = true;
      btnFindNew.Click += new System.EventHandler(btnFindNew_Click);
      // 
      // btnToggleHidden
      // 
      btnToggleHidden.Location = new System.Drawing.Point(302, 802);
      btnToggleHidden.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnToggleHidden.Name = "btnToggleHidden";
      btnToggleHidden.Size = new System.Drawing.Size(160, 30);
      btnToggleHidden.TabIndex = 2;
      btnToggleHidden.Text = "Show Hidden Entries";
      btnToggleHidden.UseVisualStyleBackColor = true;
      btnToggleHidden.Click += new System.EventHandler(btnToggleHidden_Click);
      // 
      // btnHideSelection
      // 
      btnHideSelection.Location = new System.Drawing.Point(151, 802);
      btnHideSelection.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnHideSelection.Name = "btnHideSelection";
      btnHideSelection.Size = new System.Drawing.Size(141, 30);
      btnHideSelection.TabIndex = 3;
      btnHideSelection.Text = "Hide Selected";
      btnHideSelection.UseVisualStyleBackColor = true;
      btnHideSelection.Click += new System.EventHandler(btnHideSelection_Click);
      // 
      // btnUnhideSelection
      // 
      btnUnhideSelection.Location = new System.Drawing.Point(151, 836);
      btnUnhideSelection.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnUnhideSelection.Name = "btnUnhideSelection";
      btnUnhideSelection.Size = new System.Drawing.Size(141, 30);
      btnUnhideSelection.TabIndex = 4;
      btnUnhideSelection.Text = "Unhide Selected";
      btnUnhideSelection.UseVisualStyleBackColor = true;
      btnUnhideSelection.Click += new System.EventHandler(btnUnhideSelection_Click);
      // 
      // btnSelectAll
      // 
      btnSelectAll.Location = new System.Drawing.Point(18, 802);
      btnSelectAll.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnSelectAll.Name = "btnSelectAll";
      btnSelectAll.Size = new System.Drawing.Size(123, 30);
      btnSelectAll.TabIndex = 5;
      btnSelectAll.Text = "Select All";
      btnSelectAll.UseVisualStyleBackColor = true;
      btnSelectAll.Click += new System.EventHandler(btnSelectAll_Click);
      // 
      // btnUnselectAll
      // 
      btnUnselectAll.Location = new System.Drawing.Point(18, 836);
      btnUnselectAll.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnUnselectAll.Name = "btnUnselectAll";
      btnUnselectAll.Size = new System.Drawing.Size(123, 30);
      btnUnselectAll.TabIndex = 6;
      btnUnselectAll.Text = "Unselect All";
      btnUnselectAll.UseVisualStyleBackColor = true;
      btnUnselectAll.Click += new System.EventHandler(btnUnselectAll_Click);
      // 
      // lblELWCount
      // 
      lblELWCount.AutoSize = true;
      lblELWCount.Location = new System.Drawing.Point(18, 785);
      lblELWCount.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
      lblELWCount.Name = "lblELWCount";
      lblELWCount.Size = new System.Drawing.Size(123, 15);
      lblELWCount.TabIndex = 7;
      lblELWCount.Text = "Showing 0 of 0 entries";
      // 
      // btnQuitSave
      // 
      btnQuitSave.Location = new System.Drawing.Point(1445, 836);
      btnQuitSave.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnQuitSave.Name = "btnQuitSave";
      btnQuitSave.Size = new System.Drawing.Size(148, 30);
      btnQuitSave.TabIndex = 8;
      btnQuitSave.Text = "Save and Quit";
      btnQuitSave.UseVisualStyleBackColor = true;
      btnQuitSave.Click += new System.EventHandler(btnQuitSave_Click);
      // 
      // btnQuitNoSave
      // 
      btnQuitNoSave.Location = new System.Drawing.Point(1445, 802);
      btnQuitNoSave.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnQuitNoSave.Name = "btnQuitNoSave";
      btnQuitNoSave.Size = new System.Drawing.Size(148, 30);
      btnQuitNoSave.TabIndex = 9;
      btnQuitNoSave.Text = "Quit without Save";
      btnQuitNoSave.UseVisualStyleBackColor = true;
      btnQuitNoSave.Click += new System.EventHandler(btnQuitNoSave_Click);
      // 
      // btnCopyExcel
      // 
      btnCopyExcel.Location = new System.Drawing.Point(472, 802);
      btnCopyExcel.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnCopyExcel.Name = "btnCopyExcel";
      btnCopyExcel.Size = new System.Drawing.Size(252, 30);
      btnCopyExcel.TabIndex = 10;
      btnCopyExcel.Text = "Copy Selected to Clipboard (Excel)";
      btnCopyExcel.UseVisualStyleBackColor = true;
      btnCopyExcel.Click += new System.EventHandler(btnCopyExcel_Click);
      // 
      // btnCopyForum
      // 
      btnCopyForum.Location = new System.Drawing.Point(472, 836);
      btnCopyForum.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnCopyForum.Name = "btnCopyForum";
      btnCopyForum.Size = new System.Drawing.Size(252, 30);
      btnCopyForum.TabIndex = 11;
      btnCopyForum.Text = "Copy Selected to Clipboard (Forum)";
      btnCopyForum.UseVisualStyleBackColor = true;
      btnCopyForum.Click += new System.EventHandler(btnCopyForum_Click);
      // 
      // btnCheckList
      // 
      btnCheckList.Location = new System.Drawing.Point(734, 802);
      btnCheckList.Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      btnCheckList.Name = "btnCheckList";
      btnCheckList.Size = new System.Drawing.Size(172, 30);
      btnCheckList.TabIndex = 12;
      btnCheckList.Text = "Check Selected against List";
      btnCheckList.UseVisualStyleBackColor = true;
      btnCheckList.Click += new System.EventHandler(btnCheckList_Click);
      // 
      // contextMenuStrip1
      // 
      contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
      contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolSelect, toolDeselect });
      contextMenuStrip1.Name = "contextMenuStrip1";
      contextMenuStrip1.Size = new System.Drawing.Size(155, 48);
      contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(contextMenuStrip1_ItemClicked);
      // 
      // toolSelect
      // 
      toolSelect.Name = "toolSelect";
      toolSelect.Size = new System.Drawing.Size(154, 22);
      toolSelect.Text = "Select row(s)";
      // 
      // toolDeselect
      // 
      toolDeselect.Name = "toolDeselect";
      toolDeselect.Size = new System.Drawing.Size(154, 22);
      toolDeselect.Text = "Deselect row(s)";
      // 
      // FormELWList
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      ClientSize = new System.Drawing.Size(1610, 873);
      Controls.Add(btnCheckList);
      Controls.Add(btnCopyForum);
      Controls.Add(btnCopyExcel);
      Controls.Add(btnQuitNoSave);
      Controls.Add(btnQuitSave);
      Controls.Add(lblELWCount);
      Controls.Add(btnUnselectAll);
      Controls.Add(btnSelectAll);
      Controls.Add(btnUnhideSelection);
      Controls.Add(btnHideSelection);
      Controls.Add(btnToggleHidden);
      Controls.Add(btnFindNew);
      Controls.Add(dataGridView1);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      Margin = new System.Windows.Forms.Padding(5, 2, 5, 2);
      Name = "FormELWList";
      Text = "ELW List";
      FormClosing += new System.Windows.Forms.FormClosingEventHandler(FormELWList_FormClosing);
      Load += new System.EventHandler(FormELWList_Load);
      ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
      contextMenuStrip1.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }

    private System.Windows.Forms.DataGridView dataGridView1;
    private System.Windows.Forms.Button btnFindNew;
    private System.Windows.Forms.Button btnToggleHidden;
    private System.Windows.Forms.Button btnHideSelection;
    private System.Windows.Forms.Button btnUnhideSelection;
    private System.Windows.Forms.Button btnSelectAll;
    private System.Windows.Forms.Button btnUnselectAll;
    private System.Windows.Forms.DataGridViewCheckBoxColumn Checkbox;
    private System.Windows.Forms.DataGridViewTextBoxColumn SystemName;
    private System.Windows.Forms.DataGridViewTextBoxColumn PlanetID;
    private System.Windows.Forms.DataGridViewTextBoxColumn SolDistance;
    private System.Windows.Forms.DataGridViewTextBoxColumn FirstDiscoverer;
    private System.Windows.Forms.DataGridViewTextBoxColumn Submitter;
    private System.Windows.Forms.DataGridViewTextBoxColumn SystemStars;
    private System.Windows.Forms.DataGridViewTextBoxColumn Ringed;
    private System.Windows.Forms.DataGridViewTextBoxColumn IsMoon;
    private System.Windows.Forms.DataGridViewTextBoxColumn ELMParent;
    private System.Windows.Forms.DataGridViewTextBoxColumn NumMoons;
    private System.Windows.Forms.DataGridViewTextBoxColumn Notes;
    private System.Windows.Forms.DataGridViewTextBoxColumn ScreenshotURL;
    private System.Windows.Forms.DataGridViewTextBoxColumn Date;
    private System.Windows.Forms.Label lblELWCount;
    private System.Windows.Forms.Button btnQuitSave;
    private System.Windows.Forms.Button btnQuitNoSave;
    private System.Windows.Forms.Button btnCopyExcel;
    private System.Windows.Forms.Button btnCopyForum;
    private System.Windows.Forms.Button btnCheckList;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem toolSelect;
    private System.Windows.Forms.ToolStripMenuItem toolDeselect;
  }
}
