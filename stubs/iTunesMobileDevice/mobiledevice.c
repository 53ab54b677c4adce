/*
 * Stand-in for Apple's iTunesMobileDevice.dll and CoreFoundation.dll (the phone is a host that is
 * not here). It exports the entry points Evrefen.IPhoneLib / Evrefen.IDeviceLib import, announces
 * one attached device through the notification callback, answers device values from the phone
 * folder's System/Library/CoreServices/SystemVersion.plist and serves that folder as the AFC file
 * system. The folder comes from EVREFEN_PHONE_ROOT. The device counts as jailbroken (com.apple.afc2
 * serves the whole folder) unless EVREFEN_PHONE_JAILBREAK=0; plain com.apple.afc serves
 * <root>/var/mobile/Media. The device's UniqueDeviceID is the plist's value or a fixed one. With
 * EVREFEN_PHONE_LOCKED=1 the device is locked with a passcode: validating the pairing fails. A call
 * with any other handle than the announced device's (NULL included) fails as for a missing device.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define AFC_E_OBJECT_NOT_FOUND 8
#define AFC_E_OBJECT_EXISTS 16
#define AFC_E_INVALID_ARG 7
#define AFC_E_IO 9
#define MAX_FILES 256
#define AMD_PASSWORD_PROTECTED 0xe800001a
#define AMD_NOT_CONNECTED 0xe800000b /* kAMDNotConnectedError: no device behind the handle */
#define DEFAULT_UDID "0123456789abcdef0123456789abcdef01234567"

/* CFString layout the managed code reads: a length byte at +8 and the text from +9. */
typedef struct { unsigned char header[8]; unsigned char len; char text[]; } cfstring;

typedef struct { char root[4096]; } afc_conn;           /* service handle = AFC connection */
typedef struct { DIR *dir; char entry[1024]; } afc_dir;
typedef struct { char **items; int count; int pos; } afc_dict; /* key, value, key, value ... */

typedef struct __attribute__((packed)) { void *dev; int32_t message; } notification_info;
typedef void (*notification_cb)(notification_info *info);

static int the_device = 1, the_subscription;
static FILE *files[MAX_FILES];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static const char *phone_root(void)
{
    const char *r = getenv("EVREFEN_PHONE_ROOT");
    return r && *r ? r : ".";
}

static int jailbroken(void)
{
    const char *j = getenv("EVREFEN_PHONE_JAILBREAK");
    return !(j && strcmp(j, "0") == 0);
}

static cfstring *make_cfstring(const char *s)
{
    size_t n = strlen(s);
    cfstring *c = calloc(1, sizeof(cfstring) + n + 1);
    c->header[4] = 0x8c; c->header[5] = 0x07; c->header[6] = 0x01;
    c->len = (unsigned char)n;
    memcpy(c->text, s, n);
    return c;
}

static void local_path(afc_conn *conn, const char *path, char *out, size_t size)
{
    snprintf(out, size, "%s/%s", conn->root, path && *path == '/' ? path + 1 : (path ? path : ""));
}

/* Reads <key>name</key> <string>value</string> from the folder's SystemVersion.plist. */
static char *device_value(const char *name)
{
    char file[4096], *buf, *p, key[256];
    long size;
    FILE *f;
    snprintf(file, sizeof file, "%s/System/Library/CoreServices/SystemVersion.plist", phone_root());
    if (!(f = fopen(file, "rb")))
        return NULL;
    fseek(f, 0, SEEK_END); size = ftell(f); fseek(f, 0, SEEK_SET);
    buf = calloc(1, size + 1);
    fread(buf, 1, size, f);
    fclose(f);
    snprintf(key, sizeof key, "<key>%s</key>", name);
    if ((p = strstr(buf, key)) && (p = strstr(p + strlen(key), "<string>"))) {
        char *end = strstr(p += 8, "</string>");
        if (end) {
            char *value = strndup(p, end - p);
            free(buf);
            return value;
        }
    }
    free(buf);
    return NULL;
}

/* ---- CoreFoundation.dll ---- */

EXPORT void *__CFStringMakeConstantString(const char *s) { return make_cfstring(s ? s : ""); }

EXPORT int CFDictionaryGetKeysAndValues(void *dict, void *keys, void *values) { return 0; }

/* ---- device notifications and session ---- */

static void *announce(void *arg)
{
    static notification_info info;
    const char *delay = getenv("EVREFEN_PHONE_ATTACH_DELAY_MS");
    usleep((delay ? atoi(delay) : 300) * 1000);
    info.dev = &the_device;
    info.message = 1; /* Connected */
    ((notification_cb)arg)(&info);
    return NULL;
}

