#!/usr/bin/env bash
# 启动替身服务（stubs/）并运行程序；没有显示器时在 Xvfb 上运行
set -e
cd "$(dirname "$0")"
source ./setup.sh
dotnet build WeiDian.csproj -nologo -v q
cd bin/Debug/net48
MONO_IOMAP=all exec mono WeiDian.exe
