namespace EDJPLib;

public abstract class ExternalHelperBase
{
    protected string _userAgent;
    protected string _lastError;
    protected HelperResponse _helperResponse;
    protected Log _log;

    public void ResetError()
    {
        _lastError = "";
        _helperResponse = HelperResponse.NotCalled;
    }

    public bool HasError => _helperResponse == HelperResponse.Error;

    public HelperResponse Response => _helperResponse;

    public string ErrorMessage => _lastError;

    /// <summary>
    /// Derived helpers call this before use; it also clears any earlier error state.
    /// </summary>
    protected void Initialise(string theUserAgent, Log theLog)
    {
        _userAgent = theUserAgent;
        _log = theLog;
        ResetError();
    }

    /// <summary>
    /// Returns the first value of the named response header, or an empty string when the header is
    /// absent.
    /// </summary>
    protected string GetHeader(string theHeader, HttpResponseMessage theResult)
    {
        string breaker = "";
        if (theResult.Headers.TryGetValues(theHeader, out IEnumerable<string> inethead))
            breaker = inethead.FirstOrDefault();

        return breaker;
    }
}
