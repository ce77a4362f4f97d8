namespace EDJPLib.EDSM
{
    /// <summary>
    /// The answer of EDSMHelper.IsSystemComplete. SystemStatus starts as NotFound, which is also
    /// the answer when the lookup fails.
    /// </summary>
    public class EDSMHelperSystemStatus
    {
        public EDSMSystemStatus SystemStatus { get; set; } = EDSMSystemStatus.NotFound;
    }
}
