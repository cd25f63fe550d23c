#!/usr/bin/env bash
# Builds the program and runs its tests under Mono and Xvfb, installing what a new machine lacks.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null || ! command -v Xvfb >/dev/null || ! command -v xauth >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth >/dev/null
fi

dotnet build tests/IdaIceLicenseConnector.Tests/IdaIceLicenseConnector.Tests.csproj -nologo -v q
out=tests/IdaIceLicenseConnector.Tests/bin/Debug/net48
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

# Settings, and what Mono remembers (the file dialogs' last folder), go to a fresh home folder, never the user's own.
home=$(mktemp -d)
export HOME=$home XDG_DATA_HOME=$home/.local/share
n=100
while [ -e /tmp/.X11-unix/X$n ] || [ -e /tmp/.X$n-lock ]; do n=$((n + 1)); done
display=:$n
Xvfb "$display" -screen 0 1280x1024x24 >/dev/null 2>&1 &
xvfb=$!
trap 'kill $xvfb 2>/dev/null; rm -rf "$home"' EXIT
sleep 1

status=0
DISPLAY=$display mono "$runner" "$out/IdaIceLicenseConnector.Tests.dll" -noshadow -xml "$home/results.xml" "$@" || status=$?
if [ -f "$home/results.xml" ]; then
  passed=$(grep -o 'passed="[0-9]*"' "$home/results.xml" | head -1 | tr -dc 0-9)
  failed=$(grep -o 'failed="[0-9]*"' "$home/results.xml" | head -1 | tr -dc 0-9)
  echo "$passed passed, $failed failed"
fi
exit $status
