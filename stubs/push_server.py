# Stand-in for the push service, which can't be reached here: takes POST /api/push on 127.0.0.1:PORT,
# prints each push it delivers, and refuses one with a missing or empty field. Usage: push_server.py PORT
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

NAMES = ("code", "uuid", "secret_key", "body")


class Push(BaseHTTPRequestHandler):
    def do_POST(self):
        form = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8"))
        values = [form.get(name, [""])[0] for name in NAMES]
        status = 404 if self.path != "/api/push" else 200 if all(values) else 400
        if status == 200:
            print(" ".join(n + "=" + v for n, v in zip(NAMES, values)), flush=True)
        self.send_response(status)
        self.send_header("Content-Length", "0")
        self.end_headers()


HTTPServer(("127.0.0.1", int(sys.argv[1])), Push).serve_forever()
