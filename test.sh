#!/usr/bin/env bash
# Builds the library and runs every test: the xunit tests (the tab builder dialog under Xvfb), then
# the browser tests against the example site and the test pages, each served by start.sh.
# Settings: EXAMPLE_PORT (default 8180), PAGES_PORT (default 8190).
set -euo pipefail
top=$(cd "$(dirname "$0")" && pwd)
cd "$top"
example_port=${EXAMPLE_PORT:-8180}
pages_port=${PAGES_PORT:-8190}

dotnet build src/Zalsavex.WebControls.csproj -c Release -nologo -v q
xvfb-run -a dotnet test tests/Zalsavex.WebControls.Tests -nologo

servers=()
trap 'kill "${servers[@]}" 2>/dev/null; wait 2>/dev/null' EXIT
PORT=$example_port NO_BUILD=1 ./start.sh example > /dev/null &
servers+=($!)
PORT=$pages_port NO_BUILD=1 ./start.sh tests/browser/site > /dev/null &
servers+=($!)
# The first request of each page compiles it: wait for every page to answer.
for url in "http://127.0.0.1:$example_port/Default.aspx" \
    $(for page in tests/browser/site/*.aspx; do echo "http://127.0.0.1:$pages_port/$(basename "$page")"; done); do
    for try in $(seq 1 60); do
        [ "$(curl -s -o /dev/null -w '%{http_code}' --max-time 60 "$url")" = 200 ] && break
        sleep 2
    done
done

EXAMPLE_URL="http://127.0.0.1:$example_port/" PAGES_URL="http://127.0.0.1:$pages_port/" node --test tests/browser/
