namespace EDJPLib.JSON
{
    /// <summary>
    /// One ring of a scanned body; the radii are in metres.
    /// </summary>
    public class JournalScanRing
    {
        public string Name { get; set; }
        public string RingClass { get; set; }
        public double MassMT { get; set; }
        public double InnerRad { get; set; }
        public double OuterRad { get; set; }
    }
}
