/*
 * Holds three integers, X, Y and Z, set by the constructor and changeable afterwards.
 */
namespace EDJPLib
{
    public class Triplet
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }

        public Triplet(int tx, int ty, int tz)
        {
            X = tx;
            Y = ty;
            Z = tz;
        }
    }
}
