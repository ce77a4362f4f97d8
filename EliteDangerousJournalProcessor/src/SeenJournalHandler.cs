/*
 * Keeps a set of journal records keyed by a 64-bit value derived from each journal's filename, and
 * stores them as one JSON object per line. The constructor loads the file through ReadJSON. It
 * restores an old copy when the file is missing or under 10 bytes, and creates the file when it is
 * still absent. Exists, Add, Get and Update then work only on the in-memory dictionary until
 * WriteAll saves it. A key of 0 marks a filename that could not be converted.
 */
using System.Text.Json;
using EDJPLib;
using EliteDangerousJournalProcessor.JSON;
using File = System.IO.File;

namespace EliteDangerousJournalProcessor
{
    public class SeenJournalHandler
    {
        private string _filename;
        private Dictionary<UInt64, Journal> _journals;
        private Core _core;
        public SeenJournalHandler(string theFilename, Core theCore)
        {
            _filename = theFilename;
            _core = theCore;
            _journals = new Dictionary<UInt64, Journal>();
            ReadJSON();
        }

        private UInt64 GetKeyFromJournal(Journal theJournal)
        {
            return GetKeyFromFilename(theJournal.Filename);
        }

        /// <summary>
        /// Returns 0 and logs it when _core cannot convert the name; callers treat 0 as a failure
        /// value.
        /// </summary>
        private UInt64 GetKeyFromFilename(string theFilename)
        {
            UInt64 hash = _core.ULongFromJournalName(theFilename);
            if (hash == 0)
            {
                _core.Log.WriteLog("Failed to convert " + theFilename + " to UInt64 key",LogLevel.Error);
            }
            return hash;
        }

        public void ReadJSON()
        {
            try
            {
                bool tryRestore = false;
                FileInfo fi = new FileInfo(_filename);
                if (fi.Exists && fi.Length < 10)
                {
                    _core.Log.WriteLog(_filename + " appears truncated, attempting to restore old version", LogLevel.Warning);
                    tryRestore = true;
                }
                else if (!fi.Exists)
                {
                    tryRestore = true;
                }

                if (tryRestore)
                {
                    _core.Log.WriteLog("tryRestore is true", LogLevel.Warning);
                    try
                    {
                        Utils.AttemptRestoreOld(_filename);
                    }
                    catch (Exception ex)
                    {
                        _core.Log.WriteLog("error during tryRestore " + ex.Message, LogLevel.Warning);
                    }
                }
                if (File.Exists(_filename))
                {
                    FileLock lk = new FileLock(_filename, 3);
                    // Reading only proceeds with the lock held; otherwise the failure is logged
                    // and the dictionary keeps its current entries.
                    if (lk.HasLock)
                    {
                        var jsonFile = new FileStream(_filename, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite);
                        using (var reader = new StreamReader(jsonFile))
                        {
                            string? line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                if (line != "")
                                {
                                    // Blank lines are skipped; a malformed line or a repeated key
                                    // makes Deserialize or Dictionary.Add throw, which reaches the
                                    // outer catch and raises a fatal error.
                                    var obj = System.Text.Json.JsonSerializer.Deserialize<Journal>(line);
                                    _journals.Add(GetKeyFromJournal(obj), obj);
                                }
                            }
                        }
                        jsonFile.Dispose();
                        lk.CloseLock();
                    }
                    else
                    {
                        _core.Log.WriteLog("Failed to get lock on " + _filename + " for reading", LogLevel.Error);
                    }
                }
                else
                {
                    // No file even after the restore attempt, so the current dictionary is written
                    // to create one.
                    WriteAll();
                }
            }
            catch (Exception exc)
            {
                _core.RaiseFatalError("An error occurred in SeenJournalHandler->ReadJSON: " + exc.Message);
            }
        }

        /// <summary>
        /// A key of 0 reports true, so Add ignores journals whose names cannot be converted.
        /// </summary>
        public bool Exists(Journal theJournal)
        {
            UInt64 key = GetKeyFromJournal(theJournal);
            if (key == 0)
            {
                return true;
            }
            return _journals.ContainsKey(key);
        }

        public bool Exists(string theFilename)
        {
            UInt64 key = GetKeyFromFilename(theFilename);
            if (key == 0)
            {
                return true;
            }
            return _journals.ContainsKey(key);
        }

        public void Add(Journal theJournal)
        {
            if (!Exists(theJournal))
            {
                UInt64 key = GetKeyFromJournal(theJournal);
                // Stores a fresh Journal built from the three fields, so later changes to the
                // caller's object do not reach the stored one.
                _journals.Add(key, new Journal(theJournal.Filename, theJournal.Filesize, theJournal.IsBeta));
            }
            else
            {
                _core.Log.WriteLog("Ignoring " + theJournal.Filename + ", key already exists", LogLevel.Info);
            }
        }

        /// <summary>
        /// A missing key is logged and a default new Journal() is returned instead of throwing.
        /// </summary>
        public Journal Get(string theFilename)
        {
            Journal ret = new Journal();
            UInt64 key = GetKeyFromFilename(theFilename);
            try
            {
                ret = _journals[key];
            }
            catch
            {
                _core.Log.WriteLog("Attempt to return null journal: " + theFilename, LogLevel.Error);
            }

            return ret;
        }

        /// <summary>
        /// Copies only Filesize and IsBeta onto the stored record; an unknown journal is logged,
        /// not added.
        /// </summary>
        public void Update(Journal theJournal)
        {
            UInt64 key = GetKeyFromJournal(theJournal);
            try
            {
                _journals[key].Filesize = theJournal.Filesize;
                _journals[key].IsBeta = theJournal.IsBeta;
            }
            catch (Exception ex)
            {
                _core.Log.WriteLog("Error updating SeenJournalHandler: " + theJournal.Filename + "[" + ex.Message + "]", LogLevel.Error);
            }
        }

        /// <summary>
        /// Serializes every record in ascending key order, one line each, into the temporary name
        /// from Utils.TmpFilename while holding a lock on that name. It then calls
        /// Utils.BackupAndCopy for the real file. Any exception raises a fatal error through _core.
        /// </summary>
        public void WriteAll()
        {
            try
            {
                var options = new JsonSerializerOptions
                {
                    WriteIndented = false,
                    IgnoreReadOnlyProperties = true
                };
                string fileOutput = "";
                foreach (KeyValuePair<UInt64, Journal> entry in _journals.OrderBy(t => t.Key))
                {
                    string strOutput = JsonSerializer.Serialize(entry.Value, options);
                    fileOutput = fileOutput + strOutput + "\n";
                }


                string tmpFilename = Utils.TmpFilename(_filename);
                FileLock lk = new FileLock(tmpFilename, 3);
                if (lk.HasLock)
                {
                    File.WriteAllText(tmpFilename, fileOutput);
                    Utils.BackupAndCopy(_filename);
                    lk.CloseLock();
                }
                else
                {
                    _core.Log.WriteLog("Failed to get lock on " + _filename + " for writing", LogLevel.Error);
                }
            }
            catch (Exception ex)
            {
                _core.RaiseFatalError("Error writing " + _filename + " [WriteAll]: " + ex.Message);
            }
        }
    }
}
