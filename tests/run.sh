#!/bin/bash
# The start: OCRCapture.exe with only Produire.Core.dll beside it runs its bundled script with the arguments.
dir=$(mktemp -d)
cp bin/OCRCapture.exe bin/Produire.Core.dll "$dir"
actual=$(cd "$dir" && mono OCRCapture.exe screen-01.png "two words" 2>&1)
status=$?
rm -rf "$dir"
expected="OCRCapture.rdrx
utopiat.Host, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11
Produire.Core, Version=0.1.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11
Produire.CoreLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11
utopiat.Control, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11
Produire.WinControl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11
Produire.PGraphics, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11
Produire.Data, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11
screen-01.png two words"
if [ $status = 0 ] && [ "$actual" = "$expected" ]; then
	echo "1 passed, 0 failed"
else
	echo "start: exit $status, printed:"
	echo "$actual"
	echo "0 passed, 1 failed"
	exit 1
fi
