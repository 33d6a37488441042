#!/usr/bin/env bash
# Serves the site at http://127.0.0.1:8080/: nginx passes every request to mono-fastcgi-server4 on 127.0.0.1:9000.
# Creates src/App_Data/FT.db from FT.sql when it is missing. Ctrl+C (or the end of either server) stops both.
set -e
cd "$(dirname "$0")"
site=$PWD/src run=$(mktemp -d)
[ -f src/App_Data/FT.db ] || sqlite3 src/App_Data/FT.db < src/App_Data/FT.sql
cat > "$run/nginx.conf" <<CONF
daemon off; pid $run/nginx.pid; error_log $run/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME $site\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap exit INT TERM
fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:9000 &
nginx -c "$run/nginx.conf" &
echo "Serving http://127.0.0.1:8080/ (Ctrl+C stops)"
wait -n
