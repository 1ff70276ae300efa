/* Stand-in for the card's PKCS#11 library (CCPkiP11.dll) in the form a Windows program loads it:
 * CK_ULONG of 32 bits and structures packed to 1 byte, the form that 030's P/Invoke layer
 * (PKCS11_DLL.cs) is written for. Each function that 030 calls hands on to SoftHSM2, the PKCS#11
 * module standing in for the card ($CCPKIP11_MODULE, by default Debian's
 * /usr/lib/softhsm/libsofthsm2.so), widening and narrowing the CK_ULONG values, arrays and
 * structures on the way. scripts/setup.sh builds it into bin/CCPkiP11.dll. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint32_t WUL;           /* CK_ULONG as Windows has it */
typedef unsigned long UL;       /* CK_ULONG of this platform */
typedef unsigned char BYTE;
#define CKR_HOST_MEMORY 2
#define CKR_GENERAL_ERROR 5

typedef struct { BYTE major, minor; } VER;

#pragma pack(push, 1)
typedef struct { VER version; char manufacturer[32]; WUL flags; char description[32]; VER libraryVersion; } W_INFO;
typedef struct { char description[64]; char manufacturer[32]; WUL flags; VER hardware, firmware; } W_SLOT_INFO;
typedef struct { char label[32], manufacturer[32], model[16], serial[16]; WUL counters[11]; VER hardware, firmware; char utcTime[16]; } W_TOKEN_INFO;
typedef struct { WUL type; void *pValue; WUL ulValueLen; } W_ATTRIBUTE;
typedef struct { WUL mechanism; void *pParameter; WUL ulParameterLen; } W_MECHANISM;
#pragma pack(pop)

typedef struct { VER version; char manufacturer[32]; UL flags; char description[32]; VER libraryVersion; } N_INFO;
typedef struct { char description[64]; char manufacturer[32]; UL flags; VER hardware, firmware; } N_SLOT_INFO;
typedef struct { char label[32], manufacturer[32], model[16], serial[16]; UL counters[11]; VER hardware, firmware; char utcTime[16]; } N_TOKEN_INFO;
typedef struct { UL type; void *pValue; UL ulValueLen; } N_ATTRIBUTE;
typedef struct { UL mechanism; void *pParameter; UL ulParameterLen; } N_MECHANISM;

static void *sym(const char *name)
{
    static void *module;
    if (module == NULL) {
        const char *path = getenv("CCPKIP11_MODULE");
        module = dlopen(path && *path ? path : "/usr/lib/softhsm/libsofthsm2.so", RTLD_NOW | RTLD_LOCAL);
    }
    return module ? dlsym(module, name) : NULL;
}

/* The module's function of the same name, with its native prototype. */
#define REAL(name, proto) UL (*real) proto = (UL (*) proto)sym(#name); if (real == NULL) return CKR_GENERAL_ERROR

WUL C_Initialize(void *pInitArgs) { REAL(C_Initialize, (void *)); return real(pInitArgs); }
WUL C_Finalize(void *pReserved) { REAL(C_Finalize, (void *)); return real(pReserved); }
WUL C_CloseSession(WUL hSession) { REAL(C_CloseSession, (UL)); return real(hSession); }
WUL C_CloseAllSessions(WUL slotID) { REAL(C_CloseAllSessions, (UL)); return real(slotID); }
WUL C_Logout(WUL hSession) { REAL(C_Logout, (UL)); return real(hSession); }
WUL C_FindObjectsFinal(WUL hSession) { REAL(C_FindObjectsFinal, (UL)); return real(hSession); }

WUL C_Login(WUL hSession, WUL userType, BYTE *pPin, WUL ulPinLen)
{
    REAL(C_Login, (UL, UL, BYTE *, UL));
    return real(hSession, userType, pPin, ulPinLen);
}

WUL C_GetInfo(W_INFO *pInfo)
{
    N_INFO n;
    REAL(C_GetInfo, (N_INFO *));
    UL rv = real(&n);
    if (rv == 0) {
        pInfo->version = n.version;
        memcpy(pInfo->manufacturer, n.manufacturer, 32);
        pInfo->flags = n.flags;
        memcpy(pInfo->description, n.description, 32);
        pInfo->libraryVersion = n.libraryVersion;
    }
    return rv;
}

