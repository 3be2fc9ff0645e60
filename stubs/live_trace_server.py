#!/usr/bin/env python3
"""Stand-in for the traced system's live trace service, which can't be had.

It serves a trace text file (stubs/TRACE_FORMAT.md; stubs/sample.trace unless --trace names
another) to the live capture of the trace library's stand-in (stubs/live_capture.c), paced by the
trace's own timestamps (--speed times as fast) so that a live view fills while the user watches.
It listens on 127.0.0.1 and the port given (0: a free one, printed), one port for all of:

  GET /trace?flags=N     the trace as text over HTTP, one event a line, until the file ends
                         (--hold: until the client closes); flags are the capture flags, without
                         bit 1 (high volume) the RTP packets are left out
  GET <any> + Upgrade    the same over a websocket, one text frame a line (ws://127.0.0.1:PORT/trace)
  TLS on the same port   for wss:// (and https), with --cert/--key or a certificate made for the run
  POST /terminate        body: a terminate identifier; 200 when the trace holds it
                         (csControlTerminateIdentifier of a CS_CONTROL_TERMINATE stream), else 404
  GET /access            an access file for this service: address=127.0.0.1 and port

It prints what it does on standard output, a line each: "listening 127.0.0.1:PORT" first, then
"connected", "closed" and "terminate <identifier>: terminated|unknown".
"""

import argparse
import base64
import hashlib
import os
import re
import select
import socket
import socketserver
import ssl
import subprocess
import sys
import tempfile
import threading
import time
import urllib.parse

WEBSOCKET_GUID = "258EAFA5-E914-47DA-95C5-C0AB0DC85B11"
HIGH_VOLUME = 0x0001
RTP_PACKET_STREAMS = ("RTP_RECEIVE_STREAM", "RTP_SEND_STREAM")
VALUE = r'("(?:[^"\\]|\\.)*"|\S*)'

print_lock = threading.Lock()


def say(text):
    with print_lock:
        print(text, flush=True)


def field(line, key):
    """The value of key=value in a trace line, unquoted, or None."""
    m = re.search(r"(?:^|\s)" + re.escape(key) + "=" + VALUE, line)
    if not m:
        return None
    value = m.group(1)
    if value.startswith('"'):
        value = re.sub(r"\\(.)", r"\1", value[1:-1])
    return value


class Trace:
    """The trace file's lines, and the terminate identifiers that it holds."""

    def __init__(self, path):
        with open(path, encoding="utf-8") as f:
            self.lines = [line.rstrip("\r\n") for line in f]
        self.terminate_ids = set()
        for line in self.lines:
            if line.startswith("StreamProperty ") and field(line, "PropertyName") == "csControlTerminateIdentifier":
                self.terminate_ids.add(field(line, "Value"))

    def events(self, flags):
        """The lines to send with the time (seconds from the first) at which each is due."""
        ticks_per_second, first, names = 1000.0, None, {}
        for line in self.lines:
            if not line.strip() or line.startswith("#"):
                continue
            name = line.split(" ", 1)[0]
            if name == "TraceHeaderInfo":
                ticks_per_second = int(field(line, "TicksPerDay") or 86400000) / 86400.0
                if not flags & HIGH_VOLUME:
                    line = re.sub(r"\sHighVolumeFlag=\S*", "", line) + " HighVolumeFlag=Excluded"
            elif name == "StreamBegin":
                names[field(line, "ID")] = field(line, "Name")
            elif name == "StreamMessage" and not flags & HIGH_VOLUME:
                if names.get(field(line, "ID")) in RTP_PACKET_STREAMS and field(line, "Data"):
                    continue
            timestamp = field(line, "Timestamp")
            due = 0.0
            if timestamp is not None:
                first = int(timestamp) if first is None else first
                due = max(0, int(timestamp) - first) / ticks_per_second
            yield due, line


