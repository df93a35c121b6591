#!/bin/bash
# Starts the SQL Server stand-in of stubs/ on port 1433 with a database file (pbx.sqlite unless
# named; made from sql/schema.sql when new), then the program. The stand-in stops with the program.
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo SyveRen.slnx
db=${1:-pbx.sqlite}
schema=()
[ -e "$db" ] || schema=(--script sql/schema.sql)
coproc STUB { exec dotnet stubs/SqlServerStub/bin/Debug/net10.0/SqlServerStub.dll --db "$db" "${schema[@]}"; }
trap 'kill $STUB_PID 2>/dev/null' EXIT
read -r line <&"${STUB[0]}" || { echo "the SQL Server stand-in did not start" >&2; exit 1; }
echo "$line"
mono src/bin/Debug/net48/SyveRen.exe
