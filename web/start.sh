#!/bin/bash
# Starts the Move Out applets: Debian's fastcgi-mono-server4 serves this folder, Debian's nginx passes HTTP to it
# from 127.0.0.1:$PORT (default 8080). Prints the start page's address; Ctrl-C (or TERM) stops both.
# Settings: PORT; RUN_DIR (logs, sockets, the database; default ../.run); MOVEOUT_DATABASE (the database file);
# SKIP_BUILD=1 to use the assemblies already in bin/.
set -e
WEB="$(cd "$(dirname "$0")" && pwd)"
PORT="${PORT:-8080}"
RUN="${RUN_DIR:-$WEB/../.run}"
mkdir -p "$RUN/nginx-temp"
RUN="$(cd "$RUN" && pwd)"
if [ "$SKIP_BUILD" != "1" ]; then
	dotnet build "$WEB/../src" -nologo -v q
fi
export MOVEOUT_DATABASE="${MOVEOUT_DATABASE:-$RUN/moveout.db}"
sed -e "s#@PORT@#$PORT#g" -e "s#@RUN@#$RUN#g" -e "s#@WEB@#$WEB#g" "$WEB/nginx.conf" > "$RUN/nginx.conf"
rm -f "$RUN/fastcgi.sock"

fastcgi-mono-server4 /applications=/:"$WEB" /socket=unix:"$RUN/fastcgi.sock" /logfile="$RUN/fastcgi.log" /loglevels=Standard > "$RUN/fastcgi.out" 2>&1 &
FASTCGI=$!
trap 'kill $FASTCGI $NGINX 2>/dev/null; wait 2>/dev/null; exit 0' INT TERM EXIT
for i in $(seq 1 100); do [ -S "$RUN/fastcgi.sock" ] && break; sleep 0.1; done
chmod 666 "$RUN/fastcgi.sock"  # nginx's workers run as another user
nginx -c "$RUN/nginx.conf" -p "$RUN" &
NGINX=$!
for i in $(seq 1 100); do (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.1; done  # nginx listens
echo "Move Out applets: http://127.0.0.1:$PORT/Default.aspx"
wait
