/*
 * Stand-in for the card readers (mwrf32, Mwic_32 / mwic_32 / MWIC_32, Mwic_32_0607, lf_pos_dll,
 * YLE280_API), devices that these machines lack. One source, built by the EVipManager build into a
 * lib<name>.so for each DLL name. The card on the reader is kept in a file, ALBELIX_CARD (default
 * /tmp/albelix-card.bin); a missing file is a new card. It holds an M1 card (16 sectors of 4 blocks,
 * key A checked on authentication), an SLE4442 card (256 bytes, 3-byte PSC, error counter 3) and an
 * SLE4428 card (1024 bytes, 2-byte PSC, error counter 8). A new SLE4442 card is one the store has
 * prepared for this system (mark ISSSOFT at 128, PSC 36 24 38); a new SLE4428 card is factory blank.
 * Only the functions that Device/ calls are here.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct {
    char magic[4];
    unsigned int snr;
    unsigned char m1[64][16];
    unsigned char s42[256], s42psc[3];
    int s42err;
    unsigned char s28[1024], s28psc[2];
    int s28err;
} Card;

static Card card;
static unsigned char keys[16][6];
static int selected, authsec = -1, s42ok, s28ok;

static const char *path(void)
{
    const char *p = getenv("ALBELIX_CARD");
    return p && *p ? p : "/tmp/albelix-card.bin";
}

static void blank(void)
{
    memset(&card, 0, sizeof card);
    memcpy(card.magic, "CRD1", 4);
    card.snr = 0x5A000000u | ((unsigned)time(NULL) & 0xFFFFFFu);
    for (int s = 0; s < 16; s++) {
        unsigned char *t = card.m1[s * 4 + 3];
        memset(t, 0xFF, 16);
        t[6] = 0xFF; t[7] = 0x07; t[8] = 0x80; t[9] = 0x69;
    }
    memset(card.s42, 0xFF, sizeof card.s42);
    memcpy(card.s42 + 128, "ISSSOFT", 7);
    memcpy(card.s42psc, "\x36\x24\x38", 3);
    card.s42err = 3;
    memset(card.s28, 0xFF, sizeof card.s28);
    memset(card.s28psc, 0xFF, 2);
    card.s28err = 8;
}

static void load(void)
{
    FILE *f = fopen(path(), "rb");
    if (!f || fread(&card, 1, sizeof card, f) != sizeof card || memcmp(card.magic, "CRD1", 4))
        blank();
    if (f)
        fclose(f);
}

static int save(void)
{
    FILE *f = fopen(path(), "wb");
    if (!f)
        return -1;
    size_t n = fwrite(&card, 1, sizeof card, f);
    fclose(f);
    return n == sizeof card ? 0 : -1;
}

/* ---- M1: mwrf32 (rf_*), lf_pos_dll (lf_* with rf_load_key, rf_authentication) ---- */
short rf_init(short port, int baud) { load(); selected = 0; authsec = -1; return port >= 0 && baud > 0 ? 1 : -1; }
short rf_exit(short icdev) { return 0; }
short rf_reset(short icdev, unsigned short ms) { selected = 0; authsec = -1; return 0; }
short rf_beep(short icdev, unsigned short ms) { return 0; }

short rf_load_key(short icdev, unsigned char mode, unsigned char sec, const unsigned char *key)
{
    if (sec > 15)
        return -1;
    memcpy(keys[sec], key, 6);
    return 0;
}

short rf_card(short icdev, unsigned char mode, unsigned int *snr)
{
    load();
    *snr = card.snr;
    selected = 1;
    authsec = -1;
    return 0;
}

short rf_authentication(short icdev, unsigned char mode, unsigned char sec)
{
    if (!selected || sec > 15)
        return -1;
    if (memcmp(keys[sec], card.m1[sec * 4 + 3], 6)) {
        selected = 0;
        authsec = -1;
        return 1;
    }
    authsec = sec;
    return 0;
}

static int m1_open(unsigned char adr) { return selected && adr < 64 && adr / 4 == authsec; }

short rf_read(short icdev, unsigned char adr, unsigned char *data)
{
    if (!m1_open(adr))
        return -1;
    memcpy(data, card.m1[adr], 16);
    if (adr % 4 == 3)
        memset(data, 0, 6);
    return 0;
}

short rf_write(short icdev, unsigned char adr, const unsigned char *data)
{
    if (!m1_open(adr) || adr == 0 || adr % 4 == 3)
        return -1;
    memcpy(card.m1[adr], data, 16);
    return save();
}

short rf_check_write(short icdev, unsigned int snr, unsigned char mode, unsigned char adr, const unsigned char *data)
{
    return m1_open(adr) && snr == card.snr && !memcmp(card.m1[adr], data, 16) ? 0 : 1;
}

/* Writes the sector trailer: key A, the access conditions as given, key B. */
short rf_changeb3(short icdev, unsigned char sec, const unsigned char *keyA, unsigned char b0, unsigned char b1,
                  unsigned char b2, unsigned char b3, unsigned char bk, const unsigned char *keyB)
{
    if (!selected || sec != authsec)
        return -1;
    unsigned char *t = card.m1[sec * 4 + 3];
    memcpy(t, keyA, 6);
    t[6] = b0; t[7] = b1; t[8] = b2; t[9] = b3;
    memcpy(t + 10, keyB, 6);
    return save();
}

