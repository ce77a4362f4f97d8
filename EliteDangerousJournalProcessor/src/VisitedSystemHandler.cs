/*
 * Records visited systems as pairs of a timestamp and an ID64 in a binary file, and keeps them in
 * memory keyed by timestamp. The constructor reads the whole file, or creates it holding only a
 * four-byte header. Add queues new pairs in a memory buffer, and WriteBuffer appends that buffer
 * to the file and starts a fresh one, so entries reach disk only when WriteBuffer or Dispose runs.
 * A failure in reading, adding or writing deactivates the handler, after which those calls return
 * without work.
 */
using EDJPLib;
using System;
using System.Collections.Generic;

namespace EliteDangerousJournalProcessor
{
    public class VisitedSystemHandler
    {
        #region Capabilities

        // Provide a structured binary list of quick-lookup systems which have been visited

        #endregion

        private string? _filename;
        private Log _log;
        /// <summary>
        /// Keyed by DateTime.ToBinary, so one timestamp holds at most one ID64.
        /// </summary>
        private Dictionary<long, UInt64>? _visited;
        private bool _active;

        /// <summary>
        /// Holds pending records not yet appended to the file; _bw writes into it.
        /// </summary>
        private MemoryStream? _buffer;
        private BinaryWriter? _bw;

        public VisitedSystemHandler()
        {
            _active = false;
        }

        public VisitedSystemHandler(string? theFilename)
        {
            _log = new Log(Globals.LogLocation, "EDJP", "VisitedSystemHandler", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            _filename = theFilename;
            _active = true;
            _visited = new Dictionary<long, UInt64>();
            _buffer = new MemoryStream();
            _bw = new BinaryWriter(_buffer);
            ReadBin();
        }

        public void ReadBin()
        {
            // Format is an ASCII "EDJP" header
            // Each line is an 8-byte date and an 8-byte Id64 as binary data
            if (!_active)
            {
                return;
            }
            try
            {
                if (File.Exists(_filename))
                {
                    int count = 0;

                    using (BinaryReader br = new BinaryReader(File.Open(_filename, FileMode.Open)))
                    {
                        // Ignore header
                        br.BaseStream.Position = 4;
                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            long dt = br.ReadInt64();
                            UInt64 id64 = br.ReadUInt64();
                            // A timestamp repeated in the file makes Add throw, which the catch
                            // logs before deactivating the handler; a trailing partial record ends
                            // the same way.
                            _visited.Add(dt, id64);
                            count++;
                        }
                    }
                    _log.WriteLog( $"Read {count} entries", LogLevel.Info);
                }
                else
                {
                    // A new file gets only the header, written under the .tmp name and then moved
                    // into place by BackupAndCopy.
                    Directory.CreateDirectory(Path.GetDirectoryName(_filename));
                    byte[] header = System.Text.Encoding.ASCII.GetBytes("EDJP");
                    using (BinaryWriter bw = new BinaryWriter(File.Open(Utils.TmpFilename(_filename), FileMode.Create)))
                    {
                        bw.Write(header);
                    }
                    // Ensure all the necessary files exist
                    Utils.BackupAndCopy(_filename);
                }
            }
            catch (Exception ex)
            {
                _log.WriteLog("An error occurred in ReadBin: " + ex.Message, LogLevel.Fatal);
                _active = false;
            }
        }


        public void Add(DateTime theDateTime, UInt64 theID64)
        {
            if (!_active)
            {
                return;
            }
            try
            {
                long dt = theDateTime.ToBinary();
                // Repeated timestamps are ignored, so the file and the dictionary stay in step.
                if (!_visited.ContainsKey(dt))
                {
                    _bw.Write(dt);
                    _bw.Write(theID64);
                    _visited.Add(dt, theID64);
                }
            }
            catch (Exception e)
            {
                _log.WriteLog("Error appending [Add]: " + e.Message, LogLevel.Fatal);
                _active = false;
            }
        }

        public HashSet<UInt64> FindMatchingBoxels(UInt64 theId64)
        {
            HashSet<UInt64> matchedBoxels = new HashSet<UInt64>();
            // The low three bits set the shift: for n0 = 2, nShift is 26, and shifting left then
            // right keeps only the lowest 38 bits.
            int n0 = (int)theId64 & 0x7;
            int nShift = 20 + (n0 * 3);
            theId64 <<= nShift;
            theId64 >>= nShift;
            foreach (long key in _visited.Keys)
            {
                // Each stored ID64 is cut to the same low bits. A match is added to the set after
                // passing through the ID64 wrapper, so repeated matches appear once.
                if (((_visited[key] << nShift) >> nShift) == theId64)
                {
                    ID64 id64 = new ID64(_visited[key]);
                    matchedBoxels.Add(id64.GetID64);
                }
            }
            return matchedBoxels;
        }

        public void WriteBuffer()
        {
            if (!_active)
            {
                return;
            }
            if (_buffer != null)
            {
                try
                {
                    using (var fileStream = new FileStream(_filename, FileMode.Append, FileAccess.Write, FileShare.None))
                    {
                        // The buffer is appended so the header and earlier records stay; it is
                        // then replaced so the same records are not written twice.
                        _buffer.WriteTo(fileStream);
                    }
                    _buffer.Dispose();
                    _bw.Dispose();
                    _buffer = new MemoryStream();
                    _bw = new BinaryWriter(_buffer);
                }
                catch (Exception e)
                {
                    _log.WriteLog("Error in WriteBuffer " + _filename + " : " + e.Message, LogLevel.Fatal);
                    _active = false;
                }
            }
        }
        public void Dispose()
        {
            // Flushes pending records before releasing the writer and the stream.
            WriteBuffer();
            if (_bw != null)
            {
                _bw.Dispose();
            }
            if (_buffer != null)
            {
                _buffer.Dispose();
            }
            GC.SuppressFinalize(this);
        }
    }
}
