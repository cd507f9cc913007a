// Stand-in for Mono.Data.SqliteClient: a small replacement whose connection takes the Mono form
// "URI=file:path" and hands everything on to Microsoft.Data.Sqlite.
namespace Mono.Data.SqliteClient
{
    public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        public SqliteConnection(string connectionString) : base(translate(connectionString)) { }

        static string translate(string connectionString)
        {
            foreach (string part in connectionString.Split(','))
                if (part.Trim().StartsWith("URI=file:"))
                    return new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder { DataSource = part.Trim().Substring(9) }.ToString();
            return connectionString;
        }
    }
}
