/*
 * Tracks one star system's scanned planets and stars, keyed by body name with the system name
 * stripped; an empty result becomes "0". Incoming scan, mapping and signal events edit the stored
 * bodies in place. Additions and mapping changes raise a dirty flag that callers read and then
 * clear. The query methods walk both dictionaries using the base class's key rules to find
 * Earth-like worlds, rings, moons, children, neighbours and trojan pairs.
 */
using EDJPLib.JSON;
using System.Text;
using System.Text.Json.Serialization;

namespace EDJPLib
{
    public class SystemController : SystemHelperBase
    {
        /// <summary>
        /// Dirty flag, set when a body is added or marked mapped and cleared only by
        /// UnsetUpdatedValueFlag. Signal and count updates leave it unchanged.
        /// </summary>
        private bool valueHasUpdated;

        [JsonPropertyName("System")]
        public EDJPSystem System { get => _system; set => _system = value; }

        private EDJPSystem _system;

        [JsonPropertyName("Planets")]
        public Dictionary<string, JournalScanPlanet> Planets { get => _planets; set => _planets = value; }

        private Dictionary<string, JournalScanPlanet> _planets;

        [JsonPropertyName("Stars")]
        public Dictionary<string, JournalScanStar> Stars { get => _stars; set => _stars = value; }

        private Dictionary<string, JournalScanStar> _stars;

        [JsonPropertyName("Signals")]
        public Dictionary<int, JournalFSSBodySignals> Signals { get => _signals; set => _signals = value; }

        private Dictionary<int, JournalFSSBodySignals> _signals;

        public SystemController()
        {
            _system = new EDJPSystem();
            _planets = new Dictionary<string, JournalScanPlanet>();
            _stars = new Dictionary<string, JournalScanStar>();
            _signals = new Dictionary<int, JournalFSSBodySignals>();
            valueHasUpdated = false;
        }

        /// <summary>
        /// Seeds the system from a jump event, so getKey strips that event's system name from every
        /// body name.
        /// </summary>
        public SystemController(JournalFSDJump theEvent)
        {
            _system = new EDJPSystem(theEvent);
            _planets = new Dictionary<string, JournalScanPlanet>();
            _stars = new Dictionary<string, JournalScanStar>();
            _signals = new Dictionary<int, JournalFSSBodySignals>();
            valueHasUpdated = false;
        }

        public void UpdateBodyCount(JournalFSSDiscoveryScan theEvent)
        {
            _system.BodyCount = theEvent.BodyCount;
            _system.NonBodyCount = theEvent.NonBodyCount;
        }

        /// <summary>
        /// Only the biological and geological signal codes are read. Other signal types are
        /// ignored, and so is an event for a body not yet stored as a planet. A later signal of the
        /// same type overwrites the earlier count.
        /// </summary>
        public void UpdateBodySignals(JournalSAASignalsFound theEvent)
        {
            string key = getKey(theEvent.BodyName);
            if (_planets.ContainsKey(key))
            {
                foreach (JournalSAASignalsFoundSignals aSignal in theEvent.Signals)
                {
                    if (aSignal.Type == "$SAA_SignalType_Biological;")
                        _planets[key].NumBiologicalSites = aSignal.Count;
                    else if (aSignal.Type == "$SAA_SignalType_Geological;")
                        _planets[key].NumVolcanicSites = aSignal.Count;
                }
            }
        }

        public bool ValueHasUpdated
        {
            get { return valueHasUpdated; }
        }

        public void UnsetUpdatedValueFlag()
        {
            valueHasUpdated = false;
        }

        /// <summary>
        /// Marks a known planet as mapped. With a target of 6, using 5 probes counts as efficient
        /// and using 7 does not. The key is returned even when no planet matched.
        /// </summary>
        public string UpdateBodyMapping(JournalSAAScanComplete theEvent)
        {
            string key = getKey(theEvent.BodyName);
            if (_planets.ContainsKey( key))
            {
                _planets[key].HasMapped = true;
                _planets[key].HasMappedWithEfficiency = theEvent.ProbesUsed <= theEvent.EfficiencyTarget;
                valueHasUpdated = true;
            }
            return key;
        }

        /// <summary>
        /// Returns true only on the first insert. A duplicate keeps the stored planet, but the
        /// Odyssey flag is still rewritten on the stored object.
        /// </summary>
        public bool AddBody(JournalScanPlanet theBody, bool theIsOdyssey)
        {
            bool res = false;
            string key = getKey(theBody.BodyName);
            if (!_planets.ContainsKey(key))
            {
                _planets.Add(key, theBody);
                res = true;
                valueHasUpdated = true;
            }
            _planets[key].IsOdyssey = theIsOdyssey;
            return res;
        }

        /// <summary>
        /// The star overload returns the key instead of a bool. A duplicate is ignored and the
        /// first star is kept.
        /// </summary>
        public string AddBody(JournalScanStar theBody)
        {
            string key = getKey(theBody.BodyName);
            if (!_stars.ContainsKey(key))
            {
                _stars.Add(key, theBody);
                valueHasUpdated = true;
            }
            return key;
        }

