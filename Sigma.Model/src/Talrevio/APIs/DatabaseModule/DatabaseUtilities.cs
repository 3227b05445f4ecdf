/*
 * Wraps SQL Server Compact records and readers so that columns are addressed by a name string
 * instead of an ordinal, and cuts text to column lengths. Before each ordinal lookup, the name
 * passes through StringHelper.GetFirstValueOnSplittedString. SqlReaderProducer keeps at most one
 * open reader and command, closing the previous pair whenever a new query runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using Sigma.Model.Utilities;

namespace Talrevio.APIs.DatabaseModule
{
	public class SqlCeUpdatableRecordHelper
	{
		SqlCeUpdatableRecord updatedrec;

		public SqlCeUpdatableRecordHelper(SqlCeUpdatableRecord updatedrec)
		{
			this.updatedrec = updatedrec;
		}

		private int getOrdinal(string index)
		{
			return updatedrec.GetOrdinal(StringHelper.GetFirstValueOnSplittedString(index));
		}

		public void SetByte(string index, byte value)
		{
			updatedrec.SetByte(getOrdinal(index), value);
		}

		/// <summary>
		/// A null value is skipped, leaving the column's current value in place; SetString behaves
		/// the same way.
		/// </summary>
		public void SetValue(string index, object value)
		{
			if (value != null)
			{
				updatedrec.SetValue(getOrdinal(index), value);
			}
		}

		/// <summary>
		/// Writes the first len bytes of value, starting at offset 0 of the column.
		/// </summary>
		public void SetBytes(string index, byte[] value, int len)
		{
			updatedrec.SetBytes(getOrdinal(index), 0, value, 0, len);
		}

		public void SetString(string index, string value)
		{
			if (value != null)
			{
				updatedrec.SetString(getOrdinal(index), value);
			}
		}

		public void SetDate(string index, DateTime dt)
		{
			updatedrec.SetDateTime(getOrdinal(index), dt);
		}
	}

	public class SqlCeDataReaderHelper
	{
		private SqlCeDataReader mReader;

		public SqlCeDataReaderHelper(SqlCeDataReader r)
		{
			mReader = r;
		}

		private int getOrdinal(string index)
		{
			return mReader.GetOrdinal(StringHelper.GetFirstValueOnSplittedString(index));
		}

		public byte GetByte(string index)
		{
			return mReader.GetByte(getOrdinal(index));
		}

		/// <summary>
		/// Returns null instead of DBNull.Value for a NULL column.
		/// </summary>
		public object GetValue(string index)
		{
			object ret = null;
			int ordinal = getOrdinal(index);
			if (!mReader.IsDBNull(ordinal))
			{
				ret = mReader.GetValue(ordinal);
			}
			return ret;
		}

		public long GetBytes(string index, byte[] buffer, int len)
		{
			return mReader.GetBytes(getOrdinal(index), 0, buffer, 0, len);
		}

		public Int16 GetInt16(string index)
		{
			return mReader.GetInt16(getOrdinal(index));
		}
		public Int32 GetInt32(string index)
		{
			return mReader.GetInt32(getOrdinal(index));
		}

		/// <summary>
		/// A NULL column yields an empty string; other values are trimmed with
		/// StringHelper.SafeTrimmer.
		/// </summary>
		public string GetTrimmedString(string index)
		{
			int ordinal = getOrdinal(index);
			string value = string.Empty;
			if (!mReader.IsDBNull(ordinal))
			{
				value = StringHelper.SafeTrimmer(mReader.GetString(ordinal));
			}
			return value;
		}

		public DateTime GetDateTime(string index)
		{
			return mReader.GetDateTime(getOrdinal(index));
		}

		/// <summary>
		/// The column is read as a double and narrowed to float, which can lose precision.
		/// </summary>
		public float GetFloat(string index)
		{
			return (float)(mReader.GetDouble(getOrdinal(index)));
		}

	}

	public class SqlReaderProducer : IDisposable
	{
		private System.Data.SqlServerCe.SqlCeDataReader mDataReader;
		private System.Data.SqlServerCe.SqlCeCommand mCommand;
		private SqlCeConnection mSqlCeConnection;

		public SqlReaderProducer(SqlCeConnection c)
		{
			mSqlCeConnection = c;
		}

		/// <summary>
		/// Disposes the reader and command from any earlier call first, so a returned reader stays
		/// valid only until the next GetReader or Dispose. The connection itself is not closed
		/// here.
		/// </summary>
		public System.Data.SqlServerCe.SqlCeDataReader GetReader(string select, System.Data.SqlServerCe.SqlCeParameter[] paramArray)
		{
			Dispose();

				SqlCeCommand command = mSqlCeConnection.CreateCommand();
				command.CommandText = select;

				if (paramArray != null && paramArray.Length != 0)
				{
					// Parameters are added only when the array has any.
					command.Parameters.AddRange(paramArray);
				}

				mDataReader = command.ExecuteReader();
				mCommand = command;

				return mDataReader;
		}

		public System.Data.SqlServerCe.SqlCeDataReader GetReader(string select)
		{
			return GetReader(select, null);
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (mDataReader != null)
			{
				mDataReader.Dispose();
				mDataReader = null;
			}

			if (mCommand != null)
			{
				mCommand.Dispose();
				mCommand = null;
			}
		}

		#endregion
	}


	public class DbUtilities
	{
		/// <summary>
		/// Cuts the string to len characters with StringHelper.Substring and then trims it, so the
		/// result can be shorter than len.
		/// </summary>
		private static string substring(string str, int len)
		{
			return StringHelper.SafeTrimmer(StringHelper.Substring(str, len));
		}

		public static string TrimCableLabel(string cableLabel)
		{
			return substring(cableLabel, 70);
		}

		public static string TrimSiteName(string sitename)
		{
			return substring(sitename, 40);
		}

		public static string TrimSiteAddress(string siteAddress)
		{
			return substring(siteAddress, 100);
		}

		public static string TrimSiteAddressCloud(string siteAddress)
		{
			return substring(siteAddress, 145);
		}

		public static string TrimSiteNotes(string siteNotes)
		{
			return substring(siteNotes, 300);
		}

		public static string TrimOperator(string strOperator)
		{
			return substring(strOperator, 40);
		}
	}
}
