using System.Text.Json.Serialization;

namespace EDJPLib
{
    /// <summary>
    /// A position in light years relative to Sol. The JSON names are lower case, as EDSM writes
    /// them.
    /// </summary>
    public class Coords
    {
        [JsonPropertyName("x")]
        public double X { get; set; }

        [JsonPropertyName("y")]
        public double Y { get; set; }

        [JsonPropertyName("z")]
        public double Z { get; set; }

        public Coords()
        {
        }

        public Coords(double theX, double theY, double theZ)
        {
            X = theX;
            Y = theY;
            Z = theZ;
        }

        /// <summary>
        /// Takes a journal StarPos array of x, y and z.
        /// </summary>
        public Coords(double[] thePos) : this(thePos[0], thePos[1], thePos[2])
        {
        }

        /// <summary>
        /// Straight-line distance in light years.
        /// </summary>
        public double DistanceTo(Coords theOther)
        {
            return Math.Sqrt(Math.Pow(X - theOther.X, 2) + Math.Pow(Y - theOther.Y, 2) + Math.Pow(Z - theOther.Z, 2));
        }
    }
}
