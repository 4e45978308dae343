#!/usr/bin/env bash
# Installs what is missing (Debian packages, NuGet restore), builds, and runs all tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-complete xvfb xauth dovecot-imapd"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $packages >/dev/null
fi

dotnet build tests/MailboxDownloader.Tests -nologo -v q

runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
temp=$(mktemp -d)
trap 'rm -rf "$temp"' EXIT
mkdir "$temp/home"
HOME="$temp/home" xvfb-run -a mono "$runner" tests/MailboxDownloader.Tests/bin/Debug/net48/MailboxDownloader.Tests.dll -noappdomain
