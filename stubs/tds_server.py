# SQL Server stand-in: a small TDS 7.4 listener for the site's System.Data.SqlClient.
# It answers pre-login (no encryption) and login, takes RPC calls of stored procedures and hands
# each one on to the PostgreSQL function of the same name (db/), with the values as parameters.
# Every function returns refcursors; each one comes back as one result set, in order.
# A PostgreSQL error goes back as an SQL error. It holds no project logic.
# Usage: python3 tds_server.py PORT "postgres connection string"
import re
import socketserver
import struct
import sys

import psycopg2

NAME = re.compile(r'^[A-Za-z_][A-Za-z0-9_]*$')
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])


def ucs2(s):
    return s.encode('utf-16-le')


def b_varchar(s):
    return bytes([len(s)]) + ucs2(s)


def us_varchar(s):
    return struct.pack('<H', len(s)) + ucs2(s)


def done(token, status, count=0):
    return struct.pack('<BHHQ', token, status, 0, count)


class Reader:
    def __init__(self, data):
        self.data, self.pos = data, 0

    def take(self, n):
        out = self.data[self.pos:self.pos + n]
        self.pos += n
        return out

    def u8(self):
        return self.take(1)[0]

    def u16(self):
        return struct.unpack('<H', self.take(2))[0]

    def u32(self):
        return struct.unpack('<I', self.take(4))[0]

    def text(self, chars):
        return self.take(chars * 2).decode('utf-16-le')

    def plp(self):
        total = struct.unpack('<Q', self.take(8))[0]
        if total == 0xFFFFFFFFFFFFFFFF:
            return None
        out = b''
        while True:
            n = self.u32()
            if n == 0:
                return out
            out += self.take(n)

    def param_value(self):
        """Reads TYPE_INFO and the value of one RPC parameter (the site sends ints and strings)."""
        t = self.u8()
        if t == 0x26:  # INTN
            self.u8()
            raw = self.take(self.u8())
            return str(int.from_bytes(raw, 'little', signed=True)) if raw else None
        if t == 0xE7:  # NVARCHAR
            maxlen = self.u16()
            self.take(5)
            raw = self.plp() if maxlen == 0xFFFF else self.take_short()
            return None if raw is None else raw.decode('utf-16-le')
        raise ValueError('parameter type 0x%02x is not supported' % t)

    def take_short(self):
        n = self.u16()
        return None if n == 0xFFFF else self.take(n)


def column(name, oid):
    """COLMETADATA entry and a value encoder for a PostgreSQL column type."""
    head = struct.pack('<IH', 0, 0x0009)  # user type, flags: nullable, updateable unknown
    if oid in (21, 23):
        return head + bytes([0x26, 4]) + b_varchar(name), \
            lambda v: b'\x00' if v is None else b'\x04' + struct.pack('<i', v)
    if oid == 16:
        return head + bytes([0x68, 1]) + b_varchar(name), \
            lambda v: b'\x00' if v is None else b'\x01' + bytes([1 if v else 0])
    if oid in (700, 701, 1700):
        return head + bytes([0x6D, 8]) + b_varchar(name), \
            lambda v: b'\x00' if v is None else b'\x08' + struct.pack('<d', float(v))

    def text(v):
        if v is None:
            return b'\xff' * 8
        data = ucs2(str(v))
        return struct.pack('<Q', len(data)) + (struct.pack('<I', len(data)) + data if data else b'') + b'\x00' * 4
    return head + bytes([0xE7]) + b'\xff\xff' + COLLATION + b_varchar(name), text


