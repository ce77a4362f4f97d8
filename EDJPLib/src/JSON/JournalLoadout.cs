/*
 * Maps a loadout's ship fields. When they are absent, Ship reads "unknown" and the name and ident
 * read empty.
 */
namespace EDJPLib.JSON
{
    public class JournalLoadout
    {
        public string Ship { get; set; }

        public string ShipName { get; set; }

        public string ShipIdent { get; set; }

        public JournalLoadout()
        {
            Ship= "unknown";
            ShipName = "";
            ShipIdent = "";
        }
    }
}
