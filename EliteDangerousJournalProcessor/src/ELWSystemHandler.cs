/*
 * Keeps a set of system names read from a file that holds one JSON ELWSystem object per line, and
 * appends a new line each time a system is added. The constructor loads the whole file through
 * ReadJSON. Add then updates the in-memory set and calls WriteLine to append the record. Only the
 * dictionary keys carry information, because every value stored is true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

// ReSharper disable ConditionIsAlwaysTrueOrFalse
// ReSharper disable HeuristicUnreachableCode

namespace EliteDangerousJournalProcessor
{
    public class ELWSystemHandler
    {
        /// <summary>
        /// Path of the line-per-record JSON file, used both for reading and for appending.
        /// </summary>
        private string _filename;
        /// <summary>
        /// Used for RaiseFatalError when a read fails and for logging when a write fails or a
        /// duplicate is added, so it must be non-null whenever those paths run.
        /// </summary>
        private Core? _core;
        /// <summary>
        /// Keyed by system name. Only the keys are used, because every value set is true.
        /// </summary>
        private Dictionary<string, bool> _elwsystems;

        public ELWSystemHandler(string theFilename, Core? theCore)
        {
            _filename = theFilename;
            _core = theCore;
            _elwsystems = new Dictionary<string, bool>();

            // The set is filled before the constructor returns, so GetAll and Add see previously
            // recorded systems straight away.
            ReadJSON();
        }

        public Dictionary<string, bool> GetAll()
        {
            // Hands out the live dictionary, so changes made by the caller show up in this
            // handler.
            return _elwsystems;
        }

        public void ReadJSON()
        {
            try
            {
                // A missing file is not an error: the set simply stays empty until Add creates the
                // file through WriteLine.
                if (File.Exists(_filename))
                {
                    // FileShare.ReadWrite lets the file be opened while another stream has it open
                    // for writing, such as WriteLine's append stream.
                    var fs = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    using (var reader = new StreamReader(fs))
                    {
                        var jsonString = "";
                        var opts = new JsonSerializerOptions
                                       {
                                           ReadCommentHandling = JsonCommentHandling.Skip,
                                           AllowTrailingCommas = true,
                                           IgnoreNullValues = true,
                                       };

                        // Each line must be a complete JSON object. A blank or malformed line
                        // makes Deserialize throw, which stops the read and reaches the catch
                        // below.
                        while ((jsonString = reader.ReadLine()) != null)
                        {
                            JSON.ELWSystem? elws = JsonSerializer.Deserialize<JSON.ELWSystem>(jsonString, opts);
                            // Indexer assignment instead of Add, so a system name that appears on
                            // several lines is kept once without throwing.
                            _elwsystems[elws!.System!.System.SystemName] = true;
                        }
                    }

                    fs.Dispose();
                }
            }
            catch (Exception e)
            {
                // Any failure while reading is treated as fatal instead of being logged and
                // skipped.
                _core!.RaiseFatalError("An error occurred in ELWSystemHandler->ReadJSON: " + e.Message);
            }
        }

        public void Add(string theCommander, EDJPLib.SystemController theSystem)
        {
            JSON.ELWSystem elws = new JSON.ELWSystem(theCommander,theSystem);

            // A repeated system only produces a warning; the dictionary keeps one entry per name.
            if (!_elwsystems.ContainsKey(theSystem.System.SystemName))
            {
                _elwsystems.Add(theSystem.System.SystemName, true);
            }
            else
            {
                _core!.Log.WriteLog($"ELW System already seen: {theSystem.System.SystemName}", EDJPLib.LogLevel.Warning);
            }

            // The record is appended even for a system already seen, so the file can hold several
            // lines for one system. ReadJSON tolerates this.
            WriteLine(elws);
        }

        // ReSharper disable once UnusedMember.Global
        public void WriteLine(JSON.ELWSystem theELWSystem)
        {
            try
            {
                JsonSerializerOptions opts = new JsonSerializerOptions
                                                       {
                                                           WriteIndented = false,
                                                           IgnoreReadOnlyProperties = true,
                                                           IgnoreNullValues = true
                                                       };

                using StreamWriter tw = new StreamWriter(_filename,true);
                var output = JsonSerializer.Serialize(theELWSystem,opts);
                tw.WriteLine(output);
            }
            catch (Exception e)
            {
                // Write failures are only logged, so the in-memory set can hold a system that
                // never reached the file.
                _core!.Log.WriteLog($"An error occurred writing to {_filename}: {e.Message}", EDJPLib.LogLevel.Error);
            }
        }

    }
}
