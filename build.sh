#!/usr/bin/env bash
# ./build.sh        builds every project of the solution
# ./build.sh test   builds, then runs all tests under Mono inside a virtual X server
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RechnungsChecker.slnx -c Release -nologo -v:q
if [ "${1:-}" = "test" ]; then
  pakete=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
  export MONO_IOMAP=all
  set +e
  xvfb-run -a mono "$pakete/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/RechnungsChecker.Tests/bin/Release/RechnungsChecker.Tests.dll -parallel none -noshadow | tee /tmp/rc-tests.log
  status=${PIPESTATUS[0]}
  set -e
  # The runner's summary as a plain "N passed, N failed" line.
  sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/rc-tests.log |
    while read -r t e f s; do echo "$((t - e - f - s)) passed, $((e + f)) failed, $s skipped"; done
  exit "$status"
fi
