#!/usr/bin/env bash
# Serves the ASP.NET example site (examples/site) on http://127.0.0.1:8081/ with Debian's
# mono-fastcgi-server4 behind nginx. Installs the packages when missing; safe to run twice, from
# any checkout: the pid files are kept outside it, so a run stops the servers of the one before.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
SITE=$ROOT/examples/site
RUN=/tmp/blogwriter-example-site
export DEBIAN_FRONTEND=noninteractive
PKGS="nginx mono-fastcgi-server4 sqlite3"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update -q
  apt-get install -y -q --no-install-recommends $PKGS
fi

dotnet build Aldelin/Aldelin.csproj -v q -nologo
mkdir -p "$SITE/bin" "$SITE/aldelin/Alert/js" "$RUN/tmp"
cp Aldelin/bin/Debug/net48/*.dll "$SITE/bin/"
cp Aldelin/Web/UI/Controls/Alert.js "$SITE/aldelin/Alert/js/Alert.js"
sqlite3 "$SITE/App_Data/aldelin.db" < "$SITE/App_Data/schema.sql"

[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
[ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
sleep 1
TMPDIR=$RUN/tmp HOME=$RUN MONO_IOMAP=all setsid nohup fastcgi-mono-server4 --applications=/:"$SITE" \
  --socket=tcp:127.0.0.1:9081 > "$RUN/fastcgi.log" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi.pid"

# The workers run as the user who started the script, so they can read a checkout that only
# that user may enter (a clone in a private temporary folder).
cat > "$RUN/nginx.conf" <<CONF
user $(id -un);
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    client_body_temp_path $RUN/tmp;
    fastcgi_temp_path $RUN/tmp;
    proxy_temp_path $RUN/tmp;
    uwsgi_temp_path $RUN/tmp;
    scgi_temp_path $RUN/tmp;
    access_log off;
    include /etc/nginx/mime.types;
    server {
        listen 127.0.0.1:8081;
        root $SITE;
        location /aldelin/ { }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_index Default.aspx;
            fastcgi_pass 127.0.0.1:9081;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf"

for i in $(seq 1 60); do
  curl -s --noproxy '*' -o /dev/null -f http://127.0.0.1:8081/Default.aspx && break
  sleep 1
done
echo "Example site: http://127.0.0.1:8081/Default.aspx"
