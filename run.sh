#!/usr/bin/env bash
# Builds and serves the property-repair site here: PostgreSQL, the SQL Server stand-in (stubs/SqlServer),
# fastcgi-mono-server4 and nginx on 127.0.0.1:8080.
#   ./run.sh start   install what is missing, build, start everything (again: leaves running parts alone)
#   ./run.sh test    start, then run the tests in tests/
#   ./run.sh stop
set -e
top=$(cd "$(dirname "$0")" && pwd)
web=$top/err/web
run=$top/.run
export MONO_IOMAP=all SQLSERVER_PORT=${SQLSERVER_PORT:-1433} SITE_PORT=${SITE_PORT:-8080}
mkdir -p "$run"

alive() { [ -f "$run/$1.pid" ] && kill -0 "$(cat "$run/$1.pid")" 2>/dev/null; }
waitport() { for i in $(seq 1 120); do (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.5; done; echo "port $1 did not open"; return 1; }

install() {
	local need=""
	command -v mono >/dev/null || need="$need mono-devel"
	[ -f /usr/lib/mono/4.5/System.Web.dll ] || need="$need libmono-system-web4.0-cil"
	command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
	command -v nginx >/dev/null || need="$need nginx-light"
	command -v pg_ctlcluster >/dev/null || need="$need postgresql"
	if [ -n "$need" ]; then
		apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
	fi
}

build() {
	(flock 9
	dotnet build "$top/err/err.csproj" -v q -nologo
	dotnet build "$top/installDB/installDB.csproj" -v q -nologo
	dotnet build "$top/stubs/SqlServer/SqlServer.csproj" -c Release -v q -nologo
	) 9>"$run/build.lock"
}

start() {
	install
	build
	pg_ctlcluster 15 main start 2>/dev/null || true
	waitport 5432
	su postgres -c "psql -qtAc \"select 1 from pg_roles where rolname='sa'\"" | grep -q 1 ||
		su postgres -c "psql -qc \"create role sa login superuser password 'sa'\""
	if ! alive sqlserver; then
		nohup dotnet "$top/stubs/SqlServer/bin/Release/net10.0/SqlServer.dll" > "$run/sqlserver.log" 2>&1 &
		echo $! > "$run/sqlserver.pid"
	fi
	waitport "$SQLSERVER_PORT"
	if ! su postgres -c "psql -qtAc \"select 1 from pg_database where datname='bxxt'\"" | grep -q 1; then
		su postgres -c "createdb -O sa bxxt"
		"$top/stubs/osql" -U sa -P sa -S. -d bxxt -i "$web/bxxt.sql" > "$run/bxxt.log" ||
			{ cat "$run/bxxt.log"; su postgres -c "dropdb bxxt"; exit 1; }
	fi
	if ! alive fastcgi; then
		nohup fastcgi-mono-server4 --applications=/:"$web" --socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
		echo $! > "$run/fastcgi.pid"
	fi
	if ! alive nginx; then
		mkdir -p "$run/tmp"
		cat > "$run/nginx.conf" <<CONF
worker_processes 1; pid $run/nginx.pid; error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
	access_log off; client_max_body_size 20m;
	client_body_temp_path $run/tmp/body; fastcgi_temp_path $run/tmp/fcgi;
	proxy_temp_path $run/tmp/proxy; uwsgi_temp_path $run/tmp/uwsgi; scgi_temp_path $run/tmp/scgi;
	include /etc/nginx/mime.types;
	server {
		listen 127.0.0.1:$SITE_PORT;
		root $web;
		location / {
			index index.aspx;
			fastcgi_pass 127.0.0.1:9000;
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
		}
	}
}
CONF
		nginx -c "$run/nginx.conf"
	fi
	waitport 9000
	waitport "$SITE_PORT"
	echo "site: http://127.0.0.1:$SITE_PORT/index.aspx  (back office: http://127.0.0.1:$SITE_PORT/admin/Man_Log.aspx)"
}

stop() {
	alive nginx && kill "$(cat "$run/nginx.pid")" || true
	for p in fastcgi sqlserver; do alive $p && kill "$(cat "$run/$p.pid")" || true; rm -f "$run/$p.pid"; done
}

case "$1" in
	start) start ;;
	stop) stop ;;
	test) start; rc=0; dotnet test "$top/tests/tests.csproj" -nologo || rc=$?; rm -f "$web/testcheckcode.aspx"; exit $rc ;;
	*) echo "usage: $0 start|test|stop"; exit 2 ;;
esac
