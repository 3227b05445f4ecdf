// Stand-in: the SmartGrid's forward-only data reader connector, written from its uses in
// SmartGrid (LoadData, LoadDataChunk, LoadAdditionalRows, DoDelayLoad, DelayLoad, Dispose,
// OnParentChanged) and Column (key navigation past the loaded rows).
namespace Renvaren.Controls.SmartGrid
{
	using System;
	using System.Data;

	/// <summary>
	/// Reads rows for <see cref="SmartGrid.LoadData"/> from a data source one at a time. The
	/// source is an <see cref="IDbCommand"/> (executed on Open; its connection is opened and
	/// closed again when it was closed), an open <see cref="IDataReader"/>, or a
	/// <see cref="DataTable"/>. Each row is handed out as an object array, with a
	/// <see cref="Mapping"/> of the field names.
	/// </summary>
	public class DataConnector : IDisposable
	{
		private object m_dataSource;
		private IDataReader m_reader;
		private IDbConnection m_openedConnection;
		private Mapping m_mapping;
		private object[] m_current;
		private bool m_isDesignTime;

		public DataConnector()
		{
		}

		/// <summary>
		/// The source read by Open: an IDbCommand, an IDataReader or a DataTable.
		/// </summary>
		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				if (value != null && !(value is IDbCommand) && !(value is IDataReader) && !(value is DataTable))
					throw new ArgumentException("Not an IDbCommand, IDataReader or DataTable");
				if (IsOpen)
					Close();
				m_dataSource = value;
			}
		}

		/// <summary>
		/// Set by the grid while it sits on a designer; nothing is read then.
		/// </summary>
		public bool IsDesignTime
		{
			get { return m_isDesignTime; }
			set { m_isDesignTime = value; }
		}

		public bool IsOpen
		{
			get { return m_reader != null; }
		}

		/// <summary>
		/// Field names of the open reader.
		/// </summary>
		public Mapping Mapping
		{
			get { return m_mapping != null ? m_mapping : Mapping.Empty; }
		}

		/// <summary>
		/// Values of the row the last MoveNext moved to.
		/// </summary>
		public object Current
		{
			get { return m_current; }
		}

		/// <summary>
		/// Starts reading the source. Returns false when there is no source or at design time.
		/// </summary>
		public bool Open()
		{
			if (IsOpen)
				Close();
			if (m_isDesignTime || m_dataSource == null)
				return false;

			if (m_dataSource is IDbCommand)
			{
				IDbCommand command = (IDbCommand)m_dataSource;
				if (command.Connection != null && command.Connection.State == ConnectionState.Closed)
				{
					command.Connection.Open();
					m_openedConnection = command.Connection;
				}
				m_reader = command.ExecuteReader();
			}
			else if (m_dataSource is IDataReader)
			{
				m_reader = (IDataReader)m_dataSource;
			}
			else
			{
				m_reader = ((DataTable)m_dataSource).CreateDataReader();
			}
			m_mapping = new Mapping(m_reader);
			m_current = null;
			return true;
		}

		/// <summary>
		/// Moves to the next row; false at the end of the source.
		/// </summary>
		public bool MoveNext()
		{
			if (m_reader == null)
				return false;
			if (!m_reader.Read())
			{
				m_current = null;
				return false;
			}
			object[] values = new object[m_reader.FieldCount];
			m_reader.GetValues(values);
			m_current = values;
			return true;
		}

		/// <summary>
		/// Ends reading; a connection that Open opened is closed again.
		/// </summary>
		public void Close()
		{
			if (m_reader != null)
			{
				m_reader.Close();
				m_reader = null;
			}
			if (m_openedConnection != null)
			{
				m_openedConnection.Close();
				m_openedConnection = null;
			}
			m_current = null;
		}

		public void Dispose()
		{
			Close();
			m_dataSource = null;
			m_mapping = null;
		}
	}
}
