/* Stand-in for Windows' kernel32.dll under Mono: the kernel32 calls that the parts P/Invoke and a job
 * needs, one C file per group of calls. scripts/setup.sh (sourced by test.sh and run.sh) builds every
 * *.c here with gcc into bin/libkernel32.so and maps the names the code uses (kernel32, kernel32.dll,
 * KERNEL32.DLL) to it through Mono's dllmap (MONO_CONFIG). */
