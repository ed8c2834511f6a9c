#!/usr/bin/env bash
# 安装所需软件，启动替身服务（stubs/），编译并运行全部测试
set -e
cd "$(dirname "$0")"
PKGS="mono-devel xvfb libgdiplus libsqlite3-0 ca-certificates-mono openssl fonts-wqy-zenhei xdg-utils"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PKGS >/dev/null
fi
bash stubs/start.sh
dotnet build tests/tests.csproj -nologo -v q
if [ -z "$DISPLAY" ]; then
  export DISPLAY=:99
  pgrep -x Xvfb >/dev/null || { Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
fi
cd tests/bin/Debug/net48
MONO_IOMAP=all mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests.dll -noshadow
