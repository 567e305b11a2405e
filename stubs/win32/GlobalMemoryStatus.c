/*
 * 代替: kernel32.dll の GlobalMemoryStatus (GetPageText と LeafThrough が呼ぶ)。
 * Linux の sysinfo から物理メモリとスワップの量を返す。win32.c と同じく libwin32.so に入る。
 */
#include <stddef.h>
#include <stdint.h>
#include <sys/sysinfo.h>

typedef struct {
	uint32_t dwLength;
	uint32_t dwMemoryLoad;
	uint32_t dwTotalPhys;
	uint32_t dwAvailPhys;
	uint32_t dwTotalPageFile;
	uint32_t dwAvailPageFile;
	uint32_t dwTotalVirtual;
	uint32_t dwAvailVirtual;
} MEMORYSTATUS;

/* DWORD に収まらない量は 0xFFFFFFFF にする (4 GB を超える機械での Windows と同じ) */
static uint32_t clamp_dword(unsigned long long v)
{
	return v > 0xFFFFFFFFull ? 0xFFFFFFFFu : (uint32_t)v;
}

int GlobalMemoryStatus(MEMORYSTATUS *m)
{
	struct sysinfo si;
	unsigned long long unit, total, avail;

	if (m == NULL || sysinfo(&si) != 0)
		return 0;
	unit = si.mem_unit ? si.mem_unit : 1;
	total = (unsigned long long)si.totalram * unit;
	avail = ((unsigned long long)si.freeram + si.bufferram) * unit;
	m->dwLength = sizeof(MEMORYSTATUS);
	m->dwMemoryLoad = total ? (uint32_t)((total - avail) * 100 / total) : 0;
	m->dwTotalPhys = clamp_dword(total);
	m->dwAvailPhys = clamp_dword(avail);
	m->dwTotalPageFile = clamp_dword(total + (unsigned long long)si.totalswap * unit);
	m->dwAvailPageFile = clamp_dword(avail + (unsigned long long)si.freeswap * unit);
	/* 64 ビットのプロセスの仮想アドレス空間は DWORD に収まらない */
	m->dwTotalVirtual = 0xFFFFFFFFu;
	m->dwAvailVirtual = 0xFFFFFFFFu;
	return 1;
}
