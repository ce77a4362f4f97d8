using System.Diagnostics;
using System.Text.Json;
using EDJPLib;
using EDJPLib.EDSM;
using EDJPLib.VoxStellar;
using EliteOverlay;

namespace EliteDangerousJournalProcessor;

/// <summary>
/// Drives one of two modes from a small helper file: following a saved route, or surveying boxels
/// system by system. The helper file records the mode and the path of a second file, which holds
/// either the route or the survey; both kinds are written to that same path.
/// </summary>
public class FSDRouteHelper
{
    /// <summary>
    /// At most 10 systems are skipped on EDSM results in one advance. After that, the next unseen
    /// system is accepted whatever its status.
    /// </summary>
    private const int MAX_SKIP = 10;
    /// <summary>
    /// EDSM lookups stop once the remaining rate limit is 300 or less, so a long run of skips
    /// cannot use up the allowance.
    /// </summary>
    private const int MINIMUM_RATE_LIMIT_REMAINING = 300;
    private string _routehelperfilename;
    private bool _active;
    private JSON.BoxelSurvey _boxelSurvey;
    private Log _log;
    private JSON.FSDRoute fsdroute;
    private JSON.Route _route;
    private bool _coordsEDSMLookup;
    private bool _coordsEstimate;
    private bool _collectingSystems;
    private Core _core;
    private JSON.Config _cfg;
    private EDSMHelper edsmHelper;
    private SectorName sn;
    private VoxStellarHelper vsh;


    /// <summary>
    /// Leaves _active false, so ReadFile returns at once and ProcessSystem ignores every system.
    /// </summary>
    public FSDRouteHelper()
    {
        _active = false;
        sn = new SectorName();
    }

    public FSDRouteHelper(string theFilename, Core theCore, JSON.Config theConfig)
    {
        _core = theCore;
        _cfg = theConfig;
        _active = true;
        sn = new SectorName();

        _routehelperfilename = theFilename;

        _log = new Log(Globals.LogLocation, "EDJP", "RouteHelper",
            Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);

        // ReadFile has to run first because CurrentMode, used just below, reads fsdroute.
        ReadFile();

        // These lookup options only matter while collecting waypoints, and SetCollectionOptions
        // sets them for each collection.
        _coordsEDSMLookup = false;
        _coordsEstimate = false;
        _core.UpdateParentDetails(string.Empty, string.Empty, string.Empty, CurrentMode, 0, string.Empty);

        edsmHelper = new EDSMHelper(_core.Version, _log);
        vsh = new VoxStellarHelper(_core.Version, _log, _cfg.VoxStellarDebug == true);
    }

    /// <summary>
    /// Adds coordinates to current destination if mode is FollowRoute
    /// </summary>
    /// <param name="sysname">System name</param>
    /// <param name="pos">Coords</param>
    public void AddCoordinatesToCurrentDestination(string sysname, double[] pos)
    {
        // Fills in coordinates only on arrival at the current destination by name, and never
        // overwrites coordinates that are already there.
        if (fsdroute.RouteMode == JSON.FSDRouteMode.FollowRoute
            && _route.RouteWaypoints[_route.CurrentDestination].SystemName == sysname
            && _route.RouteWaypoints[_route.CurrentDestination].Coords == null)
        {
            _route.RouteWaypoints[_route.CurrentDestination].Coords = new Coords(pos);
            SaveRoute();
        }
    }


    /// <summary>
    /// Stops all route activity
    /// </summary>
    public void Stop()
    {
        _collectingSystems = false;
        fsdroute.RouteMode = JSON.FSDRouteMode.None;
        SaveFile();
        _core.UpdateParentDetails(string.Empty, string.Empty, string.Empty, CurrentMode, 0, string.Empty);
    }

