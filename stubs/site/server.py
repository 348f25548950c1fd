#!/usr/bin/env python3
"""Stand-in for the video site and the update service, one local server for all their host names.

It answers by Host header, building every answer at request time from catalogue.json:
  gdata.youtube.com   /feeds/api/videos/{id}, /feeds/api/playlists/{id},
                      /feeds/api/users/{name or uploads id}/uploads, /feeds/api/videos?q=... (Atom;
                      lists come in pages of 25, or max-results, each linking to the next)
  (www.)youtube.com   /watch?v={id} (stream map and format list), /videoplayback (signed clips)
  i2.ytimg.com        /vi/{id}/0.jpg (480x360 cover)
  updates.example     /update.php?md5=... ("true" when it differs from the release file's md5)
Clips and covers are made with Debian's ffmpeg on first use and kept in the cache folder.
Usage: server.py [--port 80] [--release FILE] [--cache DIR]
"""
import argparse
import hashlib
import hmac
import json
import os
import subprocess
import tempfile
import threading
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, urlencode, urlsplit
from xml.sax.saxutils import escape, quoteattr

HERE = os.path.dirname(os.path.abspath(__file__))
ATOM = "http://www.w3.org/2005/Atom"
YT = "http://gdata.youtube.com/schemas/2007"

# itag: (container, size, ffmpeg output options), from the itags that src/codecs.cs accepts.
ITAGS = {
    5: ("flv", "400x240", ["-c:v", "flv", "-c:a", "libmp3lame", "-ar", "22050", "-f", "flv"]),
    34: ("flv", "640x360", ["-c:v", "libx264", "-preset", "ultrafast", "-c:a", "aac", "-f", "flv"]),
    17: ("3gp", "176x144", ["-c:v", "mpeg4", "-c:a", "aac", "-ac", "1", "-ar", "22050", "-f", "3gp"]),
    36: ("3gp", "320x240", ["-c:v", "mpeg4", "-c:a", "aac", "-ac", "1", "-ar", "22050", "-f", "3gp"]),
    18: ("mp4", "640x360", ["-c:v", "libx264", "-preset", "ultrafast", "-c:a", "aac", "-f", "mp4"]),
    22: ("mp4", "1280x720", ["-c:v", "libx264", "-preset", "ultrafast", "-c:a", "aac", "-f", "mp4"]),
    43: ("webm", "640x360", ["-c:v", "libvpx", "-deadline", "realtime", "-cpu-used", "8", "-c:a", "libvorbis", "-f", "webm"]),
    45: ("webm", "1280x720", ["-c:v", "libvpx", "-deadline", "realtime", "-cpu-used", "8", "-c:a", "libvorbis", "-f", "webm"]),
}
MIME = {"flv": "video/x-flv", "3gp": "video/3gpp", "mp4": "video/mp4", "webm": "video/webm"}
SPARAMS = "algorithm,burst,cp,expire,factor,id,ip,ipbits,itag,source,upn"
SECRET = os.urandom(16)


