using EDJPLib;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Finds the ID64 of a hand-named (not procedurally named) system, for visits whose journal
    /// line has no SystemAddress. The list is the embedded nonpg_csv resource, "name,id64" a
    /// line, read on the first lookup.
    /// </summary>
    public class NonPgSystemHelper
    {
        private Core _core;
        private Dictionary<string, ulong>? _systems;

        public NonPgSystemHelper(Core theCore)
        {
            _core = theCore;
        }

        /// <summary>
        /// True once the list has been read.
        /// </summary>
        public bool IsLoaded
        {
            get { return _systems != null; }
        }

        /// <summary>
        /// Returns the ID64 of the named system, or 0 when it is not in the list.
        /// </summary>
        public ulong Lookup(string theName)
        {
            if (_systems == null)
            {
                Load();
            }
            return _systems!.TryGetValue(theName, out ulong id64) ? id64 : 0;
        }

        private void Load()
        {
            _systems = new Dictionary<string, ulong>();
            try
            {
                using StreamReader reader = new StreamReader(new MemoryStream(Properties.Resources.nonpg_csv));
                string? line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Split at the last comma, so a name may hold commas.
                    int comma = line.LastIndexOf(',');
                    if (comma > 0 && ulong.TryParse(line.Substring(comma + 1).Trim(), out ulong id64))
                    {
                        _systems[line.Substring(0, comma).Trim()] = id64;
                    }
                }
                _core.Log.WriteLog($"NonPgSystemHelper loaded {_systems.Count} systems", LogLevel.Info);
            }
            catch (Exception ex)
            {
                _core.Log.WriteLog("Error reading the non-procedural system list: " + ex.Message, LogLevel.Error);
            }
        }
    }
}
