#!/usr/bin/env bash
# Prepares the back-office database that src/App.config names (role and database nqg) from
# nqg.sql, on the local PostgreSQL server. Run as root.
set -e
cd "$(dirname "$0")"
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<EOF
DROP DATABASE IF EXISTS nqg;
DROP ROLE IF EXISTS nqg;
CREATE ROLE nqg LOGIN PASSWORD 'nqg';
CREATE DATABASE nqg OWNER nqg;
EOF
PGPASSWORD=nqg psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U nqg -d nqg -f nqg.sql
