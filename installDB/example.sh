#!/usr/bin/env bash
# Does the setup host's part for installDB.dll and no more: copies the web root into a target folder
# (bxxt.sql as db.sql), then runs the custom action with the values a setup dialog passes
# (example/SetupHost.cs; Mono's installutil hands an installer no parameters).
# usage: installDB/example.sh TARGETDIR DBNAME [SERVER USER PWD]   (the SQL Server stand-in must be running)
set -e
here=$(cd "$(dirname "$0")" && pwd)
bin=$here/bin/Debug/net48
target=$(mkdir -p "$1" && cd "$1" && pwd)/
cp -r "$here/../err/web/." "$target"
mv "$target/bxxt.sql" "$target/db.sql"
mcs -nologo -r:System.Configuration.Install.dll -r:"$bin/installDB.dll" -out:"$bin/SetupHost.exe" "$here/example/SetupHost.cs"
cd "$target"
MONO_IOMAP=all MONO_PATH="$bin" mono "$bin/SetupHost.exe" /server="${3:-127.0.0.1}" /user="${4:-sa}" /pwd="${5:-sa}" \
	/dbname="$2" /targetdir="$target"
