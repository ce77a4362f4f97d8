/*
 * Checks sector and system naming from id64s, both against known names and by round trip: every
 * generated name must parse back into the sector, masscode, boxel and N2 it was made from.
 */
using EDJPLib;

namespace EDJPLib.Tests;

public class SectorNameTests
{
    [Fact]
    public void NamesKnownSystemsOfOneAndTwoWordSectors()
    {
        SectorName sn = new SectorName();

        // Colonia, a two-word sector, with and without N2.
        Assert.Equal("Eol Prou RS-T d3-94", sn.GetSystemName(new ID64(3238296097059)));
        // With false the N2 is left off, so the boxel name ends in a hyphen.
        Assert.Equal("Eol Prou RS-T d3-", sn.GetSystemName(3238296097059, false));
        Assert.Equal("Eol Prou", sn.FormatSectorName(sn.GetSectorName(new ID64(3238296097059).Sector)));

        // Beagle Point and Sagittarius A*, one-word sectors.
        Assert.Equal("Ceeckia ZQ-L c24-0", sn.GetSystemName(new ID64(new Coords(-1111.5625, -134.21875, 65269.75), 'c', 0), true));
        Assert.Equal("Stuemeae FG-Y d7561", sn.GetSystemName(new ID64(new Coords(25.21875, -20.90625, 25899.96875), 'd', 7561)));
    }

    [Fact]
    public void AnyId64GivesANameThatParsesBackToItsParts()
    {
        SectorName sn = new SectorName();
        // A fixed seed makes the 200 ids the same on every run.
        Random random = new Random(4);
        List<ID64> ids = new List<ID64> { new ID64(0) };
        for (int i = 0; i < 200; i++)
        {
            int masscode = random.Next(8);
            // Boxels per axis halve with each masscode step, so 0 gives 128 and 7 gives 1, which
            // keeps the random boxel in range.
            int boxels = 1 << (7 - masscode);
            ids.Add(new ID64(
                new Triplet(random.Next(128), random.Next(64), random.Next(128)),
                new Triplet(random.Next(boxels), random.Next(boxels), random.Next(boxels)),
                random.Next(2048), masscode));
        }

        foreach (ID64 id in ids)
        {
            // Rebuilding from GetID64 checks that the packed value, not just the constructor's
            // fields, carries every part.
            SystemNameComponents name = new SystemNameComponents(sn.GetSystemName(new ID64(id.GetID64)));
            Assert.True(name.IsProcGen);
            Assert.Equal(sn.FormatSectorName(sn.GetSectorName(id.Sector)), name.SectorName);
            Assert.Equal(id.Masscode, name.Masscode);
            Assert.Equal(new[] { id.Boxel.X, id.Boxel.Y, id.Boxel.Z }, name.GetBoxelFromCode());
            Assert.Equal(id.N2, name.N2);
        }
    }
}
