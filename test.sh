#!/usr/bin/env bash
# 全パートをビルドし、全テストを Mono (xunit コンソールランナー) で実行する。
# テストアセンブリごとに別のランナーを起動する (環境変数と Mono のレジストリ位置を分けるため)。
# 最後の行はランナーの結果から取った "N passed, N failed"。
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
rm -f bin/TestResults.*.xml
if ! dotnet build LeafThrough.sln -nologo -v q; then
	echo "0 passed, 1 failed"
	exit 1
fi
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
rc=0
for dll in bin/*Tests.dll; do
	name=$(basename "$dll" .dll)
	xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" "$dll" -noshadow -parallel none -xml "bin/TestResults.$name.xml" || rc=1
	[ -f "bin/TestResults.$name.xml" ] || { echo "$name: no result"; rc=1; }
done
python3 - bin/TestResults.*.xml <<'PY'
import sys, xml.etree.ElementTree as ET
passed = failed = 0
for f in sys.argv[1:]:
    for a in ET.parse(f).getroot().findall("assembly"):
        passed += int(a.get("passed", 0))
        failed += int(a.get("failed", 0)) + int(a.get("errors", 0))
print(f"{passed} passed, {failed} failed")
PY
exit $rc
