/*
 * Holds the last known session state (journal, commander, ship, star system and reference system)
 * and stores it as an indented JSON file. Initialise must run before ReadJSON or SaveJSON, because
 * it sets the file name, log and version they use. Loading deserializes a second instance and
 * copies it onto this one through SetValues, which also supplies the defaults used when nothing is
 * loaded.
 */
using System.Text.Json;
using EDJPLib;
using EliteDangerousJournalProcessor.JSON;

namespace EliteDangerousJournalProcessor
{
    public class SeenLast
    {
        private string _filename;
        private EDJPLib.Log log;
        private string _version;
        public Journal Journal { get; set; }
        public string JournalFullPath { get; set; }
        public string LastVersion { get; set; }
        public string CommanderName { get; set; }
        public string ShipType { get; set; }
        public string ShipName { get; set; }
        public string ShipID { get; set; }
        public string Build { get; set; }
        public string StarSystem { get; set; }
        public UInt64 StarSystemID64 { get; set; }
        public string ReferenceSystem { get; set; }
        public Coords ReferenceSystemCoords { get; set; }

        /// <summary>
        /// System.Text.Json also builds instances through this public constructor, so properties
        /// absent from the file keep these defaults.
        /// </summary>
        public SeenLast()
        {
            SetValues(null);
        }

        public void Initialise(string theFilename, EDJPLib.Log theLog, string theVersion)
        {
            _filename = theFilename;
            log = theLog;
            _version = theVersion;
            ReadJSON();
        }

        /// <summary>
        /// Null resets every property to its default. Otherwise values are copied by reference, so
        /// Journal and ReferenceSystemCoords are shared with the source. Empty ship fields are
        /// normalised: ShipType to "unknown", ShipName and ShipID to empty strings.
        /// </summary>
        public void SetValues(SeenLast? theObject)
        {
            if (theObject == null)
            {
                StarSystem = "Sol";
                StarSystemID64 = 0;
                Build = "r/0";
                Journal = new Journal("na", 0, true);
                JournalFullPath = "default";
                CommanderName = "Braben";
                ShipType = "unknown";
                ShipName = "";
                ShipID = "";
                LastVersion = "0.0.0.1";
                ReferenceSystem = "";
                ReferenceSystemCoords = new Coords();
            }
            else
            {
                StarSystem = theObject.StarSystem;
                StarSystemID64 = theObject.StarSystemID64;
                Build = theObject.Build;
                Journal = theObject.Journal;
                CommanderName = theObject.CommanderName;
                JournalFullPath = theObject.JournalFullPath;
                LastVersion = theObject.LastVersion;
                ReferenceSystem = theObject.ReferenceSystem;
                ReferenceSystemCoords = theObject.ReferenceSystemCoords;

                ShipType = string.IsNullOrEmpty(theObject.ShipType) ? "unknown" : theObject.ShipType;
                ShipName = string.IsNullOrEmpty(theObject.ShipName) ? "" : theObject.ShipName;
                ShipID = string.IsNullOrEmpty(theObject.ShipID) ? "" : theObject.ShipID;
            }
        }

        public void ReadJSON()
        {
            // A missing file keeps the current values; a parse failure is logged and also leaves
            // them unchanged, while a file holding JSON null resets them to defaults.
            if (File.Exists(_filename))
            {
                string text = File.ReadAllText(_filename);
                try
                {
                    SeenLast o = System.Text.Json.JsonSerializer.Deserialize<SeenLast>(text);
                    SetValues(o);
                }
                catch (Exception ex)
                {
                    log.WriteLog("An error occurred reading SeenLast object: " + ex.Message,LogLevel.Error);
                    log.WriteLog(ex.StackTrace,LogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Runs on the thread pool. LastVersion is set to the running version first so the saved
        /// file records it; private fields are not serialized. Output goes to the temporary name
        /// from Utils.TmpFilename before Utils.BackupAndCopy is called. Any failure is logged as
        /// fatal and ends the process with exit code -1.
        /// </summary>
        public async Task SaveJSON()
        {
            await Task.Run(() =>
            {
                try
                {
                    var options = new JsonSerializerOptions
                    {
                        WriteIndented = true,
                        IgnoreReadOnlyProperties = true
                    };
                    LastVersion = _version;
                    string strText = JsonSerializer.Serialize(this, options);

                    File.WriteAllText(Utils.TmpFilename(_filename), strText);
                    Utils.BackupAndCopy(_filename);
                }
                catch (Exception ex)
                {
                    string strMsg = "An error occurred writing SeenLast object: " + ex.Message;
                    log.WriteLog(strMsg, LogLevel.Fatal);
                    Environment.Exit(-1);
                }
            });
        }
    }
}
