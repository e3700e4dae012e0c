/*
 * Stand-in for the native SQLite.Interop library of System.Data.SQLite 1.0.115.5, which is
 * shipped for x64 only: thin wrappers over Debian's libsqlite3 under the names that
 * System.Data.SQLite.dll.config maps the managed imports to. A returned text comes with its
 * length in bytes.
 */
#include <string.h>
#include <sqlite3.h>

#define TEXT_INTEROP(name, call, bytes) \
    const void *name(sqlite3_stmt *stmt, int i, int *len) \
    { const void *p = call(stmt, i); *len = p ? (bytes) : 0; return p; }

static int utf16_bytes(const void *p)
{
    const unsigned short *s = p;
    int n = 0;
    while (s[n]) n++;
    return n * 2;
}

TEXT_INTEROP(sqlite3_column_database_name_interop, sqlite3_column_database_name, (int)strlen(p))
TEXT_INTEROP(sqlite3_column_database_name16_interop, sqlite3_column_database_name16, utf16_bytes(p))
TEXT_INTEROP(sqlite3_column_decltype_interop, sqlite3_column_decltype, (int)strlen(p))
TEXT_INTEROP(sqlite3_column_decltype16_interop, sqlite3_column_decltype16, utf16_bytes(p))
TEXT_INTEROP(sqlite3_column_name_interop, sqlite3_column_name, (int)strlen(p))
TEXT_INTEROP(sqlite3_column_name16_interop, sqlite3_column_name16, utf16_bytes(p))
TEXT_INTEROP(sqlite3_column_origin_name_interop, sqlite3_column_origin_name, (int)strlen(p))
TEXT_INTEROP(sqlite3_column_origin_name16_interop, sqlite3_column_origin_name16, utf16_bytes(p))
TEXT_INTEROP(sqlite3_column_table_name_interop, sqlite3_column_table_name, (int)strlen(p))
TEXT_INTEROP(sqlite3_column_table_name16_interop, sqlite3_column_table_name16, utf16_bytes(p))
TEXT_INTEROP(sqlite3_column_text_interop, sqlite3_column_text, sqlite3_column_bytes(stmt, i))
TEXT_INTEROP(sqlite3_column_text16_interop, sqlite3_column_text16, sqlite3_column_bytes16(stmt, i))
TEXT_INTEROP(sqlite3_bind_parameter_name_interop, sqlite3_bind_parameter_name, (int)strlen(p))

const char *sqlite3_errmsg_interop(sqlite3 *db, int *len)
{
    const char *p = sqlite3_errmsg(db);
    *len = p ? (int)strlen(p) : 0;
    return p;
}

const void *sqlite3_value_text_interop(sqlite3_value *value, int *len)
{
    const void *p = sqlite3_value_text(value);
    *len = sqlite3_value_bytes(value);
    return p;
}

const void *sqlite3_value_text16_interop(sqlite3_value *value, int *len)
{
    const void *p = sqlite3_value_text16(value);
    *len = sqlite3_value_bytes16(value);
    return p;
}

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int bytes, sqlite3_stmt **stmt, const char **tail, int *tail_len)
{
    int rc = sqlite3_prepare_v2(db, sql, bytes, stmt, tail);
    *tail_len = *tail ? bytes - (int)(*tail - sql) : 0;
    return rc;
}

int sqlite3_table_column_metadata_interop(sqlite3 *db, const char *db_name, const char *table, const char *column,
    const char **data_type, const char **coll_seq, int *not_null, int *primary_key, int *auto_inc,
    int *data_type_len, int *coll_seq_len)
{
    int rc = sqlite3_table_column_metadata(db, db_name, table, column, data_type, coll_seq, not_null, primary_key, auto_inc);
    *data_type_len = *data_type ? (int)strlen(*data_type) : 0;
    *coll_seq_len = *coll_seq ? (int)strlen(*coll_seq) : 0;
    return rc;
}