EXPORT unsigned AMDeviceNotificationSubscribe(notification_cb cb, unsigned u1, unsigned u2, unsigned u3, void **handle)
{
    pthread_t t;
    *handle = &the_subscription;
    if (pthread_create(&t, NULL, announce, (void *)cb) == 0)
        pthread_detach(t);
    return 0;
}

EXPORT unsigned AMDeviceNotificationUnsubscribe(void *handle) { return 0; }
static unsigned missing(void *dev) { return dev == &the_device ? 0 : AMD_NOT_CONNECTED; }

EXPORT unsigned AMDeviceConnect(void *dev) { return missing(dev); }
EXPORT unsigned AMDeviceDisconnect(void *dev) { return missing(dev); }
EXPORT unsigned AMDeviceIsPaired(void *dev) { return dev == &the_device; }
EXPORT unsigned AMDevicePair(void *dev) { return missing(dev); }
EXPORT unsigned AMDeviceValidatePairing(void *dev)
{
    const char *l = getenv("EVREFEN_PHONE_LOCKED");
    return missing(dev) ? AMD_NOT_CONNECTED : l && strcmp(l, "1") == 0 ? AMD_PASSWORD_PROTECTED : 0;
}
EXPORT unsigned AMDeviceStartSession(void *dev) { return missing(dev); }
EXPORT unsigned AMDeviceStopSession(void *dev) { return missing(dev); }
EXPORT unsigned AMDeviceGetConnectionID(void *dev) { return 1; }
EXPORT int AMDeviceLookupApplications(void *dev, void *options, void *apps) { return 1; }
EXPORT unsigned AMRestoreModeDeviceCreate(unsigned u0, int id, unsigned u1) { return 0; }
EXPORT unsigned AMRestoreRegisterForDeviceNotifications(void *a, void *b, void *c, void *d, unsigned u, void *user) { return 0; }
EXPORT int AMSInitialize(void) { return 0; }
EXPORT int AMSBeginSync(unsigned u, void *dev, unsigned u2, unsigned u3) { return 0; }
EXPORT int AMDShutdownNotificationProxy(void *dev) { return 0; }
EXPORT int AMDPostNotification(void *dev, void *text, unsigned u) { return 0; }
EXPORT int AMDObserveNotification(void *dev, void *notification) { return 0; }
EXPORT int AMDListenForNotifications(void *dev, void *cb, void *user) { return 0; }

EXPORT void *AMDeviceCopyValue(void *dev, unsigned domain, cfstring *key)
{
    char *value, name[256];
    cfstring *result;
    if (!key || missing(dev))
        return NULL;
    snprintf(name, sizeof name, "%.*s", key->len, key->text);
    if (!(value = device_value(name)) && strcmp(name, "UniqueDeviceID") == 0)
        value = strdup(DEFAULT_UDID);
    if (!value)
        return NULL;
    result = make_cfstring(value);
    free(value);
    return result;
}

EXPORT int AMDeviceStartService(void *dev, cfstring *name, void **handle, void *unknown)
{
    afc_conn *conn;
    char service[256];
    snprintf(service, sizeof service, "%.*s", name ? name->len : 0, name ? name->text : "");
    if (missing(dev))
        return AMD_NOT_CONNECTED;
    if (strcmp(service, "com.apple.afc2") == 0 && !jailbroken())
        return 0xe8000022; /* service invalid */
    conn = calloc(1, sizeof *conn);
    if (strcmp(service, "com.apple.afc") == 0)
        snprintf(conn->root, sizeof conn->root, "%s/var/mobile/Media", phone_root());
    else
        snprintf(conn->root, sizeof conn->root, "%s", phone_root());
    *handle = conn;
    return 0;
}

/* An app's documents: <root>/var/mobile/Applications/<bundle id>. */
EXPORT int AMDeviceStartHouseArrestService(void *dev, cfstring *bundle, void *options, void **handle, int what)
{
    struct stat st;
    afc_conn *conn;
    if (missing(dev))
        return AMD_NOT_CONNECTED;
    conn = calloc(1, sizeof *conn);
    snprintf(conn->root, sizeof conn->root, "%s/var/mobile/Applications/%.*s", phone_root(),
             bundle ? bundle->len : 0, bundle ? bundle->text : "");
    if (stat(conn->root, &st) != 0) {
        free(conn);
        return 0xe8000082; /* application lookup failed */
    }
    *handle = conn;
    return 0;
}

/* ---- AFC ---- */

EXPORT unsigned AFCConnectionOpen(void *service, unsigned timeout, void **conn)
{
    if (!service)
        return AFC_E_INVALID_ARG;
    *conn = service;
    return 0;
}

