/*
 * Appends lines to a log file in a given folder and creates that folder on construction. Messages
 * below LogLevel are dropped. After any folder or write failure, IsError stays set, ErrorString
 * holds the reason, and WriteLog writes nothing more.
 */
namespace EDJPLib;

public class Log
{
    /// <summary>
    /// Static, so it is set by the first Log created and reused by every later one, and all log
    /// files from one run share the same stamp.
    /// </summary>
    private static string _timestamp;
    private string _filename;
    private bool includeTimeStamp;
    public string Module { get; set; }
    public LogLevel LogLevel { get; set; }
    public bool IsError { get; set; }
    public string ErrorString { get; set; }

    public Log(string theFolderName, string theApp, string theModule = "", bool appendTimeToFilename = true, bool valIncludeTimestamp = true, LogLevel theLogLevel = LogLevel.Message)
    {
        if (_timestamp == null)
            _timestamp = "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");

        IsError = false;
        Module = theModule;
        LogLevel = theLogLevel;
        includeTimeStamp = valIncludeTimestamp;
        // Without the time part, Substring(0, 9) keeps "_yyyyMMdd", so runs on the same day share
        // one file.
        _filename = Path.Combine(theFolderName, theApp + (appendTimeToFilename ? _timestamp : _timestamp.Substring(0, 9)) + ".log");
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_filename));
        }
        catch (Exception ex)
        {
            IsError = true;
            ErrorString = ex.Message;
        }
    }

    public void WriteLog(string theMessage, LogLevel theLevel = LogLevel.Message)
    {
        if (!IsError && theLevel >= LogLevel)
        {
            // Message-level lines carry no level tag, while other levels show their display name
            // in brackets.
            string newLine = (includeTimeStamp ? "[" + DateTime.Now.ToString("dd/MMM/yyyy HH:mm:ss") + "] " : "") +
                                                    (Module == "" ? "" : "<" + Module + "> ") +
                                                    (theLevel == LogLevel.Message ? "" : "(" + theLevel.GetDisplayName() + ") ") +
                                                    theMessage;

            WriteLine(newLine);
        }
    }

    public void WriteException(string theComment, Exception ex)
    {
        List<string> strings = new List<string>() { theComment };
        strings.Add(ex.Message ?? "");

        // The stack trace and inner exception are added only when this log's level is Warning or
        // higher. The entry itself is always written at Error.
        if (LogLevel >= LogLevel.Warning)
        {
            strings.Add(ex.StackTrace.ToString());
            if (ex.InnerException != null)
                strings.Add(ex.InnerException.ToString());
        }
        strings.Add("<in " + ex.Source.ToString() + ">");
        WriteLog(string.Join("\r\n", strings), LogLevel.Error);
    }

    /// <summary>
    /// Opens and closes the file for each line. Called directly, it skips both the level filter and
    /// the IsError check.
    /// </summary>
    public void WriteLine(string theMessage)
    {
        try
        {
            if (File.Exists(_filename))
            {
                using (StreamWriter streamWriter = File.AppendText(_filename))
                {
                    streamWriter.WriteLine(theMessage);
                    streamWriter.Flush();
                }
            }
            else
            {
                using (StreamWriter streamWriter = File.CreateText(_filename))
                    streamWriter.WriteLine(theMessage);
            }
        }
        catch (Exception ex)
        {
            IsError = true;
            ErrorString = ex.Message;
        }
    }
}
