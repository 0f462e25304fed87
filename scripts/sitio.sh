#!/usr/bin/env bash
# Construye y arranca el sitio en 127.0.0.1: MariaDB (crea la base y carga src/schema.sql la primera vez),
# el stand-in de BASE24 (stubs/Base24), fastcgi-mono-server4 y nginx.
# Uso: scripts/sitio.sh start | stop | test
#   start  construye, arranca todo en run/ y muestra la dirección de Default.aspx
#   stop   detiene lo que start arrancó
#   test   construye, arranca sobre una base nueva (run/test), corre tests/ y lo detiene
set -euo pipefail
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=${RUN:-$ROOT/run}
SITE=$ROOT/src/Terminales
DBPORT=3316 FCGIPORT=9010 HTTPPORT=8080

build() {
    dotnet build "$ROOT/src/Terminales.csproj" -nologo -v q
    dotnet build "$ROOT/stubs/Base24/Base24.csproj" -nologo -v q -o "$RUN/base24"
}

start() {
    mkdir -p "$RUN/logs" "$RUN/nginx"
    build
    local nueva=0
    if [ ! -d "$RUN/db/mysql" ]; then
        mysql_install_db --user=root --datadir="$RUN/db" --auth-root-authentication-method=normal >"$RUN/logs/install_db.log" 2>&1
        nueva=1
    fi
    mysqld --user=root --datadir="$RUN/db" --socket="$RUN/db.sock" --port=$DBPORT --bind-address=127.0.0.1 \
        --skip-name-resolve --pid-file="$RUN/mysqld.pid" >"$RUN/logs/mysqld.log" 2>&1 &
    for i in $(seq 60); do mysqladmin -S "$RUN/db.sock" -uroot ping >/dev/null 2>&1 && break; sleep 1; done
    if [ $nueva = 1 ]; then
        mysql -S "$RUN/db.sock" -uroot -e "create database terminales; create user 'terminales'@'%' identified by 'terminales'; grant all on terminales.* to 'terminales'@'%';"
        mysql -S "$RUN/db.sock" -uroot terminales <"$ROOT/src/schema.sql"
    fi
    dotnet "$RUN/base24/Base24.dll" "$SITE/Web.config" "$ROOT/stubs/Base24/terminales.txt" >"$RUN/logs/base24.log" 2>&1 &
    echo $! >"$RUN/base24.pid"
    fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:$FCGIPORT >"$RUN/logs/fastcgi.log" 2>&1 &
    echo $! >"$RUN/fastcgi.pid"
    cat >"$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/logs/nginx-error.log;
events {}
http {
  access_log off; charset utf-8;
  client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy; uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
  server {
    listen 127.0.0.1:$HTTPPORT;
    location / { root $SITE; index Default.aspx; fastcgi_pass 127.0.0.1:$FCGIPORT;
      include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; }
  }
}
CONF
    nginx -c "$RUN/nginx.conf" -p "$RUN/nginx" >"$RUN/logs/nginx.log" 2>&1 &
    for i in $(seq 120); do
        [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:$HTTPPORT/Default.aspx)" = 200 ] && break; sleep 1
    done
    echo "Sitio: http://127.0.0.1:$HTTPPORT/Default.aspx"
}

stop() {
    for p in nginx fastcgi base24 mysqld; do
        [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
        rm -f "$RUN/$p.pid"
    done
    sleep 1
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test)
        stop
        RUN=$ROOT/run/test
        stop; rm -rf "$RUN"
        trap stop EXIT
        start
        estado=0
        SITIO_RUN="$RUN" dotnet test "$ROOT/tests/Tests.csproj" -nologo | tee "$RUN/logs/tests.log" || estado=$?
        sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\), Skipped: *\([0-9]*\).*/\2 passed, \1 failed, \3 skipped/p' "$RUN/logs/tests.log"
        exit $estado
        ;;
    *) echo "Uso: $0 start | stop | test"; exit 2 ;;
esac
