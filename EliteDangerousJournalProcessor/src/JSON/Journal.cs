/*
 * Records a journal file's name, size and beta flag, written to JSON under the explicit property
 * names shown. The parameterless constructor leaves Filename null, Filesize 0 and IsBeta false
 * until they are set.
 */
using System.Text.Json.Serialization;

namespace EliteDangerousJournalProcessor.JSON
{
    public class Journal
    {
        ///
        /// PUBLIC PROPERTIES SERIALIZED TO JSON
        ///
        
            [JsonPropertyName("Filename")]
            public string Filename { get; set; }

            [JsonPropertyName("Filesize")]
            public long Filesize { get; set; }

            [JsonPropertyName("IsBeta")]
            public bool IsBeta { get; set; }

        /// CONSTRUCTOR(S)
        

            public Journal() 
            { 

            }

            public Journal(string theFilename, long theFilesize, bool theIsBeta) 
            {
                Filename = theFilename;
                Filesize = theFilesize;
                IsBeta = theIsBeta;
            }

    }

}
