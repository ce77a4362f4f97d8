/*
 * Maps the signals found on one body. Signals starts empty, not null, when the JSON omits it.
 */
namespace EDJPLib.JSON
{
    public class JournalSAASignalsFound
    {
        public string BodyName {get; set;}

        public List<JournalSAASignalsFoundSignals> Signals {get; set;}

        public JournalSAASignalsFound()
        {
            Signals = new List<JournalSAASignalsFoundSignals>();
        }
    }
}
