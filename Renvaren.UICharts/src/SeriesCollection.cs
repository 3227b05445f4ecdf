using System;
using System.Collections;

namespace Renvaren.UICharts
{
	/// <summary>
	/// The columns of a <see cref="TableSeries"/>, which is also the chart's series collection:
	/// every series added or removed is reported to the owning table.
	/// </summary>
	public class SeriesCollection : CollectionBase, IDisposable
	{
		private TableSeries m_owner;
		private Series[] m_cleared;

		public SeriesCollection(TableSeries owner)
		{
			m_owner = owner;
		}

		public Series this[int index]
		{
			get { return (Series)List[index]; }
		}

		public int Add(Series series)
		{
			return List.Add(series);
		}

		public int IndexOf(Series series)
		{
			return List.IndexOf(series);
		}

		/// <summary>The largest point count of the series, 0 when there are none.</summary>
		public int MaxDataIndex
		{
			get
			{
				int max = 0;
				for (int i = 0; i < Count; i++)
				{
					int count = this[i].Count;
					if (count > max) max = count;
				}
				return max;
			}
		}

		/// <summary>The first argument series, which the others depend on; null when there is none.</summary>
		public Series GetIndependentSeries
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
					if (this[i].m_displayType == DisplayType.Arguments)
						return this[i];
				}
				return null;
			}
		}

		/// <summary>The first series shown on the primary (or else the secondary) value axis.</summary>
		internal Series GetDataSeries(bool primary)
		{
			DisplayType type = primary ? DisplayType.PrimaryData : DisplayType.SecondaryData;
			for (int i = 0; i < Count; i++)
			{
				if (this[i].m_displayType == type)
					return this[i];
			}
			return null;
		}

		internal void SetArguments(Series arguments)
		{
			for (int i = 0; i < Count; i++)
				this[i].SetArguments(arguments);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (m_owner != null)
				m_owner.OnColumnAdded((Series)value);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (m_owner != null)
				m_owner.OnColumnRemoved((Series)value);
		}

		protected override void OnClear()
		{
			m_cleared = new Series[Count];
			InnerList.CopyTo(m_cleared);
		}

		protected override void OnClearComplete()
		{
			Series[] cleared = m_cleared;
			m_cleared = null;
			if (m_owner != null && cleared != null)
			{
				for (int i = 0; i < cleared.Length; i++)
					m_owner.OnColumnRemoved(cleared[i]);
			}
		}

		/// <summary>Releases the series without reporting them to the owner.</summary>
		public void Dispose()
		{
			for (int i = 0; i < Count; i++)
				this[i].Dispose();
			m_owner = null;
			InnerList.Clear();
		}
	}
}
