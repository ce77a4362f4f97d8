/*
 * Keeps an ordered list of system names with a cursor and saves both to a JSON file after each
 * change. The file-backed constructor loads any saved list, while SetList replaces the list and
 * Next moves the cursor one step, each saving straight afterwards. The object serializes itself,
 * so only Systems and SysPtr reach the file. Loading reads back through the parameterless
 * constructor, which leaves that instance inactive so it does not load again. Read-only properties
 * give the current name, a numbered description and the names from the cursor onward.
 */
using EDJPLib;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EliteDangerousJournalProcessor
{
    public class SysClipboardHelper
    {
        private Core? _core;
        private bool _active;
        private string? _filename;
        private Log _log;

        public List<string> Systems { get; set; }
        public int SysPtr { get; set; }

        /// <summary>
        /// Used by deserialization; it leaves Systems, the file name and the log unset.
        /// </summary>
        public SysClipboardHelper()
        {
            _active = false;
        }

        public SysClipboardHelper(Core? theCore, string? theFilename)
        {
            _core = theCore;
            Systems = new List<string>();
            SysPtr = 0;
            _filename = theFilename;
            _active = true;
            _log = new Log(Globals.LogLocation, "EDJP", "SysClipboard", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);

            // Attempt to load from file
            AttemptLoad();
        }

        public void SetList( List<string> systems )
        {
            this.Systems = systems;
            this.SysPtr = 0;
            _active = true;
            AttemptSave();
        }

        private void AttemptSave()
        {
            try
            {
                // Read-only and JsonIgnore properties, plus the private fields, are left out, so
                // the file holds just Systems and SysPtr.
                var options = new JsonSerializerOptions
                {
                    WriteIndented = true,
                    IgnoreReadOnlyProperties = true
                };
                string jsonString = System.Text.Json.JsonSerializer.Serialize(this, options);

                File.WriteAllText(_filename, jsonString);
            }
            catch (Exception ex)
            {
                _log.WriteLog("Error writing " + _filename + ": " + ex.Message, LogLevel.Fatal);
            }
        }

        private void AttemptLoad()
        {
            // There is nothing to load without a file name or once the helper is deactivated.
            if (string.IsNullOrEmpty(_filename) || !_active)
            {
                return;
            }
            try
            {
                if (File.Exists(_filename))
                {
                    SysClipboardHelper? clip = System.Text.Json.JsonSerializer.Deserialize<SysClipboardHelper>(File.ReadAllText(_filename));
                    // A saved empty list leaves the current empty list in place, and the pointer
                    // is only taken together with a non-empty list.
                    if (clip!.Systems!.Count > 0)
                    {
                        Systems = clip!.Systems!;
                        SysPtr = clip!.SysPtr;
                    }
                    _log.WriteLog($"SysClipboardHelper Initialised: Ptr={SysPtr} Count={Systems.Count}", LogLevel.Info);
                }
            }
            catch (Exception ex)
            {
                // A failed read deactivates the helper, after which Next never moves the cursor.
                _log.WriteLog("Error reading " + _filename + ": " + ex.Message, LogLevel.Fatal);
                _active = false;
            }
        }

        public bool Next(bool increment)
        {
            // If not at the ends of the list, move the pointer
            bool result = false;
            if (_active && Systems.Count > 0)
            {
                // The cursor moves only within 0..Count-1. With 3 entries and SysPtr 2, Next(true)
                // returns false and SysPtr stays 2; Next(false) from 0 also returns false.
                if ((!increment && SysPtr > 0) || (increment && SysPtr < (Systems.Count - 1)))
                {
                    SysPtr += increment ? 1 : -1;
                    result = true;
                }
            }
            // Resave - in case something goes wrong
            AttemptSave();
            return result;
        }


        [JsonIgnore]
        public string CurrentSystemDesc
        {
            get
            {
                if (Systems.Count == 0)
                {
                    return "<none>";
                }
                // With SysPtr 0 and 3 entries, this gives the first name followed by (1/3).
                return Systems[SysPtr] + " (" + (SysPtr + 1) + "/" + Systems.Count + ")";
            }
        }

        [JsonIgnore]
        public string CurrentSystem
        {
            get
            {
                string result = "";
                if (Systems.Count > 0)
                {
                    result = Systems[SysPtr] ?? "";
                }
                return result;
            }
        }

        [JsonIgnore]
        public List<string> GetAllRemainingSystems
        {
            get
            {
                List<string> lst = new List<string>();
                // The result includes the current entry: with SysPtr 1 of 3 it holds 2 names, and
                // an empty list gives an empty result.
                for (int i = SysPtr; i < Systems.Count; ++i)
                {
                    lst.Add(Systems[i]);
                }
                return lst;
            }
        }

    }
}
