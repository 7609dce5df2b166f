#!/usr/bin/env python3
"""Stands in for the sign-in web API that Common.CatapultLogin and Common.CatapultLoginAd call.

A plain stand-in on 127.0.0.1. GET /app/api/auth (email and password) and GET /app/api/Auth
(Windows user and domain) check the secret hash the way Common computes it (400 when it does not
match), look the person up in users.json beside this file, and answer
{"Url": "...?u=<id>", "Expiration": "...", "Email": "<email>"}, u=0 for an unknown person or a
wrong password. Usage: auth_server.py [PORT]; port 0 takes a free one. The port is printed first.
"""
import hashlib
import json
import os
import sys
from datetime import datetime, timedelta, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

SECRET = "YOUR_SHARED_SECRET"
FIELDS = {"/app/api/auth": ("email", "password", "deviceid", "provider"),
          "/app/api/Auth": ("user", "domain", "deviceid", "provider")}

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "users.json")) as f:
    USERS = json.load(f)


def find_user(values):
    if "email" in values:
        return next((u for u in USERS["users"] if u["email"].lower() == values["email"].lower()
                     and u["password"] == values["password"]), None)
    login = next((w for w in USERS["windows"] if w["user"].lower() == values["user"].lower()
                  and w["domain"].lower() == values["domain"].lower()), None)
    return login and next((u for u in USERS["users"] if u["email"] == login["email"]), None)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        fields = FIELDS.get(url.path)
        if fields is None:
            return self.answer(404, {"Message": "not found"})
        query = parse_qs(url.query, keep_blank_values=True)
        values = {name: query.get(name, [""])[0] for name in fields}
        unhashed = "&".join("%s=%s" % (name, values[name]) for name in fields) + "&secret=" + SECRET
        if hashlib.sha256(unhashed.encode("utf-8")).hexdigest() != query.get("secret", [""])[0]:
            return self.answer(400, {"Message": "the secret does not match"})
        user = find_user(values)
        self.answer(200, {"Url": "http://127.0.0.1:%d/app?u=%d" % (self.server.server_port, user["id"] if user else 0),
                          "Expiration": (datetime.now(timezone.utc) + timedelta(hours=8)).isoformat(),
                          "Email": user["email"] if user else ""})

    def answer(self, status, body):
        data = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8390), Handler)
    print(server.server_port, flush=True)
    server.serve_forever()
