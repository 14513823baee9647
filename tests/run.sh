#!/usr/bin/env bash
# Builds everything, then runs the tests under Mono with the test process's temporary, home and
# registry folders pointed at fresh folders: the code under test deletes temporary files and
# writes the registry.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Programs.sln
root=$(mktemp -d)
trap 'rm -rf "$root"' EXIT
mkdir -p "$root/tmp" "$root/home" "$root/registry"
cat > "$root/test.runsettings" <<SETTINGS
<RunSettings>
  <RunConfiguration>
    <EnvironmentVariables>
      <TMPDIR>$root/tmp</TMPDIR>
      <HOME>$root/home</HOME>
      <MONO_REGISTRY_PATH>$root/registry</MONO_REGISTRY_PATH>
      <TEST_ROOT>$root</TEST_ROOT>
    </EnvironmentVariables>
  </RunConfiguration>
</RunSettings>
SETTINGS
dotnet test Programs.sln --no-build --settings "$root/test.runsettings"