EXPORT unsigned AFCConnectionClose(void *conn) { return 0; }
EXPORT unsigned AFCConnectionInvalidate(void *conn) { return 0; }
EXPORT unsigned AFCConnectionIsValid(void *conn) { return conn != NULL; }

static afc_dict *dict_new(int pairs)
{
    afc_dict *d = calloc(1, sizeof *d);
    d->items = calloc(pairs * 2, sizeof(char *));
    return d;
}

static void dict_add(afc_dict *d, const char *key, const char *fmt, unsigned long long value, const char *text)
{
    char buf[64];
    if (!text) { snprintf(buf, sizeof buf, fmt, value); text = buf; }
    d->items[d->count++] = strdup(key);
    d->items[d->count++] = strdup(text);
}

EXPORT int AFCDeviceInfoOpen(void *c, void **dict)
{
    afc_conn *conn = c;
    struct statvfs vfs;
    char *model = device_value("ProductType");
    afc_dict *d = dict_new(4);
    if (statvfs(conn->root, &vfs) != 0)
        memset(&vfs, 0, sizeof vfs);
    dict_add(d, "Model", NULL, 0, model ? model : "iPhone");
    dict_add(d, "FSTotalBytes", "%llu", (unsigned long long)vfs.f_blocks * vfs.f_frsize, NULL);
    dict_add(d, "FSFreeBytes", "%llu", (unsigned long long)vfs.f_bavail * vfs.f_frsize, NULL);
    dict_add(d, "FSBlockSize", "%llu", (unsigned long long)vfs.f_bsize, NULL);
    free(model);
    *dict = d;
    return 0;
}

EXPORT unsigned AFCFileInfoOpen(void *c, const char *path, void **dict)
{
    char p[8192];
    struct stat st;
    afc_dict *d;
    local_path(c, path, p, sizeof p);
    if (lstat(p, &st) != 0)
        return AFC_E_OBJECT_NOT_FOUND;
    d = dict_new(6);
    dict_add(d, "st_size", "%llu", (unsigned long long)st.st_size, NULL);
    dict_add(d, "st_blocks", "%llu", (unsigned long long)st.st_blocks, NULL);
    dict_add(d, "st_nlink", "%llu", (unsigned long long)st.st_nlink, NULL);
    dict_add(d, "st_ifmt", NULL, 0, S_ISDIR(st.st_mode) ? "S_IFDIR" : S_ISLNK(st.st_mode) ? "S_IFLNK" : "S_IFREG");
    dict_add(d, "st_mtime", "%llu", (unsigned long long)st.st_mtime * 1000000000ULL, NULL);
    dict_add(d, "st_birthtime", "%llu", (unsigned long long)st.st_ctime * 1000000000ULL, NULL);
    *dict = d;
    return 0;
}

EXPORT unsigned AFCKeyValueRead(void *dict, char **key, char **value)
{
    afc_dict *d = dict;
    if (!d || d->pos >= d->count) {
        *key = NULL; *value = NULL;
        return 0;
    }
    *key = d->items[d->pos++];
    *value = d->items[d->pos++];
    return 0;
}

EXPORT unsigned AFCKeyValueClose(void *dict)
{
    afc_dict *d = dict;
    int i;
    if (!d)
        return 0;
    for (i = 0; i < d->count; i++)
        free(d->items[i]);
    free(d->items);
    free(d);
    return 0;
}

EXPORT unsigned AFCDirectoryOpen(void *c, const char *path, void **dir)
{
    char p[8192];
    DIR *dp;
    afc_dir *d;
    local_path(c, path, p, sizeof p);
    if (!(dp = opendir(p)))
        return AFC_E_OBJECT_NOT_FOUND;
    d = calloc(1, sizeof *d);
    d->dir = dp;
    *dir = d;
    return 0;
}

EXPORT unsigned AFCDirectoryRead(void *c, void *dir, char **entry)
{
    afc_dir *d = dir;
    struct dirent *e = d ? readdir(d->dir) : NULL;
    if (!e) {
        *entry = NULL;
        return 0;
    }
    snprintf(d->entry, sizeof d->entry, "%s", e->d_name);
    *entry = d->entry;
    return 0;
}

EXPORT unsigned AFCDirectoryClose(void *c, void *dir)
{
    afc_dir *d = dir;
    if (d) {
        closedir(d->dir);
        free(d);
    }
    return 0;
}

/* Creates the folder and any missing parents; an existing entry is an error. */
EXPORT unsigned AFCDirectoryCreate(void *c, const char *path)
{
    char p[8192], *s;
    struct stat st;
    local_path(c, path, p, sizeof p);
    if (stat(p, &st) == 0)
        return AFC_E_OBJECT_EXISTS;
    for (s = p + strlen(((afc_conn *)c)->root) + 1; (s = strchr(s, '/')); s++) {
        *s = 0;
        mkdir(p, 0755);
        *s = '/';
    }
    return mkdir(p, 0755) == 0 ? 0 : AFC_E_IO;
}