int sqlite3_malloc_size_interop(void *p) { return (int)sqlite3_msize(p); }
const char *interop_libversion(void) { return "1.0.115.5"; }
const char *interop_sourceid(void) { return sqlite3_sourceid(); }
int interop_compileoption_used(const char *name) { return sqlite3_compileoption_used(name); }
const char *interop_compileoption_get(int n) { return sqlite3_compileoption_get(n); }

int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_finalize_interop(sqlite3_stmt *stmt) { return sqlite3_finalize(stmt); }
int sqlite3_backup_finish_interop(sqlite3_backup *backup) { return sqlite3_backup_finish(backup); }
int sqlite3_blob_close_interop(sqlite3_blob *blob) { return sqlite3_blob_close(blob); }
int sqlite3_reset_interop(sqlite3_stmt *stmt) { return sqlite3_reset(stmt); }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }

int sqlite3_create_function_interop(sqlite3 *db, const char *name, int args, int text_rep, void *app,
    void (*func)(sqlite3_context *, int, sqlite3_value **), void (*step)(sqlite3_context *, int, sqlite3_value **),
    void (*final)(sqlite3_context *), int need_coll_seq)
{
    return sqlite3_create_function(db, name, args, text_rep, app, func, step, final);
}

/* The provider's SQL calls last_rows_affected() after an insert. */
static void last_rows_affected(sqlite3_context *context, int argc, sqlite3_value **argv)
{
    sqlite3_result_int(context, sqlite3_changes(sqlite3_context_db_handle(context)));
}

/* charindex(needle, haystack): the 1-based character position of needle, or 0; like SQL Server's
   default collation it ignores the case of ASCII letters. */
static void charindex(sqlite3_context *context, int argc, sqlite3_value **argv)
{
    const char *needle = (const char *)sqlite3_value_text(argv[0]);
    const char *haystack = (const char *)sqlite3_value_text(argv[1]);
    int needle_len, position = 1;

    if (!needle || !haystack)
    {
        sqlite3_result_null(context);
        return;
    }
    needle_len = (int)strlen(needle);
    for (; *haystack; haystack++)
    {
        if (sqlite3_strnicmp(haystack, needle, needle_len) == 0)
        {
            sqlite3_result_int(context, position);
            return;
        }
        if ((*haystack & 0xC0) != 0x80) position++;
    }
    sqlite3_result_int(context, needle_len == 0 ? 1 : 0);
}

static int open_done(sqlite3 *db, int rc)
{
    if (rc == SQLITE_OK)
    {
        sqlite3_create_function(db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
        sqlite3_create_function(db, "charindex", 2, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, charindex, 0, 0);
    }
    return rc;
}

int sqlite3_open_interop(const char *filename, const char *vfs, int flags, int ext_funcs, sqlite3 **db)
{
    int rc = sqlite3_open_v2(filename, db, flags, vfs);
    return open_done(*db, rc);
}

int sqlite3_open16_interop(const void *filename, const char *vfs, int flags, int ext_funcs, sqlite3 **db)
{
    int rc = sqlite3_open16(filename, db);
    return open_done(*db, rc);
}

/* No public SQLite call reaches these internals; they answer "none" or an error. */
void *sqlite3_context_collseq_interop(sqlite3_context *context, int *type, int *enc, int *len) { *type = *enc = *len = 0; return 0; }
int sqlite3_context_collcompare_interop(sqlite3_context *context, const void *p1, int l1, const void *p2, int l2) { return 0; }
int sqlite3_cursor_rowid_interop(sqlite3_stmt *stmt, int cursor, sqlite3_int64 *rowid) { return SQLITE_ERROR; }
int sqlite3_index_column_info_interop(sqlite3 *db, const char *db_name, const char *index, const char *column,
    int *sort_order, int *onerror, const char **coll_seq, int *coll_seq_len) { return SQLITE_ERROR; }
int sqlite3_table_cursor_interop(sqlite3_stmt *stmt, int db, int table) { return -1; }
