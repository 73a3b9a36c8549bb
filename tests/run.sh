#!/usr/bin/env bash
# Runs the real WriteRegistry.exe under Mono, each job against a fresh registry folder.
cd "$(dirname "$0")/.." && dotnet build -nologo -v q > /dev/null || exit 1
root=$(mktemp -d); trap 'rm -rf "$root"' EXIT
passed=0 failed=0
fresh() { export MONO_REGISTRY_PATH=$(mktemp -d -p "$root"); }
run() { out=$(mono bin/Debug/net48/WriteRegistry.exe "$@"); rc=$?; }
empty() { [ -z "$(ls -A "$MONO_REGISTRY_PATH")" ]; }
# Counts the status of the condition just before it.
check() { if [ $? = 0 ]; then ((passed++)); else ((failed++)); echo "FAIL: $1"; echo "$out"; fi; }

fresh; run /RegistryPath 'Software\Acme' /KeyValue Color /KeyData blue
[ $rc = 0 ] && [[ $out == *ZalveTor*"Writing to registry path: Software\Acme , Value=Color , Data=blue"* ]]
check "write prints its header and line"
run /RegistryPath 'Software\Acme' /KeyValue Size /KeyData 10
run /RegistryPath 'Software\Acme' /KeyValue Color /KeyData red
values=$(cat "$MONO_REGISTRY_PATH"/LocalMachine/software/acme/values.xml)
[[ $values == *$'"Color"\ntype="string">red<'* && $values == *$'"Size"\ntype="string">10<'* && $values != *blue* ]]
check "a second name adds a value, the same name overwrites"

fresh; run /Help
[ $rc = 0 ] && [[ $out == *ZalveTor*RegistryPath*"Specifies target registry path"*KeyValue*KeyData*Help*"Displays this help"* ]] && empty
check "help lists the options without the required ones"

run /KeyValue Color
[ $rc = 255 ] && [[ $out == *ZalveTor*RegistryPath*KeyData* && $out != *Writing* ]] && empty
check "a missing option is an error"
run /RegistryPath "" /KeyValue "" /KeyData blue
[ $rc = 255 ] && [[ $out == *"registry path must not be empty."*"registry key must not be empty."* ]] && empty
check "an empty value is an error"
run /RegistryPath 'Software\Acme' /KeyValue Color /KeyData blue /Colour red
[ $rc = 255 ] && [[ $out == *Colour* ]] && empty
check "an unknown option is an error"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
