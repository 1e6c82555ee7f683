#!/usr/bin/env bash
# Builds everything and runs all tests: installs Mono and Xvfb when missing, starts the local
# blog server and the ASP.NET example site, then runs the xunit tests under a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete xvfb xauth
fi
bash scripts/start-wordpress.sh
bash scripts/start-example-site.sh
dotnet build BlogWriter.sln
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24" dotnet test BlogWriter.sln --no-build
