/*
 * 代替: shell32.dll の SHFileOperation, ShellExecuteEx, SHGetFileInfo (LeafThrough が呼ぶ)。
 * win32.c と同じく libwin32.so に入り、.config の dllmap (shell32.dll) で読まれる。
 * SHFileOperation はコピー・移動・削除を本当に行い、FOF_ALLOWUNDO の削除は
 * freedesktop のごみ箱 ($XDG_DATA_HOME/Trash、既定は ~/.local/share/Trash) へ .trashinfo を付けて移す。
 * 確認や進行状況の画面は出さない (確認には「はい」と答えたものとして進める)。
 * ShellExecuteEx の "properties" は、シェルのプロパティシートの代わり (stubs/PropertySheet) を
 * この .so と同じフォルダから mono で起動する。
 * SHGetFileInfo は表示名だけを返す (シェルのアイコンはないので hIcon は 0)。
 *
 * 文字列: CharSet.Unicode は UTF-16、LPTStr (SHELLEXECUTEINFO) は Mono では UTF-8 で渡される。
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>
#include <dirent.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <dlfcn.h>
#include <libgen.h>
#include <spawn.h>

extern char **environ;

typedef uint16_t WCHAR;

/* ---- 共通 ---- */

/* UTF-16 (長さ n、-1 なら 0 終端まで) を UTF-8 にし、\ を / にする。呼び出し側で free する。 */
static char *path_from_utf16(const WCHAR *s, long n)
{
	long i;
	char *out, *o;
	if (n < 0)
		for (n = 0; s[n]; n++)
			;
	out = o = malloc(n * 3 + 1);
	if (!out)
		return NULL;
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c == '\\')
			c = '/';
		if (c < 0x80)
			*o++ = c;
		else if (c < 0x800)
			*o++ = 0xC0 | c >> 6, *o++ = 0x80 | (c & 0x3F);
		else if (c < 0x10000)
			*o++ = 0xE0 | c >> 12, *o++ = 0x80 | ((c >> 6) & 0x3F), *o++ = 0x80 | (c & 0x3F);
		else
			*o++ = 0xF0 | c >> 18, *o++ = 0x80 | ((c >> 12) & 0x3F), *o++ = 0x80 | ((c >> 6) & 0x3F), *o++ = 0x80 | (c & 0x3F);
	}
	*o = 0;
	return out;
}

/* UTF-8 を UTF-16 の固定長バッファ (size 文字、0 終端) に書く */
static void utf8_to_utf16(const char *s, WCHAR *out, int size)
{
	const unsigned char *p = (const unsigned char *)s;
	int n = 0;
	while (*p && n < size - 2) {
		uint32_t c = *p++;
		if (c >= 0xF0 && p[0] && p[1] && p[2])
			c = ((c & 7) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F), p += 3;
		else if (c >= 0xE0 && p[0] && p[1])
			c = ((c & 0xF) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F), p += 2;
		else if (c >= 0xC0 && p[0])
			c = ((c & 0x1F) << 6) | (p[0] & 0x3F), p += 1;
		if (c >= 0x10000)
			out[n++] = 0xD800 + ((c - 0x10000) >> 10), c = 0xDC00 + ((c - 0x10000) & 0x3FF);
		out[n++] = c;
	}
	out[n] = 0;
}

/* a + "/" + b。呼び出し側で free する。 */
static char *join(const char *a, const char *b)
{
	size_t la = strlen(a);
	char *p = malloc(la + strlen(b) + 2);
	if (p)
		sprintf(p, "%s%s%s", a, (la && a[la - 1] == '/') ? "" : "/", b);
	return p;
}

/* パスの最後の要素 (末尾の / は除く) */
static const char *base_name(char *path)
{
	size_t n = strlen(path);
	char *s;
	while (n > 1 && path[n - 1] == '/')
		path[--n] = 0;
	s = strrchr(path, '/');
	return (s && s[1]) ? s + 1 : path;
}

