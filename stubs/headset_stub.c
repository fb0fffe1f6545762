/*
 * Stand-in for the headset, its vendor libraries HeadsetDll.dll and FWUpdaterDLL.dll, and the
 * Windows HID (hid.dll, kernel32 CloseHandle) and device-notification (user32) calls, so that the
 * updater runs under Mono. It is not the vendor's code: it plays a device whose state lives in the
 * text file named by HEADSET_STUB (no variable or no file: nothing plugged in):
 *   mode=normal|rom|none  vid= pid= romvid= rompid= (hex)  cxver= (hex)  stm32ver=1.01.00  hwid= (decimal)
 * The file is read on every call and rewritten when the device changes; plugging and unplugging
 * is editing mode.
 */
#define _GNU_SOURCE
#include <X11/Xlib.h>
#include <ctype.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <unistd.h>

typedef struct {
    char mode[16];
    unsigned vid, pid, romvid, rompid, cxver, hwid;
    unsigned stm32[3];
} state_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void read_state(state_t *s)
{
    memset(s, 0, sizeof *s);
    strcpy(s->mode, "none");
    const char *path = getenv("HEADSET_STUB");
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f)
        return;
    char line[256], val[64];
    while (fgets(line, sizeof line, f)) {
        char key[32];
        if (sscanf(line, " %31[^= ] = %63s", key, val) != 2)
            continue;
        if (!strcmp(key, "mode")) snprintf(s->mode, sizeof s->mode, "%.15s", val);
        else if (!strcmp(key, "vid")) s->vid = strtoul(val, NULL, 16);
        else if (!strcmp(key, "pid")) s->pid = strtoul(val, NULL, 16);
        else if (!strcmp(key, "romvid")) s->romvid = strtoul(val, NULL, 16);
        else if (!strcmp(key, "rompid")) s->rompid = strtoul(val, NULL, 16);
        else if (!strcmp(key, "cxver")) s->cxver = strtoul(val, NULL, 16);
        else if (!strcmp(key, "hwid")) s->hwid = strtoul(val, NULL, 10);
        else if (!strcmp(key, "stm32ver")) sscanf(val, "%u.%u.%u", &s->stm32[0], &s->stm32[1], &s->stm32[2]);
    }
    fclose(f);
}

static void write_state(const state_t *s)
{
    const char *path = getenv("HEADSET_STUB");
    if (!path)
        return;
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%s.tmp", path);
    FILE *f = fopen(tmp, "w");
    if (!f)
        return;
    fprintf(f, "mode=%s\nvid=%04X\npid=%04X\nromvid=%04X\nrompid=%04X\ncxver=%04X\nstm32ver=%u.%02u.%02u\nhwid=%u\n",
            s->mode, s->vid, s->pid, s->romvid, s->rompid, s->cxver, s->stm32[0], s->stm32[1], s->stm32[2], s->hwid);
    fclose(f);
    rename(tmp, path);
}

static int is_normal(const state_t *s, unsigned vid, unsigned pid)
{
    return !strcmp(s->mode, "normal") && vid == s->vid && pid == s->pid;
}

static int present(const state_t *s, unsigned vid, unsigned pid)
{
    return is_normal(s, vid, pid) || (!strcmp(s->mode, "rom") && vid == s->romvid && pid == s->rompid);
}

/* ---- HeadsetDll.dll ---- */

int DevExist(unsigned vid, unsigned pid)
{
    state_t s;
    read_state(&s);
    return present(&s, vid, pid);
}

unsigned short GetCXVer(unsigned short vid, unsigned short pid, int rpttype, int featurelen, int inputlen, int outputlen)
{
    state_t s;
    read_state(&s);
    return is_normal(&s, vid, pid) ? (unsigned short)s.cxver : 0;
}

int GetHWID(unsigned short vid, unsigned short pid, int rpttype, int featurelen, int inputlen, int outputlen, unsigned char *hwid)
{
    state_t s;
    read_state(&s);
    if (!is_normal(&s, vid, pid))
        return 0;
    *hwid = (unsigned char)s.hwid;
    return 1;
}

void *OpenDevice(unsigned vid, unsigned pid, int rpttype, int featurelen, int inputlen, int outputlen)
{
    state_t s;
    read_state(&s);
    return is_normal(&s, vid, pid) ? (void *)0x48494431 : NULL;
}

static volatile int cxprogress;

int GetCXFWProgress(void) { return cxprogress; }

void SetCXFWProgress(void) { cxprogress = 0; }

