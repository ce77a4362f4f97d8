/*
 * Runs a transparent topmost GameOverlay window that shows timed text from three position queues
 * and, optionally, a scaled full-screen overlay image. The library raises SetupGraphics to create
 * brushes, font and image, DrawGraphics once per frame, and DestroyGraphics on teardown; Run
 * starts that cycle. Each frame draws the head of each queue when the game is active and focused
 * or DisplayOverride is set, then ages every queue against one shared stopwatch. Callers feed it
 * through AddMessage, PurgeQueue, PurgeAllAndDeactivate and UpdateOverlay, which mostly set flags
 * that the next frame acts on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GameOverlay.Drawing;
using GameOverlay.Windows;
using Rectangle = GameOverlay.Drawing.Rectangle;


namespace EliteOverlay
{
    public class Overlay : IDisposable
    {
        private Stopwatch stopwatch;
        private const int DefaultFramesPerSecond = 30;
        public bool Active;
        public bool FSSMode;
        public bool DisplayOverride { get; set; }
        public bool ShowMessageQueues { get; set; }

        public bool HasFocus;
        /// <summary>
        /// One-shot flag: the next frame clears the scene and resets it, wiping text left over
        /// after the overlay was hidden.
        /// </summary>
        public bool ClearScreen;

        private readonly GraphicsWindow _window;
        private readonly Dictionary<string, SolidBrush> _brushes;
        private Font _font;

        private string _fontname;
        private float _fontsize;

        private GameOverlay.Drawing.Image _image;

        private Dictionary<QueuePosition, MessageQueue> _messageQueues;

        private int[] _fontColour;


        private bool loadImages;

        private int xp;
        private int yp;
        /// <summary>
        /// Image opacity from 0 to 1, derived from the percentage passed to the constructor.
        /// </summary>
        private float alpha;

        private int FramesPerSecond;
        /// <summary>
        /// Milliseconds a scrolling message takes to slide in and, separately, to slide out.
        /// </summary>
        private int ScrollTTL;
        private int? _leftMessageOffset;
        private int? _rightMessageOffset;
        private string logfile;
        /// <summary>
        /// Set while a purge runs; a frame that sees it skips aging the queues.
        /// </summary>
        private bool isProcessingQueue;


        public Overlay(string theFont, float theFontSize, int xc, int yc, int xs, int ys, int[] theFontColour, bool theShowMessageQueues, bool theLoadImages, int theAlpha, int? theFPS, int? theLeftMessageOffset, int? theRightMessageOffset, string theLogfile, bool? measurefps, bool? vsync)
        {
            this.stopwatch = new Stopwatch();
            this.stopwatch.Start();

            // A missing FPS, or one outside 0 to 300, falls back to 30.
            FramesPerSecond = !theFPS.HasValue ? DefaultFramesPerSecond : (theFPS.Value <= 300 && theFPS.Value >= 0 ? theFPS.Value : DefaultFramesPerSecond);
            ScrollTTL = 250;

            loadImages = theLoadImages;
            // For example, theAlpha 75 gives 0.75.
            alpha = (float)theAlpha / 100.0f;

            DisplayOverride = false;

            Active = false;
            FSSMode = false;
            HasFocus = false;
            ClearScreen = false;
            _fontname = theFont;
            _fontsize = theFontSize;

            _leftMessageOffset = theLeftMessageOffset;
            _rightMessageOffset = theRightMessageOffset;

            _brushes = new Dictionary<string, SolidBrush>();

            logfile = theLogfile;

            _messageQueues = new Dictionary<QueuePosition, MessageQueue>();
            // All three queues age against the stopwatch started above.
            _messageQueues.Add(QueuePosition.BottomLeft, new MessageQueue(QueuePosition.BottomLeft, ScrollTTL, stopwatch, logfile));
            _messageQueues.Add(QueuePosition.BottomRight, new MessageQueue(QueuePosition.BottomRight, ScrollTTL, stopwatch, logfile));
            _messageQueues.Add(QueuePosition.CenterCenter, new MessageQueue(QueuePosition.CenterCenter, ScrollTTL, stopwatch, logfile));

            _fontColour = theFontColour;

            isProcessingQueue = false;

            ShowMessageQueues = theShowMessageQueues;

            var gfx = new GameOverlay.Drawing.Graphics()
            {
                PerPrimitiveAntiAliasing = true,
                TextAntiAliasing = true,
                MeasureFPS = !measurefps.HasValue || measurefps.GetValueOrDefault(),
                VSync = vsync.HasValue && vsync != false,
            };
            
            _window = new GraphicsWindow(xc, yc, xs, ys, gfx)
            {
                FPS = FramesPerSecond,
                IsTopmost = true,
                IsVisible = true,
                Title = "EDJP Overlay",
                MenuName = "EDJP Overlay",
                ClassName = "EDJP Overlay"
            };

            _window.DestroyGraphics += _window_DestroyGraphics;
            _window.DrawGraphics += _window_DrawGraphics;
            _window.SetupGraphics += _window_SetupGraphics;
        }

        private void _window_SetupGraphics(object sender, SetupGraphicsEventArgs e)
        {
            var gfx = e.Graphics;

            // On a resource rebuild the old brushes are disposed and replaced, while the font and
            // image are kept, hence the early return below.
            if (e.RecreateResources)
            {
                foreach (var pair in _brushes) pair.Value.Dispose();
            }

            _brushes["black"] = gfx.CreateSolidBrush(0, 0, 0);
            _brushes["white"] = gfx.CreateSolidBrush(255, 255, 255);
            _brushes["red"] = gfx.CreateSolidBrush(255, 0, 0);
            _brushes["green"] = gfx.CreateSolidBrush(0, 255, 0);
            _brushes["blue"] = gfx.CreateSolidBrush(0, 0, 255);
            // Alpha 0 makes this backdrop fully transparent for messages without a background; the
            // grey one below is semi-opaque.
            _brushes["background"] = gfx.CreateSolidBrush(51, 54, 63, 0);
            _brushes["greybackground"] = gfx.CreateSolidBrush(0, 0, 0, 144);
            _brushes["grid"] = gfx.CreateSolidBrush(255, 255, 255, 0.2f);
            // _fontColour needs at least three entries, read as red, green and blue.
            _brushes["elite"] = gfx.CreateSolidBrush(_fontColour[0], _fontColour[1], _fontColour[2]);

            if (e.RecreateResources)
            {
                return;
            }
            _font = gfx.CreateFont(_fontname, _fontsize, false, false, false);

            if (loadImages) _loadImages(gfx);
        }

        private void _loadImages(GameOverlay.Drawing.Graphics gfx)
        {
            ImageResizer resizer = new ImageResizer();
            // The image is built at the window's own size, so DrawImage later draws it unscaled.
            _image = new GameOverlay.Drawing.Image(gfx, resizer.GetFSSOverlay(gfx.Width, gfx.Height));

            // Narrower images from ImageResizer are centred: a 3440-wide window with a 2560-wide
            // image gives xp = 440.
            xp = gfx.Width == _image.Width ? 0 : (int)((gfx.Width - _image.Width) / 2f);
            yp = 0;

            // Forces a collection right after the large intermediate bitmaps and PNG buffers go
            // out of scope.
            GC.Collect();
        }


        private void _window_DestroyGraphics(object sender, DestroyGraphicsEventArgs e)
        {
            foreach (var pair in _brushes)
                pair.Value.Dispose();
        }

        private void _window_DrawGraphics(object sender, DrawGraphicsEventArgs e)
        {
            var gfx = e.Graphics;

            gfx.BeginScene();

            // ClearScreen alone still clears once, so a hidden overlay leaves nothing on screen.
            if ((Active && HasFocus) || DisplayOverride || ClearScreen)
            {
                gfx.ClearScene();
                ClearScreen = false;
            }

            if ((Active && HasFocus) || DisplayOverride)
            {
                // Casting 0 to 2 covers every QueuePosition value; only each queue's head message
                // is drawn.
                for (int i = 0; i <= 2; i++)
                {
                    QueuePosition thePosition = (QueuePosition)i;
                    if (_messageQueues[thePosition].Count > 0)
                        ShowMessage(gfx, _messageQueues[thePosition].GetMessage(), thePosition);
                }

                if (loadImages)
                {
                    if (FSSMode || DisplayOverride)
                    {
                        // Drawn after the messages, so the image lies on top of them.
                        gfx.DrawImage(_image, xp, yp, alpha);
                    }
                }
            }

            // Queues keep aging even when nothing is drawn, so messages expire while the game is
            // unfocused.
            if (!isProcessingQueue)
            {
                int totalCount = 0;

                for (int i = 0; i <= 2; i++)
                {
                    QueuePosition thePosition = (QueuePosition)i;

                    _messageQueues[thePosition].Process();
                    totalCount = totalCount + _messageQueues[thePosition].Count;
                }
                // The window stays topmost while any message is pending or FSS mode has focus.
                _window.IsTopmost = totalCount > 0 || (FSSMode && HasFocus);
            }
            isProcessingQueue = false;

            gfx.EndScene();
        }

        private void ShowMessage(GameOverlay.Drawing.Graphics gfx, Message theMessage, QueuePosition thePosition)
        {
            var size = gfx.MeasureString(_font, theMessage.Text);

            double percentage = 100.0;

            // Scrolling messages slide up from the bottom edge during their first ScrollTTL
            // milliseconds and back down during their last.
            if (theMessage.Scroll)
            {
                if (theMessage.AliveTime <= ScrollTTL)
                {
                    // Example: ScrollTTL 250 and AliveTime 125 give 50%; with text 20 high, ypos
                    // is Height minus 11, so half the line shows.
                    percentage = (100.0 / ScrollTTL) * theMessage.AliveTime;
                }
                else if (theMessage.TTLRemaining <= ScrollTTL)
                {
                    percentage = (100.0 / ScrollTTL) * theMessage.TTLRemaining;
                }
            }


            float xpos = 0;
            float ypos = 0;

            
            
            if (thePosition == QueuePosition.BottomLeft)
            {
                xpos = (_leftMessageOffset != null ? _leftMessageOffset.Value : 0)+5;
                // At 100% the line sits size.Y + 2 pixels above the bottom edge.
                ypos = gfx.Height - (int)(((size.Y + 2.0) / 100.0) * percentage);
            }
            else if (thePosition == QueuePosition.BottomRight)
            {
                // Without an offset the text is right-aligned 5 pixels from the window edge; with
                // one, it ends 5 pixels left of that x.
                xpos = (_rightMessageOffset != null ? _rightMessageOffset.Value : gfx.Width) - size.X - 5;
                ypos = gfx.Height - (int)(((size.Y + 2.0) / 100.0) * percentage);
            }
            else if (thePosition == QueuePosition.CenterCenter)
            {
                // Centred messages ignore percentage, so they do not slide.
                xpos = gfx.Width / 2 - (size.X / 2.0f);
                ypos = gfx.Height / 2 - (size.Y / 2.0f);
            }

            // Only drawing is suppressed here, as the queues still run; BrushName must be a key
            // created in _window_SetupGraphics.
            if (ShowMessageQueues || DisplayOverride)
                gfx.DrawTextWithBackground(_font, _brushes[theMessage.BrushName], theMessage.HasBackground ? _brushes["greybackground"] : _brushes["background"], xpos, ypos, theMessage.Text);

        }

        public void PurgeAllAndDeactivate()
        {
            // Tells a concurrent frame to skip Process while the queues are replaced.
            isProcessingQueue = true;

            foreach (var pair in _messageQueues)
                pair.Value.PurgeQueue();

            Active = false;
            // Active false stops drawing, and ClearScreen wipes the last frame once.
            ClearScreen = true;

            isProcessingQueue = false;
        }

        public void PurgeQueue(QueuePosition thePosition)
        {
            isProcessingQueue = true;
            _messageQueues[thePosition].PurgeQueue();
            isProcessingQueue = false;
        }

        public void AddMessage(string theMessage, int TTLMillisecs, QueuePosition thePosition, bool theScroll)
        {
            // Messages always use the configured font colour and the grey backdrop.
            _messageQueues[thePosition].Add(new Message(theMessage, TTLMillisecs, "elite", true, theScroll));
        }

        public void UpdateOverlay(bool isActive, bool hasFocus, bool isFSSMode)
        {
            this.Active = isActive;
            this.HasFocus = hasFocus;
            this.FSSMode = isFSSMode;
            // Forces one clear so the next frame starts from an empty scene whatever the new
            // state.
            this.ClearScreen = true;

            // Topmost follows focus here; the next frame recomputes it from queue contents.
            _window.IsTopmost = HasFocus;
        }

        public void Run()
        {
            // Creates the window, after which the library raises the setup, draw and destroy
            // handlers.
            _window.Create();
        }

        ~Overlay()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Handlers are detached before the brushes and font they use are disposed.
            _window.DestroyGraphics -= _window_DestroyGraphics;
            _window.DrawGraphics -= _window_DrawGraphics;
            _window.SetupGraphics -= _window_SetupGraphics;

            stopwatch.Stop();

            foreach (var pair in _brushes)
                pair.Value.Dispose();
            try
            {
                // _font is set only in SetupGraphics, so disposing before setup ran would throw
                // here; the empty catch swallows that.
                _font.Dispose();
            }
            catch
            {
            }

            if (loadImages && _image != null) _image.Dispose();

            // disposedValue keeps the window from being disposed twice.
            if (!disposedValue)
            {
                _window.Dispose();

                disposedValue = true;
            }
        }

        private bool disposedValue;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
