/* Stand-in for gimapi32.dll, the native diagram library, which can't be had here. Written from
 * Form1's calls, with only the functions Form1 calls. A GIMS database is one SQLite file; a
 * diagram's data_block is this stand-in's own text format, one item a line:
 *   CO:  ELLIPSE lat long minor major orientation rotation_error pointing_error beamlet pattern
 *        BORESIGHT gain lat long
 *        CONTOUR gain lat long lat long ...
 *   ES:  POINT off_axis_angle gain
 *   GSO and SA data are carried as they are. */
#include <sqlite3.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define GIM_INIT_OK 0
#define FIND_UNIQUE_OK 0
#define LIST_FIND_OK 1
#define FILE_LOCAT_ER -4
#define FIND_ER_DIAGNOTFOUND 0
#define DB_ERROR -33
#define GM_OK 0
#define GM_DIAG_NOT_LOADED -34
#define GM_WRONG_DIAG_TYPE -36
#define GM_WRONG_DATA -37
#define GM_DIAG_EXIST -40
#define CO_DIAG_FLAG 1
#define SA_DIAG_FLAG 2
#define GSO_DIAG_FLAG 4
#define GIMAPIVERSION_LEN 30
#define GM_MAX_DB_NAME_LEN 70
#define GM_MAX_DB_FOLDER_LEN 190

/* Binds by ordinal where Gimapi32.cs does: the symbol is named "#n" */
#define ORDINAL(n, f) __asm__(".globl \"#" #n "\"\n.type \"#" #n "\", @function\n.set \"#" #n "\", " #f);

typedef struct
{
    char Adm[4];
    char NetName[31];
    char Reason[2];
    char NetworkID[10];
    char Beam[9];
    char ER[2];
    char Polariz[2];
    char Srv_Area_No[3];
    char Srv_Area_Name[31];
    char DiagType[5];
    int Reserved;
} GIMFINDRECEX;

typedef struct
{
    char Adm[4];
    char NetName[31];
    char Reason[2];
    char BR_NetID[10];
    char Beam[9];
    char ER[2];
    char DiagNo[4];
    char SeqNo[4];
    char DiagType[6];
    int Reserved;
} GIMNGSOFINDREC;

_Static_assert(sizeof(GIMFINDRECEX) == 104, "GIMFINDRECEX must match Gimapi32.cs");
_Static_assert(sizeof(GIMNGSOFINDREC) == 76, "GIMNGSOFINDREC must match Gimapi32.cs");

static const char *SCHEMA =
    "CREATE TABLE IF NOT EXISTS notice(ntc_id INT PRIMARY KEY, adm TEXT, ntf_rsn TEXT, sat_name TEXT, long_nom SINGLE);"
    "CREATE TABLE IF NOT EXISTS diagram(ntc_id INT, beam_name TEXT, emi_rcp TEXT, co_cross TEXT, area_no TEXT, area_name TEXT,"
    " diag_type TEXT, method TEXT, data_size INT, data_block BLOB);"
    "CREATE TABLE IF NOT EXISTS ngso_diagram(ntc_id INT, beam_name TEXT, emi_rcp TEXT, diag_no TEXT, seq_no TEXT, diag_type TEXT,"
    " data_size INT, data_block BLOB);";

static const char *DIAGRAMS = "diagram JOIN notice ON diagram.ntc_id = notice.ntc_id";
static const char *NGSO_DIAGRAMS = "ngso_diagram JOIN notice ON ngso_diagram.ntc_id = notice.ntc_id";

/* The database that searches read: the reference database of gmInit, or the private one of gmDBBrowsePrivate */
static sqlite3 *search_db;

/* The list that "?" searches append to and gmGetListItem reads */
static char **list_items;
static int list_count;

/* The current diagram, loaded by gmGetDiagDataEx or given by gmSetBuffer */
static struct
{
    char *data;
    int size;
    char type[6];
    char method[3];
    float sat_pos;
} current;

/* A search term: the record's value, the column it equals, what a "?" in it lists (NULL: nothing),
 * and the condition that list keeps to (NULL: none) */
typedef struct
{
    const char *value;
    const char *column;
    const char *item;
    const char *list_filter;
} FIELD;

