/*
 * Holds one queued overlay text with its remaining and elapsed display time in milliseconds, the
 * name of the brush to draw it with, and flags for a backdrop and the slide animation.
 */
namespace EliteOverlay
{
    public class Message
    {
        public string Text { get; set; }
        public long TTLRemaining { get; set; }
        public long AliveTime { get; set; }
        public string BrushName { get; set; }
        public bool HasBackground { get; set; }
        public bool Scroll { get; set; }

        public Message(string theText, int theTTL, string theBrush, bool theHasBackground, bool theScroll)
        {
            Text = theText;
            TTLRemaining = theTTL;
            BrushName = theBrush;
            HasBackground = theHasBackground;
            Scroll = theScroll;
            AliveTime = 0;
        }
    }
}
