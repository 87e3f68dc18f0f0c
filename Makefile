# Build, test and start the servo drive setup program under Mono (see README.md).
SHIM := stubs/serial-line/libptyshim.so

.PHONY: build test run

$(SHIM): stubs/serial-line/ptyshim.c
	gcc -shared -fPIC -O2 -o $@ $< -ldl

build: $(SHIM)
	dotnet build src/ZenlaLin.csproj
	dotnet build stubs/drive/Drive.csproj

test: $(SHIM)
	LD_PRELOAD=$(CURDIR)/$(SHIM) xvfb-run -a dotnet test tests/ZenlaLin.Tests.csproj

run: build
	stubs/start-with-drive.sh
