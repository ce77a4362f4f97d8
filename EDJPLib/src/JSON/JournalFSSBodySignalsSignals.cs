namespace EDJPLib.JSON
{
    /// <summary>
    /// A signal of an FSS body scan; the same shape as a signal found by the surface scanner.
    /// </summary>
    public class JournalFSSBodySignalsSignals : JournalSAASignalsFoundSignals
    {
    }
}
