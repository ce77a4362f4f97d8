/*
 * Routes each line of the game's journal to the Core member for its event, keyed on the "event"
 * field. Every line is parsed first as a bare JournalEvent to find its name, then parsed again as
 * its own event type. A single live flag, read once per line from Core, decides whether side
 * effects tied to the running game happen: route capture, EDSM look-ups, reading NavRoute.json and
 * screenshot timing. State is shared through Core (current system, commander, ship, last targeted
 * and last plotted system) and through _lastEDSMSystemMessage. LookupTargetInEDSM fills that
 * message and SendLastEDSMSystemMessage shows it later. Errors are logged per line, so one bad
 * line never stops the ones after it.
 */
using System.Text.Json;
using EDJPLib;
using EDJPLib.EDSM;
using EDJPLib.JSON;

namespace EliteDangerousJournalProcessor
{
    /// <summary>
    /// Hands each journal line to the Core member its event belongs to. Events that only make
    /// sense while the game is being followed (route capture, EDSM look-ups, NavRoute.json) are
    /// acted on only once Core is processing and up to date; the rest are replayed in catch-up too.
    /// </summary>
    public class JournalEventHandler
    {
        private Core _core;
        private JSON.Config _cfg;
        private Log _log;
        private EDSMHelper _edsmHelper;
        /// <summary>
        /// The EDSM result for the last targeted system, shown when the FSD starts charging.
        /// </summary>
        private string _lastEDSMSystemMessage;

        /// <summary>
        /// Core and config are held, not copied. Later changes to them are seen by every event that
        /// follows.
        /// </summary>
        public JournalEventHandler(Core theCore, JSON.Config theCfg)
        {
            _core = theCore;
            _cfg = theCfg;
            _log = new Log(Globals.LogLocation, "EDJP", "JournalEventHandler", Globals.LogIncludeTimestampInFilename, true, Globals.DefaultLogLevel);
            // The EDSM helper shares this handler's log, so failed look-ups are written alongside
            // journal errors.
            _edsmHelper = new EDSMHelper(_core.Version, _log);
            // An empty message means there is nothing to show when the FSD charges.
            _lastEDSMSystemMessage = string.Empty;
        }