class Site:
    def __init__(self, catalogue, release, cache):
        with open(catalogue, encoding="utf-8") as f:
            data = json.load(f)
        self.videos = {v["id"]: v for v in data["videos"]}
        for v in self.videos.values():
            v.setdefault("formats", data["formats"])
        self.playlists = {p["id"]: p for p in data["playlists"]}
        self.users = {}
        for u in data["users"]:
            self.users[u["name"]] = self.users[u["uploads"]] = u
        self.release = release
        self.cache = cache
        self.lock = threading.Lock()
        os.makedirs(cache, exist_ok=True)

    # Media, made once with ffmpeg from a test picture and tone that differ per video.
    def source(self, video, size):
        seed = int(hashlib.md5(video["id"].encode()).hexdigest(), 16)
        duration = str(video["duration"])
        return ["-f", "lavfi", "-i", "testsrc2=size=%s:rate=25:duration=%s,hue=h=%d" % (size, duration, seed % 360),
                "-f", "lavfi", "-i", "sine=frequency=%d:duration=%s" % (220 + seed % 660, duration)]

    def make(self, name, args):
        path = os.path.join(self.cache, name)
        with self.lock:
            if not os.path.exists(path):
                part = path + ".part"
                subprocess.run(["ffmpeg", "-nostdin", "-v", "error", "-y"] + args + [part], check=True)
                os.replace(part, path)
        return path

    def clip(self, video, itag):
        container, size, options = ITAGS[itag]
        return self.make("%s-%d.%s" % (video["id"], itag, container), self.source(video, size) + ["-shortest"] + options)

    def cover(self, video):
        return self.make(video["id"] + ".jpg", self.source(video, "480x360")[:4] + ["-frames:v", "1", "-f", "mjpeg"])

    # Atom feeds
    def entry(self, video, root=False):
        ns = " xmlns=%s xmlns:yt=%s" % (quoteattr(ATOM), quoteattr(YT)) if root else ""
        link = "http://www.youtube.com/watch?v=%s&feature=youtube_gdata" % video["id"]
        return ("<entry%s><id>http://gdata.youtube.com/feeds/api/videos/%s</id>"
                "<title type='text'>%s</title><link rel='alternate' type='text/html' href=%s/>"
                "<author><name>%s</name></author><yt:duration seconds='%d'/></entry>") % (
            ns, video["id"], escape(video["title"]), quoteattr(link), escape(video["author"]), video["duration"])

    # One page of a feed: max-results entries (25 unless asked) from start-index, with a "next"
    # link to the following page while entries remain.
    def feed(self, title, videos, path, query):
        start = int(query.get("start-index", ["1"])[0])
        count = int(query.get("max-results", ["25"])[0])
        rest = dict(query, **{"start-index": [str(start + count)], "max-results": [str(count)]})
        more = ("<link rel='next' type='application/atom+xml' href=%s/>" % quoteattr(
            "http://gdata.youtube.com%s?%s" % (path, urlencode(rest, doseq=True)))) if start - 1 + count < len(videos) else ""
        return ("<?xml version='1.0' encoding='UTF-8'?><feed xmlns=%s xmlns:yt=%s><title>%s</title>%s%s</feed>" % (
            quoteattr(ATOM), quoteattr(YT), escape(title), more, "".join(self.entry(v) for v in videos[start - 1:start - 1 + count])))

    def search(self, path, query):
        words = query.get("q", [""])[0].lower().split()
        found = [v for v in self.videos.values() if words and all(w in (v["title"] + " " + v["author"]).lower() for w in words)]
        return self.feed("Search results", found, path, query)

    def gdata(self, path, query):
        parts = path.strip("/").split("/")
        if parts[:2] != ["feeds", "api"] or len(parts) < 3:
            return None
        kind, rest = parts[2], parts[3:]
        if kind == "videos" and not rest:
            return self.search(path, query)
        if kind == "videos" and len(rest) == 1 and rest[0] in self.videos:
            return "<?xml version='1.0' encoding='UTF-8'?>" + self.entry(self.videos[rest[0]], True)
        if kind == "playlists" and len(rest) == 1 and rest[0] in self.playlists:
            p = self.playlists[rest[0]]
            return self.feed(p["title"], [self.videos[i] for i in p["videos"]], path, query)
        if kind == "users" and len(rest) == 2 and rest[1] == "uploads" and rest[0] in self.users:
            u = self.users[rest[0]]
            return self.feed("Uploads by " + u["name"], [self.videos[i] for i in u["videos"]], path, query)
        return None

    # Watch page and signed clips
    def sign(self, video_id, itag, expire):
        return hmac.new(SECRET, ("%s/%s/%s" % (video_id, itag, expire)).encode(), hashlib.sha1).hexdigest().upper()

    def watch(self, host, video):
        if not video["formats"]:
            return "<html><body><p>This video is unavailable.</p></body></html>"
        expire = str(int(time.time()) + 6 * 3600)
        entries = []
        for itag in video["formats"]:
            url = ("http://%s/videoplayback?cp=U0hTR1FU&expire=%s&id=%s&ip=127.0.0.1&upn=%s&sparams=%s"
                   % (host, expire, video["id"], video["id"][::-1], quote(SPARAMS, safe="")))
            entries.append("url=%s&sig=%s&itag=%d" % (url, self.sign(video["id"], itag, expire), itag))
        fmt_list = ",".join("%d/%s/9/0/115" % (i, ITAGS[i][1]) for i in video["formats"])
        stream_map = quote(quote(",".join(entries), safe=""), safe="")
        return ("<html><head><title>%s</title></head><body><script>var swfArgs = \"video_id=%s\\u0026fmt_list=%s"
                "\\u0026url_encoded_fmt_stream_map=%s\\u0026title=\";</script></body></html>") % (
            escape(video["title"]), video["id"], quote(fmt_list, safe=""), stream_map)

    def videoplayback(self, query):
        one = {k: v[0] for k, v in query.items()}
        video = self.videos.get(one.get("id"))
        try:
            itag = int(one.get("itag", ""))
        except ValueError:
            return 404, None
        if video is None or itag not in video["formats"]:
            return 404, None
        if not hmac.compare_digest(one.get("signature", ""), self.sign(video["id"], itag, one.get("expire", ""))):
            return 403, None
        return 200, (self.clip(video, itag), MIME[ITAGS[itag][0]])

    def update(self, query):
        try:
            with open(self.release, "rb") as f:
                current = hashlib.md5(f.read()).hexdigest()
        except OSError:
            current = ""
        return "true" if query.get("md5", [""])[0].lower() != current else "false"