static void copy_text(char *field, size_t size, const char *value)
{
    snprintf(field, size, "%s", value ? value : "");
}

/* The value's length without its padding: "CO  " and "CO" are one value */
static int trimmed_length(const char *value)
{
    int length = (int)strlen(value);
    while (length > 0 && value[length - 1] == ' ')
        length--;
    return length;
}

static int is_list(const char *value)
{
    return strcmp(value, "?") == 0 || strcmp(value, "??") == 0;
}

static void free_list(void)
{
    for (int i = 0; i < list_count; i++)
        free(list_items[i]);
    free(list_items);
    list_items = NULL;
    list_count = 0;
}

static void free_current(void)
{
    free(current.data);
    memset(&current, 0, sizeof current);
}

/* Opens an existing GIMS database, or gives NULL */
static sqlite3 *open_gims(const char *path)
{
    sqlite3 *db = NULL;
    if (sqlite3_open_v2(path, &db, SQLITE_OPEN_READWRITE, NULL) != SQLITE_OK
        || sqlite3_exec(db, "SELECT 1 FROM notice, diagram, ngso_diagram LIMIT 0", NULL, NULL, NULL) != SQLITE_OK)
    {
        sqlite3_close(db);
        return NULL;
    }
    return db;
}

static void db_path(char *path, size_t size, const char *name, const char *location)
{
    snprintf(path, size, "%s%s%s", location ? location : "", location && *location ? "/" : "", name ? name : "");
}

/* A field that holds a value, and isn't the one listed, is a search term */
static int is_term(const FIELD *field)
{
    return trimmed_length(field->value) > 0 && !(field->item && is_list(field->value));
}

/* Prepares one statement with text values bound in order, their padding dropped; NULL when it can't */
static sqlite3_stmt *prepare(sqlite3 *db, const char *sql, const char **values, int count)
{
    sqlite3_stmt *stmt = NULL;
    if (!db || sqlite3_prepare_v2(db, sql, -1, &stmt, NULL) != SQLITE_OK)
        return NULL;
    for (int i = 0; i < count; i++)
        sqlite3_bind_text(stmt, i + 1, values[i], trimmed_length(values[i]), SQLITE_TRANSIENT);
    return stmt;
}

/* Steps a statement to its end, keeping the first column of its last row in *rows when asked, and
 * finalizes it; 0 when it failed or was never prepared */
static int finish(sqlite3_stmt *stmt, int *rows)
{
    int result = SQLITE_MISUSE;
    while (stmt && (result = sqlite3_step(stmt)) == SQLITE_ROW)
        if (rows)
            *rows = sqlite3_column_int(stmt, 0);
    sqlite3_finalize(stmt);
    return result == SQLITE_DONE;
}

/* Prepares "SELECT what FROM from WHERE ...": every search term equals its column */
static sqlite3_stmt *prepare_search(sqlite3 *db, const char *what, const char *from, const FIELD *fields, int count, const char *extra)
{
    char sql[1024];
    const char *terms[9];
    int bound = 0;
    int length = snprintf(sql, sizeof sql, "SELECT %s FROM %s WHERE 1", what, from);
    for (int i = 0; i < count; i++)
        if (is_term(&fields[i]))
        {
            length += snprintf(sql + length, sizeof sql - length, " AND %s = ?", fields[i].column);
            terms[bound++] = fields[i].value;
        }
    if (extra)
        snprintf(sql + length, sizeof sql - length, " AND %s", extra);
    return prepare(db, sql, terms, bound);
}

/* A field holding "?" lists its distinct items; otherwise the matching diagrams are counted */
static int find(const char *from, const FIELD *fields, int count, int *pflag)
{
    const FIELD *listed = NULL;
    for (int i = 0; i < count && !listed; i++)
        if (fields[i].item && is_list(fields[i].value))
            listed = &fields[i];

    char what[256];
    snprintf(what, sizeof what, listed ? "DISTINCT %s" : "count(*)", listed ? listed->item : "");
    sqlite3_stmt *stmt = prepare_search(search_db, what, from, fields, count, listed ? listed->list_filter : NULL);
    if (!stmt)
        return DB_ERROR;

    int found = 0;
    while (sqlite3_step(stmt) == SQLITE_ROW)
    {
        if (listed)
        {
            list_items = realloc(list_items, (list_count + 1) * sizeof *list_items);
            list_items[list_count++] = strdup((const char *)sqlite3_column_text(stmt, 0));
            found++;
        }
        else
            found = sqlite3_column_int(stmt, 0);
    }
    sqlite3_finalize(stmt);
    *pflag = listed ? LIST_FIND_OK : FIND_UNIQUE_OK;
    return found;
}

