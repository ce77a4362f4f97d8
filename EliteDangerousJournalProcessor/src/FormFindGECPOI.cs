/*
 * Lets the user filter EDAstro GEC points of interest and opens a results window listing the
 * matches by distance from a given position. On load it fills the category list from category data
 * that is either cached or freshly downloaded. Each Go click gets the POI data the same way,
 * filters it by the chosen thresholds, works out each match's straight-line distance and shows the
 * sorted matches. Both data sets are kept as JSON files in the cache folder and fetched again when
 * the file is missing, empty, unreadable or older than its age limit. The window position is saved
 * on close and restored on the next load.
 */
using EDJPLib;
using EDJPLib.EDAstro;
using EliteDangerousJournalProcessor.Properties;
using System.Net.Http;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// FormFindGECPOI
    /// searchs EDAstro api for nearest GEC POI
    /// </summary>
    public partial class FormFindGECPOI : Form
    {
        #region cache vars
        /// <summary>
        /// Bare file names; the constructor joins them with Globals.CacheLocation to get the full
        /// cache paths.
        /// </summary>
        private const string cachepoifilename = "gecpoi.json";
        private const string cachecatfilename = "geccats.json";
        private const int MAXIMUM_CACHE_AGE_POI_HOURS = 24;     // age at which need to refresh POI data from server
        private const int MAXIMUM_CACHE_AGE_CATS_HOURS = 168;   // (1 week) age at which need to refresh categories from server
        #endregion

        #region Fields
        private Coords coords;
        private Core _core;
        private Log _log;
        private string _poifilename;
        private string _catfilename;
        private EDAstroHelper edastro;
        /// <summary>
        /// Maps a category name to its Id. Load builds it after the category data arrives; until
        /// then it is null.
        /// </summary>
        private Dictionary<string, int> catid_lookup;
        #endregion

        #region init
        /// <summary>
        /// FormFindGECPOI
        /// won't work correctly, to keep designer happy
        /// </summary>
        public FormFindGECPOI()
        {
            // Only builds the controls: the log, the cache paths and the helper stay unset, so the
            // search and cache methods cannot run from this path.
            InitializeComponent();
        }

        /// <summary>
        /// FormFindGECPOI main constructor
        /// </summary>
        /// <param name="theCore"></param>
        /// <param name="theCoords"></param>
        public FormFindGECPOI(Core theCore, Coords theCoords)
        {
            InitializeComponent();

            this.Icon = Properties.Resources.edjp_icon_64a;                     // set the icon

            // setup coords
            coords = theCoords == null ? new Coords(0, 0, 0) : theCoords;

            // store settings
            _core = theCore;

            // init
            _log = new Log(Globals.LogLocation, "EDJP", "FindGECPOI", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);

            // Each cache file is read and written at these fixed paths, so every instance of this
            // form shares the same cache.
            _poifilename = Path.Combine(Globals.CacheLocation, cachepoifilename);
            _catfilename = Path.Combine(Globals.CacheLocation, cachecatfilename);

            // showtime
            _log.WriteLog($"FindGECPOI initialised [{_poifilename},{coords.X},{coords.Y},{coords.Z}]");

            // Reads _core.Version here, so a null core cannot be passed to this constructor.
            edastro = new EDAstroHelper(_core.Version, _log);
        }
        #endregion

        #region ui
        /// <summary>
        /// btnGo_Click
        /// search for POI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnGo_Click(object sender, EventArgs e)
        {
            // Stays disabled across the awaited fetch and the modal results window, so a second
            // click cannot start another search while one is running.
            this.btnGo.Enabled = false;

            // An empty list here means the cache and the download both gave nothing usable,
            // because GetPOIs logs its errors and does not throw.
            List<EDAstroPOI> searchpoilist = await GetPOIs();

            if (searchpoilist.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No POIs found to check");
                // Re-enabled before Close, so the button is in its normal state if this form is
                // reused.
                this.btnGo.Enabled = true;
                this.Close();
                return;
            }

            // search poi
            double minrating = this.cboxMinRating.SelectedIndex;
            // Each box lists "0" upward in order, so the selected index equals the chosen number.
            // For example, picking "3" gives a minimum of 3.
            double minavgstars = this.cboxMinAverageStars.SelectedIndex;
            // The designer disables this box, so unless it is enabled it keeps the index 0 set in
            // Load, and the curation filter then lets every score of 0 or more through.
            double mincuration = this.cboxMinCurationScore.SelectedIndex;

            int catid = -1;
            // "Any" never goes into catid_lookup, so choosing it, or Go before Load has built the
            // lookup, leaves catid at -1 and the category filter passes every POI.
            if (catid_lookup?.ContainsKey(this.cboxCategory.SelectedItem.ToString() ?? "") == true)
            {
                catid = catid_lookup[this.cboxCategory.SelectedItem.ToString() ?? ""];
            }

            // Each POI must pass every filter. The rare filter only applies when the box is
            // ticked, and a catid of -1 skips the category filter.
            List<EDAstroPOI> returnpoilist = searchpoilist
                .Where(x => (x.Rare || !this.chkRareOnly.Checked))
                .Where(i => (i.AvgStars >= minavgstars))
                .Where(k => (k.Curation >= mincuration))
                .Where(j => (j.Rating >= minrating))
                .Where(p => (p.CategoryId == catid || catid == -1))
                .ToList();

            foreach (var po in returnpoilist)
            {
                // Straight-line distance in 3D from the current coords. For example, a POI at
                // (3,4,0) seen from (0,0,0) gives the square root of 9+16+0, which is 5.
                double dist = Math.Pow(Math.Pow(po.Coordinates![0] - this.coords.X, 2) + Math.Pow(po.Coordinates[1] - this.coords.Y, 2) + Math.Pow(po.Coordinates[2] - this.coords.Z, 2), 0.5);
                // Stores the distance on the POI. The sort below reads it back through the
                // parameterless overload.
                po.CurrentDistance(dist);
            }

            // if nothing found, message
            if (returnpoilist.Count == 0)
            {
                MessageBox.Show("No POIs found, try relaxing search criteria", "No data", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else // else open new window
            {
                returnpoilist = returnpoilist.OrderBy(w => w.CurrentDistance()).ToList();                       // sort order
                FormGECResults fpoir = new FormGECResults(_core, returnpoilist);
                // Modal, so this handler waits here until the results window is closed.
                fpoir.ShowDialog();
            }

            this.btnGo.Enabled = true;
        }

        /// <summary>
        /// Obtain list of POIs either from EDAstro or cache
        /// </summary>
        /// <param name="forcerefresh"></param>
        /// <returns></returns>
        private async Task<List<EDAstroPOI>> GetPOIs(bool forcerefresh = false)
        {
            List<EDAstroPOI> ret = [];

            // The cache is only read if the file exists and no refresh was asked for; otherwise
            // the next block fetches.
            if (File.Exists(_poifilename) && !forcerefresh)
            {
                FileInfo fi = new FileInfo(_poifilename);
                // A stale or empty file forces a fetch. For example, a file written 25 hours ago
                // gives 25 > 24 and is refreshed, while one exactly 24 hours old is still used.
                if (fi.Length == 0 || (DateTime.UtcNow - fi.LastWriteTimeUtc).TotalHours > MAXIMUM_CACHE_AGE_POI_HOURS)
                {
                    forcerefresh = true;
                }
                else
                {
                    _log.WriteLog($"[GetPOIs] hit cache");
                    try
                    {
                        string data = File.ReadAllText(_poifilename);
                        ret = System.Text.Json.JsonSerializer.Deserialize<List<EDAstroPOI>>(data) ?? [];
                    }
                    catch(Exception ex)
                    {
                        _log.WriteLog($"[GetPOIs] error occured: {ex.Message}", LogLevel.Error);
                        // A cache file that cannot be parsed is treated like a miss, so the block
                        // below downloads the data again.
                        forcerefresh = true;
                    }
                }
            }

            if (forcerefresh || !File.Exists(_poifilename))
            {
                _log.WriteLog($"[GetPOIs] missed cache");
                try
                {
                    ret = await edastro.APIGetAllPOIs();
                    // Written only after the download succeeds, so if the fetch fails the old
                    // cache file is kept and ret stays empty.
                    File.WriteAllText(_poifilename, edastro.LastDataFetch);
                }
                catch(Exception ex)
                {
                    _log.WriteLog($"[GetPOIs] error occured: {ex.Message}", LogLevel.Error);
                }
            }

            return ret;
        }

        /// <summary>
        /// FormFindGECPOI_Load - set defaults
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void FormFindGECPOI_Load(object sender, EventArgs e)
        {
            // set the location of the window - load settings if not 0 and shift key not pressed
            if (Settings.Default.FormFindGECPOIPosition.X != 0 || Settings.Default.FormFindGECPOIPosition.Y != 0)
            {
                // A saved position of (0,0) means no position has been stored yet. Holding Shift
                // while the form opens keeps the default position instead of the saved one.
                if (!KeyPressHandler.ShiftPressed)
                {
                    this.Location = Settings.Default.FormFindGECPOIPosition;
                }
            }

            // default selections
            this.cboxMinCurationScore.SelectedIndex = 0;
            this.cboxMinAverageStars.SelectedIndex = 0;
            // Load sets the three threshold boxes to index 0 ("0"), so the first search filters
            // out nothing by score.
            this.cboxMinRating.SelectedIndex = 0;

            // build POI Category list
            List<EDAstroCategory> searchlist = await GetCategories();
            // "Any" is added first and never goes into the lookup, so index 0 always means no
            // category filter.
            cboxCategory.Items.Add("Any");
            catid_lookup = new Dictionary<string, int>();

            // Sorted by name for the drop-down. If two categories share a name, both appear in the
            // list, but the lookup keeps only the first Id.
            foreach (var searchitem in searchlist.OrderBy(x => x.Name).ToList())
            {
                cboxCategory.Items.Add(searchitem.Name);
                if (!catid_lookup.ContainsKey(searchitem.Name ?? ""))
                {
                    catid_lookup.Add(searchitem.Name ?? "", searchitem.Id);
                }
            }

            // Set after all items are added, so the default is "Any" even when the category
            // download fails and the list holds only that entry.
            cboxCategory.SelectedIndex = 0;
        }

        /// <summary>
        /// Obtain list of Cats from EDAstro or cache
        /// </summary>
        /// <param name="forcerefresh"></param>
        /// <returns></returns>
        private async Task<List<EDAstroCategory>> GetCategories(bool forcerefresh = false)
        {
            List<EDAstroCategory> ret = [];

            if (File.Exists(_catfilename) && !forcerefresh)
            {
                FileInfo fi = new FileInfo(_catfilename);
                // Same rules as the POI cache, but with a one-week limit. An empty, stale or
                // unreadable file triggers a fetch, and the file is overwritten only after the
                // fetch succeeds.
                if (fi.Length == 0 || (DateTime.UtcNow - fi.LastWriteTimeUtc).TotalHours > MAXIMUM_CACHE_AGE_CATS_HOURS)
                {
                    forcerefresh = true;
                }
                else
                {
                    _log.WriteLog($"[GetCategories] hit cache");
                    try
                    {
                        string data = File.ReadAllText(_catfilename);
                        ret = System.Text.Json.JsonSerializer.Deserialize<List<EDAstroCategory>>(data) ?? [];
                    }
                    catch(Exception ex)
                    {
                        _log.WriteLog($"[GetCategories] error occured: {ex.Message}", LogLevel.Error);
                        forcerefresh = true;
                    }
                }
            }

            if (forcerefresh || !File.Exists(_catfilename))
            {
                _log.WriteLog($"[GetCategories] missed cache");
                try
                {
                    ret = await edastro.APIGetAllCats();
                    File.WriteAllText(_catfilename, edastro.LastDataFetch);
                }
                catch(Exception ex)
                {
                    _log.WriteLog($"[GetCategories] error occured: {ex.Message}", LogLevel.Error);
                }
            }

            return ret;
        }

        /// <summary>
        /// FormFindGECPOI_FormClosing
        /// save settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormFindGECPOI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the position that Load restores the next time the form opens.
            Settings.Default.FormFindGECPOIPosition = this.Location;
            Utils.SaveSettings(_log);
        }
        #endregion
    }
}
