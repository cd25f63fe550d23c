#!/usr/bin/env bash
# Builds the program and starts it on the display in $DISPLAY, installing what a new machine lacks.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete >/dev/null
fi

dotnet build src/IdaIceLicenseConnector.csproj -nologo -v q
mono src/bin/Debug/net48/IdaIceLicenseConnector.exe
