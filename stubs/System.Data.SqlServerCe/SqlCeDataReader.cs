// Stand-in for System.Data.SqlServerCe (SQL Server Compact), not the real library: the members
// the program calls, with the work done by SQLite through Mono.Data.Sqlite.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Reads the rows of a query; every member is passed on to the underlying reader.
    /// </summary>
    public class SqlCeDataReader : DbDataReader
    {
        private DbDataReader mInner;
        private IDisposable mOwner;

        internal SqlCeDataReader(IDisposable owner, DbDataReader inner)
        {
            mOwner = owner;
            mInner = inner;
        }

        internal void SetInner(DbDataReader inner)
        {
            mInner = inner;
        }

        public override bool Read() { return mInner.Read(); }
        public override bool NextResult() { return mInner.NextResult(); }
        public override void Close()
        {
            mInner.Close();
            if (mOwner != null)
            {
                mOwner.Dispose();
                mOwner = null;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
        public override DataTable GetSchemaTable() { return mInner.GetSchemaTable(); }
        public override int Depth { get { return mInner.Depth; } }
        public override int FieldCount { get { return mInner.FieldCount; } }
        public override bool HasRows { get { return mInner.HasRows; } }
        public override bool IsClosed { get { return mInner.IsClosed; } }
        public override int RecordsAffected { get { return mInner.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override string GetName(int ordinal) { return mInner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return mInner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return mInner.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return mInner.GetFieldType(ordinal); }
        public override object GetValue(int ordinal) { return mInner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return mInner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return mInner.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return mInner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return mInner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return mInner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return mInner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return mInner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return mInner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return mInner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return mInner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return mInner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return mInner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return mInner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return mInner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return mInner.GetInt64(ordinal); }
        /// <summary>
        /// Mono.Data.Sqlite ends a text at its first char 0; SQL Server CE gives the whole text (the
        /// program stores a char 0 as a one-character text), so SQLite's bytes are read by length.
        /// </summary>
        public override string GetString(int ordinal)
        {
            mInner.GetString(ordinal); // its type and null checks
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;
            object st = mInner.GetType().GetField("_activeStatement", Any).GetValue(mInner);
            object sql = st.GetType().GetField("_sql", Any).GetValue(st);
            MethodInfo getBytes = sql.GetType().GetMethod("GetBytes", Any);
            byte[] b = new byte[(long)getBytes.Invoke(sql, new object[] { st, ordinal, 0, null, 0, 0 })];
            getBytes.Invoke(sql, new object[] { st, ordinal, 0, b, 0, b.Length });
            return Encoding.UTF8.GetString(b);
        }
        public override IEnumerator GetEnumerator() { return ((IEnumerable)mInner).GetEnumerator(); }
    }
}