    /// <summary>
    /// Reads in the file to helper class, determines type and sets it up as appropriate
    /// </summary>
    public void ReadFile()
    {
        if (string.IsNullOrEmpty(_routehelperfilename) || !_active)
        {
            return;
        }

        try
        {
            if (File.Exists(_routehelperfilename))
            {
                string jsontext = File.ReadAllText(_routehelperfilename);
                fsdroute = JsonSerializer.Deserialize<JSON.FSDRoute>(jsontext);
                // The mode decides which shape the second file is read as.
                if (fsdroute.RouteMode == JSON.FSDRouteMode.BoxelSurvey)
                {
                    // load in boxel survey
                    ReadBoxelSurvey();
                }
                else if (fsdroute.RouteMode == JSON.FSDRouteMode.FollowRoute)
                {
                    // load in route
                    ReadRoute(false);
                }

                _log.WriteLog($"RouterHelper Initialised: {fsdroute.Filename} [{fsdroute.RouteMode}]", LogLevel.Debug);
            }
            else
            {
                // With no helper file, a default one is written so the next start finds it.
                fsdroute = new JSON.FSDRoute();
                SaveFile();
            }
        }
        catch (Exception e)
        {
            _log.WriteLog("Error reading " + _routehelperfilename + ": " + e.Message, LogLevel.Error);
            // After a read failure the mode is None, and ReadFile and ProcessSystem do nothing
            // until a new instance is made.
            fsdroute = new JSON.FSDRoute();
            _active = false;
        }
    }

    /// <summary>
    /// Manually increment Boxel if mode is Surveying.
    /// </summary>
    /// <returns>False if no more systems, enables sounds in the UI.</returns>
    public async Task<bool> IncrementBoxel()
    {
        bool returnResult = false;

        // With more than one boxel listed, this moves to the next boxel in the list. A
        // single-boxel survey of depth 0 steps the boxel's own ID64 instead.
        if (fsdroute.RouteMode == JSON.FSDRouteMode.BoxelSurvey
            && _boxelSurvey.BoxelsToSurvey.Count > 1)
        {
            if (_boxelSurvey.BoxelsToSurveyPtr + 1 >= _boxelSurvey.BoxelsToSurvey.Count)
            {
                // going beyond the end of the boxel list, do nothing
                _core.AddMessage("No more boxels in survey");
            }
            else
            {
                _boxelSurvey.BoxelsToSurveyPtr++;
                // Each new boxel starts at system 0, counting forwards.
                _boxelSurvey.CurrentN2 = 0;
                _boxelSurvey.IncrementForwards = true;
                // The clipboard is set here only when it is not held back for the galaxy map, so
                // ClipboardSetText always gets false and copies at once.
                if (_cfg.UpdateClipboardWhenEnteringGalMap == false)
                {
                    ClipboardSetText(GetCurrentDestinationSystem(), _cfg.UpdateClipboardWhenEnteringGalMap);
                    _log.WriteLog(
                        $"Boxel skipped, destination set to {GetCurrentDestinationSystem()} {_cfg.UpdateClipboardWhenEnteringGalMap} [{_routehelperfilename}]",
                        LogLevel.Debug);
                }

                SaveBoxelFile();

                // Re-arms the submission so the new boxel is sent once, on the first arrival
                // inside it.
                if (_boxelSurvey.SendToVoxStellar == true) _boxelSurvey.VoxStellarFlag = true;

                returnResult = true;
            }
        }
        else if (fsdroute.RouteMode == JSON.FSDRouteMode.BoxelSurvey
            && _boxelSurvey.SurveyDepth == 0)
        {
            // not 'depth' - i.e. a 2x2 square
            ID64 i = new ID64(_boxelSurvey.ID64);

            // Boxels of mass code 'h' are never stepped.
            if (i.MasscodeLetter != 'h')
            {
                bool increment = (_boxelSurvey.IncrementBoxelForwards) ? i.IncrementBoxel() : i.DecrementBoxel();

                _boxelSurvey.ID64 = i.GetID64;
                _boxelSurvey.CurrentN2 = 0;
                _boxelSurvey.IncrementForwards = true;
                // Keeps the single list entry matching the stepped ID64, so CurrentID64 and the
                // list agree.
                if (_boxelSurvey.BoxelsToSurvey.Count == 1)
                    _boxelSurvey.BoxelsToSurvey[0] = i.GetID64;

                // A false result from the step is reported as the last boxel, with a reset to the
                // start.
                if (increment == false) _core.AddMessage("Last boxel, resetting to start");
                if (_cfg.UpdateClipboardWhenEnteringGalMap == false)
                {
                    ClipboardSetText(GetCurrentDestinationSystem(), _cfg.UpdateClipboardWhenEnteringGalMap);
                    _log.WriteLog(
                        $"Boxel skipped, destination set to {GetCurrentDestinationSystem()} {_cfg.UpdateClipboardWhenEnteringGalMap} [{_routehelperfilename}]",
                        LogLevel.Debug);
                }

                SaveBoxelFile();

                if (_boxelSurvey.SendToVoxStellar == true) _boxelSurvey.VoxStellarFlag = true;

                returnResult = true;
            }
            else
            {
                _log.WriteLog("Cannot loop h mass boxel", LogLevel.Debug);
            }
        }

        return returnResult;
    }

