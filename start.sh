#!/usr/bin/env bash
# Builds the library, puts it into the site's bin and serves the site on 127.0.0.1 with
# mono-fastcgi-server4 behind nginx, until stopped.
# Usage: ./start.sh [site folder, default example]. Settings: PORT (default 8080), FCGI_PORT
# (default PORT + 1), NO_BUILD=1 to serve the assembly already built.
set -euo pipefail
top=$(cd "$(dirname "$0")" && pwd)
site=$(cd "${1:-$top/example}" && pwd)
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-$((port + 1))}

if [ -z "${NO_BUILD:-}" ]; then
    dotnet build "$top/src/Zalsavex.WebControls.csproj" -c Release -nologo -v q
fi
mkdir -p "$site/bin"
cp "$top/src/bin/Release/net48/Zalsavex.WebControls.dll" "$site/bin/"

run=$(mktemp -d)
# nginx started as root buffers large request bodies as nobody, in folders under this one.
chmod 755 "$run"
mkdir -p "$run/logs"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/logs/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $run/client_body;
    proxy_temp_path $run/proxy;
    fastcgi_temp_path $run/fastcgi;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$port;
        location / {
            root $site;
            fastcgi_pass 127.0.0.1:$fcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi_port &
fcgi=$!
nginx -c "$run/nginx.conf" &
web=$!
trap 'kill $fcgi $web 2>/dev/null; wait 2>/dev/null; rm -rf "$run"' EXIT INT TERM
echo "Serving $site on http://127.0.0.1:$port/"
wait -n $fcgi $web
