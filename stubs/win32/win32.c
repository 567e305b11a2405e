/*
 * 代替: Windows の DLL (kernel32.dll ほか) のうち、製品のコードが DllImport で呼ぶ関数。
 * Linux には Windows の DLL がないので、Mono はプログラムの .config の dllmap で
 * この libwin32.so を読む (DLL ごとに dllmap を 1 行)。呼ばれる関数だけを持ち、
 * Linux でできることは本当に行う。関数を足すときは DLL ごとの節に足す。
 *
 * 文字列: CharSet.Ansi の文字列を Mono は UTF-8 で渡すので、ファイルにも UTF-8 のまま書く。
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* ---- 共通 ---- */

/* Windows のパス (\ 区切り) を Linux のパスにする。呼び出し側で free する。 */
static char *unix_path(const char *path)
{
	char *p = strdup(path), *c;
	if (p)
		for (c = p; *c; c++)
			if (*c == '\\')
				*c = '/';
	return p;
}

/* ファイル全体を読む (ないときは空)。呼び出し側で free する。 */
static char *read_all(const char *path)
{
	FILE *f = fopen(path, "rb");
	long n = 0;
	char *buf;
	if (f && fseek(f, 0, SEEK_END) == 0)
		n = ftell(f), rewind(f);
	buf = malloc(n > 0 ? n + 1 : 1);
	if (!buf) {
		if (f)
			fclose(f);
		return NULL;
	}
	n = (f && n > 0) ? (long)fread(buf, 1, n, f) : 0;
	buf[n] = 0;
	if (f)
		fclose(f);
	return buf;
}

/* 前後の空白を除いた [s, e) が name と (大文字小文字を区別せず) 等しいか */
static int same_name(const char *s, const char *e, const char *name)
{
	size_t n;
	while (s < e && isspace((unsigned char)*s))
		s++;
	while (e > s && isspace((unsigned char)e[-1]))
		e--;
	n = strlen(name);
	return (size_t)(e - s) == n && strncasecmp(s, name, n) == 0;
}

/* 行が節の見出し [name] なら name の範囲を返す */
static int section_of(const char *s, const char *e, const char **ns, const char **ne)
{
	while (s < e && isspace((unsigned char)*s))
		s++;
	if (s >= e || *s != '[')
		return 0;
	*ns = s + 1;
	*ne = memchr(*ns, ']', e - *ns);
	if (!*ne)
		*ne = e;
	return 1;
}

/* ---- kernel32.dll ---- */

/*
 * WritePrivateProfileString: INI ファイルの節 app のキー key に値 value を書く。
 * ファイル・節・キーがなければ作る。value が NULL ならキーを、key が NULL なら節ごと消す。
 * 節名・キー名は大文字小文字を区別しない。成功で 0 以外を返す。
 */
unsigned int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
	char *path, *text, *out, *line, *next, *end;
	const char *ns, *ne;
	size_t len;
	int in_sec = 0, found_sec = 0, done = 0;
	char *ins = NULL; /* 節の最後の空でない行の後ろ (キーを足す位置) */
	FILE *f;

	if (!app || !file)
		return 0;
	path = unix_path(file);
	text = path ? read_all(path) : NULL;
	len = text ? strlen(text) : 0;
	/* 改行が \r\n になっても足りる大きさ */
	out = malloc(2 * len + strlen(app) + (key ? strlen(key) : 0) + (value ? strlen(value) : 0) + 16);
	if (!path || !text || !out) {
		free(path), free(text), free(out);
		return 0;
	}
	*out = 0;
	end = out;

#define PUT(s, n) (memcpy(end, (s), (n)), end += (n), *end = 0)
#define PUTKEY() (PUT(key, strlen(key)), PUT("=", 1), PUT(value, strlen(value)), PUT("\r\n", 2))

	for (line = text; *line; line = next) {
		char *le = strchr(line, '\n');
		char *ce;
		next = le ? le + 1 : line + strlen(line);
		ce = (le ? le : next);
		if (ce > line && ce[-1] == '\r')
			ce--;
		if (section_of(line, ce, &ns, &ne)) {
			if (in_sec && !done && key && value) {
				/* 節の終わり: まだ書いていないキーを足す */
				char *rest = strdup(ins);
				end = ins;
				*end = 0;
				PUTKEY();
				PUT(rest, strlen(rest));
				free(rest);
				done = 1;
			}
			in_sec = same_name(ns, ne, app);
			if (in_sec) {
				found_sec = 1;
				if (!key)
					continue; /* 節ごと消す */
			}
		} else if (in_sec) {
			char *eq = memchr(line, '=', ce - line);
			if (!key)
				continue;
			if (!done && eq && same_name(line, eq, key)) {
				done = 1;
				if (value) {
					PUTKEY();
					ins = end;
				}
				continue;
			}
		}
		PUT(line, ce - line);
		PUT("\r\n", 2);
		if (in_sec && (ce > line))
			ins = end;
		else if (in_sec && !ins)
			ins = end;
	}
	if (in_sec && !done && key && value) {
		char *rest = strdup(ins ? ins : end);
		end = ins ? ins : end;
		*end = 0;
		PUTKEY();
		PUT(rest, strlen(rest));
		free(rest);
		done = 1;
	}
	if (!found_sec && key && value) {
		PUT("[", 1), PUT(app, strlen(app)), PUT("]\r\n", 3);
		PUTKEY();
	}
#undef PUTKEY
#undef PUT

	f = fopen(path, "wb");
	if (f) {
		fwrite(out, 1, end - out, f);
		if (fclose(f) != 0)
			f = NULL;
	}
	free(path), free(text), free(out);
	return f != NULL;
}
