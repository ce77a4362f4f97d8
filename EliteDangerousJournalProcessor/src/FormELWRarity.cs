/*
 * Shows how rare each ELW in a chosen star system is, from EDSM body data and the per-field scores
 * in the ELWRarity data passed in. The system name comes from the text box or from SeenLast, which
 * is read from seenlast.json in the data folder. Both buttons take the same path: disable the
 * buttons, await CheckSystem, then enable them again. CheckSystem builds a map of attribute values
 * for each ELW, multiplies per-field factors into one score, and appends a grid row with display
 * text and a rank. The form's position is restored on load and saved on close through application
 * settings.
 */
using EDJPLib;
using EDJPLib.EDSM;
using EliteDangerousJournalProcessor.JSON;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    public partial class FormELWRarity : Form
    {
        private string _version;
        private Log _log;
        /// <summary>
        /// Rarity data from the caller, read here for its Version, Generated date, field scores,
        /// rankings and type lookups.
        /// </summary>
        private ELWRarity elwRarity;
        private string _userAgent;

        public FormELWRarity(ELWRarity theRarity, string theVersion, string theUserAgent)
        {
            InitializeComponent();
            this.Icon = Properties.Resources.edjp_icon_64a;

            elwRarity = theRarity;
            _version = theVersion;
            _userAgent = theUserAgent;
            // Each form instance opens its own "ELWRarity" log, which is shared by the EDSM helper
            // and the scoring calls.
            _log = new Log(Globals.LogLocation, "EDJP", "ELWRarity", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
        }

        private void FormELWRarity_Load(object sender, EventArgs e)
        {
            // A stored position of (0,0) is treated as never saved, so the designer's default
            // location is kept; holding Shift also skips the restore.
            if (Settings.Default.FormELWRarityPosition.X != 0 || Settings.Default.FormELWRarityPosition.Y != 0)
            {
                // Don't restore position if SHIFT pressed - Screen may need fixing
                if (!KeyPressHandler.ShiftPressed) this.Location = Settings.Default.FormELWRarityPosition;
            }

            // Scale columns in dataGridView
            double totalwidth = 0;
            // The first pass sums the designer widths so that the second pass can rescale each
            // column by the same ratio.
            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                totalwidth += col.Width;
            }

            foreach (DataGridViewColumn col in dataGridView1.Columns)
            {
                double viewablewidth = dataGridView1.Width - SystemInformation.VerticalScrollBarWidth;
                // Each column gets the ratio of the grid width, less a scrollbar, to the summed
                // widths. Example: total 700, grid 800, scrollbar 17 gives a ratio of 783/700; a
                // 100-pixel column becomes 111 after truncation, so the sum can fall a few pixels
                // short.
                double newwidth = col.Width * (viewablewidth / totalwidth);
                col.Width = (int)newwidth;
            }

            // Do DPI scaling of DataGridView
            using var g = CreateGraphics();
            // 96 DPI is the baseline. At 144 DPI the scale is 1.5, so the 46-pixel header becomes
            // 69 and the 25-pixel rows become 37 (37.5 truncated).
            double dpiscale = g.DpiX / 96d;

            dataGridView1.ColumnHeadersHeight = (int)(dataGridView1.ColumnHeadersHeight * dpiscale);
            dataGridView1.RowTemplate.Height = (int)(dataGridView1.RowTemplate.Height * dpiscale);

            // Replaces the designer's header style with one whose font and colours are set
            // explicitly; wrapping lets the narrow headers span two lines.
            dataGridView1.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                BackColor = System.Drawing.SystemColors.Control,
                Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point),
                ForeColor = System.Drawing.SystemColors.WindowText,
                SelectionBackColor = System.Drawing.SystemColors.Highlight,
                SelectionForeColor = System.Drawing.SystemColors.HighlightText,
                WrapMode = DataGridViewTriState.True
            };

            // Set tooltips on DataGridView
            dataGridView1.Columns[0].ToolTipText = "System Name";
            // Tooltips are set by column index, so they depend on the designer's column order;
            // reordering columns there means updating these indexes.
            dataGridView1.Columns[1].ToolTipText = "Planet ID of ELW";
            dataGridView1.Columns[2].ToolTipText = "Does system consist of only Main Stars and ELW(s)?";
            dataGridView1.Columns[3].ToolTipText = "Number of ELWs in system";
            dataGridView1.Columns[4].ToolTipText = "Is the ELW a moon?";
            dataGridView1.Columns[5].ToolTipText = "Parent body type";
            dataGridView1.Columns[6].ToolTipText = "The number of Main Stars the ELW orbits";
            dataGridView1.Columns[7].ToolTipText = "Number of moons";
            dataGridView1.Columns[8].ToolTipText = "The first Main Star of the system";
            dataGridView1.Columns[9].ToolTipText = "Is system Hand Authored?";
            dataGridView1.Columns[10].ToolTipText = "Does ELW have a ring";
            dataGridView1.Columns[11].ToolTipText = "Is ELW a Trojan?";
            dataGridView1.Columns[12].ToolTipText = "Score";
            dataGridView1.Columns[13].ToolTipText = "Rank (Uncommon = 3 in 20, Rare = 1 in 20, Very Rare = 1 in 100, Ultra Rare = 1 in 4000";

            gboxFetchSystem.Enabled = true;
            lblDate.Text = "Data Generated: " + elwRarity.Generated.ToString("MMMM dd yyyy");
        }

        private async void btnSubmit_Click(object sender, EventArgs e)
        {
            // Input that is only whitespace is rejected; the trimmed name is what gets checked.
            if (txtSystem.Text.Trim() == "")
            {
                MessageBox.Show("Please enter a system name", "No system specified", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Both buttons stay disabled while the lookup is awaited, so a second click can't
            // start an overlapping check. Rows are appended and the grid is never cleared.
            setButtonStatus(false);
            await CheckSystem(txtSystem.Text.Trim());
            setButtonStatus(true);
        }

        private async void btnCurrent_Click(object sender, EventArgs e)
        {
            // A fresh SeenLast is read on each click, so it reflects whatever system was most
            // recently saved to the file.
            SeenLast seenLast = new SeenLast();
            seenLast.Initialise(Path.Combine(Globals.DataLocation, "seenlast.json"), _log, _version);
            _log.WriteLog("SeenLast initialised", LogLevel.Debug);

            setButtonStatus(false);
            await CheckSystem(seenLast.StarSystem);
            setButtonStatus(true);
        }

        private void setButtonStatus(bool theStatus)
        {
            btnSubmit.Enabled = theStatus;
            btnCurrent.Enabled = theStatus;
        }

        /// <summary>
        /// Update the grid with the ELWs in a System
        /// </summary>
        /// <param name="theSystem">Star System - needed as API gives details with different case</param>
        private async Task CheckSystem(string theSystem)
        {
            // Rarity data older than version 1.1 is refused before any request is made.
            if (elwRarity.Version < 1.1)
            {
                MessageBox.Show("Rarity data is out of date, please update", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var edsm = new EDSMHelper(_userAgent, _log);
            // EDSMHelper reports failure through HasError and ErrorMessage, which are checked
            // right after the call.
            EDSMSystem system = await edsm.GetBodies(theSystem.Trim());
            if (edsm.HasError)
            {
                MessageBox.Show($"An error occurred:\r\n{edsm.ErrorMessage}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            EDSMSystemELWRarityHelper helper = new(system);

            var elwIds = helper.GetAllELWIds();
            if (elwIds.Count == 0)
            {
                MessageBox.Show($"No ELWs found in {theSystem}", "No ELWs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string toolTip = "";
            // System-wide values (LoneELW, NumELWs, main star, IsCatalogue) are recomputed for
            // every ELW and come out the same for each one.
            foreach (string elw in elwIds)
            {
                Dictionary<string, string> elwdetails = new Dictionary<string, string>();

                // LoneELW - If no Other ELWs and another Star system then record no
                elwdetails.Add("LoneELW", helper.ELWRarityCheckLoneELW());

                // NumELW - Number of ELWs in system, capped at 4
                elwdetails.Add("NumELWs", helper.ELWRarityNumELW());

                // An empty parent stays empty and shows as "??". A non-empty parent must be in
                // EDSMConversionLookup; otherwise the whole check stops, and rows already added
                // for earlier ELWs remain.
                string parent = helper.ELWRarityParent(elw);
                if (parent != "")
                {
                    if (ELWRarity.EDSMConversionLookup.ContainsKey(parent))
                    {
                        parent = ELWRarity.EDSMConversionLookup[parent];
                    }
                    else
                    {
                        MessageBox.Show("Failed to find parent lookup: " + parent);
                        _log.WriteLog("Failed to find parent lookup: " + parent, LogLevel.Error);
                        return;
                    }
                }

                // Parent - If orbits another body then check Planettype/star type
                elwdetails.Add("Parent", parent);

                // IsELM - Is the ELW a Moon?
                elwdetails.Add("IsELM", helper.ELWRarityIsELM(elw));

                // NumTopLevelSystemStars - 0,1,2,3,4
                elwdetails.Add("NumTopLevelSystemStars", helper.ELWRarityNumTopLevelParents(elw));

                // Same rule as the parent: empty passes through unconverted, and an unknown type
                // ends the check.
                string mainStarType = helper.ELWRarityMainStar();

                if (mainStarType != "")
                {
                    // SystemMainStarType - Need EDSM StarType to classname conversion
                    if (ELWRarity.EDSMConversionLookup.ContainsKey(mainStarType))
                    {
                        mainStarType = ELWRarity.EDSMConversionLookup[mainStarType];
                    }
                    else
                    {
                        MessageBox.Show("Failed to find main star lookup: " + mainStarType);
                        _log.WriteLog("Failed to find main star lookup: " + mainStarType, LogLevel.Error);
                        return;
                    }
                }
                elwdetails.Add("SystemMainStar", mainStarType);

                // IsRinged - Does the ELW have a ring?
                elwdetails.Add("IsRinged", helper.ELWRarityIsRinged(elw));

                // Is Trojan?
                elwdetails.Add("IsTrojan", helper.ELWRarityIsTrojan(elw));

                //-NumMoons - Not in file, get from API.Reduces score if has moons
                elwdetails.Add("NumMoons", helper.ELWRarityNumMoons(elw));

                elwdetails.Add("IsCatalogue", helper.ELWRarityIsCatalogue());

                Dictionary<string, double> fieldscores = new Dictionary<string, double>();
                // Each field score s becomes the factor 1/s^0.2, and the factors multiply.
                // Example: scores 32 and 1 give factors 0.5 and 1, so rawscore is 0.5; a higher
                // field score lowers the result.
                double rawscore = 1;
                string debug = "";
                foreach (string k in elwdetails.Keys)
                {
                    // Keys are taken in insertion order, and each one is unique in elwdetails, so
                    // Add can't collide here.
                    fieldscores.Add(k, elwRarity.GetScore(k, elwdetails[k], _log));
                    double val = 1 / Math.Pow(fieldscores[k], 0.2);
                    rawscore *= val;
                    debug += $"{(debug == "" ? "" : ", ")}{k}:{elwdetails[k]} [{val}]";
                }
                _log.WriteLog(debug, LogLevel.Debug);

                // Debug log
                toolTip += $"{(toolTip == "" ? "" : "\r\n")}{system.Name} {elw} scored {rawscore}";

                int rowNum = dataGridView1.Rows.Add();
                var row = dataGridView1.Rows[rowNum];

                // Shows the name as entered rather than the name returned by EDSM.
                row.Cells[0].Value = theSystem;
                row.Cells[1].Value = elw;
                // "" becomes "??", "0" becomes "No", and any other count becomes "Yes (n)".
                row.Cells[2].Value = elwdetails["LoneELW"] == "" ? "??" : elwdetails["LoneELW"] == "0" ? "No" : "Yes (" + elwdetails["LoneELW"] + ")";
                row.Cells[3].Value = elwdetails["NumELWs"] == "" ? "??" : elwdetails["NumELWs"];
                row.Cells[4].Value = elwdetails["IsELM"] == "" ? "??" : elwdetails["IsELM"];
                // The stored parent is a converted class name, so it is mapped back to a readable
                // type for display.
                row.Cells[5].Value = elwdetails["Parent"] == "" ? "??" : elwRarity.ReverseLookupType(elwdetails["Parent"]);
                row.Cells[6].Value = elwdetails["NumTopLevelSystemStars"] == "" ? "??" : elwdetails["NumTopLevelSystemStars"];
                row.Cells[7].Value = elwdetails["NumMoons"] == "" ? "??" : elwdetails["NumMoons"];
                row.Cells[8].Value = elwdetails["SystemMainStar"] == "" ? "??" : elwRarity.ReverseLookupType(elwdetails["SystemMainStar"]);
                // The flag columns show "Yes" only for "1"; any other non-empty value shows "No".
                row.Cells[9].Value = elwdetails["IsCatalogue"] == "" ? "??" : elwdetails["IsCatalogue"] == "1" ? "Yes" : "No";
                row.Cells[10].Value = elwdetails["IsRinged"] == "" ? "??" : elwdetails["IsRinged"] == "1" ? "Yes" : "No";
                row.Cells[11].Value = elwdetails["IsTrojan"] == "" ? "??" : elwdetails["IsTrojan"] == "1" ? "Yes" : "No";
                // Up to three decimals, e.g. 0.51234 shows as "0.512".
                row.Cells[12].Value = rawscore.ToString("0.###");
                // The rank comes from the raw score, not from the rounded text.
                row.Cells[13].Value = elwRarity.GetRanking(rawscore);

                // add a tooltip to any unknown fields to indicate they were considered "average" to avoid penalty
                for (int theColumn = 0; theColumn < row.Cells.Count; theColumn++)
                {
                    // Only cells whose text is the "??" marker get the explanatory tooltip.
                    if (row.Cells[theColumn].Value != null)
                    {
                        if (row.Cells[theColumn].Value.ToString() == "??")
                        {
                            row.Cells[theColumn].ToolTipText = "System appears incomplete so this could not be evaluated; this may affect score";
                        }
                    }
                }
            }
        }

        private void FormELWRarity_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The saved location is restored on the next load unless it is (0,0) or Shift is held.
            Settings.Default.FormELWRarityPosition = this.Location;
            Utils.SaveSettings(_log);
        }
    }
}