    /// <summary>
    /// ProcessSystem used within surveying mode to keep track of current system, and update
    /// Boxel or Route.
    /// </summary>
    /// <param name="theSystem">System name</param>
    /// <param name="theId64">System ID64</param>
    public async void ProcessSystem(string theSystem, ulong theId64)
    {
        // An async void method cannot pass errors back to its caller, so every error is logged
        // here.
        try
        {
            if (_active)
            {
                if (fsdroute.RouteMode == JSON.FSDRouteMode.BoxelSurvey)
                {
                    // are we in the correct boxel?
                    if (ID64.MatchSectorBoxelMass(_boxelSurvey.CurrentID64, theId64))
                    {
                        // yes, extract n2 and see where we are;
                        ID64 i = new ID64(theId64);

                        // Arrival at the current target. The submission goes first and its flag is
                        // cleared, so each boxel is sent once. The ID64 joins Seen before
                        // IncrementRoute, whose SaveBoxelFile then writes it out.
                        if (i.N2 == _boxelSurvey.CurrentN2)
                        {
                            // current system, submit voxstellar and increment
                            if (_boxelSurvey.SendToVoxStellar == true && _boxelSurvey.VoxStellarFlag == true)
                            {
                                await SubmitToVoxStellar();
                                _boxelSurvey.VoxStellarFlag = false;
                            }

                            fsdroute.LastWaypoint = theSystem;
                            _boxelSurvey.Seen.Add(i.GetID64);
                            await IncrementRoute();
                        }
                        else if (_boxelSurvey.Seen.Add(i.GetID64))
                        {
                            // a system we haven't seen, but not current destination, so it exists - mark as seen and save file
                            _core.AddMessage("Marking " + theSystem + " as visited");
                            _log.WriteLog(
                                $"Marking {theSystem} as visited [{_routehelperfilename}]",
                                LogLevel.Debug);

                            if (_boxelSurvey.SendToVoxStellar == true && _boxelSurvey.VoxStellarFlag == true)
                            {
                                await SubmitToVoxStellar();
                                _boxelSurvey.VoxStellarFlag = false;
                            }

                            SaveBoxelFile();
                        }

                        // not a system we haven't seen and is not current, so do nothing
                    }
                }
                else if (fsdroute.RouteMode == JSON.FSDRouteMode.FollowRoute)
                {
                    await CheckRouteReachedWaypoint(theSystem, theId64);
                }
                // not following a route, do nothing
            }
        }
        catch (Exception ex)
        {
            _log.WriteLog($"{ex.Message} : {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Returns the current destination, in either Boxel or Route mode, or an empty string if no current route
    /// </summary>
    /// <returns>String of system name, or empty if no route</returns>
    public string GetCurrentDestinationSystem()
    {
        string retval = string.Empty;

        if (fsdroute.RouteMode == JSON.FSDRouteMode.BoxelSurvey)
        {
            // The target name is the boxel name with CurrentN2 appended. For example, CurrentN2 =
            // 12 appends "12".
            retval = sn.GetSystemName(_boxelSurvey.CurrentID64, false) + _boxelSurvey.CurrentN2.ToString();
        }
        else if (fsdroute.RouteMode == JSON.FSDRouteMode.FollowRoute)
            retval = _route.CurrentDestinationAsString();

        return retval;
    }

    /// <summary>
    /// Starts navigation of a route
    /// </summary>
    /// <param name="theFilename">Route Filename</param>
    public async Task StartFollowingRoute(string theFilename)
    {
        _collectingSystems = false;
        _coordsEDSMLookup = false;
        _coordsEstimate = false;

        SetRoute(theFilename, false);
        // ReadRoute sets the mode back to None when the route file cannot be read.
        if (fsdroute.RouteMode == JSON.FSDRouteMode.None)
        {
            _log.WriteLog("An error occurred reading route " + theFilename, LogLevel.Error);
        }
        else
        {
            // need to deal with case when CurrentSystem is null
            // must have started game in another system and initiated
            // PlotRoute link, so set current checkpoint as the destination

            string currentStarSystem;
            ulong currentStarSystemId64;

            // No current system yet, so the last system seen in the journal stands in. This lets a
            // route started from elsewhere detect that its waypoint has already been reached.
            if (_core.CurrentSystem.System == null || _core.CurrentSystem.System.SystemName == null)
            {
                // assume the SeenLast is the right value to set as the current destination
                // so although processing has not yet started, it will be able to detect
                // if the next destination has been reached.
                currentStarSystem = _core.SeenLast.StarSystem;
                currentStarSystemId64 = _core.SeenLast.StarSystemID64;
            }
            else
            {
                currentStarSystem = _core.CurrentSystem.System.SystemName;
                currentStarSystemId64 = _core.CurrentSystem.System.id64;
            }

            // If the waypoint is already reached, IncrementRoute handles the advance and any copy,
            // so the clipboard is set here only when it is not.
            if (await CheckRouteReachedWaypoint(currentStarSystem, currentStarSystemId64) == false)
                ClipboardSetText(GetCurrentDestinationSystem(), _cfg.UpdateClipboardWhenEnteringGalMap);
            _core.UpdateParentDetails(string.Empty, string.Empty, string.Empty, CurrentMode, 0, string.Empty);
        }
    }

    /// <summary>
    /// If Current Destination is equal to current system or id64 then increment route, otherwise does nothing.
    /// </summary>
    /// <param name="theSystem">Current system name</param>
    /// <param name="theID64">Current system ID64</param>
    /// <returns>false if current system is not current route destination, true if it is.</returns>
    public async Task<bool> CheckRouteReachedWaypoint(string theSystem, ulong theID64)
    {
        // check to see if this is the current destination waypoint;
        if (_route == null)
        {
            // if _route is null, probably set to follow a route, but started in a different system, and has now returned to the system it was started in.
            fsdroute.RouteMode = JSON.FSDRouteMode.None;
            // Mode drops to None in memory only; it reaches disk with the next SaveFile.
            return false;
        }

        if (_route.ReachedWaypoint(theSystem, theID64))
        {
            // With AutoSetNextDestination off, the destination stays put and only a message is
            // shown, yet the result is still true.
            if (_route.AutoSetNextDestination)
            {
                await IncrementRoute();
            }
            else
            {
                _core.AddMessage("Waypoint reached");
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets a Route
    /// </summary>
    /// <param name="theFilename">Filename of route json</param>
    /// <param name="theOverwrite">Overwrite the json file if exists</param>
    public void SetRoute(string theFilename, bool theOverwrite = false)
    {
        // The helper file is saved before the route is read, so a failed read in ReadRoute leaves
        // None as the mode written to disk.
        fsdroute.Filename = theFilename;
        fsdroute.RouteMode = JSON.FSDRouteMode.FollowRoute;
        SaveFile();
        ReadRoute(theOverwrite);
        _core.UpdateParentDetails(string.Empty, string.Empty, string.Empty, CurrentMode, 0, string.Empty);
    }

    /// <summary>
    /// Adds a list of route destinations, used by FSDLib when receiving a plotted CAPI Route.
    /// </summary>
    /// <param name="theDestinations">List of RouteWaypoints</param>
    public async Task AddRouteDestination(List<JSON.RouteWaypoint> theDestinations)
    {
        if (_collectingSystems)
        {
            foreach (JSON.RouteWaypoint theDest in theDestinations)
            {
                // EDSM is asked before any estimate is made, and an estimate only fills
                // coordinates that are still missing. On an EDSM error the waypoint is still
                // added, without coordinates.
                if (theDest.Coords == null && _coordsEDSMLookup)
                {
                    // check EDSM for coordinates
                    EDSMSystemBasic coords = await edsmHelper.GetSystemBasic(theDest.SystemName);

                    if (edsmHelper.HasError)
                    {
                        _log.WriteLog(edsmHelper.ErrorMessage, LogLevel.Error);
                    }
                    else
                    {
                        // A non-empty name is taken as a system EDSM knows.
                        if (edsmHelper.Response == HelperResponse.Success
                            && coords.Name != string.Empty)
                        {
                            theDest.Coords = new Coords(coords.Coords.X, coords.Coords.Y, coords.Coords.Z);
                            _log.WriteLog(
                                "Coordinates found in EDSM for route waypoint " + theDest.SystemName,
                                LogLevel.Info);
                        }
                    }
                }

                if (theDest.Coords == null && _coordsEstimate)
                {
                    // try estimating coordinates
                    if (theDest.ID64 != null)
                    {
                        ID64 i = new ID64(theDest.ID64.Value);
                        theDest.Coords = i.EstimateCoords(true);
                        _log.WriteLog("Coordinates estimated for route waypoint " + theDest.SystemName, LogLevel.Info);
                    }
                }

                _route.RouteWaypoints.Add(theDest);
            }

            // Written once after the whole batch rather than per waypoint.
            SaveRoute();
        }
    }

    /// <summary>
    /// Moves the route or survey forwards.
    /// </summary>
    /// <returns>true if route or boxel survey has been incremented, false if route is complete or survey is complete.</returns>
    public async Task<bool> IncrementRoute()
    {
        bool retval = false;
        bool setClipboard = true;

        if (fsdroute.RouteMode == JSON.FSDRouteMode.BoxelSurvey)
        {
            bool systemIsComplete = false;
            int skipped = 0;

            ID64 i = new ID64(_boxelSurvey.CurrentID64);
            i.N2 = _boxelSurvey.CurrentN2;

            // Each pass moves N2 one step in the survey direction. Systems already in Seen are
            // always passed over and do not count towards MAX_SKIP. For example, at N2 = 4 going
            // forwards with 5 in Seen, the target becomes 6.
            while (systemIsComplete == false)
            {
                systemIsComplete = true;

                // Going backwards, system 0 is the end. The loop stops with false, and the
                // clipboard is left alone.
                if (_boxelSurvey.CurrentN2 == 0 && _boxelSurvey.IncrementForwards == false)
                {
                    _core.AddMessage("No more systems");
                    retval = false;
                    setClipboard = false;
                }
                else
                {
                    _boxelSurvey.CurrentN2 = _boxelSurvey.CurrentN2 + ((_boxelSurvey.IncrementForwards) ? 1 : -1);

                    i.N2 = _boxelSurvey.CurrentN2;
                    if (_boxelSurvey.Seen.Contains(i.GetID64)) systemIsComplete = false;

                    if (systemIsComplete == true)
                    {
                        if (_boxelSurvey.SkipCompleteSystems == true || _boxelSurvey.SkipEDSMSystems == true)
                        {
                            // need to check to see
                            if (skipped < MAX_SKIP
                                && edsmHelper.RateLimitRemaining > MINIMUM_RATE_LIMIT_REMAINING) // stop if rate limit approaching
                            {
                                EDSMHelperSystemStatus systemStatus = await edsmHelper.IsSystemComplete(i.GetID64, true);

                                // SkipCompleteSystems passes over only fully mapped systems.
                                // SkipEDSMSystems passes over any system EDSM has data for. Each
                                // one passed over counts towards MAX_SKIP.
                                if ((_boxelSurvey.SkipCompleteSystems == true)
                                    && (systemStatus.SystemStatus == EDSMSystemStatus.Complete))
                                {
                                    // either system complete or skipping EDSM Systems, and we have a match, so don't
                                    // populate the clipboard
                                    systemIsComplete = false;
                                    skipped++;
                                }
                                else if ((_boxelSurvey.SkipEDSMSystems == true)
                                         && (systemStatus.SystemStatus != EDSMSystemStatus.NotFound))
                                {
                                    // system not skipping complete systems, but value of system is not nothing
                                    // so we need to skip
                                    systemIsComplete = false;
                                    skipped++;
                                }
                            }
                        }
                    }

                    retval = true;
                }
            }

            SaveBoxelFile();

            if (setClipboard && _cfg.UpdateClipboardWhenEnteringGalMap == false)
            {
                ClipboardSetText(GetCurrentDestinationSystem(), _cfg.UpdateClipboardWhenEnteringGalMap);
                _log.WriteLog(
                    $"Destination set to {GetCurrentDestinationSystem()} {_cfg.UpdateClipboardWhenEnteringGalMap} [{_routehelperfilename}]",
                    LogLevel.Debug);
            }
        }
        else if (fsdroute.RouteMode == JSON.FSDRouteMode.FollowRoute)
        {
            // Recorded before the increment, so LastWaypoint names the waypoint just reached.
            // SaveFile below writes it.
            fsdroute.LastWaypoint =
                GetCurrentDestinationSystem(); // set this before incrementing so it's the last one sent
            // At the last waypoint, CurrentDestination stays unchanged and the result is false.
            if (_route.CurrentDestination + 1 >= _route.RouteWaypoints.Count)
            {
                _core.AddMessage("Last waypoint reached");
                retval = false;
            }
            else
            {
                _route.CurrentDestination++;
                ClipboardSetText(GetCurrentDestinationSystem(), _cfg.UpdateClipboardWhenEnteringGalMap);
                retval = true;
            }

            SaveRoute();
        }

        SaveFile();
        return retval;
    }

    /// <summary>
    /// Move the route or survey backwards.
    /// </summary>
    /// <returns>true if route or boxel survey has been decremented, false if route unmoved (is at start).</returns>
    public bool DecrementRoute()
    {
        bool retval = false;

        if (fsdroute.RouteMode == JSON.FSDRouteMode.BoxelSurvey)
        {
            // Backwards is relative to the survey direction. A forward survey cannot go below
            // system 0; a reverse survey steps back by raising N2.
            if (_boxelSurvey.IncrementForwards == true)
            {
                if (_boxelSurvey.CurrentN2 > 0)
                {
                    _boxelSurvey.CurrentN2--;
                    ClipboardSetText(GetCurrentDestinationSystem(), _cfg.UpdateClipboardWhenEnteringGalMap);
                    retval = true;
                }
            }
            else
            {
                _boxelSurvey.CurrentN2++;
                ClipboardSetText(GetCurrentDestinationSystem(), _cfg.UpdateClipboardWhenEnteringGalMap);
                retval = true;
            }

            SaveBoxelFile();
        }
        else if (fsdroute.RouteMode == JSON.FSDRouteMode.FollowRoute)
        {
            if (_route.CurrentDestination > 0)
            {
                _route.CurrentDestination--;
                ClipboardSetText(GetCurrentDestinationSystem(), _cfg.UpdateClipboardWhenEnteringGalMap);
                retval = true;
            }

            SaveRoute();
        }

        SaveFile();
        return retval;
    }

    /// <summary>
    /// Adds a single destination to route
    /// </summary>
    /// <param name="theDest">Route Waypoint to add to route waypoint collection</param>
    public async Task AddRouteDestination(JSON.RouteWaypoint theDest)
    {
        if (_collectingSystems)
        {
            List<JSON.RouteWaypoint> li = new List<JSON.RouteWaypoint>();
            li.Add(theDest);
            await AddRouteDestination(li);
            _core.AddMessage("Waypoint " + theDest.SystemName + " added to route");
        }
    }

    /// <summary>
    /// When setting is delayed, the clipboard is left untouched and only the coming destination is
    /// announced. Otherwise the message appears only if SetText reports success.
    /// </summary>
    public void ClipboardSetText(string theText, bool delaySettingClipboard)
    {
        if (!delaySettingClipboard)
        {
            if (_core.ClipboardHandler.SetText(theText))
            {
                _core.AddMessage(
                    "Next waypoint set to " + theText);
            }
        }
        else
        {
            _core.AddMessage(
                "Next waypoint will be set to " + theText);
        }
    }

    /// <summary>
    /// Sets the collection options of route when collecting waypoints from CAPI 
    /// </summary>
    /// <param name="theEDSMLookup">Set true to look up coordinates from EDSM</param>
    /// <param name="theEstimateCoords">Set true to estimate Coordinates based on ID64</param>
    /// <param name="theFilename">Filename of route to collect to</param>
    /// <param name="theOverwrite">Set true to overwrite filename</param>
    public void SetCollectionOptions(bool theEDSMLookup, bool theEstimateCoords, string theFilename, bool theOverwrite)
    {
        _coordsEDSMLookup = theEDSMLookup;
        _coordsEstimate = theEstimateCoords;
        // Set before SetRoute, whose status update reads CurrentMode and so shows "Collecting
        // Waypoints". With theOverwrite true, an existing route file is replaced by an empty
        // route.
        _collectingSystems = true;
        SetRoute(theFilename, theOverwrite);
    }

    /// <summary>
    /// Stops collecting systems
    /// </summary>
    /// <returns>false if not collecting systems.</returns>
    public bool StopCollectingSystems()
    {
        bool retval = false;

        if (_collectingSystems)
        {
            // Ends collection by clearing the mode; the collected route file stays on disk.
            fsdroute.RouteMode = JSON.FSDRouteMode.None;
            SaveFile();
            _collectingSystems = false;
            _core.UpdateParentDetails(string.Empty, string.Empty, string.Empty, CurrentMode, 0, string.Empty);
            retval = true;
        }

        return retval;
    }

    /// <summary>
    /// Starts a boxel survey
    /// </summary>
    /// <param name="theFilename">Boxel survey filename </param>
    public async Task<bool> StartBoxelSurvey(string theFilename)
    {
        // The helper file is saved before the survey is read, so a failed read writes None back
        // through ReadBoxelSurvey's error path.
        fsdroute.Filename = theFilename;
        fsdroute.RouteMode = JSON.FSDRouteMode.BoxelSurvey;
        SaveFile();
        bool retval = ReadBoxelSurvey();
        _core.UpdateParentDetails(string.Empty, string.Empty, string.Empty, CurrentMode, 0, string.Empty);

        // set this is retval is true.
        if (retval)
        {
            // Armed at the start so the first arrival in the boxel sends it.
            if (_boxelSurvey.SendToVoxStellar == true)
            {
                _boxelSurvey.VoxStellarFlag = true;
            }
        }

        return retval;
    }

    /// <summary>
    /// Saves the current boxel, to write out any unsaved changes to file.
    /// </summary>
    public void SaveBoxelFile()
    {
        try
        {
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.WriteIndented = true;
            // Get-only properties are left out of the file.
            options.IgnoreReadOnlyProperties = true;
            string output = JsonSerializer.Serialize(_boxelSurvey, options);

            // Write errors are only logged; _active is unchanged, unlike in SaveFile.
            File.WriteAllText(fsdroute.Filename, output);
        }
        catch (Exception e)
        {
            _log.WriteLog("Error writing " + fsdroute.Filename + ": " + e.Message, LogLevel.Error);
        }
    }

    /// <summary>
    /// Saves the current route, to write out any unsaved changes to file.
    /// </summary>
    public void SaveRoute()
    {
        try
        {
            JsonSerializerOptions options = new JsonSerializerOptions();
            options.WriteIndented = true;
            options.IgnoreReadOnlyProperties = true;
            string output = JsonSerializer.Serialize(_route, options);

            File.WriteAllText(fsdroute.Filename, output);
        }
        catch (Exception e)
        {
            _log.WriteLog("Error writing " + fsdroute.Filename + ": " + e.Message, LogLevel.Error);
        }
    }

    public async Task SubmitToVoxStellar()
    {
        string theCmdr = _core.SeenLast.CommanderName;
        // Names the boxel without the N2 suffix, because the whole boxel is what gets submitted.
        string theSystemName = sn.GetSystemName(_boxelSurvey.CurrentID64, false);
        _log.WriteLog($"Submitting boxel to VoxStellar: [{theCmdr}],[{theSystemName}]", LogLevel.Debug);

        VoxStellar vs = new VoxStellar(theCmdr, theSystemName);
        string result = await vsh.SubmitBoxel(JsonSerializer.Serialize(vs));

        _core.AddMessage("VoxStellar: " + result);
    }

    /// <summary>
    /// Saves the fsdroute file, which points to other scripts
    /// </summary>
    public void SaveFile()
    {
        try
        {
            JsonSerializerOptions options = new JsonSerializerOptions();
            // On failure this sets _active false, which stops further reading and system
            // processing.
            options.WriteIndented = false;
            options.IgnoreReadOnlyProperties = true;
            string output = JsonSerializer.Serialize(fsdroute, options);

            File.WriteAllText(_routehelperfilename, output);
        }
        catch (Exception e)
        {
            _log.WriteLog("Error writing " + _routehelperfilename + ": " + e.Message, LogLevel.Error);
            _active = false;
        }
    }

    public void ReadRoute(bool overwrite)
    {
        try
        {
            // A missing file or overwrite = true both lead to a new empty route, which replaces
            // whatever is at that path.
            if (File.Exists(fsdroute.Filename) && overwrite == false)
            {
                string jsontext;
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing.
                using (FileStream filestream = new FileStream(fsdroute.Filename, System.IO.FileMode.Open,
                           FileAccess.Read, FileShare.ReadWrite))
                {
                    using (StreamReader sr = new StreamReader(filestream))
                    {
                        jsontext = sr.ReadToEnd();
                    }
                }

                _route = JsonSerializer.Deserialize<JSON.Route>(jsontext);
                _log.WriteLog("Route " + fsdroute.Filename + " read successfully", LogLevel.Debug);
            }
            else
            {
                _route = new JSON.Route();
                _log.WriteLog("Creating/overwriting route " + fsdroute.Filename, LogLevel.Debug);
                SaveRoute();
            }
        }
        catch (Exception e)
        {
            _log.WriteLog("An error occurred reading " + fsdroute.Filename + ": " + e.Message, LogLevel.Error);
            // change mode back to none
            fsdroute.RouteMode = JSON.FSDRouteMode.None;
            SaveFile(); // write the file back out.
        }
    }

    public bool ReadBoxelSurvey()
    {
        bool retval = true;

        try
        {
            string jsontext;
            // No existence check here: a missing file throws, which sets the mode to None and
            // returns false.
            using (FileStream filestream = new FileStream(fsdroute.Filename, System.IO.FileMode.Open, FileAccess.Read,
                       FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(filestream))
                {
                    jsontext = sr.ReadToEnd();
                }
            }

            _boxelSurvey = JsonSerializer.Deserialize<JSON.BoxelSurvey>(jsontext);
            _log.WriteLog("Boxel Survey " + fsdroute.Filename + " read successfully", LogLevel.Debug);

            // convert if version==1
            if (_boxelSurvey.Version == 1)
            {
                _boxelSurvey.ConvertVersion1ToVersion2();
                _log.WriteLog("Boxel Survey " + fsdroute.Filename + " converted to Version 2", LogLevel.Debug);
                SaveBoxelFile();
            }
        }
        catch (Exception e)
        {
            _log.WriteLog("An error occurred reading " + fsdroute.Filename + ": " + e.Message, LogLevel.Error);
            // change mode back to none
            fsdroute.RouteMode = JSON.FSDRouteMode.None;
            SaveFile(); // write the file back out.
            retval = false;
        }

        return retval;
    }

    public JSON.FSDRouteMode RouteMode
    {
        get
        {
            return fsdroute.RouteMode;
        }
    }

    public string CurrentFilename
    {
        get
        {
            return fsdroute.Filename;
        }
    }

    /// <summary>
    /// Returns a string describing FSDRouteMode
    /// </summary>
    public string CurrentMode
    {
        get
        {
            // Collecting takes precedence over the route mode in the status text.
            if (_collectingSystems) return ("Collecting Waypoints");
            switch (fsdroute.RouteMode)
            {
                case JSON.FSDRouteMode.None:
                    return ("None");
                case JSON.FSDRouteMode.BoxelSurvey:
                    return ("Surveying [" + GetCurrentDestinationSystem() + "]");
                case JSON.FSDRouteMode.FollowRoute:
                    return ("Navigating [" + GetCurrentDestinationSystem() + "] (" + _route.ProgressAsString() + ")");
            }

            return "Unknown";
        }
    }
}
