/*
 * 代替: user32.dll のうち LeafThrough が呼ぶ関数 (キーの状態、前面のウィンドウ、
 * ウィンドウのスタイル・スクロール位置・メッセージ、アイコンの破棄)。win32.c と同じく libwin32.so に入る。
 *
 * Mono の Windows フォームのウィンドウは Windows のウィンドウではなく、この関数からは
 * キーボードにも Windows のウィンドウにも届かない。どれも何もしていない機械の答え
 * (キーは押されていない、前面のウィンドウはない、スクロールバーはない) を返す。
 */
#include <stddef.h>
#include <stdint.h>

/* キーが押されていない (最上位ビットも最下位ビットも立たない) */
short GetAsyncKeyState(int vKey)
{
	(void)vKey;
	return 0;
}

/* 前面のウィンドウはない (NULL) */
void *GetForegroundWindow(void)
{
	return NULL;
}

/* ウィンドウの文字列はない: 空文字列にして 0 文字を返す (UTF-16) */
int GetWindowTextW(void *hWnd, uint16_t *lpString, int nMaxCount)
{
	(void)hWnd;
	if (lpString != NULL && nMaxCount > 0)
		lpString[0] = 0;
	return 0;
}

/* CharSet.Unicode の DllImport は GetWindowText の名前でも探される */
int GetWindowText(void *hWnd, uint16_t *lpString, int nMaxCount)
{
	return GetWindowTextW(hWnd, lpString, nMaxCount);
}

/* ウィンドウのスタイルなどは何も立っていない (WS_HSCROLL もない) */
int GetWindowLong(void *hWnd, int nIndex)
{
	(void)hWnd, (void)nIndex;
	return 0;
}

/* スクロールバーはないので位置は 0 */
int GetScrollPos(void *hWnd, int nBar)
{
	(void)hWnd, (void)nBar;
	return 0;
}

/* 受け取るウィンドウはないので、メッセージは処理されず 0 */
intptr_t SendMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
	(void)hWnd, (void)msg, (void)wParam, (void)lParam;
	return 0;
}

/* シェルのアイコンは作られない (SHGetFileInfo の hIcon は 0) ので、破棄するものはない */
int DestroyIcon(void *hIcon)
{
	(void)hIcon;
	return 1;
}
