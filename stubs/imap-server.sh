#!/usr/bin/env bash
# Stand-in for AOL's IMAP server: starts (or stops) Debian's Dovecot on 127.0.0.1 with an empty INBOX
# for one user, or with the messages of stubs/samples/ in it. Usage: bash stubs/imap-server.sh start [samples]|stop
# IMAP_PORT (10143), IMAP_USER (alice), IMAP_PASSWORD (secret) and IMAP_DIR (/tmp/mailboxdownloader-imap) change it.
set -e
here=$(cd "$(dirname "$0")" && pwd)
base=${IMAP_DIR:-/tmp/mailboxdownloader-imap}
port=${IMAP_PORT:-10143}

stop() {
    if [ -f "$base/run/master.pid" ]; then
        kill "$(cat "$base/run/master.pid")" 2>/dev/null || true
        while [ -f "$base/run/master.pid" ] && kill -0 "$(cat "$base/run/master.pid")" 2>/dev/null; do sleep 0.2; done
    fi
}

case "$1" in
    start)
        stop
        rm -rf "$base"
        mkdir -p "$base/run" "$base/state" "$base/mail"
        echo "${IMAP_USER:-alice}:{PLAIN}${IMAP_PASSWORD:-secret}" > "$base/users"
        if [ "${2:-}" = samples ]; then
            mkdir -p "$base/mail/${IMAP_USER:-alice}/new" "$base/mail/${IMAP_USER:-alice}/cur" "$base/mail/${IMAP_USER:-alice}/tmp"
            cp "$here"/samples/*.eml "$base/mail/${IMAP_USER:-alice}/new/"
        fi
        chown -R dovecot:dovecot "$base/mail"
        sed -e "s|@BASE@|$base|g" -e "s|@PORT@|$port|g" "$here/dovecot.conf" > "$base/dovecot.conf"
        dovecot -c "$base/dovecot.conf"
        for i in $(seq 50); do
            (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && { echo "IMAP stand-in on 127.0.0.1:$port"; exit 0; }
            sleep 0.2
        done
        echo "IMAP stand-in did not start; see $base/dovecot.log" >&2
        exit 1
        ;;
    stop)
        stop
        ;;
    *)
        echo "usage: $0 start [samples]|stop" >&2
        exit 2
        ;;
esac
