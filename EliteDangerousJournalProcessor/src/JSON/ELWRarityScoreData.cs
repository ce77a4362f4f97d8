/*
 * A score threshold and its label, read by ELWRarity.GetRanking in list order.
 */
namespace EliteDangerousJournalProcessor.JSON
{   public class ELWRarityScoreData
    {
        public double Score
        { 
            set; get;
        }

        public string Ranking
        {
            set; get;
        }

        public ELWRarityScoreData() { }

    }

}
