#!/usr/bin/env python3
"""Stand-in for the outside web services the program calls, for machines that cannot reach them:
spansh.co.uk (nearest system, name search, neutron route jobs), www.edsm.net (system, bodies,
cube of systems, rate-limit headers), edastro.com (points of interest, categories, carriers),
voxstellar.com and dev.voxstellar.com (boxel submissions), companion.orerve.net (visited stars,
community goals), auth.frontierstore.net (sign-in token) and edjp.example (the program's own
service: version, ELW rarity data, ELW list check).

Requests come as <base>/<host>/<path>?<query> (ExternalHelperBase.ServiceUrl with
EDJP_SERVICES_URL=<base>). Every answer is worked out from the request and the fixture
data.json beside this file. python3 standard library only.

    python3 stubs/services/server.py --port 8765      (binds 127.0.0.1)
"""
import argparse
import datetime
import io
import json
import math
import os
import re
import secrets
import struct
import threading
import uuid
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json"), encoding="utf-8"))
SYSTEMS = DATA["systems"]
LOCK = threading.Lock()
STATE = {"edsm_calls": 0, "jobs": {}, "boxels": set(), "capi": {}}


def pos(s):
    c = s["coords"]
    return c["x"], c["y"], c["z"]


def dist(a, b):
    return math.dist(a, b)


def num(text):
    """A number as the services read it, with a dot for the decimal separator."""
    return float(text)


def find(name=None, id64=None):
    for s in SYSTEMS:
        if (name is not None and s["name"].lower() == name.strip().lower()) or (id64 is not None and s["id64"] == id64):
            return s
    return None


# ---- spansh.co.uk ------------------------------------------------------------------------------

def plot(src, dst, rng, eff, boost):
    """Route from src to dst through the fixture's neutron stars that lie within the detour the
    efficiency allows (100 = straight line only); each leg needs ceil(length / reach) jumps, where
    reach is the jump range, times boost when the leg starts at a neutron star."""
    direct = dist(pos(src), pos(dst))
    slack = max(0.0, 100.0 - eff) / 100.0
    via = [s for s in SYSTEMS if s.get("neutron") and s is not src and s is not dst
           and dist(pos(src), pos(s)) + dist(pos(s), pos(dst)) <= direct * (1 + slack)]
    path = [src] + sorted(via, key=lambda s: dist(pos(src), pos(s))) + [dst]
    jumps = []
    for i, s in enumerate(path):
        n = 0
        if i > 0:
            prev = path[i - 1]
            reach = rng * (boost if prev.get("neutron") else 1)
            n = math.ceil(dist(pos(prev), pos(s)) / reach)
        x, y, z = pos(s)
        jumps.append({"system": s["name"], "id64": s["id64"], "x": x, "y": y, "z": z, "jumps": n,
                      "neutron_star": bool(s.get("neutron"))})
    return {"source_system": src["name"], "destination_system": dst["name"], "range": rng,
            "efficiency": eff, "total_jumps": sum(j["jumps"] for j in jumps), "system_jumps": jumps}


def spansh(h, path, q):
    if path == "/api/nearest":
        p = (num(q["x"]), num(q["y"]), num(q["z"]))
        s = min(SYSTEMS, key=lambda s: dist(pos(s), p))
        x, y, z = pos(s)
        return h.reply(200, {"system": {"name": s["name"], "id64": s["id64"], "x": x, "y": y, "z": z,
                                        "distance": dist(pos(s), p)}})
    if path == "/api/systems":
        prefix = q.get("q", "").lower()
        return h.reply(200, [s["name"] for s in SYSTEMS if prefix and s["name"].lower().startswith(prefix)])
    if path == "/api/route":
        src, dst = find(q.get("from", "")), find(q.get("to", ""))
        if src is None or dst is None:
            return h.reply(400, {"error": "Could not find %s system" % ("starting" if src is None else "finishing")})
        rng = num(q.get("range", "0"))
        if rng <= 0:
            return h.reply(400, {"error": "Range must be above zero"})
        boost = 6 if q.get("supercharge_multiplier") == "6" else 4
        job = str(uuid.uuid4()).upper()
        with LOCK:
            STATE["jobs"][job] = {"polls": 0, "route": plot(src, dst, rng, num(q.get("efficiency", "60")), boost)}
        return h.reply(202, {"job": job, "status": "queued"})
    m = re.fullmatch(r"/api/results/([^/]+)", path)
    if m:
        with LOCK:
            job = STATE["jobs"].get(m.group(1))
            if job is None:
                return h.reply(404, {"error": "Job not found"})
            job["polls"] += 1
            first = job["polls"] == 1
        if first:
            return h.reply(202, {"job": m.group(1), "status": "queued"})
        return h.reply(200, {"job": m.group(1), "status": "ok", "result": job["route"]})
    return h.reply(404, {"error": "Not found"})