class Handler(socketserver.BaseRequestHandler):
    def handle(self):
        sock = self.request
        try:
            first = sock.recv(1, socket.MSG_PEEK)
            if first[:1] == b"\x16" and self.server.tls:
                sock = self.server.tls.wrap_socket(sock, server_side=True)
            self.sock = sock
            self.reader = sock.makefile("rb")
            request = self.reader.readline().decode("latin-1").split()
            headers = {}
            while True:
                line = self.reader.readline().decode("latin-1").strip()
                if not line:
                    break
                key, _, value = line.partition(":")
                headers[key.strip().lower()] = value.strip()
            if len(request) < 2:
                return
            method, target = request[0], urllib.parse.urlsplit(request[1])
            if method == "POST" and target.path == "/terminate":
                self.terminate(headers)
            elif method != "GET":
                self.answer(405, "Method Not Allowed", "")
            elif target.path == "/access":
                self.answer(200, "OK", "address=127.0.0.1\nport=%d\n" % self.server.server_address[1])
            else:
                query = urllib.parse.parse_qs(target.query)
                flags = int(query.get("flags", [str(HIGH_VOLUME)])[0])
                if headers.get("upgrade", "").lower() == "websocket":
                    self.serve_websocket(headers, flags)
                else:
                    self.serve_http(flags)
        except (OSError, ssl.SSLError, ValueError):
            pass

    def answer(self, code, reason, body):
        data = body.encode("utf-8")
        self.sock.sendall(("HTTP/1.1 %d %s\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: %d\r\n"
                           "Connection: close\r\n\r\n" % (code, reason, len(data))).encode("latin-1") + data)

    def terminate(self, headers):
        identifier = self.reader.read(int(headers.get("content-length", "0"))).decode("utf-8").strip()
        known = identifier in self.server.trace.terminate_ids
        say("terminate %s: %s" % (identifier, "terminated" if known else "unknown"))
        if known:
            self.answer(200, "OK", "terminated\n")
        else:
            self.answer(404, "Not Found", "unknown identifier\n")

    def serve_http(self, flags):
        self.sock.sendall(b"HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nConnection: close\r\n\r\n")
        self.stream(flags, lambda line: self.sock.sendall(line.encode("utf-8") + b"\n"), None)

    def serve_websocket(self, headers, flags):
        accept = base64.b64encode(hashlib.sha1((headers.get("sec-websocket-key", "") + WEBSOCKET_GUID).encode()).digest())
        self.sock.sendall(b"HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n"
                          b"Sec-WebSocket-Accept: " + accept + b"\r\n\r\n")
        if self.stream(flags, lambda line: self.send_frame(1, line.encode("utf-8") + b"\n"), self.read_frame):
            self.send_frame(8, b"\x03\xe8")
            self.wait_readable(2.0)
            self.read_frame()

    def send_frame(self, opcode, payload):
        size = len(payload)
        if size < 126:
            head = bytes([0x80 | opcode, size])
        elif size < 65536:
            head = bytes([0x80 | opcode, 126]) + size.to_bytes(2, "big")
        else:
            head = bytes([0x80 | opcode, 127]) + size.to_bytes(8, "big")
        self.sock.sendall(head + payload)

    def read_frame(self):
        """Reads a frame from the client: False once it closes."""
        head = self.reader.read(2)
        if len(head) < 2:
            return False
        opcode, size = head[0] & 0x0F, head[1] & 0x7F
        if size == 126:
            size = int.from_bytes(self.reader.read(2), "big")
        elif size == 127:
            size = int.from_bytes(self.reader.read(8), "big")
        mask = self.reader.read(4) if head[1] & 0x80 else b"\0\0\0\0"
        payload = bytes(b ^ mask[i % 4] for i, b in enumerate(self.reader.read(size)))
        if opcode == 8:
            return False
        if opcode == 9:
            self.send_frame(10, payload)
        return True

    def wait_readable(self, seconds):
        if isinstance(self.sock, ssl.SSLSocket) and self.sock.pending():
            return True
        return bool(select.select([self.sock], [], [], max(0.0, seconds))[0])

    def stream(self, flags, send, read):
        """Sends the trace, paced; False when the client went away first."""
        say("connected %s:%d" % self.client_address)
        start = time.monotonic()
        alive = True
        try:
            for due, line in self.server.trace.events(flags):
                while alive:
                    left = start + due / self.server.speed - time.monotonic()
                    if left <= 0:
                        break
                    if self.wait_readable(left):
                        alive = read() if read else bool(self.sock.recv(4096))
                if not alive:
                    break
                send(line)
            while alive and self.server.hold:
                if self.wait_readable(1.0):
                    alive = read() if read else bool(self.sock.recv(4096))
        finally:
            say("closed %s:%d" % self.client_address)
        return alive


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def make_certificate(folder):
    key, cert = os.path.join(folder, "key.pem"), os.path.join(folder, "cert.pem")
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "1", "-subj", "/CN=127.0.0.1",
                    "-addext", "subjectAltName=IP:127.0.0.1", "-keyout", key, "-out", cert],
                   check=True, stdout=subprocess.DEVNULL, stderr=subprocess.DEVNULL)
    return cert, key


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    parser = argparse.ArgumentParser(description="Stand-in for the traced system's live trace service.")
    parser.add_argument("port", type=int, help="port on 127.0.0.1 (0: a free one)")
    parser.add_argument("--trace", default=os.path.join(here, "sample.trace"), help="trace text file to serve")
    parser.add_argument("--speed", type=float, default=1.0, help="how many times faster than the trace's time")
    parser.add_argument("--hold", action="store_true", help="keep a connection open after the trace until the client closes")
    parser.add_argument("--cert", help="PEM certificate for TLS (default: one made for the run with openssl)")
    parser.add_argument("--key", help="PEM private key of --cert")
    parser.add_argument("--access-file", help="write an access file for this service there")
    args = parser.parse_args()

    server = Server(("127.0.0.1", args.port), Handler)
    server.trace = Trace(args.trace)
    server.speed = args.speed if args.speed > 0 else 1.0
    server.hold = args.hold
    port = server.server_address[1]
    with tempfile.TemporaryDirectory() as folder:
        server.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        try:
            server.tls.load_cert_chain(*((args.cert, args.key) if args.cert else make_certificate(folder)))
        except (OSError, ssl.SSLError, subprocess.CalledProcessError) as e:
            say("no TLS: %s" % e)
            server.tls = None
        if args.access_file:
            with open(args.access_file, "w") as f:
                f.write("address=127.0.0.1\nport=%d\n" % port)
        say("listening 127.0.0.1:%d" % port)
        try:
            server.serve_forever()
        except KeyboardInterrupt:
            pass


if __name__ == "__main__":
    main()
