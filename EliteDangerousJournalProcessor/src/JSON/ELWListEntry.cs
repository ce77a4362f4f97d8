/*
 * Builds one ELW list row from an ELWSystem. The constructor reads the planet from the system's
 * Planets by id, then derives each column from the same SystemController's bodies and stars. Text
 * columns hold literal strings such as "TRUE", "FALSE", "?" and "N/A" rather than typed values.
 * Notes is built over several steps, each adding "; " before its phrase once Notes is non-empty,
 * so the order of those steps sets the order of phrases. The parameterless constructor leaves
 * every property at its default.
 */
using EDJPLib;
using EDJPLib.JSON;

namespace EliteDangerousJournalProcessor.JSON
{
    public class ELWListEntry
    {

        //
        // PROPERTIES SERIALISED INTO JSON
        //

            public string SystemName 
            { 
                get; set; 
            }

            public string PlanetID 
            { 
                get; set; 
            }

            public double DistanceToSol
            {
                get; set; 
            }

            public string FirstDiscoverer
            {
                get; set; 
            }

            public string Submitter
            {
                get; set;
            }

            public string SystemStarTypes
            {
                get; set;
            }

            public string IsRinged
            {
                get; set;
            }

            public string IsELM
            { 
                get; set;
            }

            public string ELMParent
            {
                get; set;
            }

            public int NumMoons
            { 
                get; set;
            }

            public string Notes
            {
                get; set;
            }

            public string ScreenshotURL
            {
                get; set;
            }

            public DateTime DiscoveredDate
            {
                get; set;
            }

            public bool Hidden
            {
                get; set;
            }


            public ELWListEntry()
            {
            
            }

