using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using EliteDangerousJournalProcessor.JSON;
using EDJPLib;
using Exception = System.Exception;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Holds commanders keyed by name and stores them one JSON object per line.
    /// </summary>
    public class CommanderHandler
    {
        private string _filename;
        private Core _core;
        private Dictionary<string, Commander> _commanders;
        
        public CommanderHandler(string theFilename, Core theCore)
        {
            _filename = theFilename;
            _core = theCore;
            _commanders = new Dictionary<string, Commander>();
            // The file is loaded on construction. A missing file is created empty through
            // WriteAll.
            ReadJSON();
        }

        /// <summary>
        /// Reads the Commanders.JSON file.
        /// This file is a JSON for each line, not surrounded by [].
        /// 
        /// If the file does not exist, it calls WriteAll in order to create.
        /// </summary>
        public void ReadJSON()
        {
            try
            {
                if (File.Exists(_filename))
                {
                    // Open the file using FileStream and share read and write
                    using FileStream stream = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    using StreamReader reader = new StreamReader(stream);
                    string jsonData;
                    // Loop through each line in the file, rather than a [] set.
                    while ((jsonData = reader.ReadLine()) != null)
                    {
                        var thisCommander = JsonSerializer.Deserialize<Commander>(jsonData);
                        // A duplicate or null name, a blank line or unparsable JSON stops loading
                        // and raises a fatal error. Commanders read before that line stay loaded.
                        _commanders.Add( thisCommander.Name, thisCommander);
                    }
                }
                else
                {
                    WriteAll();
                }
            }
            catch (Exception e)
            {
                _core.RaiseFatalError($"An error occurred in CommanderHandler->ReadJSON: {e.Message}");
            }
        }

        /// <summary>
        /// Writes all the commanders to Commanders.JSON
        ///
        /// This function will write a Generic FID if a commander does not have a FID listed.
        /// </summary>
        public void WriteAll()
        {
            try
            {
                // Placeholders are assigned before serialising so that every written line carries
                // an FID. This also changes the commanders held in memory.
                SetGenericFIDIfMissing();
                var options = new JsonSerializerOptions
                {
                    WriteIndented = false,
                    IgnoreReadOnlyProperties = true
                };

                string output = "";
                
                // Loop through but do not include [] as we are in written a line per commander fashion.
                foreach (var k in _commanders)
                {
                    string line = JsonSerializer.Serialize(k.Value, options);
                    // Lines end in "\n" only, which ReadLine accepts on the way back in.
                    output += $"{line}\n";
                }
                // Output is written under the Utils.TmpFilename name and then passed to
                // Utils.BackupAndCopy. A failure in either step is reported as fatal.
                File.WriteAllText(Utils.TmpFilename(_filename), output);
                Utils.BackupAndCopy(_filename);
            }
            catch (Exception e)
            {
                _core.RaiseFatalError($"Error writing {_filename} [WriteAll]: " + e.Message);
            }
        }

        /// <summary>
        /// Adds a commander, provided they don't already exist, or updates the commander if they do.
        /// 
        /// FID can be empty at this time.
        /// </summary>
        /// <param name="theCommanderName">Commander Name</param>
        /// <param name="theFID">FID, possibly blank.</param>
        public void AddOrUpdate(string theCommanderName, string theFID)
        {
            if (!_commanders.ContainsKey(theCommanderName))
            {
                _commanders.Add(theCommanderName, new Commander(theCommanderName,theFID));
                WriteAll();
            }
            else
            {
                // An empty FID never replaces a stored one. The file is rewritten only when a
                // non-empty FID differs from the stored one.
                if (theFID != "" && theFID != String.Empty)
                {
                    if (theFID != _commanders[theCommanderName].FID)
                    {
                        _commanders[theCommanderName].FID = theFID;
                        WriteAll();
                    }

                }
            }
        }

        /// <summary>
        /// Updates a commanders info. This overwrites the dictionary entry.
        /// </summary>
        /// <param name="theCommander">Updated Commander Info</param>
        public void Update(Commander theCommander)
        {
            try
            {
                // Update and Add change memory only. Nothing reaches the file until the next
                // WriteAll.
                _commanders[theCommander.Name] = theCommander;
            }
            catch (Exception e)
            {
                _core.Log.WriteLog($"Error updating CommanderHandler: {theCommander.Name}[{e.Message}]",LogLevel.Debug);
            }
        }

        public bool Exists(string theName)
        {
            return _commanders.ContainsKey(theName);
        }

        public void Add(Commander theCommander)
        {
            if (!Exists(theCommander.Name))
            {
                _commanders.Add(theCommander.Name,theCommander);
            }
            else
            {
                _core.Log.WriteLog($"Ignoring {theCommander.Name}, key already exists",LogLevel.Warning);
            }
        }
        
        public Commander Get(string theName)
        {
            // An unknown name yields a new default Commander rather than null, so callers should
            // check Exists to detect absence.
            Commander c = new Commander();
            try
            {
                c = _commanders[theName];
            }
            catch
            {
                _core.Log.WriteLog($"Attempt to return null commander: {theName}",LogLevel.Debug);
            }
            return c;
        }

        public int Count => _commanders.Count;

        public string NiceOutput()
        {
            string ret = "";
            foreach (var c in _commanders.Keys)
            {
                // Entries are separated by CRLF, with no trailing separator.
                ret += (ret == "")? "" : "\r\n";
                ret += $"Commander seen {c} [{_commanders[c].FID}]";
            }
            return ret;
        }

        /// <summary>
        /// Internal function, checks to see if any commanders don't have a FID set, and adds Z1000000+ values.
        /// </summary>
        private void SetGenericFIDIfMissing()
        {
            // Numbering follows dictionary enumeration order and skips placeholders already held.
            // For example, two commanders without an FID get Z1000000 and Z1000001.
            int genericFIDCounter = 1000000;
            foreach (var k in _commanders.Keys)
            {
                if (_commanders[k].FID == "" || _commanders[k].FID == "0")
                {
                    while (_commanders.Values.Any(c => c.FID == $"Z{genericFIDCounter}"))
                        genericFIDCounter++;
                    // Only the FID property is changed, never a key, so changing it while
                    // enumerating Keys does not invalidate the enumerator.
                    _commanders[k].FID = $"Z{genericFIDCounter}";
                    genericFIDCounter++;
                }
            }
        }
    }
}
