/*
 * Builds a galaxy map image from one or more saved route files. Each added route is read as JSON,
 * stripped of waypoints that lack coordinates, and stored with the current style choices as a
 * MapOptions entry in _options, while its summary text goes into lboxRoutes at the same index.
 * After each add, ResetAllOptions puts the controls back to their defaults. Make Map loads the
 * embedded galaxy bitmap, can overlay a region-line bitmap, then draws each route's connecting
 * lines and waypoint markers in list order and shows the result in a modal FormShowMap.
 */
using EDJPLib;
using EliteDangerousJournalProcessor.JSON;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Windows.Forms;
using EliteDangerousJournalProcessor.Properties;

namespace EliteDangerousJournalProcessor
{
    public partial class FormMakeMap : Form
    {
        /// <summary>
        /// Created only by the Core constructor; the parameterless constructor leaves this and
        /// _core unset.
        /// </summary>
        Log _log;
        Core _core;

        /// <summary>
        /// Routes queued for drawing; index i always matches item i of lboxRoutes, which the remove
        /// handler relies on.
        /// </summary>
        List<MapOptions> _options;

        /// <summary>
        /// Only builds the controls; Load needs _core, so this form is opened through the Core
        /// constructor.
        /// </summary>
        public FormMakeMap()
        {
            InitializeComponent();
        }

        public FormMakeMap(Core theCore)
        {
            InitializeComponent();

            this.Icon = Properties.Resources.edjp_icon_64a;

            _log = new Log(Globals.LogLocation, "EDJP", "MakeMap", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            _core = theCore;
        }

        private void btnRouteFilename_Click(object sender, EventArgs e)
        {

            // RestoreDirectory, set in Load, keeps the process working directory unchanged after
            // the dialog closes.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtRouteFilename.Text = openFileDialog1.FileName;
            }
        }

        private void FormMakeMap_Load(object sender, EventArgs e)
        {
            // A saved location of (0,0) counts as none saved, and holding Shift skips the restore,
            // leaving the form where Windows places it.
            if ((Settings.Default.FormMakeMap.X != 0) || (Settings.Default.FormMakeMap.Y != 0))
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormMakeMap;
                }
            }

            // Route files are looked for first under DATA and then under the current commander's
            // folder, relative to the working directory.
            openFileDialog1.InitialDirectory = Path.Combine(Environment.CurrentDirectory, "DATA", _core.GetCurrentCommanderFID());
            openFileDialog1.RestoreDirectory = true;

            _options = new List<MapOptions>();

            // Items go in by index because btnAddRoute_Click casts SelectedIndex straight to
            // MapWaypointStyle, so this order must follow that enum's numbering. The same holds
            // for the size list below.
            cboxWaypointStyle.Items.Add("Circle");
            cboxWaypointStyle.Items.Add("Cross (x)");
            cboxWaypointStyle.Items.Add("Cross (+)");
            cboxWaypointStyle.Items.Add("Dot");

            cboxWaypointSize.Items.Add("Small");
            cboxWaypointSize.Items.Add("Medium");
            cboxWaypointSize.Items.Add("Large");

            // The index doubles as the pen width in pixels: index 0 ("No lines") gives width 0 and
            // skips line drawing, and index 2 gives a 2 px pen.
            cboxLineWidth.Items.Add("No lines");
            cboxLineWidth.Items.Add("1 px");
            cboxLineWidth.Items.Add("2 px");
            cboxLineWidth.Items.Add("3 px");
            cboxLineWidth.Items.Add("4 px");
            cboxLineWidth.Items.Add("5 px");

            lblWaypointColor.BackColor = colorDialogWaypoint.Color;
            lblLineColor.BackColor = colorDialogLine.Color;

            // Entry k is drawn for cboxRegion index k+1. Index 0 ("No region lines") has no
            // bitmap.
            region_bmp = new List<String>();
            region_bmp.Add("EliteDangerousJournalProcessor.Resources.region-lines2-edjp.png");
            region_bmp.Add("EliteDangerousJournalProcessor.Resources.region-lines-edjp.png");
            region_bmp.Add("EliteDangerousJournalProcessor.Resources.region-lines-names-edjp.png");


