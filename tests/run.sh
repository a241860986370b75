#!/usr/bin/env bash
# Builds everything and runs all the tests under a virtual display, with the test servers
# started for the run and stopped after it.
cd "$(dirname "$0")/.." || exit 1
tests/servers.sh start || exit 1
trap 'tests/servers.sh stop' EXIT
xvfb-run -a dotnet test FTPExamples.slnx
