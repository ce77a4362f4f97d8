using System.ComponentModel.DataAnnotations;

namespace EDJPLib
{


    /// <summary>
    /// Identifies the type of the log message
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// This is a general message being used to Log event to a file. Not intended for observation
        /// </summary>
        [Display(Name = "")]
        Message = 0,
        /// <summary>
        /// This is an debug message. Used while attempting to resolve problems.
        /// </summary>
        [Display(Name = "DEBUG")]
        Debug = 1,
        /// <summary>
        /// This is an informational message regarding plugin operations.
        /// </summary>
        [Display(Name = "INFO")]
        Info = 2,
        /// <summary>
        /// This is is an warning message regarding plugin operations.
        /// </summary>
        [Display(Name = "WARNING")]
        Warning = 3,
        /// <summary>
        /// This is an error message indicating a failed plugin operation but the plugin is still functional.
        /// </summary>
        [Display(Name = "ERROR")]
        Error = 4,
        /// <summary>
        /// This is an error message indicating a failed plugin operation which may cause instability or failure of the plugin.
        /// </summary>
        [Display(Name = "FATAL")]
        Fatal = 5

    }

    /// <summary>
    /// Tracks how complete the EDSM data for a system is. Unknown describes the journal state and
    /// should not be sent to or expected from the EDSM API.
    /// </summary>
    public enum EDSMSystemStatus
    {
        /// <summary>
        /// System is not found on EDSM
        /// </summary>
        NotFound,
        /// <summary>
        /// At least one body is found
        /// </summary>
        Found,
        /// <summary>
        /// EDSM holds every body of the system
        /// </summary>
        Complete,
        /// <summary>
        /// Parent of bodies does not exist in system.
        /// </summary>
        Incomplete,
        /// <summary>
        /// Body information is old.
        /// </summary>
        Legacy,
        /// <summary>
        /// A state of the journal event, not EDSM. Not to be used when accessing the EDSM API.
        /// </summary>
        Unknown
    }

    /// <summary>
    /// The outcome of the last call made through a helper
    /// </summary>
    public enum HelperResponse
    {
        /// <summary>
        /// A call to a helper has not yet been done.
        /// </summary>
        NotCalled, // No request send
        /// <summary>
        /// Helper was called and information was returned.
        /// </summary>
        Success, // Got response
        /// <summary>
        /// An error has occured while calling a Helper
        /// </summary>
        Error, // Error in response - get what request
        /// <summary>
        /// The helper was called but the response is empty.
        /// </summary>
        EmptyResponse // Response was 200 but no data
    }

    /// <summary>
    /// Enumerates the types of planetary bodies that can be returned by a journal event.
    /// </summary>
    public enum BodyType
    {
        /// <summary>
        /// Returned when a body could not be classified from the journal event.
        /// </summary>
        None, // Not found.
        /// <summary>
        /// Covers any non-star body, including ringed and rogue planets.
        /// </summary>
        Planet, // Allow for Ringed Planets or Rogue Planets
        Star
    }
}
