/*
 * 代替: mpr.dll の WNetGetConnection (LeafThrough がネットワークドライブの割り当て先を調べる)。
 * win32.c と同じく libwin32.so に入り、.config の dllmap (mpr.dll) で読まれる。
 * Linux (Mono) にはドライブ文字の割り当てがない (MONO_IOMAP はドライブ文字を落とす) ので、
 * どのドライブ名にも「ネットワークドライブとして接続されていない」(ERROR_NOT_CONNECTED) を返し、
 * 受け取り側のバッファには触れない。\\サーバ\共有 の UNC パスはそのまま使われる。
 */
#include <stdint.h>

#define ERROR_NOT_CONNECTED 2250

int WNetGetConnection(const uint16_t *lpLocalName, uint16_t *lpRemoteName, int *lpnLength)
{
	(void)lpLocalName;
	(void)lpRemoteName;
	(void)lpnLength;
	return ERROR_NOT_CONNECTED;
}
