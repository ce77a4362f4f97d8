/*
 * Packs and unpacks a 64-bit system address made of a mass code, a 3-D sector index, a 3-D boxel
 * index inside that sector and a per-boxel number N2. Sectors are 1280 ly cubes counted from fixed
 * base corners, and each sector is split into boxels of 10·2^masscode ly. Mutating members rebuild
 * the cached id through RecalculateID64, and the decoding constructor reads the same fields back
 * from the low bits upward.
 */
using System.Text;

namespace EDJPLib
{
    public class ID64
    {
        const int BASE_SECTOR_X = -49985;
        const int BASE_SECTOR_Y = -40985;
        const int BASE_SECTOR_Z = -24105;
        public const int SECTORSIZE = 1280;

        private ulong id64;
        private Triplet _sector;
        private Triplet _boxel;
        private int _masscode;
        private int _n2;

        /// <summary>
        /// Keeps only the low 23 + 3·(7 − masscode) bits, which hold masscode, sectors and boxels,
        /// so N2 is ignored; the masscode is taken from a for both values. Example: masscode 3
        /// keeps 35 bits, so the shift is 29.
        /// </summary>
        public static bool MatchSectorBoxelMass(ulong a, ulong b)
        {
            int boxelBits = (int)(7 - (a & 7));
            int right = 64 - (23 + boxelBits * 3);
            a <<= right;
            a >>= right;
            b <<= right;
            b >>= right;
            return a == b;

        }

        /// <summary>
        /// Mass letter 'a' gives code 0, with 10 ly boxels. Example: X 0 gives (0 + 49985) / 1280 =
        /// sector 39, and with letter 'd' (80 ly boxels) the 65 ly left over falls in boxel 0. The
        /// int casts truncate toward zero.
        /// </summary>
        public ID64(Coords theSystemCoords, char theMasscode, int theN2)
        {
            _n2 = theN2;
            _masscode = (int)Encoding.ASCII.GetBytes(theMasscode.ToString())[0] - (int)'a';
            _sector = new Triplet((int)((theSystemCoords.X - BASE_SECTOR_X) / SECTORSIZE), (int)((theSystemCoords.Y - BASE_SECTOR_Y) / SECTORSIZE), (int)((theSystemCoords.Z - BASE_SECTOR_Z) / SECTORSIZE));
            _boxel = new Triplet(
                (int)((theSystemCoords.X - (_sector.X * SECTORSIZE + BASE_SECTOR_X)) / (Math.Pow(2.0, (double)_masscode) * 10)),
                (int)((theSystemCoords.Y - (_sector.Y * SECTORSIZE + BASE_SECTOR_Y)) / (Math.Pow(2.0, (double)_masscode) * 10)),
                (int)((theSystemCoords.Z - (_sector.Z * SECTORSIZE + BASE_SECTOR_Z)) / (Math.Pow(2.0, (double)_masscode) * 10))
                );
            id64 = RecalculateID64();
        }

        public ulong RecalculateID64()
        {
            // Fields from the top down are N2, sector X (7 bits), boxel X, sector Y (6 bits),
            // boxel Y, sector Z (7 bits), boxel Z and masscode (3 bits). Each boxel field is 7 −
            // masscode bits wide. Subtraction binds tighter than <<, and << tighter than |.
            return (((((((ulong)_n2 << 7 | (ulong)_sector.X) << 7 - _masscode | (ulong)_boxel.X) << 6 | (ulong)_sector.Y) << 7 - _masscode | (ulong)_boxel.Y) << 7 | (ulong)_sector.Z) << 7 - _masscode | (ulong)_boxel.Z) << 3 | (ulong)_masscode;
        }

        public ID64(ulong theid)
        {
            id64 = theid;
            ulong current = theid;

            // Drops the top 9 bits, then reads the masscode from the lowest 3 bits.
            current <<= 9;
            current >>= 9;
            _masscode = (int)(current & 0b111);
            current >>= 3;

            // Mask for one boxel field: masscode 3 gives 2^4 − 1 = 15.
            int boxeltrim = (int)(Math.Pow(2, 7 - _masscode) - 1);

            int[] boxel = new int[3];
            int[] sector = new int[3];

            // Fields come out lowest first, so index 0 is Z, index 1 is Y (the 6-bit sector) and
            // index 2 is X.
            for (int i = 0; i < 3; i++)
            {
                boxel[i] = (int)((long)current & (boxeltrim));
                current >>= 7 - _masscode;

                sector[i] = (int)((long)current & ((i == 1 ? 0b11_1111 : 0b111_1111)));
                current >>= (i == 1 ? 6 : 7);
            }

            // The bits left above sector X form N2.
            _n2 = (int)(current);
            _sector = new Triplet(sector[2], sector[1], sector[0]); // its saved in a mixed up order
            _boxel = new Triplet(boxel[2], boxel[1], boxel[0]);
        }

