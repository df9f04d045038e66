#!/usr/bin/env bash
# Starts (start) or stops (stop) the two server stand-ins with fresh data under .run/:
# the WebDAV server (Debian's rclone) and the services server (stubs/Services).
# Their addresses are the app's settings: appWSPublicPath and appWSPrivatePath in its strings.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
run="$top/.run"
strings="$top/CloudStorage_Android/Resources/values/strings.xml"
port_of() { sed -nE "s|.*name=\"$1\"[^>]*>[^<]*:([0-9]+).*|\1|p" "$strings"; }

stop() {
  for p in webdav services; do
    [ -f "$run/$p.pid" ] && kill "$(cat "$run/$p.pid")" 2>/dev/null || true
    rm -f "$run/$p.pid"
  done
}

wait_port() {
  for _ in $(seq 1 100); do
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
    sleep 0.2
  done
  echo "server on port $1 did not start" >&2; return 1
}

start() {
  stop
  command -v rclone >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq rclone >/dev/null; }
  rm -rf "$run"; mkdir -p "$run"
  cp -r "$top/stubs/data/storage" "$run/storage"
  : > "$run/htpasswd"
  grep -v '^#' "$top/stubs/data/users.txt" | while IFS=';' read -r mail pass _; do
    [ -n "$mail" ] && echo "$mail:$(openssl passwd -apr1 "$pass")" >> "$run/htpasswd"
  done
  webdav=$(port_of appWSPublicPath); services=$(port_of appWSPrivatePath)
  rclone serve webdav "$run/storage" --addr "127.0.0.1:$webdav" --htpasswd "$run/htpasswd" --dir-cache-time 0s \
    >"$run/webdav.log" 2>&1 & echo $! > "$run/webdav.pid"
  dotnet "$top/stubs/Services/bin/Debug/net10.0/Services.dll" --port "$services" \
    --users "$top/stubs/data/users.txt" --storage "$run/storage" --strings "$strings" \
    --shares "$run/shares.txt" --outbox "$run/outbox.txt" >"$run/services.log" 2>&1 & echo $! > "$run/services.pid"
  wait_port "$webdav"; wait_port "$services"
}

case "$1" in
  start) start ;;
  stop) stop ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
