# Sourced by test.sh and run.sh: installs with apt-get what the machine lacks (only when missing).
need=()
command -v mono >/dev/null 2>&1 || need+=(mono-devel)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
command -v xvfb-run >/dev/null 2>&1 || need+=(xvfb)
command -v xauth >/dev/null 2>&1 || need+=(xauth)
command -v softhsm2-util >/dev/null 2>&1 || need+=(softhsm2)
command -v pkcs11-tool >/dev/null 2>&1 || need+=(opensc)
command -v openssl >/dev/null 2>&1 || need+=(openssl)
command -v pdftotext >/dev/null 2>&1 || need+=(poppler-utils)
if [ ${#need[@]} -gt 0 ]; then
  echo "installing: ${need[*]}"
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || { echo "apt-get install failed"; exit 1; }
fi

# stubs/mono-webkit: the browser engine that Mono's WebBrowser loads (from beside the program) with this setting.
export MONO_BROWSER_ENGINE=webkit

# stubs/kernel32: build the native stand-in and map kernel32 to it for Mono.
k32=stubs/kernel32
if ls $k32/*.c >/dev/null 2>&1; then
  if [ ! -f $k32/bin/libkernel32.so ] || [ -n "$(find $k32 -name '*.c' -newer $k32/bin/libkernel32.so)" ]; then
    mkdir -p $k32/bin && gcc -shared -fPIC -O2 -o $k32/bin/libkernel32.so $k32/*.c -ldl || { echo "kernel32 stand-in: gcc failed"; exit 1; }
  fi
  export MONO_CONFIG="$PWD/$k32/bin/mono.config"
  sed "s#</configuration>#  <dllmap dll=\"kernel32\" target=\"$PWD/$k32/bin/libkernel32.so\"/>\n  <dllmap dll=\"kernel32.dll\" target=\"$PWD/$k32/bin/libkernel32.so\"/>\n  <dllmap dll=\"KERNEL32.DLL\" target=\"$PWD/$k32/bin/libkernel32.so\"/>\n</configuration>#" /etc/mono/config > "$MONO_CONFIG"
fi

# stubs/CCPkiP11: the card's PKCS#11 library in the Windows form, handing on to SoftHSM2.
p11=stubs/CCPkiP11
if [ ! -f $p11/bin/CCPkiP11.dll ] || [ $p11/CCPkiP11.c -nt $p11/bin/CCPkiP11.dll ]; then
  mkdir -p $p11/bin && gcc -shared -fPIC -O2 -o $p11/bin/CCPkiP11.dll $p11/CCPkiP11.c -ldl || { echo "CCPkiP11 stand-in: gcc failed"; exit 1; }
fi
