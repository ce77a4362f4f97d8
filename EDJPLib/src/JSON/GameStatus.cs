/*
 * Maps a status object: timestamp, an unsigned flag word and an optional GUI focus.
 */
using System;

namespace EDJPLib.JSON
{
    using System.Text.Json.Serialization;

    public class GameStatus
    {
        [JsonPropertyName("timestamp")]
        public DateTime TimeStamp { get; set; }

        public uint Flags { get; set; }

        public int? GuiFocus { get; set; }
    }
}
