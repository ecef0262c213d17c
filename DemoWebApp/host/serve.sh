#!/usr/bin/env bash
# Serves the built demo site on ADDRESS (default 127.0.0.1:8080): nginx in front, Debian's
# fastcgi-mono-server4 behind it on a unix socket. EXTRA_APPS="/vpath:/dir" adds applications
# beside the site. Runs until it is stopped (Ctrl-C, or a kill of its process id).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
site=$(dirname "$here")
listen=${1:-127.0.0.1:8080}
run=$(mktemp -d /tmp/acc-site.XXXXXX)
sed -e "s|@LISTEN@|$listen|" -e "s|@RUN@|$run|g" -e "s|@ROOT@|$site|" "$here/nginx.conf" > "$run/nginx.conf"
fastcgi-mono-server4 --applications="/:$site${EXTRA_APPS:+,$EXTRA_APPS}" --socket=unix --filename="$run/mono.sock" --nonstop > "$run/mono.log" 2>&1 &
mono_pid=$!
trap 'kill $mono_pid ${nginx_pid:-} 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
nginx -c "$run/nginx.conf" -p "$run" -g 'daemon off;' &
nginx_pid=$!
echo "Serving http://$listen/Default.aspx"
wait