static void diagram_fields(const GIMFINDRECEX *rec, FIELD *fields)
{
    FIELD all[] = {
        { rec->NetName, "sat_name", strcmp(rec->NetName, "??") == 0 ? "sat_name" : "'<' || sat_name || '><' || ntf_rsn || '>'" },
        { rec->Adm, "adm", NULL },
        { rec->Reason, "ntf_rsn", NULL },
        { rec->NetworkID, "diagram.ntc_id", "'<' || notice.ntc_id || '><' || ntf_rsn || '><' || adm || '>'" },
        { rec->Beam, "beam_name", "beam_name || '<' || emi_rcp || '/' || co_cross || '>'" },
        { rec->ER, "emi_rcp", NULL },
        { rec->Polariz, "co_cross", NULL },
        { rec->Srv_Area_No, "area_no", "area_no || '<' || area_name || '>'", "diag_type = 'SA'" },
        { rec->DiagType, "diag_type", NULL },
    };
    memcpy(fields, all, sizeof all);
}

int gmInit(int hWnd, int ShowMessage, int ToDebug, int OpenRefDB)
{
    sqlite3_close(search_db);
    search_db = NULL;
    free_list();
    free_current();
    if (OpenRefDB)
    {
        const char *path = getenv("GIMS_REFDB");
        search_db = path ? open_gims(path) : NULL;
        if (!search_db)
            return FILE_LOCAT_ER;
    }
    return GIM_INIT_OK;
}
ORDINAL(30, gmInit)

void gmExit(void)
{
    gmInit(0, 0, 0, 0);
}
ORDINAL(52, gmExit)

void gmFreeBuffer(void)
{
    free_list();
    free_current();
}
ORDINAL(27, gmFreeBuffer)

int gmGetGIMAPIVersion(char *lpVersion)
{
    snprintf(lpVersion, GIMAPIVERSION_LEN, "GIMAPI32 1.0.0");
    return GM_OK;
}
ORDINAL(22, gmGetGIMAPIVersion)

void gmSetFindEx(GIMFINDRECEX *rec, const char *lpNetName, const char *lpAdm, const char *lpBeam, const char *lpEr, const char *lpPolariz,
                 const char *lpSrv_Area_No, const char *lpReason, const char *lpDiagType, const char *lpNtwkID)
{
    copy_text(rec->NetName, sizeof rec->NetName, lpNetName);
    copy_text(rec->Adm, sizeof rec->Adm, lpAdm);
    copy_text(rec->Beam, sizeof rec->Beam, lpBeam);
    copy_text(rec->ER, sizeof rec->ER, lpEr);
    copy_text(rec->Polariz, sizeof rec->Polariz, lpPolariz);
    copy_text(rec->Srv_Area_No, sizeof rec->Srv_Area_No, lpSrv_Area_No);
    copy_text(rec->Reason, sizeof rec->Reason, lpReason);
    copy_text(rec->DiagType, sizeof rec->DiagType, lpDiagType);
    copy_text(rec->NetworkID, sizeof rec->NetworkID, lpNtwkID);
}
ORDINAL(49, gmSetFindEx)

int gmFindDiagEx(int hWnd, GIMFINDRECEX *rec, int *pflag)
{
    FIELD fields[9];
    diagram_fields(rec, fields);
    return find(DIAGRAMS, fields, 9, pflag);
}
ORDINAL(42, gmFindDiagEx)

int gmGetListItem(int hWnd, int ItemNumber, char *lpItem)
{
    if (ItemNumber < 0 || ItemNumber >= list_count)
        return 0;
    strcpy(lpItem, list_items[ItemNumber]);
    return (int)strlen(lpItem);
}
ORDINAL(24, gmGetListItem)

