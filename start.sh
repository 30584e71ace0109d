#!/bin/sh
# Builds RiskTool and starts it inside the Microsoft Project stand-in (stubs/Host) with a project
# file (default: stubs/SampleProject.xml). The add-in's C:\RiskTool\ is data/, through the link
# .run/C:/RiskTool and MONO_IOMAP=all.
set -e
cd "$(dirname "$0")"
project=$(realpath "${1:-stubs/SampleProject.xml}")
dotnet build stubs/Host/Host.csproj -nologo -v q
mkdir -p .run/C:
ln -sfn ../../data .run/C:/RiskTool
cd .run
MONO_IOMAP=all exec mono ../stubs/Host/bin/Debug/net48/RiskToolHost.exe "$project"