static int is_dir(const char *path)
{
	struct stat st;
	return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* path の親フォルダまでを作る */
static void make_parents(const char *path)
{
	char *p = strdup(path), *s;
	if (!p)
		return;
	for (s = p + 1; (s = strchr(s, '/')) != NULL; s++) {
		*s = 0;
		mkdir(p, 0777);
		*s = '/';
	}
	free(p);
}

/* ファイルまたはフォルダ (中身ごと) を消す。成功で 0 */
static int remove_all(const char *path)
{
	struct stat st;
	if (lstat(path, &st) != 0)
		return -1;
	if (S_ISDIR(st.st_mode)) {
		DIR *d = opendir(path);
		struct dirent *e;
		int r = 0;
		if (!d)
			return -1;
		while ((e = readdir(d)) != NULL) {
			char *c;
			if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, ".."))
				continue;
			c = join(path, e->d_name);
			r |= c ? remove_all(c) : -1;
			free(c);
		}
		closedir(d);
		return r ? r : rmdir(path);
	}
	return unlink(path);
}

/* ファイルまたはフォルダ (中身ごと) を写す。既存のファイルは上書きする。成功で 0 */
static int copy_all(const char *from, const char *to)
{
	struct stat st;
	if (stat(from, &st) != 0)
		return -1;
	if (S_ISDIR(st.st_mode)) {
		DIR *d;
		struct dirent *e;
		int r = 0;
		if (mkdir(to, st.st_mode & 0777) != 0 && !is_dir(to))
			return -1;
		if (!(d = opendir(from)))
			return -1;
		while ((e = readdir(d)) != NULL) {
			char *a, *b;
			if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, ".."))
				continue;
			a = join(from, e->d_name), b = join(to, e->d_name);
			r |= (a && b) ? copy_all(a, b) : -1;
			free(a), free(b);
		}
		closedir(d);
		return r;
	} else {
		char buf[65536];
		ssize_t n = 0;
		int in = open(from, O_RDONLY), out;
		if (in < 0)
			return -1;
		out = open(to, O_WRONLY | O_CREAT | O_TRUNC, st.st_mode & 0777);
		if (out < 0) {
			close(in);
			return -1;
		}
		while ((n = read(in, buf, sizeof buf)) > 0)
			if (write(out, buf, n) != n) {
				n = -1;
				break;
			}
		close(in);
		return (close(out) != 0 || n < 0) ? -1 : 0;
	}
}

/* 名前を変えて移す。別のファイルシステムへはコピーしてから元を消す。成功で 0 */
static int move_all(const char *from, const char *to)
{
	if (rename(from, to) == 0)
		return 0;
	if (errno != EXDEV || copy_all(from, to) != 0)
		return -1;
	return remove_all(from);
}

/* ---- ごみ箱 (freedesktop.org Trash specification) ---- */

/* パスを .trashinfo の Path= 用に URL エンコードして f に書く */
static void write_escaped(FILE *f, const char *s)
{
	for (; *s; s++) {
		unsigned char c = *s;
		if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || strchr("/-_.~", c))
			fputc(c, f);
		else
			fprintf(f, "%%%02X", c);
	}
}

