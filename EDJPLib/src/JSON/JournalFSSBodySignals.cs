/*
 * Maps a body-signals entry. The constructor creates an empty Signals list, so the list is not
 * null when the JSON omits it.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalFSSBodySignals
    {
        [JsonPropertyName("BodyName")]
        public string BodyName { get; set; }

        public int BodyID { get; set; }
        public UInt64 SystemAddress { get; set; }

        public List<JournalFSSBodySignalsSignals> Signals { get; set; }

        public JournalFSSBodySignals()
        {
            Signals = new List<JournalFSSBodySignalsSignals>();
        }
    }
}
