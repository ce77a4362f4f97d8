/*
 * Deserializes one journal Scan, one journal Screenshot and one EDSM bodies answer with
 * System.Text.Json, checking the nested Parents and Rings lists and the fields each class maps.
 */
using System.Text.Json;
using EDJPLib.EDSM;
using EDJPLib.JSON;

namespace EDJPLib.Tests;

public class JsonTests
{
    [Fact]
    public void ReadsAJournalScanWithRings()
    {
        // Journal keys are PascalCase, and Parents is a list of one-key objects, here a Star
        // parent with body 0.
        string line = "{ \"timestamp\":\"2024-05-01T10:00:00Z\", \"event\":\"Scan\", \"ScanType\":\"Detailed\", \"BodyName\":\"Col 285 Sector AB-C d1-2 1\", \"BodyID\":5, \"Parents\":[ {\"Star\":0} ], \"DistanceFromArrivalLS\":512.5, \"PlanetClass\":\"Earthlike body\", \"MassEM\":0.9, \"Radius\":6200000.0, \"SemiMajorAxis\":2.0E11, \"Rings\":[ { \"Name\":\"Col 285 Sector AB-C d1-2 1 A Ring\", \"RingClass\":\"eRingClass_Rocky\", \"MassMT\":1.5E10, \"InnerRad\":9.0E6, \"OuterRad\":1.2E7 } ], \"WasDiscovered\":false }";
        JournalScanPlanet planet = JsonSerializer.Deserialize<JournalScanPlanet>(line);

        Assert.Equal("Earthlike body", planet.PlanetClass);
        Assert.Equal(0, planet.Parents[0].Star);
        JournalScanRing ring = Assert.Single(planet.Rings);
        Assert.Equal("eRingClass_Rocky", ring.RingClass);
        Assert.Equal(1.2E7, ring.OuterRad);
    }

    [Fact]
    public void ReadsAJournalScreenshot()
    {
        // Each escaped backslash pair in the C# literal becomes one escaped backslash in the JSON,
        // so the filename reads back with single backslashes.
        string line = "{ \"timestamp\":\"2024-05-01T10:05:00Z\", \"event\":\"Screenshot\", \"Filename\":\"\\\\ED_Pictures\\\\Screenshot_0000.bmp\", \"Width\":1920, \"Height\":1080, \"System\":\"Sol\", \"Body\":\"Earth\", \"Latitude\":51.5, \"Longitude\":-0.1, \"Heading\":90 }";
        JournalScreenshot shot = JsonSerializer.Deserialize<JournalScreenshot>(line);

        Assert.Equal(@"\ED_Pictures\Screenshot_0000.bmp", shot.Filename);
        // The timestamp ends in Z, so comparing after ToUniversalTime checks the instant 10:05 UTC
        // whatever zone the machine is in.
        Assert.Equal(new DateTime(2024, 5, 1, 10, 5, 0), shot.TimeStamp.ToUniversalTime());
        Assert.Equal((1920, 1080, "Sol", "Earth"), (shot.Width, shot.Height, shot.System, shot.Body));
        Assert.Equal(90, shot.Heading);
    }

    [Fact]
    public void ReadsAnEDSMBodiesAnswerWithItsDiscoveryDate()
    {
        // EDSM keys are camelCase, yet its parents entries keep the capitalised Star key, and
        // discovery.date is a plain date-time string.
        string answer = "{\"id64\":10477373803,\"name\":\"Sol\",\"bodyCount\":2,\"bodies\":[{\"bodyId\":3,\"name\":\"Earth\",\"type\":\"Planet\",\"subType\":\"Earth-like world\",\"parents\":[{\"Star\":0}],\"distanceToArrival\":499,\"earthMasses\":1,\"rings\":[{\"name\":\"Earth A Ring\",\"type\":\"Rocky\",\"mass\":100,\"innerRadius\":7000,\"outerRadius\":9000}],\"discovery\":{\"commander\":\"Someone\",\"date\":\"2014-12-16 00:00:00\"}}]}";
        EDSMSystem sys = JsonSerializer.Deserialize<EDSMSystem>(answer);

        EDSMBody earth = Assert.Single(sys.Bodies);
        Assert.Equal(10477373803UL, sys.Id64);
        // Date stays a string, so it is compared to the text exactly as sent.
        Assert.Equal("2014-12-16 00:00:00", earth.Discovery.Date);
        Assert.Equal(9000, Assert.Single(earth.Rings).OuterRadius);
        Assert.Equal(0, earth.Parents[0].Star);
    }
}