/* path をユーザーのごみ箱へ移す。成功で 0 */
static int move_to_trash(const char *path)
{
	const char *data = getenv("XDG_DATA_HOME"), *home = getenv("HOME");
	char trash[2048], files[4096], infodir[2064], info[4096], name[1024], abs[4096];
	char *copy, *dot;
	const char *base;
	int i, fd = -1, r = -1;
	struct stat st;
	FILE *f;
	time_t now = time(NULL);
	char date[32];

	if (lstat(path, &st) != 0)
		return -1;
	if (data && *data)
		snprintf(trash, sizeof trash, "%s/Trash", data);
	else if (home)
		snprintf(trash, sizeof trash, "%s/.local/share/Trash", home);
	else
		return -1;
	snprintf(files, sizeof files, "%s/files/", trash);
	snprintf(infodir, sizeof infodir, "%s/info/", trash);
	make_parents(files);
	make_parents(infodir);
	chmod(trash, 0700);

	if (path[0] == '/')
		snprintf(abs, sizeof abs, "%s", path);
	else if (getcwd(abs, sizeof abs))
		snprintf(abs + strlen(abs), sizeof abs - strlen(abs), "/%s", path);
	copy = strdup(abs);
	if (!copy)
		return -1;
	base = base_name(copy);

	/* ごみ箱の中の名前: 重なるときは拡張子の前に .2, .3 ... を入れる */
	for (i = 1; i < 10000 && fd < 0; i++) {
		if (i == 1)
			snprintf(name, sizeof name, "%s", base);
		else if ((dot = strrchr(base, '.')) != NULL && dot != base)
			snprintf(name, sizeof name, "%.*s.%d%s", (int)(dot - base), base, i, dot);
		else
			snprintf(name, sizeof name, "%s.%d", base, i);
		snprintf(info, sizeof info, "%s%s.trashinfo", infodir, name);
		fd = open(info, O_WRONLY | O_CREAT | O_EXCL, 0600);
		if (fd < 0 && errno != EEXIST)
			break;
	}
	if (fd >= 0 && (f = fdopen(fd, "w")) != NULL) {
		strftime(date, sizeof date, "%Y-%m-%dT%H:%M:%S", localtime(&now));
		fputs("[Trash Info]\nPath=", f);
		write_escaped(f, copy);
		fprintf(f, "\nDeletionDate=%s\n", date);
		fclose(f);
		strncat(files, name, sizeof files - strlen(files) - 1);
		r = move_all(copy, files);
		if (r != 0)
			unlink(info);
	} else if (fd >= 0) {
		close(fd);
	}
	free(copy);
	return r;
}

/* ---- shell32.dll ---- */

#define FO_MOVE 1
#define FO_COPY 2
#define FO_DELETE 3
#define FOF_MULTIDESTFILES 0x0001
#define FOF_ALLOWUNDO 0x0040
#define DE_SAMEFILE 0x71
#define DE_UNKNOWN 0x402
#define ERROR_FILE_NOT_FOUND 2

typedef struct {
	void *hwnd;
	uint32_t wFunc;
	const WCHAR *pFrom;
	const WCHAR *pTo;
	uint16_t fFlags;
	int32_t fAnyOperationsAborted;
	void *hNameMappings;
	const WCHAR *lpszProgressTitle;
} SHFILEOPSTRUCT;

/* 0 区切り・空文字列終わりのパス一覧の i 番目 (無ければ NULL)。呼び出し側で free する。 */
static char *list_item(const WCHAR *list, int i)
{
	const WCHAR *s = list;
	long n;
	if (!s)
		return NULL;
	for (;;) {
		for (n = 0; s[n]; n++)
			;
		if (n == 0)
			return NULL;
		if (i-- == 0)
			return path_from_utf16(s, n);
		s += n + 1;
	}
}

/*
 * pFrom の各パスを pTo へコピー・移動する、または削除する。
 * 宛先: pTo が既存のフォルダならその中へ同じ名前で、そうでなければ pTo という名前で
 * (元が複数で FOF_MULTIDESTFILES が無いときは pTo をフォルダとして作る)。成功で 0。
 */
int SHFileOperation(SHFILEOPSTRUCT *op)
{
	char *from, *to = NULL, *dest, *second = list_item(op->pFrom, 1);
	int i, r = 0, many = second != NULL;

	free(second);

	op->fAnyOperationsAborted = 0;
	if (op->wFunc != FO_MOVE && op->wFunc != FO_COPY && op->wFunc != FO_DELETE)
		return DE_UNKNOWN;
	for (i = 0; r == 0 && (from = list_item(op->pFrom, i)) != NULL; i++) {
		struct stat st;
		if (lstat(from, &st) != 0) {
			r = ERROR_FILE_NOT_FOUND;
		} else if (op->wFunc == FO_DELETE) {
			if ((op->fFlags & FOF_ALLOWUNDO) ? move_to_trash(from) : remove_all(from))
				r = DE_UNKNOWN;
		} else {
			to = list_item(op->pTo, (op->fFlags & FOF_MULTIDESTFILES) ? i : 0);
			if (!to) {
				r = DE_UNKNOWN;
			} else {
				if (many && !(op->fFlags & FOF_MULTIDESTFILES) && !is_dir(to)) {
					make_parents(to);
					mkdir(to, 0777);
				}
				dest = is_dir(to) ? join(to, base_name(from)) : strdup(to);
				if (!dest) {
					r = DE_UNKNOWN;
				} else {
					struct stat sd;
					make_parents(dest);
					if (stat(dest, &sd) == 0 && sd.st_dev == st.st_dev && sd.st_ino == st.st_ino)
						r = DE_SAMEFILE;
					else if ((op->wFunc == FO_MOVE ? move_all(from, dest) : copy_all(from, dest)) != 0)
						r = DE_UNKNOWN;
					free(dest);
				}
				free(to);
			}
		}
		free(from);
	}
	return r;
}

