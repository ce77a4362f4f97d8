/*
 * Holds a star system's name, position, 64-bit address and body counts, built either empty or from
 * a jump event. When the event has no address and the system name matches the generated naming
 * pattern, the address is derived from the coordinates and the parsed name. Otherwise a missing
 * address stays zero. Both constructors start the body counts at zero.
 */
using System;

namespace EDJPLib.JSON
{
    using System.Text.Json.Serialization;
    public class EDJPSystem
    {
        [JsonPropertyName("timestamp")]
        public DateTime TimeStamp { get; set; }

        public string SystemName { get; set; }

        public Coords Coords { get; set; }

        public UInt64 id64 { get; set; }


        public int BodyCount { get; set; }

        public int NonBodyCount { get; set; }

        public EDJPSystem()
        {
            this.Initialise();
        }

        public EDJPSystem(JournalFSDJump theEvent)
        {
            this.Initialise();
            this.SystemName = theEvent.StarSystem;
            this.Coords = new Coords(theEvent.StarPos);
            this.TimeStamp = theEvent.TimeStamp;
            // A null SystemAddress becomes zero, which sends the constructor to the name-based
            // fallback below.
            this.id64 = theEvent.SystemAddress.HasValue ? theEvent.SystemAddress.Value : 0;
            if (this.id64 == 0)
            {
                SystemNameComponents components = new SystemNameComponents(this.SystemName);
                if (components.IsProcGen)
                {
                    ID64 theID = new ID64(Coords, components.MasscodeLetter, components.N2);
                    this.id64 = theID.GetID64;
                }
            }
        }

        public void Initialise()
        {
            this.BodyCount = 0;
            this.NonBodyCount = 0;
        }
    }
}
