#!/usr/bin/env bash
# Builds the program and runs it in a temporary folder against stubs/push_server.py on a loopback port.
cd "$(dirname "$0")/.." || exit 1
tmp=$(mktemp -d)
dotnet build -o "$tmp/bin" -v q || exit 1
port=$((20000 + RANDOM % 20000))
python3 stubs/push_server.py $port > "$tmp/pushes" 2> "$tmp/log" &
pid=$!
for i in $(seq 50); do (: > /dev/tcp/127.0.0.1/$port) 2> /dev/null && break; sleep 0.1; done
passed=0 failed=0

# boot KEY: runs the program with that KEY in [ComputerIsOn]
boot()
{
     printf '[Other]\nKEY=other\n[ComputerIsOn]\nCODE=c1\nUUID=u-2\nKEY=%s\nURL=http://127.0.0.1:%s/api/push\n' \
          "$1" $port > "$tmp/C:\\ComBootApplication.ini"
     (cd "$tmp" && dotnet bin/ComBootApplication.dll > out 2>&1) 2> /dev/null
}

# result NAME: counts the last command's outcome
result()
{
     if [ $? = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; cat "$tmp/out"; fi
}

! boot '' && grep -q WebException "$tmp/out" && [ ! -s "$tmp/pushes" ]
result "failed push"
boot 'k&=+y' && grep -q '잠시만 기다려주세요' "$tmp/out" \
     && grep -qxF 'code=c1 uuid=u-2 secret_key=k&=+y body=지금 컴퓨터가 켜졌어요!' "$tmp/pushes"
result "boot push"

kill $pid
rm -rf "$tmp"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
