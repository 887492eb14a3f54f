#!/bin/sh
# Rebuilds Scheduler.fdb from schema.sql with isql-fb in embedded mode (no Firebird server needed).
# Needs the Debian packages firebird3.0-server-core and firebird3.0-utils.
set -e
here=$(cd "$(dirname "$0")" && pwd)
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
export FIREBIRD_LOCK="$tmp/lock"
mkdir -p "$FIREBIRD_LOCK"
cd "$tmp"
isql-fb -q -bail -user SYSDBA -i "$here/schema.sql"
chmod 644 Scheduler.fdb
mv -f Scheduler.fdb "$here/Scheduler.fdb"