int gmGetDiagDataEx(int hWnd, GIMFINDRECEX *rec)
{
    free_current();
    FIELD fields[9];
    diagram_fields(rec, fields);
    sqlite3_stmt *stmt = prepare_search(search_db, "data_block, data_size, diag_type, method, long_nom", DIAGRAMS, fields, 9, NULL);
    if (!stmt)
        return FIND_ER_DIAGNOTFOUND;
    int rows = 0;
    while (sqlite3_step(stmt) == SQLITE_ROW && ++rows == 1)
    {
        current.size = sqlite3_column_bytes(stmt, 0);
        current.data = calloc(current.size + 1, 1);
        memcpy(current.data, sqlite3_column_blob(stmt, 0), current.size);
        copy_text(current.type, sizeof current.type, (const char *)sqlite3_column_text(stmt, 2));
        copy_text(current.method, sizeof current.method, (const char *)sqlite3_column_text(stmt, 3));
        current.sat_pos = (float)sqlite3_column_double(stmt, 4);
    }
    sqlite3_finalize(stmt);
    if (rows != 1)
    {
        free_current();
        return FIND_ER_DIAGNOTFOUND;
    }
    return current.size;
}

int gmSetBuffer(GIMFINDRECEX *rec, const char *pBuffer, int iSize, int iDiagType, const char *szMethod, float fSatPos)
{
    free_current();
    current.data = calloc(iSize + 1, 1);
    memcpy(current.data, pBuffer, iSize);
    current.size = iSize;
    copy_text(current.type, sizeof current.type,
              iDiagType == CO_DIAG_FLAG ? "CO" : iDiagType == SA_DIAG_FLAG ? "SA" : iDiagType == GSO_DIAG_FLAG ? "GSO" : "");
    copy_text(current.method, sizeof current.method, szMethod);
    current.sat_pos = fSatPos;
    return GM_OK;
}
ORDINAL(97, gmSetBuffer)

/* GM_OK when the current diagram is of the type asked for */
static int check_current(const char *type)
{
    if (!current.data)
        return GM_DIAG_NOT_LOADED;
    return strcmp(current.type, type) == 0 ? GM_OK : GM_WRONG_DIAG_TYPE;
}

/* The next line of the current diagram that starts with the keyword, from *position on */
static const char *next_line(const char *keyword, const char **position)
{
    size_t length = strlen(keyword);
    for (const char *line = *position; line && *line; line = strchr(line, '\n') ? strchr(line, '\n') + 1 : NULL)
        if (strncmp(line, keyword, length) == 0 && line[length] == ' ')
        {
            *position = line + 1;
            return line + length;
        }
    return NULL;
}

int gmCOGetInfo(GIMFINDRECEX *rec, float *pSatPos, char *szMethod, int *pNumBoresights, int *pNumContours)
{
    int result = check_current("CO");
    if (result != GM_OK)
        return result;
    const char *position = current.data;
    for (*pNumBoresights = 0; next_line("BORESIGHT", &position); (*pNumBoresights)++)
        ;
    position = current.data;
    for (*pNumContours = 0; next_line("CONTOUR", &position); (*pNumContours)++)
        ;
    *pSatPos = current.sat_pos;
    strcpy(szMethod, current.method);
    return GM_OK;
}

int gmCOGetEllipse(GIMFINDRECEX *rec, float *pCenterLat, float *pCenterLong, float *pMinorAxis, float *pMajorAxis, float *pOrientation,
                   float *pRotationError, float *pPointingError, float *pBeamlet, char *szPatternCode)
{
    int result = check_current("CO");
    if (result != GM_OK)
        return result;
    const char *position = current.data;
    const char *ellipse = next_line("ELLIPSE", &position);
    if (!ellipse || sscanf(ellipse, "%f %f %f %f %f %f %f %f %12s", pCenterLat, pCenterLong, pMinorAxis, pMajorAxis, pOrientation,
                           pRotationError, pPointingError, pBeamlet, szPatternCode) != 9)
        return GM_WRONG_DATA;
    return GM_OK;
}