        public ID64(Triplet theSector, Triplet theBoxel, int theN2, int theMasscode)
        {
            _masscode = theMasscode;
            _n2 = theN2;
            _sector = new Triplet(theSector.X, theSector.Y, theSector.Z);
            _boxel = new Triplet(theBoxel.X, theBoxel.Y, theBoxel.Z);
            id64 = RecalculateID64();
        }

        public ulong GetID64 => id64;

        /// <summary>
        /// Ranges from 10 ly for code 0 up to 1280 ly for code 7, which equals SECTORSIZE.
        /// </summary>
        public int BoxelSize => (int)(Math.Pow(2.0, (double)_masscode) * 10);

        public int N2 { get { return _n2; } set { _n2 = value; id64 = RecalculateID64(); } }

        /// <summary>
        /// Boxels per sector axis: 128 for code 0, 16 for code 3 and 1 for code 7.
        /// </summary>
        public int MaxBoxelDimension => SECTORSIZE / BoxelSize;

        public Triplet Sector { get => _sector; set => _sector = value; }

        public Triplet Boxel { get => _boxel; set => _boxel = value; }

        public int Masscode => _masscode;

        public char MasscodeLetter => (char)((int)'a' + _masscode);

        /// <summary>
        /// Axes are weighted as base-128 digits, then split into blocks of 26³ and three letters,
        /// lowest first. Example: boxel (1, 2, 0), 'c', N2 5 gives 257, which is letters 23, 9 and
        /// 0, producing "XJ-A c5".
        /// </summary>
        public string SystemSuffix(bool includeN2)
        {
            int overallboxel = _boxel.Z * 16384 + _boxel.Y * 128 + _boxel.X;
            int bigoctal = overallboxel / (26 * 26 * 26);
            int roundedoverall = overallboxel - (bigoctal * 26 * 26 * 26);
            int one = roundedoverall % 26;
            int remaining = (roundedoverall - one) / 26;
            int two = remaining % 26;
            int three = (remaining - two) / 26;

            return
                char.ConvertFromUtf32(one + 65) +
                char.ConvertFromUtf32(two + 65) + "-" +
                char.ConvertFromUtf32(three + 65) + " " +
                MasscodeLetter +
                ((bigoctal > 0) ? bigoctal.ToString() + "-" : "") +
                (includeN2 ? N2.ToString() : "");
        }

        /// <summary>
        /// Gives the boxel's low corner, or its centre when centered is set. With includeBoxel
        /// false it gives the sector's low corner and centered has no effect.
        /// </summary>
        public Coords EstimateCoords(bool centered, bool includeBoxel)
        {
            int outx = BASE_SECTOR_X + (SECTORSIZE * _sector.X) + (BoxelSize * _boxel.X) * (includeBoxel ? 1 : 0) + ((centered && includeBoxel) ? BoxelSize / 2 : 0);
            int outy = BASE_SECTOR_Y + (SECTORSIZE * _sector.Y) + (BoxelSize * _boxel.Y) * (includeBoxel ? 1 : 0) + ((centered && includeBoxel) ? BoxelSize / 2 : 0);
            int outz = BASE_SECTOR_Z + (SECTORSIZE * _sector.Z) + (BoxelSize * _boxel.Z) * (includeBoxel ? 1 : 0) + ((centered && includeBoxel) ? BoxelSize / 2 : 0);
            return new Coords(outx, outy, outz);
        }

        public Coords EstimateCoords(bool centered)
        {
            return EstimateCoords(centered, true);
        }

        /// <summary>
        /// Steps like an odometer, with X fastest, inside the current sector, and zeros N2. Returns
        /// false once the last boxel wraps back to (0, 0, 0).
        /// </summary>
        public bool IncrementBoxel()
        {
            bool keepgoing = true;
            _n2 = 0;
            _boxel.X++;
            if (_boxel.X >= MaxBoxelDimension)
            {
                _boxel.X = 0;
                _boxel.Y++;
                if (_boxel.Y >= MaxBoxelDimension)
                {
                    _boxel.Y = 0;
                    _boxel.Z++;
                    if (_boxel.Z >= MaxBoxelDimension)
                    {
                        _boxel.Z = 0;
                        keepgoing = false;
                    }
                }
            }
            id64 = RecalculateID64();
            return keepgoing;
        }