class Handler(socketserver.BaseRequestHandler):
    def read_message(self):
        data, kind = b'', None
        while True:
            head = self.recv_exact(8)
            if head is None:
                return None, None
            kind, status, length = head[0], head[1], struct.unpack('>H', head[2:4])[0]
            data += self.recv_exact(length - 8) or b''
            if status & 0x01:
                return kind, data

    def recv_exact(self, n):
        out = b''
        while len(out) < n:
            chunk = self.request.recv(n - len(out))
            if not chunk:
                return None
            out += chunk
        return out

    def send(self, kind, payload):
        size = 4088
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b'']
        for i, chunk in enumerate(chunks):
            last = i == len(chunks) - 1
            self.request.sendall(struct.pack('>BBHHBB', kind, 1 if last else 0, len(chunk) + 8, 0, (i + 1) % 256, 0) + chunk)

    def handle(self):
        db = None
        try:
            while True:
                kind, data = self.read_message()
                if kind is None:
                    return
                if kind == 0x12:  # PRELOGIN: version, encryption not supported, instance, thread, MARS off
                    opts = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
                    offset, head, body = 5 * len(opts) + 1, b'', b''
                    for tag, value in opts:
                        head += struct.pack('>BHH', tag, offset + len(body), len(value))
                        body += value
                    self.send(0x04, head + b'\xff' + body)
                elif kind == 0x10:  # LOGIN7
                    db = psycopg2.connect(self.server.dsn)
                    env = struct.pack('<BB', 7, 5) + COLLATION + b'\x00'
                    ack = b'\x01' + bytes([0x74, 0, 0, 0x04]) + b_varchar('Program SQL stand-in') + bytes([15, 0, 0x07, 0xD0])
                    self.send(0x04, b'\xe3' + struct.pack('<H', len(env)) + env
                              + b'\xad' + struct.pack('<H', len(ack)) + ack + done(0xFD, 0))
                elif kind == 0x03:
                    self.send(0x04, self.rpc(db, data))
                elif kind == 0x06:  # attention
                    self.send(0x04, done(0xFD, 0x20))
                else:
                    self.send(0x04, self.error('Only stored procedure calls are served here.') + done(0xFD, 0x02))
        except (ConnectionError, OSError):
            pass
        finally:
            if db is not None:
                db.close()

    def error(self, message):
        body = struct.pack('<iBB', 50000, 1, 16) + us_varchar(message[:4000]) + b_varchar('stand-in') + b_varchar('') + struct.pack('<i', 1)
        return b'\xaa' + struct.pack('<H', len(body)) + body

    def rpc(self, db, data):
        r = Reader(data)
        r.take(r.u32() - 4)  # ALL_HEADERS
        n = r.u16()
        if n == 0xFFFF:
            return self.error('Procedure ids are not supported.') + done(0xFE, 0x02)
        proc = r.text(n).split('.')[-1].strip('[]')
        r.u16()
        names, values = [], []
        while r.pos < len(r.data):
            name = r.text(r.u8()).lstrip('@')
            r.u8()
            names.append(name)
            values.append(r.param_value())
        if not NAME.match(proc) or not all(NAME.match(x) for x in names):
            return self.error('Bad procedure or parameter name.') + done(0xFE, 0x02)
        sql = 'SELECT * FROM %s(%s)' % (proc.lower(), ', '.join('"%s" => %%s' % x.lower() for x in names))
        out = b''
        try:
            with db:
                cur = db.cursor()
                cur.execute(sql, values)
                for (portal,) in cur.fetchall():
                    rc = db.cursor()
                    rc.execute('FETCH ALL FROM "%s"' % portal.replace('"', '""'))
                    rows = rc.fetchall()
                    cols = [column(d.name, d.type_code) for d in rc.description]
                    out += b'\x81' + struct.pack('<H', len(cols)) + b''.join(c[0] for c in cols)
                    for row in rows:
                        out += b'\xd1' + b''.join(c[1](v) for c, v in zip(cols, row))
                    out += done(0xFF, 0x11, len(rows))
            return out + b'\x79' + struct.pack('<i', 0) + done(0xFE, 0)
        except psycopg2.Error as e:
            msg = (e.diag.message_primary or str(e)) if e.diag else str(e)
            return self.error(msg) + b'\x79' + struct.pack('<i', -6) + done(0xFE, 0x02)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == '__main__':
    server = Server(('127.0.0.1', int(sys.argv[1])), Handler)
    server.dsn = sys.argv[2]
    server.serve_forever()
