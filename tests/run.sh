#!/usr/bin/env bash
# Builds the whole suite and runs every test assembly (tests/bin/*.Tests.dll) with the xunit
# console runner under Mono and Xvfb, one assembly per runner process and one test at a time (the
# tests share bin folders and the configuration file). Ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
dotnet build ReportSuite.slnx -nologo -v q -clp:ErrorsOnly || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
rc=0
rm -f tests/bin/*.Results.xml
for dll in tests/bin/*.Tests.dll; do
  xml=${dll%.dll}.Results.xml
  timeout 900 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "$dll" -noshadow -parallel none -xml "$xml" || rc=1
  [ -f "$xml" ] || { echo "$dll: no result"; rc=1; crashed=1; }
done
sum() { cat tests/bin/*.Results.xml 2>/dev/null | grep -o "<assembly [^>]*" | grep -o " $1=\"[0-9]*\"" | tr -dc '0-9\n' | awk '{s+=$1} END {print s+0}'; }
echo "$(sum passed) passed, $(( $(sum failed) + $(sum errors) + ${crashed:-0} )) failed"
exit $rc
