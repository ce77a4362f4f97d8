// Stand-in for the GameOverlay.Net renderer (Direct2D, Windows only, not served by the registry).
// Only the window members the overlay (EliteOverlay/src/Overlay.cs) calls. There is no
// on-screen window: a background thread raises SetupGraphics once, then DrawGraphics at FPS
// into the Graphics' bitmap, and DestroyGraphics when the window is disposed.
using System.Diagnostics;
using GameOverlay.Drawing;

namespace GameOverlay.Windows
{
    public class SetupGraphicsEventArgs : EventArgs
    {
        public Graphics Graphics { get; }
        public bool RecreateResources { get; }

        internal SetupGraphicsEventArgs(Graphics theGraphics, bool theRecreateResources)
        {
            Graphics = theGraphics;
            RecreateResources = theRecreateResources;
        }
    }

    public class DrawGraphicsEventArgs : EventArgs
    {
        public Graphics Graphics { get; }

        internal DrawGraphicsEventArgs(Graphics theGraphics)
        {
            Graphics = theGraphics;
        }
    }

    public class DestroyGraphicsEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A topmost overlay window of the given size; its frames are drawn by Graphics.
    /// </summary>
    public class GraphicsWindow : IDisposable
    {
        private readonly Graphics _graphics;
        private readonly int _width;
        private readonly int _height;
        private Thread? _thread;
        private volatile bool _stop;

        /// <summary>
        /// Frames per second; 0 or less draws without pause.
        /// </summary>
        public int FPS { get; set; }
        public bool IsTopmost { get; set; }
        public bool IsVisible { get; set; }
        public string Title { get; set; } = "";
        public string MenuName { get; set; } = "";
        public string ClassName { get; set; } = "";

        public event EventHandler<SetupGraphicsEventArgs>? SetupGraphics;
        public event EventHandler<DrawGraphicsEventArgs>? DrawGraphics;
        public event EventHandler<DestroyGraphicsEventArgs>? DestroyGraphics;

        /// <summary>
        /// theX and theY place the window on the desktop; without a window they are not used.
        /// </summary>
        public GraphicsWindow(int theX, int theY, int theWidth, int theHeight, Graphics theDevice)
        {
            _graphics = theDevice;
            _width = theWidth;
            _height = theHeight;
        }

        /// <summary>
        /// Starts the drawing thread and returns at once.
        /// </summary>
        public void Create()
        {
            _thread = new Thread(_run) { IsBackground = true, Name = "GraphicsWindow" };
            _thread.Start();
        }

        private void _run()
        {
            _graphics.Setup(_width, _height);
            SetupGraphics?.Invoke(this, new SetupGraphicsEventArgs(_graphics, false));

            var clock = Stopwatch.StartNew();
            while (!_stop)
            {
                long next = clock.ElapsedMilliseconds + (FPS > 0 ? 1000 / FPS : 0);

                // The handler is read under the lock, so a resource released after unsubscribing
                // waits for the frame that may still use it.
                lock (_graphics.Sync) DrawGraphics?.Invoke(this, new DrawGraphicsEventArgs(_graphics));

                int wait = (int)(next - clock.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
            }
        }

        /// <summary>
        /// Stops the drawing thread, raises DestroyGraphics and frees the frame.
        /// </summary>
        public void Dispose()
        {
            var thread = _thread;
            _thread = null;
            if (thread == null) return;

            _stop = true;
            thread.Join();
            DestroyGraphics?.Invoke(this, new DestroyGraphicsEventArgs());
            _graphics.Destroy();
        }
    }
}
