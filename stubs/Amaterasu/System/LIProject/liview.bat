#!/bin/sh
# 代替: Amaterasu 文書の閲覧プログラム (%LI_HOME%\System\LIProject\liview.bat)。
# LeafThrough は Amaterasu のフォルダで「アプリケーションで開く」を選ぶと
#   liview.bat -image "<フォルダ>"
# をこのフォルダで起動する。ここでは表示はせず、フォルダのページ画像を名前順に数えて
# 標準出力 (LeafThrough の標準出力) に 1 行 "liview: <フォルダ>: <枚数> pages: <画像名 ...>" を書く。
if [ "$1" != "-image" ] || [ ! -d "$2" ]; then
	echo "liview: usage: liview.bat -image <folder>" >&2
	exit 1
fi
pages=$(ls "$2" | grep -i -E '\.(jpe?g|png|bmp|gif|tiff?)$' | sort)
count=$(printf '%s\n' "$pages" | grep -c .)
echo "liview: $2: $count pages: $(echo $pages)"
