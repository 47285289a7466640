#!/usr/bin/env bash
# Builds the whole suite and runs every test assembly (tests/bin/*.Tests.dll) with the xunit
# console runner under Mono and Xvfb, one test at a time (the tests share bin folders and the
# configuration file). Ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
dotnet build ReportSuite.slnx -nologo -v q -clp:ErrorsOnly || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
result=tests/bin/TestResults.xml
rm -f "$result"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/*.Tests.dll -noshadow -parallel none -xml "$result"
rc=$?
sum() { grep -o "<assembly [^>]*" "$result" | grep -o " $1=\"[0-9]*\"" | tr -dc '0-9\n' | awk '{s+=$1} END {print s+0}'; }
if [ -f "$result" ]; then
  failed=$(( $(sum failed) + $(sum errors) ))
  echo "$(sum passed) passed, $failed failed"
else
  echo "0 passed, 1 failed"
  rc=1
fi
exit $rc
