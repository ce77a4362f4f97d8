/*
 * Maps a mapping-complete entry. ProbesUsed at or under EfficiencyTarget counts as efficient
 * mapping.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    public class JournalSAAScanComplete
    {
        public string BodyName {get; set;}


        public int ProbesUsed {get; set;}


        public int EfficiencyTarget {get; set;}
    }
}
