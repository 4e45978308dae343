#!/usr/bin/env bash
# Builds and starts MailboxDownloader under Mono (under Xvfb where there is no display),
# with the IMAP stand-in (stubs/) on 127.0.0.1:10143 holding the messages of stubs/samples/.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/MailboxDownloader -nologo -v q
bash stubs/imap-server.sh start samples
trap 'bash stubs/imap-server.sh stop' EXIT
if [ -n "${DISPLAY:-}" ]; then
    mono src/MailboxDownloader/bin/Debug/net48/MailboxDownloader.exe
else
    xvfb-run -a -s "-screen 0 1024x768x24" mono src/MailboxDownloader/bin/Debug/net48/MailboxDownloader.exe
fi
