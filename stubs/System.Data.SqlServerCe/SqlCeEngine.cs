// Stand-in for System.Data.SqlServerCe (SQL Server Compact), not the real library: the members
// the program calls, with the work done by SQLite through Mono.Data.Sqlite.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Creates, compacts and checks a database file.
    /// </summary>
    public sealed class SqlCeEngine : IDisposable
    {
        private string mConnectionString;

        public SqlCeEngine(string connectionString)
        {
            mConnectionString = connectionString;
        }

        public string LocalConnectionString
        {
            get { return mConnectionString; }
            set { mConnectionString = value; }
        }

        /// <summary>
        /// Creates a new, empty database file; an existing file is an error, as with SQL Server
        /// Compact.
        /// </summary>
        public void CreateDatabase()
        {
            string path = SqlCeConnection.GetDataSourcePath(mConnectionString);
            if (File.Exists(path))
            {
                throw new SqlCeException("The database file already exists: " + path);
            }
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                throw new SqlCeException("The path is not valid: " + path);
            }
            using (SqliteConnection c = new SqliteConnection(SqlCeConnection.BuildSqliteConnectionString(mConnectionString)))
            {
                c.Open();
                using (SqliteCommand cmd = c.CreateCommand())
                {
                    // Writes the file header, so the file exists as a database from now on.
                    cmd.CommandText = "PRAGMA user_version = 0";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reclaims unused space (SQLite VACUUM).
        /// </summary>
        public void Shrink()
        {
            run("VACUUM");
        }

        /// <summary>
        /// True when the file passes SQLite's integrity check.
        /// </summary>
        public bool Verify()
        {
            object o = run("PRAGMA integrity_check");
            return string.Equals(Convert.ToString(o), "ok", StringComparison.OrdinalIgnoreCase);
        }

        private object run(string sql)
        {
            try
            {
                using (SqliteConnection c = new SqliteConnection(SqlCeConnection.BuildSqliteConnectionString(mConnectionString)))
                {
                    c.Open();
                    using (SqliteCommand cmd = c.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        return cmd.ExecuteScalar();
                    }
                }
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e);
            }
        }

        public void Dispose()
        {
        }
    }
}
