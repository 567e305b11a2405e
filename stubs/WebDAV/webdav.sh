#!/usr/bin/env bash
# WebDAV サーバ (Debian の lighttpd + lighttpd-mod-webdav) をこの機械のループバックで起動・停止する。
#   bash stubs/WebDAV/webdav.sh start <公開するフォルダ> [ポート (既定 8088)] [ユーザー (既定 lt)] [パスワード (既定 lt)]
#   bash stubs/WebDAV/webdav.sh stop <公開するフォルダ>
# http://127.0.0.1:<ポート>/ が <公開するフォルダ> の WebDAV (Basic 認証) になる。設定とログは <公開するフォルダ>.lighttpd/ に置く。
set -eu
cmd=$1; root=$(realpath -m "$2"); conf="$root.lighttpd"
case "$cmd" in
start)
	port=${3:-8088}; user=${4:-lt}; pass=${5:-lt}
	mkdir -p "$root" "$conf"
	echo "$user:$pass" > "$conf/users"
	cat > "$conf/lighttpd.conf" <<CONF
server.modules = ( "mod_auth", "mod_authn_file", "mod_webdav" )
server.document-root = "$root"
server.bind = "127.0.0.1"
server.port = $port
server.pid-file = "$conf/pid"
server.errorlog = "$conf/error.log"
server.upload-dirs = ( "$conf" )
mimetype.assign = ( "" => "application/octet-stream" )
webdav.activate = "enable"
webdav.is-readonly = "disable"
auth.backend = "plain"
auth.backend.plain.userfile = "$conf/users"
auth.require = ( "" => ( "method" => "basic", "realm" => "LeafThrough", "require" => "valid-user" ) )
CONF
	/usr/sbin/lighttpd -f "$conf/lighttpd.conf"
	for i in $(seq 50); do [ -s "$conf/pid" ] && break; sleep 0.1; done
	echo "WebDAV: http://127.0.0.1:$port/ = $root"
	;;
stop)
	[ -s "$conf/pid" ] && kill "$(cat "$conf/pid")" || true
	;;
esac
