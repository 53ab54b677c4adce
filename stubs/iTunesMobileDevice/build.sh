#!/usr/bin/env bash
# Builds the phone stand-in (iTunesMobileDevice.dll + CoreFoundation.dll entry points in one
# library) with the machine's C compiler into stubs/iTunesMobileDevice/bin/.
# The copy named iTunesMobileDevice.dll lets ITunes.SetMobileDeviceComponent accept the folder.
set -eu
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -Wall -Wno-unused-result -fvisibility=hidden -o bin/libiTunesMobileDevice.so mobiledevice.c -lpthread
cp bin/libiTunesMobileDevice.so bin/iTunesMobileDevice.dll