static int hexbyte(const char *p)
{
    unsigned v;
    return isxdigit((unsigned char)p[0]) && isxdigit((unsigned char)p[1]) && sscanf(p, "%2x", &v) == 1 ? (int)v : -1;
}

/* Reads a Motorola S-record file, keeping the data of S1/S2/S3 records; -1 on a bad record. */
static long read_srec(FILE *f, unsigned char *out, long max)
{
    char line[1024];
    long n = 0;
    while (fgets(line, sizeof line, f)) {
        size_t len = strcspn(line, "\r\n");
        if (len == 0)
            continue;
        if (line[0] != 'S' || len < 4)
            return -1;
        int count = hexbyte(line + 2);
        if (count < 0 || len != (size_t)(4 + 2 * count))
            return -1;
        unsigned sum = count;
        unsigned char rec[256];
        for (int i = 0; i < count; i++) {
            int b = hexbyte(line + 4 + 2 * i);
            if (b < 0)
                return -1;
            rec[i] = b;
            sum += b;
        }
        if ((sum & 0xFF) != 0xFF)
            return -1;
        int addrlen = line[1] == '1' ? 2 : line[1] == '2' ? 3 : line[1] == '3' ? 4 : 0;
        for (int i = addrlen; addrlen && i < count - 1 && n < max; i++)
            out[n++] = rec[i];
    }
    return n;
}

static void *reset_device(void *arg)
{
    state_t s;
    usleep(500000);
    pthread_mutex_lock(&lock);
    read_state(&s);
    strcpy(s.mode, "none");
    write_state(&s);
    pthread_mutex_unlock(&lock);
    usleep(1500000);
    pthread_mutex_lock(&lock);
    read_state(&s);
    strcpy(s.mode, "normal");
    write_state(&s);
    pthread_mutex_unlock(&lock);
    return NULL;
}

int UpgradeFirmware(unsigned short vid, unsigned short pid, int verify, const char *path)
{
    static unsigned char image[1 << 20];
    if (!DevExist(vid, pid))
        return 0;
    FILE *f = fopen(path, "rb");
    if (!f)
        return 0;
    size_t plen = strlen(path);
    long n = plen > 4 && !strcasecmp(path + plen - 4, ".ptc") ? read_srec(f, image, sizeof image)
                                                              : (long)fread(image, 1, sizeof image, f);
    fclose(f);
    if (n < 2)
        return 0;
    unsigned version = image[0] << 8 | image[1];
    state_t s;
    if (verify) {
        read_state(&s);
        return version == s.cxver;
    }
    for (cxprogress = 0; cxprogress < 100;) {
        usleep(100000);
        if (!DevExist(vid, pid))
            return 0;
        cxprogress += 5;
    }
    pthread_mutex_lock(&lock);
    read_state(&s);
    s.cxver = version;
    write_state(&s);
    pthread_mutex_unlock(&lock);
    pthread_t t;
    pthread_create(&t, NULL, reset_device, NULL);
    pthread_detach(t);
    return 1;
}

/* ---- FWUpdaterDLL.dll ---- */

void delay(float ms)
{
    usleep((useconds_t)(ms * 1000));
}

/* ---- hid.dll and kernel32.dll: the STM32 behind 37-byte reports 0x60 (out) and 0x61 (in) ---- */

#define RPTLEN 37
static unsigned char reply[RPTLEN];
static int updatemode;
static unsigned char stm32image[1 << 16];
static long stm32len;

static unsigned short crc16_xmodem(const unsigned char *p, long n)
{
    unsigned short crc = 0;
    while (n--) {
        crc ^= *p++ << 8;
        for (int i = 0; i < 8; i++)
            crc = crc & 0x8000 ? (crc << 1) ^ 0x1021 : crc << 1;
    }
    return crc;
}

int HidD_SetOutputReport(void *handle, unsigned char *buf, int len)
{
    state_t s;
    read_state(&s);
    if (strcmp(s.mode, "normal") || len < RPTLEN || buf[0] != 0x60)
        return 0;
    unsigned char sum = 0;
    for (int i = 1; i < RPTLEN; i++)
        sum += buf[i];
    memset(reply, 0, sizeof reply);
    reply[0] = 0x61;
    reply[1] = buf[1];
    if (sum != 0)
        return 1;
    reply[2] = 0x01;
    switch (buf[1]) {
    case 0x81:
        memcpy(reply + 3, (unsigned char[]){s.stm32[0], s.stm32[1], s.stm32[2]}, 3);
        break;
    case 0x83:
        updatemode = 1;
        break;
    case 0x84:
        reply[3] = updatemode;
        break;
    case 0x85:
        stm32len = 0;
        break;
    case 0x86:
        if (buf[2] > RPTLEN - 5 || stm32len + buf[2] > (long)sizeof stm32image) {
            reply[2] = 0;
            break;
        }
        memcpy(stm32image + stm32len, buf + 4, buf[2]);
        stm32len += buf[2];
        reply[3] = buf[3];
        break;
    case 0x87:
        reply[3] = crc16_xmodem(stm32image, stm32len) == (buf[2] << 8 | buf[3]);
        if (reply[3]) {
            pthread_mutex_lock(&lock);
            read_state(&s);
            s.stm32[0] = stm32image[0];
            s.stm32[1] = stm32image[1];
            s.stm32[2] = stm32image[2];
            write_state(&s);
            pthread_mutex_unlock(&lock);
        }
        updatemode = 0;
        break;
    default:
        reply[2] = 0;
    }
    return 1;
}

