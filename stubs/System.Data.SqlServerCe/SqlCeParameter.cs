// Stand-in for System.Data.SqlServerCe (SQL Server Compact), not the real library: the members
// the program calls, with the work done by SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// The SQL Server Compact class derives from DbParameter, but this one stands alone. So it has
    /// no Direction, Size or DbType, and it cannot be passed where a DbParameter is expected.
    /// </summary>
    public sealed class SqlCeParameter
    {
        private object mValue;

        public SqlCeParameter(string name, SqlDbType dbType)
        {
            ParameterName = name;
            SqlDbType = dbType;
        }

        public SqlCeParameter(string name, object value)
        {
            ParameterName = name;
            mValue = value;
        }

        public string ParameterName { get; set; }

        public SqlDbType SqlDbType { get; set; }

        public object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// The same parameter for SQLite. A name without a prefix gets '@', so "label" binds to
        /// "@label" in the statement, as SQL Server Compact does.
        /// </summary>
        internal SqliteParameter ToSqlite()
        {
            string name = ParameterName ?? string.Empty;
            if (name.Length > 0 && name[0] != '@' && name[0] != ':' && name[0] != '$')
            {
                name = "@" + name;
            }
            SqliteParameter p = new SqliteParameter();
            p.ParameterName = name;
            p.Value = ToStorable(mValue);
            return p;
        }

        /// <summary>
        /// Enums are stored as their number and chars as one-character text.
        /// </summary>
        internal static object ToStorable(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            Type t = value.GetType();
            if (t.IsEnum)
            {
                return Convert.ChangeType(value, Enum.GetUnderlyingType(t));
            }
            if (value is char)
            {
                return value.ToString();
            }
            return value;
        }
    }

    /// <summary>
    /// The library's collection is a DbParameterCollection, but this stub is a plain list. It has
    /// no indexer, Contains, IndexOf or Remove.
    /// </summary>
    public sealed class SqlCeParameterCollection : IEnumerable<SqlCeParameter>
    {
        private readonly List<SqlCeParameter> mList = new List<SqlCeParameter>();

        public int Count
        {
            get { return mList.Count; }
        }

        public SqlCeParameter Add(SqlCeParameter p)
        {
            mList.Add(p);
            return p;
        }

        public SqlCeParameter Add(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlCeParameter(parameterName, value));
        }

        public void AddRange(SqlCeParameter[] values)
        {
            mList.AddRange(values);
        }

        public void Clear()
        {
            mList.Clear();
        }

        public IEnumerator<SqlCeParameter> GetEnumerator()
        {
            return mList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return mList.GetEnumerator();
        }
    }

    [Flags]
    public enum ResultSetOptions
    {
        None = 0,
        Updatable = 1,
        Scrollable = 2,
        Sensitive = 4,
        Insensitive = 8,
    }

    [Serializable]
    public class SqlCeException : DbException
    {
        public SqlCeException(string message)
            : base(message)
        {
        }

        internal SqlCeException(Exception inner)
            : base(inner.Message, inner)
        {
        }
    }

    /// <summary>
    /// Fills a DataTable from a SELECT statement.
    /// </summary>
    public sealed class SqlCeDataAdapter : IDisposable
    {
        private readonly SqlCeCommand mSelectCommand;

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
        {
            mSelectCommand = new SqlCeCommand(selectCommandText, connection);
        }

        public SqlCeCommand SelectCommand
        {
            get { return mSelectCommand; }
        }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand c = mSelectCommand.createInner())
            using (SqliteDataAdapter a = new SqliteDataAdapter(c))
            {
                try
                {
                    return a.Fill(dataTable);
                }
                catch (SqliteException e)
                {
                    throw new SqlCeException(e);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