            // Sets the default selections. The combo boxes are DropDownList, so without this
            // SelectedIndex would be -1 until the user picks an item.
            ResetAllOptions();
        }

        private void btnAddRoute_Click(object sender, EventArgs e)
        {
            // An empty box or a path that no longer exists is rejected before any read.
            if ((txtRouteFilename.Text == "") || !System.IO.File.Exists(txtRouteFilename.Text))
            {
                MessageBox.Show("No valid file specified", "No Route", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                Route route = JsonSerializer.Deserialize<Route>(File.ReadAllText(txtRouteFilename.Text));

                List<RouteWaypoint> newRouteWaypoints = new List<RouteWaypoint>();
                // Only waypoints with coordinates can be placed on the map, so the others are set
                // aside.
                foreach (RouteWaypoint rw in route.RouteWaypoints)
                {
                    if (rw.Coords != null)
                    {
                        newRouteWaypoints.Add(rw);
                    }
                }
                if (newRouteWaypoints.Count == 0)
                {
                    MessageBox.Show("No waypoints in route have coordinates so route cannot be used", "No Coordinates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // If some waypoints lack coordinates, the user chooses between dropping them (Yes)
                // and cancelling the add (No). For example, 8 of 10 with coordinates asks before
                // using the 8.
                if (route.RouteWaypoints.Count != newRouteWaypoints.Count)
                {
                    if (MessageBox.Show($"Only {newRouteWaypoints.Count} waypoints out of {route.RouteWaypoints.Count} have coordinates. Ignore systems with missing coordinates?", "Missing Coordinates", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        route.RouteWaypoints = newRouteWaypoints;
                    }
                    else
                    {
                        return;
                    }
                }

                // Every style value is read from the controls at this moment, so later control
                // changes do not alter routes already added.
                MapOptions mo = new MapOptions()
                {
                    Route = route,
                    WaypointStyle = (MapWaypointStyle)cboxWaypointStyle.SelectedIndex,
                    WaypointSize = (MapWaypointSize)cboxWaypointSize.SelectedIndex,
                    WaypointColor = lblWaypointColor.BackColor,
                    LineWidth = cboxLineWidth.SelectedIndex,
                    LineColor = lblLineColor.BackColor,
                    AddSystemName = chkSystemNames.Checked,
                    SystemNameFont = fontDialogSystemName.Font,
                    SystemNameColor = lblFontColor.BackColor,
                    Name = Path.GetFileNameWithoutExtension(txtRouteFilename.Text) + " / " + (MapWaypointStyle)cboxWaypointStyle.SelectedIndex + " / " +
                    (MapWaypointSize)cboxWaypointSize.SelectedIndex + " / " + cboxLineWidth.SelectedIndex + "pt / " + chkSystemNames.Checked
                };
                _options.Add(mo);
                lboxRoutes.Items.Add(mo.Name);

                // Runs only after a successful add; an error or a cancel leaves the user's choices
                // in place.
                ResetAllOptions();
            }
            catch (Exception ex)
            {
                _log.WriteLog("An error occurred: " + ex.Message, LogLevel.Error);
                _log.WriteLog("Stack: " + ex.StackTrace, LogLevel.Error);

                MessageBox.Show("An error occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Also resets the region choice, so every add returns that combo to "No region lines".
        /// </summary>
        private void ResetAllOptions()
        {
            txtRouteFilename.Text = "";
            cboxWaypointStyle.SelectedIndex = 0;
            cboxWaypointSize.SelectedIndex = 1;
            cboxLineWidth.SelectedIndex = 1;
            colorDialogLine.Color = Color.White;
            lblLineColor.BackColor = colorDialogLine.Color;
            colorDialogWaypoint.Color = Color.LawnGreen;
            lblWaypointColor.BackColor = colorDialogWaypoint.Color;
            // Each label's BackColor holds the colour that btnAddRoute_Click stores, so dialog and
            // label are reset together.
            colorDialogFont.Color = Color.LightGoldenrodYellow;
            lblFontColor.BackColor = colorDialogFont.Color;
            fontDialogSystemName.Font = new Font("Arial", 10);
            chkSystemNames.Checked = false;
            // Clearing Checked here does not raise CheckedChanged if it was already false, so the
            // font controls are hidden directly.
            btnFont.Enabled = chkSystemNames.Checked;
            btnFont.Visible = chkSystemNames.Checked;
            lblFontColor.Visible = chkSystemNames.Checked;
            btnFont.Text = fontDialogSystemName.Font.Name + ", " + fontDialogSystemName.Font.SizeInPoints.ToString() + "pt";
            cboxRegion.SelectedIndex = 0;
        }

        List<String> region_bmp;
        private void btnMakeMap_Click(object sender, EventArgs e)
        {
            if (_options.Count == 0)
            {
                MessageBox.Show("No Routes to plot", "No Routes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // Resources are read from the entry assembly by full manifest name, and a wrong
                // name makes the Bitmap constructor throw into the catch below.
                Assembly assembly = Assembly.GetEntryAssembly();
                Bitmap image = new Bitmap(assembly.GetManifestResourceStream("EliteDangerousJournalProcessor.Resources.galaxy-edjp.png"));

                // Everything below draws straight into the loaded galaxy bitmap.
                Graphics g = Graphics.FromImage(image);

                if (chkAntiAlias.Checked)
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                }
                else
                {
                    g.SmoothingMode = SmoothingMode.None;
                }
                // Matters only for the region overlay drawn with DrawImage. Lines and shapes are
                // governed by SmoothingMode.
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                // The region overlay is drawn first, so route lines and markers are drawn over it.
                if (cboxRegion.SelectedIndex > 0)
                {
                    // Load and draw the region lines
                    Bitmap lines = new Bitmap(assembly.GetManifestResourceStream(region_bmp[cboxRegion.SelectedIndex - 1]));
                    g.DrawImage(lines, 0, 0, lines.Width, lines.Height);
                    lines.Dispose();
                }

                // Routes are drawn in list order, so a later route covers earlier ones where they
                // overlap. Within a route, markers go over its own lines.
                foreach (MapOptions opts in _options)
                {
                    if (opts.LineWidth > 0)
                    {
                        using Pen p = new Pen(opts.LineColor, opts.LineWidth);
                        // Joins each waypoint to the next, so n waypoints give n-1 segments, and a
                        // single-waypoint route draws no line.
                        for (int i = 0; i < opts.Route.RouteWaypoints.Count - 1; i++)
                        {
                            DrawLine(g, p, opts.Route.RouteWaypoints[i].Coords, opts.Route.RouteWaypoints[i + 1].Coords);
                        }
                    }

                    using SolidBrush sb = new SolidBrush(opts.WaypointColor);
                    using Pen wpPen = new Pen(sb, (int)opts.WaypointSize + 1);

                    Font font = opts.SystemNameFont;
                    using SolidBrush sbFont = new SolidBrush(opts.SystemNameColor);

                    foreach (RouteWaypoint wp in opts.Route.RouteWaypoints)
                    {
                        if (opts.WaypointStyle == MapWaypointStyle.Circle)
                        {
                            DrawFilledCircle(g, sb, wp.Coords.X, wp.Coords.Z, opts.WaypointSize);
                        }
                        else if (opts.WaypointStyle == MapWaypointStyle.CrossT)
                        {
                            DrawCrossT(g, wpPen, wp.Coords.X, wp.Coords.Z, opts.WaypointSize);
                        }
                        else if (opts.WaypointStyle == MapWaypointStyle.CrossX)
                        {
                            DrawCrossX(g, wpPen, wp.Coords.X, wp.Coords.Z, opts.WaypointSize);
                        }
                        else if (opts.WaypointStyle == MapWaypointStyle.Dot)
                        {
                            DrawDot(g, wpPen, wp.Coords.X, wp.Coords.Z, opts.WaypointSize);
                        }
                        // Labels are drawn right after each marker, so a later marker can overlap
                        // an earlier label.
                        if (opts.AddSystemName)
                        {
                            WriteText(g, sbFont, wp.SystemName, font, wp.Coords.X, wp.Coords.Z, opts.WaypointSize);
                        }
                    }
                }

                g.Dispose();
                // ShowDialog blocks until the viewer closes, so the viewer and the image are
                // disposed only after that.
                FormShowMap fsm = new FormShowMap(image, _log);
                fsm.ShowDialog();
                fsm.Dispose();

                image.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _log.WriteLog("Error: " + ex.Message, LogLevel.Error);
                // The stack trace is written at Info level, while the message above is written at
                // Error.
                _log.WriteLog(ex.StackTrace ?? "", LogLevel.Info);
            }
        }

        /// <summary>
        /// Overload with no offset, used for line ends, cross centres and label anchors.
        /// </summary>
        private Point GetPointFromGalacticCoords(double x, double z)
        {
            return GetPointFromGalacticCoords(x, z, 0);
        }

        /*
            X = (x / 45.0) + 1000, // get the X position on the image
            Y = (-z / 45.0) + 1555.5555555555556, // get the Y position on the image
        */
        private Point GetPointFromGalacticCoords(double x, double z, double offset)
        {
            // Each image pixel spans 45 units, and galactic origin (0,0) maps to pixel
            // (1000,1555). Z is negated because image Y grows downward. The offset moves the point
            // up and left by half a shape's size. For example, x=4500 and z=-9000 give
            // (1100,1755); with offset 11 they give (1094,1750), since the int cast cuts off the
            // fraction.
            return new Point((int)(x / 45.0 + 1000.0 - offset / 2.0), (int)(-z / 45.0 + 1555.5555555555557 - offset / 2.0));
        }

        private void DrawLine(Graphics g, Pen p, Coords s1, Coords s2)
        {
            DrawLine(g, p, s1.X, s1.Z, s2.X, s2.Z);
        }

        private void DrawLine(Graphics g, Pen p, double xc1, double zc1, double xc2, double zc2)
        {
            g.DrawLine(p, GetPointFromGalacticCoords(xc1, zc1), GetPointFromGalacticCoords(xc2, zc2));
        }

        /// <summary>
        /// The diameter is 7, 11 or 15 px by size, and passing it as the offset puts the circle's
        /// centre on the waypoint.
        /// </summary>
        private void DrawFilledCircle(Graphics g, Brush b, double xc, double zc, MapWaypointSize size)
        {
            int circleD = 7;
            if (size == MapWaypointSize.Medium)
            {
                circleD = 11;
            }
            else if (size == MapWaypointSize.Large)
            {
                circleD = 15;
            }
            Point p1 = GetPointFromGalacticCoords(xc, zc, circleD);
            g.FillEllipse(b, p1.X, p1.Y, circleD, circleD);
        }

        /// <summary>
        /// An upright "+" whose arms reach 4, 7 or 10 px from the centre.
        /// </summary>
        private void DrawCrossT(Graphics g, Pen p, double xc, double zc, MapWaypointSize size)
        {
            int c = 4;
            if (size == MapWaypointSize.Medium)
            {
                c = 7;
            }
            else if (size == MapWaypointSize.Large)
            {
                c = 10;
            }
            Point p1 = GetPointFromGalacticCoords(xc, zc);
            g.DrawLine(p, p1.X - c, p1.Y, p1.X + c, p1.Y);
            g.DrawLine(p, p1.X, p1.Y - c, p1.X, p1.Y + c);
        }

        /// <summary>
        /// A c-by-c square outline (1, 3 or 5 px) offset so it sits centred on the point. The pen
        /// width thickens it into a dot.
        /// </summary>
        private void DrawDot(Graphics g, Pen p, double xc, double zc, MapWaypointSize size)
        {
            int c = 1;
            if (size == MapWaypointSize.Medium)
            {
                c = 3;
            }
            else if (size == MapWaypointSize.Large)
            {
                c = 5;
            }
            Point p1 = GetPointFromGalacticCoords(xc, zc, c);
            g.DrawRectangle(p, p1.X, p1.Y, c, c);
        }

        /// <summary>
        /// A diagonal "x" whose half-width is the same 4, 7 or 10 px as the upright cross.
        /// </summary>
        private void DrawCrossX(Graphics g, Pen p, double xc, double zc, MapWaypointSize size)
        {
            int c = 4;
            if (size == MapWaypointSize.Medium)
            {
                c = 7;
            }
            else if (size == MapWaypointSize.Large)
            {
                c = 10;
            }
            Point p1 = GetPointFromGalacticCoords(xc, zc);
            g.DrawLine(p, p1.X - c, p1.Y - c, p1.X + c, p1.Y + c);
            g.DrawLine(p, p1.X - c, p1.Y + c, p1.X + c, p1.Y - c);
        }
        
        private void FormMakeMap_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the current location, which Load restores next time unless it is (0,0).
            Settings.Default.FormMakeMap = Location;
            Utils.SaveSettings(_log);
        }

        /// <summary>
        /// The label acts as a colour swatch. Its BackColor, not the dialog's, is what gets stored
        /// when a route is added.
        /// </summary>
        private void lblLineColor_DoubleClick(object sender, EventArgs e)
        {
            if (colorDialogLine.ShowDialog() == DialogResult.OK)
            {
                lblLineColor.BackColor = colorDialogLine.Color;
            }
        }

        private void btnRemoveSelected_Click(object sender, EventArgs e)
        {
            if (lboxRoutes.SelectedItems.Count == 0)
            {
                return;
            }

            // SelectedIndex is read before the list-box item goes, because removing it changes the
            // selection. The same index removes both entries so the two lists stay aligned.
            _options.RemoveAt(lboxRoutes.SelectedIndex);
            lboxRoutes.Items.RemoveAt(lboxRoutes.SelectedIndex);
        }

        private void lblWaypointColor_DoubleClick(object sender, EventArgs e)
        {
            if (colorDialogWaypoint.ShowDialog() == DialogResult.OK)
            {
                lblWaypointColor.BackColor = colorDialogWaypoint.Color;
            }
        }

        private void WriteText(Graphics g, Brush b, String text, Font font, double xc, double zc, MapWaypointSize wpSize)
        {
            Point p1 = GetPointFromGalacticCoords(xc, zc);
            // The label starts 4, 7 or 8 px right of the waypoint and 2 px below it, so larger
            // markers do not cover the text.
            p1.X += wpSize == MapWaypointSize.Large ? 8 : wpSize == MapWaypointSize.Medium ? 7 : 4;
            p1.Y += 2;
            g.DrawString(text, font, b, p1, StringFormat.GenericDefault);
        }

        private void lblFontColor_DoubleClick(object sender, EventArgs e)
        {
            // The swatch is hidden while names are off, and this check ignores double-clicks in
            // that state too.
            if (!chkSystemNames.Checked)
            {
                return;
            }
            if (colorDialogFont.ShowDialog() == DialogResult.OK)
            {
                lblFontColor.BackColor = colorDialogFont.Color;
            }
        }

        private void chkSystemNames_CheckedChanged(object sender, EventArgs e)
        {
            btnFont.Enabled = chkSystemNames.Checked;
            btnFont.Visible = chkSystemNames.Checked;
            lblFontColor.Visible = chkSystemNames.Checked;
        }

        private void btnFont_Click(object sender, EventArgs e)
        {
            if (fontDialogSystemName.ShowDialog() == DialogResult.OK)
            {
                // The button caption shows the chosen font as name and size, for example "Arial,
                // 10pt".
                btnFont.Text = fontDialogSystemName.Font.Name + ", " + fontDialogSystemName.Font.SizeInPoints.ToString() + "pt";
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lboxRoutes_SelectedValueChanged(object sender, EventArgs e)
        {
            // Keeps Remove disabled when nothing is selected, including after the selected item is
            // removed.
            btnRemoveSelected.Enabled = lboxRoutes.SelectedItems.Count > 0;
        }
    }
}