WUL C_GetSlotInfo(WUL slotID, W_SLOT_INFO *pInfo)
{
    N_SLOT_INFO n;
    REAL(C_GetSlotInfo, (UL, N_SLOT_INFO *));
    UL rv = real(slotID, &n);
    if (rv == 0) {
        memcpy(pInfo->description, n.description, 64);
        memcpy(pInfo->manufacturer, n.manufacturer, 32);
        pInfo->flags = n.flags;
        pInfo->hardware = n.hardware;
        pInfo->firmware = n.firmware;
    }
    return rv;
}

WUL C_GetTokenInfo(WUL slotID, W_TOKEN_INFO *pInfo)
{
    N_TOKEN_INFO n;
    REAL(C_GetTokenInfo, (UL, N_TOKEN_INFO *));
    UL rv = real(slotID, &n);
    if (rv == 0) {
        memcpy(pInfo->label, n.label, 96);
        for (int i = 0; i < 11; i++)
            pInfo->counters[i] = n.counters[i];
        pInfo->hardware = n.hardware;
        pInfo->firmware = n.firmware;
        memcpy(pInfo->utcTime, n.utcTime, 16);
    }
    return rv;
}

/* A list (slots, mechanisms, objects): the module fills a native array of count entries, which
 * is copied back into the caller's 32-bit one. */
static UL *native_list(const WUL *pList, UL count)
{
    return pList ? calloc(count ? count : 1, sizeof(UL)) : NULL;
}

static UL narrow_list(UL rv, UL *list, WUL *pList, UL count, WUL *pulCount)
{
    if (rv == 0 && pList)
        for (UL i = 0; i < count; i++)
            pList[i] = list[i];
    *pulCount = count;
    free(list);
    return rv;
}

WUL C_GetSlotList(BYTE tokenPresent, WUL *pSlotList, WUL *pulCount)
{
    REAL(C_GetSlotList, (BYTE, UL *, UL *));
    UL count = *pulCount, *list = native_list(pSlotList, count);
    UL rv = pSlotList && !list ? CKR_HOST_MEMORY : real(tokenPresent, list, &count);
    return narrow_list(rv, list, pSlotList, count, pulCount);
}

WUL C_GetMechanismList(WUL slotID, WUL *pMechanismList, WUL *pulCount)
{
    REAL(C_GetMechanismList, (UL, UL *, UL *));
    UL count = *pulCount, *list = native_list(pMechanismList, count);
    UL rv = pMechanismList && !list ? CKR_HOST_MEMORY : real(slotID, list, &count);
    return narrow_list(rv, list, pMechanismList, count, pulCount);
}

WUL C_FindObjects(WUL hSession, WUL *phObject, WUL ulMaxObjectCount, WUL *pulObjectCount)
{
    REAL(C_FindObjects, (UL, UL *, UL, UL *));
    UL count = 0, *list = native_list(phObject, ulMaxObjectCount);
    UL rv = phObject && !list ? CKR_HOST_MEMORY : real(hSession, list, ulMaxObjectCount, &count);
    return narrow_list(rv, list, phObject, count, pulObjectCount);
}

WUL C_OpenSession(WUL slotID, WUL flags, void *pApplication, void *notify, WUL *phSession)
{
    UL session = 0;
    REAL(C_OpenSession, (UL, UL, void *, void *, UL *));
    UL rv = real(slotID, flags, pApplication, notify, &session);
    *phSession = session;
    return rv;
}

/* Attributes whose value is a CK_ULONG: 4 bytes here, a native CK_ULONG in the module. */
static int ulong_attribute(UL type)
{
    switch (type) {
    case 0x000: case 0x080: case 0x087: case 0x088: case 0x100: case 0x121:
    case 0x133: case 0x134: case 0x160: case 0x161: case 0x166: case 0x300:
        return 1;
    }
    return 0;
}

