/*
 * Holds text either in an in-memory string or on the Windows clipboard, a choice fixed at
 * construction. In clipboard mode, SetText and Clear run the Windows Forms call on a new
 * single-threaded apartment thread. That thread retries up to five times, pausing 100 ms after
 * each failure, and the caller blocks until it ends. Exceptions thrown outside that retry loop are
 * logged at Error level and leave the result false.
 */
using System;
using System.Threading;
using EDJPLib;
using Exception = System.Exception;

namespace EliteDangerousJournalProcessor
{
    public class ClipboardHandler
    {
        private Log _log;
        /// <summary>
        /// Chooses the store that GetText, SetText and Clear use; it is set only in the
        /// constructor.
        /// </summary>
        private bool _internal;
            
        public ClipboardHandler(bool useInternal)
        {
            _internal = useInternal;
            _log = new (Globals.LogLocation, "EDJP", "ClipboardHandler", Globals.LogIncludeTimestampInFilename, true,
                Globals.DefaultLogLevel);
            // Starts empty, so GetText in internal mode returns an empty string rather than null
            // before any SetText.
            InternalClipboard = "";
        }

        public string InternalClipboard { get; set; }

        /// <summary>
        /// The text held where SetText sends it: the in-memory string or the Windows clipboard.
        /// </summary>
        public string GetText() => _internal ? InternalClipboard : System.Windows.Forms.Clipboard.GetText();

        public bool SetText(string theText)
        {
            bool b = false;
            
            try
            {
                // Internal mode stores any value, including null or empty, and reports true.
                if (_internal)
                {
                    InternalClipboard = theText;
                    b = true;
                }
                else
                {
                    // In clipboard mode, null or empty text leaves the clipboard untouched and
                    // SetText returns false.
                    if (!String.IsNullOrEmpty(theText))
                    {
                        var thread = new Thread(() =>
                        {
                            bool set = false;
                            int attempts = 0;
                            while (!set && attempts < 5)
                            {
                                try
                                {
                                    // Reading first skips the write when the clipboard already
                                    // holds the same text.
                                    if (System.Windows.Forms.Clipboard.GetText() != theText)
                                    {
                                        System.Windows.Forms.Clipboard.SetText(theText);
                                    }

                                    set = true;
                                }
                                catch
                                {
                                    // A failure here counts one attempt; after the fifth the loop
                                    // ends and the thread exits without raising anything.
                                    attempts++;
                                    Thread.Sleep(100);
                                }
                            }
                        });

                        // Windows Forms clipboard calls need a single-threaded apartment, and the
                        // state must be set before Start.
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                        // Joining makes the call synchronous, so the clipboard has been handled
                        // before the result is returned.
                        thread.Join();
                        b = true;
                    }
                }
            }
            catch (Exception e)
            {
                _log.WriteLog($"[ClipboardHandler->SetText] {e.Message}",LogLevel.Error);
            }
            return b;
        }

        public bool Clear()
        {
            bool b = false;
            try
            {
                if (_internal)
                {
                    // Clear in internal mode resets to the same empty value the constructor sets.
                    InternalClipboard = "";
                    b = true;
                }
                else
                {
                    var thread = new Thread(() =>
                    {
                        bool set = false;
                        int attempts = 0;
                        while (!set && attempts < 5)
                        {
                            try
                            {
                                System.Windows.Forms.Clipboard.Clear();
                                set = true;
                            }
                            catch
                            {
                                attempts++;
                                Thread.Sleep(100);
                            }
                        }
                    });

                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    thread.Join();
                    b = true;
                }
            }
            catch (Exception e)
            {
                _log.WriteLog($"[ClipboardHandler->Clear] {e.Message}", LogLevel.Error);
            }
            return b;
        }
    }
}
