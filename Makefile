APP = src/zalderio/dotnet-bundles/OCRCapture
KEY = -delaysign+ -keyfile:stubs/produire.pub
LIBS = $(patsubst %,bin/%.dll,utopiat.Host Produire.Core Produire.CoreLibrary utopiat.Control Produire.WinControl Produire.PGraphics Produire.Data)
V = 1.0.0.0

bin/OCRCapture.exe: $(APP)/*.cs $(APP)/OCRCapture.rdrx bin/PApplication.resources
	mcs -out:$@ -r:bin/Produire.Core.dll -resource:bin/PApplication.resources,OCRCapture.PApplication.resources -resource:$(APP)/OCRCapture.rdrx,OCRCapture.OCRCapture.rdrx $(APP)/*.cs

bin/PApplication.resources: $(LIBS)
	csharp -e 'var w = new System.Resources.ResourceWriter("$@"); foreach (var f in "$^".Split()) w.AddResource(System.Reflection.AssemblyName.GetAssemblyName(f).FullName, System.IO.File.ReadAllBytes(f)); w.Close();'

bin/Produire.Core.dll: stubs/Produire.Core.cs
	mkdir -p bin && mcs -t:library $(KEY) -out:$@ $<

bin/utopiat.Host.dll: V = 0.1.0.0
bin/%.dll:
	mkdir -p bin && echo '[assembly: System.Reflection.AssemblyVersion("$(V)")]' > bin/$*.cs
	mcs -t:library $(KEY) -out:$@ bin/$*.cs

test: bin/OCRCapture.exe
	bash tests/run.sh

.PHONY: test