            public ELWListEntry(ELWSystem theSystem, string theELWId)
            {


                JournalScanPlanet theELW = theSystem.System.Planets[theELWId];

                SystemName = theSystem.System.System.SystemName;
                PlanetID = theELWId;
                // Straight-line distance of the system's coordinates from the origin, with the
                // square root taken as a power of 0.5. Coordinates (3, 4, 0) give 5.
                DistanceToSol = Math.Pow(theSystem.System.System.Coords.X * theSystem.System.System.Coords.X + theSystem.System.System.Coords.Y * theSystem.System.System.Coords.Y + theSystem.System.System.Coords.Z * theSystem.System.System.Coords.Z, 0.5);

                // A null WasDiscovered gives "?" with the commander as submitter. When
                // WasDiscovered and WasMapped are both false, the commander is first discoverer
                // and the submitter is empty. Any other combination, such as discovered false but
                // mapped true, gives "UNKNOWN" with the commander as submitter.
                if (theELW.WasDiscovered == null)
                {
                    FirstDiscoverer = "?";
                    Submitter = theSystem.Commander;
                }
                else if (theELW.WasDiscovered != null && theELW.WasDiscovered == false && theELW.WasMapped == false)
                {
                    FirstDiscoverer = theSystem.Commander;
                    Submitter = "";
                }
                else
                {
                    FirstDiscoverer = "UNKNOWN";
                    Submitter = theSystem.Commander;
                }

                IsRinged = theSystem.System.BodyIsRinged(theELWId) ? "TRUE" : "FALSE";

                // Notes has to start empty here because the shepherd check assigns it directly and
                // every later step appends to it.
                Notes = "";

                // For a moon, ELMParent starts as "?". It is replaced by the parent's PlanetClass
                // or StarType when the parent is a planet or a star; any other non-None type keeps
                // "?".
                if (theSystem.System.BodyIsMoon(theELWId)) 
                {
                    ELMParent = "?";
                    IsELM = "TRUE";

                    // The first key returned by GetParentKeys is taken as the direct parent.
                    string parentKey = theSystem.System.GetParentKeys(theELWId)[0];

                    BodyType btParent = theSystem.System.GetBodyType(parentKey);

                    if (btParent != BodyType.None) 
                    {
                        if (btParent == BodyType.Planet)
                        {
                            ELMParent = theSystem.System.Planets[parentKey].PlanetClass;
                        }
                        else if (btParent == BodyType.Star)
                        {
                            ELMParent = theSystem.System.Stars[parentKey].StarType;
                        }

                        JournalScanBase theELM = theSystem.System.GetBody(parentKey);

                        if (theELW.Parents.Count > 0)
                        {
                            // Shepherd test: the parent must match the ELW's first Parents entry
                            // and have rings, and its last ring's OuterRad must exceed the ELW's
                            // SemiMajorAxis. For example, an outer radius of 2e8 against a
                            // semi-major axis of 1.5e8 sets the note.
                            if (theELM.BodyID == theELW.Parents[0].GetID() && theELM.Rings.Count > 0)
                            {
                                if (theELM.Rings[theELM.Rings.Count-1].OuterRad > theELW.SemiMajorAxis)
                                {
                                    Notes = "Shepherd ELM";
                                }
                            }
                        }

                    }

                } 
                else
                {
                    IsELM = "FALSE";
                    ELMParent = "N/A";
                }

                List<string> allChildren = theSystem.System.BodyGetChildKeys(theELWId);

                // Counts every child key, although only planet children can add note text below.
                NumMoons = allChildren.Count;

                ScreenshotURL = "";

                DiscoveredDate = theSystem.System.System.TimeStamp;

                Hidden = false;

                foreach (string child in allChildren)
                {
                    string childText = "";

                    if (theSystem.System.GetBodyType(child) == BodyType.Planet)
                    {
                        JournalScanPlanet moon = theSystem.System.Planets[child];

                        // Only terraformable or landable moons produce text, and the volcanism and
                        // biological suffixes apply to landable moons only. A landable moon with
                        // volcanism, 2 volcanic sites and 3 biological sites gives "ELW has a
                        // landable moon with volcanism (2) and biological sites (3)".
                        if (moon.TerraformState == "Terraformable" || moon.Landable)
                        {
                            if (moon.TerraformState == "Terraformable" && moon.Landable)
                            {
                                childText = "ELW has a landable, terraformable moon";
                            }
                            else if (moon.TerraformState == "Terraformable")
                            {
                                childText = "ELW has a terraformable moon";
                            }
                            else if (moon.Landable)
                            {
                                childText = "ELW has a landable moon";
                            }

                            if (moon.Landable)
                            {
                                if (moon.Volcanism != "")
                                {
                                    childText += " with volcanism";
                                    if (moon.NumVolcanicSites != null)
                                    {
                                        childText += $" ({moon.NumVolcanicSites})";
                                    }
                                }

                                if (moon.NumBiologicalSites != null && moon.NumBiologicalSites > 0)
                                {
                                    // Uses " and " when a volcanism phrase was just added,
                                    // otherwise starts the clause with " with ".
                                    childText += moon.Volcanism != "" ? " and " : " with ";
                                    childText += $"biological sites ({moon.NumBiologicalSites})";
                                }
                            }
                        }
                    }

                    if (childText != "")
                    {
                        Notes += Notes == "" ? childText : "; " + childText;
                    }

                }

                // Star types come from top-level stars only. A single star lacking Subclass or
                // Luminosity stops further processing and makes the whole column "?"; having no
                // top-level stars also gives "?".
                List<string> topLevelStars = theSystem.System.GetAllTopLevelStars();

                bool errorInStarType = false;
                string starTypeList = "";

                foreach (string theKey in topLevelStars) 
                {
                    if (errorInStarType == false)
                    {
                        JournalScanStar theStar = theSystem.System.Stars[theKey];

                        if (theStar.Subclass == null || theStar.Luminosity == null)
                        {
                            errorInStarType = true;

                        }
                        else
                        {
                            string starType = theStar.StarType;

                            // Keeps the part of StarType before the first underscore, so
                            // "K_OrangeGiant" becomes "K". An underscore at position 0 is not cut.
                            int underscorePos = starType.IndexOf("_");
                            if (underscorePos > 0)
                            {
                                starType = starType.Substring(0, underscorePos);
                            }

                            if (starType == "N")
                            {
                                starType = "Neutron Star";
                            } 
                            else if (starType == "H")
                            {
                                starType = "Black Hole";
                            }
                            else
                            {
                                // Other types append subclass and luminosity, so "M" with 3 and
                                // "III" gives "M3 III".
                                starType = starType + theStar.Subclass + " " + theStar.Luminosity;
                            }

                            // Adds ", " before every type except the first.
                            starTypeList += starTypeList == "" ? "" : ", ";
                            starTypeList += starType;
                        }
                    }

                }

                SystemStarTypes = errorInStarType || starTypeList == "" ? "?" : starTypeList;


                // Eccentricity bands: below 0.2 adds nothing, [0.2, 0.5) is mild, [0.5, 0.8) is
                // eccentric, and 0.8 or more is highly eccentric. A value of 0.55 adds "ELW has an
                // eccentric orbit".
                if (theELW.Eccentricity >= 0.2 && theELW.Eccentricity < 0.5)
                {
                    Notes += Notes == "" ? "" : "; ";
                    Notes += "ELW has a mildly eccentric orbit";
                }
                else if (theELW.Eccentricity >= 0.5 && theELW.Eccentricity < 0.8)
                {
                    Notes += Notes == "" ? "" : "; ";
                    Notes += "ELW has an eccentric orbit";
                }
                else if (theELW.Eccentricity >= 0.8)
                {
                    Notes += Notes == "" ? "" : "; ";
                    Notes += "ELW has a highly eccentric orbit";
                }

                // The trojan note goes last, after any eccentricity note.
                if (theSystem.System.BodyIsTrojan(theELWId))
                {
                    Notes += Notes == "" ? "" : "; ";
                    Notes += "Trojan ELW";
                }

            }

        }

}
