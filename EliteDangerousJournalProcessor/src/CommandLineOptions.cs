/*
 * Defines the optional -b/--basedir option, parsed into the BaseDir property.
 */
using CommandLine;

namespace EliteDangerousJournalProcessor
{
    internal class CommandLineOptions
    {
        [ Option('b', "basedir", Required = false, HelpText = "Base Directory")]
        public string BaseDir { get; set; }
    }
}
