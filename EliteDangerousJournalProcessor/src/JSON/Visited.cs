/*
 * Records one system visit as a timestamp and an id64, written to JSON under the lower-case names
 * timestamp and id64.
 */
using System.Text.Json.Serialization;

namespace EliteDangerousJournalProcessor.JSON
{
    public class Visited
    {
        ///
        /// PUBLIC PROPERTIES SERIALIZED TO JSON
        ///
        
            [JsonPropertyName("timestamp")]
            public DateTime TimeStamp { get; set; }

            [JsonPropertyName("id64")]
            public ulong id64 { get; set; }


        /// CONSTRUCTOR(S)
        

            public Visited() { }

            public Visited(DateTime theDateTime, ulong theId64) 
            {
                TimeStamp = theDateTime;
                id64 = theId64;
            }
    }

}
