#!/bin/sh
# The sample machine's installed tools, as their installers register them in the registry (Mono's, through its C#
# shell): the master installer files of the web setups (this folder's MasterInstaller) and NSIS, whose makensisw.exe
# is built beside PXToolsHost.exe. Run it from the host's build output: sh stubs/Host/bin/Debug/Sample/register.sh
here=$(cd "$(dirname "$0")" && pwd)
host=$(cd "${1:-$here/..}" && pwd)
csharp -e "Microsoft.Win32.Registry.SetValue(@\"HKEY_LOCAL_MACHINE\\SOFTWARE\\SyriVia\\PXTools\\CSharp Web Installer\", \"\", \"$here/MasterInstaller\"); Microsoft.Win32.Registry.SetValue(@\"HKEY_LOCAL_MACHINE\\SOFTWARE\\NSIS\", \"\", \"$host\");"