short lf_init(short port, int baud) { return rf_init(port, baud); }
short lf_exit(short icdev) { return 0; }
short lf_beep(short icdev, unsigned short ms) { return 0; }
short lf_card(short icdev, unsigned char mode, unsigned int *snr) { return rf_card(icdev, mode, snr); }
short lf_read(short icdev, unsigned char adr, unsigned char *data) { return rf_read(icdev, adr, data); }
short lf_write(short icdev, unsigned char adr, const unsigned char *data) { return rf_write(icdev, adr, data); }
short lf_changeb3Ex(short icdev, unsigned char sec, const unsigned char *keyA, unsigned char b0, unsigned char b1,
                    unsigned char b2, unsigned char b3, unsigned char bk, const unsigned char *keyB)
{
    return rf_changeb3(icdev, sec, keyA, b0, b1, b2, b3, bk, keyB);
}

/* ---- YLE280_API (M1) ---- */
int YLE280_Open(short port) { load(); selected = 0; authsec = -1; return port > 0 ? 0 : -1; }
int YLE280_Close(void) { return 0; }
int YLE280_Request(int mode) { load(); return 0; }
int YLE280_GetSerialNo(unsigned char *sn) { memcpy(sn, &card.snr, 4); return 0; }
int YLE280_SelectCard(const unsigned char *sn)
{
    if (memcmp(sn, &card.snr, 4))
        return -1;
    selected = 1;
    authsec = -1;
    return 0;
}
int YLE280_TransKey(int sec, const unsigned char *key) { return sec >= 0 ? rf_load_key(0, 0, (unsigned char)sec, key) : -1; }
int YLE280_Authentication(int sec, int block, int mode) { return sec >= 0 && block / 4 == sec ? rf_authentication(0, 0, (unsigned char)sec) : -1; }
int YLE280_ReadBlock(int block, unsigned char *buf, int mode) { return rf_read(0, (unsigned char)block, buf); }
int YLE280_WriteBlock(int block, const unsigned char *buf, int mode) { return rf_write(0, (unsigned char)block, buf); }
int YLE280_ModifyKey(int sec, const unsigned char *keyA, const unsigned char *keyB, const unsigned char *ctrl, int mode)
{
    return rf_changeb3(0, (unsigned char)sec, keyA, ctrl[0], ctrl[1], ctrl[2], ctrl[3], 0, keyB);
}
int YLE280_BuzzerOn(void) { return 0; }
int YLE280_BuzzerOff(void) { return 0; }
int YLE280_PlayBuzzer(int ms) { return 0; }

/* ---- contact cards: Mwic_32 (serial SLE4442), MWIC_32 (SLE4428), Mwic_32_0607 (USB SLE4442) ---- */
int auto_init(int port, int baud) { load(); s42ok = s28ok = 0; return port >= 0 && baud > 0 ? 1 : -1; }
int ic_usbinit(void) { load(); s42ok = s28ok = 0; return 1; }
int ic_exit(int icdev) { return 0; }
int dv_beep(int icdev, int ms) { return 0; }
int turn_on(int icdev) { return 0; }

static int hexval(char c)
{
    return c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1;
}

/* "362438" -> 36 24 38: len output bytes from 2*len hex digits, then a NUL. */
short asc_hex(const char *asc, unsigned char *hex, int len)
{
    for (int i = 0; i < len; i++) {
        int hi = hexval(asc[2 * i]), lo = hi < 0 ? -1 : hexval(asc[2 * i + 1]);
        if (lo < 0)
            return -1;
        hex[i] = (unsigned char)(hi << 4 | lo);
    }
    hex[len] = 0;
    return 0;
}

static int mem_read(const unsigned char *mem, int size, int offset, int len, char *buf)
{
    if (offset < 0 || len < 0 || offset + len > size)
        return -1;
    memcpy(buf, mem + offset, len);
    buf[len] = 0;
    return 0;
}

static int mem_write(unsigned char *mem, int size, int ok, int offset, int len, const unsigned char *data)
{
    if (!ok)
        return -2;
    if (offset < 0 || len < 0 || offset + len > size)
        return -1;
    memcpy(mem + offset, data, len);
    return save();
}

static int psc_check(unsigned char *psc, int *err, int max, int len, const unsigned char *given, int *ok)
{
    *ok = 0;
    if (*err <= 0)
        return -3;
    if (given && !memcmp(psc, given, len)) {
        *err = max;
        *ok = 1;
        save();
        return 0;
    }
    (*err)--;
    save();
    return -1;
}

static int psc_write(unsigned char *psc, int size, int ok, int len, const unsigned char *given)
{
    if (!ok || len != size)
        return -1;
    memcpy(psc, given, size);
    return save();
}

int srd_4442(int icdev, short offset, short len, char *buf) { return mem_read(card.s42, 256, offset, len, buf); }
int swr_4442(int icdev, int offset, int len, const unsigned char *data) { return mem_write(card.s42, 256, s42ok, offset, len, data); }
int rsct_4442(int icdev, int *counter) { *counter = card.s42err; return 0; }
short csc_4442(int icdev, int len, const unsigned char *psc)
{
    return len == 3 ? psc_check(card.s42psc, &card.s42err, 3, 3, psc, &s42ok) : -1;
}
int wsc_4442(int icdev, int len, const unsigned char *psc) { return psc_write(card.s42psc, 3, s42ok, len, psc); }

int srd_4428(int icdev, short offset, short len, char *buf) { return mem_read(card.s28, 1024, offset, len, buf); }
int swr_4428(int icdev, int offset, int len, const unsigned char *data) { return mem_write(card.s28, 1024, s28ok, offset, len, data); }
int rsct_4428(int icdev, int *counter) { *counter = card.s28err; return 0; }
short csc_4428(int icdev, int len, const unsigned char *psc)
{
    return len == 2 ? psc_check(card.s28psc, &card.s28err, 8, 2, psc, &s28ok) : -1;
}
int wsc_4428(int icdev, int len, const unsigned char *psc) { return psc_write(card.s28psc, 2, s28ok, len, psc); }
