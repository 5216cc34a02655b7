#!/usr/bin/env python3
"""SQL Server stand-in: a small TDS server over SQLite, for testing the library where no SQL Server can be had.

It is not SQL Server. It speaks as much of MS-TDS (7.4, unencrypted) as the managed SqlClient of
.NET Framework and Mono needs to log in, run SQL batches and sp_executesql calls, and read their
results. Each database named at login (Initial Catalog) is one SQLite file in the data folder; any
login is accepted. SQL is handed to SQLite as it comes, but for @@IDENTITY and INT PRIMARY KEY
IDENTITY, which SQLite spells differently.

    python3 stubs/tds_sqlite_server.py PORT DATA_FOLDER
"""
import datetime
import decimal
import os
import re
import socketserver
import sqlite3
import struct
import sys
import uuid

# Packet types
SQL_BATCH, RPC, REPLY, ATTENTION, LOGIN7, PRELOGIN = 0x01, 0x03, 0x04, 0x06, 0x10, 0x12
# Token types
COLMETADATA, ROW, DONE, DONEPROC, DONEINPROC, RETURNSTATUS = 0x81, 0xD1, 0xFD, 0xFE, 0xFF, 0x79
ERROR, ENVCHANGE, LOGINACK = 0xAA, 0xE3, 0xAD
DONE_MORE, DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x01, 0x02, 0x10, 0x20
# Data types
INTN, BITN, FLTN, DATETIMN, NVARCHAR, BIGVARBINARY = 0x26, 0x68, 0x6D, 0x6F, 0xE7, 0xA5
GUIDN, DECIMALN, NUMERICN, NTEXT = 0x24, 0x6A, 0x6C, 0x63
# SQL_Latin1_General_CP1_CI_AS
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
PLP_NULL, PLP_UNKNOWN = 0xFFFFFFFFFFFFFFFF, 0xFFFFFFFFFFFFFFFE
COMMANDS = {"SELECT": 0xC1, "INSERT": 0xC3, "DELETE": 0xC4, "UPDATE": 0xC5}


