using EDJPLib;

namespace EliteDangerousJournalProcessor;

/// <summary>
/// Global Parameters used for EDJPLib functions residing here.
/// </summary>
public class Globals
{
    /// <summary>
    /// Directory used for data storage mostly.
    /// </summary>
    public static string? DataLocation { get; set; }

    /// <summary>
    /// Directory used for logging.
    /// </summary>
    public static string? LogLocation { get; set; }

    /// <summary>
    /// Directory used for Cache storage.
    /// </summary>
    public static string? CacheLocation { get; set; }

    /// <summary>
    /// Logging level, defaults to be Info
    /// </summary>
    public static LogLevel DefaultLogLevel = LogLevel.Info;

    /// <summary>
    /// Set to true to add timestamp to log filenames.
    /// It is duplicated here, to add it to the debug log.
    /// </summary>
    public static bool LogIncludeTimestampInFilename = false;

    /// <summary>
    /// Minimum date to collected/send exploration data.
    /// Not supported in JP2 as of 14/01/2023.
    /// </summary>
    public static DateTime MinExplorationDataCollectionDate = new DateTime(2020, 2, 1);
}
