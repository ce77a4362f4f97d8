/*
 * Maps a data-sale entry: a system name and its body count.
 */
namespace EDJPLib.JSON
{
    public class JournalMultiSellExplorationDataDiscovered
    {
        public string SystemName {get; set;}
        public int NumBodies {get; set;}
    }
}
