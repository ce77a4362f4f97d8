using EDJPLib.JSON;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace EDJPLib
{
    /// <summary>
    /// Key and name helpers shared by the system classes, working on body keys with the system name
    /// removed.
    /// </summary>
    public class SystemHelperBase
    {

        /// <summary>
        /// Top-level ids are "0" or a single letter from A to L.
        /// </summary>
        public bool IsTopLevelStar(string theId)
        {
            string[] lookups = new string[] { "0", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L" };
            foreach (string theKey in lookups)
            {
                if (theKey == theId)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Proposes the previous and next neighbour by changing only the last word of the id, e.g.
        /// "A 2" gives "A 1" and "A 3", and "1 b" gives "1 a" and "1 c". The keys may not exist.
        /// </summary>
        public List<string> BodyGetSiblingKeys(string bodyid)
        {
            List<string> tmp = new List<string>();
            string prefix = "";
            string[] parts = bodyid.Split(' ');
            string prev = parts.Last();
            string next = parts.Last();
            if (parts.Length > 1)
            {
                Array.Resize(ref parts, parts.Length - 1);
                prefix = String.Join(" ", parts) + " ";
            }

            int tmpInt;

            if (Int32.TryParse(prev, out tmpInt))
            {
                // Below 0 there is no previous neighbour, so "0" yields only "1".
                if (tmpInt > 0)
                {
                    tmpInt--;
                    tmp.Add(prefix + tmpInt.ToString());
                }
            }
            else
            {
                // Its a letter or ring name
                char tmpCh = prev.ToCharArray()[0];
                // Check its not the lowest letter
                switch (tmpCh)
                {
                    case 'A':
                    case 'a':
                        break;
                    default:
                        tmpCh--;
                        tmp.Add(prefix + tmpCh.ToString());
                        break;
                }
            }

            if (Int32.TryParse(next, out tmpInt))
            {
                tmpInt++;
                tmp.Add(prefix + tmpInt.ToString());
            }
            else
            {
                // The next letter has no upper limit, so "z" gives '{'.
                char tmpCh = prev.ToCharArray()[0];
                tmpCh++;
                tmp.Add(prefix + tmpCh.ToString());
            }
            return tmp;
        }

        /// <summary>
        /// Works out the parent key(s) from the id alone, without reading the scan's Parents list.
        /// </summary>
        public List<string> GetParentKeys(string bodyid)
        {
            List<string> tmp = new List<string>();

            // Has a ring been passed in?
            if (bodyid.Contains(" "))
            {
                // Its a ring, there is no star or planet on this body record
                string[] parts = bodyid.Split(' ');
                // Need to split systemname and Ring nname so we take off the last part 
                Array.Resize(ref parts, parts.Length - 1);
                int tmpInt;
                // Some systems do not have a 0 body and so its rings are prefixed with A
                // like Wolf 406 C A A Ring. This is NOT the star.
                if (parts.Length == 1 && parts[0].Length > 1 && !Int32.TryParse(parts[0], out tmpInt))
                {
                    char[] tmpChArray = parts[0].ToCharArray();
                    foreach (char Ch in tmpChArray)
                           tmp.Add(Ch.ToString());
                }
                else {

                    // Anything else drops the last word, e.g. "1 a" gives "1".
                    tmp.Add(String.Join(" ", parts));
                }
            }
            else
            {
                // The system might be a level 1 star (not planet or moon)
                if (IsTopLevelStar(bodyid))
                {
                    tmp.Add(bodyid);
                } 
                else
                {
                    // This is a top level planet or star, the A or 0 is not in the body id so we need to add it
                    tmp.Add("0");
                }
            }
            return tmp;
        }

        /// <summary>
        /// Removes every occurrence of the system name, so a body equal to the system name keys as
        /// "0".
        /// </summary>
        protected string getKey(string theBodyName, string theSystemName)
        {
            string key = theBodyName.Replace(theSystemName, "").Trim();
            return key == "" ? "0" : key;
        }
    }
}
