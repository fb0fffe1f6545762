# make test: builds the device stand-in and runs the tests under a virtual display.
# make run:  starts the updater on the stand-in with the sample device (stubs/bin/device.state).
STUB = $(CURDIR)/stubs/bin
export LD_LIBRARY_PATH := $(STUB):$(LD_LIBRARY_PATH)
export MONO_IOMAP := all

.PHONY: stub build test run

stub:
	$(MAKE) -C stubs

build: stub
	dotnet build src -v q -nologo

test: stub
	HEADSET_STUB=$(STUB)/test.state xvfb-run -a dotnet test tests -nologo

run: build
	cp stubs/device.state $(STUB)/device.state
	HEADSET_STUB=$(STUB)/device.state mono src/bin/Debug/net48/CyleRex.exe
