/*
 * Loads a JSON-lines list of planet entries into a grid, lets the user edit, hide, check and
 * export them, and can write the list back. The dictionary _list holds one entry per grid row,
 * keyed by "SystemName PlanetID"; GetKeyFromRow rebuilds that key from cells 1 and 2, which is how
 * every handler gets from a row to its entry. Column 0's checkbox marks rows for hiding, copying
 * and the API check, and its value is never stored in an entry. The _playerEdit flag keeps
 * CellValueChanged from acting while AddEntry fills cells. The configured constructor must run
 * before Load, which reads the list file; "Find new" merges in entries from a second file, and
 * only "Save and Quit" persists changes.
 */
using EDJPLib;

using EliteDangerousJournalProcessor.JSON;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
  public partial class FormELWList : Form
  {
    /// <summary>
    /// Path of the JSON-lines file of systems that btnFindNew_Click scans for entries not yet in
    /// the list.
    /// </summary>
    private string _elwsystemfilename;
    private string _listfilename;
    /// <summary>
    /// True except while AddEntry fills a row; the CellValueChanged handler only copies edits into
    /// _list when it is true.
    /// </summary>
    private bool _playerEdit;

    /// <summary>
    /// Same entries as the grid rows, keyed by system name, a space, then planet ID; the row and
    /// dictionary keys must stay identical for lookups to work.
    /// </summary>
    private Dictionary<string, ELWListEntry> _list;
    /// <summary>
    /// When true, rows whose entry is Hidden stay visible (still greyed) and count as shown.
    /// </summary>
    private bool _showHidden;

    private EDJPLib.Log log;
    private string _version;
    private bool disableScaling = false;

    /// <summary>
    /// Formats distances with two decimals and no group separator, e.g. 12345.678 becomes
    /// "12345.68", or "12345,68" with a comma override.
    /// </summary>
    private System.Globalization.NumberFormatInfo nfi;
    private Config cfg;

    private ClipboardHandler ch;

    /// <summary>
    /// Leaves log, cfg, ch and nfi null, so the handlers that use them need the configured
    /// constructor.
    /// </summary>
    public FormELWList()
    {
      InitializeComponent();
      Icon = EliteDangerousJournalProcessor.Properties.Resources.edjp_icon_64a;
    }

    public FormELWList(string theELWSystemFilename, string theListFilename, string theVersion, Config theCfg, ClipboardHandler thech)
    {
      cfg = theCfg;
      ch = thech;
      disableScaling = theCfg.DisableDPIScalingELWList;

      // The font is rescaled before InitializeComponent builds the controls.
      if (disableScaling)
      {
        AutoScaleMode = AutoScaleMode.None;
        using var g = CreateGraphics();
        // Dividing by DpiX/96 keeps text at its 96-DPI pixel size: at 144 DPI a 9-point font
        // becomes 6 points.
        this.Font = new System.Drawing.Font(this.Font.FontFamily, (this.Font.Size * 96) / g.DpiX,
          this.Font.Style, this.Font.Unit, this.Font.GdiCharSet, this.Font.GdiVerticalFont);
      }

      InitializeComponent();
      Icon = EliteDangerousJournalProcessor.Properties.Resources.edjp_icon_64a;


      log = new EDJPLib.Log(Globals.LogLocation, "EDJP", "ELWListMaker", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
      log.WriteLog("ELWList logger Initialised", EDJPLib.LogLevel.Info);

      _elwsystemfilename = theELWSystemFilename;
      _listfilename = theListFilename;
      _playerEdit = true; // Allow events to happen
      _showHidden = false;
      _version = theVersion;

      // A new NumberFormatInfo uses "." as decimal separator, so only the override branch sets it.
      if (cfg.DecimalSeparatorOverride.HasValue)
      {
        nfi = new System.Globalization.NumberFormatInfo();
        nfi.NumberDecimalDigits = 2;
        nfi.NumberGroupSeparator = "";
        nfi.NumberDecimalSeparator = cfg.DecimalSeparatorOverride.ToString();
      }
      else
      {
        nfi = new System.Globalization.NumberFormatInfo();
        nfi.NumberDecimalDigits = 2;
        nfi.NumberGroupSeparator = "";
      }
    }

    private void FormELWList_Load(object sender, EventArgs e)
    {
      // We need to set the location before we do anything to make things scale correctly
      if (Settings.Default.FormELWListPosition.X != 0 || Settings.Default.FormELWListPosition.Y != 0)
      {
        // Holding Shift while the form opens leaves it at the default position, and a stored (0,0)
        // is treated as no saved position.
        if (!KeyPressHandler.ShiftPressed)
        {
          Location = Settings.Default.FormELWListPosition;
        }
      }

      if (!disableScaling)
      {
        // The total is taken before any width changes, so every column is scaled by the same
        // ratio.
        double totalColumnWidth = 0;

        foreach (var column in dataGridView1.Columns)
        {
          totalColumnWidth += ((DataGridViewColumn)column).Width;
        }

        foreach (var column in dataGridView1.Columns)
        {
          // Scrollbar width is removed so the scaled columns fit beside the vertical scrollbar
          // without a horizontal one.
          var dgvw = dataGridView1.Width - SystemInformation.VerticalScrollBarWidth;
          // Widths sum to 1555 at design time; if the grid minus scrollbar is 2345 wide, the ratio
          // is about 1.508 and a 180 column becomes 271 after truncation.
          var adjustedColumnSizeFloat = ((DataGridViewColumn)column).Width * (dgvw / totalColumnWidth);
          ((DataGridViewColumn)column).Width = (int)adjustedColumnSizeFloat;
        }

        using var g = CreateGraphics();
        // At 120 DPI the factor is 1.25, so a 25-pixel row template becomes 31 pixels.
        double DPIScaleFactor = g.DpiX / 96;

        dataGridView1.ColumnHeadersHeight = (int)(dataGridView1.ColumnHeadersHeight * DPIScaleFactor);
        dataGridView1.RowTemplate.Height = (int)(dataGridView1.RowTemplate.Height * DPIScaleFactor);
      }

      // A missing list file leaves the list empty rather than failing.
      _list = new Dictionary<string, ELWListEntry>();
      try
      {
        if (File.Exists(_listfilename))
        {
          // FileShare.ReadWrite lets the file be opened even if another process has it open for
          // writing.
          FileStream filestream = new FileStream(_listfilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

          using (StreamReader streamReader = new StreamReader(filestream))
          {
            String theLine;
            while ((theLine = streamReader.ReadLine()) != null)
            {
              // Each line must be one complete JSON object, the format WriteAll produces.
              ELWListEntry newEntry = JsonSerializer.Deserialize<ELWListEntry>(theLine);
              AddEntry(newEntry);
              // The key is built the same way GetKeyFromRow joins cells 1 and 2; a repeated key
              // makes Dictionary.Add throw, the catch below reports it, and later lines are not
              // read.
              _list.Add(newEntry.SystemName + " " + newEntry.PlanetID, newEntry);
            }
          }
          filestream.Dispose();
        }
      }
      catch (Exception theErr)
      {
        MessageBox.Show("An error occurred in reading ELWList: " + theErr.Message);
      }
      UpdateCountLabel();
      // Column 13 is Discovery Date, so entries show oldest first, with the glyph set by hand to
      // match.
      dataGridView1.Sort(dataGridView1.Columns[13], ListSortDirection.Ascending);
      dataGridView1.Columns[13].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
      btnFindNew.Font = new Font(btnFindNew.Font.FontFamily, btnFindNew.Font.Size, FontStyle.Bold);

    }

    /// <summary>
    /// Every row counts toward the total; a row counts as shown when visible, or always while
    /// hidden entries are being shown.
    /// </summary>
    private void UpdateCountLabel()
    {
      int totalShown = 0;
      int total = 0;

      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        if (row.Visible || _showHidden)
        {
          totalShown++;
        }
        total++;
      }

      lblELWCount.Text = $"Showing {totalShown} of {total} entries";
      Refresh();
    }

    private void AddEntry(ELWListEntry theEntry)
    {
      // Clearing the flag makes the CellValueChanged events raised by these writes do nothing.
      _playerEdit = false;
      // Column 0 is left unset, so new rows start unchecked with a null checkbox value.
      int rowId = dataGridView1.Rows.Add();

      var row = dataGridView1.Rows[rowId];

      row.Cells[1].Value = theEntry.SystemName;
      row.Cells[2].Value = theEntry.PlanetID;
      row.Cells[3].Value = theEntry.DistanceToSol.ToString("n", nfi);
      row.Cells[4].Value = theEntry.FirstDiscoverer;
      row.Cells[5].Value = theEntry.Submitter;
      row.Cells[6].Value = theEntry.SystemStarTypes;
      row.Cells[7].Value = theEntry.IsRinged;
      row.Cells[8].Value = theEntry.IsELM;
      row.Cells[9].Value = theEntry.ELMParent;
      row.Cells[10].Value = theEntry.NumMoons;
      row.Cells[11].Value = theEntry.Notes;
      row.Cells[12].Value = theEntry.ScreenshotURL;
      row.Cells[13].Value = theEntry.DiscoveredDate;

      // Hidden entries start invisible and are greyed in columns 1 to 13, so they stay
      // recognisable when hidden entries are shown.
      if (theEntry.Hidden)
      {
        row.Visible = false;
        for (int colId = 1; colId <= 13; colId++)
        {
          row.Cells[colId].Style.BackColor = System.Drawing.Color.LightGray;
        }
      }

      _playerEdit = true;
    }

    /// <summary>
    /// Copies a user edit from the grid back into the matching _list entry; columns 1, 2, 3 and 13
    /// are read-only and column 0 is only selection, so those fall through.
    /// </summary>
    private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (_playerEdit)
      {
        int rowId = e.RowIndex;
        int colId = e.ColumnIndex;
        string rowKey = GetKeyFromRow(rowId);

        if (_list.ContainsKey(rowKey))
        {
          switch (colId)
          {
            case 0:
              break;
            case 4:
              // A cleared cell is stored as an empty string rather than null.
              _list[rowKey].FirstDiscoverer = dataGridView1.Rows[rowId].Cells[colId].Value == null ? "" : dataGridView1.Rows[rowId].Cells[colId].Value.ToString();
              break;
            case 5:
              _list[rowKey].Submitter = dataGridView1.Rows[rowId].Cells[colId].Value == null ? "" : dataGridView1.Rows[rowId].Cells[colId].Value.ToString();
              break;
            case 6:
              _list[rowKey].SystemStarTypes = dataGridView1.Rows[rowId].Cells[colId].Value == null ? "" : dataGridView1.Rows[rowId].Cells[colId].Value.ToString();
              break;
            case 7:
              _list[rowKey].IsRinged = dataGridView1.Rows[rowId].Cells[colId].Value == null ? "" : dataGridView1.Rows[rowId].Cells[colId].Value.ToString();
              break;
            case 8:
              _list[rowKey].IsELM = dataGridView1.Rows[rowId].Cells[colId].Value == null ? "" : dataGridView1.Rows[rowId].Cells[colId].Value.ToString();
              break;
            case 9:
              _list[rowKey].ELMParent = dataGridView1.Rows[rowId].Cells[colId].Value == null ? "" : dataGridView1.Rows[rowId].Cells[colId].Value.ToString();
              break;
            case 10:
              // An emptied or non-numeric moon count (say "abc", where Convert.ToInt32 throws)
              // puts the previous value back; that write raises this event again, and the restored
              // number is stored unchanged.
              if (dataGridView1.Rows[rowId].Cells[colId].Value == null)
              {
                dataGridView1.Rows[rowId].Cells[colId].Value = _list[rowKey].NumMoons;
              }
              else
              {
                try
                {
                  int value = Convert.ToInt32(dataGridView1.Rows[rowId].Cells[colId].Value);
                  _list[rowKey].NumMoons = value;
                }
                catch
                {
                  dataGridView1.Rows[rowId].Cells[colId].Value = _list[rowKey].NumMoons;
                }
              }
              break;
            case 11:
              _list[rowKey].Notes = dataGridView1.Rows[rowId].Cells[colId].Value == null ? "" : dataGridView1.Rows[rowId].Cells[colId].Value.ToString();
              break;
            case 12:
              _list[rowKey].ScreenshotURL = dataGridView1.Rows[rowId].Cells[colId].Value == null ? "" : dataGridView1.Rows[rowId].Cells[colId].Value.ToString();
              break;
            default:
              break;
          }
        }
      }
    }

    private void ELWListChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Only keys not already in _list are added, so existing entries keep their edits and Hidden
    /// flags; each ELW ID of a system becomes its own row.
    /// </summary>
    private void btnFindNew_Click(object sender, EventArgs e)
    {
      int newEntries = 0;

      try
      {
        if (File.Exists(_elwsystemfilename))
        {
          FileStream filestream = new FileStream(_elwsystemfilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

          using (StreamReader streamReader = new StreamReader(filestream))
          {
            String theLine;
            while ((theLine = streamReader.ReadLine()) != null)
            {
              ELWSystem newEntry = JsonSerializer.Deserialize<ELWSystem>(theLine);

              foreach (string elwPlanetId in newEntry.System.GetELWIds())
              {
                // Must match the key format used by FormELWList_Load and GetKeyFromRow.
                string key = newEntry.System.System.SystemName + " " + elwPlanetId;
                if (!_list.ContainsKey(key))
                {
                  var bodyinfo = newEntry.System.Planets[elwPlanetId];

                  ELWListEntry newLine = new ELWListEntry(newEntry, elwPlanetId);
                  AddEntry(newLine);
                  _list.Add(key, newLine);
                  newEntries++;
                }
              }
            }
          }
          filestream.Dispose();
        }
      }
      catch (Exception theErr)
      {
        // Reading stops at the failing line, but entries added before it remain in the grid and
        // list.
        MessageBox.Show("An error occurred in reading ELWs: " + theErr.Message);
        log.WriteLog("An error occurred in reading ELWs: " + theErr.Message, EDJPLib.LogLevel.Error);
      }

      UpdateCountLabel();
      log.WriteLog($"Found {newEntries} new entries", EDJPLib.LogLevel.Info);
    }

    private void btnToggleHidden_Click(object sender, EventArgs e)
    {
      // Only rows whose entry is Hidden change visibility; grey colouring stays in either mode.
      _showHidden = !_showHidden;
      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        string rowKey = GetKeyFromRow(row);
        if (_list[rowKey].Hidden)
        {
          row.Visible = _showHidden;
        }
      }
      btnToggleHidden.Text = (_showHidden ? "Hide" : "Show") + " Hidden Entries";
      UpdateCountLabel();
    }

    private void btnHideSelection_Click(object sender, EventArgs e)
    {
      SetSelectedHidden(true);
    }

    private void btnUnhideSelection_Click(object sender, EventArgs e)
    {
      SetSelectedHidden(false);
    }

    /// <summary>
    /// Applies the Hidden flag to every checked row, recolours it, and clears its checkbox so it is
    /// no longer selected.
    /// </summary>
    private void SetSelectedHidden(bool theValue)
    {
      // Clearing the selection and current cell means no row being hidden still holds the grid's
      // current cell.
      dataGridView1.ClearSelection();
      dataGridView1.CurrentCell = null;
      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        if (row.Cells[0].Value != null && (bool)row.Cells[0].Value)
        {
          string rowKey = GetKeyFromRow(row);
          _list[rowKey].Hidden = theValue;
          // Hiding makes the row invisible unless hidden entries are shown; unhiding always makes
          // it visible.
          row.Visible = (!theValue || _showHidden);

          for (int colId = 1; colId <= 13; colId++)
          {
            row.Cells[colId].Style.BackColor = (theValue ? System.Drawing.Color.LightGray : System.Drawing.Color.White);
          }
          // Setting the checkbox raises CellValueChanged for column 0, which the handler ignores.
          row.Cells[0].Value = null;
        }
      }
      UpdateCountLabel();
      dataGridView1.Refresh();
    }

    /// <summary>
    /// Hides every row whose upper-cased system name equals a name in the list, so all planets of a
    /// matched system are hidden, not just checked ones.
    /// </summary>
    private void SetListHidden(List<string> theList)
    {
      dataGridView1.ClearSelection();
      dataGridView1.CurrentCell = null;
      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        foreach (string theSystem in theList)
        {
          // The comparison is exact after upper-casing the row only, so names in theList must
          // already be upper case to match.
          if (row.Cells[1].Value != null && row.Cells[1].Value.ToString().ToUpper() == theSystem)
          {
            string rowKey = GetKeyFromRow(row);
            _list[rowKey].Hidden = true;
            row.Visible = _showHidden;

            for (int colId = 1; colId <= 13; colId++)
            {
              row.Cells[colId].Style.BackColor = System.Drawing.Color.LightGray;
            }
            row.Cells[0].Value = false;
          }
        }
      }
      UpdateCountLabel();
    }

    private string GetKeyFromRow(int theRowid)
    {
      return GetKeyFromRow(dataGridView1.Rows[theRowid]);
    }

    private string GetKeyFromRow(DataGridViewRow theRow)
    {
      // Null cells give empty parts, so a row with both cells null yields the key " ".
      return theRow.Cells[1].Value?.ToString() + " " + theRow.Cells[2].Value?.ToString();
    }

    private void btnSelectAll_Click(object sender, EventArgs e)
    {
      SetRowsSelected(true);
    }

    private void btnUnselectAll_Click(object sender, EventArgs e)
    {
      SetRowsSelected(false);
    }

    /// <summary>
    /// Rows that are hidden while hidden entries are not shown keep whatever checkbox state they
    /// had.
    /// </summary>
    private void SetRowsSelected(bool theValue)
    {
      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        string rowKey = GetKeyFromRow(row);
        if (!_list[rowKey].Hidden || _showHidden)
        {
          row.Cells[0].Value = (theValue ? true : false);
        }
      }
    }

    private void btnQuitNoSave_Click(object sender, EventArgs e)
    {
      log.WriteLog("Closing ELWList", LogLevel.Info);
      Close();
      Dispose();
    }

    private void btnQuitSave_Click(object sender, EventArgs e)
    {
      // If writing fails the form stays open so no edits are lost.
      if (!WriteAll()) return;
      log.WriteLog("Closing ELWList", LogLevel.Info);
      Close();
      Dispose();
    }

    private void multiSelectCheck(object sender, EventArgs e)
    {
      MessageBox.Show("Test");
    }

    /// <summary>
    /// The whole file is rewritten with one compact JSON object per line, the format
    /// FormELWList_Load reads back. Lines follow the dictionary's order, not the grid's sort.
    /// IgnoreReadOnlyProperties leaves get-only properties out of the file. A failed write is logged
    /// and shown, and returns false so the form stays open with its edits.
    /// </summary>
    private bool WriteAll()
    {
      try
      {
        JsonSerializerOptions theJOptions = new JsonSerializerOptions { WriteIndented = false, IgnoreReadOnlyProperties = true };
        string jsonOutput = "";

        var lineCount = 0;
        foreach (KeyValuePair<string, ELWListEntry> thePair in _list)
        {
          string jsonString = JsonSerializer.Serialize(thePair.Value, theJOptions);
          jsonOutput += jsonString + "\n";
          lineCount++;
        }

        File.WriteAllText(_listfilename, jsonOutput);
        log.WriteLog($"Wrote {lineCount} lines to {_listfilename} [WriteAll]", LogLevel.Info);
        return true;
      }
      catch (Exception theErr)
      {
        log.WriteLog("Error writing " + _listfilename + " [WriteAll]: " + theErr.Message, LogLevel.Error);
        MessageBox.Show("An error occurred in writing ELWList: " + theErr.Message);
        return false;
      }
    }

    /// <summary>
    /// Builds tab-separated text with CRLF row ends from the _list entries of checked rows, in the
    /// grid's current order; invisible rows are included if checked.
    /// </summary>
    private void btnCopyExcel_Click(object sender, EventArgs e)
    {
      int count = 0;
      string output = "";
      output += "System Name\tPlanet ID\tDist. To Sol\tFirstDiscoverer\tSubmitter\tSystem Star Types\tRinged EL?\tMoon EL?\tELM Parent?\tNum Moons\tNotes\tScreenshotURL\tDiscovery Date\r\n";
      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        if (row.Cells[0].Value != null && (bool)row.Cells[0].Value == true)
        {
          string rowKey = GetKeyFromRow(row);

          // Field values come from the entry, not the grid cells, and the distance uses the same
          // nfi format as the grid.
          output += $"{_list[rowKey].SystemName}\t\"{_list[rowKey].PlanetID}\"\t{_list[rowKey].DistanceToSol.ToString("n", nfi)}\t";
          output += (_list[rowKey].FirstDiscoverer == null ? "" : _list[rowKey].FirstDiscoverer) + "\t";
          output += (_list[rowKey].Submitter == null ? "" : _list[rowKey].Submitter) + "\t";
          output += (_list[rowKey].SystemStarTypes == null ? "" : _list[rowKey].SystemStarTypes) + "\t";
          output += (_list[rowKey].IsRinged == null ? "" : _list[rowKey].IsRinged) + "\t";
          output += (_list[rowKey].IsELM == null ? "" : _list[rowKey].IsELM) + "\t";
          output += (_list[rowKey].ELMParent == null ? "" : _list[rowKey].ELMParent) + "\t";
          output += _list[rowKey].NumMoons.ToString() + "\t";
          output += (_list[rowKey].Notes == null ? "" : _list[rowKey].Notes) + "\t";
          output += (_list[rowKey].ScreenshotURL == null ? "" : _list[rowKey].ScreenshotURL) + "\t";
          // The trailing tab gives each data row one more field separator than the header row.
          output += _list[rowKey].DiscoveredDate.ToString() + "\t";
          output += "\r\n";
          count++;
        }
      }

      ch.SetText(output);
      MessageBox.Show($"{count} ELWs copied to clipboard", "ELW List copied", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Sends the upper-cased names of checked rows to the API and offers to hide rows in systems it
    /// reports as already listed.
    /// </summary>
    private async void btnCheckList_Click(object sender, EventArgs e)
    {
      // The button stays disabled across the await so the check cannot be started twice at once.
      btnCheckList.Enabled = false;

      EDJPHelper theAPI = new EDJPHelper(_version, log);

      List<string> checkSystems = new List<string>();
      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        if (row.Cells[0].Value != null && (bool)row.Cells[0].Value == true)
        {
          // A system with several checked planets is added once per row, so the "Checked" count
          // counts rows, not distinct systems.
          checkSystems.Add(row.Cells[1].Value.ToString().ToUpper());
        }
      }

      var foundSystems = await theAPI.APICheckELWListSystems(checkSystems);

      // The error flag is tested first so foundSystems is only read after a successful call.
      if (theAPI.HasError)
      {
        MessageBox.Show("An error occurred talking to API:\r\n" + theAPI.ErrorMessage, "Error",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      else if (foundSystems.Count == 0)
      {
        MessageBox.Show($"Checked {checkSystems.Count} systems, no duplicate entries found in ELW List", "Results",
          MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      else
      {
        DialogResult result = MessageBox.Show($"Checked {checkSystems.Count} systems, found {foundSystems.Count} entries already on List\r\n\r\nDo you want to mark these are Hidden?", "Results",
          MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        if (result == DialogResult.Yes)
        {
          // Hides every planet in each returned system, through the same upper-case name match
          // used to build the request.
          SetListHidden(foundSystems);
        }
      }
      btnCheckList.Enabled = true;
    }

    private void dataGridView1_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        var absPosition = dataGridView1.PointToScreen(e.Location);

        // Show the popupwindow at our pointer location
        contextMenuStrip1.Show(absPosition);
      }
    }

    private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      // Turns the grid's cell selection into distinct row indices, then checks or unchecks column
      // 0 on each of those rows.
      List<int> selectedRows = new();
      Dictionary<int, bool> rowHasSelectedCells = new();

      for (var cellIndex = 0; cellIndex < dataGridView1.SelectedCells.Count; cellIndex++)
      {
        // The dictionary drops repeats: selected cells in rows 5, 2 and 5 give rows [2, 5] after
        // sorting.
        if (rowHasSelectedCells.ContainsKey(dataGridView1.SelectedCells[cellIndex].RowIndex) == false)
        {
          selectedRows.Add(dataGridView1.SelectedCells[cellIndex].RowIndex);
          rowHasSelectedCells.Add(dataGridView1.SelectedCells[cellIndex].RowIndex, true);
        }
      }

      selectedRows.Sort();

      if (e.ClickedItem.Name == "toolSelect" || e.ClickedItem.Name == "toolDeselect")
      {
        foreach (int i in selectedRows)
        {
          // These writes raise CellValueChanged for column 0, which changes nothing in _list.
          dataGridView1.Rows[i].Cells[0].Value = ((e.ClickedItem.Name == "toolSelect") ? true : false);
        }
      }
    }

    /// <summary>
    /// Builds a BBCode-style table of checked rows; unlike the Excel copy, Screenshot URL comes
    /// before Notes, and empty fields become a single space so no cell is blank.
    /// </summary>
    private void btnCopyForum_Click(object sender, EventArgs e)
    {
      int count = 0;

      string output = "";
      output += "[TABLE]\r\n[TR][TD][B]System name[/B][/TD][TD][B]Planet ID[/B][/TD][TD][B]Dist. from Sol (ly)[/B][/TD][TD][B]First discovered by[/B][/TD][TD][B]Contributed by[/B][/TD][TD][B]System star(s) type[/B][/TD]";
      output += "[TD][B]Ringed EL?[/B][/TD][TD][B]Moon EL?[/B][/TD][TD][B]If ELM, parent type?[/B][/TD][TD][B]No. of moons[/B][/TD][TD][B]Screenshot URL[/B][/TD][TD][B]Notes[/B][/TD][/TR]\r\n";
      foreach (DataGridViewRow row in dataGridView1.Rows)
      {
        if (row.Cells[0].Value != null && (bool)row.Cells[0].Value == true)
        {
          string rowKey = GetKeyFromRow(row);

          output += $"[tr][td]{_list[rowKey].SystemName}[/td][td]{_list[rowKey].PlanetID}[/td][td]{_list[rowKey].DistanceToSol.ToString("n", nfi)} [/td]";
          output += "[td]" + (_list[rowKey].FirstDiscoverer == null ? " " : _list[rowKey].FirstDiscoverer) + "[/td]";
          output += "[td]" + (_list[rowKey].Submitter == null ? " " : _list[rowKey].Submitter) + "[/td]";
          output += "[td]" + (_list[rowKey].SystemStarTypes == null ? " " : _list[rowKey].SystemStarTypes) + "[/td]";
          output += "[td]" + (_list[rowKey].IsRinged == null ? " " : _list[rowKey].IsRinged) + "[/td]";
          output += "[td]" + (_list[rowKey].IsELM == null ? " " : _list[rowKey].IsELM) + "[/td]";
          output += "[td]" + (_list[rowKey].ELMParent == null ? " " : _list[rowKey].ELMParent) + "[/td]";
          output += "[td]" + _list[rowKey].NumMoons.ToString() + "[/td]";
          // The link text drops the http or https prefix while the link target keeps the full
          // address.
          output += "[td]" + (_list[rowKey].ScreenshotURL == null ? " " : "[url=" + _list[rowKey].ScreenshotURL + "]" + _list[rowKey].ScreenshotURL.Replace("https://", "").Replace("http://", "") + "[/url]") + "[/td]";
          output += "[td]" + (_list[rowKey].Notes == null ? " " : _list[rowKey].Notes) + "[/td]";
          output += "[/tr]\r\n";
          count++;
        }
      }
      output += "[/TABLE]";
      ch.SetText(output);
      MessageBox.Show($"{count} ELWs copied to clipboard", "ELW List copied", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private void FormELWList_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Runs on every close, including the window's own close button, which saves the position but
      // not the list; Load restores this position next time.
      Settings.Default.FormELWListPosition = Location;
      Utils.SaveSettings(log);
    }
  }
}
