#!/usr/bin/env bash
# Builds everything and runs all tests: installs Mono and Xvfb when missing, starts the local
# blog server and the ASP.NET example site, then runs the xunit tests under a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
PKGS="mono-complete xvfb xauth fonts-wqy-microhei"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $PKGS
fi
# Mono's file dialogs fall back to ~/Desktop when the folder they remember (in ~/.mono/mwf_config)
# is gone, as after an earlier, deleted checkout; without it they stop on a message box.
mkdir -p "$HOME/Desktop"
bash scripts/start-wordpress.sh
bash scripts/start-example-site.sh
dotnet build BlogWriter.sln
# The program reads and writes its files in Encoding.Default, which under Mono follows the locale:
# a UTF-8 one keeps Chinese text. A run that hangs is stopped after 20 minutes (it takes seconds).
export LC_ALL=C.UTF-8
MONO_IOMAP=all timeout -k 30 1200 xvfb-run -a -s "-screen 0 1024x768x24" dotnet test BlogWriter.sln --no-build
