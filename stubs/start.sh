#!/usr/bin/env bash
# 替身服务（stand-in）启动脚本，以 root 运行，可重复运行：
# 把 stubs/hosts.txt 和 routes.txt 里的主机名映射到 127.0.0.1，做一次性的 CA 和服务器证书（stubs/.certs/，不提交），
# 让系统和 Mono 信任这个 CA，在 Mono 注册表里登记系统的打开方式（xdg-open），
# 然后编译并（重新）启动 stubs/StandIn，监听 127.0.0.1:443（HTTPS）和 :80（HTTP）。
set -e
STUBS="$(cd "$(dirname "$0")" && pwd)"
SITES="$(cd "${STANDIN_SITES:-$STUBS/../tests/data/sites}" && pwd)"
CERTS="$STUBS/.certs"
mkdir -p "$CERTS"
cd "$CERTS"

# 主机名：hosts.txt 的每行，和 routes.txt 每条地址的主机部分
HOSTS="$( { cat "$STUBS/hosts.txt"; [ -f "$SITES/routes.txt" ] && awk '{print $1}' "$SITES/routes.txt" | cut -d/ -f1 | cut -d'?' -f1; } \
  | grep -v '^[[:space:]]*#' | awk 'NF {print tolower($1)}' | sort -u)"
for h in $HOSTS; do
  awk -v h="$h" '$1 == "127.0.0.1" { for (i = 2; i <= NF; i++) if ($i == h) f = 1 } END { exit !f }' /etc/hosts \
    || echo "127.0.0.1 $h" >> /etc/hosts
done

# CA 只做一次（名字带时间，换了 CA 时 Mono 的证书库按名字的散列存，不会和旧的冲突）；主机名有变化时重做服务器证书
if [ ! -f ca.key ] || [ ! -f ca.crt ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -keyout ca.key -out ca.crt -days 3650 -sha256 \
    -subj "/CN=WeiDian stand-in CA $(date +%Y%m%d%H%M%S) (throw-away)" 2>/dev/null
  rm -f server.crt
fi
NAMES="$(printf '%s\n' localhost $HOSTS | sort -u)"
if [ ! -f server.crt ] || [ "$NAMES" != "$(cat names.txt 2>/dev/null)" ]; then
  printf 'subjectAltName=%s,IP:127.0.0.1\nbasicConstraints=CA:FALSE\nkeyUsage=digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\n' \
    "$(echo "$NAMES" | sed 's/^/DNS:/' | paste -sd, -)" > server.ext
  openssl req -newkey rsa:2048 -nodes -keyout server.key -out server.csr -subj "/CN=localhost" 2>/dev/null
  openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -out server.crt -days 825 -sha256 \
    -extfile server.ext 2>/dev/null
  echo "$NAMES" > names.txt
fi

# 信任 CA：系统证书库；ca-certificates-mono 的钩子（cert-sync）同时更新 Mono 的证书库
if ! cmp -s ca.crt /usr/local/share/ca-certificates/weidian-standin-ca.crt; then
  cp ca.crt /usr/local/share/ca-certificates/weidian-standin-ca.crt
  update-ca-certificates >/dev/null 2>&1
  [ -x /etc/ca-certificates/update.d/mono-keystore ] || ! command -v cert-sync >/dev/null \
    || cert-sync /etc/ssl/certs/ca-certificates.crt >/dev/null
fi

# 系统打开方式：程序读 Registry.ClassesRoot 的 http\shell\open\command 默认值并去掉末尾 8 个字符（-- "%1"）
command -v xdg-open >/dev/null || { apt-get install -y -qq xdg-utils >/dev/null 2>&1 \
  || { apt-get update -qq && apt-get install -y -qq xdg-utils >/dev/null; }; }
REG=/etc/mono/registry/ClassesRoot/http/shell/open/command
VALUES='<values>
<value name=""
type="string">xdg-open -- &quot;%1&quot;</value>
</values>'
if [ "$(cat "$REG/values.xml" 2>/dev/null)" != "$VALUES" ]; then
  mkdir -p "$REG"
  printf '%s\n' "$VALUES" > "$REG/values.xml"
fi

# 编译（源文件比 dll 新时）并（重新）启动；程序、数据、证书和网站目录都没变且还在运行时保留原来的进程
DLL="$STUBS/StandIn/bin/Debug/net10.0/StandIn.dll"
if [ ! -f "$DLL" ] || [ -n "$(find "$STUBS/StandIn" -path '*/bin' -prune -o -path '*/obj' -prune -o -type f -newer "$DLL" -print)" ]; then
  dotnet build "$STUBS/StandIn/StandIn.csproj" -nologo -v q >/dev/null
  touch "$DLL"
fi
STAMP="$(stat -c %Y "$DLL" "$STUBS/data.json" server.crt) $SITES"
answers() {
  curl -s -o /dev/null --max-time 2 https://api.vdian.com/ && curl -s -o /dev/null --max-time 2 http://localhost/
}
PID="$(cat standin.pid 2>/dev/null || true)"
if [ -n "$PID" ] && kill -0 "$PID" 2>/dev/null && [ "$STAMP" = "$(cat standin.stamp 2>/dev/null)" ] && answers; then
  echo "替身服务已在运行（pid $PID，网站目录 $SITES）"
  exit 0
fi
# 停掉旧的替身服务：本目录记下的进程，以及占着 443/80 端口的替身服务（比如另一个工作目录启动的）
for p in $PID $(ss -ltnpH '( sport = :443 or sport = :80 )' 2>/dev/null | grep -o 'pid=[0-9]*' | cut -d= -f2 | sort -u); do
  grep -qa StandIn "/proc/$p/cmdline" 2>/dev/null && kill "$p" 2>/dev/null || true
done
for i in $(seq 50); do
  ss -ltnH '( sport = :443 or sport = :80 )' | grep -q . || break
  sleep 0.1
done
cd "$STUBS/StandIn"
STANDIN_SITES="$SITES" STANDIN_DATA="$STUBS/data.json" STANDIN_CERT="$CERTS/server.crt" STANDIN_KEY="$CERTS/server.key" \
  setsid nohup dotnet "$DLL" >> "$CERTS/standin.log" 2>&1 < /dev/null &
echo $! > "$CERTS/standin.pid"
echo "$STAMP" > "$CERTS/standin.stamp"
for i in $(seq 150); do
  if answers; then
    echo "替身服务已启动（pid $(cat "$CERTS/standin.pid")，https://127.0.0.1:443 与 http://127.0.0.1:80，网站目录 $SITES）"
    exit 0
  fi
  kill -0 "$(cat "$CERTS/standin.pid")" 2>/dev/null || break
  sleep 0.2
done
echo "替身服务没有启动，见 $CERTS/standin.log" >&2
tail -5 "$CERTS/standin.log" >&2
exit 1
