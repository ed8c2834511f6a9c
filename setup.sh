# 由 test.sh 和 start.sh 引入：安装所需软件，启动替身服务（stubs/），没有显示器时启动 Xvfb
PKGS="mono-devel xvfb libgdiplus libsqlite3-0 ca-certificates-mono openssl fonts-wqy-zenhei xdg-utils"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PKGS >/dev/null
fi
bash stubs/start.sh
if [ -z "$DISPLAY" ]; then
  export DISPLAY=:99
  pgrep -x Xvfb >/dev/null || { Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
fi