# ---- www.edsm.net ------------------------------------------------------------------------------

def edsm(h, path, q):
    with LOCK:
        STATE["edsm_calls"] += 1
        limit = DATA["edsm"]["rateLimit"]
        h.extra = {"X-Rate-Limit-Limit": str(limit), "X-Rate-Limit-Remaining": str(max(0, limit - STATE["edsm_calls"])),
                   "X-Rate-Limit-Reset": "3600"}
    show_id, show_coords = q.get("showId") == "1", q.get("showCoordinates") == "1"

    def brief(s, centre=None):
        out = {"name": s["name"]}
        if centre is not None:
            out["distance"] = round(dist(pos(s), centre), 2)
            out["bodyCount"] = s.get("bodyCount")
        if show_id:
            out["id64"] = s["id64"]
        if show_coords:
            out["coords"] = s["coords"]
        return out

    def wanted():
        if "systemId64" in q:
            return find(id64=int(q["systemId64"]))
        return find(q.get("systemName", "")) if "systemName" in q else None

    if path == "/api-v1/system":
        s = wanted()
        return h.reply(200, brief(s) if s else [])
    if path == "/api-system-v1/bodies":
        s = wanted()
        if s is None:
            return h.reply(200, {})
        return h.reply(200, {"id64": s["id64"], "name": s["name"], "bodyCount": s.get("bodyCount"),
                             "bodies": s.get("bodies", [])})
    if path == "/api-v1/cube-systems":
        if "systemName" in q:
            s = find(q["systemName"])
            if s is None:
                return h.reply(200, [])
            centre = pos(s)
        else:
            centre = (num(q["x"]), num(q["y"]), num(q["z"]))
        half = min(num(q.get("size", "100")), 200) / 2
        inside = [s for s in SYSTEMS if all(c - half <= v < c + half for v, c in zip(pos(s), centre))]
        return h.reply(200, [brief(s, centre) for s in inside])
    return h.reply(404, [])


# ---- edastro.com -------------------------------------------------------------------------------

def edastro(h, path, q):
    ea = DATA["edastro"]
    if path == "/gec/json/all":
        cats = {c["id"]: c["name"] for c in ea["categories"]}
        pois = []
        for i, p in enumerate(ea["pois"], 1):
            s = find(p["system"])
            pois.append({"name": p["name"], "galMapSearch": p["system"], "poiUrl": "https://edastro.com/gec/view/%d" % i,
                         "coordinates": list(pos(s)), "rating": p["rating"], "curation": p["curation"],
                         "avgStars": p["avgStars"], "votes": p["votes"], "rare": p["rare"],
                         "categoryId": p["categoryId"], "type": cats.get(p["categoryId"], "")})
        return h.reply(200, pois)
    if path == "/gec/json/categories":
        return h.reply(200, ea["categories"])
    m = re.fullmatch(r"/gec/json/carriers/(dssa|igau)", path)
    if m:
        carriers = []
        for c in ea["carriers"][m.group(1)]:
            s = find(c["system"])
            carriers.append({"name": c["name"], "system": s["name"], "coords": s["coords"], "id64": s["id64"]})
        return h.reply(200, {"carriers": carriers})
    return h.reply(404, {"error": "Not found"})


# ---- voxstellar.com, dev.voxstellar.com --------------------------------------------------------

def voxstellar(h, host, path, body):
    if path != "/api/v1/boxel/create" or h.command != "POST":
        return h.reply(404, {"message": "Not found."})
    if not h.headers.get("Authorization", "").startswith("Bearer "):
        return h.reply(401, {"message": "Unauthenticated."})
    try:
        req = json.loads(body or b"{}")
        commander, boxel = req.get("commander"), (req.get("data") or {}).get("boxel_name")
    except (ValueError, AttributeError):
        return h.reply(400, {"message": "The request is not valid JSON."})
    if not commander or not boxel:
        return h.reply(422, {"message": "The commander and data.boxel_name fields are required."})
    if not re.fullmatch(r".+ [A-Z]{2}-[A-Z] [a-h](\d+-)?", boxel):
        return h.reply(422, {"message": "The boxel name %s is not a boxel name." % boxel})
    with LOCK:
        if (host, boxel.lower()) in STATE["boxels"]:
            return h.reply(409, {"message": "Boxel %s has already been submitted." % boxel})
        STATE["boxels"].add((host, boxel.lower()))
    return h.reply(201, {"message": "Boxel %s created for CMDR %s." % (boxel, commander)})


