/*
 * Holds star scan fields on top of the shared JournalScanBase members. The constructor runs
 * Initialise, then sets Luminosity to empty.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalScanStar : JournalScanBase, IJournalScan
    {
        public string StarType { get; set; }
        public double AbsoluteMagnitude { get; set; }
        public double StellarMass { get; set; }
        /// <summary>
        /// The journal key "Age_MY" does not match the property name, so it is mapped explicitly.
        /// </summary>
        [JsonPropertyName("Age_MY")]
        public int AgeMY { get; set; }
        public int? Subclass { get; set; }
        public string Luminosity { get; set; }

        public JournalScanStar()
        {
            Initialise();
            Luminosity = string.Empty;
        }
    }
}
