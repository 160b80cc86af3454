#!/usr/bin/env bash
# Builds the whole solution and runs the xunit tests under Mono, with a virtual display for the windows.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build TvApp.slnx -nologo -v q
MONO_IOMAP=all xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Tests/Debug/net48/Tests.dll -parallel none
