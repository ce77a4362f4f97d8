using CommandLine;
using EDJPLib;

namespace EliteDangerousJournalProcessor
{
    internal static class Program
    {
        /// <summary>
        /// The base folder (-b/--basedir, else the current folder) becomes the current folder,
        /// since forms keep their files under Environment.CurrentDirectory/DATA; data, logs and
        /// cache live in its DATA folder.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Parser.Default.ParseArguments<CommandLineOptions>(args).WithParsed(options =>
            {
                if (!string.IsNullOrEmpty(options.BaseDir))
                    Environment.CurrentDirectory = Path.GetFullPath(options.BaseDir);

                Globals.DataLocation = Path.Combine(Environment.CurrentDirectory, "DATA");
                Globals.LogLocation = Path.Combine(Globals.DataLocation, "LOGS");
                Globals.CacheLocation = Path.Combine(Globals.DataLocation, "CACHE");
                Directory.CreateDirectory(Globals.DataLocation);
                FileLock.Initialise(new Log(Globals.LogLocation, "EDJP", "FileLock", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel));

                Application.EnableVisualStyles();
                Application.Run(new FormEDJP());
            });
        }
    }
}
