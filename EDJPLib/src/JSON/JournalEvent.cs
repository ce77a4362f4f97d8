/*
 * Reads only a journal entry's event-type name and ignores all other fields.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalEvent
    {
        [JsonPropertyName("event")]
        public string Event { get; set; }

    }
}
