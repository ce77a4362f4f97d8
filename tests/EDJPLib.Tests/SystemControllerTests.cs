/*
 * Adds three planets of one star on the same 1.5E11 orbit and checks which one is reported as a
 * trojan.
 */
using EDJPLib.JSON;

namespace EDJPLib.Tests;

public class SystemControllerTests
{
    [Fact]
    public void ATrojanSharesItsSiblingsOrbit60DegreesAway()
    {
        SystemController sys = new SystemController { System = new EDJPSystem { SystemName = "Here" } };
        JournalScanPlanet Planet(string theName, double thePeriapsis) =>
            new JournalScanPlanet { BodyName = theName, SemiMajorAxis = 1.5E11, Periapsis = thePeriapsis, Parents = new List<JournalScanParent> { new JournalScanParent { Star = 0 } } };
        sys.AddBody(Planet("Here 1", 10), true);
        sys.AddBody(Planet("Here 2", 10), true);
        // Its periapsis of 70 sits 60 degrees from the 10 of both siblings.
        sys.AddBody(Planet("Here 3", 70), true);

        Assert.False(sys.BodyIsTrojan("1"));
        Assert.True(sys.BodyIsTrojan("3"));
    }
}
