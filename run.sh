#!/usr/bin/env bash
# Starts the host example (the accounting program's part) with a verb: ./run.sh VERB [ARGS]
# Builds when needed, starts the stand-in servers the verb needs, runs the host under Mono
# (inside xvfb-run when DISPLAY is unset) and stops the servers after.
set -uo pipefail
here=$PWD
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
. ./scripts/setup.sh
exe=host/PrilaDexHost/bin/Debug/net48/PrilaDexHost.exe
if [ ! -f "$exe" ] || [ -n "$(find . \( -path ./.git -o -name bin -o -name obj \) -prune -o \( -name '*.cs' -o -name '*.csproj' -o -name '*.resx' -o -name '*.xaml' -o -name '*.config' -o -name '*.props' -o -name '*.c' \) -newer "$exe" -print -quit)" ]; then
  dotnet build PrilaDex.sln -nologo -v q >/dev/null || { echo "build failed"; exit 1; }
fi

pids=()
stop_servers() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null; done; }
trap stop_servers EXIT

case "${1:-}" in
  messages-new|messages-history|vat-check|vies-check)
    # 022's online services: the stand-in on the port of the host's SosUrl setting, with its sample data; the displays reported beside the host.
    s=stubs/OnlineServicesServer; port=$(sed -n 's#.*key="SosUrl" value="http://127.0.0.1:\([0-9]*\)/".*#\1#p' host/PrilaDexHost/App.config)
    mono $s/bin/Debug/net48/OnlineServicesServer.exe "$port" $s/data/messages $s/data/registrations.json "$(dirname "$exe")/online-services-displays.txt" & pids+=($!)
    for i in $(seq 50); do (echo >/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done ;;
  cloud-*|drive-*) mono stubs/CloudServer/bin/Debug/net48/CloudServer.exe 18160 stubs/CloudServer/accounts.json "$(dirname "$exe")/cloud-server" >/dev/null & pids+=($!)
    for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/18160) 2>/dev/null && break; sleep 0.1; done ;;
  edk-*)
    # e-declaration sending (016): the gateway stand-in on the port of gateUrl in the host's App.config.
    port=$(sed -n '/name="gateUrl"/,/<\/setting>/ s#.*http://127.0.0.1:\([0-9]*\)/.*#\1#p' host/PrilaDexHost/App.config)
    mono stubs/GateServer/bin/Debug/net48/GateServer.exe "$port" "$(dirname "$exe")/gate-server" >/dev/null & pids+=($!)
    for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done ;;
  jpk-*)
    # The JPK gateway stand-in on the port of the host's JpkTestGatewayUrl (JpkGatewayUrl names it too); its uploads beside the host.
    port=$(sed -n 's#.*key="JpkTestGatewayUrl" value="http://127.0.0.1:\([0-9]*\)/".*#\1#p' host/PrilaDexHost/App.config)
    mono stubs/JpkGateway/bin/Debug/net48/JpkGateway.exe "$port" "$(dirname "$exe")/jpk-gateway" >/dev/null & pids+=($!)
    for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done ;;
  *) ;;
esac

export MONO_IOMAP=all
cd "$here"
if [ -z "${DISPLAY:-}" ]; then
  xvfb-run -a mono "$root/$exe" "$@"
else
  mono "$root/$exe" "$@"
fi
