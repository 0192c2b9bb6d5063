#!/bin/bash
# Serves src/ at http://127.0.0.1:PORT/MainPage.aspx (PORT is 8080 unless given): Mono's
# fastcgi-mono-server4 behind nginx, both on 127.0.0.1. Makes the database if it is missing,
# and stops both when it ends. Build first: dotnet build src
set -e
root=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
fcgi=$((port + 1000))
[ -f "$root/src/App_Data/Nwind.db" ] || sqlite3 "$root/src/App_Data/Nwind.db" < "$root/src/App_Data/Nwind.sql"
tmp=$(mktemp -d)
cat > "$tmp/nginx.conf" <<CONF
daemon off;
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events {}
http {
    access_log $tmp/access.log;
    client_body_temp_path $tmp/body;
    proxy_temp_path $tmp/proxy;
    fastcgi_temp_path $tmp/fastcgi;
    uwsgi_temp_path $tmp/uwsgi;
    scgi_temp_path $tmp/scgi;
    server {
        listen 127.0.0.1:$port;
        root $root/src;
        location / {
            fastcgi_pass 127.0.0.1:$fcgi;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:$fcgi &
mono=$!
nginx -c "$tmp/nginx.conf" &
web=$!
trap 'kill $mono $web 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap 'exit' INT TERM
echo "Serving http://127.0.0.1:$port/MainPage.aspx"
wait -n
