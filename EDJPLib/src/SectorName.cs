namespace EDJPLib
{
    /// <summary>
    /// Builds the game's generated names: the sector name of a 1280 ly sector, and the system name
    /// "&lt;sector&gt; AB-C d1-23" of an ID64. The fragment tables below are the game's, in the game's
    /// order; they are static, so an instance costs nothing to make.
    /// </summary>
    public class SectorName
    {
        /// <summary>
        /// Word starts. A prefix owns a run of consecutive sector offsets, 35 long unless listed in
        /// _prefixRunOverrides.
        /// </summary>
        private static readonly string[] _prefixes =
        {
            "Th", "Eo", "Oo", "Eu", "Tr", "Sly", "Dry", "Ou",
            "Tz", "Phl", "Ae", "Sch", "Hyp", "Syst", "Ai", "Kyl",
            "Phr", "Eae", "Ph", "Fl", "Ao", "Scr", "Shr", "Fly",
            "Pl", "Fr", "Au", "Pry", "Pr", "Hyph", "Py", "Chr",
            "Phyl", "Tyr", "Bl", "Cry", "Gl", "Br", "Gr", "By",
            "Aae", "Myc", "Gyr", "Ly", "Myl", "Lych", "Myn", "Ch",
            "Myr", "Cl", "Rh", "Wh", "Pyr", "Cr", "Syn", "Str",
            "Syr", "Cy", "Wr", "Hy", "My", "Sty", "Sc", "Sph",
            "Spl", "A", "Sh", "B", "C", "D", "Sk", "Io",
            "Dr", "E", "Sl", "F", "Sm", "G", "H", "I",
            "Sp", "J", "Sq", "K", "L", "Pyth", "M", "St",
            "N", "O", "Ny", "Lyr", "P", "Sw", "Thr", "Lys",
            "Q", "R", "S", "T", "Ea", "U", "V", "W",
            "Schr", "X", "Ee", "Y", "Z", "Ei", "Oe"
        };

        private const int _prefixRunDefault = 35;

        private static readonly Dictionary<string, int> _prefixRunOverrides = new Dictionary<string, int>
        {
            { "Eu", 31 }, { "Sly", 4 }, { "Tz", 1 }, { "Phl", 13 }, { "Ae", 12 }, { "Hyp", 25 },
            { "Kyl", 30 }, { "Phr", 10 }, { "Eae", 4 }, { "Ao", 5 }, { "Scr", 24 }, { "Shr", 11 },
            { "Fly", 20 }, { "Pry", 3 }, { "Hyph", 14 }, { "Py", 12 }, { "Phyl", 8 }, { "Tyr", 25 },
            { "Cry", 5 }, { "Aae", 5 }, { "Myc", 2 }, { "Gyr", 10 }, { "Myl", 12 }, { "Lych", 3 },
            { "Myn", 10 }, { "Myr", 4 }, { "Rh", 15 }, { "Wr", 31 }, { "Sty", 4 }, { "Spl", 16 },
            { "Sk", 27 }, { "Sq", 7 }, { "Pyth", 1 }, { "Lyr", 10 }, { "Sw", 24 }, { "Thr", 32 },
            { "Lys", 10 }, { "Schr", 3 }, { "Z", 34 }
        };

        /// <summary>
        /// Infixes of one-word names, vowel sequence. A vowel infix runs as long as the consonant
        /// suffix list unless listed in _infixRunOverrides.
        /// </summary>
        private static readonly string[] _vowelInfixes =
        {
            "o", "ai", "a", "oi", "ea", "ie", "u", "e", "ee", "oo", "ue", "i", "oa", "au", "ae", "oe"
        };

        /// <summary>
        /// Infixes of one-word names, consonant sequence. A consonant infix runs as long as the
        /// vowel suffix list unless listed in _infixRunOverrides.
        /// </summary>
        private static readonly string[] _consonantInfixes =
        {
            "ll", "ss", "b", "c", "d", "f", "dg", "g", "ng", "h", "j", "k", "l", "m", "n", "mb",
            "p", "q", "gn", "th", "r", "s", "t", "ch", "tch", "v", "w", "wh", "ck", "x", "y", "z",
            "ph", "sh", "ct", "wr"
        };

        private static readonly Dictionary<string, int> _infixRunOverrides = new Dictionary<string, int>
        {
            { "oi", 88 }, { "ue", 147 }, { "oa", 57 }, { "au", 119 }, { "ae", 12 }, { "oe", 39 },
            { "dg", 31 }, { "tch", 20 }, { "wr", 31 }
        };

        private static readonly string[] _vowelSuffixes =
        {
            "oe", "io", "oea", "oi", "aa", "ua", "eia", "ae", "ooe",
            "oo", "a", "ue", "ai", "e", "iae", "oae", "ou", "uae",
            "i", "ao", "au", "o", "eae", "u", "aea", "ia", "ie",
            "eou", "aei", "ea", "uia", "oa", "aae", "eau", "ee"
        };

        private static readonly string[] _consonantSuffixes =
        {
            "b", "scs", "wsy", "c", "d", "vsky", "f", "sms",
            "dst", "g", "rb", "h", "nts", "ch", "rd", "rld",
            "k", "lls", "ck", "rgh", "l", "rg", "m", "n",
            "hm", "p", "hn", "rk", "q", "rl", "r", "rm",
            "s", "cs", "wyg", "rn", "ct", "t", "hs", "rbs",
            "rp", "tts", "v", "wn", "ms", "w", "rr", "mt",
            "x", "rs", "cy", "y", "rt", "z", "ws", "lch",
            "my", "ry", "nks", "nd", "sc", "ng", "sh", "nk",
            "sk", "nn", "ds", "sm", "sp", "ns", "nt", "dy",
            "ss", "st", "rrs", "xt", "nz", "sy", "xy", "rsch",
            "rphs", "sts", "sys", "sty", "th", "tl", "tls", "rds",
            "nch", "rns", "ts", "wls", "rnt", "tt", "rdy", "rst",
            "pps", "tz", "tch", "sks", "ppy", "ff", "sps", "kh",
            "sky", "ph", "lts", "wnst", "rth", "ths", "fs", "pp",
            "ft", "ks", "pr", "ps", "pt", "fy", "rts", "ky",
            "rshch", "mly", "py", "bb", "nds", "wry", "zz", "nns",
            "ld", "lf", "gh", "lks", "sly", "lk", "ll", "rph",
            "ln", "bs", "rsts", "gs", "ls", "vvy", "lt", "rks",
            "qs", "rps", "gy", "wns", "lz", "nth", "phs"
        };

        /// <summary>
        /// Prefixes that take a consonant infix in one-word names; the others take a vowel infix.
        /// </summary>
        private static readonly HashSet<string> _c1ConsonantInfixPrefixes = new HashSet<string>
        {
            "Eo", "Oo", "Eu", "Ou", "Ae", "Ai", "Eae", "Ao", "Au", "Aae",
            "A", "Io", "E", "I", "O", "Ea", "U", "Ee", "Ei", "Oe"
        };

        /// <summary>
        /// Prefixes that take a consonant suffix in two-word names; the others take a vowel suffix.
        /// </summary>
        private static readonly HashSet<string> _c2ConsonantSuffixPrefixes = new HashSet<string>
        {
            "Eo", "Oo", "Eu", "Ou", "Ae", "Ai", "Eae", "Ao", "Au", "Aae"
        };

        private static readonly int _prefixTotalRun = _prefixes.Sum(PrefixRun);
        private static readonly int _vowelInfixTotalRun = _vowelInfixes.Sum(InfixRun);
        private static readonly int _consonantInfixTotalRun = _consonantInfixes.Sum(InfixRun);

        private static int PrefixRun(string thePrefix)
        {
            return _prefixRunOverrides.TryGetValue(thePrefix, out int run) ? run : _prefixRunDefault;
        }

        private static int InfixRun(string theInfix)
        {
            if (_infixRunOverrides.TryGetValue(theInfix, out int run))
                return run;
            return _vowelInfixes.Contains(theInfix) ? _consonantSuffixes.Length : _vowelSuffixes.Length;
        }

        /// <summary>
        /// The fragments of the sector's name: prefix, infix, [infix,] suffix for a one-word name;
        /// prefix, suffix, prefix, suffix for a two-word name. The sector is counted from the
        /// galaxy's corner, as in ID64 (x 0..127, y 0..63, z 0..127).
        /// </summary>
        public List<string> GetSectorName(Triplet theSector)
        {
            int offset = (theSector.Z << 14) + (theSector.Y << 7) + theSector.X;
            return (Hash(offset) & 1) == 0 ? OneWordName(offset) : TwoWordName(offset);
        }

        /// <summary>
        /// Joins the fragments; a fragment starting with a capital starts a new word.
        /// </summary>
        public string FormatSectorName(List<string> theFragments)
        {
            string name = "";
            foreach (string fragment in theFragments)
                name += (name.Length > 0 && char.IsUpper(fragment[0]) ? " " : "") + fragment;
            return name;
        }

        public string GetSystemName(ID64 theID64)
        {
            return GetSystemName(theID64, true);
        }

        public string GetSystemName(ID64 theID64, bool includeN2)
        {
            return FormatSectorName(GetSectorName(theID64.Sector)) + " " + theID64.SystemSuffix(includeN2);
        }

        public string GetSystemName(ulong theID64, bool includeN2)
        {
            return GetSystemName(new ID64(theID64), includeN2);
        }

        /// <summary>
        /// Bob Jenkins' 32-bit integer hash; its lowest bit picks a one-word (even) or two-word
        /// (odd) name.
        /// </summary>
        private static uint Hash(int theOffset)
        {
            uint key = (uint)theOffset;
            unchecked
            {
                key += key << 12;
                key ^= key >> 22;
                key += key << 4;
                key ^= key >> 9;
                key += key << 10;
                key ^= key >> 2;
                key += key << 7;
                key ^= key >> 12;
            }
            return key;
        }

        /// <summary>
        /// The fragments repeat in runs: theIndex is cut into cycles of all the runs, the fragment
        /// is the one whose run holds the remainder, and theNext (this fragment's own count, over
        /// all cycles) picks the next fragment.
        /// </summary>
        private static string PickRun(string[] theFragments, Func<string, int> theRun, int theTotalRun, int theIndex, out int theNext)
        {
            int cycle = theIndex / theTotalRun;
            int rest = theIndex % theTotalRun;
            // The runs add up to theTotalRun, so the remainder always ends inside one of them.
            int i = 0;
            while (rest >= theRun(theFragments[i]))
                rest -= theRun(theFragments[i++]);
            theNext = cycle * theRun(theFragments[i]) + rest;
            return theFragments[i];
        }

        private static List<string> OneWordName(int theOffset)
        {
            string prefix = PickRun(_prefixes, PrefixRun, _prefixTotalRun, theOffset, out int index);
            List<string> fragments = new List<string> { prefix };

            string infix = _c1ConsonantInfixPrefixes.Contains(prefix)
                ? PickRun(_consonantInfixes, InfixRun, _consonantInfixTotalRun, index, out index)
                : PickRun(_vowelInfixes, InfixRun, _vowelInfixTotalRun, index, out index);
            fragments.Add(infix);

            // A vowel infix is followed by a consonant and the other way round. When the count runs
            // past the suffixes, a second infix of the other sequence comes first.
            bool vowel = _vowelInfixes.Contains(infix);
            string[] suffixes = vowel ? _consonantSuffixes : _vowelSuffixes;
            if (index >= suffixes.Length)
            {
                infix = vowel
                    ? PickRun(_consonantInfixes, InfixRun, _consonantInfixTotalRun, index, out index)
                    : PickRun(_vowelInfixes, InfixRun, _vowelInfixTotalRun, index, out index);
                fragments.Add(infix);
                suffixes = vowel ? _vowelSuffixes : _consonantSuffixes;
            }

            // Only sectors beyond the galaxy's far end (z above 83) count past the last suffix.
            fragments.Add(suffixes[index % suffixes.Length]);
            return fragments;
        }

        private static List<string> TwoWordName(int theOffset)
        {
            // The even bits of the offset make the first word, the odd bits the second.
            int first = 0;
            int second = 0;
            for (int bit = 0; bit < 16; bit++)
            {
                first |= ((theOffset >> (2 * bit)) & 1) << bit;
                second |= ((theOffset >> (2 * bit + 1)) & 1) << bit;
            }

            List<string> fragments = new List<string>();
            foreach (int word in new[] { first, second })
            {
                string prefix = PickRun(_prefixes, PrefixRun, _prefixTotalRun, word, out int index);
                fragments.Add(prefix);
                fragments.Add((_c2ConsonantSuffixPrefixes.Contains(prefix) ? _consonantSuffixes : _vowelSuffixes)[index]);
            }
            return fragments;
        }
    }
}