/* A template into the native form; a CK_ULONG value goes through slots[i]. */
static N_ATTRIBUTE *widen(const W_ATTRIBUTE *w, WUL count, UL *slots)
{
    N_ATTRIBUTE *n = calloc(count ? count : 1, sizeof *n);
    for (WUL i = 0; n && i < count; i++) {
        n[i].type = w[i].type;
        n[i].pValue = w[i].pValue;
        n[i].ulValueLen = w[i].ulValueLen;
        if (ulong_attribute(w[i].type) && w[i].pValue && w[i].ulValueLen == sizeof(WUL)) {
            slots[i] = *(WUL *)w[i].pValue;
            n[i].pValue = &slots[i];
            n[i].ulValueLen = sizeof(UL);
        }
    }
    return n;
}

/* Lengths and CK_ULONG values of a native template back into the Windows form. */
static void narrow(W_ATTRIBUTE *w, const N_ATTRIBUTE *n, WUL count, const UL *slots)
{
    for (WUL i = 0; i < count; i++) {
        if (ulong_attribute(w[i].type) && n[i].ulValueLen == sizeof(UL)) {
            if (n[i].pValue == &slots[i])
                *(WUL *)w[i].pValue = slots[i];
            w[i].ulValueLen = sizeof(WUL);
        } else
            w[i].ulValueLen = n[i].ulValueLen;
    }
}

WUL C_FindObjectsInit(WUL hSession, W_ATTRIBUTE *pTemplate, WUL ulCount)
{
    REAL(C_FindObjectsInit, (UL, N_ATTRIBUTE *, UL));
    UL *slots = calloc(ulCount ? ulCount : 1, sizeof(UL));
    N_ATTRIBUTE *n = slots ? widen(pTemplate, ulCount, slots) : NULL;
    UL rv = n ? real(hSession, ulCount ? n : NULL, ulCount) : CKR_HOST_MEMORY;
    free(n);
    free(slots);
    return rv;
}

WUL C_GetAttributeValue(WUL hSession, WUL hObject, W_ATTRIBUTE *pTemplate, WUL ulCount)
{
    REAL(C_GetAttributeValue, (UL, UL, N_ATTRIBUTE *, UL));
    UL *slots = calloc(ulCount ? ulCount : 1, sizeof(UL));
    N_ATTRIBUTE *n = slots ? widen(pTemplate, ulCount, slots) : NULL;
    UL rv = n ? real(hSession, hObject, n, ulCount) : CKR_HOST_MEMORY;
    if (n)
        narrow(pTemplate, n, ulCount, slots);
    free(n);
    free(slots);
    return rv;
}

WUL C_SignInit(WUL hSession, W_MECHANISM *pMechanism, WUL hKey)
{
    N_MECHANISM m = { pMechanism->mechanism, pMechanism->pParameter, pMechanism->ulParameterLen };
    REAL(C_SignInit, (UL, N_MECHANISM *, UL));
    return real(hSession, &m, hKey);
}

WUL C_DigestInit(WUL hSession, W_MECHANISM *pMechanism)
{
    N_MECHANISM m = { pMechanism->mechanism, pMechanism->pParameter, pMechanism->ulParameterLen };
    REAL(C_DigestInit, (UL, N_MECHANISM *));
    return real(hSession, &m);
}

WUL C_Sign(WUL hSession, BYTE *pData, WUL ulDataLen, BYTE *pSignature, WUL *pulSignatureLen)
{
    UL length = *pulSignatureLen;
    REAL(C_Sign, (UL, BYTE *, UL, BYTE *, UL *));
    UL rv = real(hSession, pData, ulDataLen, pSignature, &length);
    *pulSignatureLen = length;
    return rv;
}

WUL C_Digest(WUL hSession, BYTE *pData, WUL ulDataLen, BYTE *pDigest, WUL *pulDigestLen)
{
    UL length = *pulDigestLen;
    REAL(C_Digest, (UL, BYTE *, UL, BYTE *, UL *));
    UL rv = real(hSession, pData, ulDataLen, pDigest, &length);
    *pulDigestLen = length;
    return rv;
}
