#!/usr/bin/env bash
# 全パートをビルドし、全テストを Mono (xunit コンソールランナー) で実行する。
# 最後の行はランナーの結果から取った "N passed, N failed"。
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
results=bin/TestResults.xml
rm -f "$results"
if ! dotnet build LeafThrough.sln -nologo -v q; then
	echo "0 passed, 1 failed"
	exit 1
fi
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" bin/*Tests.dll -noshadow -parallel none -xml "$results"
rc=$?
if [ ! -f "$results" ]; then
	echo "0 passed, 1 failed"
	exit 1
fi
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().findall("assembly")
passed = sum(int(x.get("passed", 0)) for x in a)
failed = sum(int(x.get("failed", 0)) + int(x.get("errors", 0)) for x in a)
print(f"{passed} passed, {failed} failed")
PY
exit $rc
