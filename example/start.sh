#!/usr/bin/env bash
# Starts the stand-in cloud and the example (stand-in server with the Air plug-in, demo plant and
# explorer) together; the cloud stops when the explorer closes.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build LORNEVEX.slnx -v q -nologo
port="${AIR_STANDIN_PORT:-8765}"
mono stubs/Cloud/bin/Debug/net48/CloudStandIn.exe "$port" &
cloud=$!
trap 'kill $cloud 2>/dev/null || true' EXIT
sleep 1
cd example/bin/Debug/net48
MONO_IOMAP=all AIR_CLOUD_ADDRESS="http://127.0.0.1:$port/" mono LORNEVEX.Example.exe
