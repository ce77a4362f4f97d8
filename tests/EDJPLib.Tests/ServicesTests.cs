/*
 * Runs SpanshHelper, EDSMHelper, EDAstroHelper and EDJPHelper against the ServicesServer fixture,
 * which xUnit hands to every class in the services collection. Tests in one collection run one at
 * a time, so the test that stops the server cannot overlap another. Each test builds its own
 * helper over a shared log and checks both the answers and the helper's HasError, Response and
 * rate-limit state. The last test feeds EDSM bodies into EDSMSystemELWRarityHelper, whose answers
 * are all strings.
 */
using System.Globalization;
using System.Net;
using System.Text.Json;
using EDJPLib.EDAstro;
using EDJPLib.EDSM;
using EDJPLib.Spansh;

namespace EDJPLib.Tests
{
    [Collection("services")]
    public class ServicesTests
    {
        /// <summary>
        /// Static, so every test writes to one log under the temp folder.
        /// </summary>
        private static readonly Log _log = new Log(Path.Combine(Path.GetTempPath(), "edjp-tests"), "EDJP", "Services");
        private readonly ServicesServer _server;

        public ServicesTests(ServicesServer theServer)
        {
            _server = theServer;
        }

        [Fact]
        public async Task SpanshPlotsARouteJobThroughTheNeutronStarsAfterA202()
        {
            SpanshHelper spansh = new SpanshHelper("tests", _log);
            // GetRouteJob returns a job id, empty on failure, and FetchRoute takes that id to get
            // the plotted jumps.
            string job = await spansh.GetRouteJob("Sol", "Colonia", 50, 60, false);
            SpanshRoute route = await spansh.FetchRoute(job);

            Assert.False(spansh.HasError, spansh.ErrorMessage);
            Assert.Equal(new[] { "Sol", "Stepping Stone 1", "Stepping Stone 2", "Stepping Stone 3", "Colonia" }, route.SystemJumps.Select(j => j.System));
            Assert.Equal(3238296097059UL, route.SystemJumps.Last().ID64);
            Assert.Equal("Sol", (await spansh.FindNearestSystem(new Coords(3, -2, 4))).Name);

            // A machine that writes decimals with a comma still sends the service dots.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting writes 50,5, but the helper must still send 50.5. The finally
            // restores the culture so later tests on this thread are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("Colonia", (await spansh.FindNearestSystem(new Coords(-9530.5, -910.25, 19808.125))).Name);
                Assert.NotEqual("", await spansh.GetRouteJob("Sol", "Colonia", 50.5, 60, false));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public async Task SpanshRefusesASystemThatIsNotThere()
        {
            SpanshHelper spansh = new SpanshHelper("tests", _log);

            Assert.Equal("", await spansh.GetRouteJob("Sol", "Nowhere At All", 50, 60, false));
            Assert.True(spansh.HasError);
            // The boxel name without N2 is refused, while the full name in lower case is accepted.
            Assert.False(await spansh.CheckSystemValid("Eol Prou RS-T d3"));
            Assert.True(await spansh.CheckSystemValid("eol prou rs-t d3-1"));
        }

        [Fact]
        public async Task EDSMFindsASystemOrSaysItIsNotThere()
        {
            EDSMHelper edsm = new EDSMHelper("tests", _log);
            EDSMSystemBasic sol = await edsm.GetSystemBasic("Sol");
            Assert.Equal(HelperResponse.Success, edsm.Response);
            // Id64 is nullable. Sol sits at the origin, so its distance to a new Coords is 0.
            Assert.Equal((10477373803UL, 0.0), (sol.Id64!.Value, sol.Coords.DistanceTo(new Coords())));

            EDSMSystemBasic none = await edsm.GetSystemBasic("Nowhere At All");
            // A missing system is not an error: HasError stays false while Response differs from
            // Success, and the result is an object with an empty Name and null Id64 rather than
            // null.
            Assert.False(edsm.HasError);
            Assert.NotEqual(HelperResponse.Success, edsm.Response);
            Assert.Equal("", none.Name);
            Assert.Null(none.Id64);
        }

        [Fact]
        public async Task EDSMReadsBodiesTheBoxelCubeAndCompleteness()
        {
            EDSMHelper edsm = new EDSMHelper("tests", _log);
            EDSMSystem system = await edsm.GetBodies("Eol Prou RS-T d3-1");
            Assert.Equal(7, system.Bodies.Count);
            Assert.Equal("Rocky", system.Bodies[1].Rings.Single().Type);

            // The boxel of Colonia (Eol Prou RS-T d3-94); Eol Prou SS-T d3-5 lies in the next one.
            List<EDSMSystemSphere>? cube = await edsm.GetVisitedCube(new ID64(3238296097059) { N2 = 0 }.GetID64);
            // Setting N2 to 0 above names the boxel's first system while keeping sector, masscode
            // and boxel. The ids are sorted so the check does not depend on the order of the
            // answer.
            Assert.Equal(new ulong[] { 42840428835, 77200167203, 3238296097059 }, cube!.Select(s => s.Id64!.Value).OrderBy(i => i));

            // The three ids fall on the three statuses the fixture serves: Complete, Found and
            // NotFound.
            Assert.Equal(EDSMSystemStatus.Complete, (await edsm.IsSystemComplete(42840428835, true)).SystemStatus);
            Assert.Equal(EDSMSystemStatus.Found, (await edsm.IsSystemComplete(10477373803, true)).SystemStatus);
            Assert.Equal(EDSMSystemStatus.NotFound, (await edsm.IsSystemComplete(12345, true)).SystemStatus);
        }

        [Fact]
        public async Task EDSMRateLimitFollowsTheHeader()
        {
            EDSMHelper edsm = new EDSMHelper("tests", _log);
            await edsm.GetSystemBasic("Sol");
            int first = edsm.RateLimitRemaining;
            await edsm.GetSystemBasic("Colonia");

            // The fixture allows 720 an hour, more than the helper assumes before its first answer.
            Assert.InRange(first, 361, 719);
            // Each request lowers the count by one, so the second answer is first minus 1. A first
            // value of 361 or more shows it came from the header rather than the helper's starting
            // value, and one under 720 shows Sol's request was counted.
            Assert.Equal(first - 1, edsm.RateLimitRemaining);
        }

        [Fact]
        public async Task EDAstroListsReadBackFromTheirRawText()
        {
            EDAstroHelper edastro = new EDAstroHelper("tests", _log);
            List<EDAstroPOI> pois = await edastro.APIGetAllPOIs();
            // LastDataFetch holds the raw text of the last answer, and parsing it again must give
            // as many items as the helper returned.
            Assert.Equal(pois.Count, JsonSerializer.Deserialize<List<EDAstroPOI>>(edastro.LastDataFetch)!.Count);
            Assert.Equal(-9530.5, pois.Single(p => p.GalMapSearch == "Colonia").Coordinates[0]);

            List<EDAstroCategory> categories = await edastro.APIGetAllCats();
            Assert.Contains(categories, c => c.Id == pois[0].CategoryId && c.Name == pois[0].Category);

            EDAstroCarrierLocations dssa = await edastro.APIGetCarrierLocations(CarrierAffiliation.DSSA);
            Assert.Equal(dssa.Carriers.Count, JsonSerializer.Deserialize<EDAstroCarrierLocations>(edastro.LastDataFetch)!.Carriers.Count);
            Assert.Contains(dssa.Carriers, c => c.System == "Colonia" && c.Id64 == 3238296097059 && c.Coordinates.X == -9530.5);
        }

        [Fact]
        public async Task EDAstroThrowsWhenTheServerIsDown()
        {
            EDAstroHelper edastro = new EDAstroHelper("tests", _log);
            // Stopping the shared server makes the next call fail, and the finally restarts it for
            // the rest of the collection.
            _server.Stop();
            try
            {
                await Assert.ThrowsAnyAsync<Exception>(() => edastro.APIGetAllCats());
                Assert.True(edastro.HasError);
            }
            finally
            {
                _server.Start();
            }
        }

        [Fact]
        public async Task EDJPServiceGivesVersionsRarityDataAndListedSystems()
        {
            EDJPHelper edjp = new EDJPHelper("tests", _log);
            // The flag picks between the two version strings the fixture serves, 1.0.0 and 1.1.0.
            Assert.Equal(new Version(1, 0, 0), new Version(await edjp.APICheckVersion(false)));
            Assert.Equal(new Version(1, 1, 0), new Version(await edjp.APICheckVersion(true)));

            using JsonDocument rarity = JsonDocument.Parse(await edjp.APIGetELWRarityData());
            Assert.True(rarity.RootElement.GetProperty("Version").GetDouble() >= 1.1);

            // Only names on the list come back, so SOL is dropped.
            Assert.Equal(new[] { "COLONIA" }, await edjp.APICheckELWListSystems(new List<string> { "SOL", "COLONIA" }));
            Assert.False(edjp.HasError);
        }

        [Fact]
        public async Task ELWRarityAnswersOnEDSMBodies()
        {
            EDSMHelper edsm = new EDSMHelper("tests", _log);

            // A K star with a ringed ELW and its moon, an ELW moon of a gas giant and a trojan ELW.
            EDSMSystemELWRarityHelper rich = new EDSMSystemELWRarityHelper(await edsm.GetBodies("Eol Prou RS-T d3-1"));
            // Body ids are names less the system name, such as 2 a for a moon.
            Assert.Equal(new[] { "1", "2 a", "4" }, rich.GetAllELWIds());
            Assert.Equal(("K (Yellow-Orange) Star", "Class I gas giant"), (rich.ELWRarityParent("1"), rich.ELWRarityParent("2 a")));
            // Answers are strings: IsELM gives TRUE or FALSE, and the others give counts or 0 and
            // 1.
            Assert.Equal(("FALSE", "TRUE"), (rich.ELWRarityIsELM("1"), rich.ELWRarityIsELM("2 a")));
            Assert.Equal(("1", "0"), (rich.ELWRarityNumMoons("1"), rich.ELWRarityNumMoons("2 a")));
            Assert.Equal(("1", "0"), (rich.ELWRarityIsRinged("1"), rich.ELWRarityIsRinged("4")));
            Assert.Equal(("0", "1"), (rich.ELWRarityIsTrojan("1"), rich.ELWRarityIsTrojan("4")));
            Assert.Equal(("0", "3", "1", "K (Yellow-Orange) Star", "0"),
                (rich.ELWRarityCheckLoneELW(), rich.ELWRarityNumELW(), rich.ELWRarityNumTopLevelParents("2 a"), rich.ELWRarityMainStar(), rich.ELWRarityIsCatalogue()));

            // Two stars and the ELW that orbits both.
            EDSMSystemELWRarityHelper lone = new EDSMSystemELWRarityHelper(await edsm.GetBodies("Eol Prou RS-T d3-2"));
            // AB 1 orbits both stars, so it has two top-level parents, and CheckLoneELW gives 1
            // for the only ELW.
            Assert.Equal(("1", "2", "M (Red dwarf) Star", "0"),
                (lone.ELWRarityCheckLoneELW(), lone.ELWRarityNumTopLevelParents("AB 1"), lone.ELWRarityParent("AB 1"), lone.ELWRarityIsTrojan("AB 1")));

            // EDSM holds 3 of Sol's 40 bodies, and Sol is hand-named.
            EDSMSystemELWRarityHelper sol = new EDSMSystemELWRarityHelper(await edsm.GetBodies("Sol"));
            // With EDSM short of Sol's bodies, the lone-ELW answer is empty instead of 0 or 1, and
            // the hand-named system counts as catalogue.
            Assert.Equal(("", "1"), (sol.ELWRarityCheckLoneELW(), sol.ELWRarityIsCatalogue()));
        }
    }
}
