#!/usr/bin/env python3
"""Stand-in of the game's own server, not that server: answers every GET, a proxy's included,
with the text given on its command line. Listens on 127.0.0.1 only.

    python3 stubs/server/server.py PORT TEXT
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Reply(BaseHTTPRequestHandler):
    def do_GET(self):
        body = sys.argv[2].encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


HTTPServer(("127.0.0.1", int(sys.argv[1])), Reply).serve_forever()
