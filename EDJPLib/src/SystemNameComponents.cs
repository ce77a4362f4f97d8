using System.Text.RegularExpressions;

namespace EDJPLib
{
    /// <summary>
    /// Splits a generated system name such as "&lt;sector&gt; AB-C d1-23" into sector, boxel code,
    /// mass code letter and the two numbers.
    /// </summary>
    public class SystemNameComponents
    {
        public string SectorName { get; set; }
        public string BoxelCode { get; set; }
        public char MasscodeLetter { get; set; }
        /// <summary>
        /// Mass code letter 'a' gives 0 and 'h' gives 7.
        /// </summary>
        public int Masscode { 
            get { return this.MasscodeLetter - 'a'; } 
        }
        public int N1 { get; set; }
        public int N2 { get; set; }
        public bool IsProcGen { get; set; }

        public SystemNameComponents(string theSystemName) 
        {
            // Requires a space, two capitals, a dash, a capital, a space, then a letter a to h and
            // digits; names that don't match are marked not generated.
            string boxelRegEx = @"^(.+)\s([A-Z][A-Z]-[A-Z])\s([a-h])([0-9\-]+)";
            string n1RegEx = @"([0-9]+)-([0-9]+)";
            Match BoxelMatch = Regex.Match(theSystemName, boxelRegEx);
            if (BoxelMatch.Success) 
            {
                SectorName = BoxelMatch.Groups[1].Value;
                BoxelCode = BoxelMatch.Groups[2].Value;
                MasscodeLetter = Convert.ToChar(BoxelMatch.Groups[3].Value);
                Match n1Match = Regex.Match(BoxelMatch.Groups[4].Value, n1RegEx);
                if (n1Match.Success)
                {
                    N1 = Convert.ToInt32(n1Match.Groups[1].Value);
                    N2 = Convert.ToInt32(n1Match.Groups[2].Value);
                }
                else
                {
                    // With no dash, e.g. "d23", N1 is 0 and N2 is 23.
                    N1 = 0;
                    N2 = Convert.ToInt32(BoxelMatch.Groups[4].Value);
                }
                IsProcGen = true;
            }
            else
            {
                IsProcGen = false;
            }
        }

        /// <summary>
        /// Returns {x, y, z} boxel coordinates, or an empty array when the name isn't generated or
        /// a value is out of range.
        /// </summary>
        public int[] GetBoxelFromCode()
        {
            if (IsProcGen)
            {
                char[] boxelChars = BoxelCode.ToUpper().ToCharArray();
                int first = boxelChars[0] - 65;   //Boxel letters are int values as per Ascii Chars, 'A' = 65,  Hex 41
                int second = boxelChars[1] - 65;
                int third = boxelChars[3] - 65;

                // Packs the three letters in base 26 with N1 on top, e.g. "BA-A" with N1 0 gives
                // 1.
                int modifiedN1 = ((this.N1 * 26 * 26 * 26) + (third * 26 * 26) + (second * 26) + first);

                // Splits the number into three 7-bit parts; 1 gives x=1, y=0, z=0.
                int x = modifiedN1 % 128;                                //Mod N1 to obtain the smallest value
                int y = (modifiedN1 - x) / 128 % 128;                    //Get remainder by subtracating the smallest value then mod it by 128
                int z = (((modifiedN1 - x) / 128) - y) / 128;            //Subtract the middle value then divide by 128

                // Each part must be below 2^(7 - mass code), e.g. below 128 for 'a' and below 1
                // for 'h'.
                if (x < Math.Pow(2, 7 - this.Masscode) &&
                    y < Math.Pow(2, 7 - this.Masscode) &&
                    z < Math.Pow(2, 7 - this.Masscode)) 
                {
                    return new int[] { x, y, z };
                }
            }
            return new int[] { };

        }
    }

}
