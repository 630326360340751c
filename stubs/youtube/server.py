#!/usr/bin/env python3
"""Stand-in for the YouTube servers that the program talks to (YouTube can't be reached here).

Start it as `python3 stubs/youtube/server.py PORT`. It listens on 127.0.0.1 only and answers both as an
HTTP proxy (absolute URLs in the request line, so the program's own URLs stay as they are) and directly:
  /results?...&q=K&page=N      search page in the layout that YoutubeSearcher reads, three to a page
  /get_video_info?video_id=ID  form-encoded status, title, author and url_encoded_fmt_stream_map
  /videoplayback?id=ID         the video: an MP4 of a few seconds with a tone
  /vi/ID/default.jpg           the 120x90 JPEG thumbnail
Anything else answers 404. The media are made with ffmpeg in a temporary folder at start.
"""
import html
import os
import subprocess
import sys
import tempfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlencode, urlsplit

# id, title, author, duration, views, description
CATALOG = [
    ("vid00000001", "Calm Piano Music", "Piano Hall", "0:03", "1,204 views", "Soft piano for the evening."),
    ("vid00000002", "Rock Music Live", "Stone Band", "0:03", "88,310 views", "Recorded on stage."),
    ("vid00000003", "Jazz Music Evening", "Blue Notes", "0:03", "5,002 views", "A quartet at the club."),
    ("vid00000004", "Electronic Music Set", "Synth Lab", "0:03", "47,991 views", "One hour of synths."),
    ("vid00000005", "Cooking with Anna", "Anna Cooks", "0:03", "3,120 views", "Pasta in ten minutes."),
    ("vid00000006", "City Walk Tour", "Walker", "0:03", "640 views", "Through the old town."),
]
PAGE_SIZE = 3
MEDIA = tempfile.mkdtemp(prefix="youtube-stand-in-")


def make_media():
    jobs = []
    for number, (video_id, *_rest) in enumerate(CATALOG):
        tone = "sine=frequency=%d:duration=3" % (330 + 110 * number)
        jobs.append(["ffmpeg", "-v", "error", "-y", "-f", "lavfi", "-i", "color=c=blue:s=160x120:d=3",
                     "-f", "lavfi", "-i", tone, "-c:v", "mpeg4", "-c:a", "aac", "-shortest",
                     os.path.join(MEDIA, video_id + ".mp4")])
        jobs.append(["ffmpeg", "-v", "error", "-y", "-f", "lavfi", "-i", "color=c=red:s=120x90",
                     "-frames:v", "1", os.path.join(MEDIA, video_id + ".jpg")])
    for process in [subprocess.Popen(job) for job in jobs]:
        if process.wait() != 0:
            sys.exit("ffmpeg could not make the media")


def video(video_id):
    return next((entry for entry in CATALOG if entry[0] == video_id), None)


def results_page(keyword, page):
    keyword = keyword.lower()
    found = [entry for entry in CATALOG if keyword in entry[1].lower() or keyword in entry[2].lower()]
    items = []
    for video_id, title, author, duration, views, description in found[(page - 1) * PAGE_SIZE:page * PAGE_SIZE]:
        items.append(
            '<li><div data-context-item-id="%s">'
            '<a href="/watch?v=%s">%s</a><a href="/watch?v=%s">%s</a><a href="/user/%s">%s</a>'
            '<ul class="yt-lockup-meta-info"><li>1 year ago</li><li>%s</li></ul>'
            '<div class="yt-lockup-description yt-ui-ellipsis yt-ui-ellipsis-2">%s</div>'
            '</div></li>' % (video_id, video_id, duration, video_id, html.escape(title), html.escape(author),
                              html.escape(author), views, html.escape(description)))
    return ('<html><body><div id="results"><ol><li><ol class="item-section">%s</ol></li></ol></div>'
            '</body></html>' % "".join(items))


def video_info(video_id):
    entry = video(video_id)
    if entry is None:
        return urlencode({"status": "fail", "reason": "This video is unavailable."})
    stream = urlencode({"itag": "18", "type": 'video/mp4; codecs="mp4v.20.8, mp4a.40.2"', "quality": "medium",
                        "url": "http://www.youtube.com/videoplayback?id=" + video_id})
    return urlencode({"status": "ok", "title": entry[1], "author": entry[2], "url_encoded_fmt_stream_map": stream})


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = {key: values[0] for key, values in parse_qs(url.query).items()}
        parts = url.path.strip("/").split("/")
        if url.path == "/results":
            self.answer(200, "text/html; charset=utf-8",
                        results_page(query.get("q", ""), int(query.get("page", "1"))).encode("utf-8"))
        elif url.path == "/get_video_info":
            self.answer(200, "application/x-www-form-urlencoded",
                        video_info(query.get("video_id", "")).encode("utf-8"))
        elif url.path == "/videoplayback" and video(query.get("id")):
            self.send_file(query["id"] + ".mp4", "video/mp4")
        elif len(parts) == 3 and parts[0] == "vi" and parts[2] == "default.jpg" and video(parts[1]):
            self.send_file(parts[1] + ".jpg", "image/jpeg")
        else:
            self.answer(404, "text/plain", b"Not Found")

    def send_file(self, name, content_type):
        with open(os.path.join(MEDIA, name), "rb") as media:
            self.answer(200, content_type, media.read())

    def answer(self, status, content_type, body):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    make_media()
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
