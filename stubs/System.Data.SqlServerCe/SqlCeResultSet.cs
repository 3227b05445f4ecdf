// Stand-in for System.Data.SqlServerCe (SQL Server Compact), not the real library: the members
// the program calls, with the work done by SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// A result set over one table (CommandType.TableDirect) or one query. Its rows are read when
    /// it is opened and can be walked with Read; an updatable result set also inserts records made
    /// with CreateRecord, and writes back with Update the values set on the current row (SQLite's
    /// rowid finds the row again).
    /// </summary>
    public sealed class SqlCeResultSet : SqlCeDataReader
    {
        private const string ROWID = "__sqlce_rowid";

        private readonly SqlCeCommand mCommand;
        /// <summary>
        /// The options are used only for Updatable and Scrollable. The rows are a snapshot, so even
        /// with ResultSetOptions.Sensitive this result set never sees rows that were changed or
        /// inserted after it loaded, including rows added through its own Insert. In SQL Server
        /// Compact, a sensitive result set reflects such changes.
        /// </summary>
        private readonly ResultSetOptions mOptions;
        private readonly string mTable;
        private readonly DataTable mRows = new DataTable();
        private readonly string[] mColumns;
        private readonly Type[] mTypes;
        private readonly string mSelect;
        private bool mLoaded;
        private int mCurrent = -1;
        private object[] mPending;

        internal SqlCeResultSet(SqlCeCommand command, ResultSetOptions options)
            : base(null, null)
        {
            mCommand = command;
            mOptions = options;
            string select;
            if (command.CommandType == CommandType.TableDirect)
            {
                mTable = SqlCeDialect.QuoteName(command.CommandText);
                select = "SELECT rowid AS " + ROWID + ", * FROM " + mTable;
            }
            else
            {
                select = SqlCeDialect.Translate(command.CommandText);
            }

            mSelect = select;
            // A table opened directly is read lazily, on the first Read: inserting through it
            // (the usual use) needs only its columns.
            load(mTable != null ? select + " LIMIT 0" : select);
            mLoaded = mTable == null;
            if (mRows.Columns.Contains(ROWID))
            {
                mRows.Columns[ROWID].SetOrdinal(mRows.Columns.Count - 1);
            }

            int n = mRows.Columns.Count - (mTable != null ? 1 : 0);
            mColumns = new string[n];
            mTypes = new Type[n];
            for (int i = 0; i < n; i++)
            {
                mColumns[i] = mRows.Columns[i].ColumnName;
                mTypes[i] = mRows.Columns[i].DataType;
            }
            SetInner(mRows.CreateDataReader());
        }

        private void load(string select)
        {
            mRows.Clear();
            using (SqliteCommand c = mCommand.Connection.Inner.CreateCommand())
            {
                c.CommandText = select;
                foreach (SqlCeParameter p in mCommand.Parameters)
                {
                    c.Parameters.Add(p.ToSqlite());
                }
                using (SqliteDataReader r = c.ExecuteReader())
                {
                    mRows.Load(r);
                }
            }
        }

        private void ensureLoaded()
        {
            if (!mLoaded)
            {
                mLoaded = true;
                try
                {
                    load(mSelect);
                }
                catch (SqliteException e)
                {
                    throw new SqlCeException(e);
                }
            }
        }

        public bool Updatable
        {
            get { return (mOptions & ResultSetOptions.Updatable) != 0; }
        }

        public bool Scrollable
        {
            get { return (mOptions & ResultSetOptions.Scrollable) != 0; }
        }

        public override int FieldCount
        {
            get { return mColumns.Length; }
        }

        /// <summary>
        /// Reading only goes forward in this stub, even when Scrollable is true. It has no
        /// ReadFirst, ReadPrevious or ReadAbsolute, which SQL Server Compact offers on a scrollable
        /// result set.
        /// </summary>
        public override bool Read()
        {
            ensureLoaded();
            mPending = null;
            if (mCurrent < mRows.Rows.Count)
            {
                mCurrent++;
            }
            return mCurrent < mRows.Rows.Count;
        }

        public override bool HasRows
        {
            get
            {
                ensureLoaded();
                return mRows.Rows.Count > 0;
            }
        }

        public override bool IsClosed
        {
            get { return false; }
        }

        public override string GetName(int ordinal) { return mColumns[ordinal]; }
        public override Type GetFieldType(int ordinal) { return mTypes[ordinal]; }

        public override int GetOrdinal(string name)
        {
            return ordinalOf(mColumns, name);
        }

        public override object GetValue(int ordinal)
        {
            if (mPending != null && mPending[ordinal] != null)
            {
                return mPending[ordinal];
            }
            return currentRow()[ordinal];
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, mColumns.Length);
            for (int i = 0; i < n; i++)
            {
                values[i] = GetValue(i);
            }
            return n;
        }

        public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] b = (byte[])GetValue(ordinal);
            if (buffer == null)
            {
                return b.Length;
            }
            int n = (int)Math.Max(0, Math.Min(length, b.Length - dataOffset));
            Array.Copy(b, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        /// <summary>
        /// A new, empty record with this result set's columns, for Insert.
        /// </summary>
        public SqlCeUpdatableRecord CreateRecord()
        {
            return new SqlCeUpdatableRecord(mColumns);
        }

        /// <summary>
        /// Inserts the record as a new row of the table; columns never set are left to the
        /// table's defaults (the identity column gets the next number).
        /// </summary>
        public void Insert(SqlCeUpdatableRecord record)
        {
            checkUpdatable();
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            for (int i = 0; i < mColumns.Length; i++)
            {
                if (record.IsSet(i))
                {
                    names.Add(mColumns[i]);
                    values.Add(record.GetValue(i));
                }
            }

            StringBuilder sql = new StringBuilder();
            if (names.Count == 0)
            {
                sql.Append("INSERT INTO ").Append(mTable).Append(" DEFAULT VALUES");
            }
            else
            {
                sql.Append("INSERT INTO ").Append(mTable).Append(" (");
                for (int i = 0; i < names.Count; i++)
                {
                    sql.Append(i == 0 ? "" : ", ").Append(SqlCeDialect.QuoteName(names[i]));
                }
                sql.Append(") VALUES (");
                for (int i = 0; i < names.Count; i++)
                {
                    sql.Append(i == 0 ? "" : ", ").Append("@p").Append(i);
                }
                sql.Append(")");
            }
            execute(sql.ToString(), values, null);
        }

        public void SetValue(int ordinal, object value)
        {
            currentRow();
            if (mPending == null)
            {
                mPending = new object[mColumns.Length];
            }
            mPending[ordinal] = value ?? DBNull.Value;
        }

        public void SetByte(int ordinal, byte value) { SetValue(ordinal, value); }
        public void SetString(int ordinal, string value) { SetValue(ordinal, value); }
        public void SetDateTime(int ordinal, DateTime value) { SetValue(ordinal, value); }
        public void SetInt16(int ordinal, short value) { SetValue(ordinal, value); }
        public void SetInt32(int ordinal, int value) { SetValue(ordinal, value); }

        /// <summary>
        /// Writes the values set since the last Read to the current row.
        /// </summary>
        public void Update()
        {
            checkUpdatable();
            DataRow row = currentRow();
            if (mPending == null)
            {
                return;
            }
            List<object> values = new List<object>();
            StringBuilder sql = new StringBuilder("UPDATE ").Append(mTable).Append(" SET ");
            for (int i = 0; i < mColumns.Length; i++)
            {
                if (mPending[i] != null)
                {
                    sql.Append(values.Count == 0 ? "" : ", ").Append(SqlCeDialect.QuoteName(mColumns[i])).Append(" = @p").Append(values.Count);
                    values.Add(mPending[i]);
                }
            }
            sql.Append(" WHERE rowid = @rowid");
            execute(sql.ToString(), values, row[ROWID]);

            for (int i = 0; i < mColumns.Length; i++)
            {
                if (mPending[i] != null)
                {
                    try
                    {
                        row[i] = SqlCeParameter.ToStorable(mPending[i]);
                    }
                    catch (ArgumentException)
                    {
                        // The snapshot column has another type; the database holds the value.
                    }
                }
            }
            mPending = null;
        }

        private void execute(string sql, List<object> values, object rowid)
        {
            using (SqliteCommand c = mCommand.Connection.Inner.CreateCommand())
            {
                c.CommandText = sql;
                for (int i = 0; i < values.Count; i++)
                {
                    c.Parameters.Add(new SqliteParameter("@p" + i, SqlCeParameter.ToStorable(values[i])));
                }
                if (rowid != null)
                {
                    c.Parameters.Add(new SqliteParameter("@rowid", rowid));
                }
                try
                {
                    c.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw new SqlCeException(e);
                }
            }
        }

        private DataRow currentRow()
        {
            if (mCurrent < 0 || mCurrent >= mRows.Rows.Count)
            {
                throw new InvalidOperationException("There is no current row.");
            }
            return mRows.Rows[mCurrent];
        }

        private void checkUpdatable()
        {
            // In this stub, a result set opened from a query is never updatable, even with
            // ResultSetOptions.Updatable. Only a table opened with CommandType.TableDirect can be
            // updated. SQL Server Compact can also update a query over a single base table.
            if (!Updatable || mTable == null)
            {
                throw new InvalidOperationException("The result set is not updatable.");
            }
        }

        /// <summary>
        /// Close does nothing here, and IsClosed always gives false, so the rows can still be read
        /// after Close. In SQL Server Compact, Close ends the result set and IsClosed then gives
        /// true.
        /// </summary>
        public override void Close()
        {
        }

        internal static int ordinalOf(string[] columns, string name)
        {
            for (int i = 0; i < columns.Length; i++)
            {
                if (string.Equals(columns[i], name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException(name);
        }
    }

    /// <summary>
    /// One record to insert through SqlCeResultSet.Insert; only the columns set are written.
    /// </summary>
    public sealed class SqlCeUpdatableRecord
    {
        private readonly string[] mColumns;
        private readonly object[] mValues;

        internal SqlCeUpdatableRecord(string[] columns)
        {
            mColumns = columns;
            mValues = new object[columns.Length];
        }

        public int FieldCount
        {
            get { return mColumns.Length; }
        }

        public int GetOrdinal(string name)
        {
            return SqlCeResultSet.ordinalOf(mColumns, name);
        }

        public string GetName(int ordinal)
        {
            return mColumns[ordinal];
        }

        public object GetValue(int ordinal)
        {
            return mValues[ordinal] ?? DBNull.Value;
        }

        internal bool IsSet(int ordinal)
        {
            return mValues[ordinal] != null;
        }

        public void SetValue(int ordinal, object value)
        {
            mValues[ordinal] = value ?? DBNull.Value;
        }

        public void SetByte(int ordinal, byte value)
        {
            SetValue(ordinal, value);
        }

        public void SetString(int ordinal, string value)
        {
            SetValue(ordinal, value);
        }

        public void SetDateTime(int ordinal, DateTime value)
        {
            SetValue(ordinal, value);
        }

        /// <summary>
        /// Copies length bytes of buffer (from bufferOffset) into the column at fieldOffset.
        /// </summary>
        public void SetBytes(int ordinal, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] old = mValues[ordinal] as byte[];
            byte[] b = new byte[Math.Max(fieldOffset + length, old != null ? old.Length : 0)];
            if (old != null)
            {
                Array.Copy(old, b, old.Length);
            }
            Array.Copy(buffer, bufferOffset, b, fieldOffset, length);
            mValues[ordinal] = b;
        }
    }
}
