#!/usr/bin/env bash
# 代替: SQL Server / DB2 のデータベース。Debian の PostgreSQL 15 の私用クラスタをフォルダ DIR に作って起動する。
#   pg-standin.sh start DIR [USER [DB ...]]  … ロール USER (既定 sa、スーパーユーザー) とデータベース DB を作る
#   pg-standin.sh stop DIR
# 待ち受けは DIR の unix ソケットだけ (TCP なし、認証は trust)。プログラムには
#   PGHOST=DIR  (stubs/SqlServer のサーバーと stubs/DB2 がここにつなぐ)
# を渡す。root で実行したときは postgres ユーザーで動かす。
set -eu
bin=/usr/lib/postgresql/15/bin
cmd=$1 dir=$(realpath -m "$2")
as() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
case $cmd in
start)
	user=${3:-sa}
	mkdir -p "$dir"
	[ "$(id -u)" = 0 ] && chown postgres: "$dir"
	if [ ! -d "$dir/data" ]; then
		as "$bin/initdb" -D "$dir/data" -U "$user" -A trust -E UTF8 --no-locale >/dev/null
	fi
	as "$bin/pg_ctl" -D "$dir/data" status >/dev/null ||
		as "$bin/pg_ctl" -D "$dir/data" -l "$dir/log" -w -o "-c listen_addresses='' -c unix_socket_directories='$dir'" start >/dev/null
	for db in "${@:4}"; do
		as "$bin/psql" -h "$dir" -U "$user" -d postgres -tAc "SELECT 1 FROM pg_database WHERE datname = '$db'" | grep -q 1 ||
			as "$bin/createdb" -h "$dir" -U "$user" "$db"
	done
	;;
stop)
	as "$bin/pg_ctl" -D "$dir/data" -m fast -w stop >/dev/null
	;;
esac
