#!/bin/bash
# Installs what is missing (Mono, xvfb, libgdiplus, socat for the serial-line test), builds everything and runs the tests under Mono and Xvfb.
# Ends with the line "N passed, N failed".
set -e
cd "$(dirname "$0")/.."
missing=""
command -v mono >/dev/null || missing="$missing mono-complete"
command -v xvfb-run >/dev/null || missing="$missing xvfb xauth"
command -v gcc >/dev/null || missing="$missing gcc libc6-dev"
command -v socat >/dev/null || missing="$missing socat"
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || missing="$missing libgdiplus"
if [ -n "$missing" ]; then
  SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $missing >/dev/null
fi
dotnet build PowerView.sln -v:q -clp:ErrorsOnly -nologo
dotnet build tests/PowerView.Tests/PowerView.Tests.csproj -v:q -clp:ErrorsOnly -nologo
sh stubs/NativeXmlConverter/build.sh
# The runner sits beside the tests and runs them in its own application domain (no separate test domain), so the
# tests find the files beside them and no domain unload waits on a test's leftover thread.
runner=$(dirname $(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe))
cp "$runner"/xunit.console.exe* "$runner"/xunit.runner.*.dll bin/
export MONO_IOMAP=all
set +e
rm -f bin/test-results.xml
xvfb-run -a -s "-screen 0 1280x1024x24" mono bin/xunit.console.exe bin/PowerView.Tests.dll -xml bin/test-results.xml -noshadow -parallel none -appdomains denied &
runner_pid=$!
# A test's leftover foreground thread can keep the runner from exiting once it has written its results: end it then
# (only the mono child of the xvfb-run started here, so another checkout's test run on this machine goes on).
while kill -0 $runner_pid 2>/dev/null && [ ! -s bin/test-results.xml ]; do sleep 2; done
sleep 10
kill -0 $runner_pid 2>/dev/null && pkill -P $runner_pid -f xunit.console.exe
wait $runner_pid
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET, sys
r = ET.parse('bin/test-results.xml').getroot()
p = sum(int(a.get('passed', 0)) for a in r.iter('assembly'))
f = sum(int(a.get('failed', 0)) + int(a.get('errors', 0) or 0) for a in r.iter('assembly'))
print('%d passed, %d failed' % (p, f))
sys.exit(1 if f else 0)
PY
