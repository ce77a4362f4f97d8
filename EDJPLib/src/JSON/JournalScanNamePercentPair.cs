/*
 * Pairs a name with a percentage held as a double.
 */
namespace EDJPLib.JSON
{
    public class JournalScanNamePercentPair
    {
        public string Name { get; set; }
        public Double Percent { get; set; }
    }
}
