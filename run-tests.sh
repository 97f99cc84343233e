#!/bin/bash
# Builds everything and runs all tests under a virtual display.
set -e
cd "$(dirname "$0")"
dotnet build QTRepositoryEditor.sln -v q -nologo
export MONO_IOMAP=all
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
	bin/QTRepositoryEditor.Tests.dll -noshadow -parallel none "$@"
