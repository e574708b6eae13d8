#!/usr/bin/env bash
# Does the setup host's part for installDB.dll and no more: copies the web root into a target folder
# (bxxt.sql as db.sql), then runs Mono's installutil on installDB.dll with the values a setup dialog passes.
# usage: 002_installDB/example.sh TARGETDIR DBNAME [SERVER USER PWD]   (the SQL Server stand-in must be running)
set -e
here=$(cd "$(dirname "$0")" && pwd)
target=$(mkdir -p "$1" && cd "$1" && pwd)/
cp -r "$here/../001_err/web/." "$target"
mv "$target/bxxt.sql" "$target/db.sql"
cd "$target"
MONO_IOMAP=all mono /usr/lib/mono/4.5/installutil.exe /server="${3:-127.0.0.1}" /user="${4:-sa}" /pwd="${5:-sa}" \
	/dbname="$2" /targetdir="$target" "$here/bin/Debug/net48/installDB.dll"
