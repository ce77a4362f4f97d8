namespace EDJPLib;

public abstract class ExternalHelperBase
{
    protected string _userAgent;
    protected string _lastError;
    protected HelperResponse _helperResponse;
    protected Log _log;

    /// <summary>
    /// Base address that every outside call is sent to instead of its real host, read once from
    /// the EDJP_SERVICES_URL environment variable (e.g. "http://127.0.0.1:8765"). Unset, calls go
    /// to the real hosts.
    /// </summary>
    public static readonly string? ServicesBase = Environment.GetEnvironmentVariable("EDJP_SERVICES_URL")?.TrimEnd('/');

    /// <summary>
    /// Rewrites "https://host/path?query" to "&lt;ServicesBase&gt;/host/path?query" when
    /// ServicesBase is set; otherwise returns the address unchanged.
    /// </summary>
    public static string ServiceUrl(string theUrl)
    {
        if (string.IsNullOrEmpty(ServicesBase))
            return theUrl;
        Uri uri = new Uri(theUrl);
        return ServicesBase + "/" + uri.Host + uri.PathAndQuery;
    }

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
        string value = "";
        if (theResult.Headers.TryGetValues(theHeader, out IEnumerable<string> inethead))
            value = inethead.FirstOrDefault();

        return value;
    }
}
