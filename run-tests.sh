#!/usr/bin/env bash
# Builds Evrefen.sln and runs every test project under tests/ with Mono (under Xvfb for the UI tests).
# Prints a last line "N passed, N failed".
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
for b in stubs/*/build.sh; do [ -f "$b" ] && bash "$b"; done
dotnet build Evrefen.sln -m:4 -v:q -nologo || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
passed=0; failed=0; rc=0
mkdir -p TestResults
for proj in $(dotnet sln Evrefen.sln list | grep "^tests/" | tr "\\" /); do
  name=$(basename "$proj" .csproj)
  dll=$(dirname "$proj")/bin/Debug/$name.dll
  [ -f "$dll" ] || { echo "missing $dll"; failed=$((failed+1)); continue; }
  rm -f "TestResults/$name.xml"
  for try in 1 2; do
    # each run gets a fresh home: its own Mono registry (~/.mono/registry) and settings folders;
    # a run that ends without its result file (the runtime or the X server died), or whose X server could not be
    # opened, is run once more
    rm -rf "${home:-}"; home=$(mktemp -d)
    HOME="$home" TMPDIR="$home" timeout 900 xvfb-run -a mono "$runner" "$dll" -noshadow -noappdomain -xml "TestResults/$name.xml" 2>&1 | tee "TestResults/$name.log"
    code=${PIPESTATUS[0]}
    [ -f "TestResults/$name.xml" ] && ! grep -q "Could not open display" "TestResults/$name.log" && break
  done
  [ "$code" -eq 0 ] || rc=1
  read p f < <(python3 - "TestResults/$name.xml" <<'PY'
import sys, xml.etree.ElementTree as E
try:
    a = E.parse(sys.argv[1]).getroot().find('assembly')
    t, f, e, s = (int(a.get(k, 0)) for k in ('total', 'failed', 'errors', 'skipped'))
    print(t - f - s, f + e)
except Exception:
    print(0, 1)
PY
)
  passed=$((passed+p)); failed=$((failed+f))
  rm -rf "$home"
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$rc" -eq 0 ]
