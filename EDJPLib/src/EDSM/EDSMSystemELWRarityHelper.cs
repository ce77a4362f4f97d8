namespace EDJPLib.EDSM
{
    /// <summary>
    /// Answers the ELW rarity questions on a system read from EDSM. Bodies are keyed as
    /// SystemController keys journal bodies (system name removed, the primary is "0"), so the
    /// key and parent rules of SystemHelperBase apply. Every answer is a string; "" means it
    /// could not be worked out. Parent and main star answers are EDSM subType strings.
    /// </summary>
    public class EDSMSystemELWRarityHelper : SystemHelperBase
    {
        private const string ELW = "Earth-like world";

        private readonly EDSMSystem _system;
        private readonly Dictionary<string, EDSMBody> _bodies = new Dictionary<string, EDSMBody>();

        public EDSMSystemELWRarityHelper(EDSMSystem theSystem)
        {
            _system = theSystem;
            if (!string.IsNullOrEmpty(theSystem.Name))
            {
                foreach (EDSMBody body in theSystem.Bodies)
                {
                    if (!string.IsNullOrEmpty(body.Name))
                        _bodies[getKey(body.Name, theSystem.Name)] = body;
                }
            }
        }

        /// <summary>
        /// True when EDSM holds as many bodies as the system has.
        /// </summary>
        private bool IsComplete => _system.BodyCount > 0 && _bodies.Count >= _system.BodyCount;

        private bool IsStar(string theId) => _bodies.TryGetValue(theId, out EDSMBody body) && body.Type == "Star";

        public List<string> GetAllELWIds()
        {
            return _bodies.Where(b => b.Value.SubType == ELW).Select(b => b.Key).ToList();
        }

        /// <summary>
        /// When the system holds only top-level stars and ELWs: the number of ELWs; otherwise "0".
        /// "" while EDSM does not hold every body.
        /// </summary>
        public string ELWRarityCheckLoneELW()
        {
            if (!IsComplete)
                return "";
            bool lone = _bodies.All(b => b.Value.SubType == ELW || (b.Value.Type == "Star" && IsTopLevelStar(b.Key)));
            return lone ? GetAllELWIds().Count.ToString() : "0";
        }

        /// <summary>
        /// Number of ELWs, capped at 4.
        /// </summary>
        public string ELWRarityNumELW()
        {
            return Math.Min(GetAllELWIds().Count, 4).ToString();
        }

        /// <summary>
        /// SubType of the body the ELW orbits (the first parent key, as the journal side uses).
        /// </summary>
        public string ELWRarityParent(string theId)
        {
            string parentKey = GetParentKeys(theId)[0];
            return parentKey != theId && _bodies.TryGetValue(parentKey, out EDSMBody parent) ? parent.SubType : "";
        }

        /// <summary>
        /// "TRUE" when the ELW is a moon (its id ends in a lower-case letter), else "FALSE".
        /// </summary>
        public string ELWRarityIsELM(string theId)
        {
            char last = theId[theId.Length - 1];
            return last >= 'a' && last <= 'z' ? "TRUE" : "FALSE";
        }

        /// <summary>
        /// Number of top-level stars the ELW orbits, up its chain of parents (e.g. 2 for "AB 1"),
        /// capped at 4; "" when none of them is known.
        /// </summary>
        public string ELWRarityNumTopLevelParents(string theId)
        {
            HashSet<string> stars = new HashSet<string>();
            Queue<string> keys = new Queue<string>(GetParentKeys(theId));
            while (keys.Count > 0)
            {
                string key = keys.Dequeue();
                if (IsTopLevelStar(key))
                {
                    if (IsStar(key))
                        stars.Add(key);
                }
                else
                {
                    foreach (string parent in GetParentKeys(key))
                        keys.Enqueue(parent);
                }
            }
            return stars.Count == 0 ? "" : Math.Min(stars.Count, 4).ToString();
        }

        /// <summary>
        /// SubType of the first top-level star ("0", then "A", "B", ...).
        /// </summary>
        public string ELWRarityMainStar()
        {
            return _bodies.Where(b => b.Value.Type == "Star" && IsTopLevelStar(b.Key))
                .OrderBy(b => b.Key, StringComparer.Ordinal)
                .Select(b => b.Value.SubType).FirstOrDefault() ?? "";
        }

        /// <summary>
        /// "1" when the ELW has rings, "0" when not.
        /// </summary>
        public string ELWRarityIsRinged(string theId)
        {
            if (!_bodies.TryGetValue(theId, out EDSMBody body))
                return "";
            return body.Rings.Count > 0 ? "1" : "0";
        }

        /// <summary>
        /// "1" when a neighbouring sibling shares the ELW's orbit (semi-major axis within 0.01 AU)
        /// 60 degrees of periapsis away, "0" when not; a body orbiting a barycentre is not compared.
        /// </summary>
        public string ELWRarityIsTrojan(string theId)
        {
            if (!_bodies.TryGetValue(theId, out EDSMBody body) || body.SemiMajorAxis == null || body.ArgOfPeriapsis == null)
                return "";
            if (body.Parents.Count > 0 && body.Parents[0].GetParentType() == "Null")
                return "0";
            foreach (string siblingKey in BodyGetSiblingKeys(theId))
            {
                if (_bodies.TryGetValue(siblingKey, out EDSMBody sibling) && sibling.SemiMajorAxis != null && sibling.ArgOfPeriapsis != null)
                {
                    double apart = Math.Abs(sibling.ArgOfPeriapsis.Value - body.ArgOfPeriapsis.Value) % 360;
                    apart = Math.Min(apart, 360 - apart);
                    if (Math.Abs(sibling.SemiMajorAxis.Value - body.SemiMajorAxis.Value) < 0.01 && Math.Abs(apart - 60) < 0.01)
                        return "1";
                }
            }
            return "0";
        }

        /// <summary>
        /// Number of bodies whose parent key is the ELW.
        /// </summary>
        public string ELWRarityNumMoons(string theId)
        {
            if (!_bodies.ContainsKey(theId))
                return "";
            return _bodies.Keys.Count(k => k != theId && GetParentKeys(k).Contains(theId)).ToString();
        }

        /// <summary>
        /// "1" for a hand-authored (catalogue) system, i.e. a name that is not procedural; "0" else.
        /// </summary>
        public string ELWRarityIsCatalogue()
        {
            if (string.IsNullOrEmpty(_system.Name))
                return "";
            return new SystemNameComponents(_system.Name).IsProcGen ? "0" : "1";
        }
    }
}
