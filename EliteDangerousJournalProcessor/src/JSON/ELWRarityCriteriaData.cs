/*
 * One criterion and its count within an ELWRarity category. The weighted score is set only through
 * SetWeightedScore, so it stays 0 until ELWRarity.UpdateWeightedScores runs.
 */
namespace EliteDangerousJournalProcessor.JSON
{ 
    public class ELWRarityCriteriaData
    { 
        private double _weightedScore;

        public string Criteria
        {
            set; get;
        }

        public int Count
        {
            set; get;
        }

        public void SetWeightedScore(double theScore)
        {
            _weightedScore = theScore;
        }

        /// <summary>
        /// Get-only, so System.Text.Json writes it but never reads it back; reloaded data needs its
        /// scores recomputed.
        /// </summary>
        public double WeightedScore
        { 
            get { return _weightedScore; } 
        }

        public ELWRarityCriteriaData() 
        {
            _weightedScore = 0;
        }
    }

}
