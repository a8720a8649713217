#!/usr/bin/env bash
# Builds the program and starts it under Mono in run/, the working folder that holds the databases
# its jobs open, made anew from the shipped SQL: run/gims.db (the reference database, GIMS_REFDB,
# and the private test database to choose in the browse dialog), run/target.db (an empty GIMS
# database to export into), and the files named in Form1: c:\projects\gimsdb_update\grefdb.mdb,
# <GIMS_DB_PATH>/<GIMS_DB_NAME> and <SPS_DB_PATH>.
set -e
here=$(cd "$(dirname "$0")" && pwd)
sql="$here/stubs/gimapi32"
dotnet build "$here/src/Gimapi32_test_cs" -nologo -v quiet
rm -rf "$here/run"
mkdir -p "$here/run/<GIMS_DB_PATH>"
cd "$here/run"
cat "$sql/schema.sql" "$sql/gims.sql" | sqlite3 gims.db
sqlite3 target.db < "$sql/schema.sql"
cp gims.db 'c:\projects\gimsdb_update\grefdb.mdb'
cp gims.db '<GIMS_DB_PATH>/<GIMS_DB_NAME>'
sqlite3 '<SPS_DB_PATH>' < "$sql/sps.sql"
GIMS_REFDB="$here/run/gims.db" exec mono "$here/src/Gimapi32_test_cs/bin/Debug/net48/Gimapi32_test_cs.exe"
