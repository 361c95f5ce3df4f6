#!/usr/bin/env bash
# Installs what is missing, starts MariaDB on this machine with database, user and password ixmero, and runs the tests.
set -e
cd "$(dirname "$0")"
if ! dpkg -s mono-devel libmono-sqlite4.0-cil mariadb-server >/dev/null 2>&1; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y mono-devel libmono-sqlite4.0-cil mariadb-server
fi
if ! mysqladmin ping >/dev/null 2>&1; then
	service mariadb start
fi
mysql -e "CREATE DATABASE IF NOT EXISTS ixmero; CREATE USER IF NOT EXISTS 'ixmero'@'localhost' IDENTIFIED BY 'ixmero'; GRANT ALL ON ixmero.* TO 'ixmero'@'localhost';"
dotnet test tests
