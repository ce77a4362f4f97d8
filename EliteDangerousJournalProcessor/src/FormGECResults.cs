/*
 * Shows EDAstro points of interest in a read-only grid, one row per POI up to a fixed cap, with a
 * label giving how many were found and shown. On load it restores the saved window position,
 * stretches the designer column widths to fill the grid, scales header and row heights for the
 * screen DPI, then fills the rows. Clicking an https link in the URL column opens it in the
 * default browser, and double-clicking a cell copies its text to the clipboard through the core.
 */
using EDJPLib.EDAstro;
using EliteDangerousJournalProcessor.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    public class FormGECResults : Form
    {
        /// <summary>
        /// Only the first 25 POIs in list order are added to the grid; the rest are counted but not
        /// shown.
        /// </summary>
        private const int MAX_RESULTS = 25;
        private List<EDAstroPOI> pois;
        private Core core;

        private IContainer components;
        private DataGridView dataGridView1;
        private Label lblResults;
        private Label lblMessage;
        private DataGridViewTextBoxColumn SystemX;
        private DataGridViewTextBoxColumn Distance;
        private DataGridViewTextBoxColumn Description;
        private DataGridViewTextBoxColumn Category;
        private DataGridViewTextBoxColumn Rating;
        private DataGridViewTextBoxColumn Curation;
        private DataGridViewTextBoxColumn AvgStars;
        private DataGridViewCheckBoxColumn Rare;
        private DataGridViewLinkColumn URL;

        public FormGECResults()
        {
            InitializeComponent();
        }

        public FormGECResults(Core theCore, List<EDAstroPOI> thePOIs)
        {
            InitializeComponent();

            pois = thePOIs;
            core = theCore;

            Icon = Resources.edjp_icon_64a;
        }

        private void FormGECResults_Load(object sender, EventArgs e)
        {
            int count;

            if (Settings.Default.FormGECResultsPosition.X != 0 || Settings.Default.FormGECResultsPosition.Y != 0)
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormGECResultsPosition;
                }
            }

            //Initialise dataGridView1
            dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridView1.ScrollBars = ScrollBars.Vertical;

            // Get sum of all column widths
            double totalColWidth = 0;
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                totalColWidth += col.Width;
            }

            //Loop through each column and set it's width as a percentage of the data grid view width
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                // Each column keeps its share of the designer total: the widths sum to 1075, so
                // with a grid width of 1144 and a 17 pixel scroll bar the target is 1125, and the
                // 200 pixel System column becomes 200 * 1125 / 1075, about 209. The int cast
                // truncates, so the columns can end a pixel or two short.
                double DesiredWidth = dataGridView1.Width - SystemInformation.VerticalScrollBarWidth - 2;
                double DesiredPercentage = col.Width * (DesiredWidth / totalColWidth);
                col.Width = (int) DesiredPercentage;
            }

            // Handle any current DPI
            double currentDpi;
            // This gives a scale factor relative to 96 DPI: at 144 DPI it is 1.5, so the 25 pixel
            // row template becomes 37.
            using (Graphics g = CreateGraphics())
                currentDpi = g.DpiX / 96d;
            dataGridView1.ColumnHeadersHeight = (int)(dataGridView1.ColumnHeadersHeight * currentDpi);
            dataGridView1.RowTemplate.Height = (int)(dataGridView1.RowTemplate.Height * currentDpi);

            // The header drops the unit because each distance cell already ends in LY.
            dataGridView1.Columns[1].HeaderText = "Distance";
            // This clears the designer placeholder until a cell is copied.
            lblMessage.Text = "";
            AutoScaleMode = AutoScaleMode.Dpi;

            //Disable sorting on all columns
            foreach (DataGridViewColumn column in dataGridView1.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;

            count = 0;
            foreach(EDAstroPOI poi in pois)
            {
                if (count < MAX_RESULTS)
                {
                    int newrow = dataGridView1.Rows.Add();
                    DataGridViewRow row = dataGridView1.Rows[newrow];
                    row.Cells[0].Value = poi.GalMapSearch;
                    // N2 gives two decimals with group separators, e.g. 1234.5 becomes 1,234.50 LY
                    // in an English culture.
                    row.Cells[1].Value = poi.CurrentDistance().ToString("N2") + " LY";
                    row.Cells[2].Value = poi.Name;
                    row.Cells[3].Value = poi.Category;
                    row.Cells[4].Value = poi.Rating.ToString();
                    
                    // Hack to fix GEC's XX rating for POIs with no rating, Curation is the column with XX
                    row.Cells[5].Value = poi.Curation > 0 ? poi.Curation.ToString() : "--";

                    row.Cells[6].Value = poi.AvgStars.ToString();
                    row.Cells[7].Value = poi.Rare;
                    row.Cells[8].Value = poi.PoiUrl;
                    count++;
                }
            }

            dataGridView1.Refresh();
            // This reports the full list size against the rows shown, e.g. 40 found, showing 25.
            lblResults.Text = $"Found {pois.Count} result(s), showing {count}";
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //Open link in default web browser
            if (e.ColumnIndex == 8 && e.RowIndex > -1)
            {
                string link = dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString();
                // Only https links are launched; UseShellExecute is needed to hand a URL to the
                // default browser instead of running it as a program.
                if (link.StartsWith("https://"))
                {
                    ProcessStartInfo psi = new ProcessStartInfo
                    {
                        FileName = link,
                        UseShellExecute = true
                    };
                    Process.Start(psi);
                }
            }
        }

        private void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            //Copy contents of cell to clipboard
            if (e.RowIndex > -1)
            {
                // The displayed text is copied, so the Rare checkbox copies True or False and
                // distances include the LY suffix.
                core.ClipboardHandler.SetText(dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString());
                lblMessage.Text = "'" + dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString() + "' copied";
            }
        }

        private void FormGECResults_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FormGECResultsPosition = Location;
            Utils.SaveSettings(core.Log);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order here fixes the indices 0 to 8 that the load and click handlers use.
        /// </summary>
        private void InitializeComponent()
        {
            dataGridView1 = new DataGridView();
            SystemX = new DataGridViewTextBoxColumn();
            Distance = new DataGridViewTextBoxColumn();
            Description = new DataGridViewTextBoxColumn();
            Category = new DataGridViewTextBoxColumn();
            Rating = new DataGridViewTextBoxColumn();
            Curation = new DataGridViewTextBoxColumn();
            AvgStars = new DataGridViewTextBoxColumn();
            Rare = new DataGridViewCheckBoxColumn();
            URL = new DataGridViewLinkColumn();
            lblResults = new Label();
            lblMessage = new Label();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToResizeRows = false;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { SystemX, Distance, Description, Category, Rating, Curation, AvgStars, Rare, URL });
            dataGridView1.Location = new Point(12, 27);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.ReadOnly = true;
            dataGridView1.RowTemplate.Height = 25;
            dataGridView1.Size = new Size(1144, 368);
            dataGridView1.TabIndex = 0;
            dataGridView1.CellContentClick += dataGridView1_CellContentClick;
            dataGridView1.CellContentDoubleClick += dataGridView1_CellContentDoubleClick;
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
            // Description
            // 
            Description.HeaderText = "Description";
            Description.Name = "Description";
            Description.ReadOnly = true;
            Description.Width = 225;
            // 
            // Category
            // 
            Category.HeaderText = "Category";
            Category.Name = "Category";
            Category.ReadOnly = true;
            Category.Width = 145;
            // 
            // Rating
            // 
            Rating.HeaderText = "Rating";
            Rating.Name = "Rating";
            Rating.ReadOnly = true;
            Rating.Width = 50;
            // 
            // Curation
            // 
            Curation.HeaderText = "Curation";
            Curation.Name = "Curation";
            Curation.ReadOnly = true;
            Curation.Width = 60;
            // 
            // AvgStars
            // 
            AvgStars.HeaderText = "AvgStars";
            AvgStars.Name = "AvgStars";
            AvgStars.ReadOnly = true;
            AvgStars.Width = 60;
            // 
            // Rare
            // 
            Rare.HeaderText = "Rare";
            Rare.Name = "Rare";
            Rare.ReadOnly = true;
            Rare.Width = 35;
            // 
            // URL
            // 
            URL.HeaderText = "URL";
            URL.Name = "URL";
            URL.ReadOnly = true;
            URL.Width = 220;
            // 
            // lblResults
            // 
            lblResults.AutoSize = true;
            lblResults.Location = new Point(12, 9);
            lblResults.Name = "lblResults";
            lblResults.Size = new Size(44, 15);
            lblResults.TabIndex = 1;
            lblResults.Text = "Results";
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.Location = new Point(12, 398);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(53, 15);
            lblMessage.TabIndex = 2;
            lblMessage.Text = "Message";
            // 
            // FormGECResults
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(1167, 430);
            Controls.Add(lblMessage);
            Controls.Add(lblResults);
            Controls.Add(dataGridView1);
            Name = "FormGECResults";
            Text = "GEC POIs";
            FormClosing += FormGECResults_FormClosing;
            Load += FormGECResults_Load;
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
