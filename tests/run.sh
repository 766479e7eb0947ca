#!/bin/bash
# Builds the program and runs the real exe under Mono, each case with a registry store of its own.
cd "$(dirname "$0")/.." && dotnet build src >/dev/null || exit 1
exe=src/bin/Debug/net48/WMDCRegistryUpdate.exe
passed=0 failed=0
check() { if [ "$2" = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi; }

# The job: both service keys laid out by the stand-in get SvcHostSplitDisable as a DWORD 1.
export MONO_REGISTRY_PATH=$(mktemp -d)
out=$(stubs/wmdc-services.sh && echo x | mono $exe)
ok=0
for key in RapiMgr WcesComm; do
  grep -q "Services\\\\$key SvcHostSplitDisable=1" <<<"$out" || ok=1
  values="$MONO_REGISTRY_PATH/LocalMachine/system/currentcontrolset/services/${key,,}/values.xml"
  tr '\n' ' ' <"$values" | grep -q '<value name="SvcHostSplitDisable" type="int">1</value>' || ok=1
done
grep -q '^Completed\.$' <<<"$out" || ok=1
check "the job" $ok

# A missing service key is reported, not a crash: first with neither key, then with RapiMgr alone.
export MONO_REGISTRY_PATH=$(mktemp -d) ok=0
for key in RapiMgr WcesComm; do
  out=$(echo x | mono $exe 2>&1)
  grep -A1 '^Registry key not found:$' <<<"$out" | grep -q "Services\\\\$key$" || ok=1
  grep -q 'Exception\|^Completed' <<<"$out" && ok=1
  mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/system/currentcontrolset/services/rapimgr"
done
check "a missing key" $ok

# Without rights: a user who cannot create the store is told to run as Administrator.
dir=$(mktemp -d) && cp $exe "$dir" && chmod 755 "$dir" "$dir/WMDCRegistryUpdate.exe"
out=$(echo x | MONO_REGISTRY_PATH="$(mktemp -d)/store" setpriv --reuid=nobody --regid=nogroup --clear-groups mono "$dir/WMDCRegistryUpdate.exe" 2>&1)
grep -A1 '^This utilty must be run as Administrator$' <<<"$out" | grep -q '^Press any key to exit\.\.\.$'
check "without rights" $?

echo "$passed passed, $failed failed"
[ $failed = 0 ]
