/*
 * An internal class that holds no data and has an empty constructor.
 */
using System.Text.Json.Serialization;

namespace EDJPLib.JSON
{
    class JournalScanAsteroid
    {
        public JournalScanAsteroid()
        {

        }
    }
}
