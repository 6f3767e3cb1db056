#!/usr/bin/env python3
"""Stand-in for the Rapidshare file host, which can't be had here.

It serves the files of one folder for one account, on 127.0.0.1, and the client reaches it as its proxy
(Settings > Proxy: 127.0.0.1 and the port), so the client's URLs stay the real host's:
- GET .../cgi-bin/rsapi.cgi?sub=getaccountdetails&login=U&password=P: name=value lines with accountid and
  the session cookie when the account is right, an ERROR line when not;
- GET .../files/ID/NAME: with the cookie ("Cookie: enc=..."), the bytes of NAME in the folder (Range
  honoured); without it, the link's page: "downloadlink" and "size=" when the file is there. A NAME ending
  in ".rar.html" names the file without ".html";
- POST .../cgi-bin/upload.cgi (multipart: login, password, filecontent): stores the file in the folder
  and answers "link=" with its new link.

Usage: python3 rapidshare.py PORT FOLDER USERID PASSWORD [KILOBYTES_PER_SECOND]
"""
import hashlib
import os
import re
import sys
import time
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

PORT, FOLDER, USER, PASSWORD = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
RATE = int(sys.argv[5]) if len(sys.argv) > 5 else 0
COOKIE = hashlib.sha1((USER + ":" + PASSWORD).encode()).hexdigest().upper()
ACCOUNT_ID = zlib.crc32(USER.encode())


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body, content_type="text/plain", extra=()):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        for name, value in extra:
            self.send_header(name, value)
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        if url.path == "/cgi-bin/rsapi.cgi":
            if query.get("login") == [USER] and query.get("password") == [PASSWORD]:
                body = "accountid=%d\ntype=prem\ncookie=%s\n" % (ACCOUNT_ID, COOKIE)
            else:
                body = "ERROR: Login failed. Password incorrect or account not found.\n"
            return self.answer(200, body.encode())
        if not url.path.startswith("/files/"):
            return self.answer(404, b"Not found.\n")
        name = os.path.basename(unquote(url.path))
        if name.lower().endswith(".rar.html"):
            name = name[:-len(".html")]
        path = os.path.join(FOLDER, name)
        if not os.path.isfile(path):
            return self.answer(200, b"<html><body>The file could not be found.</body></html>", "text/html")
        size = os.path.getsize(path)
        if self.headers.get("Cookie") != "enc=" + COOKIE:
            page = "<html><body><pre>\nfile=%s\nsize=%d\ndownloadlink=%s\n</pre></body></html>" % (
                name, size, self.path)
            return self.answer(200, page.encode(), "text/html")
        start, end = 0, size - 1
        match = re.match(r"bytes=(\d+)-(\d*)", self.headers.get("Range", ""))
        if match:
            start = int(match.group(1))
            end = min(end, int(match.group(2))) if match.group(2) else end
        self.send_response(206 if match else 200)
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(end - start + 1))
        if match:
            self.send_header("Content-Range", "bytes %d-%d/%d" % (start, end, size))
        self.end_headers()
        with open(path, "rb") as file:
            file.seek(start)
            left = end - start + 1
            while left > 0:
                chunk = file.read(min(4096, left))
                self.wfile.write(chunk)
                left -= len(chunk)
                if RATE:
                    time.sleep(len(chunk) / 1024.0 / RATE)

    def do_POST(self):
        if urlsplit(self.path).path != "/cgi-bin/upload.cgi":
            return self.answer(404, b"Not found.\n")
        boundary = re.search(r"boundary=(\S+)", self.headers.get("Content-Type", "")).group(1).encode()
        body = self.rfile.read(int(self.headers.get("Content-Length", "0")))
        fields, file_name = {}, None
        for part in body.split(b"--" + boundary)[1:-1]:
            head, _, content = part.partition(b"\r\n\r\n")
            name = re.search(rb'name="([^"]*)"', head).group(1).decode()
            fields[name] = content[:-2]
            found = re.search(rb'filename="([^"]*)"', head)
            if found:
                file_name = os.path.basename(found.group(1).decode())
        if fields.get("login") != USER.encode() or fields.get("password") != PASSWORD.encode() or not file_name:
            return self.answer(200, b"ERROR: Login failed.\n")
        with open(os.path.join(FOLDER, file_name), "wb") as file:
            file.write(fields["filecontent"])
        link = "http://rapidshare.com/files/%d/%s" % (zlib.crc32(fields["filecontent"]), file_name)
        self.answer(200, ("link=%s\nsize=%d\n" % (link, len(fields["filecontent"]))).encode())


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
