/*
 * Stand-in for CoCreateInstance from Windows' ole32.dll, for Mono on Linux, with the one COM class
 * that this program creates: the Windows Application Activation Manager, which belongs to the
 * host system and isn't rebuilt here. Its ActivateApplication starts nothing; it writes
 * "activated <AppUserModelId>" on standard output. Mono loads this file as libole32.so.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

static const GUID CLSID_ApplicationActivationManager = { 0x45ba127d, 0x10a8, 0x46ea, { 0x8a, 0xb7, 0x56, 0xea, 0x90, 0x78, 0x94, 0x3c } };
static const GUID IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xc0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IApplicationActivationManager = { 0x2e941141, 0x7f97, 0x4756, { 0xba, 0x1d, 0x9d, 0xec, 0xde, 0x89, 0x4a, 0x3d } };

static uint32_t s_refCount;

static HRESULT QueryInterface(void *self, const GUID *riid, void **ppv)
{
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) != 0 && memcmp(riid, &IID_IApplicationActivationManager, sizeof(GUID)) != 0)
    {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    *ppv = self;
    s_refCount++;
    return S_OK;
}

static uint32_t AddRef(void *self)
{
    return ++s_refCount;
}

static uint32_t Release(void *self)
{
    return --s_refCount;
}

/* Writes a UTF-16 string on standard output as UTF-8. */
static void PrintUtf16(const uint16_t *szText)
{
    for (; *szText; szText++)
    {
        uint32_t c = *szText;
        if (c >= 0xd800 && c < 0xdc00 && szText[1] >= 0xdc00 && szText[1] < 0xe000)
            c = 0x10000 + ((c - 0xd800) << 10) + (*++szText - 0xdc00);
        if (c < 0x80)
            putchar(c);
        else if (c < 0x800)
            printf("%c%c", 0xc0 | c >> 6, 0x80 | (c & 0x3f));
        else if (c < 0x10000)
            printf("%c%c%c", 0xe0 | c >> 12, 0x80 | (c >> 6 & 0x3f), 0x80 | (c & 0x3f));
        else
            printf("%c%c%c%c", 0xf0 | c >> 18, 0x80 | (c >> 12 & 0x3f), 0x80 | (c >> 6 & 0x3f), 0x80 | (c & 0x3f));
    }
}

/* The C# methods return IntPtr without PreserveSig, so Mono passes pResult for that value and
   takes the HRESULT. No process is started, so the process id is 0. */
static HRESULT ActivateApplication(void *self, const uint16_t *szAppUserModelId, const uint16_t *szArguments, int32_t options, uint32_t *processId, void **pResult)
{
    printf("activated ");
    PrintUtf16(szAppUserModelId);
    printf("\n");
    fflush(stdout);
    *processId = 0;
    *pResult = NULL;
    return S_OK;
}

static HRESULT ActivateForFile(void *self, const uint16_t *szAppUserModelId, void *itemArray, const uint16_t *szVerb, uint32_t *processId, void **pResult)
{
    return E_NOTIMPL;
}

static HRESULT ActivateForProtocol(void *self, const uint16_t *szAppUserModelId, void *itemArray, uint32_t *processId, void **pResult)
{
    return E_NOTIMPL;
}

/* IUnknown's methods, then IApplicationActivationManager's in the order MetroLauncher declares them. */
static void *const s_vtable[] = { QueryInterface, AddRef, Release, ActivateApplication, ActivateForFile, ActivateForProtocol };
static void *const *const s_theManager = s_vtable;

HRESULT CoCreateInstance(const GUID *rclsid, void *outer, uint32_t context, const GUID *riid, void **ppv)
{
    if (memcmp(rclsid, &CLSID_ApplicationActivationManager, sizeof(GUID)) != 0)
    {
        *ppv = NULL;
        return REGDB_E_CLASSNOTREG;
    }
    return QueryInterface((void *)&s_theManager, riid, ppv);
}