def b_varchar(text):
    data = text.encode("utf-16-le")
    return bytes([len(data) // 2]) + data


def us_varchar(text):
    data = text.encode("utf-16-le")
    return struct.pack("<H", len(data) // 2) + data


def to_sqlite(sql):
    """Maps the two T-SQL spellings the library sends that SQLite lacks."""
    sql = re.sub(r"@@IDENTITY", "last_insert_rowid()", sql, flags=re.I)
    return re.sub(r" INT PRIMARY KEY IDENTITY", " INTEGER PRIMARY KEY AUTOINCREMENT", sql, flags=re.I)


def split_statements(sql):
    """Splits a batch into the statements SQLite runs one at a time."""
    statements, current = [], ""
    for part in re.split(r"(;)", sql):
        current += part
        if part == ";" and sqlite3.complete_statement(current):
            statements.append(current)
            current = ""
    if current.strip():
        statements.append(current)
    return [s for s in statements if s.strip().strip(";").strip()]


class Reader:
    """Reads the little-endian values of a request message."""

    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        chunk = self.data[self.pos:self.pos + n]
        if len(chunk) < n:
            raise ValueError("request ends early")
        self.pos += n
        return chunk

    def unpack(self, fmt):
        return struct.unpack("<" + fmt, self.take(struct.calcsize("<" + fmt)))[0]

    def skip_all_headers(self):
        self.take(self.unpack("I") - 4)

    def plp(self):
        total = self.unpack("Q")
        if total == PLP_NULL:
            return None
        data = b""
        while True:
            size = self.unpack("I")
            if size == 0:
                return data
            data += self.take(size)

    def type_info(self):
        """Reads a parameter's TYPE_INFO, returning a function that reads its value."""
        tds_type = self.unpack("B")
        if tds_type in (INTN, BITN, FLTN, DATETIMN, GUIDN):
            self.unpack("B")
            return lambda: self.fixed_value(tds_type, self.take(self.unpack("B")))
        if tds_type in (DECIMALN, NUMERICN):
            self.take(2)
            scale = self.unpack("B")
            return lambda: self.decimal_value(self.take(self.unpack("B")), scale)
        if tds_type in (NVARCHAR, BIGVARBINARY):
            max_length = self.unpack("H")
            if tds_type == NVARCHAR:
                self.take(5)

            def read():
                if max_length == 0xFFFF:
                    data = self.plp()
                else:
                    size = self.unpack("H")
                    data = None if size == 0xFFFF else self.take(size)
                return data.decode("utf-16-le") if tds_type == NVARCHAR and data is not None else data
            return read
        if tds_type == NTEXT:
            # SqlClient sends a statement longer than 4000 characters as NTEXT.
            self.take(9)

            def read_long():
                size = self.unpack("I")
                return None if size == 0xFFFFFFFF else self.take(size).decode("utf-16-le")
            return read_long
        raise ValueError("parameter type 0x%02X is not supported" % tds_type)

    @staticmethod
    def fixed_value(tds_type, data):
        if not data:
            return None
        if tds_type in (INTN, BITN):
            return int.from_bytes(data, "little", signed=True)
        if tds_type == FLTN:
            return struct.unpack("<d" if len(data) == 8 else "<f", data)[0]
        if tds_type == GUIDN:
            return str(uuid.UUID(bytes_le=data)).upper()
        days, ticks = struct.unpack("<iI", data)
        moment = datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
        return moment.isoformat(" ", "milliseconds" if moment.microsecond else "seconds")

    @staticmethod
    def decimal_value(data, scale):
        if not data:
            return None
        value = decimal.Decimal(int.from_bytes(data[1:], "little")).scaleb(-scale)
        value = value if data[0] == 1 else -value
        return int(value) if value == value.to_integral_value() else float(value)


def column_type(values):
    """Chooses a column's TDS type from the values SQLite gave back."""
    kinds = {type(v) for v in values if v is not None}
    if kinds == {int}:
        wide = any(not -2**31 <= v < 2**31 for v in values if v is not None)
        return (INTN, 8 if wide else 4)
    if kinds and kinds <= {int, float}:
        return (FLTN, 8)
    if kinds == {bytes}:
        return (BIGVARBINARY, 0xFFFF if any(len(v) > 8000 for v in values if v is not None) else 8000)
    longest = max((len(str(v)) for v in values if v is not None), default=0)
    return (NVARCHAR, 0xFFFF if longest > 4000 else 8000)


def column_metadata(names, types):
    out = bytearray([COLMETADATA]) + struct.pack("<H", len(names))
    for name, (tds_type, size) in zip(names, types):
        out += struct.pack("<IHB", 0, 0x0001, tds_type)
        if tds_type in (INTN, FLTN):
            out += bytes([size])
        else:
            out += struct.pack("<H", size) + (COLLATION if tds_type == NVARCHAR else b"")
        out += b_varchar(name)
    return out


def row(values, types):
    out = bytearray([ROW])
    for value, (tds_type, size) in zip(values, types):
        if tds_type == INTN:
            out += b"\x00" if value is None else bytes([size]) + value.to_bytes(size, "little", signed=True)
        elif tds_type == FLTN:
            out += b"\x00" if value is None else b"\x08" + struct.pack("<d", float(value))
        else:
            data = None if value is None else (value if tds_type == BIGVARBINARY else str(value).encode("utf-16-le"))
            if size != 0xFFFF:
                out += struct.pack("<H", 0xFFFF) if data is None else struct.pack("<H", len(data)) + data
            elif data is None:
                out += struct.pack("<Q", PLP_NULL)
            else:
                out += struct.pack("<QI", len(data), len(data)) + data + (struct.pack("<I", 0) if data else b"")
    return out


def done(token, status, command=0, count=0):
    return struct.pack("<BHHQ", token, status, command, count)


def error(message, number=50000):
    body = struct.pack("<iBB", number, 1, 16) + us_varchar(message) + b_varchar("tds_sqlite") + b_varchar("") + struct.pack("<i", 1)
    return bytes([ERROR]) + struct.pack("<H", len(body)) + body


class Handler(socketserver.BaseRequestHandler):
    packet_size = 4096

    def handle(self):
        self.db = None
        try:
            while True:
                message = self.read_message()
                if message is None:
                    return
                kind, data = message
                if kind == PRELOGIN:
                    self.send(self.prelogin())
                elif kind == LOGIN7:
                    self.send(self.login(data))
                elif kind == SQL_BATCH:
                    reader = Reader(data)
                    reader.skip_all_headers()
                    self.send(self.run(reader.take(len(data) - reader.pos).decode("utf-16-le"), {}, False))
                elif kind == RPC:
                    self.send(self.rpc(data))
                elif kind == ATTENTION:
                    self.send(done(DONE, DONE_ATTN))
        except (ConnectionError, OSError):
            pass
        finally:
            if self.db is not None:
                self.db.close()

    def read_message(self):
        kind, data = None, b""
        while True:
            header = self.recv_exact(8)
            if header is None:
                return None
            kind, status, length = header[0], header[1], struct.unpack(">H", header[2:4])[0]
            data += self.recv_exact(length - 8) or b""
            if status & 0x01:
                return kind, data

    def recv_exact(self, n):
        data = b""
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                return None
            data += chunk
        return data

    def send(self, payload):
        size = self.packet_size - 8
        chunks = [payload[i:i + size] for i in range(0, len(payload), size)] or [b""]
        for index, chunk in enumerate(chunks):
            last = index == len(chunks) - 1
            self.request.sendall(struct.pack(">BBHHBB", REPLY, 0x01 if last else 0x00, len(chunk) + 8, 0, index + 1, 0) + chunk)

    @staticmethod
    def prelogin():
        options = [(0x00, bytes([15, 0, 0x07, 0xD0, 0, 0])), (0x01, b"\x02"), (0x02, b"\x00"), (0x03, b"\x00" * 4), (0x04, b"\x00")]
        offset = len(options) * 5 + 1
        head, body = bytearray(), bytearray()
        for token, value in options:
            head += struct.pack(">BHH", token, offset + len(body), len(value))
            body += value
        return bytes(head) + b"\xFF" + bytes(body)

    def login(self, data):
        self.packet_size = struct.unpack("<I", data[8:12])[0] or 4096
        offset, length = struct.unpack("<HH", data[68:72])
        name = data[offset:offset + length * 2].decode("utf-16-le") or "master"
        path = os.path.join(self.server.folder, re.sub(r"[^\w.-]", "_", name) + ".db")
        self.db = sqlite3.connect(path, isolation_level=None, timeout=30, check_same_thread=False)

        def envchange(kind, new, old):
            body = bytes([kind]) + new + old
            return bytes([ENVCHANGE]) + struct.pack("<H", len(body)) + body
        ack = b"\x01" + bytes([0x74, 0, 0, 0x04]) + b_varchar("tds_sqlite") + bytes([15, 0, 0x07, 0xD0])
        return (envchange(1, b_varchar(name), b_varchar("master"))
                + envchange(7, bytes([5]) + COLLATION, b"\x00")
                + envchange(4, b_varchar(str(self.packet_size)), b_varchar("4096"))
                + bytes([LOGINACK]) + struct.pack("<H", len(ack)) + ack
                + done(DONE, 0))

    def rpc(self, data):
        reader = Reader(data)
        reader.skip_all_headers()
        name_length = reader.unpack("H")
        if name_length == 0xFFFF:
            procedure = reader.unpack("H")
        else:
            procedure = reader.take(name_length * 2).decode("utf-16-le").lower()
        reader.unpack("H")
        values = []
        try:
            while reader.pos < len(data) and data[reader.pos] not in (0x80, 0xFF):
                name = reader.take(reader.unpack("B") * 2).decode("utf-16-le")
                reader.unpack("B")
                values.append((name, reader.type_info()()))
        except ValueError as failure:
            return error(str(failure)) + done(DONEPROC, DONE_ERROR)
        if procedure not in (10, "sp_executesql"):
            return error("Only sp_executesql is supported, not %s." % procedure) + done(DONEPROC, DONE_ERROR)
        params = {name.lstrip("@"): value for name, value in values[2:]}
        return self.run(values[0][1], params, True)

    def run(self, sql, params, in_proc):
        out = bytearray()
        failed = 0
        token = DONEINPROC if in_proc else DONE
        statements = split_statements(to_sqlite(sql))
        for index, statement in enumerate(statements):
            more = DONE_MORE if in_proc or index < len(statements) - 1 else 0
            command = COMMANDS.get(statement.split(None, 1)[0].upper(), 0)
            try:
                cursor = self.db.execute(statement, params)
                rows = cursor.fetchall()
            except (sqlite3.Error, ValueError, OverflowError) as failure:
                failed = DONE_ERROR
                out += error(str(failure)) + done(token, DONE_ERROR | (DONE_MORE if in_proc else 0))
                break
            if cursor.description is not None:
                names = [d[0] for d in cursor.description]
                types = [column_type([r[i] for r in rows]) for i in range(len(names))]
                out += column_metadata(names, types)
                for values in rows:
                    out += row(values, types)
                out += done(token, more | DONE_COUNT, 0xC1, len(rows))
            elif command:
                out += done(token, more | DONE_COUNT, command, cursor.rowcount)
            else:
                out += done(token, more)
        if not statements:
            out += done(token, DONE_MORE if in_proc else 0)
        if in_proc:
            out += bytes([RETURNSTATUS]) + struct.pack("<i", 0) + done(DONEPROC, failed, 0xE0)
        return bytes(out)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    port, folder = int(sys.argv[1]), sys.argv[2]
    os.makedirs(folder, exist_ok=True)
    server = Server(("127.0.0.1", port), Handler)
    server.folder = folder
    print("SQL Server stand-in on 127.0.0.1:%d, databases in %s" % (port, folder), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