        /// <summary>
        /// Stepping below (0, 0, 0) leaves the boxel at (0, 0, 0) and returns false instead of
        /// wrapping.
        /// </summary>
        public bool DecrementBoxel()
        {
            bool keepgoing = true;
            _n2 = 0;
            _boxel.X--;
            if (_boxel.X < 0)
            {
                _boxel.X = MaxBoxelDimension - 1;
                _boxel.Y--;
                if (_boxel.Y < 0)
                {
                    _boxel.Y = MaxBoxelDimension - 1;
                    _boxel.Z--;
                    if (_boxel.Z < 0)
                    {
                        _boxel.Z = 0;
                        _boxel.X = 0;
                        _boxel.Y = 0;
                        keepgoing = false;
                    }
                }
            }
            id64 = RecalculateID64();
            return keepgoing;
        }

        /// <summary>
        /// Carries whole sector widths into the sector index and leaves N2 unchanged. Example with
        /// 16 boxels per axis: X 14 plus 5 is 19, which becomes boxel 3 in the next sector.
        /// </summary>
        public void AddBoxel(Triplet boxel)
        {
            _boxel.X += boxel.X;
            _boxel.Y += boxel.Y;
            _boxel.Z += boxel.Z;

            while (_boxel.X < 0)
            {
                _boxel.X += MaxBoxelDimension;
                _sector.X--;
            }
            while (_boxel.Y < 0)
            {
                _boxel.Y += MaxBoxelDimension;
                _sector.Y--;
            }
            while (_boxel.Z < 0)
            {
                _boxel.Z += MaxBoxelDimension;
                _sector.Z--;
            }

            while (_boxel.X >= MaxBoxelDimension)
            {
                _boxel.X -= MaxBoxelDimension;
                _sector.X++;
            }
            while (_boxel.Y >= MaxBoxelDimension)
            {
                _boxel.Y -= MaxBoxelDimension;
                _sector.Y++;
            }
            while (_boxel.Z >= MaxBoxelDimension)
            {
                _boxel.Z -= MaxBoxelDimension;
                _sector.Z++;
            }

            id64 = RecalculateID64();


        }

        public bool IsSameSector(ID64 i)
        {
            return IsSameSector(i.Sector);
        }

        public bool IsSameSector(Triplet t)
        {
            return (_sector.X == t.X && _sector.Y == t.Y && _sector.Z == t.Z);
        }

        public bool IsSameBoxel(ID64 i)
        {
            return IsSameBoxel(i.Boxel);
        }

        public bool IsSameBoxel(Triplet t)
        {
            return (_boxel.X == t.X && _boxel.Y == t.Y && _boxel.Z == t.Z);
        }

        /// <summary>
        /// The corners after the low corner add BoxelSize along X, Z, XZ, Y, XY, YZ and XYZ, and
        /// the distances come back in that order.
        /// </summary>
        public List<double> DistanceToAllCorners(Coords c)
        {
            List<Coords> boxCorners = new List<Coords>();
            boxCorners.Add(EstimateCoords(false));
            boxCorners.Add(new Coords(boxCorners[0].X + BoxelSize, boxCorners[0].Y, boxCorners[0].Z));
            boxCorners.Add(new Coords(boxCorners[0].X, boxCorners[0].Y, boxCorners[0].Z + BoxelSize));
            boxCorners.Add(new Coords(boxCorners[0].X + BoxelSize, boxCorners[0].Y, boxCorners[0].Z + BoxelSize));
            boxCorners.Add(new Coords(boxCorners[0].X, boxCorners[0].Y + BoxelSize, boxCorners[0].Z));
            boxCorners.Add(new Coords(boxCorners[0].X + BoxelSize, boxCorners[0].Y + BoxelSize, boxCorners[0].Z));
            boxCorners.Add(new Coords(boxCorners[0].X, boxCorners[0].Y + BoxelSize, boxCorners[0].Z + BoxelSize));
            boxCorners.Add(new Coords(boxCorners[0].X + BoxelSize, boxCorners[0].Y + BoxelSize, boxCorners[0].Z + BoxelSize));

            List<double> distances = new List<double>();
            foreach (var corner in boxCorners)
                distances.Add(corner.DistanceTo(c));

            return distances;
        }
    }
}
