/*
 * Estimates the credits that unsold exploration data is worth and keeps that state in two binary
 * files, each starting with the ASCII bytes 'EDJP'. One file holds the ID64s of sold systems. The
 * other holds per-system summaries, where each body is packed into a type code, a mass and an
 * attribute byte. The constructor loads both files, and Add builds a summary through
 * GenerateEVSystem unless the system is already sold. MarkDataSold and WipeUnsoldData change the
 * in-memory state, and Flush rewrites both files. Body and system values come from the static
 * FormulaK table and the multiplier fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EDJPLib.JSON;

// ReSharper disable ForCanBeConvertedToForeach
// ReSharper disable ConditionIsAlwaysTrueOrFalse
// ReSharper disable UnusedMember.Global

namespace EliteDangerousJournalProcessor
{
    public class ExplorationValueHandler
    {
        /// <summary>
        /// Lets each ternary below produce a byte on both branches, so the results can be OR-ed
        /// into the byte Attributes field.
        /// </summary>
        private const byte ZERO              = 0;

        // Body attributes
        private const byte TERRAFORMABLE     = (1 << 0);
        /// <summary>
        /// The attribute flags each take a distinct bit of one byte, and all eight bits are used,
        /// so another flag needs a wider Attributes field and a change to the data file format.
        /// </summary>
        private const byte WASDISCOVERED     = (1 << 1);
        private const byte WASMAPPED         = (1 << 2);
        private const byte HASMAPPED         = (1 << 3);
        private const byte HASMAPPINGEFFICIENCY = (1 << 4);
        private const byte ISMAINSTAR        = (1 << 5);
        private const byte ISSTAR            = (1 << 6);
        private const byte WASMAPPEDODYSSEY  = (1 << 7);  // WasMapped, but in Odyssey so not eligible for ownership

        // Body types
        private const byte STAR_DEFAULT      =  1;
        /// <summary>
        /// Type codes are stored in the data file and used as keys into FormulaK and
        /// TerraformablePercentage. Renumbering one changes the meaning of already saved bodies.
        /// </summary>
        private const byte STAR_WHITEDWARF   =  2;
        private const byte STAR_BLACKHOLENEUTRON = 3;
        private const byte STAR_SUPERBH      =  4;

        /// <summary>
        /// Planet codes start at 16, which keeps them apart from the star codes 1 to 4.
        /// </summary>
        private const byte PLANET_DEFAULT    = 16;
        private const byte PLANET_AMMONIA    = 17;
        private const byte PLANET_METALRICH  = 18;
        private const byte PLANET_GASGIANT1  = 19;
        private const byte PLANET_GASGIANT2  = 20;
        private const byte PLANET_HIGHMETALCONTENT = 21;
        private const byte PLANET_WATERWORLD = 22;
        private const byte PLANET_EARTHLIKE  = 23;

        private string? _dataFilename;
        private string? _soldFilename;
        private EDJPLib.Log _log;
        /// <summary>
        /// ID64s of systems whose data counts as sold. Add ignores any system whose ID64 is in
        /// here.
        /// </summary>
        private HashSet<ulong> _sold;
        /// <summary>
        /// Unsold systems keyed by system name. Each value's ValueEstimate is fixed when the system
        /// is added.
        /// </summary>
        private Dictionary<string, ExplorationValueSystem> _data;

        /// <summary>
        /// False for the parameterless constructor or after a read error. While false,
        /// ReadSoldData, ReadCurrentData, Add and Flush do nothing.
        /// </summary>
        private bool _active;

        /// <summary>
        /// Builds an inactive handler that reads and writes no files of its own and holds no data.
        /// </summary>
        public ExplorationValueHandler()
        {
            _active = false;
            _log = new EDJPLib.Log(Globals.LogLocation, "EDJP", "ExplorationValueHandler",
                Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            _sold = new HashSet<ulong>();
            _data = new Dictionary<string, ExplorationValueSystem>();
        }

        /// <summary>
        /// The three integers are percentages that scale terraformable planet values: one for water
        /// worlds, one for high metal content bodies, and one shared by the default and metal rich
        /// planet types.
        /// </summary>
        public ExplorationValueHandler(string theDataFilename, string theSoldFilename,
            int theTFBWW, int theTFBHMC, int theTFBOther)
        {
            _active = true;
            _dataFilename = theDataFilename;
            _soldFilename = theSoldFilename;
            _log = new EDJPLib.Log(Globals.LogLocation, "EDJP", "ExplorationValueHandler",
                Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            _sold = new HashSet<ulong>();
            _data = new Dictionary<string, ExplorationValueSystem>();

            // Sold data is read first. If that read fails, _active turns false and ReadCurrentData
            // returns at once, leaving both collections empty.
            ReadSoldData();
            ReadCurrentData();

            // TerraformablePercentage is static, so these values replace those of any earlier
            // handler for every instance.
            TerraformablePercentage[PLANET_WATERWORLD] = theTFBWW;
            TerraformablePercentage[PLANET_HIGHMETALCONTENT] = theTFBHMC;

            TerraformablePercentage[PLANET_DEFAULT] = theTFBOther;
            TerraformablePercentage[PLANET_METALRICH] = theTFBOther;
        }

        // ReSharper disable once ArrangeAccessorOwnerBody
        public string GetDebug() => $"ExplorationValueHandler{_data.Count},{_sold.Count}\r\n";

        public void ReadSoldData()
        {
            if (!_active)
                return;

            try
            {
                // Data is all System uint64 fields, if it doesn't exist or is empty, make it so
                if (File.Exists(_soldFilename))
                {
                    // System UInt64s

                    using var fs = File.Open(_soldFilename!, FileMode.Open);
                    using var br = new BinaryReader(fs);
                    // The four signature bytes are skipped without being checked.
                    br.BaseStream.Position = 4;     // Skip 'EDJP'

                    // After the signature, the file must contain whole 8-byte IDs. Trailing bytes
                    // make ReadUInt64 throw, and that deactivates the handler through the catch.
                    while (br.BaseStream.Position < br.BaseStream.Length)
                    {
                        // System UInt64 fields
                        var id64 = br.ReadUInt64();
                        if (!_sold.Contains(id64))
                        {
                            _sold.Add(id64);
                        } 
                    } 
                }
                else
                {
                    // File doesn't exist, try to create one
                    Directory.CreateDirectory(Path.GetDirectoryName(_soldFilename!)!);
                }
            }
            catch(Exception e)
            {
                _log.WriteLog("An error occurred in ReadSoldData: " + e.Message, EDJPLib.LogLevel.Error);
                _active = false;
            }
        }

        public void WriteExplorationDataValue(string theFilename)
        {
            try
            {
                // N0 formats with the current culture's group separator and no decimals, so for
                // example 1234567 becomes "1,234,567" in en-US. The file is overwritten each time.
                File.WriteAllText(theFilename, GetOutstandingExplorationDataValue().ToString(@"N0"));
            }
            catch(Exception e)
            {
                _log.WriteLog("An error occurred in WriteExplorationDataValue: " + e.Message, EDJPLib.LogLevel.Error);
            }
        }

        public void ReadCurrentData()
        {
            if (!_active)
                return;

            try
            {
                // Data is a stream of sysname (as string), system id64 (as uint64), days (as int32), value estimate (as int32),
                // system body count (as uint16), then per body: body id (as uint16), body type (as byte),
                // body mass (as double), body terraformability/discovered/mapped attributes as byte

                if (File.Exists(_dataFilename))
                {
                    using var fs = File.Open(_dataFilename!, FileMode.Open);
                    using var br = new BinaryReader(fs);

                    br.BaseStream.Position = 4;     // Skip 'EDJP'
                    // Records are read in exactly the order Flush writes them. A change to either
                    // side must be mirrored in the other, or every later field is misread.
                    while (br.BaseStream.Position < br.BaseStream.Length)
                    {
                        ExplorationValueSystem evs = new ExplorationValueSystem();
                        evs.Bodies = new Dictionary<ushort, ExplorationValueBody>();

                        var systemname = br.ReadString();
                        evs.ID64 = br.ReadUInt64();
                        evs.Days = br.ReadInt32();
                        evs.ValueEstimate = br.ReadInt32();
                        // The first ushort is the body count the game reported for the system. The
                        // next is how many body records follow.
                        evs.SystemNumBodies = br.ReadUInt16();

                        // Name is not stored in the file, so loaded systems carry their name only
                        // as the dictionary key until GenerateEVSystem sets it again.
                        var numBodies = br.ReadUInt16();
                        for (ushort x = 0; x < numBodies; x++)
                        {
                            ExplorationValueBody evb = new ExplorationValueBody();
                            var bodykey = br.ReadUInt16();
                            evb.TypeCode = br.ReadByte();
                            evb.Mass = br.ReadDouble();
                            evb.Attributes = br.ReadByte();

                            if (!evs.Bodies.ContainsKey(bodykey))
                            {
                                evs.Bodies.Add(bodykey, evb);
                            }
                            else
                            {
                                _log.WriteLog($"Duplicate key {bodykey} in {systemname} [ReadCurrentData]", EDJPLib.LogLevel.Warning);
                            }
                        }

                        if (!_data.ContainsKey(systemname))
                        {
                            _data.Add(systemname, evs);
                        }
                        else
                        {
                            _log.WriteLog($"Duplicate key {systemname} [ReadCurrentData]", EDJPLib.LogLevel.Warning);
                        }
                    }
                }
                else
                {
                    // File doesn't exist, try to create one
                    Directory.CreateDirectory(Path.GetDirectoryName(_dataFilename!)!);

                    byte[] key = System.Text.Encoding.ASCII.GetBytes("EDJP");
                    using var fs = File.Open(_dataFilename!, FileMode.Create);
                    using var bw = new BinaryWriter(fs);
                    bw.Write(key);
                }
            }
            catch(Exception e)
            {
                _log.WriteLog("An error occurred in ReadCurrentData: " + e.Message, EDJPLib.LogLevel.Error);
                _active = false;
            }
        }

        /// <summary>
        /// Works only in memory and does not call Flush. A single matching system, or a blank name
        /// before the minimum collection date, sets wiped. After the loop, every remaining system's
        /// ID64 is then added to sold and _data is emptied. For example, with ["A"] and stored
        /// systems A and B, both IDs become sold, _data ends empty, and true is returned.
        /// </summary>
        public bool MarkDataSold(List<string> theSystems, DateTime theStamp, string currentSystem, ulong theID64)
        {
            // returns true if we wiped our data due to cumulative systems being seen, false if filtered

            bool wiped = false;

            int intHeldCount = 0;
            int intAddCount = 0;
            int intDupeCount = 0;

            for (int x = 0; x < theSystems.Count; x++)
            {
                // The current system is marked sold by the given ID64 even when it has no entry in
                // _data.
                if (theSystems[x] == currentSystem)
                {
                    if (!_sold.Contains(theID64))
                    {
                        _sold.Add(theID64);
                        intAddCount++;
                    }
                    _log.WriteLog("current system data sold [" + currentSystem + "]", EDJPLib.LogLevel.Info);
                }

                // A blank name with a timestamp before Globals.MinExplorationDataCollectionDate
                // marks everything held as sold and clears it, then moves on to the next list
                // entry.
                if (theStamp < Globals.MinExplorationDataCollectionDate && String.IsNullOrEmpty(theSystems[x]))
                {
                    foreach (var key in _data.Keys)
                    {
                        // An ID64 of zero is never added to the sold set.
                        if (_data[key].ID64 > 0)
                        {
                            if (!_sold.Contains(_data[key].ID64))
                            {
                                _sold.Add(_data[key].ID64);
                                intAddCount++;
                            }
                            else
                            {
                                intDupeCount++;
                            }
                        }
                    }

                    if (_data.Count > 0)
                    {
                        _data = new Dictionary<string, ExplorationValueSystem>();
                        _log.WriteLog($"blank systemname seen before " + Globals.MinExplorationDataCollectionDate + ", wiping all exploration data", EDJPLib.LogLevel.Info);
                    }
                    wiped = true;
                    continue;
                }

                if (_data.ContainsKey(theSystems[x]))
                {
                    if (_data[theSystems[x]].ID64 > 0)
                    {
                        if (!_sold.Contains(_data[theSystems[x]].ID64))
                        {
                            _sold.Add(_data[theSystems[x]].ID64);
                            wiped = true;
                            intAddCount++;
                        }
                        else
                        {
                            intDupeCount++;
                        }
                    }

                    // The entry is removed even when its ID64 is zero or already sold.
                    _data.Remove(theSystems[x]);
                    wiped = true;
                    intHeldCount++;
                }
            }

            // These counts are taken before the final sweep below, so systems moved to sold by
            // that sweep are not included.
            _log.WriteLog($"{theSystems.Count} in List, {intAddCount} added to sold, {intHeldCount} removed from current, {intDupeCount} already sold", EDJPLib.LogLevel.Info);
            
            // need to update sold before any wiping can take place

            if (wiped)
            {
                // Remaining systems are added to sold before _data is replaced, so their IDs are
                // not lost with the old dictionary.
                foreach (var key in _data.Keys)
                {
                    if (_data[key].ID64 > 0 && !_sold.Contains(_data[key].ID64))
                    {
                        _sold.Add(_data[key].ID64);
                    }
                }
                
                _data = new Dictionary<string, ExplorationValueSystem>();
                _log.WriteLog($"Wiping sold data because sale seen and bugs", EDJPLib.LogLevel.Info);
            }

            return(wiped);
        }

        /// <summary>
        /// The planet's WasDiscovered and WasMapped must both have values, or GenerateEVPlanet
        /// throws on .Value.
        /// </summary>
        public int EstimatePlanetValue(JournalScanPlanet thePlanet)
        {
            // For display only, doesn't affect anything

            var evb = GenerateEVPlanet(thePlanet);
            return(GetBodyValue(evb));
        }

        private ExplorationValueBody GenerateEVPlanet(JournalScanPlanet thePlanet)
        {
            // Given a planet in the system, convert it to an ExplorationValueBody

            var evb = new ExplorationValueBody();
            evb.TypeCode = GetBodyType(thePlanet.PlanetClass, false);
            evb.Mass = thePlanet.MassEM;
            evb.Attributes = 0;
            // Both "Terraformable" and "Terraformed" set the flag; any other TerraformState leaves
            // it clear.
            evb.Attributes |= ((thePlanet.TerraformState == "Terraformable" || thePlanet.TerraformState == "Terraformed") ? TERRAFORMABLE : ZERO);
            evb.Attributes |= (thePlanet.WasDiscovered!.Value ? WASDISCOVERED : ZERO);
            evb.Attributes |= (thePlanet.WasMapped!.Value ? WASMAPPED : ZERO);
            evb.Attributes |= (thePlanet.HasMapped ? HASMAPPED : ZERO);
            evb.Attributes |= (thePlanet.HasMappedWithEfficiency ? HASMAPPINGEFFICIENCY : ZERO);
            // The Odyssey flag needs the body to have been mapped here as well as IsOdyssey.
            // GetBodyValue uses it to add the Odyssey mapping bonus.
            evb.Attributes |= (thePlanet.HasMapped && thePlanet.IsOdyssey ? WASMAPPEDODYSSEY : ZERO);
            return(evb);
        }

        private ExplorationValueBody GenerateEVStar(JournalScanStar theStar, string id)
        {
            // Given a star in the system, convert it to an ExplorationValueBody

            var evb = new ExplorationValueBody();
            evb.TypeCode = GetBodyType(theStar.StarType, true);
            evb.Mass = theStar.StellarMass;
            evb.Attributes = 0;
            evb.Attributes |= (theStar.WasDiscovered!.Value ? WASDISCOVERED : ZERO);
            // Only the star whose key is "A" or "0" counts as the main star, and that star drives
            // the bonus in GetSystemValueEstimate.
            evb.Attributes |= ((id == "A" || id == "0") ? ISMAINSTAR : ZERO);
            evb.Attributes |= ISSTAR;
            return(evb);
        }

        /// <summary>
        /// An existing entry in _data is reused and changed in place, so calling this directly also
        /// updates the stored system's fields and bodies.
        /// </summary>
        public ExplorationValueSystem GenerateEVSystem(EDJPLib.SystemController theSys)
        {
            // Given the system, filter out unknown bodies (body.WasDiscovered == null)
            // Calculate estimated value

            ExplorationValueSystem evs;

            if (_data.ContainsKey(theSys.System.SystemName))
            {
                evs = _data[theSys.System.SystemName];
            }
            else
            {
                evs = new ExplorationValueSystem();
                evs.Bodies = new Dictionary<ushort, ExplorationValueBody>();
            }

            evs.Name = theSys.System.SystemName;
            // Days is counted from Globals.MinExplorationDataCollectionDate. A system seen before
            // that date gets a negative count and is returned with no bodies updated and a zero
            // estimate.
            evs.Days = (theSys.System.TimeStamp - Globals.MinExplorationDataCollectionDate).Days;
            evs.ID64 = theSys.System.id64;
            evs.ValueEstimate = 0;
            // The stored body count never shrinks. For example, a stored count of 5 and a current
            // count of 0 keeps 5.
            evs.SystemNumBodies = evs.SystemNumBodies == 0 ? (ushort)theSys.System.BodyCount : (ushort)Math.Max(evs.SystemNumBodies, theSys.System.BodyCount);

            if (evs.Days < 0)
                return(evs);

            foreach (var k in theSys.Planets.Keys)
            {
                if (!theSys.Planets[k].BodyID!.HasValue)
                    continue;

                // Bodies with unknown discovery state are left out, which also protects the .Value
                // reads in GenerateEVPlanet and GenerateEVStar.
                if (theSys.Planets[k].WasDiscovered == null)
                    continue;

                var bodyid = (ushort)theSys.Planets[k].BodyID!.Value;
                var evb = GenerateEVPlanet(theSys.Planets[k]);

                if (evs.Bodies.ContainsKey(bodyid))
                {
                    evs.Bodies[bodyid] = evb;
                }
                else
                {
                    evs.Bodies.Add(bodyid, evb);
                }
            }

            // Stars are processed after planets, so a star with the same body id replaces a planet
            // entry.
            foreach (var k in theSys.Stars.Keys)
            {
                if (!theSys.Stars[k].BodyID!.HasValue)
                    continue;

                if (theSys.Stars[k].WasDiscovered == null)
                    continue;
                
                var bodyid = (ushort)theSys.Stars[k].BodyID!.Value;
                var evb = GenerateEVStar(theSys.Stars[k], k);

                if (evs.Bodies.ContainsKey(bodyid))
                {
                    evs.Bodies[bodyid] = evb;
                }
                else
                {
                    evs.Bodies.Add(bodyid, evb);
                }
            }

            evs.ValueEstimate = GetSystemValueEstimate(evs);
            return(evs);
        }

        public void Add(EDJPLib.SystemController theSys)
        {
            // Add or replace the system in the data unless it has already been sold

            if (!_active)
                return;

            if (String.IsNullOrEmpty(theSys.System.SystemName))
                return; // Shouldn't happen, Name should always be set once we're in the system

            // Once a system's ID64 is in the sold set it is never valued again.
            if (_sold.Contains(theSys.System.id64))
                return;

            var evs = GenerateEVSystem(theSys);

            if (_data.ContainsKey(theSys.System.SystemName))
            {
                _data[theSys.System.SystemName] = evs;
            }
            else
            {
                _data.Add(theSys.System.SystemName, evs);
            }
        }

        public void WipeUnsoldData()
        {
            // Only the unsold data is cleared; the sold set is kept. Flush then writes the
            // unchanged sold file and a data file holding just the signature.
            _data = null;
            _data = new Dictionary<string, ExplorationValueSystem>();

            Flush();
        }

        public long GetOutstandingExplorationDataValue()
        {
            // Accumulated as long, because many int estimates added together could overflow an
            // int.
            long dataValue = 0;

            foreach (var s in _data.Keys)
            {
                dataValue += _data[s].ValueEstimate;
            }

            return(dataValue);
        }

        public string GetOutstandingExplorationSystems()
        {
            string list = "";

            foreach (var s in _data.Keys)
            {
                // Each line is "name, value" ending in CRLF. The result is empty when no systems
                // are held.
                list += s + ", " + _data[s].ValueEstimate + "\r\n";
            }

            return(list);
        }

        private int GetSystemValueEstimate(ExplorationValueSystem sys)
        {
            // This estimates what we think a published system should be worth, 
            // as well as ensuring that the system is in a valid state for purchase.
            // No attempt is made to estimate what the actual purchase price will be, 
            // as EDDI does not provide us enough information for this.
            //
            // Also, there's no way currently for EDDI to tell us a system has been purchased
            // from anywhere other than EDDN.  This is less than ideal, and we try to work around
            // this by labelling any systems sold when the first system we visit in a session
            // has a blank name field.  Which is better than nothing.

            int total = 0;

            // Matches the early return in GenerateEVSystem: a system seen before the collection
            // date is worth nothing.
            if (sys.Days < 0)
                return(total);

            ushort primaryStarId = 0;
            bool hasPrimaryStar = false;
            bool invalidBodyFound = false;
            int numBodiesNotMapped = 0;

            foreach (var key in sys.Bodies.Keys)
            {
                total += GetBodyValue(sys.Bodies[key]);

                if ((sys.Bodies[key].Attributes & ISMAINSTAR) == ISMAINSTAR)
                {
                    primaryStarId = key;
                    hasPrimaryStar = true;
                }

                // Every non-star body is counted, and one unmapped non-star is enough to lose the
                // mapping bonus below.
                if ((sys.Bodies[key].Attributes & ISSTAR) == 0)
                {
                    numBodiesNotMapped++;

                    if ((sys.Bodies[key].Attributes & HASMAPPED) == 0)
                    {
                        invalidBodyFound = true;
                    }
                }
            }

            if (hasPrimaryStar)
            {
                double bonusTotal = 0;

                // First discovery is judged from the primary star alone. If it carries neither
                // WASDISCOVERED nor WASMAPPED, the whole bonus is multiplied by 2.6.
                var firstDiscoverer = ((sys.Bodies[primaryStarId].Attributes & WASDISCOVERED) == WASDISCOVERED || 
                                            (sys.Bodies[primaryStarId].Attributes & WASMAPPED) == WASMAPPED)
                                        ? false : true;

                foreach (var key in sys.Bodies.Keys)
                {
                    if (key == primaryStarId)
                        continue;

                    bonusTotal += GetBodyHonkBonus(sys.Bodies[key]);
                }

                // Each body reported by the game but not recorded adds the 500 minimum. For
                // example, 8 reported and 5 recorded adds 1500.
                if (sys.Bodies.Count < sys.SystemNumBodies)
                {
                    bonusTotal += MinValueBeforeFirstDiscovery * (sys.SystemNumBodies - sys.Bodies.Count);
                }

                if (firstDiscoverer)
                {
                    bonusTotal *= MultiplierFirstDiscovered;
                }

                total += (int)Math.Round(bonusTotal);
            }
            
            // A system with 3 of 3 bodies recorded gains 3000. Without a primary star, only this
            // bonus and the mapping bonus are added to the body values.
            if (sys.Bodies.Count == sys.SystemNumBodies)
            {
                total += sys.SystemNumBodies * 1000;    // Total 1k for discovering all bodies
            }

            if (!invalidBodyFound)
            {
                // With two non-star bodies, both mapped, this adds 20000. A system with only stars
                // adds nothing here.
                total += numBodiesNotMapped * 10000;  // Total 10k for mapping all valuable bodies
            }

            return(total);
        }

        private int GetBodyHonkBonus(ExplorationValueBody theBody)
        {
            // theBody must have been discovered, or it won't be included in ExplorationValueData, and will be passed in here
            // tied to an invalid (zero) type, which will mess up the return value.
            //
            // honk bonus = base value (always paid by system)
            // bonus required because uncertainty in FDev's naming/distribution values

            double bodyValue;
            // TypeCode must be a key of FormulaK, or the lookup throws KeyNotFoundException.
            double k = ExplorationValueHandler.FormulaK[theBody.TypeCode].K;

            // For a terraformable body, the terraformable K is added to the base K before the
            // formula, instead of being valued separately as GetBodyValue does.
            k += (theBody.Attributes & TERRAFORMABLE) == TERRAFORMABLE ? ExplorationValueHandler.FormulaK[theBody.TypeCode].TerraformableK : 0;

            if ((theBody.Attributes & ISSTAR) == ISSTAR)
            {
                // This is a third of the star formula in CalculateStarValue, with a floor of 500.
                // For k of 1200 and mass 1 it gives about 406, so 500 is returned.
                bodyValue = Math.Max((k + (theBody.Mass * k / MultiplierStar)) / 3, MinValueBeforeFirstDiscovery);
            }
            else
            {
                bodyValue = Math.Max(MinValueBeforeFirstDiscovery, (k + k * ExplorationValueHandler.FormulaQ * Math.Pow(theBody.Mass, 0.2)) / 3);
                // The percentage scales only a terraformable planet's bonus, as in GetBodyValue.
                if ((theBody.Attributes & TERRAFORMABLE) == TERRAFORMABLE)
                    bodyValue = (bodyValue / 100.0) * ExplorationValueHandler.TerraformablePercentage[theBody.TypeCode];
            }

            return (int)Math.Round(bodyValue);
        }

        private int GetBodyValue(ExplorationValueBody theBody)
        {
            // Stars use a 66.25 mass divisor and 
            // bodies are scored 2.6x for first discovery

            double bodyValue;

            // The body counts as a first discovery only if neither the discovered bit nor the
            // mapped-by-others bit is set.
            bool firstDiscoverer = ((theBody.Attributes & WASDISCOVERED) == WASDISCOVERED || 
                                    (theBody.Attributes & WASMAPPED) == WASMAPPED) 
                                    ? false : true;

            bool firstMapped = (theBody.Attributes & HASMAPPED) == HASMAPPED;

            // True when this player mapped the body and nobody had mapped it before. It is passed
            // to CalculatePlanetValue as isFirstMapped.
            bool firstMappedFirstDiscovered = firstMapped &&
                                              (theBody.Attributes & WASMAPPED) == 0;

            bool efficiencyBonus = (theBody.Attributes & HASMAPPINGEFFICIENCY) == HASMAPPINGEFFICIENCY;

            double k = ExplorationValueHandler.FormulaK[theBody.TypeCode].K;
            double terraformableK = ExplorationValueHandler.FormulaK[theBody.TypeCode].TerraformableK;

            if ((theBody.Attributes & ISSTAR) == ISSTAR)
            {
                bodyValue = CalculateStarValue(k, theBody.Mass, firstDiscoverer);
            }
            else
            {
                bool isOdyssey = (theBody.Attributes & WASMAPPEDODYSSEY) == WASMAPPEDODYSSEY;

                // Every call here passes false for the fleet carrier sale, so
                // MultiplierFleetCarrier never applies to these values.
                bodyValue = CalculatePlanetValue(k, theBody.Mass, firstDiscoverer, firstMapped, firstMappedFirstDiscovered, efficiencyBonus, isOdyssey, false);

                // The terraformable part is valued as a second planet with terraformableK, floored
                // and multiplied in the same way. The percentage then scales the sum of both
                // parts. At 50 percent, for example, a 10000 plus 40000 total becomes 25000.
                if ((theBody.Attributes & TERRAFORMABLE) == TERRAFORMABLE && terraformableK > 0)
                {
                    bodyValue += CalculatePlanetValue(terraformableK, theBody.Mass, firstDiscoverer, firstMapped, firstMappedFirstDiscovered, efficiencyBonus, isOdyssey, false);
                    bodyValue = (bodyValue / 100.0) * ExplorationValueHandler.TerraformablePercentage[theBody.TypeCode];
                }
            }

            return (int)Math.Round(bodyValue);
        }

        private double CalculateStarValue(double k, double mass, bool isFirstDiscoverer)
        {
            // For k of 1200 and mass 1: 1200 plus 1200 divided by 66.25 gives about 1218. That is
            // above the 500 floor, and a first discovery makes it about 3167.
            return Math.Max(k + (mass * k / MultiplierStar), MinValueBeforeFirstDiscovery) * (isFirstDiscoverer ? MultiplierFirstDiscovered : 1);
        }

        private double CalculatePlanetValue(double k, double mass, bool isFirstDiscoverer, bool isMapped, bool isFirstMapped, bool withEfficiencyBonus, 
                                                bool isOdyssey, bool isFleetCarrierSale)
        {
            double efficiencyBonus = 1.0;

            // With mapping, the multiplier is 3.6996 when nobody had discovered the body, 8.0956
            // when it was discovered but not mapped by others, and 3.3333 when it was already
            // mapped. The 2.6 first-discovery multiplier is applied later on top of the first
            // case.
            if (isMapped)
            {
                if (isFirstDiscoverer && isFirstMapped)
                {
                    efficiencyBonus = MultiplierFirstMappedFirstDiscovered;
                }
                else if (isFirstMapped)
                {
                    efficiencyBonus = MultiplierFirstMapped;
                }
                else
                {
                    efficiencyBonus = MultiplierMapped;
                }
            }
            // For k of 300 and mass 1 the base is about 469.8. Discovered by others and mapped
            // first here, it becomes about 3803.
            double bodyValue = (k + k * ExplorationValueHandler.FormulaQ * Math.Pow(mass, 0.2)) * efficiencyBonus;

            if (isMapped)
            {
                // Odyssey bonus is .3x or 555CR, whichever is greater
                if (isOdyssey)
                {
                    // For example, a value of 1000 gives 300, which is less than 555, so 555 is
                    // added.
                    bodyValue += (bodyValue * MultiplierOdysseyMapped > MinOdysseyBonus) 
                                 ? bodyValue * MultiplierOdysseyMapped : MinOdysseyBonus;
                }

                if (withEfficiencyBonus)
                {
                    bodyValue *= MultiplierMappedWithEfficiency;
                }
            }

            // Turns out FC sales decay on first sale, but not subsequent sales.  The price below will always be 75% of the body
            // estimate wherever the body is sold.  Which is the kind of logic we want.  So we don't need to set these bonuses on
            // bodies we've sold - although you could do this by setting up an ExplorationValueBody with attributes set for now
            // being mapped with efficiency and first discovered, and call this routine with those.

            bodyValue = Math.Max(MinValueBeforeFirstDiscovery, bodyValue);  // If valuable, minimum 500 per body
            bodyValue *= isFirstDiscoverer ? MultiplierFirstDiscovered : 1;
            bodyValue *= isFleetCarrierSale ? MultiplierFleetCarrier : 1;

            return bodyValue;
        }

        public byte GetBodyType(string theSubclass, bool isStar)
        {
            byte valueType = PLANET_DEFAULT;

            // Matching ignores case. An unrecognised planet class stays PLANET_DEFAULT.
            theSubclass = theSubclass.ToLower();

            if (isStar)
            {
                valueType = STAR_DEFAULT;

                // Don't use spectral class as everything has a spectral class, and this is intended to be an estimate
                // of the maximum value of the body, not what the purchase amount would actually be. 

                switch (theSubclass)
                {
                    case "h":                   // Black Hole
                    case "n":                   // Neutron Star
                        valueType = STAR_BLACKHOLENEUTRON;
                        break;
                    case "supermassiveblackhole":
                        valueType = STAR_SUPERBH;
                        break;
                    default:
                        // Any other star type that starts with "d" counts as a white dwarf; for
                        // example "D" and "DA" both give STAR_WHITEDWARF. All remaining types stay
                        // STAR_DEFAULT.
                        if (theSubclass.StartsWith("d"))
                        {
                            valueType = STAR_WHITEDWARF;
                        }
                        break;
                }
            }
            else
            {
                switch (theSubclass)
                {
                    case "metal rich body":
                        valueType = PLANET_METALRICH;
                        break;
                    case "ammonia world":
                        valueType = PLANET_AMMONIA;
                        break;
                    case "sudarsky class i gas giant":
                        valueType = PLANET_GASGIANT1;
                        break;
                    case "sudarsky class ii gas giant":
                        valueType = PLANET_GASGIANT2;
                        break;
                    case "high metal content body":
                        valueType = PLANET_HIGHMETALCONTENT;
                        break;
                    case "water world":
                        valueType = PLANET_WATERWORLD;
                        break;
                    case "earthlike body":
                        valueType = PLANET_EARTHLIKE;
                        break;
                }
            }

            return(valueType);
        }

        public void Flush()
        {
            if (!_active)
            {
                return;
            }

            try
            {
                // Build each file in a memory stream before writing it out

                // Sold file is ASCII 'EDJP', then zero or more sold system ID64s
                byte[] signature = System.Text.Encoding.ASCII.GetBytes("EDJP");
                // Each file is built in full in memory before it is opened, so a failure while
                // building leaves the existing file untouched.
                var msWriteBuffer = new MemoryStream();
                var bw = new BinaryWriter(msWriteBuffer);

                bw.Write(signature);

                foreach (var id64 in _sold)
                {
                    bw.Write(id64);
                }

                // write the buffer to the file
                using (FileStream fs = new FileStream(_soldFilename!, FileMode.Create,FileAccess.Write,FileShare.None))
                {
                    msWriteBuffer.WriteTo(fs);
                }
                _log.WriteLog($"{msWriteBuffer.Length} bytes written for sold data", EDJPLib.LogLevel.Info);
                bw.Close();
                msWriteBuffer.Close();

                msWriteBuffer = new MemoryStream();
                bw = new BinaryWriter(msWriteBuffer);
                bw.Write(signature);

                foreach (var sysname in _data.Keys)
                {
                    // The field order here must match ReadCurrentData exactly. BinaryWriter writes
                    // the string with a length prefix, which ReadString expects.
                    bw.Write(sysname);
                    bw.Write(_data[sysname].ID64);
                    bw.Write(_data[sysname].Days);
                    bw.Write(_data[sysname].ValueEstimate);
                    bw.Write(_data[sysname].SystemNumBodies);
                    // The recorded body count is written after SystemNumBodies, so the reader
                    // knows how many body records follow.
                    bw.Write((UInt16)(_data[sysname].Bodies.Count));

                    foreach (var body in _data[sysname].Bodies.Keys)
                    {
                        bw.Write(body);
                        bw.Write(_data[sysname].Bodies[body].TypeCode);
                        bw.Write(_data[sysname].Bodies[body].Mass);
                        bw.Write(_data[sysname].Bodies[body].Attributes);
                    }
                }

                // write the buffer to the file
                using (FileStream fs2 = new FileStream(Utils.TmpFilename(_dataFilename!), FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    msWriteBuffer.WriteTo(fs2);
                }
                _log.WriteLog($"{msWriteBuffer.Length} bytes written for current data", EDJPLib.LogLevel.Info);
                bw.Close();
                msWriteBuffer.Close();

                Utils.BackupAndCopy(_dataFilename!);
            }
            catch (Exception e)
            {
                // Errors are only logged. Unlike the read methods, a failure here leaves _active
                // unchanged, so a later Flush tries again.
                _log.WriteLog("An error occurred in Flush: " + e.Message, EDJPLib.LogLevel.Error);
            }
        }

        /// <summary>
        /// Keyed by the type codes above; any code used as a TypeCode must have an entry. A
        /// TerraformableK of zero means GetBodyValue adds no terraformable part.
        /// </summary>
        public static Dictionary<byte, ExplorationFormulaValue> FormulaK= new Dictionary<byte, ExplorationFormulaValue>()
            {
                { STAR_DEFAULT,       new ExplorationFormulaValue{K = 1200,   TerraformableK = 0 }},
                { STAR_WHITEDWARF,    new ExplorationFormulaValue{K = 14057,  TerraformableK = 0 }},
                { STAR_BLACKHOLENEUTRON,  new ExplorationFormulaValue{K = 22628,  TerraformableK = 0 }},
                { STAR_SUPERBH,       new ExplorationFormulaValue{K = 80.5654,TerraformableK = 0 }},

                { PLANET_DEFAULT,     new ExplorationFormulaValue{K = 300,    TerraformableK = 93328 }},
                { PLANET_AMMONIA,     new ExplorationFormulaValue{K = 96932,  TerraformableK = 0}},
                { PLANET_METALRICH,   new ExplorationFormulaValue{K = 21790,  TerraformableK = 105678}},
                { PLANET_GASGIANT1,   new ExplorationFormulaValue{K = 1656,   TerraformableK = 0}},
                { PLANET_GASGIANT2,   new ExplorationFormulaValue{K = 9654,   TerraformableK = 0}},
                { PLANET_HIGHMETALCONTENT,new ExplorationFormulaValue{K = 9654, TerraformableK = 100677}},
                { PLANET_WATERWORLD,  new ExplorationFormulaValue{K = 64831,  TerraformableK = 116295}},
                { PLANET_EARTHLIKE,   new ExplorationFormulaValue{K = 181126, TerraformableK = 0}},
            };

        /// <summary>
        /// Percentages applied to terraformable planet values; 100 leaves a value unchanged. The
        /// constructor overrides four of the planet entries.
        /// </summary>
        public static Dictionary<byte, double> TerraformablePercentage = new Dictionary<byte, double>()
            {
                { STAR_DEFAULT,       100 },
                { STAR_WHITEDWARF,    100.0 },
                { STAR_BLACKHOLENEUTRON, 100 },
                { STAR_SUPERBH,       100 },

                { PLANET_DEFAULT,     100 },
                { PLANET_AMMONIA,     100 },
                { PLANET_METALRICH,   100 },
                { PLANET_GASGIANT1,   100 },
                { PLANET_GASGIANT2,   100 },
                { PLANET_HIGHMETALCONTENT, 100 },
                { PLANET_WATERWORLD,  100 },
                { PLANET_EARTHLIKE,   100 },
            };

        /// <summary>
        /// Scales the mass term in the planet formulas, where mass is raised to the power 0.2.
        /// </summary>
        private static double FormulaQ  = 0.56591828;
        private static double MultiplierFirstMappedFirstDiscovered = 3.699622554;
        private static double MultiplierFirstMapped   = 8.0956;
        private static double MultiplierMapped        = 3.3333333333;
        private static double MultiplierMappedWithEfficiency = 1.25;
        private static double MultiplierFirstDiscovered = 2.6;
        /// <summary>
        /// Divides mass times k in both star formulas.
        /// </summary>
        private static double MultiplierStar          =   66.25;
        private static double MultiplierOdysseyMapped =    0.3; // Whichever is higher of this or MinOdysseyBonus
        private static double MultiplierFleetCarrier  =    0.75; 
        private static double MinOdysseyBonus         =  555.0;
        /// <summary>
        /// The floor for every body value, and the amount added for each reported body that has no
        /// record in GetSystemValueEstimate.
        /// </summary>
        private static double MinValueBeforeFirstDiscovery = 500; // Planets valued more than 500 have a minimum of 500 on first discovery (500/1200 for stars)
    }
}
