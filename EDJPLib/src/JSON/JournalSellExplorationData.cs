/*
 * Holds a sell-exploration-data journal entry. Systems starts empty, so an entry without a list
 * reads as no systems sold.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System;

namespace EDJPLib.JSON
{
    public class JournalSellExplorationData
    {
        [JsonPropertyName("timestamp")]
        public DateTime TimeStamp { get; set; }
        public List<string> Systems { get; set; }
        public long BaseValue { get; set; }
        public long Bonus { get; set; }

        public JournalSellExplorationData()
        {
            Systems = new List<string>();
        }
    }
}
