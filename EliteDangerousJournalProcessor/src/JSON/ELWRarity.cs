/*
 * Scores how rare a body's attributes are, using per-category criterion counts. Categories maps
 * each category name to criterion rows with counts. UpdateWeightedScores must run after the counts
 * are loaded, because GetScore returns each row's stored WeightedScore, which starts at 0.
 * GetRanking turns a score into a label from ScoreRankings. The static EDSMConversionLookup and
 * ReverseLookupType translate EDSM type codes back into the display names used as criteria.
 */
using EDJPLib;
using EDJPLib.JSON;

namespace EliteDangerousJournalProcessor.JSON
{
    public class ELWRarity
    {
        /// <summary>
        /// Maps display names to lower-case EDSM type codes. The collection initializer throws on a
        /// repeated key, so each display name may appear only once.
        /// </summary>
        public static Dictionary<string, string> EDSMConversionLookup = new Dictionary<string, string>
        {
            { "White Dwarf (DAV) Star", "dav" },
            { "CHd Star", "chd" },
            { "M (Red giant) Star", "m_redgiant" },
            { "F (White super giant) Star", "f_whitesupergiant" },
            { "Helium-rich gas giant", "helium rich gas giant" },
            { "Class IV gas giant", "sudarsky class iv gas giant" },
            { "A (Blue-White super giant) Star", "a_bluewhitesupergiant" },
            { "Wolf-Rayet Star", "w" },
            { "L (Brown dwarf) Star", "l" },
            { "M (Red dwarf) Star", "m" },
            { "Black Hole", "h" },
            { "Helium gas giant", "helium gas giant" },
            { "White Dwarf (D) Star", "d" },
            { "Rocky Ice world", "rocky ice body" },
            { "White Dwarf (DQ) Star", "dq" },
            { "B (Blue-White) Star", "b" },
            { "X", "x" },
            { "White Dwarf (DCV) Star", "dcv" },
            { "CS Star", "cs" },
            { "F (White) Star", "f" },
            { "Wolf-Rayet N Star", "wn" },
            { "Y (Brown dwarf) Star", "y" },
            { "G (White-Yellow) Star", "g" },
            { "S-type Star", "s" },
            { "K (Yellow-Orange giant) Star", "k_orangegiant" },
            { "High metal content world", "high metal content body" },
            { "CH Star", "ch" },
            { "White Dwarf (DA) Star", "da" },
            { "Class III gas giant", "sudarsky class iii gas giant" },
            { "Water world", "water world" },
            { "White Dwarf (DC) Star", "dc" },
            { "Gas giant with ammonia-based life", "gas giant with ammonia based life" },
            { "Neutron Star", "n" },
            { "Herbig Ae/Be Star", "aebe" },
            { "Wolf-Rayet NC Star", "wnc" },
            { "C Star", "c" },
            { "Icy body", "icy body" },
            { "White Dwarf (DBZ) Star", "dbz" },
            { "CN Star", "cn" },
            { "White Dwarf (DAB) Star", "dab" },
            { "B (Blue-White super giant) Star", "b_bluewhitesupergiant" },
            { "M (Red super giant) Star", "m_redsupergiant" },
            { "White Dwarf (DAZ) Star", "daz" },
            { "Earth-like world", "earthlike body" },
            { "Water giant with life", "water giant with life" },
            { "White Dwarf (DOV) Star", "dov" },
            { "Metal-rich body", "metal rich body" },
            { "White Dwarf (DB) Star", "db" },
            { "White Dwarf (DAO) Star", "dao" },
            { "T Tauri Star", "tts" },
            { "Ammonia world", "ammonia world" },
            { "Water giant", "water giant" },
            { "Wolf-Rayet O Star", "wo" },
            { "Class II gas giant", "sudarsky class ii gas giant" },
            { "Wolf-Rayet C Star", "wc" },
            { "Class I gas giant", "sudarsky class i gas giant" },
            { "K (Yellow-Orange) Star", "k" },
            { "Rocky body", "rocky body" },
            { "CJ Star", "cj" },
            { "MS-type Star", "ms" },
            { "White Dwarf (DO) Star", "do" },
            { "Nebula", "nebula" },
            { "Gas giant with water-based life", "gas giant with water based life"},
            { "A (Blue-White) Star", "a" },
            { "O (Blue-White) Star", "o" },
            { "T (Brown dwarf) Star", "t" },
            { "StellarRemnantNebula", "stellarremnantnebula" },
            { "RoguePlanet", "rogueplanet" },
            { "G (White-Yellow super giant) Star", "g_whitesupergiant" },
            { "Supermassive Black Hole", "supermassiveblackhole" },
            { "Class V gas giant", "sudarsky class v gas giant" },
            { "White Dwarf (DX) Star", "dx" },
            { "White Dwarf (DBV) Star", "dbv" },
        };

