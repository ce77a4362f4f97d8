using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    /// <summary>
    /// A sale of exploration data covering several systems; the list starts empty.
    /// </summary>
    public class JournalMultiSellExplorationData
    {
        [JsonPropertyName("timestamp")]
        public DateTime TimeStamp { get; set; }
        public List<JournalMultiSellExplorationDataDiscovered> Discovered { get; set; }
        public long BaseValue { get; set; }
        public long Bonus { get; set; }
        public long TotalEarnings { get; set; }

        public JournalMultiSellExplorationData()
        {
            Discovered = new List<JournalMultiSellExplorationDataDiscovered>();
        }
    }
}