        /// <summary>
        /// Processes one journal line. Never throws.
        /// </summary>
        /// <returns>true only for a Fileheader of a beta game, whose journal is then skipped.</returns>
        public async Task<bool> ProcessLine(string theLine)
        {
            try
            {
                // A line whose event is missing or not handled falls through the switch and
                // returns false. Text that is not JSON throws, and the catch below logs it.
                string? eventName = JsonSerializer.Deserialize<JournalEvent>(theLine)?.Event;
                // The flag is read once, so every step for this line sees the same live or
                // catch-up state.
                bool live = _core.IsProcessingAndUpToDate;

                switch (eventName)
                {
                    case "Fileheader":
                        var header = JsonSerializer.Deserialize<JournalFileheader>(theLine)!;
                        _core.SeenLast.Build = header.Build;
                        _core.IsOdyssey = header.Odyssey;
                        // The test ignores case, so "Beta" and "BETA" also count. A missing
                        // GameVersion is never treated as beta.
                        return header.GameVersion != null && header.GameVersion.IndexOf("beta", StringComparison.OrdinalIgnoreCase) >= 0;

                    case "LoadGame":
                        var loadGame = JsonSerializer.Deserialize<JournalLoadGame>(theLine)!;
                        _core.SetCurrentCommander(loadGame.Commander, loadGame.FID);
                        break;

                    case "Loadout":
                        var loadout = JsonSerializer.Deserialize<JournalLoadout>(theLine)!;
                        _core.SetCurrentShip(loadout.Ship, loadout.ShipName, loadout.ShipIdent);
                        break;

                    case "FSDJump":
                    case "CarrierJump":
                    case "Location":
                        // All three events are read into the JournalFSDJump shape. Their shared
                        // fields are the system name, address and position.
                        var jump = JsonSerializer.Deserialize<JournalFSDJump>(theLine)!;
                        // A Location in the system already held (e.g. on loading the game) keeps
                        // the bodies scanned so far.
                        if (eventName != "Location" || jump.StarSystem != _core.CurrentSystem.System.SystemName)
                        {
                            if (live)
                            {
                                // This runs before CurrentSystem is replaced, so the coordinates
                                // go to the route destination that was just reached. It is skipped
                                // when RouteHelper is null.
                                _core.RouteHelper?.AddCoordinatesToCurrentDestination(jump.StarSystem, jump.StarPos);
                            }
                            // The old system is saved before it is replaced below. Swapping these
                            // two lines would lose that system's bodies.
                            _core.SaveCurrentSystemData(live);
                            _core.CurrentSystem = new SystemController(jump);
                            // An event without a SystemAddress is recorded with address 0.
                            _core.ProcessVisited(jump.TimeStamp, jump.SystemAddress ?? 0, jump.StarSystem, new Coords(jump.StarPos));
                            // The new system is saved at once, so it exists before any body events
                            // arrive for it.
                            _core.SaveCurrentSystem();
                        }
                        break;

                    case "FSSDiscoveryScan":
                    case "Scan":
                    case "SAAScanComplete":
                    case "SAASignalsFound":
                    case "FSSBodySignals":
                        // Body keys are made from the system name, so bodies need a named system.
                        if (!string.IsNullOrEmpty(_core.CurrentSystem.System.SystemName))
                        {
                            ProcessBodyEvent(eventName, theLine, live);
                            // Only a body event that changed the system causes a save. The flag is
                            // then cleared, so the next line does not save again for the same
                            // change.
                            if (_core.CurrentSystem.ValueHasUpdated)
                            {
                                _core.SaveCurrentSystem();
                                _core.CurrentSystem.UnsetUpdatedValueFlag();
                            }
                        }
                        break;

                    case "SellExplorationData":
                        var sell = JsonSerializer.Deserialize<JournalSellExplorationData>(theLine)!;
                        // SellExplorationData lists system names directly.
                        _core.MarkSystemsSold(sell.Systems, sell.TimeStamp);
                        break;

                    case "MultiSellExplorationData":
                        var multiSell = JsonSerializer.Deserialize<JournalMultiSellExplorationData>(theLine)!;
                        // MultiSellExplorationData holds objects, so their names are taken out.
                        // Both kinds of sale then reach MarkSystemsSold in the same form.
                        _core.MarkSystemsSold(multiSell.Discovered.Select(d => d.SystemName).ToList(), multiSell.TimeStamp);
                        break;

                    case "FSDTarget":
                        var target = JsonSerializer.Deserialize<JournalFSDTarget>(theLine)!;
                        // The last clicked system is kept during catch-up too. Only the actions
                        // below need live play.
                        _core.LastClickedSystemID64 = target.SystemAddress;
                        _core.LastClickedSystemName = target.Name;
                        if (live)
                        {
                            if (_core.NavRoutePlotterStatus == NavRoutePlotterStatus.CollectSystemsSelect)
                            {
                                // A target becomes a route destination only while the plotter is
                                // collecting by selection. A missing RemainingJumpsInRoute becomes
                                // 0, and no coordinates are given.
                                await _core.RouteHelper.AddRouteDestination(new JSON.RouteWaypoint(target.Name, target.SystemAddress, null!, target.RemainingJumpsInRoute ?? 0));
                            }
                            if (_cfg.CheckSelectedSystemInEDSM)
                            {
                                // The result is stored, not shown. SendLastEDSMSystemMessage
                                // displays it later.
                                await LookupTargetInEDSM(target);
                            }
                        }
                        break;

                    case "NavRoute":
                        if (live)
                        {
                            // NavRoute.json holds only the latest plotted route, so it matches
                            // this line only during live play.
                            await ProcessNavRoute();
                        }
                        break;

                    case "Screenshot":
                        // Live screenshots and ones found during catch-up each have their own
                        // config switch.
                        if (live ? _cfg.MoveConvertRenameScreenshot : _cfg.MoveConvertRenameScreenshotOld)
                        {
                            await ProcessScreenshot(JsonSerializer.Deserialize<JournalScreenshot>(theLine)!, live);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // The full line goes into the error log and the stack trace is logged at Debug.
                // The method then returns false, as for every event except a beta Fileheader.
                _log.WriteLog("Error processing journal line [" + theLine + "]: " + ex.Message, LogLevel.Error);
                _log.WriteLog(ex.StackTrace ?? "", LogLevel.Debug);
            }
            return false;
        }

        /// <summary>
        /// Shows the EDSM result of the last targeted system (called when the FSD starts charging).
        /// </summary>
        public void SendLastEDSMSystemMessage()
        {
            try
            {
                if (!string.IsNullOrEmpty(_lastEDSMSystemMessage))
                {
                    _core.AddMessage(_lastEDSMSystemMessage);
                }
            }
            catch (Exception ex)
            {
                _log.WriteLog("Error sending EDSM message: " + ex.Message, LogLevel.Error);
            }
        }

        private void ProcessBodyEvent(string theEvent, string theLine, bool theLive)
        {
            // The events below change the system in place, and ProcessLine then decides whether to
            // save it.
            SystemController sys = _core.CurrentSystem;
            switch (theEvent)
            {
                case "FSSDiscoveryScan":
                    sys.UpdateBodyCount(JsonSerializer.Deserialize<JournalFSSDiscoveryScan>(theLine)!);
                    break;

                case "Scan":
                    // Every Scan line is read as a star first. A non-empty StarType ends the case
                    // before the planet parse.
                    var star = JsonSerializer.Deserialize<JournalScanStar>(theLine)!;
                    if (!string.IsNullOrEmpty(star.StarType))
                    {
                        sys.AddBody(star);
                        break;
                    }
                    var planet = JsonSerializer.Deserialize<JournalScanPlanet>(theLine)!;
                    // Neither a star nor a planet: an asteroid cluster or a ring, ignored.
                    if (!string.IsNullOrEmpty(planet.PlanetClass) && sys.AddBody(planet, _core.IsOdyssey)
                        && theLive && planet.WasDiscovered != null && planet.WasMapped != null)
                    {
                        _core.AddMessage($"{planet.BodyName}: {planet.PlanetClass}, estimated {_core.ExplorationValueHandler.EstimatePlanetValue(planet):N0} Cr");
                    }
                    break;

                case "SAAScanComplete":
                    sys.UpdateBodyMapping(JsonSerializer.Deserialize<JournalSAAScanComplete>(theLine)!);
                    break;

                case "SAASignalsFound":
                    sys.UpdateBodySignals(JsonSerializer.Deserialize<JournalSAASignalsFound>(theLine)!);
                    break;

                case "FSSBodySignals":
                    var signals = JsonSerializer.Deserialize<JournalFSSBodySignals>(theLine)!;
                    // A later FSSBodySignals for the same BodyID replaces the earlier entry.
                    sys.Signals[signals.BodyID] = signals;
                    break;
            }
        }

        private async Task LookupTargetInEDSM(JournalFSDTarget theTarget)
        {
            EDSMHelperSystemStatus status = await _edsmHelper.IsSystemComplete(theTarget.SystemAddress, true);
            if (_edsmHelper.HasError)
            {
                _log.WriteLog("EDSM lookup of " + theTarget.Name + " failed: " + _edsmHelper.ErrorMessage, LogLevel.Warning);
                // A failed look-up clears the stored message, so the previous target's result is
                // never shown for this one.
                _lastEDSMSystemMessage = string.Empty;
                return;
            }
            // The result is chosen in this order: not found; found, when the advanced check is
            // off; complete; otherwise the status name. Example: with the advanced check on and a
            // status other than NotFound or Complete, the text is "<name> is in EDSM (<status>)".
            _lastEDSMSystemMessage = status.SystemStatus == EDSMSystemStatus.NotFound ? $"{theTarget.Name} is not in EDSM"
                : !_cfg.CheckSelectedSystemInEDSMAdvanced ? $"{theTarget.Name} is in EDSM"
                : status.SystemStatus == EDSMSystemStatus.Complete ? $"{theTarget.Name} is complete in EDSM"
                : $"{theTarget.Name} is in EDSM ({status.SystemStatus})";
        }

        /// <summary>
        /// NavRoute.json beside the journals holds the route just plotted; its last entry is the
        /// destination.
        /// </summary>
        private async Task ProcessNavRoute()
        {
            // Shared read, as for Status.json: the game may hold the file open.
            using var reader = new StreamReader(new FileStream(Path.Combine(_cfg.JournalPath, "NavRoute.json"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            NavRoute? route = JsonSerializer.Deserialize<NavRoute>(reader.ReadToEnd());
            if (route?.Route == null || route.Route.Length == 0)
            {
                // A missing or empty route leaves the last plotted system as it was.
                return;
            }

            NavRouteSystem last = route.Route[route.Route.Length - 1];
            _core.LastPlottedSystemID64 = last.SystemAddress;
            // A destination with no name is stored as an empty string.
            _core.LastPlottedSystemName = last.StarSystem ?? string.Empty;

            if (_core.NavRoutePlotterStatus == NavRoutePlotterStatus.CollectSystemsPlotRoute)
            {
                // The count passed is the number of entries minus one, so a five-entry route gives
                // 4. A destination without StarPos gets no coordinates.
                await _core.RouteHelper.AddRouteDestination(new JSON.RouteWaypoint(_core.LastPlottedSystemName, last.SystemAddress,
                    last.StarPos != null ? new Coords(last.StarPos) : null!, route.Route.Length - 1));
            }
        }

        private async Task ProcessScreenshot(JournalScreenshot theScreenshot, bool theLive)
        {
            // The delay applies only in live play. Screenshots found during catch-up were finished
            // long ago.
            if (theLive)
            {
                // The game may still be writing the file when the journal line appears.
                await Task.Delay(_cfg.ScreenshotScanDelay);
            }

            if (_core.EnhanceImage)
            {
                // A failed enhanced image still leaves the plain one to be saved below.
                try
                {
                    string enhanced = _core.ImageHelper.EnhancedImage(_core.CurrentSystem, theScreenshot, _core.SeenLast.CommanderName, _cfg.EnhancedImageKeepOverlay);
                    if (enhanced != string.Empty)
                    {
                        _core.AddMessage("Enhanced screenshot saved as " + enhanced);
                    }
                }
                catch (Exception ex)
                {
                    _log.WriteLog("Error making enhanced screenshot: " + ex.Message, LogLevel.Error);
                }
                // When this is set, enhancing turns off after one screenshot, whether or not the
                // enhanced image succeeded.
                if (_cfg.AutoToggleEnhancedOff)
                {
                    _core.EnhanceImage = false;
                }
            }

            // RenameAndMove deletes the source, so it runs after the enhanced image is made.
            string saved = _core.ImageHelper.RenameAndMove(theScreenshot);
            // An empty result from RenameAndMove produces no message.
            if (saved != string.Empty)
            {
                _core.AddMessage("Screenshot saved as " + saved);
            }
        }
    }
}
