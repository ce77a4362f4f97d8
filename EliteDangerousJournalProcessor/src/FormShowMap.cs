/*
 * Shows a map bitmap in a borderless, resizable window whose background image is zoomed to fill
 * it. WndProc reports the top band of the client area as a title bar and the bottom-right corner
 * as a resize grip. A left press elsewhere on the form also starts a move by sending a caption
 * click. The Save and Close buttons are hidden while a resize is in progress and re-centred when
 * it ends. Position and size are restored from settings on load and saved on close, and Save
 * writes the bitmap as PNG.
 */
using EDJPLib;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EliteDangerousJournalProcessor
{
    public partial class FormShowMap : Form
    {
        /// <summary>
        /// Sent with HT_CAPTION so the window manager treats the click as a title-bar press and
        /// starts a move.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Side in pixels of the bottom-right square reported as the resize corner.
        /// </summary>
        private const int cGrip = 16; // Grip size
        /// <summary>
        /// Height in pixels of the top band reported as caption.
        /// </summary>
        private const int cCaption = 32; // Caption bar height;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();


        /// <summary>
        /// Set only by the Bitmap constructor; Load shows it as the background and Save writes it
        /// to disk.
        /// </summary>
        Image? img;
        Log? _log;

        public FormShowMap()
        {
            InitializeComponent();
            Icon = Properties.Resources.edjp_icon_64a;
        }

        protected override void WndProc(ref Message m)
        {
            // WM_NCHITTEST. Point(int) splits the packed screen position, the low 32 bits of
            // LParam, into X (low word) and Y (high word).
            if (m.Msg == 0x84)
            {  // Trap WM_NCHITTEST
                Point pos = new Point(unchecked((int)(long)m.LParam));
                // Converted to client coordinates so it can be compared against cCaption and
                // ClientSize.
                pos = this.PointToClient(pos);
                // The caption test runs first; with a 1000x1000 client, (990, 995) is the grip and
                // (990, 10) is caption.
                if (pos.Y < cCaption)
                {
                    m.Result = (IntPtr)HT_CAPTION;
                    return;
                }
                if (pos.X >= this.ClientSize.Width - cGrip && pos.Y >= this.ClientSize.Height - cGrip)
                {
                    m.Result = (IntPtr)17; // HTBOTTOMRIGHT
                    return;
                }
            }
            // Other messages and other hit positions get default handling.
            base.WndProc(ref m);
        }

        public FormShowMap(Bitmap theBmp, Log theLog)
        {
            InitializeComponent();
            Icon = Properties.Resources.edjp_icon_64a;
            img = theBmp;
            _log = theLog;
            // With no border, the WndProc hit-testing is what makes the window movable and
            // resizable.
            this.FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
            // Repaints the whole form on every size change so the zoomed background rescales.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Form Load 
        /// </summary>
        private void FormShowMap_Load(object sender, EventArgs e)
        {
            ControlBox = false;
            Text = string.Empty;
            if ((Settings.Default.FormShowMap.X != 0) || (Settings.Default.FormShowMap.Y != 0))
            {
                if (!KeyPressHandler.ShiftPressed)
                {
                    Location = Settings.Default.FormShowMap;
                }
            }
            // Size is checked separately from position; 1000x1000 is used when nothing is saved or
            // Shift is held.
            if (((Settings.Default.FormShowMapSize.Width != 0) || Settings.Default.FormShowMapSize.Height != 0) && !KeyPressHandler.ShiftPressed)
            {
                Size = Settings.Default.FormShowMapSize;
            }
            else
            {
                Size = new System.Drawing.Size(1000, 1000);
            }
            if (img != null)
            {
                BackgroundImage = img;
            }
            saveFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
        }

        /// <summary>
        /// Form resize end
        /// </summary>
        private void FormShowMap_ResizeEnd(object sender, EventArgs e)
        {
            PlaceButtons();
        }

        /// <summary>
        /// sort the buttons
        /// </summary>
        private void PlaceButtons()
        {
            // With Width 1000 and 73-pixel buttons, Save lands at x=424 and Close at 503, leaving
            // a 6-pixel gap centred. Called only from ResizeEnd, so the first layout uses the
            // designer positions.
            btnSave.Location = new System.Drawing.Point(Width / 2 - btnSave.Width - 3, 3);
            btnClose.Location = new System.Drawing.Point(Width / 2 + 3, 3);
            btnSave.Visible = true;
            btnClose.Visible = true;
        }

        /// <summary>
        /// form resize started
        /// </summary>
        private void FormShowMap_ResizeBegin(object sender, EventArgs e)
        {
            btnSave.Visible = false;
            btnClose.Visible = false;
        }

        /// <summary>
        /// Final cleanup when form closes
        /// </summary>
        private void FormShowMap_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FormShowMap = Location;
            Settings.Default.FormShowMapSize = Size;
            Utils.SaveSettings(_log!);
        }

        /// <summary>
        /// close window
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// for dragging the form around
        /// </summary>
        private void FormShowMap_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                // Releases the capture that the press took so the window manager can take over the
                // drag.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        /// <summary>
        /// save the map 
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Always written as PNG, even if the All Files filter and another extension were
                // chosen.
                img!.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
            }
        }
    }
}
