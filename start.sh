#!/usr/bin/env bash
# Builds the program and starts it on the display in $DISPLAY, with the stand-in for the vendor's
# servers (stubs/vendor-server) on 127.0.0.1. Needs root: it installs what a new machine lacks,
# edits /etc/hosts, adds a certificate authority to the system's trust, and serves ports 443 and 80.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null || ! command -v openssl >/dev/null || ! command -v curl >/dev/null \
   || [ ! -x /usr/sbin/update-ca-certificates ] || ! dpkg -s ca-certificates-mono >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete ca-certificates ca-certificates-mono openssl curl >/dev/null
fi

dotnet build src/IdaIceLicenseConnector.csproj -nologo -v q
dotnet build stubs/vendor-server/VendorServer.csproj -nologo -v q

grep -q 'files\.vendor\.example' /etc/hosts || echo '127.0.0.1 files.vendor.example licenses.vendor.example' >> /etc/hosts

# A certificate authority of this machine's own, trusted by the system and by Mono, signs the
# file server's certificate.
certs=stubs/vendor-server/obj/certs
ca=/usr/local/share/ca-certificates/vendor-stand-in-ca.crt
if [ ! -f "$certs/server.key" ] || ! cmp -s "$certs/ca.crt" "$ca"; then
  mkdir -p "$certs"
  openssl req -x509 -newkey rsa:2048 -nodes -days 825 -subj "/CN=Vendor stand-in CA" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
    -keyout "$certs/ca.key" -out "$certs/ca.crt" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=files.vendor.example" \
    -keyout "$certs/server.key" -out "$certs/server.csr" 2>/dev/null
  printf 'subjectAltName=DNS:files.vendor.example\nextendedKeyUsage=serverAuth\n' > "$certs/server.ext"
  openssl x509 -req -in "$certs/server.csr" -CA "$certs/ca.crt" -CAkey "$certs/ca.key" -CAcreateserial \
    -days 825 -extfile "$certs/server.ext" -out "$certs/server.crt" 2>/dev/null
  cp "$certs/ca.crt" "$ca"
  update-ca-certificates >/dev/null
fi

Kestrel__Certificates__Default__Path=$certs/server.crt Kestrel__Certificates__Default__KeyPath=$certs/server.key \
  dotnet stubs/vendor-server/bin/Debug/net10.0/VendorServer.dll --urls "https://127.0.0.1:443;http://127.0.0.1:80" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do
  curl -sf -o /dev/null https://files.vendor.example/delivery/ice_connector_update_info.json && break
  sleep 0.2
done

mono src/bin/Debug/net48/IdaIceLicenseConnector.exe