EXPORT unsigned AFCRemovePath(void *c, const char *path)
{
    char p[8192];
    local_path(c, path, p, sizeof p);
    return remove(p) == 0 ? 0 : errno == ENOENT ? AFC_E_OBJECT_NOT_FOUND : AFC_E_IO;
}

EXPORT unsigned AFCRenamePath(void *c, const char *from, const char *to)
{
    char a[8192], b[8192];
    local_path(c, from, a, sizeof a);
    local_path(c, to, b, sizeof b);
    return rename(a, b) == 0 ? 0 : errno == ENOENT ? AFC_E_OBJECT_NOT_FOUND : AFC_E_IO;
}

/* Modes as AFC numbers them: 1 r, 2 r+, 3 w, 4 w+, 5 a, 6 a+. Handles start at 1. */
EXPORT unsigned AFCFileRefOpen(void *c, const char *path, int mode, int unknown, int64_t *handle)
{
    static const char *modes[] = { "rb", "rb", "r+b", "wb", "w+b", "ab", "a+b" };
    char p[8192];
    FILE *f;
    int i;
    if (mode < 1 || mode > 6)
        return AFC_E_INVALID_ARG;
    local_path(c, path, p, sizeof p);
    if (!(f = fopen(p, modes[mode])))
        return errno == ENOENT ? AFC_E_OBJECT_NOT_FOUND : AFC_E_IO;
    pthread_mutex_lock(&lock);
    for (i = 1; i < MAX_FILES && files[i]; i++)
        ;
    if (i == MAX_FILES) {
        pthread_mutex_unlock(&lock);
        fclose(f);
        return AFC_E_IO;
    }
    files[i] = f;
    pthread_mutex_unlock(&lock);
    *handle = i;
    return 0;
}

static FILE *file_of(int64_t handle)
{
    return handle > 0 && handle < MAX_FILES ? files[handle] : NULL;
}

EXPORT unsigned AFCFileRefRead(void *c, int64_t handle, void *buffer, uint32_t *len)
{
    FILE *f = file_of(handle);
    if (!f)
        return AFC_E_INVALID_ARG;
    *len = (uint32_t)fread(buffer, 1, *len, f);
    return ferror(f) ? AFC_E_IO : 0;
}

EXPORT unsigned AFCFileRefWrite(void *c, int64_t handle, const void *buffer, uint32_t len)
{
    FILE *f = file_of(handle);
    if (!f)
        return AFC_E_INVALID_ARG;
    return fwrite(buffer, 1, len, f) == len ? 0 : AFC_E_IO;
}

/* The offset is 32-bit, as the callers declare it. */
EXPORT unsigned AFCFileRefSeek(void *c, int64_t handle, uint32_t pos, uint32_t origin)
{
    FILE *f = file_of(handle);
    if (!f)
        return AFC_E_INVALID_ARG;
    return fseeko(f, (off_t)pos, origin == 1 ? SEEK_CUR : origin == 2 ? SEEK_END : SEEK_SET) == 0 ? 0 : AFC_E_IO;
}

EXPORT unsigned AFCFileRefTell(void *c, int64_t handle, uint32_t *position)
{
    FILE *f = file_of(handle);
    if (!f)
        return AFC_E_INVALID_ARG;
    *position = (uint32_t)ftello(f);
    return 0;
}

EXPORT unsigned AFCFileRefSetFileSize(void *c, int64_t handle, uint32_t size)
{
    FILE *f = file_of(handle);
    if (!f)
        return AFC_E_INVALID_ARG;
    fflush(f);
    return ftruncate(fileno(f), size) == 0 ? 0 : AFC_E_IO;
}

EXPORT unsigned AFCFileRefLock(void *c, int64_t handle) { return 0; }
EXPORT unsigned AFCFileRefUnlock(void *c, int64_t handle) { return 0; }

EXPORT unsigned AFCFlushData(void *c, int64_t handle)
{
    FILE *f = file_of(handle);
    return f && fflush(f) == 0 ? 0 : AFC_E_INVALID_ARG;
}

EXPORT unsigned AFCFileRefClose(void *c, int64_t handle)
{
    FILE *f;
    pthread_mutex_lock(&lock);
    f = file_of(handle);
    if (f)
        files[handle] = NULL;
    pthread_mutex_unlock(&lock);
    return f && fclose(f) == 0 ? 0 : AFC_E_INVALID_ARG;
}
