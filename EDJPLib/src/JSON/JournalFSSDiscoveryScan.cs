/*
 * Maps a discovery-scan entry whose body and non-body counts are copied onto the current system
 * record.
 */
using System;
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalFSSDiscoveryScan
    {
        [JsonPropertyName("timestamp")]
        public DateTime TimeStamp { get; set; }

        [JsonPropertyName("BodyCount")]
        public int BodyCount { get; set; }

        [JsonPropertyName("NonBodyCount")]
        public int NonBodyCount { get; set; }

    }
}
