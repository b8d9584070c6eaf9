#!/usr/bin/env bash
# End-to-end: runs the built program beside the Discord stand-in and a process named game.
cd "$(dirname "$0")/.." && dotnet build src/RPC -v q || exit 1
export XDG_RUNTIME_DIR=$(mktemp -d) && t=$XDG_RUNTIME_DIR rpc=src/RPC/bin/Debug/net10.0/RPC
cp /bin/sleep $t/game
$t/game 100 & game=$!
python3 stubs/discord.py > $t/log & discord=$!
sleep 1
$rpc & first=$!
pass=0 fail=0
check() { if eval "$2"; then ((pass++)); else ((fail++)); echo "FAIL: $1"; fi; }
for i in {1..20}; do grep -q SET_ACTIVITY $t/log && break; sleep 1; done
check presence 'grep SET_ACTIVITY $t/log | grep "Forsaken World" | grep "Play Now" | grep -q logo-large'
check "one copy" 'timeout 10 $rpc && kill -0 $first && [ $(grep -c "^0 " $t/log) = 1 ]'
kill $game
check "follow the game" 'timeout 20 tail --pid=$first -f /dev/null'
kill $first $discord 2>/dev/null; rm -rf $t
echo "$pass passed, $fail failed"; [ $fail = 0 ]
