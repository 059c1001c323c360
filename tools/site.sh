#!/bin/sh
# Starts or stops the site: mono-fastcgi-server4 behind nginx, both on 127.0.0.1.
# Settings: PORT (nginx, default 8080), FCGI_PORT (mono, default PORT+1), RUN_DIR (pid files, logs, nginx.conf;
# default run/), MAXBLOX_DATA (folder of maxblox.db; default site/App_Data).
set -e
cd "$(dirname "$0")/.."
ROOT=$(pwd)
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}
RUN_DIR=$(mkdir -p "${RUN_DIR:-run}" && cd "${RUN_DIR:-run}" && pwd)

case "$1" in
start)
    mkdir -p "$RUN_DIR/tmp"
    cat > "$RUN_DIR/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 256; }
http {
    access_log off;
    client_body_temp_path $RUN_DIR/tmp/body;
    fastcgi_temp_path $RUN_DIR/tmp/fastcgi;
    proxy_temp_path $RUN_DIR/tmp/proxy;
    uwsgi_temp_path $RUN_DIR/tmp/uwsgi;
    scgi_temp_path $RUN_DIR/tmp/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT/site;
        location = / { return 302 /Default.aspx; }
        # The pages name the images folder both Images/ and images/ (as on IIS, where paths ignore case).
        location ~* ^/images/(.+)\$ { alias $ROOT/site/Images/\$1; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
    export MAXBLOX_DATA
    fastcgi-mono-server4 /applications=/:"$ROOT/site" /socket=tcp:127.0.0.1:$FCGI_PORT \
        > "$RUN_DIR/mono.log" 2>&1 &
    echo $! > "$RUN_DIR/mono.pid"
    nginx -c "$RUN_DIR/nginx.conf" -g "daemon on;"
    echo "MaxBlox at http://127.0.0.1:$PORT/ (stop with: make stop)"
    ;;
stop)
    for name in nginx mono; do
        [ -f "$RUN_DIR/$name.pid" ] || continue
        pid=$(cat "$RUN_DIR/$name.pid")
        kill "$pid" 2>/dev/null || true
        for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
        rm -f "$RUN_DIR/$name.pid"
    done
    ;;
*)
    echo "usage: $0 start|stop" >&2
    exit 2
    ;;
esac
