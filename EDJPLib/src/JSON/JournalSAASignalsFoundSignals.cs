/*
 * One signal kind: its type code, localised label and count.
 */
namespace EDJPLib.JSON
{
    public class JournalSAASignalsFoundSignals
    {
        public string Type {get; set;}

        public string Type_Localised {get; set;}

        public int Count {get; set;}
    }
}
