#!/usr/bin/env bash
# ./build.sh        builds every project of the solution
# ./build.sh test   builds, then runs all tests under Mono inside a virtual X server
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RechnungsChecker.slnx -c Release -nologo -v:q
if [ "${1:-}" = "test" ]; then
  pakete=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
  export MONO_IOMAP=all
  xvfb-run -a mono "$pakete/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/RechnungsChecker.Tests/bin/Release/RechnungsChecker.Tests.dll -parallel none
fi
