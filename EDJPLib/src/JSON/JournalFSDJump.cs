/*
 * Maps a jump journal entry: timestamp, system name, position array and optional address. The
 * system record built from it treats a missing SystemAddress as zero.
 */
using System;
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalFSDJump
    {

        [JsonPropertyName("timestamp")]
        public DateTime TimeStamp { get; set; }

        [JsonPropertyName("StarSystem")]
        public string StarSystem { get; set; }

        [JsonPropertyName("StarPos")]
        public double[] StarPos { get; set; }

        [JsonPropertyName("SystemAddress")]
        public ulong? SystemAddress { get; set; }

        [JsonPropertyName("event")]
        public string Event { get; set; }
    }
}
