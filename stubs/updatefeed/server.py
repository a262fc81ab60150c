#!/usr/bin/env python3
"""Stand-in for BiotSavart's update feed server, the host that Program.checkForUpdatesWorker reads
(http://updates.example/feeds/BiotSavart.xml), which cannot be had here.

It answers every GET, whatever its host and path, with an appcast file: appcast.xml beside this script, or the
file given.  So it also serves as the HTTP proxy that Mono's WebClient goes through when http_proxy names it,
and the program's code is unchanged:

    python3 stubs/updatefeed/server.py 8088 &
    http_proxy=http://127.0.0.1:8088 mono src/bin/Debug/net48/BiotSavart.exe examples/coils.txt

With port 0 it takes a free port and prints it first.
"""
import http.server
import os
import sys

port = int(sys.argv[1]) if len(sys.argv) > 1 else 8088
appcast = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "appcast.xml")


class Feed(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        with open(appcast, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "application/rss+xml")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = http.server.HTTPServer(("127.0.0.1", port), Feed)
print(server.server_address[1], flush=True)
server.serve_forever()
