#!/bin/sh
# Starts MariaDB (the server stand-in's database) when it isn't running, makes its user iq, and loads
# stubs/schema.sql into the database named by $1 (default iq) when that database is new, or with
# "fresh" as $2 afresh. The tests reload their database themselves.
set -e
db=${1:-iq}
if ! mysqladmin ping > /dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe > /dev/null 2>&1 &)
  for i in $(seq 60); do mysqladmin ping > /dev/null 2>&1 && break; sleep 1; done
fi
mysql -e "create user if not exists iq@localhost identified by 'iq'; grant all on \`iq%\`.* to iq@localhost; grant all on \`$db\`.* to iq@localhost;"
if [ "$2" = fresh ] || [ -z "$(mysql -Nse "show databases like '$db'")" ]; then
  mysql -e "drop database if exists \`$db\`; create database \`$db\` character set utf8mb4;"
  mysql "$db" < "$(dirname "$0")/schema.sql"
fi