typedef struct {
	int32_t cbSize;
	int32_t fMask;
	void *hwnd;
	const char *lpVerb;
	const char *lpFile;
	const char *lpParameters;
	const char *lpDirectory;
	int32_t nShow;
	void *hInstApp;
	void *lpIDList;
	const char *lpClass;
	void *hkeyClass;
	int32_t dwHotKey;
	void *hIcon;
	void *hProcess;
} SHELLEXECUTEINFO;

#define SE_ERR_FNF 2
#define SE_ERR_NOASSOC 31

/*
 * 動詞 "properties": シェルのプロパティシートの代わりに、この .so と同じフォルダの PropertySheet.exe を
 * 対象のパスで起動する (sh の & で切り離すので待たない)。対象があれば成功 (hInstApp > 32、
 * hProcess は NULL: Windows でもシートはシェルの中に開く)。ほかの動詞は扱わない (関連付けなし)。
 */
int ShellExecuteEx(SHELLEXECUTEINFO *info)
{
	char *path, *so, *sheet;
	struct stat st;
	Dl_info self;
	int ok;

	info->hProcess = NULL;
	if (!info->lpVerb || strcasecmp(info->lpVerb, "properties") != 0 || !info->lpFile) {
		info->hInstApp = (void *)(intptr_t)SE_ERR_NOASSOC;
		return 0;
	}
	path = strdup(info->lpFile);
	if (!path)
		return 0;
	for (char *c = path; *c; c++)
		if (*c == '\\')
			*c = '/';
	ok = stat(path, &st) == 0;
	if (ok && dladdr((void *)ShellExecuteEx, &self) && (so = strdup(self.dli_fname)) != NULL) {
		sheet = malloc(strlen(so) + 32);
		if (sheet) {
			pid_t pid;
			char *argv[] = { "sh", "-c", "mono \"$0\" \"$1\" &", sheet, path, NULL };
			sprintf(sheet, "%s/PropertySheet.exe", dirname(so));
			if (posix_spawnp(&pid, "sh", NULL, NULL, argv, environ) == 0)
				waitpid(pid, NULL, 0);
			free(sheet);
		}
		free(so);
	}
	free(path);
	info->hInstApp = (void *)(intptr_t)(ok ? 42 : SE_ERR_FNF);
	return ok;
}

typedef struct {
	void *hIcon;
	int32_t iIcon;
	uint32_t dwAttributes;
	WCHAR szDisplayName[260];
	WCHAR szTypeName[80];
} SHFILEINFO;

#define SHGFI_USEFILEATTRIBUTES 0x10

/*
 * 表示名 (パスの最後の要素、ルートは "/") を返す。シェルのアイコンは無いので hIcon は 0。
 * SHGFI_USEFILEATTRIBUTES が無ければ、無いパスには 0 を返す。
 */
intptr_t SHGetFileInfo(const WCHAR *pszPath, int32_t attrs, SHFILEINFO *psfi, int32_t cb, uint32_t flags)
{
	char *path;
	struct stat st;
	(void)attrs;
	if (!psfi || cb < (int32_t)sizeof(SHFILEINFO))
		return 0;
	memset(psfi, 0, sizeof(SHFILEINFO));
	if (!pszPath || !(path = path_from_utf16(pszPath, -1)))
		return 0;
	if (!(flags & SHGFI_USEFILEATTRIBUTES) && stat(path, &st) != 0) {
		free(path);
		return 0;
	}
	utf8_to_utf16(base_name(path), psfi->szDisplayName, 260);
	free(path);
	return 1;
}
