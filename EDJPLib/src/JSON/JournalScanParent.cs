/*
 * A parent-chain entry; whichever of Planet, Star or Null is set holds the parent's body ID.
 */
namespace EDJPLib.JSON
{
    public class JournalScanParent
    {
        public int? Planet { get; set; }
        public int? Star { get; set; }
        public int? Null { get; set; }

        /// <summary>
        /// Tries Planet, then Star, then Null, and returns -1 if none is set.
        /// </summary>
        public int GetID() {
            if(Planet.HasValue)
            {
                return Planet.Value;
            } else if (Star.HasValue)
            {
                return Star.Value;
            } else if (Null.HasValue)
            {
                return Null.Value;
            }
            return -1;
        }

        /// <summary>
        /// Uses the same order as GetID, and also returns "Null" when nothing is set.
        /// </summary>
        public string GetParentType()
        {
            if (Planet.HasValue)
            {
                return "Planet";
            }
            else if (Star.HasValue)
            {
                return "Star";
            }
            return "Null";
        }
    }
}