int gmPatternGetInfo(GIMFINDRECEX *rec, float *pSatPos, double *pMinOffAxisAngle, double *pMaxOffAxisAngle, double *pMinGain,
                     double *pMaxGain, short *pPtCount)
{
    int result = check_current("ES");
    if (result != GM_OK)
        return result;
    const char *position = current.data;
    const char *point;
    double angle, gain;
    *pPtCount = 0;
    *pMinOffAxisAngle = *pMaxOffAxisAngle = *pMinGain = *pMaxGain = 0;
    while ((point = next_line("POINT", &position)) && sscanf(point, "%lf %lf", &angle, &gain) == 2)
    {
        if (*pPtCount == 0 || angle < *pMinOffAxisAngle)
            *pMinOffAxisAngle = angle;
        if (*pPtCount == 0 || angle > *pMaxOffAxisAngle)
            *pMaxOffAxisAngle = angle;
        if (*pPtCount == 0 || gain < *pMinGain)
            *pMinGain = gain;
        if (*pPtCount == 0 || gain > *pMaxGain)
            *pMaxGain = gain;
        (*pPtCount)++;
    }
    *pSatPos = current.sat_pos;
    return GM_OK;
}

int gmPatternGetPoints(GIMFINDRECEX *rec, double *pOffAxisAngles, double *pGains)
{
    int result = check_current("ES");
    if (result != GM_OK)
        return result;
    const char *position = current.data;
    const char *point;
    for (int i = 0; (point = next_line("POINT", &position)) && sscanf(point, "%lf %lf", &pOffAxisAngles[i], &pGains[i]) == 2; i++)
        ;
    return GM_OK;
}

int gmDBCreate(int hWnd, const char *szName, const char *szLocation, int bEmptyExist)
{
    char path[GM_MAX_DB_FOLDER_LEN + GM_MAX_DB_NAME_LEN + 2];
    db_path(path, sizeof path, szName, szLocation);
    sqlite3 *db = NULL;
    int ok = sqlite3_open(path, &db) == SQLITE_OK && sqlite3_exec(db, SCHEMA, NULL, NULL, NULL) == SQLITE_OK
             && (!bEmptyExist || sqlite3_exec(db, "DELETE FROM notice; DELETE FROM diagram; DELETE FROM ngso_diagram;", NULL, NULL, NULL) == SQLITE_OK);
    sqlite3_close(db);
    return ok ? GM_OK : DB_ERROR;
}

int gmDBBrowsePrivate(int hWnd, int bBrowsePrivate, const char *szName, const char *szLocation)
{
    char path[GM_MAX_DB_FOLDER_LEN + GM_MAX_DB_NAME_LEN + 2];
    db_path(path, sizeof path, szName, szLocation);
    sqlite3 *db = open_gims(path);
    if (!db)
        return DB_ERROR;
    sqlite3_close(search_db);
    search_db = db;
    return GM_OK;
}

/* The library's own browse dialog: the chosen file's folder, its name and the folder's name */
int gmContainerBrowse(int hWnd, char *szContainerName, char *szContainerPath, char *szDbName)
{
    char chosen[GM_MAX_DB_FOLDER_LEN + GM_MAX_DB_NAME_LEN + 2] = "";
    FILE *zenity = popen("zenity --file-selection --title='Choose a GIMS database' 2>/dev/null", "r");
    if (!zenity)
        return 0;
    int got = fgets(chosen, sizeof chosen, zenity) != NULL;
    if (pclose(zenity) != 0 || !got)
        return 0;
    chosen[strcspn(chosen, "\n")] = '\0';
    char *slash = strrchr(chosen, '/');
    if (!slash)
        return 0;
    copy_text(szDbName, GM_MAX_DB_NAME_LEN, slash + 1);
    *slash = '\0';
    copy_text(szContainerPath, GM_MAX_DB_FOLDER_LEN, slash == chosen ? "/" : chosen);
    slash = strrchr(chosen, '/');
    copy_text(szContainerName, GM_MAX_DB_FOLDER_LEN, slash ? slash + 1 : chosen);
    return 1;
}

