#!/usr/bin/env bash
# Writes the registry values that SclValidator reads (through FenbeliaRegReader) into Mono's
# file-based registry: HKLM\Software\Siemens\Fenbelia4\Programme, XMLValidator = folder of
# XMLValidator.exe, XMLSchema = folder of SCL_Substation.xsd / SCL_IED.xsd (both with a trailing
# slash, the code appends the file names).
# Mono keeps HKLM under $MONO_REGISTRY_PATH/LocalMachine (default /etc/mono/registry/LocalMachine,
# writable by root only); each key is a lower-case folder holding a values.xml.
# Usage: register.sh [folder of the built XMLValidator.exe]   (default: bin/Debug/net48 next to this script)
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dir="$(readlink -m "${1:-$here/bin/Debug/net48}")"
[ -f "$dir/XMLValidator.exe" ] || echo "register.sh: no XMLValidator.exe in $dir yet (build stubs/XMLValidator first)" >&2
export XMLVALIDATOR_DIR="$dir/"
csharp -e 'try {
	var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Siemens\Fenbelia4\Programme");
	key.SetValue("XMLValidator", System.Environment.GetEnvironmentVariable("XMLVALIDATOR_DIR"));
	key.SetValue("XMLSchema", System.Environment.GetEnvironmentVariable("XMLVALIDATOR_DIR"));
	key.Close();
} catch (System.Exception e) {
	System.Console.Error.WriteLine("register.sh: " + e.Message + " (run as root, or export MONO_REGISTRY_PATH=<writable folder>)");
	System.Environment.Exit(1);
}'
echo "HKLM\\Software\\Siemens\\Fenbelia4\\Programme: XMLValidator = XMLSchema = $XMLVALIDATOR_DIR (registry: ${MONO_REGISTRY_PATH:-/etc/mono/registry})"
