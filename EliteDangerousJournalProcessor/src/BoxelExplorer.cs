/*
 * Runs an interactive explorer for the boxel cells that subdivide a sector. It draws an isometric
 * cube whose grid and highlighted rows mark the selected cell, and it builds system-name prefixes
 * from that cell. State arrives from an ID64 (UpdateID64), from name parts
 * (UpdateSystemComponents) or from the Jump To box, and it lives in the boxel, masscode, prefix
 * and sector fields that the buttons and ReDraw read. ReDraw renders the cube into a bitmap used
 * as the form background and then refreshes the boxel labels. The copy buttons pass one or more
 * prefixes to CopySystemsToClipboard, which expands each into numbered names and appends them to
 * the text held by the ClipboardHandler.
 */
using EDJPLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    public partial class BoxelExplorer : Form
    {
        /// <summary>
        /// When true, the form skips DPI scaling and draws at 1:1; only the main constructor sets
        /// it, before InitializeComponent runs.
        /// </summary>
        private bool disableScaling = false;
        /// <summary>
        /// Selected cell on each axis. The arrow buttons keep each value in 0 to 2^masscode - 1,
        /// but values that arrive through UpdateID64 or UpdateSystemComponents are not checked.
        /// </summary>
        private int boxelX;
        private int boxelY;
        private int boxelZ;
        /// <summary>
        /// Stored inverted: 0 is the largest cell (one per axis) and 7 the smallest (128 per axis),
        /// so 2^masscode is the cell count per axis, and the letter shown is 'a' + 7 - masscode.
        /// </summary>
        private int masscode;
        /// <summary>
        /// Coordinates estimated from the last ID64, used as the origin when the Coordinates label
        /// is built.
        /// </summary>
        private Coords sec_c;
        /// <summary>
        /// Sector of the last ID64; an all-zero value makes both coordinate labels show '-'.
        /// </summary>
        Triplet sector;
        /// <summary>
        /// Sector part of the name that MakeName puts in front of the boxel code.
        /// </summary>
        private string systemprefix;
        private String userAgent;
        /// <summary>
        /// Status colours indexed by the second argument of _setStatus: 0 red, 1 green, 2 dark
        /// blue.
        /// </summary>
        private List<Color> _colors;
        Log _log;
        /// <summary>
        /// Cleared when the form closes, so that later live ID64 updates are ignored.
        /// </summary>
        bool _active;
        /// <summary>
        /// Owned by the form: ReDraw detaches and disposes it before building the next one.
        /// </summary>
        private Bitmap bitmap;
        private ClipboardHandler ch;
        /// <summary>
        /// Pixels per layout unit on each axis (DPI / 96, or 1 when scaling is disabled); every
        /// drawing helper multiplies by these.
        /// </summary>
        private float scalex;
        private float scaley;

        /// <summary>
        /// Sets up only the controls and icon; the scale factors, log, clipboard handler and cell
        /// fields are left unset.
        /// </summary>
        public BoxelExplorer()
        {
            InitializeComponent();
            Icon = Properties.Resources.edjp_icon_64a;
        }

        /// <summary>
        /// Main constructor. It settles DPI handling first, builds the controls, loads the starting
        /// cell from the ID64 without drawing, and stores the log and clipboard handler; the first
        /// drawing happens in the Shown handler.
        /// </summary>
        public BoxelExplorer(ulong theID64, string theUserAgent, Log theLog, bool theDisableScaling, ClipboardHandler thech)
        {
            using Graphics g = CreateGraphics();
            disableScaling = theDisableScaling;
            if (disableScaling)
            { 
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
                // With autoscaling off, the font is shrunk by 96 / DPI so that text keeps its
                // 96-DPI pixel size; at 144 DPI a 9-point font becomes 6 points.
                Font = new Font(Font.FontFamily, Font.Size * 96.0f / g.DpiX, Font.Style, Font.Unit, Font.GdiCharSet, Font.GdiVerticalFont);
                scalex = 1.0f;
                scaley = 1.0f;
            }
            else
            {
                // At 144 DPI both factors are 1.5, so the 660 x 720 layout in ReDraw becomes a 990
                // x 1080 bitmap.
                scalex = disableScaling ? 1.0f : g.DpiX / 96.0f;
                scaley = disableScaling ? 1.0f : g.DpiY / 96.0f;
            }

            InitializeComponent();

            Icon = Properties.Resources.edjp_icon_64a;

            // Marks the form active so that later two-argument UpdateID64 calls take effect.
            _active = true;
            // force true loads the cell unconditionally, and redraw false leaves drawing until the
            // form is shown, since the log and handler are only set further down.
            UpdateID64(theID64, false, true);
            userAgent = theUserAgent;

            _colors = new List<Color>();
            _colors.Add(Color.Red);
            _colors.Add(Color.Green);
            _colors.Add(Color.DarkBlue);
            _log = theLog;
            ch = thech;
        }

        /// <summary>
        /// Live-update entry point. It applies the ID64 only while the form is open and Live
        /// Updates is ticked, and ignores it otherwise; the forced overload it calls sets sec_c and
        /// sector again, along with the cell.
        /// </summary>
        public void UpdateID64(ulong theID64, bool theRedraw)
        {
            if (_active && chkLiveUpdates.Checked)
            {
                ID64 id64 = new ID64(theID64);
                sec_c = id64.EstimateCoords(false, false);
                this.sector = id64.Sector;
                UpdateID64(theID64, theRedraw, true);
            }
        }

        /// <summary>
        /// Decodes the ID64 into sector origin, sector, name prefix, boxel coordinates and inverted
        /// masscode, then optionally redraws. With force false nothing changes.
        /// </summary>
        public void UpdateID64(ulong theID64, bool theRedraw, bool force)
        {
            if (force)
            {
                ID64 id64 = new ID64(theID64);
                sec_c = id64.EstimateCoords(false, false);
                // The prefix comes from the generated full system name, split into its parts.
                SystemNameComponents snc = new SystemNameComponents(new SectorName().GetSystemName(id64));
                this.sector = id64.Sector;
                systemprefix = snc.SectorName;
                boxelX = id64.Boxel.X;
                boxelY = id64.Boxel.Y;
                boxelZ = id64.Boxel.Z;
                // Inverts the ID64 masscode into the stored form, so an ID64 masscode of 0 becomes
                // 7, the finest grid.
                masscode = 7 - id64.Masscode;
                if (theRedraw) ReDraw();
            }
        }

        /// <summary>
        /// Sets the cell from name parts without touching sec_c or sector, so the coordinate labels
        /// keep the values of the last ID64. theMasscode is in name order (0 for 'a') and is
        /// inverted here the same way as in UpdateID64.
        /// </summary>
        public void UpdateSystemComponents(string theSystem, int theBoxelX, int theBoxelY, int theBoxelZ, int theMasscode, bool theRedraw)
        {
            systemprefix = theSystem;
            boxelX = theBoxelX;
            boxelY = theBoxelY;
            boxelZ = theBoxelZ;
            masscode = 7 - theMasscode;
            if (theRedraw) ReDraw();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rebuilds the background image and the boxel labels from the current fields. Any
        /// exception is logged, message at Error level and stack trace at Debug level, and the
        /// labels may then be left only partly updated.
        /// </summary>
        public void ReDraw()
        {
            try
            {
                // Detaches the old image first, so the form never paints a bitmap that has already
                // been disposed.
                BackgroundImage = null;
                if (bitmap != null) bitmap.Dispose();
                // Premultiplied ARGB, sized at 660 x 720 layout units times the DPI factors.
                bitmap = new Bitmap((int)(660 * scalex), (int)(720 * scaley), System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                Graphics g = Graphics.FromImage(bitmap);
                g.Clear(Color.Transparent);
                // (340, 670) is the front-bottom corner of the cube in layout units. The cube then
                // spans x from about 25.4 to 654.6 and reaches up to y = 670 - 666.54 = 3.46,
                // inside the bitmap.
                DrawCube2(g, 340, 670, masscode, boxelX, boxelY, boxelZ);
                g.Dispose();
                // Assigning the bitmap to BackgroundImage keeps it in use until the next ReDraw
                // disposes it.
                BackgroundImage = bitmap;
                Refresh();
            }
            catch (Exception e)
            {
                _log.WriteLog("[ReDraw] " + e.Message, LogLevel.Error);
                _log.WriteLog("[ReDraw] " + e.StackTrace, LogLevel.Debug);
            }
        }

        /// <summary>
        /// Drawing coordinates are in 96-DPI layout units and are turned into pixels only here and
        /// in the two polygon helpers.
        /// </summary>
        private void DrawScaledLine(Graphics g, Pen p, float x, float y, float x2, float y2)
        {
            g.DrawLine(p, x * scalex, y * scaley, x2 * scalex, y2 * scaley);
        }

        /// <summary>
        /// Scales the caller's list in place before filling, so a list must not be passed to a
        /// helper twice or its points would be scaled twice.
        /// </summary>
        private void DrawScaledFilledPolygon(Graphics g, Brush b, List<PointF> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i] = new PointF(points[i].X * scalex, points[i].Y * scaley);
            }
            g.FillPolygon(b, points.ToArray());
        }

        /// <summary>
        /// Same in-place scaling as the filled version, then outlines the polygon.
        /// </summary>
        private void DrawScaledPolygon(Graphics g, Pen p, List<PointF> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i] = new PointF(points[i].X * scalex, points[i].Y * scaley);
            }
            g.DrawPolygon(p, points.ToArray());
        }

        /// <summary>
        /// Draws the isometric cube for grid level mc with cell (hx, hy, hz) highlighted, where (x,
        /// y) is the front-bottom corner. X runs along the lower-right edge, Z along the lower-left
        /// edge and Y straight up; each cell is bw wide and bh tall on screen.
        /// </summary>
        private void DrawCube2(Graphics g, float x, float y, int mc, int hx, int hy, int hz)
        {
            // Overall size factor: edges of 255 and 228 units become about 351.9 tall and 314.6
            // wide.
            float div = 1.38f;

            // Dash and gap lengths for the red row lines and for the grey hidden edges.
            float[] d1 = new float[] { 5f, 6f, 5f, 6f };
            float[] d2 = new float[] { 2f, 2f, 2f, 2f };

            // h is a vertical edge, w is the horizontal reach of a bottom edge and w2 is its rise;
            // w2 = w / 2 gives the 2:1 isometric slope.
            float h = 255 * div;
            float w = 228 * div;
            float w2 = 114 * div;
            using Pen p1 = new Pen(Color.Black, 4);
            using SolidBrush b1 = new SolidBrush(Color.FromArgb(190, 190, 190));
            using SolidBrush b2 = new SolidBrush(Color.FromArgb(194, 194, 194));
            using SolidBrush b3 = new SolidBrush(Color.FromArgb(198, 198, 198));
            using Pen p2 = new Pen(Color.Gray);
            p2.DashPattern = d2;
            using Pen p3 = new Pen(Color.Blue, 2);
            using Pen p4 = new Pen(Color.Red, 1.5f);
            using Pen p5 = new Pen(Color.Red, 1);
            using Pen p6 = new Pen(Color.Gray);
            p4.DashPattern = d1;
            using Pen p7 = new Pen(Color.Red, 2);

            // Cells per axis are 2^mc, so mc = 7 gives 128 and mc = 0 gives one cell; bh, bw and
            // bw2 are one cell's share of h, w and w2.
            int size = (int)Math.Pow(2, mc);
            float bh = 255 * div / size;
            float bw = 228 * div / size;
            float bw2 = 114 * div / size;


            // path1 and path2 are the two back walls that meet at the hidden rear corner (x, y -
            // w), and path3 is the floor; the slightly different greys separate the three faces.
            List<PointF> path1 = new List<PointF>();
            List<PointF> path2 = new List<PointF>();
            List<PointF> path3 = new List<PointF>();
            path1.Add(new PointF(x, y - h - w));
            path1.Add(new PointF(x, y - w));
            path1.Add(new PointF(x - w, y - w2));
            path1.Add(new PointF(x - w, y - w2 - h));
            path2.Add(new PointF(x, y - h - w));
            path2.Add(new PointF(x, y - w));
            path2.Add(new PointF(x + w, y - w2));
            path2.Add(new PointF(x + w, y - w2 - h));
            path3.Add(new PointF(x - w, y - w2));
            path3.Add(new PointF(x, y));
            path3.Add(new PointF(x + w, y - w2));
            path3.Add(new PointF(x, y - w));

            DrawScaledFilledPolygon(g, b1, path1);
            DrawScaledFilledPolygon(g, b2, path2);
            DrawScaledFilledPolygon(g, b3, path3);

            // Thick black visible edges: the front bottom and vertical edges, then the four edges
            // of the top face, which meet at the top vertex (x, y - h - w).
            DrawScaledLine(g, p1, x, y, x - w, y - w2);
            DrawScaledLine(g, p1, x, y, x + w, y - w2);
            DrawScaledLine(g, p1, x, y, x, y - h);

            DrawScaledLine(g, p1, x - w, y - w2, x - w, y - w2 - h);
            DrawScaledLine(g, p1, x + w, y - w2, x + w, y - w2 - h);
            DrawScaledLine(g, p1, x, y - h, x - w, y - w2 - h);
            DrawScaledLine(g, p1, x, y - h, x + w, y - w2 - h);
            DrawScaledLine(g, p1, x + w, y - w2 - h, x, y - w2 - h - w2);
            DrawScaledLine(g, p1, x - w, y - w2 - h, x, y - w2 - h - w2);

            // Dashed grey for the three edges that leave the hidden rear corner.
            DrawScaledLine(g, p2, x, y - h - w, x, y - w);
            DrawScaledLine(g, p2, x, y - w, x + w, y - w2);
            DrawScaledLine(g, p2, x, y - w, x - w, y - w2);

            // Grid lines on the three visible faces. i runs up to size inclusive, so each family
            // has size + 1 lines (129 at mc = 7). The first two lines ring the front faces at
            // height ly, the next two are verticals on the front faces, and the last two cross the
            // top face.
            for (int i = 0; i <= size; i++)
            {
                float ly = bh * i;
                float lx = bw * i;
                float lx2 = bw2 * i;
                DrawScaledLine(g, p6, x, y - ly, x - w, y - w2 - ly);
                DrawScaledLine(g, p6, x, y - ly, x + w, y - w2 - ly);
                DrawScaledLine(g, p6, x - lx, y - lx2, x - lx, y - h - lx2);
                DrawScaledLine(g, p6, x + lx, y - lx2, x + lx, y - h - lx2);
                DrawScaledLine(g, p6, x + w - lx, y - w2 - h + lx2, x - lx, y - w2 - h - w2 + lx2);
                DrawScaledLine(g, p6, x - w + lx, y - w2 - h + lx2, x + lx, y - w2 - h - w2 + lx2);
            }

            // Offsets of the highlighted cell. sx and sy shift by hz cells along Z and hy cells
            // up; ox and oy shift by hx cells along X and hy cells up; ex and ey place the cell's
            // diamond footprint. With mc = 1, hx = 1 and hy = hz = 0 this gives ox = 157.32, oy =
            // 78.66 and sx = sy = 0.
            float sx = bw * hz;
            float sy = bw2 * hz + bh * hy;
            float ox = bw * hx;
            float oy = bw2 * hx + bh * hy;
            float ex = bw * hx - bw * hz;
            float ey = bw2 * hx + bw2 * hz + bw;

            // Dashed red tube through every cell along X at the selected Y and Z: four long lines,
            // a solid red cap on the front-left face where X is 0, and a thin outline at the far
            // end.
            DrawScaledLine(g, p4, x - sx, y - sy, x + w - sx, y - w2 - sy);
            DrawScaledLine(g, p4, x - sx - bw, y - sy - bw2, x + w - sx - bw, y - w2 - sy - bw2);
            DrawScaledLine(g, p4, x - sx, y - sy - bh, x + w - sx, y - w2 - sy - bh);
            DrawScaledLine(g, p4, x - sx - bw, y - sy - bw2 - bh, x + w - sx - bw, y - w2 - sy - bw2 - bh);

            DrawScaledLine(g, p7, x - sx, y - sy, x - sx - bw, y - sy - bw2);
            DrawScaledLine(g, p7, x - sx - bw, y - sy - bw2, x - sx - bw, y - sy - bw2 - bh);
            DrawScaledLine(g, p7, x - sx - bw, y - sy - bw2 - bh, x - sx, y - sy - bh);
            DrawScaledLine(g, p7, x - sx, y - sy - bh, x - sx, y - sy);

            List<PointF> path4 = new List<PointF>();
            path4.Add(new PointF(x + w - sx, y - w2 - sy));
            path4.Add(new PointF(x + w - sx, y - w2 - sy - bh));
            path4.Add(new PointF(x + w - sx - bw, y - w2 - sy - bw2 - bh));
            path4.Add(new PointF(x + w - sx - bw, y - w2 - sy - bw2));
            DrawScaledPolygon(g, p5, path4);

            // The same kind of tube along Z at the selected X and Y, with its solid cap on the
            // front-right face.
            DrawScaledLine(g, p4, x + ox, y - oy, x - w + ox, y - w2 - oy);
            DrawScaledLine(g, p4, x + ox + bw, y - oy - bw2, x - w + ox + bw, y - w2 - oy - bw2);
            DrawScaledLine(g, p4, x + ox + bw, y - oy - bw2 - bh, x - w + ox + bw, y - w2 - oy - bw2 - bh);
            DrawScaledLine(g, p4, x + ox, y - oy - bh, x - w + ox, y - w2 - oy - bh);

            DrawScaledLine(g, p7, x + ox, y - oy, x + ox + bw, y - oy - bw2);
            DrawScaledLine(g, p7, x + ox + bw, y - oy - bw2, x + ox + bw, y - oy - bw2 - bh);
            DrawScaledLine(g, p7, x + ox + bw, y - oy - bw2 - bh, x + ox, y - oy - bh);
            DrawScaledLine(g, p7, x + ox, y - oy - bh, x + ox, y - oy);

            List<PointF> path5 = new List<PointF>();
            path5.Add(new PointF(x - w + ox, y - w2 - oy));
            path5.Add(new PointF(x - w + ox + bw, y - w2 - oy - bw2));
            path5.Add(new PointF(x - w + ox + bw, y - w2 - oy - bw2 - bh));
            path5.Add(new PointF(x - w + ox, y - w2 - oy - bh));
            DrawScaledPolygon(g, p5, path5);

            // Vertical tube through every cell along Y at the selected X and Z, with its solid cap
            // on the top face and the thin outline at the bottom.
            DrawScaledLine(g, p4, x + ex, y - ey, x + ex, y - h - ey);
            DrawScaledLine(g, p4, x + ex - bw, y - ey + bw2, x + ex - bw, y - h - ey + bw2);
            DrawScaledLine(g, p4, x + ex, y - ey + bw, x + ex, y - h - ey + bw);
            DrawScaledLine(g, p4, x + ex + bw, y - ey + bw2, x + ex + bw, y - h - ey + bw2);

            DrawScaledLine(g, p7, x + ex, y - h - ey, x + ex - bw, y - h - ey + bw2);
            DrawScaledLine(g, p7, x + ex - bw, y - h - ey + bw2, x + ex, y - h - ey + bw);
            DrawScaledLine(g, p7, x + ex, y - h - ey + bw, x + ex + bw, y - h - ey + bw2);
            DrawScaledLine(g, p7, x + ex + bw, y - h - ey + bw2, x + ex, y - h - ey);

            List<PointF> path6 = new List<PointF>();
            path6.Add(new PointF(x + ex - bw, y - ey + bw2));
            path6.Add(new PointF(x + ex, y - ey));
            path6.Add(new PointF(x + ex + bw, y - ey + bw2));
            path6.Add(new PointF(x + ex, y - ey + bw));
            DrawScaledPolygon(g, p5, path6);

            // Blue outline of the selected cell where the tubes cross. The X cap is moved hx cells
            // along X, the Z cap is moved hz cells along Z, and the Y cap is moved down by size -
            // hy - 1 cells so that it sits on the cell's top.
            DrawScaledLine(g, p3, x - sx + ox, y - sy - hx * bw2, x - sx - bw + ox, y - sy - bw2 - hx * bw2);
            DrawScaledLine(g, p3, x - sx - bw + ox, y - sy - bw2 - hx * bw2, x - sx - bw + ox, y - sy - bw2 - bh - hx * bw2);
            DrawScaledLine(g, p3, x - sx - bw + ox, y - sy - bw2 - bh - hx * bw2, x - sx + ox, y - sy - bh - hx * bw2);
            DrawScaledLine(g, p3, x - sx + ox, y - sy - bh - hx * bw2, x - sx + ox, y - sy - hx * bw2);

            DrawScaledLine(g, p3, x + ox - sx, y - oy - hz * bw2, x + ox + bw - sx, y - oy - bw2 - hz * bw2);
            DrawScaledLine(g, p3, x + ox + bw - sx, y - oy - bw2 - hz * bw2, x + ox + bw - sx, y - oy - bw2 - bh - hz * bw2);
            DrawScaledLine(g, p3, x + ox + bw - sx, y - oy - bw2 - bh - hz * bw2, x + ox - sx, y - oy - bh - hz * bw2);
            DrawScaledLine(g, p3, x + ox - sx, y - oy - bh - hz * bw2, x + ox - sx, y - oy - hz * bw2);

            DrawScaledLine(g, p3, x + ex, y - h - ey + (size - hy - 1) * bh, x + ex - bw, y - h - ey + bw2 + (size - hy - 1) * bh);
            DrawScaledLine(g, p3, x + ex - bw, y - h - ey + bw2 + (size - hy - 1) * bh, x + ex, y - h - ey + bw + (size - hy - 1) * bh);
            DrawScaledLine(g, p3, x + ex, y - h - ey + bw + (size - hy - 1) * bh, x + ex + bw, y - h - ey + bw2 + (size - hy - 1) * bh);
            DrawScaledLine(g, p3, x + ex + bw, y - h - ey + bw2 + (size - hy - 1) * bh, x + ex, y - h - ey + (size - hy - 1) * bh);

            // The labels are refreshed from the fields, not from the drawing arguments.
            lblBoxel.Text = MakeName(systemprefix, masscode, boxelX, boxelY, boxelZ);

            if (masscode > 0)
            {
                // Integer division gives the parent cell: cell (5, 3, 1) at masscode 3 lies in
                // cell (2, 1, 0) at masscode 2.
                lblBoxelContaining.Text = MakeName(systemprefix, masscode - 1, boxelX / 2, boxelY / 2, boxelZ / 2);
            }
            else
            {
                lblBoxelContaining.Text = "-";
            }

            if (masscode < 7)
            {
                // The eight children are listed with X varying fastest, then Y, then Z;
                // button3_Click adds them in the same order.
                lblBoxelsContained.Text =
                    MakeName(systemprefix, masscode + 1, boxelX * 2, boxelY * 2, boxelZ * 2) + "\n" +
                    MakeName(systemprefix, masscode + 1, boxelX * 2 + 1, boxelY * 2, boxelZ * 2) + "\n" +
                    MakeName(systemprefix, masscode + 1, boxelX * 2, boxelY * 2 + 1, boxelZ * 2) + "\n" +
                    MakeName(systemprefix, masscode + 1, boxelX * 2 + 1, boxelY * 2 + 1, boxelZ * 2) + "\n" +
                    MakeName(systemprefix, masscode + 1, boxelX * 2, boxelY * 2, boxelZ * 2 + 1) + "\n" +
                    MakeName(systemprefix, masscode + 1, boxelX * 2 + 1, boxelY * 2, boxelZ * 2 + 1) + "\n" +
                    MakeName(systemprefix, masscode + 1, boxelX * 2, boxelY * 2 + 1, boxelZ * 2 + 1) + "\n" +
                    MakeName(systemprefix, masscode + 1, boxelX * 2 + 1, boxelY * 2 + 1, boxelZ * 2 + 1);
            }
            else
            {
                lblBoxelsContained.Text = "-";
            }
            // Clears any earlier copy status on each redraw.
            lblStatus.Text = "";
            lblBoxelCoordinates.Text = $"Boxel Coordinates ({boxelX},{boxelY},{boxelZ})";
            // A stored value of 7 shows as 'a' and a stored 0 shows as 'h'.
            lblMasscode.Text = $"Masscode: {(char)(7 - masscode + 97)}";

            try
            {
                if (sector.X == 0 & sector.Y == 0 & sector.Z == 0)
                {
                    lblCoordinates.Text = "Coordinates (-)";
                }
                else
                {
                    // Each cell edge spans 10 * 2^(7 - masscode), which is 10 at 'a' and 1280 at
                    // 'h'. For example, cell (2, 0, 1) at 'c' (stored 5) spans sec_c + (80, 0, 40)
                    // to sec_c + (120, 40, 80). Any exception while formatting is swallowed, so
                    // the previous text stays.
                    lblCoordinates.Text = $"Coordinates ({sec_c.X + boxelX * Math.Pow(2, 7 - masscode) * 10},{sec_c.Y + boxelY * Math.Pow(2, 7 - masscode) * 10},{sec_c.Z + boxelZ * Math.Pow(2, 7 - masscode) * 10}) -> ({sec_c.X + (boxelX + 1) * Math.Pow(2, 7 - masscode) * 10},{sec_c.Y + (boxelY + 1) * Math.Pow(2, 7 - masscode) * 10},{sec_c.Z + (boxelZ + 1) * Math.Pow(2, 7 - masscode) * 10})";
                }
            }
            catch { }
            if (sector.X == 0 & sector.Y == 0 & sector.Z == 0)
            {
                lblSectorCoordinates.Text = $"Sector Coordinates (-)";
            }
            else
            {
                lblSectorCoordinates.Text = $"Sector Coordinates ({sector.X},{sector.Y},{sector.Z})";
            }
        }
        /// <summary>
        /// Short form used for the display labels; it appends system number 0.
        /// </summary>
        public string MakeName(string thesystem, int theMasscode, int theBoxelX, int theBoxelY, int theBoxelZ)
        {
            return MakeName(thesystem, theMasscode, theBoxelX, theBoxelY, theBoxelZ, 0, true);
        }

        /// <summary>
        /// Builds a boxel name by writing the cell index in base 26: three capital letters, a
        /// masscode letter, an optional overflow count and an optional system number. With
        /// includeN2 false the name stops before the number, so CopySystemsToClipboard can append
        /// each number in the range.
        /// </summary>
        public string MakeName(string thesystem, int theMasscode, int theBoxelX, int theBoxelY, int theBoxelZ, int n2, bool includeN2)
        {
            // The index always uses a 128 grid, whatever the masscode. For example, (5, 3, 1)
            // gives 16384 + 384 + 5 = 16773.
            int boxelIndex = theBoxelZ * 128 * 128 + theBoxelY * 128 + theBoxelX;

            // 16773 = 3 + 21·26 + 24·676, so c1, c2 and c3 are 3, 21 and 24, which become D, V and
            // Y; at stored masscode 6 the name is 'prefix DV-Y b'.
            int c1 = boxelIndex % 26;
            int h1 = (boxelIndex - c1) / 26;
            int c2 = h1 % 26;
            int h2 = (h1 - c2) / 26;
            int c3 = h2 % 26;
            int h3 = (h2 - c3) / 26;

            c1 = c1 + 65;
            c2 = c2 + 65;
            c3 = c3 + 65;

            // The masscode letter uses the same 7 - masscode mapping as the masscode label.
            string ret = thesystem + " " + ((char)c1).ToString() + ((char)c2).ToString() + "-" + ((char)c3).ToString() + " " + ((char)(7 - theMasscode + 97)).ToString();
            // h3 is nonzero only once the index reaches 26³ = 17576, and it is written before a
            // dash, as in 'd1-'.
            if (h3 > 0)
            {
                ret = ret + h3.ToString() + "-";
            }
            if (includeN2)
            {
                ret += n2.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Restores the saved window position unless none was stored (0, 0) or Shift is held. It
        /// then empties the handler's text and sets both N2 bounds to 0, so each copy yields one
        /// system per prefix until the bounds are changed.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (Settings.Default.BoxelExplorerPosition.X != 0 || Settings.Default.BoxelExplorerPosition.Y != 0)
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.BoxelExplorerPosition;
                }
            }
            ch.Clear();
            lblStatus.Text = "";
            txtN2Start.Text = "0";
            txtN2End.Text = "0";

            lblJumpTo.Text = "";

            lblMasscode.Text = $"Masscode: {(char)(7 - masscode + 97)}";

            // Each button gets its own tooltip, shown even when the form is inactive.
            ToolTip ttAddBoxel = new ToolTip()
            {
                ShowAlways = true
            };
            ttAddBoxel.SetToolTip(btnAddBoxel, "Add current boxel to clipboard");

            ToolTip ttAddContaining = new ToolTip()
            {
                ShowAlways = true
            };
            ttAddContaining.SetToolTip(btnAddContaining, "Add containing boxel to clipboard");

            ToolTip ttAddContained = new ToolTip()
            {
                ShowAlways = true
            };
            ttAddContained.SetToolTip(btnAddContained, "Add contained boxels to clipboard");

            ToolTip ttYU = new ToolTip()
            {
                ShowAlways = true
            };
            ttYU.SetToolTip(btnYUp, "Increase boxel Y coordinate");

            ToolTip ttYD = new ToolTip()
            {
                ShowAlways = true
            };
            ttYD.SetToolTip(btnYDown, "Decrease boxel Y coordinate");

            ToolTip ttXU = new ToolTip()
            {
                ShowAlways = true
            };
            ttXU.SetToolTip(btnXup, "Increase boxel X coordinate");

            ToolTip ttXD = new ToolTip()
            {
                ShowAlways = true
            };
            ttXD.SetToolTip(btnXdown, "Decrease boxel X coordinate");

            ToolTip ttZU = new ToolTip()
            {
                ShowAlways = true
            };
            ttZU.SetToolTip(btnZUp, "Increase boxel Z coordinate");

            ToolTip ttZD = new ToolTip()
            {
                ShowAlways = true
            };
            ttZD.SetToolTip(btnZDown, "Decrease boxel Z coordinate");

            ToolTip ttXR = new ToolTip()
            {
                ShowAlways = true
            };
            ttXR.SetToolTip(btnAddXRowBoxels, "Add all boxels along current X axis to clipboard");

            ToolTip ttYR = new ToolTip()
            {
                ShowAlways = true
            };
            ttYR.SetToolTip(btnAddYRowBoxels, "Add all boxels along current Y axis to clipboard");

            ToolTip ttZR = new ToolTip()
            {
                ShowAlways = true
            };
            ttZR.SetToolTip(btnAddZRowBoxels, "Add all boxels along current Z axis to clipboard");

            ToolTip ttMCI = new ToolTip()
            {
                ShowAlways = true
            };
            ttMCI.SetToolTip(btnMasscodeInc, "Increase masscode");

            ToolTip ttMCD = new ToolTip()
            {
                ShowAlways = true
            };
            ttMCD.SetToolTip(btnMasscodeDec, "Decrease masscode");

            ToolTip ttCAR = new ToolTip()
            {
                ShowAlways = true
            };
            ttCAR.SetToolTip(btnAddContainingRecursive, "Add all containing boxels (recursively) to clipboard");

            ToolTip ttCTR = new ToolTip()
            {
                ShowAlways = true
            };
            ttCTR.SetToolTip(btnAddContainedRecursive, "Add all contained boxels (recursively) to clipboard");
        }

        /// <summary>
        /// Each arrow moves one cell and redraws only if the new value stays inside 0 to 2^masscode
        /// - 1; at masscode 0 no arrow can move.
        /// </summary>
        private void btnXdown_Click(object sender, EventArgs e)
        {
            if (boxelX > 0)
            {
                boxelX--;
                ReDraw();
            }
        }

        private void btnXup_Click(object sender, EventArgs e)
        {
            // At stored masscode 3 the upper bound is 2³ - 1 = 7.
            if (boxelX < (Math.Pow(2, masscode) - 1))
            {
                boxelX++;
                ReDraw();
            }
        }

        private void btnZDown_Click(object sender, EventArgs e)
        {
            if (boxelZ > 0)
            {
                boxelZ--;
                ReDraw();
            }
        }

        private void btnZUp_Click(object sender, EventArgs e)
        {
            if (boxelZ < (Math.Pow(2, masscode) - 1))
            {
                boxelZ++;
                ReDraw();
            }
        }

        private void btnYUp_Click(object sender, EventArgs e)
        {
            if (boxelY < (Math.Pow(2, masscode) - 1))
            {
                boxelY++;
                ReDraw();
            }
        }

        private void btnYDown_Click(object sender, EventArgs e)
        {
            if (boxelY > 0)
            {
                boxelY--;
                ReDraw();
            }
        }

        /// <summary>
        /// The first drawing happens here, once the form has been shown.
        /// </summary>
        private void BoxelExplorer_Shown(object sender, EventArgs e)
        {
            ReDraw();
        }

        /// <summary>
        /// Clears the handler's text; the count label is reset directly rather than recounted.
        /// </summary>
        private void btnClearClipboard_Click(object sender, EventArgs e)
        {
            ch.Clear();
            lblStatus.Text = "Clipboard cleared";
            lblSystemCount.Text = "Systems in clipboard: 0";
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            ReDraw();
        }

        private void btnAddBoxel_Click(object sender, EventArgs e)
        {
            // includeN2 false leaves the name open, so the N2 range from the text boxes is
            // appended.
            CopySystemsToClipboard(MakeName(systemprefix, masscode, boxelX, boxelY, boxelZ, 0, false), "Current Boxel copied to clipboard");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // At masscode 0 there is no larger cell, so nothing is copied.
            if (masscode == 0) return;
            CopySystemsToClipboard(MakeName(systemprefix, masscode - 1, boxelX / 2, boxelY / 2, boxelZ / 2, 0, false), "Containing Boxel copied to clipboard");
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // At masscode 7 there is no smaller cell.
            if (masscode == 7) return;
            List<string> systems = new List<string>();
            systems.Add(MakeName(systemprefix, masscode + 1, boxelX * 2, boxelY * 2, boxelZ * 2, 0, false));
            systems.Add(MakeName(systemprefix, masscode + 1, boxelX * 2 + 1, boxelY * 2, boxelZ * 2, 0, false));
            systems.Add(MakeName(systemprefix, masscode + 1, boxelX * 2, boxelY * 2 + 1, boxelZ * 2, 0, false));
            systems.Add(MakeName(systemprefix, masscode + 1, boxelX * 2 + 1, boxelY * 2 + 1, boxelZ * 2, 0, false));
            systems.Add(MakeName(systemprefix, masscode + 1, boxelX * 2, boxelY * 2, boxelZ * 2 + 1, 0, false));
            systems.Add(MakeName(systemprefix, masscode + 1, boxelX * 2 + 1, boxelY * 2, boxelZ * 2 + 1, 0, false));
            systems.Add(MakeName(systemprefix, masscode + 1, boxelX * 2, boxelY * 2 + 1, boxelZ * 2 + 1, 0, false));
            systems.Add(MakeName(systemprefix, masscode + 1, boxelX * 2 + 1, boxelY * 2 + 1, boxelZ * 2 + 1, 0, false));

            CopySystemsToClipboard(systems, "Contained Boxels copied to clipboard");
        }

        /// <summary>
        /// Single-prefix form of the list overload.
        /// </summary>
        public void CopySystemsToClipboard(string prefix, string successMessage)
        {
            List<string> prefixes = new List<string>();
            prefixes.Add(prefix);
            CopySystemsToClipboard(prefixes, successMessage);
        }

        /// <summary>
        /// For each prefix, appends one line per system number from the N2 start to the N2 end
        /// inclusive, writes the combined text back and shows the line count. Start 5 and end 3
        /// give P5, P4 and P3, and equal bounds give one line. A non-integer or out-of-range bound
        /// throws inside the try, so the message box appears and the held text is not written back.
        /// </summary>
        public void CopySystemsToClipboard(List<string> prefixes, string successMessage)
        {
            string current = ch.GetText();
            // A null text from the handler is treated as empty.
            if (current == null)
            {
                current = "";
            }

            int endN2;
            int stepN2;
            // Caps the lines per prefix at 16000: start 0 and end 20000 stop after number 15999.
            int max = 16000;
            int n2;
            int limiter = 0;
            try
            {
                lblStatus.Text = "Working...";
                // Forces the label to paint now, because the loop below runs on the UI thread
                // without yielding.
                lblStatus.Refresh();
                foreach (string prefix in prefixes)
                {
                    limiter = 0;
                    // The bounds are parsed again for each prefix. Math.Abs drops a minus sign, so
                    // -3 acts as 3.
                    int startN2 = Math.Abs(Convert.ToInt32(txtN2Start.Text));
                    endN2 = Math.Abs(Convert.ToInt32(txtN2End.Text));
                    stepN2 = startN2 > endN2 ? -1 : 1;
                    bool complete = false;
                    n2 = startN2;
                    string tcurrent = "";
                    while (!complete && limiter < max)
                    {
                        // Checked before appending, so that the end number itself is included.
                        if (n2 == endN2)
                        {
                            complete = true;
                        }
                        tcurrent = tcurrent + prefix + n2.ToString() + "\n";
                        n2 = n2 + stepN2;
                        limiter++;
                    }
                    current = current + tcurrent;
                }
                ch.SetText(current);
                lblStatus.Text = successMessage;
                // Counts the newline characters in the combined text, including those in text that
                // was held before this call.
                int systemcount = current.Split('\n').Length - 1;
                lblSystemCount.Text = "Systems in clipboard: " + systemcount.ToString();
            }
            catch (Exception e)
            {
                // Also shown for any other exception raised in the loop or by the handler.
                MessageBox.Show("N2 bounds must be numerical and integers\n\n" + e.Message);
            }
        }

        private void btnAddBoxel_MouseHover(object sender, EventArgs e)
        {

        }

        private void btnN2Help_Click(object sender, EventArgs e)
        {
            MessageBox.Show("By default, copying any boxel to the clipboard will just copy the first system of the boxel (system 0)\n\nBy setting these values you can generate lists of systems within the boxel\n\nSetting it high will cause a short delay, especially if copying contained boxels or rows of boxels", "What is this?", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Every cell along X at the current Y and Z, 2^masscode prefixes in all, each then
        /// expanded by the N2 range.
        /// </summary>
        private void btnAddXRowBoxels_Click(object sender, EventArgs e)
        {
            List<string> systems = new List<string>();
            for (int i = 0; i < Math.Pow(2, masscode); i++)
            {
                systems.Add(MakeName(systemprefix, masscode, i, boxelY, boxelZ, 0, false));
            }
            CopySystemsToClipboard(systems, "X axis boxels copied to clipboard");
        }

        private void btnAddZRowBoxels_Click(object sender, EventArgs e)
        {
            // Every cell along Z at the current X and Y.
            List<string> systems = new List<string>();
            for (int i = 0; i < Math.Pow(2, masscode); i++)
            {
                systems.Add(MakeName(systemprefix, masscode, boxelX, boxelY, i, 0, false));
            }
            CopySystemsToClipboard(systems, "Z axis boxels copied to clipboard");
        }

        private void btnAddYRowBoxels_Click(object sender, EventArgs e)
        {
            // Every cell along Y at the current X and Z.
            List<string> systems = new List<string>();
            for (int i = 0; i < Math.Pow(2, masscode); i++)
            {
                systems.Add(MakeName(systemprefix, masscode, boxelX, i, boxelZ, 0, false));
            }
            CopySystemsToClipboard(systems, "Y axis boxels copied to clipboard");
        }

        /// <summary>
        /// Moves to the next larger cell (the letter goes up, the stored value goes down) and keeps
        /// the parent of the current cell: 'b' (6) at X = 5 becomes 'c' (5) at X = 2.
        /// </summary>
        private void btnMasscodeInc_Click(object sender, EventArgs e)
        {
            if (masscode > 0)
            {
                boxelX = boxelX / 2;
                boxelY = boxelY / 2;
                boxelZ = boxelZ / 2;
                masscode--;
                lblMasscode.Text = $"Masscode: {(char)(7 - masscode + 97)}";
                ReDraw();
            }
        }

        /// <summary>
        /// Moves to the next smaller cell and keeps the child at the lowest corner, so X = 2
        /// becomes 4.
        /// </summary>
        private void btnMasscodeDec_Click(object sender, EventArgs e)
        {
            if (masscode < 7)
            {
                boxelX = boxelX * 2;
                boxelY = boxelY * 2;
                boxelZ = boxelZ * 2;
                masscode++;
                lblMasscode.Text = $"Masscode: {(char)(7 - masscode + 97)}";
                ReDraw();
            }
        }

        /// <summary>
        /// Reads the Jump To text in one of four ways: empty, a decimal ID64, a bare boxel code, or
        /// anything else, which is looked up by name; each path ends by setting the status line.
        /// </summary>
        private async void btnJump_Click(object sender, EventArgs e)
        {
            // Matches a bare code only: two capitals, a dash, a capital, a space, a masscode
            // letter, then digits or dashes. It is anchored at the start, so a name with a sector
            // in front does not match and goes to the lookup.
            string pattern = @"^([A-Z])([A-Z])-([A-Z]) ([a-h])([0-9\-]+)";

            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(txtJumpTo.Text, pattern);

            txtJumpTo.Focus();
            if (txtJumpTo.Text == "")
            {
                _setStatus("No system specified", 0);
            }
            else if (txtJumpTo.Text.All(char.IsDigit))
            {
                // Digits only; a value above UInt64.MaxValue fails TryParse.
                if (UInt64.TryParse(txtJumpTo.Text, out UInt64 id64))
                {
                    _setStatus("ID64 parsed!", 1);
                    UpdateID64(id64, true, true);
                } else
                {
                    _setStatus("Unable to parse ID64", 0);
                }
            }
            else if (match.Success)
            {
                // The letters become 0 to 25, reversing MakeName.
                int a = (int)match.Groups[1].Value.ToCharArray()[0] - 65;
                int b = (int)match.Groups[2].Value.ToCharArray()[0] - 65;
                int c = (int)match.Groups[3].Value.ToCharArray()[0] - 65;
                char mc = match.Groups[4].Value.ToCharArray()[0];


                // Largest allowed coordinate for the letter: 'a' gives 127 and 'h' gives 0.
                int maxBoxel = ((int)Math.Pow(2, 7 - (mc - 97))) - 1;
                int d = 0;
                // The overflow count is the number before a dash, as in 'd1-23'. Without a dash it
                // stays 0 and the trailing number is ignored.
                if (match.Groups[5].Value.Contains('-'))
                {
                    string[] parts = match.Groups[5].Value.Split('-');
                    if (parts.Length > 1 && parts[0].Length > 0)
                    {
                        Int32.TryParse(parts[0], out d);
                    }
                }
                // For 'DV-Y b0': 3 + 21·26 + 24·676 = 16773, so rx = 16773 % 128 = 5, then ry =
                // 131 % 128 = 3 and rz = 1, all within the 63 allowed for 'b'.
                int yd = a + (b * 26) + (c * 26 * 26) + (d * 26 * 26 * 26);

                int rx = yd % 128;
                int nd = (yd - rx) / 128;

                int ry = nd % 128;
                int rz = (nd - ry) / 128;

                if (rx > maxBoxel || ry > maxBoxel || rz > maxBoxel)
                {
                    _setStatus("Unable to parse boxel", 0);
                }
                else
                {
                    _setStatus("Boxel parsed!", 1);
                    // Runs the live-update path with ID64 0, which acts only while Live Updates is
                    // ticked, and without a redraw; the next call does the redraw.
                    UpdateID64(0, false);
                    // The prefix is the literal 'Sector' because a bare code carries no sector
                    // name, and mc - 97 is the masscode in name order.
                    UpdateSystemComponents("Sector", rx, ry, rz, mc - 97, true);
                }
            }
            else
            {
                _setStatus("Looking up system...", 1);
                // Disabled during the await so a second lookup cannot start; the finally block
                // turns it back on in every outcome.
                btnJump.Enabled = false;
                try
                {
                    EDJPLib.EDSMHelper helper = new EDJPLib.EDSMHelper(userAgent, _log);
                    var sys = await helper.GetSystemBasic(txtJumpTo.Text);
                    // An error flag, a missing system, an empty name, or a missing or zero ID64
                    // all count as not found.
                    if (helper.HasError || sys == null || sys.Name == String.Empty || sys.Name == null || String.IsNullOrEmpty(sys.Name) || sys.Id64 == null || sys.Id64 == 0)
                    { 
                        string err = helper.HasError ? helper.ErrorMessage : "An error occurred during lookup";

                        // Fallback: the cell is derived from the name itself when the name parses
                        // as a generated name that yields three coordinates, and the status turns
                        // dark blue.
                        SystemNameComponents snc = new SystemNameComponents(txtJumpTo.Text);
                        int[] id = snc.GetBoxelFromCode();
                        if (snc.IsProcGen && id.Length == 3)
                        {
                            _setStatus(err + "\r\nBoxel position calculated instead", 2);
                            UpdateSystemComponents(snc.SectorName, id[0], id[1], id[2], snc.Masscode, true);
                        }
                        else
                        {
                            _setStatus(err + "\r\nUnable to calculate boxel position", 0);
                        }
                    }
                    else
                    {
                        _setStatus("System found!", 1);
                        // Found: loads the system's ID64 with force, whether or not Live Updates
                        // is ticked.
                        UpdateID64(sys.Id64.Value, true, true);
                    }
                } catch
                {
                    _setStatus("An error occurred!", 0);
                } finally
                {
                    btnJump.Enabled = true;
                }
            }
        }

        private void _setStatus(String theText, int theCol)
        {
            // theCol indexes _colors, so only 0, 1 and 2 are valid.
            lblJumpTo.ForeColor = _colors[theCol];
            lblJumpTo.Text = theText;
        }

        private void BoxelExplorer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops live updates, then saves the window position for the next Load.
            _active = false;
            Settings.Default.BoxelExplorerPosition = Location;
            Utils.SaveSettings(_log); 
        }

        /// <summary>
        /// One pending cell in the breadth-first walk of btnAddContainedRecursive: Code is the
        /// stored masscode and X, Y and Z are the cell's coordinates.
        /// </summary>
        public struct BList
        {
            public int Code;
            public int X;
            public int Y;
            public int Z;
            public BList(int c, int x, int y, int z)
            {
                Code = c;
                X = x;
                Y = y;
                Z = z;
            }
        }

        private void btnAddContainingRecursive_Click(object sender, EventArgs e)
        {

            // Copies every ancestor, from the parent up to masscode 0, each through its own
            // CopySystemsToClipboard call that appends to the held text. At masscode 3 and X = 5
            // the X values are 2, 1 and 0.
            for (int i = 1; masscode - i >= 0; i++)
            {
                CopySystemsToClipboard(MakeName(systemprefix, masscode - i, boxelX / (int)Math.Pow(2, i), boxelY / (int)Math.Pow(2, i), boxelZ / (int)Math.Pow(2, i), 0, false), "All Containing Boxels copied to clipboard");
            }
        }

        private void btnAddContainedRecursive_Click(object sender, EventArgs e)
        {
            // Stored masscodes 0 to 2 ('h' to 'f') ask for confirmation first, because the walk
            // covers every descendant down to 7.
            if (masscode < 3)
            {
                if (MessageBox.Show("Processing contained boxels for higher masscodes is slow and may make your computer unresponsive. Are you sure?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            // Walks all descendants breadth first, using the list as a queue that grows while it
            // is read; cells at 7 add no children, so the loop ends. From masscode 3 that is 8 +
            // 64 + 512 + 4096 = 4680 names, and from 0 it is 2,396,744, each then multiplied by
            // the N2 range.
            if (masscode < 7)
            {
                List<string> systems = new List<string>();
                List<BList> boxels = new List<BList>();
                boxels.Add(new BList(masscode + 1, boxelX * 2, boxelY * 2, boxelZ * 2));
                boxels.Add(new BList(masscode + 1, boxelX * 2 + 1, boxelY * 2, boxelZ * 2));
                boxels.Add(new BList(masscode + 1, boxelX * 2, boxelY * 2 + 1, boxelZ * 2));
                boxels.Add(new BList(masscode + 1, boxelX * 2 + 1, boxelY * 2 + 1, boxelZ * 2));
                boxels.Add(new BList(masscode + 1, boxelX * 2, boxelY * 2, boxelZ * 2 + 1));
                boxels.Add(new BList(masscode + 1, boxelX * 2 + 1, boxelY * 2, boxelZ * 2 + 1));
                boxels.Add(new BList(masscode + 1, boxelX * 2, boxelY * 2 + 1, boxelZ * 2 + 1));
                boxels.Add(new BList(masscode + 1, boxelX * 2 + 1, boxelY * 2 + 1, boxelZ * 2 + 1));

                // Wait cursor for the long walk, restored after the copy.
                Cursor.Current = Cursors.WaitCursor;
                for (int i = 0; i < boxels.Count; i++)
                {
                    BList b = boxels[i];
                    systems.Add(MakeName(systemprefix, b.Code, b.X, b.Y, b.Z, 0, false));
                    if (b.Code < 7)
                    {
                        boxels.Add(new BList(b.Code + 1, b.X * 2, b.Y * 2, b.Z * 2));
                        boxels.Add(new BList(b.Code + 1, b.X * 2 + 1, b.Y * 2, b.Z * 2));
                        boxels.Add(new BList(b.Code + 1, b.X * 2, b.Y * 2 + 1, b.Z * 2));
                        boxels.Add(new BList(b.Code + 1, b.X * 2 + 1, b.Y * 2 + 1, b.Z * 2));
                        boxels.Add(new BList(b.Code + 1, b.X * 2, b.Y * 2, b.Z * 2 + 1));
                        boxels.Add(new BList(b.Code + 1, b.X * 2 + 1, b.Y * 2, b.Z * 2 + 1));
                        boxels.Add(new BList(b.Code + 1, b.X * 2, b.Y * 2 + 1, b.Z * 2 + 1));
                        boxels.Add(new BList(b.Code + 1, b.X * 2 + 1, b.Y * 2 + 1, b.Z * 2 + 1));
                    }
                }

                CopySystemsToClipboard(systems, "Contained Boxels copied to clipboard");
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