# ---- companion.orerve.net, auth.frontierstore.net ----------------------------------------------

def visited_stars_zip():
    """A ZIP holding VisitedStarsCache.dat: five int32 (magic, version, first record offset,
    record count, record length) padded to the offset, then per fixture system uint64 id64,
    uint32 visit count, uint32 last visit in days since 2000-01-01."""
    day = (datetime.date.today() - datetime.date(2000, 1, 1)).days
    header = struct.pack("<5i", 0x7F00, 200, 48, len(SYSTEMS), 16).ljust(48, b"\0")
    records = b"".join(struct.pack("<QII", s["id64"], 1, day) for s in SYSTEMS)
    buf = io.BytesIO()
    with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
        z.writestr("VisitedStarsCache.dat", header + records)
    return buf.getvalue()


def companion(h, path):
    auth = h.headers.get("Authorization", "")
    if not auth.startswith("Bearer ") or len(auth) < 12:
        return h.reply(401, {"message": "Unauthorized"})
    if path not in ("/visitedstars", "/communitygoals"):
        return h.reply(404, {"message": "Not found"})
    with LOCK:
        calls = STATE["capi"][(auth, path)] = STATE["capi"].get((auth, path), 0) + 1
    if calls == 1:  # the file is being prepared: a short answer, the client asks again
        return h.reply(200, {"status": "pending"})
    if path == "/visitedstars":
        return h.reply(200, visited_stars_zip(), "application/zip")
    return h.reply(200, {"activeCommunityGoals": DATA["communityGoals"]})


def frontier_auth(h, path):
    if path != "/token" or h.command != "POST":
        return h.reply(404, {"message": "Not found"})
    return h.reply(200, {"access_token": secrets.token_urlsafe(32), "token_type": "Bearer", "expires_in": 14400})


# ---- edjp.example ------------------------------------------------------------------------------

def edjp(h, path, q, body):
    ed = DATA["edjp"]
    if path == "/api/version":
        return h.reply(200, {"Version": ed["betaVersion"] if q.get("beta") == "1" else ed["version"]})
    if path == "/api/elwrarity":
        return h.reply(200, ed["elwRarity"])
    if path == "/api/elwlist/check" and h.command == "POST":
        try:
            names = [str(n).upper() for n in json.loads(body or b"[]")]
        except ValueError:
            return h.reply(400, {"error": "A JSON list of system names is expected"})
        listed = set(ed["elwListSystems"])
        return h.reply(200, [n for n in dict.fromkeys(names) if n in listed])
    return h.reply(404, {"error": "Not found"})


class Handler(BaseHTTPRequestHandler):
    extra = None

    def reply(self, code, payload, ctype="application/json"):
        data = payload if isinstance(payload, bytes) else json.dumps(payload).encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        for k, v in (self.extra or {}).items():
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(data)

    def handle_any(self):
        url = urlsplit(self.path)
        host, _, rest = url.path.lstrip("/").partition("/")
        path = "/" + rest
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length) if length else b""
        try:
            if host == "spansh.co.uk":
                return spansh(self, path, q)
            if host == "www.edsm.net":
                return edsm(self, path, q)
            if host == "edastro.com":
                return edastro(self, path, q)
            if host in ("voxstellar.com", "dev.voxstellar.com"):
                return voxstellar(self, host, path, body)
            if host == "companion.orerve.net":
                return companion(self, path)
            if host == "auth.frontierstore.net":
                return frontier_auth(self, path)
            if host == "edjp.example":
                return edjp(self, path, q, body)
            return self.reply(404, {"error": "No stand-in for host " + host})
        except (KeyError, ValueError) as ex:
            return self.reply(400, {"error": "Bad request: %s" % ex})

    do_GET = do_POST = handle_any

    def log_message(self, fmt, *args):
        pass


def main():
    ap = argparse.ArgumentParser(description="Stand-in for the program's outside web services.")
    ap.add_argument("--port", type=int, default=8765)
    port = ap.parse_args().port
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("services stand-in on http://127.0.0.1:%d" % port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
