# MaxBlox: build, database, start and tests (Mono, SQLite, mono-fastcgi-server4 behind nginx).
PORT ?= 8080
SITE := site
BIN := $(SITE)/bin
DB := $(SITE)/App_Data/maxblox.db
REFS := -r:System.Web -r:System.Data -r:System.Configuration -r:System.Web.Extensions -r:System.Drawing -r:System.Xml
APP_SRC := src/Display/Display.aspx.cs src/ASP/transdoc_aspx.cs src/ASP/global_asax.cs \
	src/UserWizard/UserWizard.aspx.cs $(wildcard src/Framework/*.cs)

.PHONY: all build db db-reset run stop test clean

all: build

build: $(BIN)/MaxBlox.dll $(BIN)/AjaxControlToolkit.dll $(SITE)/UserWizard.aspx

build/transdoc.res: src/ASP/transdoc_aspx.resource.html tools/mkres.py
	mkdir -p build
	python3 tools/mkres.py $< $@ 16137 272

$(BIN)/MaxBlox.dll: $(APP_SRC) build/transdoc.res
	mkdir -p $(BIN)
	mcs -nologo -target:library -nowarn:618,162,168,169,219,253,414,649,109 $(REFS) -win32res:build/transdoc.res -out:$@ $(APP_SRC)

$(BIN)/AjaxControlToolkit.dll: $(wildcard stubs/AjaxControlToolkit/*.cs)
	mkdir -p $(BIN)
	mcs -nologo -target:library -r:System.Web -out:$@ $^

$(SITE)/UserWizard.aspx: src/UserWizard/UserWizard.aspx
	cp $< $@

# The database is made from the schema and seed when it is missing; db-reset makes it anew.
db:
	test -f $(DB) || { mkdir -p $(dir $(DB)) && cat db/schema.sql db/seed.sql | sqlite3 $(DB); }

db-reset:
	rm -f $(DB)
	$(MAKE) db

run: build db
	PORT=$(PORT) tools/site.sh start

stop:
	tools/site.sh stop

tests/browser/node_modules: tests/browser/package.json
	cd tests/browser && npm install --no-audit --no-fund
	touch $@

test: build tests/browser/node_modules
	python3 -m pytest -q tests

clean:
	rm -rf build $(BIN) $(SITE)/UserWizard.aspx
