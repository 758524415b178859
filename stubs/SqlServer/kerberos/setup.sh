#!/usr/bin/env bash
# Kerberos for the SQL Server stand-in's integrated-security logins: a throw-away realm TORVAZA.TEST on
# this machine (Debian's krb5-kdc, krb5-admin-server, krb5-user), its KDC on 127.0.0.1:$KDC_PORT
# (default 14388) with its database in the given folder (default: a new temporary one), the service
# principal MSSQLSvc/<host>:<port> that SqlClient asks for (host: the name 127.0.0.1 resolves to, as the
# client finds it) in a keytab for the stand-in, a client principal, and its ticket got with kinit.
# Writes the exports the run needs to <folder>/env and prints them.
# Usage: setup.sh <stand-in port> [folder]     Stop: kill "$(cat <folder>/krb5kdc.pid)"; rm -rf <folder>
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
port="$1"
dir="${2:-$(mktemp -d)}"
mkdir -p "$dir" && dir="$(cd "$dir" && pwd)"
kdc_port="${KDC_PORT:-14388}"
host="$(getent hosts 127.0.0.1 | awk '{ print $2; exit }')"
host="${host:-127.0.0.1}"
for f in krb5.conf kdc.conf; do
    sed -e "s|@DIR@|$dir|g" -e "s|@KDC_PORT@|$kdc_port|g" -e "s|@HOST@|$host|g" "$here/$f.in" > "$dir/$f"
done
export KRB5_CONFIG="$dir/krb5.conf" KRB5_KDC_PROFILE="$dir/kdc.conf" KRB5CCNAME="FILE:$dir/ccache"
kdb5_util create -s -r TORVAZA.TEST -P "$(head -c 24 /dev/urandom | base64)" > /dev/null
kadmin.local > /dev/null <<END
addprinc -clearpolicy -randkey MSSQLSvc/$host:$port
ktadd -k $dir/sqlserver.keytab MSSQLSvc/$host:$port
addprinc -clearpolicy -randkey torvaza
ktadd -k $dir/client.keytab torvaza
END
krb5kdc -P "$dir/krb5kdc.pid"
for i in $(seq 50); do kinit -k -t "$dir/client.keytab" torvaza 2> /dev/null && break; sleep 0.2; done
klist -s
cat > "$dir/env" <<END
export KRB5_CONFIG="$dir/krb5.conf"
export KRB5CCNAME="FILE:$dir/ccache"
export KRB5_KTNAME="FILE:$dir/sqlserver.keytab"
export KRB5RCACHEDIR="$dir"
END
cat "$dir/env"
