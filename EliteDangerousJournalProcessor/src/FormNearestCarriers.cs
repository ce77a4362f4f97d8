/*
 * Builds the window that lists the fleet carriers nearest to the player's coordinates, drawn from
 * two affiliations fetched through the EDAstro helper. On load, each affiliation's list comes
 * either from a local JSON cache file or, when that file is missing, empty, stale or unreadable,
 * from the API, which also rewrites the cache. The two lists are merged, with duplicates removed
 * by Id64, and sorted by distance from the current location. The closest entries fill a read-only
 * grid. The form stays hidden until the grid is filled, and its screen position is saved on close
 * and restored on the next load.
 */
using System.Text.Json;

using EDJPLib.EDAstro;

namespace EliteDangerousJournalProcessor
{
    public partial class FormNearestCarriers : Form
    {
        private Core _core;
        private EDJPLib.Log _log;
        private EDJPLib.EDAstroHelper edastro;
        private EDJPLib.Coords _currentLocation;

        /// <summary>
        /// Cache file names are combined with Globals.CacheLocation. Each affiliation has its own
        /// file, so each can expire on its own schedule.
        /// </summary>
        private const string cachedssafilename = "dssafc.json";
        private const string cacheigaufilename = "igaufc.json";
        /// <summary>
        /// Ages are compared in hours as a fraction. With a one-hour limit, a file written 90
        /// minutes ago gives 1.5 &gt; 1 and is refetched.
        /// </summary>
        private const int DSSA_MAXIMUM_CACHE_AGE_HOURS = 24;
        private const int IGAU_MAXIMUM_CACHE_AGE_HOURS = 1;
        /// <summary>
        /// Caps how many grid rows are added after sorting; the carriers beyond this count are not
        /// shown.
        /// </summary>
        private const int MAX_RESULTS = 250;

