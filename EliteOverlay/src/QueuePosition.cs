/*
 * Anchor points for the message queues; Overlay loops over values 0 to 2.
 */
namespace EliteOverlay
{
    public enum QueuePosition
    {
        BottomLeft,
        CenterCenter,
        BottomRight
    }
}
