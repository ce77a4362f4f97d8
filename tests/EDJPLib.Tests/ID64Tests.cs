/*
 * Checks that an id64 decodes to the same masscode, N2, boxel and suffix that its system name
 * spells, and that estimated coordinates rebuild the id exactly.
 */
using EDJPLib;

namespace EDJPLib.Tests;

public class ID64Tests
{
    [Fact]
    public void DecodesAnId64AsItsNameSaysAndBackFromCoordinates()
    {
        // Eol Prou RS-T d3-94
        ID64 id = new ID64(3238296097059);
        SystemNameComponents name = new SystemNameComponents("Eol Prou RS-T d3-94");

        Assert.Equal(name.Masscode, id.Masscode);
        Assert.Equal('d', id.MasscodeLetter);
        Assert.Equal(94, id.N2);
        Assert.Equal(new[] { id.Boxel.X, id.Boxel.Y, id.Boxel.Z }, name.GetBoxelFromCode());
        Assert.Equal("RS-T d3-94", id.SystemSuffix(true));
        Assert.Equal("RS-T d3-", id.SystemSuffix(false));

        // The estimate must land inside the original boxel, or the rebuilt id64 would differ even
        // with the same masscode letter and N2.
        ID64 fromCoords = new ID64(id.EstimateCoords(true), name.MasscodeLetter, name.N2);
        Assert.Equal(3238296097059UL, fromCoords.GetID64);
        Assert.True(fromCoords.IsSameSector(id) && fromCoords.IsSameBoxel(id));

        // Sol (10477373803) at 0,0,0 is in sector 39,32,18 counted from -49985,-40985,-24105.
        Triplet sol = new ID64(10477373803).Sector;
        Assert.Equal(new[] { 39, 32, 18 }, new[] { sol.X, sol.Y, sol.Z });
    }
}