        public FormNearestCarriers()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This constructor sets up the log, the EDAstro helper and the reference coordinates that
        /// the load handler and the distance calculation depend on.
        /// </summary>
        public FormNearestCarriers(Core theCore, EDJPLib.Coords theCoords)
        {
            InitializeComponent();
            this.Icon = Properties.Resources.edjp_icon_64a;
            _core = theCore;
            _log = new EDJPLib.Log(Globals.LogLocation, "EDJP", "NearestCarriers", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            edastro = new EDJPLib.EDAstroHelper(_core.Version, _log);
            _currentLocation = theCoords;
        }

        #region Private Methods

        /// <summary>
        /// Retrieves carrier locations for either IGAU or DSSA carriers
        /// </summary>
        /// <param name="theAffiliation">Affiliation we need to retrieve results for</param>
        /// <returns>List of carrier locations</returns>
        private async Task<List<EDAstroCarrierLocation>> GetCarrierLocations(CarrierAffiliation theAffiliation)
        {
            // An affiliation other than the two handled below returns this empty list.
            List<EDAstroCarrierLocation> ret = new List<EDAstroCarrierLocation>();

            if (theAffiliation == CarrierAffiliation.DSSA)
            {
                ret = await _getCarrierLocations(false, Path.Combine(Globals.CacheLocation, cachedssafilename), DSSA_MAXIMUM_CACHE_AGE_HOURS, theAffiliation);
            }
            else if (theAffiliation == CarrierAffiliation.IGAU)
            {
                ret = await _getCarrierLocations(false, Path.Combine(Globals.CacheLocation, cacheigaufilename), IGAU_MAXIMUM_CACHE_AGE_HOURS, theAffiliation);
            }

            // Affiliation and distance are filled in here for every carrier, whether it came from
            // the cache or the API, so the merge, sort and Affiliation column can rely on them.
            foreach (var fc in ret)
            {
                fc.Affiliation = theAffiliation;
                fc.CurrentDistance = fc.Coordinates.DistanceTo(_currentLocation);
            }

            return ret;
        }

        /// <summary>
        /// Retrieves the carrier locations.
        /// </summary>
        /// <param name="forceRefresh">Ignore cache?</param>
        /// <param name="theFilename">Fully qualified cache file name and path</param>
        /// <param name="theMaxAge">The maximum age of any cached data file, in hours.</param>
        /// <param name="theAffiliation">CarrierAffiliation flags</param>
        /// <returns>Task -> List of EDAstroCarrierLocations retrieved</returns>
        private async Task<List<EDAstroCarrierLocation>> _getCarrierLocations(bool forceRefresh, string theFilename, int theMaxAge, CarrierAffiliation theAffiliation)
        {
            List<EDAstroCarrierLocation> ret = new List<EDAstroCarrierLocation>();

            // A cached file is used only when it is non-empty, no older than theMaxAge hours and
            // deserializes cleanly; any of those failing sets forceRefresh so the fetch block
            // below runs.
            if (File.Exists(theFilename) && !forceRefresh)
            {
                FileInfo fi = new FileInfo(theFilename);
                if ((fi.Length == 0) || ((DateTime.UtcNow - fi.LastWriteTimeUtc).TotalHours > theMaxAge))
                {
                    forceRefresh = true;
                }
                else
                {
                    _log.WriteLog($"[GetCarrierLocations] hit cache {theAffiliation}", EDJPLib.LogLevel.Info);
                    try
                    {
                        EDAstroCarrierLocations edastrocache = JsonSerializer.Deserialize<EDAstroCarrierLocations>(File.ReadAllText(theFilename));
                        ret = edastrocache.Carriers;
                    }
                    catch (Exception ex)
                    {
                        _log.WriteLog($"[GetCarrierLocations] {theAffiliation} error occured: {ex.Message}", EDJPLib.LogLevel.Error);
                        forceRefresh = true; // refetch from EDAstro
                    }
                }
            }
            // Reached when the cache was skipped or rejected, or when no file exists. A failed
            // fetch is logged and an empty list is returned rather than thrown.
            if (forceRefresh || !File.Exists(theFilename))
            {
                // refetch from edastro, saving to cache
                _log.WriteLog($"[GetCarrierLocations] missed cache {theAffiliation}", EDJPLib.LogLevel.Info);
                try
                {
                    EDAstroCarrierLocations edastrocarriers = await edastro.APIGetCarrierLocations(theAffiliation);
                    ret = edastrocarriers.Carriers;
                    // The cache is written only after the fetch succeeds, so a failed request
                    // leaves any older file in place.
                    File.WriteAllText(theFilename, edastro.LastDataFetch);
                }
                catch (Exception ex)
                {
                    _log.WriteLog($"[GetCarrierLocations] {theAffiliation} error occured: {ex.Message}", EDJPLib.LogLevel.Error);
                }
            }
            return ret;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Form load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void FormNearestCarriers_Load(object sender, EventArgs e)
        {
            // Stretches the designer column widths proportionally to fill the grid, leaving room
            // for a vertical scroll bar. For example, the widths sum to 790; with a 17-pixel
            // scroll bar the usable width is 835, so the 400-wide name column becomes 422.
            double totalColumnsWidth = 0;
            foreach (DataGridViewColumn c in dataGridView1.Columns)
            {
                totalColumnsWidth += c.Width;
            }
            foreach (DataGridViewColumn c in dataGridView1.Columns)
            {
                double dgvWidth = dataGridView1.Width - SystemInformation.VerticalScrollBarWidth - 1;
                double d = c.Width * (dgvWidth / totalColumnsWidth); // calc multiplier
                c.Width = (int)d; // assign
            }

            // At 144 dpi the factor is 1.5, so the 25-pixel row template becomes 37 pixels; the
            // header and row heights are then scaled by this factor.
            double uiScaleFactor;
            using (Graphics g = this.CreateGraphics())
                uiScaleFactor = g.DpiX / 96d;   // normal = 96dpi..

            dataGridView1.ColumnHeadersHeight = (int)(dataGridView1.ColumnHeadersHeight * uiScaleFactor);
            dataGridView1.RowTemplate.Height = (int)(dataGridView1.RowTemplate.Height * uiScaleFactor);

            // If the form has a last known position set, and shift key isn't pressed, move to that.
            if ((Settings.Default.FormNearestCarriers.X != 0) || (Settings.Default.FormNearestCarriers.Y != 0))
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    this.Location = Settings.Default.FormNearestCarriers;
                }
            }
            lblWarning.Text = "Warning: This list is provided on a best efforts basis. \r\n";
            lblWarning.Text += "Carrier locations may not be up to date, an no details are provided of docking restrictions or available services\r\n";
            lblWarning.Text += "If you have any queries you are advised to contact the carrier owner";
            lblWarning.Visible = true;
            // The form stays hidden and shows a wait cursor until both lists are loaded and the
            // grid is filled; Show at the end reveals it.
            this.Hide();
            this.Cursor = Cursors.WaitCursor;
            try
            {
                List<EDAstroCarrierLocation> carriers = await GetCarrierLocations(CarrierAffiliation.DSSA);
                List<EDAstroCarrierLocation> igaucarriers = await GetCarrierLocations(CarrierAffiliation.IGAU);

                // DSSA carriers form the base list. An IGAU carrier is added only if it has an
                // Id64 not already present, so a carrier in both lists appears once as DSSA, and
                // IGAU entries without an Id64 are dropped.
                HashSet<ulong> existingCarrierIds = carriers.Where(x => x.Id64.HasValue).Select(x => x.Id64.Value).ToHashSet();
                foreach (var igauCarrier in igaucarriers)
                {
                    if (igauCarrier.Id64.HasValue)
                    {
                        if (!existingCarrierIds.Contains(igauCarrier.Id64.Value))
                        {
                            carriers.Add(igauCarrier);
                        }
                    }
                }
                List<EDAstroCarrierLocation> results = carriers.OrderBy(w => w.CurrentDistance).ToList();
                // ctr is both the displayed rank and, after the loop, one past the number of rows
                // added; that is why the message shows ctr - 1.
                int ctr = 1;
                foreach (var r in results)
                {
                    if (ctr <= MAX_RESULTS)
                    {
                        int rownum = dataGridView1.Rows.Add();
                        DataGridViewRow row = dataGridView1.Rows[rownum];

                        row.Cells[0].Value = ctr;
                        row.Cells[1].Value = r.System;
                        // Distance is stored as formatted text with a suffix, which is why sorting
                        // for that column is handled separately below.
                        row.Cells[2].Value = r.CurrentDistance.ToString("N2") + " LY";
                        row.Cells[3].Value = $"{r.Affiliation}";
                        row.Cells[4].Value = r.Name;
                        ctr++;
                    }
                }

                dataGridView1.Refresh();
                lblMessage.Text = $"{ctr - 1} carriers found";
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                _log.WriteLog($"Error occurred: " + ex.Message, EDJPLib.LogLevel.Error);
                _log.WriteLog(ex.StackTrace ?? "", EDJPLib.LogLevel.Info);
                MessageBox.Show("An error occurred " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            this.Cursor = Cursors.Default;
            // The sort handler is attached only after the rows exist, so it only ever sees fully
            // filled rows.
            dataGridView1.SortCompare += new DataGridViewSortCompareEventHandler(DGV_SortCompare);
            Show();
        }

        /// <summary>
        /// Form closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormNearestCarriers_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving the location here is what the load handler reads back on the next opening.
            Settings.Default.FormNearestCarriers = this.Location;
            Utils.SaveSettings(_log);
        }

        /// <summary>
        /// On double click copy cell to clipboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the column header row, so header double-clicks copy nothing.
            if (e.RowIndex > -1)
            {
                _core.ClipboardHandler.SetText(dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString());
                lblMessage.Text = "'" + dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString() + "' copied";
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Specialised sorting for grid columns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DGV_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Try to sort based on the Distance column.
            if (e.Column.Index != 2) return;

            // Distance is compared by the rank in column 0 instead of its text. Rank follows the
            // distance order, while text ordering would put "10.00 LY" before "9.00 LY".
            e.SortResult = (int)(dataGridView1.Rows[e.RowIndex1].Cells[0].Value) > ((int)dataGridView1.Rows[e.RowIndex2].Cells[0].Value) ? 1 : -1;
            e.Handled = true;
        }
        #endregion
    }
}
