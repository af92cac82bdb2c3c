#!/bin/bash
# Stand-in for the Windows user profile: writes into mono's registry the values the suite reads,
# HKCU\Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders\Personal and
# ...\Shell Folders\Personal, pointing at a Documents folder it creates, and the machine's
# HKLM\Software\Microsoft\Windows\CurrentVersion\Run key, which every Windows has.
# Usage: stubs/windows-profile.sh [documents folder]   (default: $HOME/Documents)
set -e
DOCS="${1:-$HOME/Documents}"
mkdir -p "$DOCS"
for key in "user shell folders" "shell folders"; do
  dir="$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/explorer/$key"
  mkdir -p "$dir"
  printf '<values>\n<value name="Personal"\ntype="string">%s</value>\n</values>\n' "$DOCS" > "$dir/values.xml"
done
mkdir -p /etc/mono/registry/LocalMachine/software/microsoft/windows/currentversion/run 2>/dev/null || true
echo "Personal -> $DOCS"
