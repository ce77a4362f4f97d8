// Stand-in for the GameOverlay.Net renderer (Direct2D, Windows only, not served by the registry).
// Only the drawing members the overlay (EliteOverlay/src/Overlay.cs) calls; they draw with
// System.Drawing into a bitmap of the window's size. When the environment variable
// GAMEOVERLAY_FRAME_PNG names a file, each finished frame is saved there as PNG.
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using SD = System.Drawing;

namespace GameOverlay.Drawing
{
    /// <summary>
    /// A point; MeasureString returns the width and height of a text in it.
    /// </summary>
    public struct Point
    {
        public float X;
        public float Y;

        public Point(float theX, float theY)
        {
            X = theX;
            Y = theY;
        }
    }

    /// <summary>
    /// A rectangle; the overlay only names it in a using alias.
    /// </summary>
    public struct Rectangle
    {
    }

    /// <summary>
    /// A brush of one colour.
    /// </summary>
    public class SolidBrush : IDisposable
    {
        private readonly Graphics _owner;
        internal readonly SD.SolidBrush Brush;

        internal SolidBrush(Graphics theOwner, SD.Color theColour)
        {
            _owner = theOwner;
            Brush = new SD.SolidBrush(theColour);
        }

        public void Dispose()
        {
            // Waits for a frame being drawn with it.
            lock (_owner.Sync) Brush.Dispose();
        }
    }

    /// <summary>
    /// A font; its size is in pixels, as Direct2D's device-independent pixels are at 96 DPI.
    /// </summary>
    public class Font : IDisposable
    {
        private readonly Graphics _owner;
        internal readonly SD.Font Native;

        internal Font(Graphics theOwner, string theFamily, float theSize, bool theBold, bool theItalic)
        {
            _owner = theOwner;
            // System.Drawing falls back to a default family when theFamily is not installed.
            Native = new SD.Font(theFamily, theSize, (theBold ? SD.FontStyle.Bold : 0) | (theItalic ? SD.FontStyle.Italic : 0), SD.GraphicsUnit.Pixel);
        }

        public void Dispose()
        {
            lock (_owner.Sync) Native.Dispose();
        }
    }

    /// <summary>
    /// An image decoded from PNG (or any format System.Drawing reads) bytes.
    /// </summary>
    public class Image : IDisposable
    {
        private readonly Graphics _owner;
        internal readonly SD.Bitmap Bitmap;

        public Image(Graphics theDevice, byte[] theBytes)
        {
            _owner = theDevice;
            using (var stream = new MemoryStream(theBytes))
            using (var decoded = new SD.Bitmap(stream))
                Bitmap = new SD.Bitmap(decoded);
        }

        public float Width => Bitmap.Width;

        public void Dispose()
        {
            lock (_owner.Sync) Bitmap.Dispose();
        }
    }

    /// <summary>
    /// The drawing device of a window. Scenes are drawn between BeginScene and EndScene into a
    /// transparent bitmap of the window's size, which keeps its content until it is cleared.
    /// </summary>
    public class Graphics
    {
        /// <summary>
        /// Held while a frame is drawn; resources are released under it.
        /// </summary>
        internal readonly object Sync = new object();

        private SD.Bitmap? _frame;
        private SD.Graphics? _scene;

        public bool PerPrimitiveAntiAliasing { get; set; }
        public bool TextAntiAliasing { get; set; }

        /// <summary>
        /// Kept for the caller; nothing here measures frame rates.
        /// </summary>
        public bool MeasureFPS { get; set; }

        /// <summary>
        /// Kept for the caller; there is no display to synchronise with.
        /// </summary>
        public bool VSync { get; set; }

        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// Makes the frame bitmap; called by the window before SetupGraphics.
        /// </summary>
        internal void Setup(int theWidth, int theHeight)
        {
            Width = theWidth;
            Height = theHeight;
            _frame = new SD.Bitmap(theWidth, theHeight, PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Frees the frame bitmap; called by the window after DestroyGraphics.
        /// </summary>
        internal void Destroy()
        {
            _frame?.Dispose();
            _frame = null;
        }

        public void BeginScene()
        {
            _scene = SD.Graphics.FromImage(_frame!);
            _scene.SmoothingMode = PerPrimitiveAntiAliasing ? SmoothingMode.AntiAlias : SmoothingMode.None;
            _scene.TextRenderingHint = TextAntiAliasing ? TextRenderingHint.AntiAlias : TextRenderingHint.SingleBitPerPixelGridFit;
        }

        public void EndScene()
        {
            _scene?.Dispose();
            _scene = null;

            string? file = Environment.GetEnvironmentVariable("GAMEOVERLAY_FRAME_PNG");
            if (!string.IsNullOrEmpty(file)) _frame!.Save(file, ImageFormat.Png);
        }

        public void ClearScene()
        {
            _scene!.Clear(SD.Color.Transparent);
        }

        public SolidBrush CreateSolidBrush(int r, int g, int b, int a = 255)
        {
            return new SolidBrush(this, SD.Color.FromArgb(a, r, g, b));
        }

        /// <summary>
        /// Components run from 0 to 1; a component above 1 is read as 0..255.
        /// </summary>
        public SolidBrush CreateSolidBrush(float r, float g, float b, float a = 1f)
        {
            return CreateSolidBrush(Component(r), Component(g), Component(b), Component(a));
        }

        private static int Component(float theValue)
        {
            return (int)Math.Round(theValue > 1f ? theValue : theValue * 255f);
        }

        /// <summary>
        /// theWordWrapping is not used: text is laid out on one line.
        /// </summary>
        public Font CreateFont(string theFontFamilyName, float theSize, bool theBold, bool theItalic, bool theWordWrapping)
        {
            return new Font(this, theFontFamilyName, theSize, theBold, theItalic);
        }

        /// <summary>
        /// Width (X) and height (Y) of theText; called while a scene is drawn.
        /// </summary>
        public Point MeasureString(Font theFont, string theText)
        {
            var size = _scene!.MeasureString(theText, theFont.Native, SD.PointF.Empty, SD.StringFormat.GenericTypographic);
            return new Point(size.Width, size.Height);
        }

        /// <summary>
        /// Fills the text's box, widened on each side by a quarter of the font size, then draws the text.
        /// </summary>
        public void DrawTextWithBackground(Font theFont, SolidBrush theBrush, SolidBrush theBackground, float x, float y, string theText)
        {
            var size = MeasureString(theFont, theText);
            float margin = theFont.Native.Size / 4f;
            _scene!.FillRectangle(theBackground.Brush, x - margin, y - margin, size.X + 2 * margin, size.Y + 2 * margin);
            _scene.DrawString(theText, theFont.Native, theBrush.Brush, x, y, SD.StringFormat.GenericTypographic);
        }

        public void DrawImage(Image theImage, float x, float y, float theOpacity)
        {
            var bitmap = theImage.Bitmap;
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = theOpacity });
                _scene!.DrawImage(bitmap, new SD.Rectangle((int)x, (int)y, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, SD.GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