        /// <summary>
        /// With system "Alpha", "Alpha A" yields "A", and a body named exactly "Alpha" yields "0".
        /// </summary>
        private string getKey(string theBodyName)
        {
            return getKey(theBodyName, _system.SystemName);
        }


        public int NumBodies()
        {
            return _planets.Count + _stars.Count;
        }

        public bool ContainsELW 
        { get { return GetELWIds().Count() > 0; }} 

        /// <summary>
        /// Matches on the exact PlanetClass string and recomputes each key from the stored name.
        /// This gives the dictionary key while the system name is unchanged.
        /// </summary>
        public List<string> GetELWIds()
        {
            List<string> resVal = new List<string>();
            foreach(KeyValuePair<string, JournalScanPlanet> aPlanet in _planets)
            {
                if (aPlanet.Value.PlanetClass == "Earthlike body")
                {
                    resVal.Add(getKey(aPlanet.Value.BodyName ));
                }
            }
            return resVal;
        }

        /// <summary>
        /// Looks in planets first, then stars. An unknown key yields a new, uninitialised
        /// JournalScanBase rather than null.
        /// </summary>
        public JournalScanBase GetBody(string bodyid)
        {
            if (_planets.ContainsKey(bodyid))
            {
                return _planets[bodyid]; 
            }
            if (_stars.ContainsKey(bodyid))
            {
                return _stars[bodyid];
            }
            return new JournalScanBase();
        }

        public BodyType GetBodyType(string bodyid)
        {
            if (_planets.ContainsKey(bodyid))
                return BodyType.Planet;
            if (_stars.ContainsKey(bodyid))
                return BodyType.Star;

            return BodyType.None;
        }

        public bool BodyIsRinged(string bodyid)
        {
            JournalScanBase aBody = GetBody(bodyid);
            return aBody.Rings.Count > 0;
        }

        /// <summary>
        /// Reads only the key's last character. A lowercase ASCII letter (codes 97 to 122) means a
        /// moon, so "3 a" is a moon and "3" or "A" are not. The body does not have to be stored.
        /// </summary>
        public bool BodyIsMoon(string bodyid) 
        {
            byte[] tmp = ASCIIEncoding.ASCII.GetBytes(bodyid.Substring(bodyid.Length - 1,1));
            if (tmp[0] >= 97 && tmp[0] < 123)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps every stored planet or star whose derived parent key equals bodyid. For example,
        /// "3 a" derives the parent "3", so it counts as a child of "3".
        /// </summary>
        public List<string> BodyGetChildKeys(string bodyid)
        {
            List<string> tmp = new List<string>();
            foreach(KeyValuePair<string, JournalScanPlanet> akvp in _planets)
            {
                foreach(string theParent in GetParentKeys(akvp.Key))
                {
                    if (theParent == bodyid)
                        tmp.Add(akvp.Key);
                }
            }
            foreach (KeyValuePair<string, JournalScanStar> akvp in _stars)
            {
                foreach (string theParent in GetParentKeys(akvp.Key))
                {
                    if (theParent == bodyid)
                        tmp.Add(akvp.Key);
                }
            }
            return tmp;
        }

        /// <summary>
        /// True when any existing sibling shares the semi-major axis within 0.01 and lies 60 degrees
        /// of periapsis away. Only neighbouring names found by BodyGetSiblingKeys are compared.
        /// </summary>
        public bool BodyIsTrojan(string bodyid)
        {
            bool resVal = false;
            // For "4" the neighbours are "3" and "5", and for "1 b" they are "1 a" and "1 c".
            List<string> siblings = BodyGetSiblingKeys(bodyid);
            foreach(string siblingkey in siblings)
            {
                JournalScanBase sibling;
                if (GetBodyType(siblingkey) != BodyType.None)
                {
                    JournalScanBase body = GetBody(bodyid);
                    sibling = GetBody(siblingkey);
                    // The orbit test runs only when bodyid has no parents or its first parent is
                    // not of type Null.
                    if (body.Parents.Count == 0 || body.Parents[0].GetParentType() != "Null")
                    {
                        // The periapsis values must differ by 60 within 0.01. For example, 10 and
                        // 70.005 pass, while 10 and 130 fail.
                        if (Math.Abs(sibling.SemiMajorAxis - body.SemiMajorAxis) < 0.01 &&
                            Math.Abs(Math.Abs(sibling.Periapsis - body.Periapsis) - 60) < 0.01)
                        {
                            resVal = true;
                        }
                    }
                }
            }
            return resVal;
        }

        /// <summary>
        /// Tests a fixed list of keys, "0" and then "A" to "L". The result follows that order and
        /// skips stars stored under any other top-level key.
        /// </summary>
        public List<string> GetAllTopLevelStars()
        {
            string[] lookups = new string[] { "0", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L" };
            List<string> resList = new List<string>();
            foreach(string theKey in lookups)
            {
                if (_stars.ContainsKey(theKey))
                {
                    resList.Add(theKey);
                }
            }
            return resList;
        }
    }
}
