/*
 * Checks Coords distance and its JSON form, which uses lower-case x, y and z keys both ways.
 */
using System.Text.Json;
using EDJPLib;

namespace EDJPLib.Tests;

public class CoordsTests
{
    [Fact]
    public void DistanceIsEuclidean()
    {
        // Differences of 3, 4 and 12 give sqrt(9+16+144) = 13, compared to nine decimals.
        Assert.Equal(13.0, new Coords(1, 2, 3).DistanceTo(new Coords(4, 6, 15)), 9);
    }

    [Fact]
    public void ReadsAndWritesLowerCaseKeysOfAnEDSMDumpLine()
    {
        Coords c = JsonSerializer.Deserialize<Coords>("{\"x\":-33.5,\"y\":12.25,\"z\":67.125}");
        Assert.Equal(new[] { -33.5, 12.25, 67.125 }, new[] { c.X, c.Y, c.Z });
        Assert.Equal("{\"x\":-33.5,\"y\":12.25,\"z\":67.125}", JsonSerializer.Serialize(c));
    }
}