class Handler(BaseHTTPRequestHandler):
    site = None

    def log_message(self, *args):
        pass

    def do_HEAD(self):
        self.answer(False)

    def do_GET(self):
        self.answer(True)

    def answer(self, body):
        host = (self.headers.get("Host") or "").split(":")[0].lower()
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        status, content, mime = 404, None, "text/plain"
        if host == "gdata.youtube.com":
            text = self.site.gdata(url.path, query)
            if text is not None:
                status, content, mime = 200, text.encode("utf-8"), "application/atom+xml; charset=UTF-8"
        elif host in ("youtube.com", "www.youtube.com"):
            if url.path == "/watch" and query.get("v", [""])[0] in self.site.videos:
                video = self.site.videos[query["v"][0]]
                status, content, mime = 200, self.site.watch(host, video).encode("utf-8"), "text/html; charset=utf-8"
            elif url.path == "/videoplayback":
                status, found = self.site.videoplayback(query)
                if found:
                    return self.send_file(found[0], found[1], body)
        elif host == "i2.ytimg.com":
            parts = url.path.strip("/").split("/")
            if len(parts) == 3 and parts[0] == "vi" and parts[2] == "0.jpg" and parts[1] in self.site.videos:
                return self.send_file(self.site.cover(self.site.videos[parts[1]]), "image/jpeg", body)
        elif host == "updates.example" and url.path == "/update.php":
            status, content = 200, self.site.update(query).encode()
        if content is None:
            content = b"Not Found" if status == 404 else b"Forbidden"
        self.send_response(status)
        self.send_header("Content-Type", mime)
        self.send_header("Content-Length", str(len(content)))
        self.end_headers()
        if body:
            self.wfile.write(content)

    def send_file(self, path, mime, body):
        self.send_response(200)
        self.send_header("Content-Type", mime)
        self.send_header("Content-Length", str(os.path.getsize(path)))
        self.end_headers()
        if body:
            with open(path, "rb") as f:
                self.wfile.write(f.read())


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=80)
    parser.add_argument("--release", default=os.path.join(HERE, "..", "..", "src", "bin", "Debug", "net48", "Fenvivan.exe"))
    parser.add_argument("--cache", default=os.path.join(tempfile.gettempdir(), "fenvivan-site-cache"))
    args = parser.parse_args()
    Handler.site = Site(os.path.join(HERE, "catalogue.json"), args.release, args.cache)
    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
