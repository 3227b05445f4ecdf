// Stand-in for System.Data.SqlServerCe (SQL Server Compact), not the real library: the members
// the program calls, with the work done by SQLite through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A connection to one database file. The file named by "Data Source" in a SQL Server Compact
    /// connection string is opened as an SQLite database; the other keywords (Max Database Size,
    /// Max Buffer Size, flush interval, ...) have no SQLite counterpart and are ignored.
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        private readonly SqliteConnection mInner;
        private string mConnectionString;

        public SqlCeConnection(string connectionString)
        {
            mConnectionString = connectionString;
            mInner = new SqliteConnection(BuildSqliteConnectionString(connectionString));
        }

        public string ConnectionString
        {
            get { return mConnectionString; }
        }

        public ConnectionState State
        {
            get { return mInner.State; }
        }

        public string DataSource
        {
            get { return GetDataSourcePath(mConnectionString); }
        }

        internal SqliteConnection Inner
        {
            get { return mInner; }
        }

        public void Open()
        {
            try
            {
                mInner.Open();
            }
            catch (SqliteException e)
            {
                throw new SqlCeException(e);
            }
        }

        public void Close()
        {
            mInner.Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(string.Empty, this);
        }

        public void Dispose()
        {
            mInner.Dispose();
        }

        /// <summary>
        /// Reads the file path out of a SQL Server Compact connection string ("Data Source" or
        /// "DataSource", quoted or not) and maps it to this machine: backslashes become '/', the
        /// way Mono's MONO_IOMAP maps the rest of the program's paths.
        /// </summary>
        internal static string GetDataSourcePath(string connectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString ?? string.Empty;
            object v;
            string path = null;
            if (b.TryGetValue("Data Source", out v) || b.TryGetValue("DataSource", out v))
            {
                path = Convert.ToString(v);
            }
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("The connection string names no Data Source.");
            }
            return MapPath(path);
        }

        internal static string MapPath(string path)
        {
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/');
            }
            return Path.GetFullPath(path);
        }

        internal static string BuildSqliteConnectionString(string connectionString)
        {
            SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
            b.DataSource = GetDataSourcePath(connectionString);
            b.Version = 3;
            return b.ConnectionString;
        }
    }
}