int HidD_GetInputReport(void *handle, unsigned char *buf, int len)
{
    state_t s;
    read_state(&s);
    if (strcmp(s.mode, "normal"))
        return 0;
    memcpy(buf, reply, len < RPTLEN ? len : RPTLEN);
    return 1;
}

int CloseHandle(void *handle) { return 1; }

/* ---- user32.dll: WM_DEVICECHANGE posted to the registered window as an X ClientMessage ---- */

#define WM_DEVICECHANGE 0x0219
#define DBT_DEVICEARRIVAL 0x8000
#define DBT_DEVICEREMOVECOMPLETE 0x8004
#define SLOTS 64
#define SLOTSIZE 512

static volatile unsigned long window;
static unsigned char *slots;

/* The connected device's ids, or 0 when nothing is. */
static unsigned long connected_ids(const state_t *s)
{
    if (!strcmp(s->mode, "normal"))
        return (unsigned long)s->vid << 16 | s->pid;
    if (!strcmp(s->mode, "rom"))
        return (unsigned long)s->romvid << 16 | s->rompid;
    return 0;
}

/* Fills a DEV_BROADCAST_DEVICEINTERFACE in the next ring slot; its address stays below 2 GiB so
 * that the 32-bit items of a format-32 ClientMessage carry it. */
static void post(Display *dpy, Atom atom, long event, unsigned long ids)
{
    static int next;
    static const unsigned char hidguid[16] = {0xB2, 0x55, 0x1E, 0x4D, 0x6F, 0xF1, 0xCF, 0x11,
                                              0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30};
    unsigned char *p = slots + (next++ % SLOTS) * SLOTSIZE;
    char name[128];
    int n = snprintf(name, sizeof name, "\\\\?\\HID#VID_%04lX&PID_%04lX#stub#{4d1e55b2-f16f-11cf-88cb-001111000030}",
                     ids >> 16, ids & 0xFFFF);
    memset(p, 0, SLOTSIZE);
    *(int32_t *)p = 28 + 2 * (n + 1);
    *(int32_t *)(p + 4) = 5;
    memcpy(p + 12, hidguid, 16);
    for (int i = 0; i < n; i++)
        p[28 + 2 * i] = name[i];

    XEvent ev;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = window;
    ev.xclient.message_type = atom;
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (long)window;
    ev.xclient.data.l[1] = WM_DEVICECHANGE;
    ev.xclient.data.l[2] = event;
    ev.xclient.data.l[3] = (long)(uintptr_t)p;
    XSendEvent(dpy, window, False, NoEventMask, &ev);
    XFlush(dpy);
}

static void *watch(void *arg)
{
    Display *dpy = XOpenDisplay(NULL);
    if (!dpy)
        return NULL;
    Atom atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    state_t s;
    read_state(&s);
    unsigned long was = connected_ids(&s);
    for (;;) {
        usleep(100000);
        read_state(&s);
        unsigned long now = connected_ids(&s);
        if (now == was)
            continue;
        if (was)
            post(dpy, atom, DBT_DEVICEREMOVECOMPLETE, was);
        if (now)
            post(dpy, atom, DBT_DEVICEARRIVAL, now);
        was = now;
    }
    return NULL;
}

void *RegisterDeviceNotification(void *hwnd, void *filter, int flags)
{
    window = (unsigned long)hwnd;
    if (!slots) {
        slots = mmap((void *)0x40000000, SLOTS * SLOTSIZE, PROT_READ | PROT_WRITE,
                     MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        if (slots == MAP_FAILED) {
            slots = NULL;
            return NULL;
        }
        pthread_t t;
        pthread_create(&t, NULL, watch, NULL);
        pthread_detach(t);
    }
    return hwnd;
}