        /// <summary>
        /// Category name to its criterion rows. GetScore matches criteria by exact, case-sensitive
        /// string.
        /// </summary>
        public Dictionary<string, List<ELWRarityCriteriaData>> Categories
        {
            set; get;
        }

        public DateTime Generated
        {
            set; get;
        }

        public double Version
        {
            get; set;
        }

        public List<ELWRarityScoreData> ScoreRankings
        {
            set; get;
        }

        public ELWRarity()
        {
            // Starts with empty collections, so updates and lookups can run before any data is
            // loaded.
            Categories = new Dictionary<string, List<ELWRarityCriteriaData>>();
            ScoreRankings = new List<ELWRarityScoreData>();

        }

        /// <summary>
        /// For each category, finds the largest count and the total, then sets each row to
        /// count/total divided by max/total, which reduces to count/max. Counts 10, 40 and 5 give
        /// 0.25, 1.0 and 0.125, so the most frequent criterion scores 1.
        /// </summary>
        public void UpdateWeightedScores()
        {
            foreach (string thisCategory in Categories.Keys)
            {
                int maxCount = 0;
                double totalCount = 0;

                for (int i = 0; i < Categories[thisCategory].Count; i++) 
                { 
                    maxCount = Categories[thisCategory][i].Count > maxCount ? Categories[thisCategory][i].Count : maxCount; 
                    totalCount += Categories[thisCategory][i].Count;
                }

                // Weighted Score = CountCriteria / TotalCount / (MaxCount/TotalCount) 
                for (int i = 0; i < Categories[thisCategory].Count; i++) 
                { 
                    double score = Categories[thisCategory][i].Count/totalCount / (maxCount / totalCount); 
                    Categories[thisCategory][i].SetWeightedScore(score);
                }

            }

        }

        /// <summary>
        /// Order of checks: an empty criterion returns 1. Category "IsCatalogue" returns 32 for "1"
        /// and 1 otherwise, without consulting Categories. A known category returns the matching
        /// row's WeightedScore, and if a criterion repeats the last match wins. An unknown category
        /// logs an error and returns 1.
        /// </summary>
        public double GetScore(string theCategory, string theCriteria, Log _log)
        {
            double value = 1;
            bool foundCriteria = false;

            if (theCriteria == "")
            {
                return 1;
            }
            else if (theCategory == "IsCatalogue")
            {
                return theCriteria == "1" ? 32 : 1;
            }
            else
            {
                if (Categories.ContainsKey(theCategory))
                {
                   double totalCount = 0;

                   foreach (ELWRarityCriteriaData criteria in Categories[theCategory])
                   {
                    totalCount += criteria.Count;

                       if (criteria.Criteria == theCriteria)
                       {
                          value = criteria.WeightedScore;
                          foundCriteria = true;
                       }
                   }

                   // An unmatched criterion gets 1 over the category's total count, for example
                   // 1/55 when the counts sum to 55, plus a warning. This value is on a different
                   // scale from the count/max weighted scores.
                   if (foundCriteria == false ) 
                   {
                       // couldn't find criteria - set to Very Rare (roughly)
                       value = 1/totalCount;
                       _log.WriteLog($"Criteria not found - possible problem or new criteria [{theCategory},{theCriteria}]", LogLevel.Warning);
                   }
                }
                else
                {
                    _log.WriteLog($"Category not found [{theCategory},{theCriteria}]", LogLevel.Error);
                }
            }

            return value;
        }

        /// <summary>
        /// Checks every entry and keeps the label of the last one whose Score is at or below the
        /// given score, so the result depends on list order. With thresholds 1 then 10, a score of
        /// 12 returns the second label, 5 returns the first, and 0.5 falls back to "Common".
        /// </summary>
        public string GetRanking(double score)
        {
            string ranking = "Common";

            foreach (ELWRarityScoreData scoreRank in ScoreRankings)
            {
                if (score >= scoreRank.Score)
                {
                    ranking = scoreRank.Ranking;
                }
            }
            return ranking;
        }

        /// <summary>
        /// Used when code is looking up categories for a given EDSM TypeScan and returns
        /// terms that will be used in the files (e.g. m_redsupergiant becomes M (Red super giant) Star)
        /// </summary>
        /// <param name="theLookup"></param>
        /// <returns></returns>
        public string ReverseLookupType(string theLookup)
        {

            // An unmatched code is returned unchanged rather than as null.
            string foundTerm = theLookup;

            // Linear scan comparing values without regard to case; the first matching key in
            // enumeration order wins.
            foreach (string key in EDSMConversionLookup.Keys)
            {
                if (EDSMConversionLookup[key].ToLower() == theLookup.ToLower())
                {
                    foundTerm = key;
                    break;
                }
            }

            return foundTerm;
        }
    }

}
