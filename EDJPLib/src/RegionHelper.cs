/*
 * Maps a galactic X/Z position to a region number by sampling the red channel of a resource
 * bitmap, at about 49.35 ly per pixel. It returns -1 outside a 2048-pixel square.
 */
using System.Drawing;

namespace EDJPLib;

public class RegionHelper
{
    private Bitmap _regionmap;
    private const double _leftMost = -49984.92188;
    private const double _topMost = 84611.633;
    private const double _LYperPixel = 49.34931931;

    public RegionHelper()
    {
        _regionmap = Properties.Resources.RegionMap;
    }

    public int GetRegionID(double x, double z)
    {
        int rval = -1;

        int xmap = (int)(Math.Floor((x - _leftMost) / _LYperPixel));
        // Image rows grow downward as Z decreases, hence topMost minus z.
        int zmap = (int)(Math.Floor((_topMost - z) / _LYperPixel));

        if (zmap < 2048 && xmap < 2048 && xmap >= 0 && zmap >= 0)
        {
            rval = _regionmap.GetPixel(xmap, zmap).R;
            if (rval > 0)
                rval = (172 - rval) / 4;
        }
        return rval;
    }

    public void Dispose()
    {
        try
        {
            _regionmap.Dispose();
        }
        catch { }
    }
}
