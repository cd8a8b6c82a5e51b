#!/usr/bin/env python3
"""Stand-in for the program's update server (http://updates.example/vdg/chkupdate/version.xml).

Usage: update_server.py PORT VER URL
Listens on 127.0.0.1:PORT and answers the GET for /vdg/chkupdate/version.xml, plain or sent
through it as a proxy (http_proxy=http://127.0.0.1:PORT), with <ver>VER</ver> and <url>URL</url>.
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit
from xml.sax.saxutils import escape

port, ver, url = int(sys.argv[1]), sys.argv[2], sys.argv[3]
body = ('<?xml version="1.0" encoding="utf-8"?>\n<update><ver>%s</ver><url>%s</url></update>\n'
        % (escape(ver), escape(url))).encode("utf-8")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if urlsplit(self.path).path != "/vdg/chkupdate/version.xml":
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", port), Handler).serve_forever()
