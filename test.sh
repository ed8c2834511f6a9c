#!/usr/bin/env bash
# 安装所需软件，启动替身服务（stubs/），编译并运行全部测试
set -e
cd "$(dirname "$0")"
source ./setup.sh
dotnet build tests/tests.csproj -nologo -v q
cd tests/bin/Debug/net48
MONO_IOMAP=all mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests.dll -noshadow
