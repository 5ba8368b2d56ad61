#!/bin/bash
# Builds LegendWorks and its tests, then runs the tests under Mono and Xvfb, beside the stand-in printer.
# The console runner runs from the test output folder: under Mono, Application.ExecutablePath is argv[0],
# and Form1 looks for Devices beside it.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$root/tests/LegendWorks.Tests" -c Release -nologo -v quiet
out=$root/tests/LegendWorks.Tests/bin/Release/net48
cd "$out"
bash "$root/stubs/printer.sh" run xvfb-run -a -s "-screen 0 1280x1024x24" \
    mono "$out/xunit.console.exe" "$out/LegendWorks.Tests.dll" -parallel none -noshadow
