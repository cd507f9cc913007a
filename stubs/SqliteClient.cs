// Stand-in for Mono.Data.SqliteClient: a small replacement whose connection takes the Mono form
// "URI=file:path" and hands everything on to Microsoft.Data.Sqlite. Like the Mono client, it takes
// double-quoted string literals in SQL, which the bundled SQLite turns off by default.
namespace Mono.Data.SqliteClient
{
    public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        const int SQLITE_DBCONFIG_DQS_DML = 1013;

        public SqliteConnection(string connectionString) : base(translate(connectionString)) { }

        public override void Open()
        {
            base.Open();
            SQLitePCL.raw.sqlite3_db_config(Handle, SQLITE_DBCONFIG_DQS_DML, 1, out int _);
        }

        static string translate(string connectionString)
        {
            foreach (string part in connectionString.Split(','))
                if (part.Trim().StartsWith("URI=file:"))
                    return new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder { DataSource = part.Trim().Substring(9) }.ToString();
            return connectionString;
        }
    }
}
