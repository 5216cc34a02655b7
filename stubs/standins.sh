# Starts the stand-ins in stubs/ and the served servers the tests use, each in the background on
# 127.0.0.1, and ends them by their pids when the sourcing script exits. Source it from bash, then
# call the start_* functions that are needed.

work=$(mktemp -d)
pids=()
stop_standins() { kill "${pids[@]}" 2>/dev/null || true; rm -rf "$work"; }
trap stop_standins EXIT

wait_port() {
    for _ in $(seq 1 100); do
        (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "nothing listens on port $1" >&2
    return 1
}

# SQL Server stand-in
start_sqlserver() {
    export TALRARIO_SQLSERVER="127.0.0.1,14330"
    python3 stubs/tds_sqlite_server.py 14330 "$work/sql" > "$work/sql.log" 2>&1 & pids+=($!)
    wait_port 14330
}

# Host service stand-in, with the Cityworks stand-in on its own port
start_host() {
    dotnet build stubs/StandIns
    export TALRARIO_HOST_LOGS="$work/host-logs"
    export TALRARIO_CITYWORKS="http://127.0.0.1:8102"
    mono stubs/StandIns/bin/Debug/net48/StandIns.exe "$TALRARIO_HOST_LOGS" 8102 > "$work/host.log" 2>&1 & pids+=($!)
    wait_port 8101
    wait_port 8102
}

# SMTP: Debian's aiosmtpd, keeping each message in a maildir
start_smtp() {
    export TALRARIO_SMTP_PORT=8025 TALRARIO_MAILDIR="$work/maildir"
    /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:8025 -c aiosmtpd.handlers.Mailbox "$TALRARIO_MAILDIR" > "$work/smtp.log" 2>&1 & pids+=($!)
    wait_port 8025
}

# S3: moto_server, which comes with the machine's Python
start_s3() {
    local moto
    moto=$( (ls "$HOME"/.pyenv/versions/*/bin/moto_server 2>/dev/null || command -v moto_server) | head -n 1)
    export AWS_ENDPOINT_URL_S3="http://127.0.0.1:5000"
    "$moto" -H 127.0.0.1 -p 5000 > "$work/moto.log" 2>&1 & pids+=($!)
    wait_port 5000
}
