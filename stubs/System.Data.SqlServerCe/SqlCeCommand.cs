// Stand-in for System.Data.SqlServerCe (SQL Server Compact), not the real library: the members
// the program calls, with the work done by SQLite through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A command on a connection. The SQL Server Compact statements the program sends are turned
    /// into their SQLite form just before they run (see SqlCeDialect).
    /// </summary>
    public sealed class SqlCeCommand : IDisposable
    {
        private readonly SqlCeParameterCollection mParameters = new SqlCeParameterCollection();

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
            CommandType = CommandType.Text;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public SqlCeConnection Connection { get; set; }

        public SqlCeParameterCollection Parameters
        {
            get { return mParameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand c = createInner())
            {
                try
                {
                    return c.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw new SqlCeException(e);
                }
            }
        }

        /// <summary>
        /// SQLite gives every integer as a 64-bit value; SQL Server Compact gives COUNT and int
        /// columns as Int32, so a value that fits comes back as Int32.
        /// </summary>
        public object ExecuteScalar()
        {
            using (SqliteCommand c = createInner())
            {
                object o;
                try
                {
                    o = c.ExecuteScalar();
                }
                catch (SqliteException e)
                {
                    throw new SqlCeException(e);
                }
                if (o is long)
                {
                    long l = (long)o;
                    if (l >= int.MinValue && l <= int.MaxValue)
                    {
                        return (int)l;
                    }
                }
                return o;
            }
        }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand c = createInner();
            try
            {
                return new SqlCeDataReader(c, c.ExecuteReader());
            }
            catch (SqliteException e)
            {
                c.Dispose();
                throw new SqlCeException(e);
            }
        }

        /// <summary>
        /// Opens a result set on the command. With CommandType.TableDirect the command text is a
        /// table name; an updatable result set can insert new records and update the rows it reads.
        /// </summary>
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            try
            {
                return new SqlCeResultSet(this, options);
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e);
            }
        }

        public void Dispose()
        {
        }

        internal SqliteCommand createInner()
        {
            if (Connection == null)
            {
                throw new InvalidOperationException("The command has no connection.");
            }
            SqliteCommand c = Connection.Inner.CreateCommand();
            c.CommandText = CommandType == CommandType.TableDirect
                ? "SELECT * FROM " + SqlCeDialect.QuoteName(CommandText)
                : SqlCeDialect.Translate(CommandText);
            foreach (SqlCeParameter p in mParameters)
            {
                c.Parameters.Add(p.ToSqlite());
            }
            return c;
        }
    }

    /// <summary>
    /// Turns the SQL Server Compact forms the program uses into SQLite's.
    /// </summary>
    internal static class SqlCeDialect
    {
        // The user tables as SQL Server Compact lists them; SQLite's own tables (sqlite_sequence)
        // are left out.
        private const string InformationSchemaTables =
            "(SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%')";

        private static readonly Regex sInformationSchema = new Regex(@"\bINFORMATION_SCHEMA\.TABLES\b", RegexOptions.IgnoreCase);
        private static readonly Regex sTop = new Regex(@"^(\s*SELECT\s+)TOP\s*\(?\s*(\d+)\s*\)?\s*", RegexOptions.IgnoreCase);
        private static readonly Regex sIdentity = new Regex(@"\bINT\s+IDENTITY(\s*\(\s*\d+\s*,\s*\d+\s*\))?(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", RegexOptions.IgnoreCase);
        private static readonly Regex sNvarchar = new Regex(@"\b(n?varchar|n?char|ntext)(\s*\(\s*\d+\s*\))?", RegexOptions.IgnoreCase);
        // Words that SQL Server Compact takes as plain column names and SQLite as keywords.
        private static readonly Regex sKeywordColumn = new Regex(@"(?<![@\w\[""'.])\b(Limit)\b(?![\]""'])", RegexOptions.IgnoreCase);
        private static readonly Regex sCreateTable = new Regex(@"^\s*create\s+table\b", RegexOptions.IgnoreCase);

        public static string Translate(string sql)
        {
            if (sql == null)
            {
                return null;
            }
            sql = sInformationSchema.Replace(sql, InformationSchemaTables);
            sql = sKeywordColumn.Replace(sql, "\"$1\"");

            // SELECT TOP(n) ... becomes SELECT ... LIMIT n.
            Match m = sTop.Match(sql);
            if (m.Success)
            {
                sql = m.Groups[1].Value + sql.Substring(m.Length) + " LIMIT " + m.Groups[2].Value;
            }

            if (sCreateTable.IsMatch(sql))
            {
                // An identity key becomes SQLite's auto-increment key; text columns compare without
                // regard to case, as with SQL Server Compact's default collation.
                sql = sIdentity.Replace(sql, "INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT");
                sql = sNvarchar.Replace(sql, "$0 COLLATE NOCASE");
            }
            return sql;
        }

        public static string QuoteName(string name)
        {
            string n = name.Trim();
            if (n.StartsWith("[") && n.EndsWith("]"))
            {
                n = n.Substring(1, n.Length - 2);
            }
            return "\"" + n.Replace("\"", "\"\"") + "\"";
        }
    }
}
