/*
 * Holds the saved state of a boxel survey and a commander record as plain properties for
 * System.Text.Json. A survey's target is either the single ID64 or, once BoxelsToSurvey has
 * entries, the entry at BoxelsToSurveyPtr, which CurrentID64 resolves. ConvertVersion1ToVersion2
 * must run after loading an old survey so that Seen holds full ID64 values and the list holds the
 * starting value.
 */
using EDJPLib;
using EDJPLib.JSON;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace EliteDangerousJournalProcessor.JSON
{
    public class BoxelSurvey 
    {
        public int Version { get; set; } // Default = 1
        public int CurrentN2 { get; set; }
        public UInt64 ID64 { get; set; }
        public HashSet<UInt64> Seen { get; set; }
        public bool SkipCompleteSystems { get; set; }
        public bool SkipEDSMSystems { get; set; }
        public bool IncrementForwards { get; set; }
        public bool IncrementBoxelForwards { get; set; }
        // If this toggle is set when this survey is loaded, we will send its data to VoxelStellar. False by default.
        public bool SendToVoxStellar { get; set; }

        // Visit flag for VoxelStellar survey recording
        public bool VoxStellarFlag { get; set; }

        // Version 2 system
        public List<UInt64> BoxelsToSurvey { get; set; }
        public int BoxelsToSurveyPtr { get; set; }
        public int SurveyDepth { get; set; }

        /// <summary>
        /// Kept out of JSON. With an empty list it falls back to ID64; otherwise the pointer must
        /// lie within 0..Count-1 or the indexer throws.
        /// </summary>
        [JsonIgnore]
        public UInt64 CurrentID64
        {
            get
            {
                if (BoxelsToSurvey.Count > 0)
                {
                    return BoxelsToSurvey[BoxelsToSurveyPtr];
                }
                return ID64;
            }
        }

        /// <summary>
        /// System.Text.Json calls this before filling properties, so a saved file without a Version
        /// field keeps Version 1 and is picked up by ConvertVersion1ToVersion2.
        /// </summary>
        public BoxelSurvey()
        {
            Seen = new HashSet<UInt64>();
            SkipCompleteSystems = false;
            IncrementForwards = true;
            SkipEDSMSystems = false;
            Version = 1;
            BoxelsToSurvey = new List<UInt64>();
            BoxelsToSurveyPtr = 0;
            SurveyDepth = 0;
            SendToVoxStellar = false;
            IncrementBoxelForwards = true;
        }

        public void ConvertVersion1ToVersion2()
        {
            // Runs once, because afterwards Version is 2 and further calls do nothing.
            if (Version == 1)
            {
                ID64 theId = new ID64( ID64 );
                HashSet<UInt64> newSet = new HashSet<UInt64>();
                // Each old Seen entry is taken as an N2 value, written into the wrapper built from
                // ID64 and read back as a full ID64; duplicates collapse in the new set.
                foreach (UInt64 n2Key in Seen)
                {
                    theId.N2 = (int)n2Key;
                    newSet.Add(theId.GetID64);
                }

                // The list restarts with the survey's own ID64, so CurrentID64 resolves to ID64 at
                // pointer 0.
                BoxelsToSurvey = new List<UInt64>();
                BoxelsToSurvey.Add(ID64);
                BoxelsToSurveyPtr = 0;
                Seen = newSet;
                Version = 2;
            }
        }
    }
}

namespace EliteDangerousJournalProcessor.JSON
{
    public class Commander 
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        [JsonPropertyName("FID")]
        public string FID { get; set; }
        [JsonPropertyName("SystemsVisited")]
        public int SystemsVisited { get; set; }

        /// <summary>
        /// The parameterless form lets System.Text.Json create the object before setting the named
        /// properties.
        /// </summary>
        public Commander()
        {
        }

        /// <summary>
        /// Built from a load-game journal event, with the visit count starting at zero.
        /// </summary>
        public Commander( EDJPLib.JSON.JournalLoadGame theEvent)
        {
            Name = theEvent.Commander;
            FID = theEvent.FID;
            SystemsVisited = 0;
        }

        public Commander(string theName, string theFID)
        {
            Name = theName;
            FID = theFID;
            SystemsVisited = 0;
        }
    }
}
