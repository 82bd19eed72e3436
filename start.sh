#!/usr/bin/env bash
# Builds the program and the CBC stand-in, installs the program into install/TEXT005, starts it
# from there and runs the stand-in in the foreground (type "card NN CARD" or "end NN" into it).
#   ./start.sh          TEXT008 for the stand-in on 127.0.0.1:1771, written unless one is there
#   ./start.sh db       no TEXT008: the configuration comes from the back-office database
#   ./start.sh serial   TEXT008 names the serial port /tmp/ttyCBC, which socat links to the stand-in
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q -clp:ErrorsOnly src/WindowsFormsAppIDENTFID.csproj -o install/TEXT005
dotnet build -nologo -v q -clp:ErrorsOnly stubs/CBC/CBC.csproj -o install/CBC
cd install/TEXT005
serial=/tmp/ttyCBC
bicos='01;1;1;GASOLINA\n02;2;1;ETANOL\n03;3;2;DIESEL\n04;4;2;GASOLINA\n'
case "${1:-}" in
  db) rm -f TEXT008 ;;
  serial) printf "$serial\n$bicos" > TEXT008 ;;
  *) if [ ! -f TEXT008 ] || grep -qx "$serial" TEXT008; then printf "127.0.0.1:1771\n$bicos" > TEXT008; fi ;;
esac
[ -n "$DISPLAY" ] || xvfb=(xvfb-run -a)
trap 'kill $(jobs -p) 2>/dev/null' EXIT
(
  sleep 2
  if [ "${1:-}" = serial ]; then
    socat pty,link=$serial,raw,echo=0 tcp:127.0.0.1:1771 & sleep 1
  fi
  LANG=pt_BR.UTF-8 "${xvfb[@]}" mono WindowsFormsAppIDENTFID.exe
) &
mono ../CBC/CBC.exe 1771
