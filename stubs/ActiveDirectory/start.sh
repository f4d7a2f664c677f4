#!/usr/bin/env bash
# Stand-in for an Active Directory domain controller (stubs/ActiveDirectory): Debian's slapd
# (packages slapd, ldap-utils) run as the current user on a free loopback port, with its config,
# database and pid file in DIR (default /tmp/ActiveDirectory, made anew), schema ad.schema and the
# entries of seed.ldif. Prints the LDAP path of the domain, the path to enter as the domain in 022's
# callers (ImportUsersDialog's Active Directory tab), and keeps it in DIR/path.
# Stop: kill "$(cat DIR/slapd.pid)".
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dir="${1:-/tmp/ActiveDirectory}"
port="${2:-$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')}"
[ -f "$dir/slapd.pid" ] && kill "$(cat "$dir/slapd.pid")" 2>/dev/null && sleep 1
rm -rf "$dir"
mkdir -p "$dir/data"
cat > "$dir/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include $here/ad.schema
modulepath /usr/lib/ldap
moduleload back_mdb
pidfile $dir/slapd.pid
argsfile $dir/slapd.args
database mdb
maxsize 10485760
suffix "DC=example,DC=com"
directory $dir/data
CONF
/usr/sbin/slapadd -f "$dir/slapd.conf" -l "$here/seed.ldif" -q
/usr/sbin/slapd -f "$dir/slapd.conf" -h "ldap://127.0.0.1:$port/"
for i in $(seq 50); do
    ldapsearch -x -H "ldap://127.0.0.1:$port" -b "DC=example,DC=com" -s base dn >/dev/null 2>&1 && break
    sleep 0.1
done
echo "LDAP://127.0.0.1:$port/DC=example,DC=com" | tee "$dir/path"