int gmDBSaveDiag(int hWnd, GIMFINDRECEX *rec, const char *szName, const char *szLocation, int bFailOnExist, const char *szMessage)
{
    static const char *KEY = "ntc_id = ? AND beam_name = ? AND emi_rcp = ? AND co_cross = ? AND area_no = ? AND diag_type = ?";
    if (!current.data)
        return GM_DIAG_NOT_LOADED;
    char path[GM_MAX_DB_FOLDER_LEN + GM_MAX_DB_NAME_LEN + 2];
    db_path(path, sizeof path, szName, szLocation);
    sqlite3 *db = open_gims(path);
    if (!db)
        return DB_ERROR;

    const char *key[] = { rec->NetworkID, rec->Beam, rec->ER, rec->Polariz, rec->Srv_Area_No, rec->DiagType };
    const char *notice[] = { rec->NetworkID, rec->Adm, rec->Reason, rec->NetName };
    char sql[256];
    int existing = 0;
    snprintf(sql, sizeof sql, "SELECT count(*) FROM diagram WHERE %s", KEY);
    int ok = finish(prepare(db, sql, key, 6), &existing);
    if (ok && existing && bFailOnExist)
    {
        sqlite3_close(db);
        return GM_DIAG_EXIST;
    }
    snprintf(sql, sizeof sql, "DELETE FROM diagram WHERE %s", KEY);
    ok = ok && finish(prepare(db, sql, key, 6), NULL);

    const char *values[] = { rec->NetworkID, rec->Beam, rec->ER, rec->Polariz, rec->Srv_Area_No, rec->Srv_Area_Name, rec->DiagType,
                             current.method };
    sqlite3_stmt *stmt = ok ? prepare(db, "INSERT INTO diagram VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?)", values, 8) : NULL;
    if (stmt)
    {
        sqlite3_bind_int(stmt, 9, current.size);
        sqlite3_bind_blob(stmt, 10, current.data, current.size, SQLITE_TRANSIENT);
    }
    ok = ok && finish(stmt, NULL);

    stmt = ok ? prepare(db, "INSERT OR IGNORE INTO notice VALUES(?, ?, ?, ?, ?)", notice, 4) : NULL;
    if (stmt)
        sqlite3_bind_double(stmt, 5, current.sat_pos);
    ok = ok && finish(stmt, NULL);
    sqlite3_close(db);
    return ok ? GM_OK : DB_ERROR;
}

int gmNGsoSetFind(GIMNGSOFINDREC *rec, const char *lpBRNetID, const char *lpNetName, const char *lpAdm, const char *lpReason,
                  const char *lpBeam, const char *lpEr, const char *lpDiagNo, const char *lpSeqNo, const char *lpDiagType)
{
    memset(rec, 0, sizeof *rec);
    copy_text(rec->BR_NetID, sizeof rec->BR_NetID, lpBRNetID);
    copy_text(rec->NetName, sizeof rec->NetName, lpNetName);
    copy_text(rec->Adm, sizeof rec->Adm, lpAdm);
    copy_text(rec->Reason, sizeof rec->Reason, lpReason);
    copy_text(rec->Beam, sizeof rec->Beam, lpBeam);
    copy_text(rec->ER, sizeof rec->ER, lpEr);
    copy_text(rec->DiagNo, sizeof rec->DiagNo, lpDiagNo);
    copy_text(rec->SeqNo, sizeof rec->SeqNo, lpSeqNo);
    copy_text(rec->DiagType, sizeof rec->DiagType, lpDiagType);
    return GM_OK;
}
ORDINAL(82, gmNGsoSetFind)

int gmNGsoFindDiag(int hWnd, GIMNGSOFINDREC *rec, int *pflag)
{
    FIELD fields[] = {
        { rec->BR_NetID, "ngso_diagram.ntc_id", NULL },
        { rec->NetName, "sat_name", NULL },
        { rec->Adm, "adm", NULL },
        { rec->Reason, "ntf_rsn", NULL },
        { rec->Beam, "beam_name", "beam_name || '<' || emi_rcp || '>'" },
        { rec->ER, "emi_rcp", NULL },
        { rec->DiagNo, "diag_no", "'<' || diag_no || '><' || seq_no || '>'" },
        { rec->SeqNo, "seq_no", NULL },
        { rec->DiagType, "diag_type", "diag_type" },
    };
    return find(NGSO_DIAGRAMS, fields, 9, pflag);
}
ORDINAL(85, gmNGsoFindDiag)
