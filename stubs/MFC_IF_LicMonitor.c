/*
 * Stand-in of the native licence library MFC_IF_LicMonitor.dll, written from the calls
 * that src/MainIFMonitor.cs makes. The real library is the maker's and is not to be had.
 * It keeps the three licence files, reads them and this machine's disk id, and it
 * REFUSES EVERY LICENCE CHECK: serial, request and activation numbers never pass.
 * Every string handed out is malloc'ed; MainIFMonitor frees it with Marshal.FreeHGlobal.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/statvfs.h>

static char *sLicFile = NULL;
static char *sCollectFile = NULL;
static char *sModulFile = NULL;
static char sLastError[256] = "";

static char *Dup(const char *s)
{
    char *p = malloc(strlen(s) + 1);
    strcpy(p, s);
    return p;
}

static int Fail(const char *sCall, const char *sText, char **hMeld)
{
    snprintf(sLastError, sizeof(sLastError), "%s: %s", sCall, sText);
    if (hMeld) { *hMeld = Dup(sLastError); }
    return -1;
}

static int Refuse(const char *sCall, char **hMeld)
{
    return Fail(sCall, "abgelehnt (Stand-in der Lizenzbibliothek)", hMeld);
}

static int ReadFile(const char *sCall, const char *sFile, char **hText)
{
    FILE *f;
    long lLen;

    *hText = NULL;
    if (!sFile || !(f = fopen(sFile, "rb"))) { return Fail(sCall, "Datei nicht lesbar", NULL); }
    fseek(f, 0, SEEK_END);
    lLen = ftell(f);
    fseek(f, 0, SEEK_SET);
    *hText = malloc(lLen + 1);
    lLen = (long)fread(*hText, 1, lLen, f);
    (*hText)[lLen] = 0;
    fclose(f);
    return 1;
}

int InitDLLEnviroment(void) { return 1; }

int SetLicFiles(const char *hLicFile, const char *hCollectFile, const char *hModulFile)
{
    free(sLicFile); free(sCollectFile); free(sModulFile);
    sLicFile = Dup(hLicFile);
    sCollectFile = Dup(hCollectFile);
    sModulFile = Dup(hModulFile);
    return 1;
}

int Get_Error(int iErrNr, char **hMeld)
{
    *hMeld = Dup(sLastError);
    return 1;
}

int GetLicencData(char **hFiN) { return ReadFile("GetLicencData", sLicFile, hFiN); }
int GetModuleData(char **hFiN) { return ReadFile("GetModuleData", sModulFile, hFiN); }
int GetCollectionData(char **hFiN) { return ReadFile("GetCollectionData", sCollectFile, hFiN); }

int GetLic_Files(char **hLicPath, char **hLicenceFile, char **hCollectionFile, char **hModulFile, char **hMonitorEXE)
{
    const char *sLic = sLicFile ? sLicFile : "";
    const char *sSlash = strrchr(sLic, '/');
    char *sPath = Dup(sLic);

    sPath[sSlash ? sSlash - sLic : 0] = 0;
    *hLicPath = sPath;
    *hLicenceFile = Dup(sLic);
    *hCollectionFile = Dup(sCollectFile ? sCollectFile : "");
    *hModulFile = Dup(sModulFile ? sModulFile : "");
    *hMonitorEXE = Dup("");
    return sLicFile ? 1 : Fail("GetLic_Files", "keine Lizenzdateien gesetzt", NULL);
}

int Get_DiskID(char **hMeld)
{
    struct statvfs oStat;
    char sID[32];

    *hMeld = NULL;
    if (statvfs("/", &oStat) != 0) { return Fail("Get_DiskID", "Systemplatte nicht lesbar", NULL); }
    snprintf(sID, sizeof(sID), "%lX", (unsigned long)oStat.f_fsid);
    *hMeld = Dup(sID);
    return 1;
}

int WriteLicFiles(char **hMeld)
{
    *hMeld = Dup("");
    return 1;
}

int Lic_Create(const char *hLicFile)
{
    FILE *f = fopen(hLicFile, "w");

    if (!f) { return Fail("Lic_Create", "Datei nicht anlegbar", NULL); }
    fclose(f);
    return 1;
}

int Lic_SaveFile(const char *hLicFile, char **hMeld)
{
    char *sText = NULL;
    FILE *f;

    *hMeld = NULL;
    if (ReadFile("Lic_SaveFile", sLicFile, &sText) < 0) { *hMeld = Dup(sLastError); return -1; }
    f = fopen(hLicFile, "w");
    if (!f) { free(sText); return Fail("Lic_SaveFile", "Datei nicht schreibbar", hMeld); }
    fputs(sText, f);
    fclose(f);
    free(sText);
    *hMeld = Dup("");
    return 1;
}

/* the licence checks: each one refuses, whatever it is given */
int SN_Check(const char *hSN) { return Refuse("SN_Check", NULL); }
int SN_GetCollectionNumber(const char *hSN) { return Refuse("SN_GetCollectionNumber", NULL); }
int AN_GetTime(const char *hFN) { return Refuse("AN_GetTime", NULL); }
int AN_GetTimeType(const char *hFN) { return Refuse("AN_GetTimeType", NULL); }
int AN_GetKulance(const char *hFN) { return Refuse("AN_GetKulance", NULL); }
int AN_SetNew(const char *hSN, const char *hAN) { return Refuse("AN_SetNew", NULL); }
int Lic_SNDel(const char *hSN) { return Refuse("Lic_SNDel", NULL); }

int RN_MakeRequest(const char *hSN, const char *hMAC, char **hRN, char **hMeld)
{
    *hRN = NULL;
    return Refuse("RN_MakeRequest", hMeld);
}

int RN_Check(const char *hAN, char **hMeld) { return Refuse("RN_Check", hMeld); }
int RN_CheckToSN(const char *hSN, const char *hAN, char **hMeld) { return Refuse("RN_CheckToSN", hMeld); }

int AN_CheckANToRNSN(const char *hAN, const char *hRN, const char *hSN, char **hMeld)
{
    return Refuse("AN_CheckANToRNSN", hMeld);
}

int Lic_SNInsert(const char *hLicFile, const char *hSN, const char *hRN, char **hMeld)
{
    return Refuse("Lic_SNInsert", hMeld);
}

int Lic_SetFree(const char *hSN, const char *hAN, const char *hFN, char **hFreeDate, char **hEndingDate)
{
    *hFreeDate = NULL;
    *hEndingDate = NULL;
    return Refuse("Lic_SetFree", NULL);
}

int Lic_SetFreeDays(const char *hSN, const char *hEndDate, char **hMeld) { return Refuse("Lic_SetFreeDays", hMeld); }

int Lic_ExportLic(const char *hLicPath, const char *hLicSN, const char *hLicText, char **hLicFileOut, char **hMeld)
{
    *hLicFileOut = NULL;
    return Refuse("Lic_ExportLic", hMeld);
}

int Lic_ImportLic(const char *hLicFile, char **hMeld) { return Refuse("Lic_ImportLic", hMeld); }

int Lic_CheckModul(int iModulNr, char **hBestNS)
{
    *hBestNS = NULL;
    return Refuse("Lic_CheckModul", NULL);
}
